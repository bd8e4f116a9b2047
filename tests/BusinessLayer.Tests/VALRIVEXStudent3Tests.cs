/*
 * Exercises the student business APIs against a live database, one fact per job of each API class
 * plus tests of the rules by which they refuse input. Every test first seeds its own rows with SQL
 * through the Insert helper from HostContext, then calls the singleton APIs and checks the
 * response code, where "1" means success and "0" means refusal, together with the returned rows.
 * Many of those rows come back as JSON text in dtasstring-like fields, which Json turns into
 * arrays before they are read. The constructor gives each test a fresh branch, class and two
 * sections, and the helpers fill in those ids so every branch-filtered result holds only that
 * test's rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.VALRIVEX.API;
using BusinessLayer.VALRIVEX.BO;
using Newtonsoft.Json.Linq;
using Xunit;
using CommonBO = BusinessLayer.VALRIVEX.BO.Common;
using RegistrationBO = BusinessLayer.VALRIVEX.BO.StudentRegistration;
using RegistrationApi = BusinessLayer.VALRIVEX.API.StudentRegistration;
using StudentBO = BusinessLayer.VALRIVEX.BO.Student;
using StudentApi = BusinessLayer.VALRIVEX.API.Student;

namespace BusinessLayer.Tests
{
    // The tests of the parts that share the Student singleton (a list field it resets on every call)
    // run one after another.
    [Collection("Student API")]
    public class VALRIVEXStudent3Tests : HostContext
    {
        /// <summary>
        /// Set once per test by the constructor. Because each test owns its branch, a Single() on a
        /// branch-filtered list is not disturbed by rows that other tests leave behind.
        /// </summary>
        private readonly int schoolId, branchId, classId, sectionId, sectionB;
        /// <summary>
        /// The same instance is reached from every test, which is why the class sits in the shared
        /// collection rather than running in parallel with other Student API tests.
        /// </summary>
        private readonly StudentApi api = StudentApi._getInstance;

        /// <summary>
        /// xUnit builds a new instance for each test, so this seeding runs before every test. The
        /// branch must come first because the school id is derived from its generated id, and the
        /// class and sections then hang off that branch.
        /// </summary>
        public VALRIVEXStudent3Tests()
        {
            // The branch is inserted without a SchoolId and given one by the UPDATE below. For
            // example, branch id 7 gives school id 800007, so every test gets a school of its own.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Student-3 branch')");
            schoolId = 800000 + branchId;
            // The return value is ignored here. Insert is used both for INSERTs, whose result is
            // taken as the new row's id, and for plain UPDATEs.
            Insert("UPDATE dbo.BranchMaster SET SchoolId = @0 WHERE BranchId = @1", schoolId, branchId);
            // Both sections hang off class VI. Section B exists only so that tests can move a
            // student out of section A and see the change.
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VI')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            sectionB = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'B')", classId);
        }

        private int Student(string name, string admissionNo, int genderId = 1, string house = null, int branch = 0, int cls = 0, int section = 0) =>
            Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, AdmissionNumber, GenderId, HouseName, AdmissionDate, AdmissionStatus) " +
                   "VALUES (@0, @1, @2, @3, @4, @5, @6, '2024-04-10', 'New')",
                   branch == 0 ? branchId : branch, cls == 0 ? classId : cls, section == 0 ? sectionId : section, name, admissionNo, genderId, house);

        /// <summary>
        /// A null or empty text gives an empty array instead of being parsed, so Count and Empty
        /// asserts work on results that carry no rows.
        /// </summary>
        private static JArray Json(string s) => string.IsNullOrEmpty(s) ? new JArray() : JArray.Parse(s);

        // ---------- one test a job ----------

        [Fact]
        public void SolrotiaListShowsTheHostelRoomAndTheHouseOfAStudent()   // Student.SchoolListsAndLabels.cs
        {
            // The house name is stored on the student row as text. The HouseMaster row inserted
            // next is what lets the list resolve a nonzero HouseId.
            int id = Student("Ira Sen", "21-1", house: "Red");
            Insert("INSERT INTO dbo.HouseMaster (BranchId, HouseName) VALUES (@0, 'Red')", branchId);
            int building = Insert("INSERT INTO hostel.BuildingMaster (BranchId, BuildingName) VALUES (@0, 'Tagore Hostel')", branchId);
            // Block and floor are left at 0, so the room is linked only through its building and
            // branch.
            int room = Insert("INSERT INTO hostel.RoomMaster (BranchId, BuildingId, BlockId, FloorId, RoomNo) VALUES (@0, @1, 0, 0, '12')", branchId, building);
            int bed = Insert("INSERT INTO hostel.BedMaster (BranchId, RoomId, BedNo) VALUES (@0, @1, 1)", branchId, room);
            // The chain student to bed to room to building is how the list below is expected to
            // find room "12" and the hostel name.
            Insert("INSERT INTO hostel.AssignBed (BranchId, BedId, StudentId) VALUES (@0, @1, @2)", branchId, bed, id);

            // Dates are sent as dd-MM-yyyy. The student's 2024-04-10 admission falls between 1 and
            // 30 April, so exactly one row is expected.
            var listed = api.GetStudentListWithFilter3DateFilterSOLROTIA(new StudentBO { Action = "GET", BranchId = branchId, StudentStatus = 1, FromDate = "01-04-2024", ToDate = "30-04-2024" });
            // Only one building exists in this branch, so a single hostel name is expected.
            var hostels = api.GetHostelNameForGalbelia(new StudentBO { BranchId = branchId });
            var report = api.GetStudentListReportForGalbelia(new StudentBO { BranchId = branchId, HostelName = "Tagore Hostel" });
            // HostelId is a string field, so the building id is passed through ToString. Both the
            // hostel and the house filter match the one student.
            var labels = api.GetStudentDataForLables(new StudentBO { BranchId = branchId, HostelId = building.ToString(), HouseName = "Red" });

            Assert.Equal("1", listed.responseCode);
            var row = listed.responseObject.Single();
            // Comparing tuples checks the room number, the room id and the house in one assert.
            Assert.Equal(("12", room, "Red"), (row.RoomNo, row.RoomId, row.HouseName));
            Assert.NotEqual(0, row.HouseId);
            Assert.Equal("Tagore Hostel", hostels.responseObject.Single().HostelName);
            // The report filters by the hostel's name, whereas the label call above filters by its
            // id.
            Assert.Equal("Ira Sen", (string)Json(report.responseObject.Single().dtasstring).Single()["StudentName"]);
            Assert.Equal("12", (string)Json(labels.responseObject.Single().dtasstring).Single()["RoomNo"]);
            // With a start date of 1 May and no end date, the April admission falls outside the
            // range and the list is expected to be empty.
            Assert.Empty(api.GetStudentListWithFilter3DateFilterSOLROTIA(new StudentBO { Action = "GET", BranchId = branchId, StudentStatus = 1, FromDate = "01-05-2024" }).responseObject);
        }

        [Fact]
        public void SchoolWideListsTakeEveryBranchOfTheSchoolWhenNoBranchIsGiven()   // Student.SchoolWideLists.cs
        {
            // This second branch shares the test's school id, so the school-wide calls below must
            // cover both branches.
            int other = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('Second branch', @0)", schoolId);
            int otherClass = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'I')", other);
            Student("Om Pal", "22-1");
            // Ria is placed in the second branch and its class. The section stays at this test's
            // section A, because the helper fills it in.
            int gone = Student("Ria Das", "22-2", branch: other, cls: otherClass);
            // Ria is deactivated on 2025-01-05, which falls inside the January 2025 range passed
            // to the deactivated list below.
            Insert("UPDATE dbo.StudentMaster SET IsActive = 0, DeactivatedDateTime = '2025-01-05' WHERE StudentMasterId = @0", gone);
            // Ria is both inactive and has a receipt, so either rule keeps her out of the not-paid
            // list, which leaves Om as its only expected row.
            Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate) VALUES (@0, @1, 500, '2024-05-01')", other, gone);

            // Only SchoolId is given. Om is expected as the single active student because Ria is
            // inactive.
            var active = api.GetStudentListWithFilterWithSchoolID2(new StudentBO { Action = "GET", SchoolId = schoolId });
            var deactive = api.GetDeActiveStudentListWithSchoolID(new StudentBO { Action = "GET", SchoolId = schoolId, FromDate = "01-01-2025", ToDate = "31-01-2025" });
            var notPaid = api.GetStudentListWithFilterFeePaidFeeNotPaidWithSchoolId(new StudentBO { Action = "FEENOTPAID", SchoolId = schoolId });
            // These two calls filter by the first branch only, where Om is the sole student.
            var icard = api.GetICardReport(new StudentBO { BranchId = branchId });
            var basic = api.GETStudentBasicDetailsList(new StudentBO { Action = "GET", BranchId = branchId });

            Assert.Equal("Om Pal", active.responseObject.Single().StudentName);
            Assert.Equal("Ria Das", deactive.responseObject.Single().StudentName);
            Assert.Equal("Om Pal", (string)Json(notPaid.responseObject.Single().dtasstring).Single()["StudentName"]);
            Assert.Equal("22-1", (string)Json(icard.responseObject.Single().ICardDetailJSON).Single()["AdmissionNumber"]);
            Assert.Equal("22-1", basic.responseObject.Single().AdmissionNo);
        }

        [Fact]
        public void ZenratiaSaveAddsThenUpdatesAndTheDateListShowsIt()   // Student.ZENRATIAListAndSave.cs
        {
            // GenderId 1 and house Blue are set on the first save. The update below changes only
            // the house, and the test then checks that ApaarId survives.
            var student = new StudentBO
            {
                StudentName = "Neel Roy", AdmissionNo = "23-1", BranchId = branchId, ClassId = classId, SectionId = sectionId, GenderId = 1,
                DOB = "02-02-2013", AdmissionDate = "15-04-2024", HouseName = "Blue", ApaarId = "AP-1", InsertedUserID = 1
            };
            var added = api.SaveUpdateStudentNewZENRATIA(student);
            // Carrying the returned id into the same object turns the second save into an update
            // of the same student rather than a new one.
            student.StudentId = added.responseObject.Single().StudentId;
            student.HouseName = "Green";
            var updated = api.SaveUpdateStudentNewZENRATIA(student);
            // No end date is given. Neel's admission on 15 April is after the start date, and Neel
            // is the only student in the branch when this list is read.
            var listed = api.GetStudentListWithFilter3DateFilterZENRATIA(new StudentBO { Action = "GET", BranchId = branchId, StudentStatus = 1, FromDate = "01-04-2024" });
            // Tara is made female (GenderId 2) with no house. She is created after the list call
            // above, so she does not appear in it.
            int sibling = Student("Tara Roy", "23-2", 2);
            // The link is stored with Tara as StudentId and Neel as PartnerId. The sibling lookup
            // by Neel's id is expected to return Tara.
            Insert("INSERT INTO dbo.StudentSibling (BranchId, StudentId, PartnerId) VALUES (@0, @1, @2)", branchId, sibling, student.StudentId);
            var siblings = api.GetCurrentSibling(new StudentBO { StudentId = student.StudentId });
            // The HOUSE action groups the branch's students by house and gender. Neel is male in
            // Green and Tara is a female without a house, so the counts expected are Green Male 1
            // and "No House" Female 1.
            var houses = api.GetHouse_Hostel_Strength(new StudentBO { Action = "HOUSE", BranchId = branchId });

            Assert.Equal(("1", "1"), (added.responseCode, updated.responseCode));
            // Green rather than Blue shows that the update overwrote the house, and AP-1 shows
            // that the ApaarId set on the add was kept.
            Assert.Equal(("Green", "AP-1"), (listed.responseObject.Single().HouseName, listed.responseObject.Single().ApaarId));
            Assert.Equal("Tara Roy", (string)Json(siblings.responseObject.Single().AdmissionDetailJSON).Single()["StudentName"]);
            var strength = Json(houses.responseObject.Single().AdmissionDetailJSON);
            Assert.Equal(1, (int)strength.Single(h => (string)h["HouseName"] == "Green")["Male"]);
            Assert.Equal(1, (int)strength.Single(h => (string)h["HouseName"] == "No House")["Female"]);
        }

        [Fact]
        public void AppDownloadListsSplitStudentsByAccessAndDownload()   // Student.AppDownloadsLabelsAndWebSave.cs
        {
            int pro = Student("Pro Down", "24-1");
            int proNot = Student("Pro Not", "24-2");
            Student("Plain Not", "24-3");
            // Both students get app access, but AppDownload is 'Yes' only for pro. The third
            // student keeps the defaults, which gives one of each case: pro downloaded, pro not
            // downloaded, and not pro.
            Insert("UPDATE dbo.StudentMaster SET HaveAppacces = 1, AppDownload = IF(StudentMasterId = @0, 'Yes', 'No') WHERE StudentMasterId IN (@0, @1)", pro, proNot);

            // One call returns several JSON sets. The asserts below read the counts, the
            // downloaded list and two further lists of 2 and 3 rows.
            var lists = api.AppDownloadedOrNotDownloadStudentList(new StudentBO { BranchId = branchId }).responseObject.Single();
            var proNotDownloaded = api.ProAppNotDownloadedList(new StudentBO { BranchId = branchId }).responseObject.Single();
            // The strength call takes the branch as a text id in BranchIdSelected, not as
            // BranchId.
            var strength = api.GetStudentClassWiseStrength(new StudentBO { BranchIdSelected = branchId.ToString() }).responseObject.Single();
            // The ids are passed as comma-joined text. Two ids are sent, so two label rows are
            // expected even though the branch has three students.
            var labels = api.GetDataForLables(new StudentBO { BranchId = branchId, MultipleStudentId = pro + "," + proNot });

            var counts = Json(lists.dtasstring).Single();
            // The three students trace to a total of 3, with 1 pro downloaded, 1 pro not
            // downloaded and 1 not pro.
            Assert.Equal((3, 1, 1, 1), ((int)counts["TotalStudent"], (int)counts["ProDownload"], (int)counts["ProNotDownload"], (int)counts["NonProNotDownload"]));
            Assert.Equal("Pro Down", (string)Json(lists.dtasstring1).Single()["StudentName"]);
            Assert.Equal(2, Json(lists.dtasstring5).Count);
            Assert.Equal(3, Json(lists.dtasstring6).Count);
            Assert.Equal("Pro Not", (string)Json(proNotDownloaded.dtasstring2).Single()["StudentName"]);
            Assert.Equal(3, (int)Json(strength.dtasstring).Single()["Strength"]);
            Assert.Equal(2, Json(labels.responseObject.Single().dtasstring).Count);
        }

        [Fact]
        public void BusNumberTemplatesAndLetterNumbersAreSavedAndReadBack()   // Student.DatewiseListsAndLetterNumbers.cs
        {
            int a = Student("Bus One", "25-1"), b = Student("Bus Two", "25-2");
            // Both students get bus number HR-55 in one call. The expected code "2" equals the
            // number of students sent.
            var bus = api.AddUpdateStudentBusNo(new StudentBO { BranchId = branchId, BusNo2 = "HR-55", StudentList = new List<StudentList> { new StudentList { StudentId = a }, new StudentList { StudentId = b } } });
            // The admission number is a prefix, "25-", which matches both students' numbers.
            var found = api.SeachStudentAdmWise(new StudentBO { BranchId = branchId, AdmissionNo = "25-" });
            // Saving letter number 41 and then calling again without a LetterNo reads the stored
            // number back, so the same method both writes and reads.
            var letter = api.GetSaveLetterNo(new StudentBO { BranchId = branchId, LetterNo = 41 });
            var letterRead = api.GetSaveLetterNo(new StudentBO { BranchId = branchId });
            // The template calls carry no BranchId, so a Guid in the name keeps this template
            // apart from any other template rows that are read.
            string name = "Fee reminder " + Guid.NewGuid();
            var template = api.AddGetNotificationTemplate(new StudentBO { Action = "Add", TemplateName = name, TemplateMessage = "Pay by 10th" });
            // The Add call returns the template list. Its new id is picked out by the unique name
            // so that the Update and Deactivate calls can refer to it.
            int templateId = (int)Json(template.responseObject.Single().dtasstring).Single(t => (string)t["TemplateName"] == name)["TemplateId"];
            api.AddGetNotificationTemplate(new StudentBO { Action = "Update", TemplateId = templateId, TemplateName = name, TemplateMessage = "Pay by 5th" });
            var afterUpdate = api.AddGetNotificationTemplate(new StudentBO { Action = "Get" });
            // After deactivation the returned list is expected to leave the template out.
            var deactivated = api.AddGetNotificationTemplate(new StudentBO { Action = "Deactivate", TemplateId = templateId });

            Assert.Equal(("2", 2), (bus.responseCode, Json(found.responseObject.Single().dtasstring).Count(r => (string)r["BusNo"] == null)));
            // Every student of the selected branch is one of the two made here, so each name
            // starts with "Bus".
            Assert.All(Json(api.GetStudentofMultipleBranch(new StudentBO { BranchIdSelected = branchId.ToString() }).responseObject.Single().dtasstring), r => Assert.StartsWith("Bus", (string)r["StudentName"]));
            Assert.Equal(41, letter.responseObject.Single().LetterNo);
            Assert.Equal(41, letterRead.responseObject.Single().LetterNo);
            Assert.Equal("Pay by 5th", (string)Json(afterUpdate.responseObject.Single().dtasstring).Single(t => (int)t["TemplateId"] == templateId)["TemplateMessage"]);
            Assert.DoesNotContain(Json(deactivated.responseObject.Single().dtasstring), t => (int)t["TemplateId"] == templateId);
        }

        [Fact]
        public void CommonSalaryIsSavedEditedAndDeletedForTheMonth()   // Student.CommonSalaryAndLastNumbers.cs
        {
            // StaffCode ST-9 is what the last-staff-code lookup by school id is expected to return
            // at the end.
            int staff = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, StaffCode) VALUES (@0, 'Kiran Bedi', 'ST-9')", branchId);
            // NetSalary is a number on this object but is read back as text after the edit.
            var row = new StaffSalaryDetails { StaffId = staff, Branchid = branchId, MonthId = 4, NetSalary = 30000, LWOP = "0" };
            var saved = api.SalaryStaffDetailsForCommon(new StudentBO { BranchId = branchId, MonthId = 4, CreatedBy = 1, StaffSalaryDetail = new List<StaffSalaryDetails> { row } });
            // The same row object is reused, so the edit below sends the changed figure for the
            // same staff member and month.
            row.NetSalary = 28000;
            var edited = api.EditDeleteStaffSalaryCommon(new StudentBO { Action = "EDIT", BranchId = branchId, MonthId = 4, StaffSalaryDetail = new List<StaffSalaryDetails> { row } });
            // The delete names its staff member through StaffId on the request and passes an empty
            // detail list. A RecordCount of 0 is expected afterwards.
            var deleted = api.EditDeleteStaffSalaryCommon(new StudentBO { Action = "DELETE", BranchId = branchId, MonthId = 4, StaffId = staff, StaffSalaryDetail = new List<StaffSalaryDetails>() });
            var staffCode = api.GetLastEnteredStaffCode(new StudentBO { SchoolId = schoolId });

            Assert.Equal(("1", "1", "1"), (saved.responseCode, edited.responseCode, deleted.responseCode));
            // The edited net salary comes back as the text "28000", not the first value of 30000.
            Assert.Equal("28000", (string)Json(edited.responseObject.Single().dtasstring).Single()["NetSalary"]);
            Assert.Equal(0, deleted.RecordCount);
            Assert.Equal("ST-9", (string)Json(staffCode.responseObject.Single().dtasstring).Single()["LastStaffCode"]);
        }

        [Fact]
        public void CharacterCertificateListCarriesTheStudentAndTheLetterNumberIsKeptApart()   // Student.CharacterCertificate.cs
        {
            // Meghna is female (GenderId 2) and is the only student in the branch.
            int id = Student("Meghna Jain", "27-1", 2);
            int subject = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Science')", branchId);
            Insert("INSERT INTO dbo.ClassSubjectMaster (ClassId, SubjectId) VALUES (@0, @1)", classId, subject);
            // Science is linked to the class and assigned to her as compulsory. The subjects call
            // reads these links back in two JSON sets.
            Insert("INSERT INTO dbo.StudentSubjectAssignment (StudentId, SubjectId, IsCompulsory) VALUES (@0, @1, 1)", id, subject);

            var listed = api.GetStudentListWithFilter3_CharacterCertificateSOLROTIA(new StudentBO { Action = "GET", BranchId = branchId });
            // A letter number is saved under the character-certificate kind only.
            api.GetSaveLetterNo_CharacterCertificateSOLROTIA(new StudentBO { BranchId = branchId, LetterNo = 7 });
            var subjects = api.GetStudentsAndSubjects(new StudentBO { BranchId = branchId, ClassId = classId }).responseObject.Single();

            Assert.Equal(("1", "Meghna Jain"), (listed.responseCode, listed.responseObject.Single().StudentName));
            Assert.Equal(7, api.GetSaveLetterNo_CharacterCertificateSOLROTIA(new StudentBO { BranchId = branchId }).responseObject.Single().LetterNo);
            // The tuition-fee letter number of the same branch is expected to be empty, which
            // shows that each certificate kind keeps its own number.
            Assert.Empty(api.GetSaveLetterNo_TuitionFeeSOLROTIA(new StudentBO { BranchId = branchId }).responseObject);
            Assert.Equal("Science", (string)Json(subjects.dtasstring1).Single()["SubjectName"]);
            Assert.Equal(id, (int)Json(subjects.dtasstring3).Single()["StudentId"]);
        }

        [Fact]
        public void ApprovedMigrationMovesTheStudentToTheOtherBranch()   // StudentMigration.cs
        {
            // The target branch belongs to the same school and gets a class VI with section A,
            // matching the class and section named in the approval.
            int to = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('New town', @0)", schoolId);
            int toClass = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VI')", to);
            Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", toClass);
            int id = Student("Dev Arora", "M-1");
            var m = StudentMigration._getInstance;
            // The request carries the names and the class and section as text alongside the ids.
            var request = new StudentMigrationBO { FromBranchID = branchId, ToBranchID = to, FromStudentMasterId = id, FromAdmissionNumber = "M-1", StudentName = "Dev Arora", Class = "VI", Section = "A", ReasonShift = "Moved" };

            var saved = m.SaveStudentMigrationRecord(request);
            // Sending the identical request a second time is expected to be refused with "0" while
            // the first request exists.
            var again = m.SaveStudentMigrationRecord(request);
            // The school has only this branch and "New town", so listing from this branch is
            // expected to show the other branch only.
            var branches = m.GetMigrationBranchList(new StudentMigrationBO { FromBranchID = branchId });
            // The list is read with the receiving branch's id passed as FromBranchID and is
            // expected to hold the one request.
            int migrationId = m.GetStudentMigrationList(new StudentMigrationBO { FromBranchID = to }).responseObject.Single().MigrationID;
            // Approval is expected to move the student to the target branch. The lists below check
            // that the student appears there and is gone from the old one.
            var approved = m.UpdateMigrationandstudentstatus(new StudentMigrationBO { MigrationID = migrationId, FromStudentMasterId = id, FromBranchID = branchId, ToBranchID = to, Status = "Approved", Class = "VI", Section = "A" });
            var detail = m.GetStudentMigrationDetailsByMigrationIdAdmissionNo(new StudentMigrationBO { MigrationID = migrationId }).responseObject.Single();

            Assert.Equal(("1", "0"), (saved.responseCode, again.responseCode));
            Assert.Equal("New town", branches.responseObject.Single().BranchName);
            Assert.Equal("1", approved.responseCode);
            // The admission number M-1 is expected to be kept on the receiving side.
            Assert.Equal(("New town", "M-1"), (detail.ToBranch, detail.ToAdmissionNumber));
            Assert.Equal("Dev Arora", api.GetStudentListWithFilterWithSchoolID2(new StudentBO { Action = "GET", BranchId = to }).responseObject.Single().StudentName);
            Assert.Empty(api.GetStudentListWithFilterWithSchoolID2(new StudentBO { Action = "GET", BranchId = branchId }).responseObject);
            Assert.Equal("VI", m.GetMigrationClassList(new StudentMigrationBO { FromBranchID = to }).responseObject.Single().Class);
            // Looked up by the old branch and the class text, the request now carries the Approved
            // status.
            Assert.Equal("Approved", m.GetStudentMigrationDetailsByFromBranchidandClass(new StudentMigrationBO { FromBranchID = branchId, Class = "VI" }).responseObject.Single().Status);
        }

        [Fact]
        public void ProfileReadsTheStudentWithSiblingsDocumentsAndReceipts()   // StudentProfile.cs
        {
            int id = Student("Zoya Khan", "P-1", 2);
            int sister = Student("Sana Khan", "P-2", 2);
            // The link is stored with Zoya as StudentId and Sana as PartnerId, so Zoya's profile
            // is expected to show Sana.
            Insert("INSERT INTO dbo.StudentSibling (BranchId, StudentId, PartnerId) VALUES (@0, @1, @2)", branchId, id, sister);
            int docType = Insert("INSERT INTO dbo.DocumentTypeMaster (DocumentName) VALUES ('Birth certificate')");
            Insert("INSERT INTO dbo.StudentDocument (StudentId, DocumentTypeId, DocumentPath) VALUES (@0, @1, '/d/birth.pdf')", id, docType);
            // The receipt's figures are traced in the fee assert below, where Amount becomes Paid
            // "4000.00" and CurrentBalance becomes the balance "400".
            Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, ReceiptNo, GrossPayable, Concession, DirectDiscount, NetPayable, CurrentBalance) " +
                   "VALUES (@0, @1, 4000, '2024-06-01', 9001, 5000, 500, 100, 4400, 400)", branchId, id);
            int bus = Insert("INSERT INTO transport.TransportMaster (BranchId, TransportName) VALUES (@0, 'Bus Blue')", branchId);
            int shift = Insert("INSERT INTO transport.ShiftMaster (BranchId, ShiftName) VALUES (@0, 'Morning')", branchId);
            int stop = Insert("INSERT INTO transport.TerminalMaster (BranchId, TerminalName, FeeAmount) VALUES (@0, 'Gate', 300)", branchId);
            // A route id of 0 is used. This row ties bus and shift together, and both the driver
            // link and the student link point at its id.
            int round = Insert("INSERT INTO transport.TransportRouteShiftRelation (BranchId, TransportId, RouteId, ShiftId) VALUES (@0, @1, 0, @2)", branchId, bus, shift);
            int driver = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, MobileNo1) VALUES (@0, 'Dan Singh', '999')", branchId);
            Insert("INSERT INTO transport.TransportShiftRouteStaffRelation (BranchId, TransportShiftRouteRelationId, DriverId) VALUES (@0, @1, @2)", branchId, round, driver);
            Insert("INSERT INTO transport.TransportShiftRouteStudentRelation (BranchId, TransportShiftRouteRelationId, StudentId, TerminalId) VALUES (@0, @1, @2, @3)", branchId, round, id, stop);
            // Zoya's ACID is set to 0 and Sana's to a nonzero value. The account autocomplete
            // below is expected to return only Sana.
            Insert("UPDATE dbo.StudentMaster SET ACID = IF(StudentMasterId = @0, 0, 55) WHERE StudentMasterId IN (@0, @1)", id, sister);
            var p = StudentProfile._getInstance;

            var profile = p.GetStudentProfile(new StudentProfileBO { StudentId = id, BranchId = branchId }).responseObject.Single();
            // "Khan" matches Zoya and Sana. Omar is created later, and his name would not match
            // anyway.
            var names = p.GetAutoCompleteStudentNameAndId(new StudentProfileBO { StudentName = "Khan", BranchId = branchId });
            // The text "P-2" is Sana's admission number, so this lookup matches on admission
            // number.
            var another = p.GetAnotherAutoCompleteStudentNameAndId(new StudentProfileBO { StudentName = "P-2", BranchId = branchId });
            var accounts = p.GetAutoCompleteStudentNameAndACId(new StudentProfileBO { StudentName = "Khan", BranchId = branchId });
            var first = p.GetStudentProfileNew(new StudentProfileBO { StudentId = id, BranchId = branchId }).responseObject.Single();
            // Omar is created inline with no sibling rows. The call reuses the singleton right
            // after Zoya's profile.
            var next = p.GetStudentProfileNew(new StudentProfileBO { StudentId = Student("Omar Ali", "P-3", 2), BranchId = branchId }).responseObject.Single();

            Assert.Equal(("Zoya Khan", "Female", "A"), (profile.StudentProfileList.Single().StudentName, profile.StudentProfileList.Single().Gender, profile.StudentProfileList.Single().Section));
            Assert.Equal("Sana Khan", profile.SiblingList.Single().StudentName);
            Assert.Equal("Sana Khan", first.SiblingList.Single().StudentName);
            Assert.Null(next.SiblingList);   // not the previous student's siblings
            Assert.Equal("Birth certificate", profile.StudentDocuments.Single().DocumentName);
            var fee = profile.StudentFeeList.Single();
            // The values are compared in order. Receiptno is an int, the figures are text, and
            // Paid carries two decimals.
            Assert.Equal(new object[] { 9001, "5000", "500", "100", "4400", "4000.00", "400" },
                new object[] { fee.Receiptno, fee.GrossPayable, fee.Concession, fee.DirectDiscount, fee.NetPayable, fee.Paid, fee.Balalnce });
            var ride = profile.StudentTransport.Single();
            // The terminal fee of 300 comes back formatted as "300.00", and the driver's name and
            // mobile come through the staff link.
            Assert.Equal(new[] { "Bus Blue", "Morning", "300.00", "Dan Singh", "999" }, new[] { ride.TransportName, ride.ShiftName, ride.TerminalFee, ride.DriverName, ride.DriverContactNo });
            Assert.Equal("Sana Khan", accounts.responseObject.Single().StudentNameandId.Single().StudentName);
            Assert.Equal(2, names.responseObject.Single().StudentNameandId.Count);
            Assert.Equal("Sana Khan", another.responseObject.Single().StudentNameandId.Single().StudentName);
            // The school id is passed as the branch, which is not Zoya's branch, so no profile is
            // expected and the code is "0".
            Assert.Equal("0", p.GetStudentProfile(new StudentProfileBO { StudentId = id, BranchId = schoolId }).responseCode);
        }

        [Fact]
        public void QuestionPapersOfASubjectAndOfAChapterComeWithTheirDocuments()   // StudentQuestionPaper.cs
        {
            int id = Student("Qadir Ali", "Q-1");
            int subject = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'History')", branchId);
            int classSubject = Insert("INSERT INTO dbo.ClassSubjectMaster (ClassId, SubjectId) VALUES (@0, @1)", classId, subject);
            int chapter = Insert("INSERT INTO dbo.ChapterMaster (ClassSubjectId, ChapterName) VALUES (@0, 'Mughals')", classSubject);
            Insert("INSERT INTO dbo.TopicMaster (ChapterMasterId, TopicName) VALUES (@0, 'Akbar')", chapter);
            // Type 1 headers carry the class-subject id in CommonId. Only this 2023 paper gets a
            // document.
            int paper = Insert("INSERT INTO dbo.QuestionPaperHeader (QuestionPaperHeader, QuestionYear, QuestionType, CommonId) VALUES ('Final', '2023', 1, @0)", classSubject);
            // The 2022 paper is left out by the Year filter "2023" used below, which is why the
            // subject list holds a single paper.
            Insert("INSERT INTO dbo.QuestionPaperHeader (QuestionPaperHeader, QuestionYear, QuestionType, CommonId) VALUES ('Older', '2022', 1, @0)", classSubject);
            Insert("INSERT INTO dbo.QuestionPaperDocument (QuestionPaperHeaderId, DocumentName, DocumentType, FullPath) VALUES (@0, 'Paper', 'pdf', '/qp/final.pdf')", paper);
            // A type 2 header carries the chapter id in CommonId. The chapter call below is
            // expected to return only this one.
            Insert("INSERT INTO dbo.QuestionPaperHeader (QuestionPaperHeader, QuestionYear, QuestionType, CommonId) VALUES ('Chapter test', '2023', 2, @0)", chapter);
            var q = BusinessLayer.VALRIVEX.API.StudentQuestionPaper._getInstance;

            // BRID takes the student's id.
            var bySubject = q.GetChapterAndDocumentOfSubjectStudent(new BusinessLayer.VALRIVEX.BO.StudentQuestionPaper { BRID = id, ClassSubjectId = classSubject, Year = "2023" }).responseObject.Single();
            var byChapter = q.GetTopicAndDocumentOfSubjectStudent(new BusinessLayer.VALRIVEX.BO.StudentQuestionPaper { BRID = id, ChapterId = chapter }).responseObject.Single();
            // An id of -1 gives code "0", yet the response still holds one object, whose paper
            // list is empty.
            var noStudent = q.GetChapterAndDocumentOfSubjectStudent(new BusinessLayer.VALRIVEX.BO.StudentQuestionPaper { BRID = -1, ClassSubjectId = classSubject });

            Assert.Equal("Mughals", bySubject.ChapterList.Single().ChapterName);
            Assert.Equal("/qp/final.pdf", bySubject.QuestionPaperList.Single().DocumentList.Single().FullPath);
            Assert.Equal("Akbar", byChapter.TopicList.Single().TopicName);
            Assert.Equal("Chapter test", byChapter.QuestionPaperList.Single().QuestionPaperName);
            Assert.Equal("0", noStudent.responseCode);
            Assert.Empty(noStudent.responseObject.Single().QuestionPaperList);
        }

        /// <summary>
        /// A class of 0 means this test's class VI. The enquiry date 03-02-2025 and the DOB are
        /// what the registration asserts trace.
        /// </summary>
        private RegistrationBO Registration(string name, int cls = 0) => new RegistrationBO
        {
            BranchId = branchId, StudentName = name, FatherName = name + " Sr", GenderId = 2, ClassIdEnquiryFor = cls == 0 ? classId : cls,
            MobileNo1 = "9000000001", EnquiryDate = "03-02-2025", DOB = "09-09-2018", TransactionType = "Cash", Amount = "500"
        };

        [Fact]
        public void RegistrationIsSavedListedAdmittedAndCounted()   // StudentRegistration.cs
        {
            var r = RegistrationApi._getInstance;
            // Action GET is passed with the save calls. Another test passes a common object
            // without an Action to the save.
            var common = new CommonBO { Action = "GET", InsertedUserID = 1 };
            var saved = r.SaveUpdateStudentRegistration(Registration("Anya Bose"), common);
            // The id returned by the first save is set on a new object below, which turns the
            // second save into an update of the same registration.
            int id = saved.responseObject.Single().StudentEnquiryMasterId;
            var update = Registration("Anya Bose");
            update.StudentEnquiryMasterId = id;
            update.MobileNo1 = "9111111111";
            r.SaveUpdateStudentRegistration(update, common);
            var listed = r.GetDeleteStudentRegList(new RegistrationBO { BranchId = branchId }, common).responseObject.Single();
            var receipt = r.GetRegistrationPaymentDetail(new RegistrationBO { StudentEnquiryMasterId = id }).responseObject.Single();
            // The registration is admitted into section B with admission number R-100.
            var admitted = r.ConvertToAdmission(new RegistrationBO { StudentEnquiryMasterId = id, SectionId = sectionB, AdmissionNo = "R-100", StudentAdmissionStatus = "New" }, common);
            // A second conversion of the same registration is expected to be refused even with a
            // different admission number.
            var again = r.ConvertToAdmission(new RegistrationBO { StudentEnquiryMasterId = id, SectionId = sectionB, AdmissionNo = "R-101" }, common);
            // The February range contains the one enquiry date, 03-02-2025.
            var count = StudentRegistrationCount._getInstance.GetDateWiseStudentRegCountList(new StudentRegistrationCountBO { BranchId = branchId, FromDate = "01-02-2025", ToDate = "28-02-2025" });

            // The first registration of this fresh branch is expected to be numbered R1. The
            // mobile shows the update took effect, and the date comes back as dd-MM-yyyy.
            Assert.Equal(("9111111111", "R1", "03-02-2025"), (listed.MobileNo1, listed.RegistrationNo, listed.RegistrationDate));
            Assert.Equal(("500.00", "Cash", "VI"), (receipt.Amount, receipt.TransactionType, receipt.ClassMasterName));
            Assert.Equal("1", admitted.responseCode);
            // The username is the admission number. The password is the DOB 09-09-2018 with the
            // dashes removed, which gives 09092018.
            Assert.Equal("UserName: R-100, Password: 09092018", admitted.responseLoginInfo);
            Assert.Equal("0", again.responseCode);
            var student = api.GetStudentListWithFilterWithSchoolID2(new StudentBO { Action = "GET", BranchId = branchId }).responseObject.Single();
            Assert.Equal(("Anya Bose", "R-100", sectionB), (student.StudentName, student.AdmissionNo, student.SectionId));
            Assert.Equal(1, r.GetDeleteStudentRegList(new RegistrationBO { BranchId = branchId }, common).responseObject.Single().IsAdmission);
            Assert.Equal(("03-02-2025", "1"), (count.responseObject.Single().RegistrationDate, count.responseObject.Single().Total));
        }

        [Fact]
        public void RegistrationCountIsPerDayAndEmptyOutsideTheDates()   // StudentRegistrationCount.cs
        {
            var r = RegistrationApi._getInstance;
            var common = new CommonBO { InsertedUserID = 1 };
            r.SaveUpdateStudentRegistration(Registration("One"), common);
            r.SaveUpdateStudentRegistration(Registration("Two"), common);
            var c = StudentRegistrationCount._getInstance;

            // Both registrations share the enquiry date 03-02-2025, so a one-day range counts 2
            // for that day.
            var inRange = c.GetDateWiseStudentRegCountList(new StudentRegistrationCountBO { BranchId = branchId, FromDate = "03-02-2025", ToDate = "03-02-2025" });
            // A start date after 3 February with no end date finds nothing, and the call answers
            // with code "0" and that message.
            var outside = c.GetDateWiseStudentRegCountList(new StudentRegistrationCountBO { BranchId = branchId, FromDate = "04-02-2025" });

            Assert.Equal("2", inRange.responseObject.Single().Total);
            Assert.Equal(("0", "Data Not Found !!!"), (outside.responseCode, outside.responseMessage));
        }

        // ---------- rules and branches of the procedures ----------

        [Fact]
        public void RegistrationRulesRefuseWhatCannotBeSaved()
        {
            var r = RegistrationApi._getInstance;
            var common = new CommonBO { Action = "GET", InsertedUserID = 1 };
            int otherBranch = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Elsewhere')");
            // Class IX belongs to a branch outside this test's branch. The save below is expected
            // to refuse it.
            int foreignClass = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IX')", otherBranch);

            // A name made only of a space is expected to be refused.
            Assert.Equal("0", r.SaveUpdateStudentRegistration(Registration(" "), common).responseCode);
            Assert.Equal("0", r.SaveUpdateStudentRegistration(Registration("Wrong class", foreignClass), common).responseCode);
            var missing = Registration("Ghost");
            // A negative id names no stored registration, so the save is treated as an update of
            // nothing and refused.
            missing.StudentEnquiryMasterId = -5;
            Assert.Equal("0", r.SaveUpdateStudentRegistration(missing, common).responseCode);

            // This is the only registration this test manages to save, since the three above were
            // refused.
            int id = r.SaveUpdateStudentRegistrationFORDPS(Registration("Dps Kid"), common).responseObject.Single().StudentEnquiryMasterId;
            // Section -1 does not exist, so the admission is refused.
            Assert.Equal("0", r.ConvertToAdmission(new RegistrationBO { StudentEnquiryMasterId = id, SectionId = -1 }, common).responseCode);
            Student("Holder", "TAKEN");
            // "TAKEN" is already the admission number of the student made just above, so it is
            // refused.
            Assert.Equal("0", r.ConvertToAdmission(new RegistrationBO { StudentEnquiryMasterId = id, SectionId = sectionId, AdmissionNo = "TAKEN" }, common).responseCode);

            var generated = r.GenerateAdmissionNoSolrotia(new RegistrationBO { StudentEnquiryMasterId = id }, common);
            // The first admission number generated for this branch is expected to be 1.
            Assert.Equal(("1", "Admission number 1 generated"), (generated.responseCode, generated.responseMessage));
            // A second generation for the same registration is refused.
            Assert.Equal("0", r.GenerateAdmissionNoSolrotia(new RegistrationBO { StudentEnquiryMasterId = id }, common).responseCode);

            var deleted = r.GetDeleteStudentRegListFORDPS(new RegistrationBO { BranchId = branchId, StudentEnquiryMasterId = id }, new CommonBO { Action = "DELETE" });
            Assert.Equal("1", deleted.responseCode);
            // The delete reply is expected to list no remaining registrations, since this was the
            // branch's only one.
            Assert.Empty(deleted.responseObject);
            // The registration is already gone, so deleting it again through the other method
            // gives "0".
            Assert.Equal("0", r.GetDeleteStudentRegList(new RegistrationBO { BranchId = branchId, StudentEnquiryMasterId = id }, new CommonBO { Action = "DELETE" }).responseCode);
        }

        [Fact]
        public void ImportSavesAllRowsOrNoneAndNamesTheBadRow()
        {
            var r = RegistrationApi._getInstance;
            // Class and gender are passed as text. Only class VI exists in this branch, so "XII"
            // cannot be resolved.
            ExcelStudentRegistration Row(string name, string cls) => new ExcelStudentRegistration { StudentName = name, ClassRegistration = cls, Gender = "Male", DOB = "01-01-2018", RegistrationDate = "10-03-2025", Amount = "300" };

            // The bad row is second. The message is expected to name row 2, and the day list below
            // shows that "Good" from row 1 was not kept either.
            var bad = r.ImportStudentRegistration2(new RegistrationBO { BranchId = branchId, InsertedUserID = "1", lstRegExcel = new List<ExcelStudentRegistration> { Row("Good", "VI"), Row("Bad", "XII") } });
            var good = r.ImportStudentRegistration(new RegistrationBO { BranchId = branchId, InsertedUserID = "1", lstRegExcel = new List<ExcelStudentRegistration> { Row("Kiran", "VI"), Row("Lata", "VI") } });
            var day = r.GetDateWiseStudentRegList(new RegistrationBO { BranchId = branchId, RegistrationDate = "10-03-2025" });

            Assert.Equal("0", bad.responseCode);
            Assert.Contains("Row 2", bad.responseMessage);
            // The expected code "2" equals the number of rows imported.
            Assert.Equal("2", good.responseCode);
            Assert.Equal(new[] { "Kiran", "Lata" }, day.responseObject.Select(s => s.StudentName));
            // Gender "Male" is expected to be stored as GenderId 1, and the amount comes back with
            // two decimals.
            Assert.Equal((1, "300.00"), (day.responseObject[0].GenderId, day.responseObject[0].Amount));
        }

        [Fact]
        public void MigrationRulesRefuseTheSameBranchAndOnlyPendingOnesChange()
        {
            int to = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('Hill side', @0)", schoolId);
            int id = Student("Yash Mehra", "MG-1");
            var m = StudentMigration._getInstance;

            // A request from and to the same branch is refused.
            Assert.Equal("0", m.SaveStudentMigrationRecord(new StudentMigrationBO { FromBranchID = branchId, ToBranchID = branchId, FromStudentMasterId = id }).responseCode);
            // Here the from-branch is not the student's own branch, so the request is refused.
            Assert.Equal("0", m.SaveStudentMigrationRecord(new StudentMigrationBO { FromBranchID = to, ToBranchID = branchId, FromStudentMasterId = id }).responseCode);
            // This valid request is not asserted directly. The list read next must hold it for
            // Single() to succeed.
            m.SaveStudentMigrationRecord(new StudentMigrationBO { FromBranchID = branchId, ToBranchID = to, FromStudentMasterId = id, Class = "VI" });
            int migrationId = m.GetStudentMigrationList(new StudentMigrationBO { FromBranchID = branchId }).responseObject.Single().MigrationID;

            // Unlike the approval in the other migration test, the target branch here has no class
            // or section and no Status is given. The test expects the approval to be refused.
            var noClass = m.UpdateMigrationandstudentstatus(new StudentMigrationBO { MigrationID = migrationId, FromStudentMasterId = id, FromBranchID = branchId, ToBranchID = to, Class = "VI", Section = "A" });
            var cancelled = m.CancelMigrationandstudentstatus(new StudentMigrationBO { MigrationID = migrationId });
            // Cancelling twice gives "1" and then "0", so only a request that is still pending can
            // change.
            var cancelledAgain = m.CancelMigrationandstudentstatus(new StudentMigrationBO { MigrationID = migrationId });

            Assert.Equal("0", noClass.responseCode);
            Assert.Equal(("1", "0"), (cancelled.responseCode, cancelledAgain.responseCode));
            Assert.Equal("Cancelled", m.GetStudentMigrationList(new StudentMigrationBO { FromBranchID = branchId }).responseObject.Single().Status);
            // The student is still listed in the original branch after the refused approval and
            // the cancel.
            Assert.Single(api.GetStudentListWithFilterWithSchoolID2(new StudentBO { Action = "GET", BranchId = branchId }).responseObject);
        }

        [Fact]
        public void StudentSaveRulesAndFieldsTheWebFormDoesNotSendAreKept()
        {
            var first = new StudentBO { StudentName = "Web Kid", AdmissionNo = "W-1", BranchId = branchId, ClassId = classId, SectionId = sectionId, ApaarId = "KEEP" };
            int id = api.SaveUpdateStudentNewZENRATIA(first).responseObject.Single().StudentId;
            // The web object sets no ApaarId and moves the student to section B. The asserts below
            // check that the section changes while ApaarId keeps its value.
            var web = new StudentBO { StudentId = id, StudentName = "Web Kid", AdmissionNo = "W-1", BranchId = branchId, ClassId = classId, SectionId = sectionB };

            Assert.Equal("1", api.SaveUpdateStudentNewWeb(web).responseCode);
            var listed = api.GetStudentListWithFilterDatewise(new StudentBO { Action = "GET", BranchId = branchId, StudentId = id }).responseObject.Single();
            Assert.Equal(("B", "W-1"), (listed.Section, listed.AdmissionNo));
            Assert.Equal("KEEP", api.GetStudentListWithFilter3DateFilterZENRATIA(new StudentBO { Action = "GET", BranchId = branchId, StudentStatus = 1 }).responseObject.Single().ApaarId);
            // With no StudentId this is a new student, and the admission number W-1 is already
            // taken, so the save is refused.
            Assert.Equal("0", api.SaveUpdateStudentNewWeb(new StudentBO { StudentName = "Copy", AdmissionNo = "W-1", BranchId = branchId, ClassId = classId, SectionId = sectionId }).responseCode);
            Assert.Equal("0", api.SaveUpdateStudentNewZENRATIA(new StudentBO { StudentName = "", BranchId = branchId, ClassId = classId, SectionId = sectionId }).responseCode);
        }

        [Fact]
        public void FeePaidDatewiseCountsOnlyReceiptsInsideTheDates()
        {
            int paid = Student("Paid Early", "F-1"), late = Student("Paid Late", "F-2");
            // The 700 receipt dated 5 April falls inside the April range below, while the 900
            // receipt dated 5 June falls outside it.
            Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate) VALUES (@0, @1, 700, '2024-04-05')", branchId, paid);
            Insert("INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate) VALUES (@0, @1, 900, '2024-06-05')", branchId, late);
            var april = new StudentBO { Action = "FEEPAID", BranchId = branchId, FromDate = "01-04-2024", ToDate = "30-04-2024" };

            var paidInApril = Json(api.GetStudentListWithFilterFeePaidFeeNotPaidDatewise(april).responseObject.Single().dtasstring);
            // The same request is reused with only the action changed, so both lists cover the
            // same dates.
            april.Action = "FEENOTPAID";
            var notPaidInApril = Json(api.GetStudentListWithFilterFeePaidFeeNotPaidDatewise(april).responseObject.Single().dtasstring);
            var newAdmissions = Json(api.GetStudentListWithFilterNewAdmissionListTwoDatewise(new StudentBO { Action = "GET", BranchId = branchId, FromDate = "01-04-2024", ToDate = "30-04-2024" }).responseObject.Single().dtasstring);

            Assert.Equal(("Paid Early", 700m), ((string)paidInApril.Single()["StudentName"], (decimal)paidInApril.Single()["PaidAmount"]));
            Assert.Equal("Paid Late", (string)notPaidInApril.Single()["StudentName"]);
            // Both students were admitted on 2024-04-10 by the helper, so both count as April
            // admissions.
            Assert.Equal(2, newAdmissions.Count);
        }

        [Fact]
        public void StrengthAndStaffEntryRefuseAnUnknownActionOrAnEmptySave()
        {
            // "ROOM" is not an action this call accepts, whereas "HOUSE" works in another test, so
            // the code is "0".
            var unknown = api.GetHouse_Hostel_Strength(new StudentBO { Action = "ROOM", BranchId = branchId });
            var emptySave = api.GetStaffForMasterSalaryEntry(new StudentBO { Action = "SAVE", BranchId = branchId, StaffSalaryDetail = new List<StaffSalaryDetails>() });
            int staff = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Entry Staff')", branchId);
            // One row with a basic salary is saved. The reply is expected to return it, with
            // BasicSalary read as the number 25000.
            var save = api.GetStaffForMasterSalaryEntry(new StudentBO { Action = "SAVE", BranchId = branchId, StaffSalaryDetail = new List<StaffSalaryDetails> { new StaffSalaryDetails { StaffId = staff, Branchid = branchId, BasicSalary = "25000", HMAll = "500" } } });
            var noRows = api.SalaryStaffDetailsForCommon(new StudentBO { BranchId = branchId, MonthId = 1, StaffSalaryDetail = new List<StaffSalaryDetails>() });

            Assert.Equal("0", unknown.responseCode);
            Assert.Equal("0", emptySave.responseCode);
            Assert.Equal(("1", 25000), (save.responseCode, (int)Json(save.responseObject.Single().dtasstring).Single()["BasicSalary"]));
            Assert.Equal("0", noRows.responseCode);
            // A negative StudentID matches no enquiry, so the code is "0".
            Assert.Equal("0", api.GetStudentRecordBYEnquiryMaster(new StudentBO { BranchId = branchId, StudentID = -1 }).responseCode);
        }
    }
}
