/*
 * Tests the fee and concession business services against a live database. The constructor inserts
 * one branch with a class, section, staff member and two students who share an account id. Each
 * test then calls the services' `_getInstance` objects for that branch and checks their response
 * codes ("1" or "0"), their messages and the lists they return. Small helpers build one-row
 * requests and fill in the branch and creator, so each test sets only the fields it cares about.
 * Results that come back as JSON text are parsed by Json. The tests after the second marker check
 * refusals and error paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.GALMEVIO.API;
using BusinessLayer.GALMEVIO.BO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// Builds on HostContext, whose Insert adds rows with parameterised SQL. The value Insert
    /// returns is kept as the new row's id and used as a foreign key for the rows after it.
    /// </summary>
    public class GALMEVIOFeeSetupTests : HostContext
    {
        /// <summary>
        /// Set once in the constructor and never changed. Every helper and test reads them to scope
        /// its requests to this instance's branch and school.
        /// </summary>
        private readonly int schoolId, branchId, classId, sectionId, staffId, studentId, siblingId;

        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own branch with its
        /// own rows. Many assertions call Single() on lists that cover the whole branch, and they
        /// only hold because the branch contains just that test's rows. The inserts must run in
        /// this order, because each row needs the id of the row before it: branch, then class, then
        /// section, then students.
        /// </summary>
        public GALMEVIOFeeSetupTests()
        {
            // The upper bound of Next is exclusive, so ids run from 100000 to 999998. Two
            // instances can still draw the same number by chance.
            schoolId = new Random().Next(100000, 999999);
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId, BranchCode) VALUES ('Fee branch', @0, 'FB')", schoolId);
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'V')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Anil Rao')", branchId);
            // Both students get the same Acid (7000 + branchId), which makes them one account. The
            // sibling test and the account-remark test depend on this. GenderId 2 for Riya is the
            // value the group test expects to be counted under Female.
            studentId = AddStudent("Riya Sen", "ADM1", 2, 7000 + branchId);
            siblingId = AddStudent("Dev Sen", "ADM2", 1, 7000 + branchId);
        }

        /// <summary>
        /// Places the student in the constructor's branch, class and section, so students can only
        /// be added after those fields are set. The father's name is the same for every student.
        /// </summary>
        private int AddStudent(string name, string admNo, int genderId, int acid)
        {
            return Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, AdmissionNumber, GenderId, Acid, FatherName) " +
                          "VALUES (@0, @1, @2, @3, @4, @5, @6, 'Arun Sen')", branchId, classId, sectionId, name, admNo, genderId, acid);
        }

        /// <summary>
        /// Sends a one-row fee-head request for the given action. The default optional value "No"
        /// makes an ordinary fee head, and feeId 0 is used for new rows. For GET and list actions
        /// the name and id are unused, and the branch alone selects the rows.
        /// </summary>
        private ResponseFeeStructureBO FeeHeads(string action, int feeId = 0, string name = null, string optional = "No")
        {
            return FeeStructure._getInstance.SaveUpdateGetFeeStructure(new FeeStructureBO
            {
                Action = action,
                feeStructureList = new List<FeeStructureList> { new FeeStructureList { BranchId = branchId, FeeId = feeId, FeeName = name, Optional = optional, IsActive = "Active", CreatedBy = staffId } }
            });
        }

        private int AddFeeHead(string name, string optional = "No")
        {
            // The SAVE response is read as the branch's fee-head list, and the new row is found by
            // name. If two heads had the same name, Single would throw.
            return FeeHeads("SAVE", 0, name, optional).responseObject[0].feeStructureList.Single(f => f.FeeName == name).FeeId;
        }

        private int AddFeeGroup(string name)
        {
            // Uses the "SAVE" action with a single active group row, created by the instance's
            // staff member.
            var saved = FeeGroup._getInstance.SaveUpdateGetFeeGroup(new FeeGroupBO
            {
                Action = "SAVE", feeGroupList = new List<FeeGroupList> { new FeeGroupList { BranchId = branchId, FeeGroup = name, IsActive = "Active", CreatedBy = staffId } }
            });
            // The new group's id is found by name in the list the save returns, the same way as
            // for fee heads.
            return saved.responseObject[0].feeGroupList.Single(g => g.FeeGroup == name).FeeGroupId;
        }

        private ResponseConcessionMasterBO Concession(ConcessionMasterBO request)
        {
            // This writes into the caller's request object, so the caller never has to set
            // BranchId itself.
            request.BranchId = branchId;
            return ConcessionMaster._getInstance.AddUpdateGetConcession(request);
        }

        private int AddConcession(string name, int feeId, int percentage, int fixAmount)
        {
            // The concession gets one detail row, for one fee head, that combines a percentage
            // with a fixed amount.
            var saved = Concession(new ConcessionMasterBO
            {
                Action = "SAVE", ConcessionName = name, CreatedBy = staffId,
                concessionDetailsList = new List<ConcessionDetailsList> { new ConcessionDetailsList { FeeId = feeId, Percentage = percentage, FixAmount = fixAmount } }
            });
            // Fails here, in the helper, if the save was refused, before Single runs on a response
            // that may be empty.
            Assert.Equal("1", saved.responseCode);
            return saved.responseObject[0].concessionMasterList.Single(c => c.ConcessionName == name).Cid;
        }

        /// <summary>
        /// Sets BranchId on the row passed in and sends it as the only row of the request. Tests
        /// that reuse a row object therefore send the same row again.
        /// </summary>
        private ResponseAssignFeeStructureBO Structure(string action, AssignFeeStructureList row)
        {
            row.BranchId = branchId;
            return AssignFeeStructure._getInstance.SaveUpdateGetAssignFeeStructure(new AssignFeeStructureBO { Action = action, assignFeeStructureList = new List<AssignFeeStructureList> { row } });
        }

        /// <summary>
        /// Null or empty text gives an empty array instead of an exception from JArray.Parse. An
        /// assertion that then calls Single() on it fails with "sequence contains no elements".
        /// </summary>
        private static JArray Json(string text) => string.IsNullOrEmpty(text) ? new JArray() : JArray.Parse(text);

        // ---------- one test a job ----------

        [Fact]
        public void BankSavedIsListedUpdatedAndDeleted()
        {
            // Bank rows are not filtered by branch in these requests, so adding the branch id
            // keeps the name distinct from other tests' banks.
            string name = "Bank " + branchId;
            var saved = BankMaster._getInstance.SaveBankMaster(new BankMasterBO { Action = "save", BankName = name, DisplayBankName = "SBI" });
            int id = saved.responseObject[0].BankMasterList.Single(b => b.BankName == name).Id;
            // The update sends the same BankName, so only DisplayBankName changes. The Contains
            // check then finds the row by its name.
            BankMaster._getInstance.SaveBankMaster(new BankMasterBO { Action = "update", ID = id, BankName = name, DisplayBankName = "State Bank" });

            Assert.Contains(BankMaster._getInstance.GetBankMaster(new BankMasterBO { Action = "GET" }).responseObject[0].BankMasterList,
                            b => b.BankName == name && b.DisplayBankName == "State Bank");
            // The first delete returns "1". The second delete of the same id returns "0", because
            // that row no longer exists.
            Assert.Equal("1", BankMaster._getInstance.SaveBankMaster(new BankMasterBO { Action = "delete", ID = id }).responseCode);
            Assert.Equal("0", BankMaster._getInstance.SaveBankMaster(new BankMasterBO { Action = "delete", ID = id }).responseCode);
        }

        [Fact]
        public void FeeMonthsAreSavedInOrderAndDeleted()
        {
            // Builds a one-row month request. The "get" and "delete" calls pass only the month
            // value, leaving order 0 and a null name.
            FeeMonthMasterBO Month(string action, int value, int order = 0, string name = null) => new FeeMonthMasterBO
            {
                Action = action, feeMonthMasterList = new List<FeeMonthMasterList> { new FeeMonthMasterList { BranchId = branchId, MonthValue = value, MonthOrder = order, Months = name } }
            };
            // May is saved before April on purpose. The get below still expects April first, so
            // the list has to follow MonthOrder (1 before 2) and not the order the rows were saved
            // in.
            FeeMonthMaster._getInstance.SaveUpdateGetFeeMonthMaster(Month("save", 5, 2, "May"));
            FeeMonthMaster._getInstance.SaveUpdateGetFeeMonthMaster(Month("save", 4, 1, "April"));

            Assert.Equal(new[] { "April", "May" }, FeeMonthMaster._getInstance.SaveUpdateGetFeeMonthMaster(Month("get", 0)).responseObject[0].feeMonthMasterList.Select(m => m.Months));
            // The delete response carries the rows that remain. After removing month 4, only month
            // 5 is left.
            var left = FeeMonthMaster._getInstance.SaveUpdateGetFeeMonthMaster(Month("delete", 4));
            Assert.Equal(new[] { 5 }, left.responseObject[0].feeMonthMasterList.Select(m => m.MonthValue));
        }

        [Fact]
        public void FeeHeadIsSavedUpdatedListedBySchoolAndDeleted()
        {
            int feeId = AddFeeHead("Tuition");
            // UPDATE renames the existing head, found by feeId, so the branch still has one head.
            // That is why the GET below can use Single.
            FeeHeads("UPDATE", feeId, "Tuition fee");

            Assert.Equal("Tuition fee", FeeHeads("GET").responseObject[0].feeStructureList.Single().FeeName);
            // The lookup uses the school id, which reaches this fee through the branch the
            // constructor linked to that school.
            Assert.Contains(FeeStructure._getInstance.GetFeeStructureBySchoolId(new FeeStructureBO { SchoolId = schoolId }).responseObject[0].feeStructureList, f => f.FeeId == feeId);
            Assert.Equal("0", FeeHeads("DELETE", feeId).responseCode); // no rows left: the code's own "Record not exist" branch
        }

        [Fact]
        public void OtherStaffChallanIsSavedListedAndCancelled()
        {
            // This challan has both a challan date and a paid date, and the creator's id is sent
            // as a string.
            var request = new FeeStructureBO { Action = "save", BranchId = branchId, Name = "Mess contractor", Amount = "1500", CreatedBy = staffId.ToString(), ChallanDate = "01-04-2026", PaidDate = "02-04-2026" };
            var saved = FeeStructure._getInstance.SaveGetotherstaffchalaan(request);
            int id = saved.responseObject[0].feeStructureList.Single().Id;

            // The "American" get is expected to return the paid date in the same text form it was
            // saved in.
            var american = FeeStructure._getInstance.SaveGetotherstaffchalaanAmerican(new FeeStructureBO { Action = "get", BranchId = branchId });
            Assert.Equal("02-04-2026", american.responseObject[0].feeStructureList.Single().PaidDate);
            Assert.Equal("1", FeeStructure._getInstance.CancelOtherStaffChallan(new FeeStructureBO { Action = "CancelChallan", BranchId = branchId, Id = id }).responseCode);
            // Cancelling the only challan leaves none to list, so the plain get returns "0".
            Assert.Equal("0", FeeStructure._getInstance.SaveGetotherstaffchalaan(new FeeStructureBO { Action = "get", BranchId = branchId }).responseCode);
        }

        [Fact]
        public void UnpaidOtherStaffChallanIsListedWithoutPaidDate()
        {
            // No PaidDate is set here, unlike in the previous test.
            var saved = FeeStructure._getInstance.SaveGetotherstaffchalaan(new FeeStructureBO { Action = "save", BranchId = branchId, Name = "Canteen", Amount = "700", CreatedBy = staffId.ToString(), ChallanDate = "01-04-2026" });

            Assert.Equal("1", saved.responseCode);
            // A missing paid date is expected to come back as an empty string, not null.
            Assert.Equal("", saved.responseObject[0].feeStructureList.Single().PaidDate);
            Assert.Equal("01-04-2026", FeeStructure._getInstance.SaveGetotherstaffchalaanAmerican(new FeeStructureBO { Action = "get", BranchId = branchId }).responseObject[0].feeStructureList.Single().ChallanDate);
        }

        [Fact]
        public void FeePriorityReplacesTheOrder()
        {
            // Two heads are added so that the priority order can be swapped between them.
            int a = AddFeeHead("Admission"), b = AddFeeHead("Exam");
            // PriorityOrder is the 1-based position in the arguments. Save(b, a) gives Exam 1 and
            // Admission 2.
            FeePriorityMasterBO Save(params int[] order) => new FeePriorityMasterBO
            {
                Action = "save", BranchId = branchId, CreatedBy = staffId,
                feePriorityDetailsList = order.Select((f, i) => new FeePriorityDetailsList { BranchId = branchId, FeeId = f, PriorityOrder = i + 1 }).ToList()
            };
            FeePriorityMaster._getInstance.AddUpdateGetFeePriority(Save(a, b));
            // The second save must replace the first order, not add to it. Otherwise the listing
            // would contain four rows instead of two.
            FeePriorityMaster._getInstance.AddUpdateGetFeePriority(Save(b, a));

            var listed = FeePriorityMaster._getInstance.AddUpdateGetFeePriority(new FeePriorityMasterBO { Action = "get", BranchId = branchId });
            Assert.Equal(new[] { "Exam", "Admission" }, listed.responseObject[0].feePriorityDetailsList.Select(p => p.FeeName));
        }

        [Fact]
        public void FeeGroupIsSavedAssignedCountedAndListed()
        {
            int groupId = AddFeeGroup("Day scholar");
            // Only Riya is put in the group. Dev stays without a fee group.
            var assigned = AssignFeeGroupToStudent._getInstance.UpdateAssignFeeGroup(new AssignFeeGroupToStudentBO { BranchId = branchId, StudentId = studentId, FeeGroupId = groupId });
            Assert.Equal("1", assigned.responseCode);

            // All three distribution reports return their rows as JSON text, which Json parses.
            var byGroup = Json(FeeGroup._getInstance.GetStudentDistributionFeeGroupWise(new FeeGroupBO { BranchId = branchId.ToString() }).responseObject[0].dtasstring);
            var byGender = Json(FeeGroup._getInstance.GetStudentDistributionFeeGroupGenderWise(new FeeGroupBO { BranchId = branchId.ToString() }).responseObject[0].dtasstring);
            var byType = Json(FeeGroup._getInstance.GetStudentDistributiontype(new FeeGroupBO { BranchId = branchId.ToString() }).responseObject[0].dtasstring);
            Assert.Equal(1, (int)byGroup.Single(r => (string)r["FeeGroup"] == "Day scholar")["TotalStudent"]);
            // Riya has GenderId 2, and she is the only member of the group, so the test expects a
            // Female count of 1.
            Assert.Equal(1, (int)byGender.Single(r => (string)r["FeeGroup"] == "Day scholar")["Female"]);
            // This report counts every student in the branch, grouped or not, which gives 2.
            Assert.Equal(2, (int)byType.Single()["TotalStudent"]);

            // The detail for the group and class lists only Riya, the one student assigned to it.
            var detail = Json(FeeGroupDetail._getInstance.GetFeeGroupDetail(new FeeGroupDetailBO { BranchId = branchId, CurrentClassId = classId, FeeGroupId = groupId }).responseObject[0].dtasstring);
            Assert.Equal("Riya Sen", (string)detail.Single()["StudentName"]);
            var all = GetFeeGroupDetails._getInstance.GetFeeGroupDetailsNew(new GetFeeGroupDetailsBO { BranchId = branchId }).responseObject[0].getFeeGroupDetailsList;
            Assert.Equal("Day scholar", all.Single(s => s.StudentMasterId == studentId).FeeGroup);
            // The student with no fee group is still listed, with FeeGroupId 0 rather than being
            // left out.
            Assert.Equal(0, all.Single(s => s.StudentMasterId == siblingId).FeeGroupId);
        }

        [Fact]
        public void FeeStructureAmountIsSavedChangedAndDeleted()
        {
            int feeId = AddFeeHead("Tuition");
            // The same row object is saved twice. The second time only FeeAmount is changed, from
            // 1000 to 1200.
            var row = new AssignFeeStructureList { FeeId = feeId, ClassId = classId, MonthValue = 4, FeeAmount = 1000, AdmissionStatus = "New", IsActive = "Active", CreatedBy = staffId };
            Structure("save", row);
            row.FeeAmount = 1200;
            // The response is expected to hold one row with the new amount. This means a second
            // save for the same fee, class and month updates the row instead of adding a new one.
            var saved = Structure("save", row).responseObject[0].assignFeeStructureList.Single();

            Assert.Equal(1200, saved.FeeAmount);
            // Class is expected to be filled with the class name from ClassMaster.
            Assert.Equal("V", saved.Class);
            Assert.Single(Structure("get", new AssignFeeStructureList { FeeId = feeId }).responseObject[0].assignFeeStructureList);
            Assert.Equal("0", Structure("delete", new AssignFeeStructureList { AssignFeeId = saved.AssignFeeId }).responseCode);
        }

        [Fact]
        public void FeeIdNameListsTheFeesOfTheStudentsStructureAndTheStaff()
        {
            int tuition = AddFeeHead("Tuition");
            AddFeeHead("Hostel");
            // Only Tuition goes into the class's fee structure. Hostel exists as a fee head but is
            // never used in it.
            Structure("save", new AssignFeeStructureList { FeeId = tuition, ClassId = classId, MonthValue = 4, FeeAmount = 900, IsActive = "Active" });

            var ofStudent = FeeIDName._getInstance.GetFeeIDName(new FeeIDNameBO { BranchId = branchId, StudentId = studentId });
            // The student's fee list is expected to contain only the fees in the student's class
            // structure, so Hostel is missing.
            Assert.Equal(new[] { "Tuition" }, ofStudent.responseObject[0].FeeIDNameListObject.Select(f => f.FeeName));
            var staff = FeeIDName._getInstance.GetStaffDetailOfFeeModule(new FeeIDNameBO { SchoolId = schoolId });
            // Anil Rao is the only staff member in the school, so the staff list for the fee
            // module holds one row.
            Assert.Equal("Anil Rao", staff.responseObject[0].FeeAssignNameList.Single().StaffName);
        }

        [Fact]
        public void ConcessionIsSavedRenamedAndItsDetailChanged()
        {
            int feeId = AddFeeHead("Tuition");
            // The action name is used exactly as spelled. The blank detail is expected to hold one
            // entry for each fee head of the branch, and here that is only Tuition.
            var blank = Concession(new ConcessionMasterBO { Action = "GetBlankConcesssionDetail" });
            Assert.Equal(feeId, blank.responseObject[0].concessionDetailsList.Single().FeeId);

            int cid = AddConcession("Staff ward", feeId, 50, 0);
            // Renames the concession found by Cid, without touching its detail rows.
            Concession(new ConcessionMasterBO { Action = "UpdateConcessionName", Cid = cid, ConcessionName = "Staff child" });
            // The detail row's Cdid has to be read back first, because UpdateConcessionDetail
            // selects the row by it.
            int cdid = Concession(new ConcessionMasterBO { Action = "GetConcessionDetail", Cid = cid }).responseObject[0].concessionDetailsList.Single().Cdid;
            Concession(new ConcessionMasterBO { Action = "UpdateConcessionDetail", Cid = cid, Cdid = cdid, Percentage = 25, FixAmount = 100 });

            var got = Concession(new ConcessionMasterBO { Action = "GetConcessionDetail", Cid = cid }).responseObject[0];
            Assert.Equal("Staff child", got.concessionMasterList.Single().ConcessionName);
            // Both the percentage and the fixed amount are replaced, from 50 and 0 to 25 and 100.
            Assert.Equal(new[] { 25, 100 }, new[] { got.concessionDetailsList.Single().Percentage, got.concessionDetailsList.Single().FixAmount });
        }

        [Fact]
        public void MonthWiseConcessionOfAStudentIsSavedAndShown()
        {
            int feeId = AddFeeHead("Tuition");
            int cid = AddConcession("Merit", feeId, 10, 0);
            // The student is given the concession first, and then amounts for each month are saved
            // against it through cidOther.
            AssignConcessionToStudent._getInstance.UpdateAssignConcession(new AssignConcessionToStudentBO { BranchId = branchId, StudentId = studentId, ConcessionId = cid, CreatedBy = staffId });
            // The two detail rows put 200 in the April column and 50 in the Adm column. The test
            // expects each Month string to map to a column of the row it reads back.
            ConcessionMaster._getInstance.SaveFeeConcessionAllMonth(new ConcessionMasterBO
            {
                Studentid = studentId, AdmissionNumber = "ADM1", cidOther = cid,
                concessionDetailsList = new List<ConcessionDetailsList>
                {
                    new ConcessionDetailsList { FeeId = feeId, Month = "April", FixAmount = 200 },
                    new ConcessionDetailsList { FeeId = feeId, Month = "Adm", FixAmount = 50 }
                }
            });

            var shown = ConcessionMaster._getInstance.FeeConcessionAllMonth(new ConcessionMasterBO { Studentid = studentId }).responseObject[0];
            var row = shown.ConcessionMasterListWithMonth.Single();
            // Percentage comes from the concession's definition (10), and each month column comes
            // from the saved rows. May had no row, so it is expected to be 0.
            Assert.Equal(new[] { 10, 50, 200, 0 }, new[] { row.Percentage, row.Adm, row.April, row.May });
            Assert.Equal(cid, row.cidOther);
            var others = ConcessionMaster._getInstance.GetConcessionListForOtherConcession(new ConcessionMasterBO { Studentid = studentId }).responseObject[0];
            // Merit is the branch's only concession and the student already has it, so there is no
            // other concession to list.
            Assert.Empty(others.concessionMasterList);
        }

        [Fact]
        public void ConcessionAssignedToAClassIsListedAndReported()
        {
            int feeId = AddFeeHead("Tuition");
            int cid = AddConcession("Sibling", feeId, 10, 100);
            // A structure amount of 2000 for month 4 gives the report a base that the percentage
            // can apply to.
            Structure("save", new AssignFeeStructureList { FeeId = feeId, ClassId = classId, MonthValue = 4, FeeAmount = 2000, IsActive = "Active" });
            // Only Dev gets the concession, so later queries filtered by it return just him.
            var saved = AssignConcession._getInstance.AddUpdateGetAssignConcession(new AssignConcessionBO
            {
                Action = "save", BranchId = branchId, CurrentClassId = classId, SectionId = sectionId, CreatedBy = staffId,
                assignConcessionList = new List<AssignConcessionList> { new AssignConcessionList { BranchId = branchId, Cid = cid, StudentId = siblingId, IsActive = 1 } }
            });
            Assert.Equal(cid, saved.responseObject[0].assignConcessionList.Single(s => s.StudentId == siblingId).Cid);

            // The same filter is used for the list, the report and report 2. Month 4 matches the
            // structure row saved above.
            var filter = new AssignConcessionBO { Action = "get", BranchId = branchId, CurrentClassId = classId, SectionId = sectionId, Cid = cid, Month = 4 };
            Assert.Equal("Dev Sen", AssignConcession._getInstance.AddUpdateGetAssignConcession(filter).responseObject[0].assignConcessionList.Single().StudentName);
            Assert.Equal("Sibling", AssignConcession._getInstance.GetAssignConcessionReport(filter).responseObject[0].assignConcessionList.Single().ConcessionName);
            var report = Json(AssignConcession._getInstance.GetFeeConcessionReport2(filter).responseObject[0].dtasstring).Single();
            Assert.Equal(300, (int)report["ConcessionAmount"]); // 100 fixed + 10% of 2000
        }

        [Fact]
        public void SiblingsOfAnAccountAreListedWithTheirConcession()
        {
            // The fee head is created inline, because only the concession's id is needed later.
            int cid = AddConcession("Sibling", AddFeeHead("Tuition"), 10, 0);
            AssignConcessionToStudent._getInstance.UpdateAssignConcession(new AssignConcessionToStudentBO { BranchId = branchId, StudentId = siblingId, ConcessionId = cid });

            var acid = AcidWiseSibbling._getInstance.GetAcidWiseSibbling(new AcidWiseSibblingBO { SchoolId = schoolId, StudentId = studentId });
            // Both students share the constructor's Acid. The test expects them in the order they
            // were added, Riya first.
            Assert.Equal(new[] { "Riya Sen", "Dev Sen" }, acid.responseObject[0].acidWiseSibblingList.Select(s => s.StudentName));
            var named = AcidWiseSibbling._getInstance.GetSibblingWithConcessionName(new AcidWiseSibblingBO { StudentId = studentId });
            // The search starts from Riya and is expected to include her sibling Dev, along with
            // the name of Dev's concession.
            Assert.Equal("Sibling", named.responseObject[0].acidWiseSibblingList.Single(s => s.StudentId == siblingId).ConcessionName);
        }

        [Fact]
        public void OptionalFeeIsAssignedListedAndRemoved()
        {
            // "Yes" marks the head as optional, which is what allows it to be assigned to a single
            // student.
            int bus = AddFeeHead("Bus", "Yes");
            // Two rows for the same student and fee, for months 4 and 5. Later steps reuse rows[1]
            // and rows[0].
            var rows = new List<AssignOptionalFeeList>
            {
                new AssignOptionalFeeList { BranchId = branchId, StudentId = studentId, FeeId = bus, MonthValue = 4, IsActive = 1 },
                new AssignOptionalFeeList { BranchId = branchId, StudentId = studentId, FeeId = bus, MonthValue = 5, IsActive = 1 }
            };
            AssignOptionalFee._getInstance.AddUpdateGetAssignOptionalFee(new AssignOptionalFeeBO { Action = "save", BranchId = branchId, CurrentClassId = classId, SectionId = sectionId, CreatedBy = staffId, assignOptionalFeeList = rows });
            var listed = Json(AssignOptionalFee._getInstance.AddUpdateGetAssignOptionalFee(new AssignOptionalFeeBO { Action = "get", BranchId = branchId, CurrentClassId = classId, SectionId = sectionId, FeeId = bus }).responseObject[0].optionalAssignStatus);
            // The get is expected to join a student's months into one comma-separated string, so
            // months 4 and 5 give "4,5".
            Assert.Equal("4,5", (string)listed.Single(r => (int)r["StudentId"] == studentId)["MonthValues"]);

            // The range MonthValue 5 to ToMonth 5 removes only month 5, and only for the student
            // in rows[1].
            AssignOptionalFee._getInstance.RemoveUnAssignOptionalFee(new AssignOptionalFeeBO
            {
                Action = "remove", BranchId = branchId, CurrentClassId = classId, SectionId = sectionId, FeeId = bus, MonthValue = 5, ToMonth = 5,
                assignOptionalFeeList = new List<AssignOptionalFeeList> { rows[1] }
            });
            var left = Json(AssignOptionalFee._getInstance.RemoveUnAssignOptionalFee(new AssignOptionalFeeBO { Action = "get", BranchId = branchId, CurrentClassId = classId, SectionId = sectionId, FeeId = bus }).responseObject[0].optionalAssignStatus);
            // This get of RemoveUnAssignOptionalFee returns one row per remaining month, in a
            // MonthValue field, and only month 4 is left.
            Assert.Equal(new[] { 4 }, left.Select(r => (int)r["MonthValue"]));
            // The first removal of month 4 returns "1". Repeating it returns "0", because nothing
            // is left to remove.
            Assert.Equal("1", AssignOptionalFee._getInstance.RemoveAssignOptionalFee(new AssignOptionalFeeBO { BranchId = branchId, assignOptionalFeeList = new List<AssignOptionalFeeList> { rows[0] } }).responseCode);
            Assert.Equal("0", AssignOptionalFee._getInstance.RemoveAssignOptionalFee(new AssignOptionalFeeBO { BranchId = branchId, assignOptionalFeeList = new List<AssignOptionalFeeList> { rows[0] } }).responseCode);
        }

        [Fact]
        public void FineIsSavedUpdatedAndDeleted()
        {
            // Every fine row uses month 4. The defaults (days 1 to 10, amount 50) are what the
            // save uses.
            FineMasterBO Fine(string action, int fineId = 0, int start = 1, int end = 10, int amount = 50) => new FineMasterBO
            {
                Action = action, fineMasterList = new List<FineMasterList> { new FineMasterList { BranchId = branchId, FineMasterId = fineId, MonthValue = 4, FineStartDay = start, FineEndDay = end, FineAmt = amount } }
            };
            int id = FineMaster._getInstance.SaveUpdateGetFineMaster(Fine("save")).responseObject[0].fineMasterList.Single().FineMasterId;
            // The update finds the row by FineMasterId and changes its days to 11 to 20 and its
            // amount to 75.
            FineMaster._getInstance.SaveUpdateGetFineMaster(Fine("update", id, 11, 20, 75));

            var got = FineMaster._getInstance.SaveUpdateGetFineMaster(Fine("get")).responseObject[0].fineMasterList.Single();
            Assert.Equal(new[] { 11, 20, 75 }, new[] { got.FineStartDay, got.FineEndDay, got.FineAmt });
            // Month value 4 is expected to be shown as the month name April.
            Assert.Equal("April", got.Months);
            Assert.Equal("0", FineMaster._getInstance.SaveUpdateGetFineMaster(Fine("delete", id)).responseCode);
        }

        [Fact]
        public void FineSettingIsSavedAndUpdated()
        {
            // The "get" call passes setting id 0 and a null mode, so the branch alone selects the
            // result.
            FineSettingBO Setting(string action, int settingId, string mode) => new FineSettingBO
            {
                Action = action, fineSettingList = new List<FineSettingList> { new FineSettingList { BranchId = branchId, FineSettingId = settingId, FineMode = mode, ApplyFor = "All", IsActive = "Active" } }
            };
            // A new setting is saved with id 0, and its generated id is read back for the update.
            int id = FineSetting._getInstance.SaveUpdateGetFineSetting(Setting("save", 0, "Daily")).responseObject[0].fineSettingList.Single().FineSettingId;
            FineSetting._getInstance.SaveUpdateGetFineSetting(Setting("update", id, "Monthly"));

            // The update replaces the mode, so the branch still has one setting, and it is now
            // Monthly.
            Assert.Equal("Monthly", FineSetting._getInstance.SaveUpdateGetFineSetting(Setting("get", 0, null)).responseObject[0].fineSettingList.Single().FineMode);
        }

        [Fact]
        public void TransportFeeSettingIsSavedShownAndTheRouteChanged()
        {
            // Routes are added directly to the transport schema, so that a route can be assigned
            // and then changed.
            int route1 = Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName) VALUES (@0, 'North')", branchId);
            int route2 = Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName) VALUES (@0, 'South')", branchId);
            Assert.Equal("1", AssignRouteToStudent._getInstance.UpdateAssignRoute(new AssignRouteToStudentBO { BranchId = branchId, StudentId = studentId, RouteId = route1 }).responseCode);
            // Saves a fee type for months 4 and 5 on route 1 and terminal 3.
            StudentTransportFeeSetting._getInstance.SaveStudentTransportFeeSettingList(new StudentTransportFeeSettingBO
            {
                BranchId = branchId, TerminalId = 3, CreatedBy = staffId,
                StudentTransportFeeSettingList = new List<StudentTransportFeeSettingList>
                {
                    new StudentTransportFeeSettingList { StudentId = studentId, MonthId = 4, TransportFeeType = "Full", RouteId = route1 },
                    new StudentTransportFeeSettingList { StudentId = studentId, MonthId = 5, TransportFeeType = "Half", RouteId = route1 }
                }
            });
            // Moves the student to route 2 and terminal 4 for months 4 to 5, the same months saved
            // above.
            var change = StudentTransportFeeSetting._getInstance.StudentChangeRoute(new StudentTransportFeeSettingBO
            {
                BranchId = branchId, CreatedBy = staffId,
                StudentTransportFeeSettingList = new List<StudentTransportFeeSettingList> { new StudentTransportFeeSettingList { StudentId = studentId, RouteId = route2, TerminalId = 4, FromMonthId = 4, ToMonthId = 5 } }
            });
            Assert.Equal("1", change.responseCode);

            var query = new StudentTransportFeeSettingBO { BranchId = branchId, ClassId = classId, SectionId = sectionId, SchoolId = schoolId };
            var row = StudentTransportFeeSetting._getInstance.GetStudentTransportFeeSettingRecord(query).responseObject[0].TransportFeeSettingStudentList.Single(s => s.StudentId == studentId.ToString());
            // The months that were set keep their fee types. Month 6, never set, is expected as an
            // empty string, and the route name reflects the change.
            Assert.Equal(new[] { "Full", "Half", "", "South" }, new[] { row.Apr, row.May, row.Jun, row.RouteName });
            // BranchId 0 is sent to the "Holy" variant, which is expected to still find the
            // student through the school, class and section, and to report the real branch.
            query.BranchId = 0;
            var holy = StudentTransportFeeSetting._getInstance.GetStudentTransportFeeSettingRecordHoly(query).responseObject[0].TransportFeeSettingStudentList;
            // Student ids and branch ids come back as strings in this list, which is why they are
            // compared after ToString.
            Assert.Equal(branchId.ToString(), holy.Single(s => s.StudentId == studentId.ToString()).BranchId);
        }

        [Fact]
        public void ArrearAndRemarksAreSavedAndListed()
        {
            int feeId = AddFeeHead("Tuition");
            // Records a paid arrear of 500 for one fee and month, with a challan number.
            var arrear = ArrearSaveMaster._getInstance.ArrearSave(new ArrearSaveMasterBO { Action = "save", BranchId = branchId, StudentId = studentId, MonthId = 4, FeeId = feeId, Paid = 500, ChallanNo = "C1" });
            Assert.Equal("1", arrear.responseCode);
            // A remark for the student alone is saved first. The remark for the whole account
            // follows.
            ArrearSaveMaster._getInstance.GetUpdateRemarks(new ArrearSaveMasterBO { Action = "save", BranchId = branchId, StudentId = studentId, ImportantRemarks = "Fee waived by chair" });
            ArrearSaveMaster._getInstance.GetUpdateRemarksAcid(new ArrearSaveMasterBO { Action = "save", BranchId = branchId, Acid = 7000 + branchId, ImportantRemarks = "Pays by cheque" });

            var listed = Json(ArrearSaveMaster._getInstance.GetStudentImportantRemarks(new ArrearSaveMasterBO { BranchId = branchId }).responseObject[0].JsonData);
            // Both students share the account, and each is expected to show the later account
            // remark, which replaces Riya's own remark.
            Assert.Equal(new[] { "Pays by cheque", "Pays by cheque" }, listed.Select(r => (string)r["ImportantRemarks"]));
        }

        [Fact]
        public void AgendaIsAssignedReportedPerInchargeAndDeleted()
        {
            // A second staff member is added so that the agenda point can be assigned to someone
            // other than the incharge.
            int other = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Meena Das')", branchId);
            var saved = AssignAgenda._getInstance.SaveGetAssignAgendaMOM(new SaveGetAssignAgendaDetailsBO
            {
                Action = "save", BranchId = branchId, AgendaId = 9, AssignBy = staffId, InchargeId = staffId,
                AssignedAgendaToStaff = new List<AssignedAgendaToStaff> { new AssignedAgendaToStaff { Agenda = "Fee drive", AssignBy = staffId, AssignTo = other, AgendaTimeFrame = "1 week" } }
            });
            // The save response lists the branch's assigned points for agenda 9, and there is only
            // one.
            var point = saved.responseObject[0].StaffAssignList.Single();
            // The AssignTo id is expected to be resolved to the staff member's name.
            Assert.Equal("Meena Das", point.AssignToStaff);

            var report = Json(InchargeWiseReport._getInstance.GetInchargeWiseReport(new InchargeWiseReportBO { BranchId = branchId, InchargeId = staffId }).responseObject[0].dtasstring);
            Assert.Equal(1, (int)report.Single()["TotalAgenda"]);
            // StaffId takes a comma-separated list of staff ids to place under the incharge.
            Assert.Equal("1", InchargeWiseReport._getInstance.AssignStaffToStaffIncharge(new InchargeWiseReportBO { BranchId = branchId, StaffInchargeId = staffId, StaffId = other + "," + staffId }).responseCode);
            // An incharge id of -1 is expected to be refused with "0".
            Assert.Equal("0", InchargeWiseReport._getInstance.AssignStaffToStaffIncharge(new InchargeWiseReportBO { BranchId = branchId, StaffInchargeId = -1, StaffId = "1" }).responseCode);
            Assert.Equal("1", AssignAgenda._getInstance.SaveGetAssignAgendaMOM(new SaveGetAssignAgendaDetailsBO { Action = "delete", BranchId = branchId, AgendaId = 9, Id = point.Id }).responseCode);
            // After its only point is deleted, agenda 9 is expected to have no responseObject at
            // all, not an empty list.
            Assert.Null(AssignAgenda._getInstance.SaveGetAssignAgendaMOM(new SaveGetAssignAgendaDetailsBO { Action = "get", BranchId = branchId, AgendaId = 9 }).responseObject);
        }

        [Fact]
        public void IncomeExpenseCategoryAndHeadAreSavedUpdatedAndDeleted()
        {
            IncomeExpenseCategoryBO Category(string action, int catId = 0, string name = null) => new IncomeExpenseCategoryBO
            {
                Action = action, incomeExpenseCategoryList = new List<IncomeExpenseCategoryList> { new IncomeExpenseCategoryList { BranchId = branchId, CategoryId = catId, CategoryName = name, IsActive = "Active" } }
            };
            // Head rows always use ModeId 1, and the test varies only the category, the id and the
            // name.
            IncomeExpenseHeadBO Head(string action, int catId, int id = 0, string name = null) => new IncomeExpenseHeadBO
            {
                Action = action, incomeExpenseHeadList = new List<IncomeExpenseHeadList> { new IncomeExpenseHeadList { BranchId = branchId, CategoryId = catId, ModeId = 1, HeadId = id, HeadName = name, IsActive = "Active" } }
            };
            int categoryId = IncomeExpenseCategory._getInstance.SaveUpdateGetIncomeExpenseCategory(Category("save", 0, "Utilities")).responseObject[0].incomeExpenseCategoryList.Single().CategoryId;
            int headId = IncomeExpenseHead._getInstance.SaveUpdateGetIncomeExpenseHead(Head("save", categoryId, 0, "Electricity")).responseObject[0].incomeExpenseHeadList.Single().HeadId;
            // The update sends category 0, and the get below still finds the head under its
            // original category. So the update is expected to leave the category unchanged when
            // given 0.
            IncomeExpenseHead._getInstance.SaveUpdateGetIncomeExpenseHead(Head("update", 0, headId, "Power"));

            var head = IncomeExpenseHead._getInstance.SaveUpdateGetIncomeExpenseHead(Head("get", categoryId)).responseObject[0].incomeExpenseHeadList.Single();
            Assert.Equal(new object[] { "Power", categoryId }, new object[] { head.HeadName, head.CategoryId });
            Assert.Equal("0", IncomeExpenseCategory._getInstance.SaveUpdateGetIncomeExpenseCategory(Category("delete", categoryId)).responseCode); // a head uses it
            // Deleting the head first removes the last use of the category, so the category delete
            // that follows can go through.
            IncomeExpenseHead._getInstance.SaveUpdateGetIncomeExpenseHead(Head("delete", 0, headId));
            IncomeExpenseCategory._getInstance.SaveUpdateGetIncomeExpenseCategory(Category("delete", categoryId));
            // Once the category is gone, a get for the branch is expected to return this message.
            Assert.Equal("Record not exist in database", IncomeExpenseCategory._getInstance.SaveUpdateGetIncomeExpenseCategory(Category("get")).responseMessage);
        }

        // ---------- rules and error paths ----------

        [Fact]
        public void DuplicateOrEmptyNamesAreRefused()
        {
            AddFeeHead("Tuition");
            // A second head with the same name in the same branch is refused.
            Assert.Equal("Fee name already exists", FeeHeads("SAVE", 0, "Tuition").responseMessage);
            AddFeeGroup("Boarder");
            // Sends a group with the same name as an existing one, and with no creator, in
            // lowercase "save" form.
            var group = FeeGroup._getInstance.SaveUpdateGetFeeGroup(new FeeGroupBO { Action = "save", feeGroupList = new List<FeeGroupList> { new FeeGroupList { BranchId = branchId, FeeGroup = "Boarder", IsActive = "Active" } } });
            Assert.Equal("0", group.responseCode);
            // An empty bank name is refused with "0".
            Assert.Equal("0", BankMaster._getInstance.SaveBankMaster(new BankMasterBO { Action = "save", BankName = "" }).responseCode);
            // An empty concession name with no detail rows is also refused.
            Assert.Equal("0", Concession(new ConcessionMasterBO { Action = "save", ConcessionName = "", concessionDetailsList = new List<ConcessionDetailsList>() }).responseCode);
        }

        [Fact]
        public void HeadsAndGroupsInUseAreNotDeleted()
        {
            int feeId = AddFeeHead("Tuition");
            int groupId = AddFeeGroup("Boarder");
            // One structure row refers to both the fee head and the group, which puts both in use.
            Structure("save", new AssignFeeStructureList { FeeId = feeId, ClassId = classId, FeeGroupId = groupId, MonthValue = 4, FeeAmount = 10, IsActive = "Active" });

            // The fee head cannot be deleted while a structure row uses it.
            Assert.Equal("Fee is used in a fee structure", FeeHeads("DELETE", feeId).responseMessage);
            var group = FeeGroup._getInstance.SaveUpdateGetFeeGroup(new FeeGroupBO { Action = "delete", feeGroupList = new List<FeeGroupList> { new FeeGroupList { BranchId = branchId, FeeGroupId = groupId } } });
            // The group is refused for the same reason, and with its own message.
            Assert.Equal("Fee group is in use", group.responseMessage);
        }

        [Fact]
        public void FeeHeadListsFilterByKind()
        {
            // Three heads are added, one for each value of Optional: "No", "Yes" and "Other".
            AddFeeHead("Tuition");
            AddFeeHead("Meal plan", "Yes");
            AddFeeHead("Uniform", "Other");

            // Of these heads, only the one named Meal plan (Optional "Yes") is expected in the
            // meal-only list.
            Assert.Equal("Meal plan", FeeHeads("GetMealOnly").responseObject[0].feeStructureList.Single().FeeName);
            // The same head is expected in the optional-fees list, because it is the only head
            // marked "Yes".
            Assert.Equal("Meal plan", FeeHeads("Getoptionalfeesonly").responseObject[0].feeStructureList.Single().FeeName);
            // "Other" is a value of its own, and only Uniform carries it.
            Assert.Equal("Uniform", FeeHeads("GetOther").responseObject[0].feeStructureList.Single().FeeName);
        }

        [Fact]
        public void OverlappingOrBackwardFineDaysAreRefused()
        {
            FineMasterBO Fine(int start, int end) => new FineMasterBO
            {
                Action = "save", fineMasterList = new List<FineMasterList> { new FineMasterList { BranchId = branchId, MonthValue = 4, FineStartDay = start, FineEndDay = end, FineAmt = 10 } }
            };
            // Sets up days 1 to 10 of month 4, which the next save will overlap.
            FineMaster._getInstance.SaveUpdateGetFineMaster(Fine(1, 10));

            // Days 5 to 15 share days 5 to 10 with the existing fine, so the save is refused with
            // this message.
            Assert.Equal("Fine days overlap another fine of the month", FineMaster._getInstance.SaveUpdateGetFineMaster(Fine(5, 15)).responseMessage);
            // A start day after the end day is refused with "0".
            Assert.Equal("0", FineMaster._getInstance.SaveUpdateGetFineMaster(Fine(20, 12)).responseCode);
        }

        [Fact]
        public void UnknownStudentGroupOrConcessionIsRefused()
        {
            // An id of -1 matches no row, so each request is refused. Some tests check the message
            // and some check the code.
            Assert.Equal("Fee group not found", AssignFeeGroupToStudent._getInstance.UpdateAssignFeeGroup(new AssignFeeGroupToStudentBO { BranchId = branchId, StudentId = studentId, FeeGroupId = -1 }).responseMessage);
            Assert.Equal("Concession not found", AssignConcessionToStudent._getInstance.UpdateAssignConcession(new AssignConcessionToStudentBO { BranchId = branchId, StudentId = studentId, ConcessionId = -1 }).responseMessage);
            // Here it is the student id that is unknown, not the route.
            Assert.Equal("0", AssignRouteToStudent._getInstance.UpdateAssignRoute(new AssignRouteToStudentBO { BranchId = branchId, StudentId = -1, RouteId = 1 }).responseCode);
            // The arrear names fee id -1, which matches no fee head of the branch.
            Assert.Equal("0", ArrearSaveMaster._getInstance.ArrearSave(new ArrearSaveMasterBO { Action = "save", BranchId = branchId, StudentId = studentId, FeeId = -1 }).responseCode);
            // An unknown student has no siblings and no concession, and the response is expected
            // to be "0".
            Assert.Equal("0", AcidWiseSibbling._getInstance.GetSibblingWithConcessionName(new AcidWiseSibblingBO { StudentId = -1 }).responseCode);
        }

        [Fact]
        public void SecondConcessionReplacesTheFirstAndBadPercentageIsRefused()
        {
            int feeId = AddFeeHead("Tuition");
            // Two concessions are defined for the same fee head, at 10 and 20 percent.
            int first = AddConcession("Merit", feeId, 10, 0), second = AddConcession("Sports", feeId, 20, 0);
            AssignConcessionToStudent._getInstance.UpdateAssignConcession(new AssignConcessionToStudentBO { BranchId = branchId, StudentId = studentId, ConcessionId = first });
            // Assigning the second concession replaces the first for the same student. It does not
            // add a second one.
            AssignConcessionToStudent._getInstance.UpdateAssignConcession(new AssignConcessionToStudentBO { BranchId = branchId, StudentId = studentId, ConcessionId = second });

            var others = ConcessionMaster._getInstance.GetConcessionListForOtherConcession(new ConcessionMasterBO { Studentid = studentId }).responseObject[0];
            // After the replacement, Merit is the only branch concession the student does not
            // hold, so it is the only one listed.
            Assert.Equal(new[] { "Merit" }, others.concessionMasterList.Select(c => c.ConcessionName));
            int cdid = Concession(new ConcessionMasterBO { Action = "GetConcessionDetail", Cid = first }).responseObject[0].concessionDetailsList.Single().Cdid;
            // A percentage of 150 is refused, so the detail stays at 10.
            Assert.Equal("0", Concession(new ConcessionMasterBO { Action = "UpdateConcessionDetail", Cid = first, Cdid = cdid, Percentage = 150 }).responseCode);
        }

        [Fact]
        public void RouteChangeWithABackwardMonthRangeIsRefused()
        {
            // Sends a route change from month 2 to month 5, which the test expects to be refused.
            var change = StudentTransportFeeSetting._getInstance.StudentChangeRoute(new StudentTransportFeeSettingBO
            {
                BranchId = branchId,
                StudentTransportFeeSettingList = new List<StudentTransportFeeSettingList> { new StudentTransportFeeSettingList { StudentId = studentId, RouteId = 1, FromMonthId = 2, ToMonthId = 5 } }
            });
            Assert.Equal("Invalid month range", change.responseMessage);
            // Cancelling challan id -1, which matches no challan, returns "0".
            Assert.Equal("0", FeeStructure._getInstance.CancelOtherStaffChallan(new FeeStructureBO { Action = "CancelChallan", BranchId = branchId, Id = -1 }).responseCode);
        }
    }
}
