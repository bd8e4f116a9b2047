/*
 * Integration tests that drive the Student API singleton against a database and check what its
 * list, report and save methods return. Because xUnit builds a new instance of the class for each
 * test, the constructor seeds fresh master rows before every test: a branch, one class with
 * sections A and B, and a subject linked to that class. The helpers build, save and list students
 * inside that branch. The tests then call API methods and read the results back through other API
 * methods. Some data the API only reads, such as fee receipts, transport routes and hostel beds,
 * is written directly through Insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.VALRIVEX.API;
using BusinessLayer.VALRIVEX.BO;
using Xunit;
using StudentBO = BusinessLayer.VALRIVEX.BO.Student;
using StudentApi = BusinessLayer.VALRIVEX.API.Student;

namespace BusinessLayer.Tests
{
    // The tests of the parts that share the Student singleton (a list field it resets on every call)
    // run one after another.
    [Collection("Student API")]
    public class VALRIVEXStudent1Tests : HostContext
    {
        /// <summary>
        /// Ids of the master rows the constructor seeds. Every helper and query scopes to branchId,
        /// so rows seeded for other tests do not show up in these counts.
        /// </summary>
        private readonly int branchId, classId, sectionA, sectionB, subjectId;
        /// <summary>
        /// A single shared instance taken from _getInstance. Every test in the class calls the same
        /// object, which is why the collection attribute above the class matters.
        /// </summary>
        private readonly StudentApi api = StudentApi._getInstance;

        public VALRIVEXStudent1Tests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Student branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'V')", branchId);
            sectionA = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            sectionB = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'B')", classId);
            subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Maths')", branchId);
            Insert("INSERT INTO dbo.ClassSubjectMaster (ClassId, SubjectId) VALUES (@0, @1)", classId, subjectId);
        }

        /// <summary>
        /// Builds an unsaved student in section A of the seeded class. Its admission date, roll
        /// number "1" and status "New" are fixed. The father name is derived from the given name.
        /// GenderId defaults to 1, which the roll-number test expects to read back as "Male". Only
        /// the name, admission number, gender and DOB change from call to call.
        /// </summary>
        private StudentBO NewStudent(string name, string admissionNo, int genderId = 1, string dob = "05-03-2014")
        {
            return new StudentBO
            {
                StudentName = name, AdmissionNo = admissionNo, BranchId = branchId, ClassId = classId, SectionId = sectionA,
                GenderId = genderId, DOB = dob, AdmissionDate = "01-04-2024", FatherName = name + " Sr", RollNo = "1",
                AdmissionStatus = "New", InsertedUserID = 1
            };
        }

        /// <summary>
        /// Saves through SaveUpdateStudent and fails the test at once unless responseCode is "1".
        /// It returns the StudentId of the single row in responseObject, so a save that returns
        /// zero or several rows also fails here.
        /// </summary>
        private int Save(string name, string admissionNo, int genderId = 1, string dob = "05-03-2014")
        {
            var saved = api.SaveUpdateStudent(NewStudent(name, admissionNo, genderId, dob));
            Assert.Equal("1", saved.responseCode);
            return saved.responseObject.Single().StudentId;
        }

        /// <summary>
        /// Lists the branch's students through the plain GET filter. The tests rely on the default
        /// StudentId of 0 returning every student of the branch: after two saves, the fee test
        /// expects a count of two.
        /// </summary>
        private List<StudentBO> Listed(int studentId = 0) =>
            api.GetStudentListWithFilter(new StudentBO { Action = "GET", BranchId = branchId, StudentId = studentId }).responseObject;

        [Fact]
        public void DeactivatedStudentLeavesTheActiveListOnly()   // Student.cs
        {
            // The query object q is reused for three list calls, so all three filter on the same
            // branch and class.
            int id = Save("Asha Rao", "A1");
            var q = new StudentBO { Action = "GET", BranchId = branchId, ClassId = classId };

            // Action "DELETE" on this method deactivates the student rather than removing the row.
            // The returned row still exists, with IsActive set to 0.
            var deleted = api.GetDeleteStudentList(new StudentBO { Action = "DELETE", StudentId = id, DeActiveStatus = "Left", DeActivateRemarks = "Moved", DeactiveDate = "10-01-2025" });

            Assert.Equal("1", deleted.responseCode);
            Assert.Equal(0, deleted.responseObject.Single().IsActive);
            // Both active-only lists must now be empty. Only the AllStudents variant below still
            // returns the deactivated student.
            Assert.Empty(api.GetStudentListWithFilter2(q).responseObject);
            Assert.Empty(api.GETStudentListForCommonQuery(q).responseObject);
            Assert.Equal("Asha Rao", api.GETStudentListWithFilter2WithAllStudents(q).responseObject.Single().StudentName);
            // Deleting a StudentId that matches no row (-1) must report "0" rather than succeed
            // silently.
            Assert.Equal("0", api.GetDeleteStudentList(new StudentBO { Action = "DELETE", StudentId = -1 }).responseCode);
        }

        [Fact]
        public void ListsFilterByAdmissionNumberAndFeePaid()   // Student.FilterLists.cs
        {
            int paid = Save("Binu", "B1");
            Save("Chitra", "B2");
            // Only the first student gets a fee receipt. That student counts as fee paid and the
            // second as not paid. CURDATE() is evaluated by the database itself.
            Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate) VALUES (@0, @1, 500, CURDATE())", branchId, paid);

            var byNo = api.GetStudentListWithFilterAdmissionNumber(new StudentBO { BranchId = branchId, AdmissionNo = "B2" });
            var feePaid = api.GetStudentListWithFilterFeePaidFeeNotPaid(new StudentBO { Action = "FEEPAID", BranchId = branchId });
            var notPaid = api.GetStudentListWithFilterFeePaidFeeNotPaid(new StudentBO { Action = "FEENOTPAID", BranchId = branchId });
            // The date range covers the fixed admission date that NewStudent gives both students,
            // so both rows are expected.
            var american = api.GetStudentListWithFilterAmerican(new StudentBO { BranchId = branchId, FromDate = "01-04-2024", ToDate = "01-04-2024" });
            var newAdmissions = api.GetStudentListWithFilterNewAdmissionListTwo(new StudentBO { BranchId = branchId });

            Assert.Equal("Chitra", byNo.responseObject.Single().StudentName);
            // The fee lists come back as one object whose dtasstring text holds the names. The
            // checks are therefore substring checks on that text, not row counts.
            Assert.Contains("Binu", feePaid.responseObject.Single().dtasstring);
            Assert.DoesNotContain("Chitra", feePaid.responseObject.Single().dtasstring);
            Assert.Contains("Chitra", notPaid.responseObject.Single().dtasstring);
            Assert.Equal(2, american.responseObject.Count);
            Assert.Equal(2, newAdmissions.RecordCount);
            Assert.Equal(2, Listed().Count);
        }

        [Fact]
        public void SavedStudentIsListedUpdatedAndGivenARollNumber()   // Student.SaveImportAndRollNumbers.cs
        {
            int id = Save("Deepa", "C1");
            var update = NewStudent("Deepa K", "C1");
            update.StudentId = id;
            // Saving with an existing StudentId updates that row instead of adding one. The single
            // row listed below carries the new name.
            Assert.Equal("1", api.SaveUpdateStudent(update).responseCode);
            // Roll number 7 is assigned through a list of per-student entries. The listing later
            // returns it as the string "7", replacing the "1" that NewStudent set.
            api.AssignRollNo(new StudentBO { AssignRollNoList = new List<AssignRollNo> { new AssignRollNo { StudentId = id, RollNo = 7, ClassId = classId } } }, new BusinessLayer.VALRIVEX.BO.Common());

            // Insert also runs plain UPDATE statements, and its return value is ignored there.
            // Here a password is written straight to the table so the test can check that listing
            // never exposes it.
            Insert("UPDATE dbo.StudentMaster SET Password = 'pw7' WHERE StudentMasterId = @0", id);
            StudentBO listed = Listed(id).Single();
            Assert.Equal("Deepa K", listed.StudentName);
            Assert.Null(listed.Password);
            // The DOB read back must keep the same day-month-year text format it was saved with.
            Assert.Equal("05-03-2014", listed.DOB);
            Assert.Equal("Male", listed.Gender);
            Assert.Equal("7", listed.RollNo);
            Assert.Single(api.GETClasswiseStudentList(new StudentBO { ClassId = classId }).responseObject);
            // Nulling DOB in the table checks how the classwise list handles a null: it must come
            // back as an empty string, not null.
            Insert("UPDATE dbo.StudentMaster SET DOB = NULL WHERE StudentMasterId = @0", id);
            Assert.Equal("", api.GETClasswiseStudentList(new StudentBO { ClassId = classId }).responseObject.Single().DOB);
        }

        [Fact]
        public void SaveRejectsEmptyNameTakenAdmissionNumberAndUnknownStudent()
        {
            // One student with admission number D1 exists before the rejected saves, so the final
            // Listed() count of one proves that none of the three rejected calls added a row.
            Save("Esha", "D1");
            var noName = NewStudent("", "D9");
            var unknown = NewStudent("Ghost", "D8");
            unknown.StudentId = -5;

            Assert.Equal("0", api.SaveUpdateStudent(noName).responseCode);
            // The American save must refuse the admission number already taken, even though the
            // name differs.
            Assert.Equal("0", api.SaveUpdateStudentAmerican(NewStudent("Farah", "D1")).responseCode);
            // An update aimed at a StudentId that matches no row (-5) must fail rather than insert
            // a new student.
            Assert.Equal("0", api.SaveUpdateStudent(unknown).responseCode);
            Assert.Single(Listed());
        }

        [Fact]
        public void ImportAddsRowsAndRejectsAnUnknownClass()
        {
            // The import row gives the class and section by name, "V" and "B", which match the
            // seeded class and its second section.
            var ok = api.ImportStudent(new StudentBO { BranchId = branchId, lstExcel = new List<ImportStudentExcell> {
                new ImportStudentExcell { StudentName = "Gita", Class = "V", Section = "B", Gender = "Female", DOB = "02-02-2015", AdmissionNumber = "E1" } } });
            // Class "XII" does not exist in this branch, so ImportStudentNew must reject the batch
            // with "0". The single row listed afterwards shows it added nothing.
            var bad = api.ImportStudentNew(new StudentBO { BranchId = branchId, lstExcel = new List<ImportStudentExcell> {
                new ImportStudentExcell { StudentName = "Hari", Class = "XII" } } });

            Assert.Equal("1", ok.responseCode);
            Assert.Equal("0", bad.responseCode);
            StudentBO gita = Listed().Single();
            Assert.Equal(new object[] { "Gita", "B", "Female", "02-02-2015" }, new object[] { gita.StudentName, gita.Section, gita.Gender, gita.DOB });
        }

        [Fact]
        public void SectionDocumentsSiblingsBulkUpdateAndDelete()   // Student.DocumentsSiblingsAndBulkEdits.cs
        {
            int a = Save("Ishan", "F1"), b = Save("Jaya", "F2");
            Insert("UPDATE dbo.StudentMaster SET ACID = 41 WHERE StudentMasterId = @0", a);

            // StudentIdList is a comma-separated string. Both students move to section B in one
            // call.
            api.AssignSection(new StudentBO { StudentIdList = a + "," + b, SectionId = sectionB }, new BusinessLayer.VALRIVEX.BO.Common());
            var doc = api.GetSaveDeleteStudentDocument(new StudentBO { Action = "SAVE", StudentId = a,
                StudentDocumentList = new List<StudentDocumentList> { new StudentDocumentList { DocumentTypeId = 1, DocumentPath = "/docs/tc.pdf", CreatedBy = 1 } } });
            // The id of the new document is taken from the first response object, so the delete
            // call below can name that exact row.
            int docId = doc.responseObject[0].StudentDocumentList.Single().Id;
            var docDeleted = api.GetSaveDeleteStudentDocument(new StudentBO { Action = "DELETE", StudentId = a,
                StudentDocumentList = new List<StudentDocumentList> { new StudentDocumentList { Id = docId } } });
            // Linking two different students as siblings succeeds. Pairing a student with itself
            // on the next line must return "0".
            var sibling = api.CreateRemoveSibling(new StudentBO { Action = "CREATE", StudentId = a, PartnerId = b, BranchId = branchId });
            var self = api.CreateRemoveSibling(new StudentBO { Action = "CREATE", StudentId = a, PartnerId = a, BranchId = branchId });
            // The bulk update touches only the second student. It changes the name, section,
            // hostel number and DOB from a single entry.
            api.UpdateStudentInBulk(new StudentBO { StudentBulkUpdation = new List<StudentBulkUpdation> { new StudentBulkUpdation { StudentId = b, StudentName = "Jaya M", SectionId = sectionB, HostelNo = "H1", DOB = "01-01-2014" } } });

            // Both rows now show section B: one from AssignSection and one from the bulk update.
            Assert.Equal(new[] { "B", "B" }, Listed().Select(s => s.Section));
            Assert.Equal("1", docDeleted.responseCode);
            Assert.Empty(docDeleted.responseObject[0].StudentDocumentList);
            // Deleting the same document id a second time must fail with "0", because the row is
            // already gone.
            Assert.Equal("0", api.GetSaveDeleteStudentDocument(new StudentBO { Action = "DELETE", StudentId = a,
                StudentDocumentList = new List<StudentDocumentList> { new StudentDocumentList { Id = docId } } }).responseCode);
            Assert.Equal("1", sibling.responseCode);
            Assert.Equal("0", self.responseCode);
            Assert.Equal("Jaya M", Listed(b).Single().StudentName);
            // GetStudentIdandName still sees two students here, because the bulk delete runs only
            // after this check.
            Assert.Equal(2, api.GetStudentIdandName(new StudentBO { BranchId = branchId }).responseObject.Count);

            // Only the second student's id is in the list, so the first student must be the one
            // left in the listing.
            Assert.Equal("1", api.DeleteStudentInBulk(new StudentBO { BranchId = branchId, StudentIdList = b.ToString() }).responseCode);
            Assert.Equal(new[] { a }, Listed().Select(s => s.StudentId));
        }

        [Fact]
        public void DeactivatedStudentsAreListedByDeactivationDate()
        {
            int id = Save("Kiran", "G1");
            // The student is deactivated with a deactivation date that falls inside the first
            // range below and outside the second.
            api.GetDeleteStudentList(new StudentBO { Action = "DELETE", StudentId = id, DeActiveStatus = "Left", DeactiveDate = "10-01-2025" });

            // The ranges are compared with the deactivation date, not the admission date. The same
            // student appears in one range and is missing from the other.
            var inRange = api.GetDeActiveStudentList(new StudentBO { BranchId = branchId, FromDate = "01-01-2025", ToDate = "31-01-2025" });
            var outOfRange = api.GetDeActiveStudentList(new StudentBO { BranchId = branchId, FromDate = "01-02-2025", ToDate = "28-02-2025" });

            Assert.Equal("Left", inRange.responseObject.Single().DeActiveStatus);
            Assert.Empty(outOfRange.responseObject);
        }

        [Fact]
        public void CertificatesCarryTheStudentAndItsSubjects()   // Student.Certificates.cs
        {
            int id = Save("Lata", "H1");
            // The image path stored here is checked at the end of the test through the plain
            // listing.
            api.UpdateStudentImage(new StudentBO { StudentId = id, ImagePath = "/img/lata.png" });
            // The subject row marks the seeded subject as compulsory for this student. The TC and
            // subject certificate both read it back by subject name.
            api.AssignSubjectToStudent(new StudentBO { StudentAssignedSubjectList = new List<StudentSubjectList> {
                new StudentSubjectList { StudentId = id, SubjectId = subjectId, IsCompulsory = "1" } } });

            var slc = api.GetStudentDetailForSLC(new StudentBO { BranchId = branchId, StudentId = id });
            var tc = api.GetStudentDetailTransferCertificate(new StudentBO { BranchId = branchId, StudentId = id });
            var subjectCertificate = api.GetStudentDetailSubjectCertificate(new StudentBO { BranchId = branchId, StudentId = id });

            Assert.Equal("Lata", slc.responseObject.Single().StudentName);
            Assert.Equal("Maths", tc.responseObject.Single().StudentAssignedSubjectList.Single().SubjectName);
            Assert.Equal("Maths", subjectCertificate.responseObject.Single().SubjectName);
            // The class-wise subject comes from the class-subject link made in the constructor,
            // not from the student's own assignment.
            Assert.Equal("Maths", api.GetClassWiseSubject(new StudentBO { BranchId = branchId, ClassId = classId }).responseObject.Single().SubjectName);
            Assert.Equal("/img/lata.png", Listed(id).Single().ImagePath);
            Assert.Single(api.GetAllStudentsIdandName(new StudentBO { BranchId = branchId }).responseObject);
            Assert.Single(api.GetStudentIdandNameSessionWise(new StudentBO { BranchId = branchId }).responseObject);
        }

        [Fact]
        public void MedicalDetailsAreSavedAndListed()   // Student.MedicalDetailsImportAndLists.cs
        {
            // The transport rows are chained: the stop belongs to the route through
            // RouteTerminalRelation, and the bus, route and shift are joined with round number 2.
            // The listing at the end reads all of them back through the student's TransportId and
            // TerminalId.
            int bus = Insert("INSERT INTO transport.TransportMaster (BranchId, TransportName, TransportNo) VALUES (@0, 'Bus Blue', 'HR26 1')", branchId);
            int stop = Insert("INSERT INTO transport.TerminalMaster (BranchId, TerminalName) VALUES (@0, 'Sector 14')", branchId);
            int route = Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName) VALUES (@0, 'North')", branchId);
            int shift = Insert("INSERT INTO transport.ShiftMaster (BranchId, ShiftName) VALUES (@0, 'Morning')", branchId);
            Insert("INSERT INTO transport.RouteTerminalRelation (BranchId, RouteMasterId, TerminalMasterId) VALUES (@0, @1, @2)", branchId, route, stop);
            Insert("INSERT INTO transport.TransportRouteShiftRelation (BranchId, TransportId, RouteId, ShiftId, RoundNo) VALUES (@0, @1, @2, @3, 2)", branchId, bus, route, shift);
            int group = Insert("INSERT INTO fee.FeeGroup (BranchId, FeeGroup) VALUES (@0, 'Day boarder')", branchId);
            var mohan = NewStudent("Mohan", "J1");
            mohan.TransportId = bus;
            mohan.TerminalId = stop;
            mohan.FeeGroupId = group;
            // Unlike Save, this call does not check responseCode. It takes the StudentId of the
            // single returned row directly.
            int id = api.SaveUpdateStudent(mohan).responseObject.Single().StudentId;
            var saved = api.GetSaveStudentMedicalDetails(new StudentBO { Action = "SAVE", BranchId = branchId, ClassId = classId,
                StudentMedicalDetails = new List<BusinessLayer.VALRIVEX.BO.StudentMedicalDetails> { new BusinessLayer.VALRIVEX.BO.StudentMedicalDetails { StudentId = id, Height = "140", Weight = "35", BloodGroup = "O+" } } });
            // Action "GET" is sent with an empty detail list, and the saved details come back
            // inside the first response object.
            var listed = api.GetSaveStudentMedicalDetails(new StudentBO { Action = "GET", BranchId = branchId, ClassId = classId, StudentMedicalDetails = new List<BusinessLayer.VALRIVEX.BO.StudentMedicalDetails>() });

            Assert.Equal("1", saved.responseCode);
            Assert.Equal("O+", listed.responseObject[0].StudentMedicalDetails.Single().BloodGroup);
            // The blood group saved through the medical details also appears on the student row in
            // GetStudentListWithFilter3.
            Assert.Equal("O+", api.GetStudentListWithFilter3(new StudentBO { BranchId = branchId }).responseObject.Single().BloodGroup);
            StudentBO rides = api.GetStudentListWithTransportDetails(new StudentBO { BranchId = branchId }).responseObject.Single();
            // The round number is stored as an integer but read back as the string "2".
            Assert.Equal(new[] { "Bus Blue", "HR26 1", "Sector 14", "North", "Morning", "2", "Day boarder" },
                new[] { rides.TransportName, rides.TransportNo, rides.TerminalName, rides.RouteName, rides.ShiftName, rides.RoundNo, rides.FeeGroupName });
        }

        [Fact]
        public void NewFormSavesTheExtraFieldsAndListsByCategory()   // Student.ListByTypeAndNewSave.cs
        {
            int category = Insert("INSERT INTO dbo.CategoryMaster (BranchId, CategoryName) VALUES (@0, 'General')", branchId);
            var student = NewStudent("Nisha", "K1");
            student.CategoryId = category;
            student.ShiftRemarks = "Morning";
            // ShiftRemarks and CheckTC are extra fields of this save path. The dated list at the
            // end must return both unchanged.
            student.CheckTC = true;
            var saved = api.SaveUpdateStudentNew(student);
            int cid = Insert("INSERT INTO fee.ConcessionMaster (BranchId, ConcessionName) VALUES (@0, 'Staff ward')", branchId);
            // The concession is linked by inserting a StudentConcession row directly. The dated
            // list must pick up its name through that link.
            Insert("INSERT INTO fee.StudentConcession (BranchId, StudentId, Cid) VALUES (@0, @1, @2)", branchId, saved.responseObject.Single().StudentId, cid);

            var listed = api.GETStudentListWithFilterWithStudenttype(new StudentBO { BranchId = branchId, CategoryId = category, IsActive = 1 });
            // An id offset by 1000 from the inserted category serves as a non-matching category,
            // so this list is expected to be empty.
            var other = api.GETStudentListWithFilterWithStudenttype(new StudentBO { BranchId = branchId, CategoryId = category + 1000, IsActive = 1 });

            Assert.Equal("1", saved.responseCode);
            Assert.Equal("General", listed.responseObject.Single().CategoryName);
            Assert.Empty(other.responseObject);
            // StudentStatus 1 selects the student saved above, and the check expects exactly one
            // row.
            StudentBO dated = api.GetStudentListWithFilter3DateFilter(new StudentBO { BranchId = branchId, StudentStatus = 1 }).responseObject.Single();
            Assert.Equal(new object[] { "Morning", true, "Staff ward" }, new object[] { dated.ShiftRemarks, dated.CheckTC, dated.ConcessionName });
        }

        [Fact]
        public void AppSaveAndBasicDetails()   // Student.AppAndWebsiteSaves.cs
        {
            var saved = api.SaveUpdateStudentNewApp(NewStudent("Om", "L1"));
            int id = saved.responseObject.Single().StudentId;

            Assert.Equal("1", saved.responseCode);
            Assert.Equal("L1", api.GetStudentIdandAdmissionNoByBranchid(new StudentBO { BranchId = branchId }).responseObject.Single().AdmissionNo);
            Assert.Equal(id, api.GetStudentBasicDetails(new StudentBO { BranchId = branchId, ClassId = classId }).responseObject.Single().StudentId);
        }

        [Fact]
        public void WebsiteRegistrationIsListedAndUpdatedByTheOffice()   // Student.AppAndWebsiteSaves.cs, Student.AdmissionDetail.cs, Student.AdmissionUpdateSubjectsAndSalary.cs
        {
            // A website registration without a StudentId. The office reads it back through
            // GetAdmissionDetailOfStudent and takes its OnlineWebId.
            var registered = api.SaveStudentRegistrationForWebsite(new StudentBO { BranchId = branchId, ClassId = classId, StudentName = "Pia", FatherName = "Raj", DOB = "01-06-2016", MobileNo1 = "999" });
            var q = new StudentBO { BranchId = branchId };
            int webId = api.GetAdmissionDetailOfStudent(q).responseObject.Single().OnlineWebId;

            // The update is keyed by OnlineWebId. An id that matches no registration (-1) on the
            // next line must return "0".
            var updated = api.UPDATEAdmissiondetailofstudent(new StudentBO { OnlineWebId = webId, BranchId = branchId, ClassId = classId, SectionId = sectionA, FirstName = "Pia S", LastSchool = "Little Stars", DOB = "01-06-2016" });
            var missing = api.UPDATEAdmissiondetailofstudent(new StudentBO { OnlineWebId = -1, FirstName = "X" });

            Assert.Equal("1", registered.responseCode);
            // A registration with only a branch and no name or class fields must be refused with
            // "0".
            Assert.Equal("0", api.SaveStudentRegistrationForWebsite(new StudentBO { BranchId = branchId }).responseCode);
            Assert.Equal("1", updated.responseCode);
            Assert.Equal("0", missing.responseCode);
            StudentBO form = api.GetAdmissionDetailOfStudent(q).responseObject.Single();
            // The section is read back by name, "A", from the SectionId given in the office
            // update.
            Assert.Equal(new[] { "Pia S", "Little Stars", "A" }, new[] { form.FirstName, form.LastSchool, form.Section });
        }

        [Fact]
        public void SalarySheetIsStoredAndReadBack()   // Student.AdmissionUpdateSubjectsAndSalary.cs, Student.SalarySheetAndStrengthReports.cs, Student.AdmissionReportsAndIdentityCard.cs
        {
            // The same object is used both to save the sheet and to read it back. Month, year and
            // branch are what tie the two calls together.
            var sheet = new StudentBO { BranchId = branchId, MonthId = 4, YearId = "2025", Action = "GET",
                StaffSalaryDetail = new List<StaffSalaryDetails> { new StaffSalaryDetails { SrNo = 1, EmpId = "E7", NameOfEmpDesgination = "Ravi, PGT", BasicConsolePay = 30000, NetSalary = 28000 } } };

            Assert.Equal("1", api.SalaryStaffDetails(sheet).responseCode);
            // Saving the identical sheet a second time must still succeed. The read-back expects a
            // single row, so the second save must not leave a duplicate.
            Assert.Equal("1", api.SalaryStaffDetails(sheet).responseCode);
            StaffSalaryDetails row = api.GetSalaryRcordofExecel(sheet).responseObject.Single();
            Assert.Equal(new object[] { "E7", 30000, 28000 }, new object[] { row.EmpId, row.BasicConsolePay, row.NetSalary });
            Assert.Equal("1", api.SalaryStaffDetailsForModel(new StudentBO { BranchId = branchId, MonthId = 4, Session = "2025-26",
                StaffSalaryDetail = new List<StaffSalaryDetails> { new StaffSalaryDetails { StaffId = 3, NetSalary = 100 } } }).responseCode);
            // A sheet with an empty StaffSalaryDetail list is rejected with "0".
            Assert.Equal("0", api.SalaryStaffDetails(new StudentBO { BranchId = branchId, StaffSalaryDetail = new List<StaffSalaryDetails>() }).responseCode);
        }

        [Fact]
        public void StrengthReportsCountTheActiveStudents()   // Student.SalarySheetAndStrengthReports.cs
        {
            // The admission numbers are numeric strings 100, 101 and 102. Genders 1 and 2 give one
            // male and two female students. Two students share a birth date and the third differs,
            // which gives two age groups.
            int boy = Save("Quasim", "100", 1, "01-01-2014");
            Save("Rani", "101", 2, "01-01-2014");
            int moved = Save("Sunita", "102", 2, "01-01-2015");
            // Moving the third student to section B leaves section A with 2 students and section B
            // with 1. That split is what the sections and perSection checks expect, in the order A
            // then B.
            api.AssignSectionToStudent(new StudentBO { StudentId = moved, SectionId = sectionB, BranchId = branchId });
            // The subject is marked optional only for the first student. The subject list must
            // show it as that student's OptionalSubject.
            api.AssignSubjectToStudent(new StudentBO { StudentAssignedSubjectList = new List<StudentSubjectList> {
                new StudentSubjectList { StudentId = boy, SubjectId = subjectId, IsOptional = "True" } } });

            var sections = api.GetSectionStrenth(new StudentBO { BranchId = branchId, ClassId = classId }).responseObject;
            var perSection = api.GetStudentClassStrength(new StudentBO { BranchId = branchId }).responseObject;
            var perClass = api.GetStudentClassStrengthClasswise(new StudentBO { BranchId = branchId }).responseObject.Single();
            var next = api.GetNew_ADM_ENR_SRN_BranchWise(new StudentBO { BranchId = branchId }).responseObject.Single();
            var subjects = api.GetStudentSubjectList(new StudentBO { BranchId = branchId, ClassId = classId }).responseObject;

            Assert.Equal(new[] { "2", "1" }, sections.Select(s => s.Strength));
            // The only male student is in section A, so the per-section male counts are "1" then
            // "0".
            Assert.Equal(new[] { "1", "0" }, perSection.Select(s => s.Male));
            // Class totals are 3 students: 1 male and 2 female.
            Assert.Equal(new[] { "3", "1", "2" }, new[] { perClass.Strength, perClass.Male, perClass.Female });
            // The next admission number follows the highest existing one. The saved numbers run up
            // to 102, so 103 is expected.
            Assert.Equal("103", next.AdmissionNo);
            Assert.Equal("Maths", subjects.Single(s => s.StudentId == boy).OptionalSubject);
            Assert.Equal("3", api.GetStudentClassStrengthCategorywise(new StudentBO { BranchId = branchId }).responseObject.Single().Strength);
            Assert.Single(api.GetStudentGenderClassSectionwise(new StudentBO { BranchId = branchId }).responseObject);
            // The age-wise report groups by age, and the two distinct birth dates give two rows.
            Assert.Equal(2, api.GetStudentAgewiseReport(new StudentBO { BranchId = branchId }).responseObject.Count);
        }

        [Fact]
        public void DashboardCardAndAdmissionReports()   // Student.AdmissionReportsAndIdentityCard.cs, Student.DatewiseAdmissionLists.cs
        {
            int id = Save("Tara", "M1");
            // The game row and the hostel number are written straight to the tables. The game list
            // and the hostel dashboard below read them back.
            Insert("INSERT INTO dbo.StudentGame (BranchId, StudentId, GameName) VALUES (@0, @1, 'Chess')", branchId, id);
            Insert("UPDATE dbo.StudentMaster SET HostelNo = 'H2' WHERE StudentMasterId = @0", id);
            int block = Insert("INSERT INTO hostel.BlockMaster (BranchId, BlockName) VALUES (@0, 'East')", branchId);
            // The hostel rows chain room to block, bed to room, and the bed assignment to the
            // student. The dashboard finds the student by HostelNo "H2" and reports the block name
            // "East".
            int room = Insert("INSERT INTO hostel.RoomMaster (BranchId, BuildingId, BlockId, FloorId, RoomNo) VALUES (@0, 0, @1, 0, '101')", branchId, block);
            int bed = Insert("INSERT INTO hostel.BedMaster (BranchId, RoomId, BedNo) VALUES (@0, @1, 1)", branchId, room);
            Insert("INSERT INTO hostel.AssignBed (BranchId, BedId, StudentId) VALUES (@0, @1, @2)", branchId, bed, id);
            // The gsm save needs only name, branch, class and section. An empty name on the next
            // line is rejected with "0".
            Assert.Equal("1", api.SaveStudentNewforgsm(new StudentBO { StudentName = "Uma", BranchId = branchId, ClassId = classId, SectionId = sectionA }).responseCode);
            Assert.Equal("0", api.SaveStudentNewforgsm(new StudentBO { StudentName = "", BranchId = branchId, ClassId = classId }).responseCode);

            Assert.Equal("Chess", api.GetStudentGameList(new StudentBO { Action = "GET", BranchId = branchId }).responseObject.Single().GameName);
            // Two rows are expected because the student saved through the gsm path counts
            // alongside the one saved through Save. The identity card list below expects the same
            // two.
            Assert.Equal(2, api.GetStudentAdmissionDetail(new StudentBO { BranchId = branchId }).responseObject.Count);
            StudentBO boarder = api.GetHostelStudentDetailForDashboard(new StudentBO { BranchId = branchId, HostelNo = "H2" }).responseObject.Single();
            Assert.Equal(("Tara", "East"), (boarder.StudentName, boarder.BlockName));
            Assert.Equal(2, api.GetDetailOfStudentForIdentityCard(new StudentBO { BranchId = branchId, ClassId = classId }).responseObject.Count);
            Assert.Equal("Tara", api.GetAdmissionReport(new StudentBO { BranchId = branchId, FromDate = "01-04-2024", ToDate = "30-04-2024" }).responseObject.Single().StudentName);
            // Only one student carries the fixed admission date that NewStudent sets. The gsm save
            // sets no AdmissionDate, so the date-wise count is "1".
            Assert.Equal("1", api.GetDatewiseStudentAdmissionCountList(new StudentBO { BranchId = branchId, FromDate = "01-04-2024", ToDate = "30-04-2024" }).responseObject.Single().Total);
            Assert.Equal("Tara", api.GetDateWiseStudentAdmissionList(new StudentBO { BranchId = branchId, AdmissionDate = "01-04-2024" }).responseObject.Single().StudentName);
        }
    }
}
