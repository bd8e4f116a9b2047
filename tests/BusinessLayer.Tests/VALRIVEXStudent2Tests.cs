/*
 * Integration tests drive the student-related business APIs against real database rows. They check
 * both the returned objects and the responseCode strings, treating "1" as success and "0" as a
 * refused or empty result. xUnit builds a new instance for each test, so the constructor inserts a
 * fresh branch, school id, class, section, staff member and student every time, and AddStudent
 * reuses those ids. Within a test, calls run in a fixed order, and a call is often repeated to
 * check that the second attempt is refused, so reordering steps changes what is asserted.
 */
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.VALRIVEX.API;
using BusinessLayer.VALRIVEX.BO;
using Xunit;
using Common = BusinessLayer.VALRIVEX.BO.Common;
using Student = BusinessLayer.VALRIVEX.API.Student;
using StudentAdmission = BusinessLayer.VALRIVEX.API.StudentAdmission;
using StudentEnquiry = BusinessLayer.VALRIVEX.API.StudentEnquiry;
using StudentExamModulewise = BusinessLayer.VALRIVEX.API.StudentExamModulewise;
using StudentMedicalDetails = BusinessLayer.VALRIVEX.API.StudentMedicalDetails;
using StudentRegistration = BusinessLayer.VALRIVEX.BO.StudentRegistration;
using StudentBO = BusinessLayer.VALRIVEX.BO.Student;

namespace BusinessLayer.Tests
{
    // The tests of the parts that share the Student singleton (a list field it resets on every call)
    // run one after another.
    [Collection("Student API")]
    public class VALRIVEXStudent2Tests : HostContext
    {
        /// <summary>
        /// These ids belong to the rows the constructor inserts. Tests filter their API calls by
        /// branchId, classId or schoolId to reach exactly these rows, which is why most results can
        /// be read with Single().
        /// </summary>
        private readonly int branchId, schoolId, classId, sectionId, staffId, studentId;
        /// <summary>
        /// The object comes from the singleton accessor, so every test instance calls the same
        /// Student object.
        /// </summary>
        private readonly Student api = Student._getInstance;

        public VALRIVEXStudent2Tests()
        {
            // The branch is first inserted with SchoolId 0, because the school id is derived from
            // the new branch id and can only be written back afterwards.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('Student-2 branch', 0)");
            // Offsetting by 700000 gives each branch its own school id; for example, branch 42
            // gets school 700042, which the admission-number lookup later uses as its filter.
            schoolId = 700000 + branchId;
            Insert("UPDATE dbo.BranchMaster SET SchoolId = @0 WHERE BranchId = @1", schoolId, branchId);
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VI')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Ravi Kumar')", branchId);
            // The admission number is "A" plus the branch id, for example "A42", so it differs
            // between test instances; genderId 2 is passed through unchanged.
            studentId = AddStudent("Asha Verma", "A" + branchId, 2);
        }

        private int AddStudent(string name, string admissionNo, int genderId) =>
            Insert("INSERT INTO dbo.StudentMaster (BranchId, SchoolId, ClassId, SectionId, StudentName, AdmissionNumber, GenderId, FatherName, DOB, AdmissionDate) " +
                   "VALUES (@0, @6, @1, @2, @3, @4, @5, 'Mohan', '2014-05-02', '2024-04-01')", branchId, classId, sectionId, name, admissionNo, genderId, schoolId);

        [Fact]
        public void StudentListsByFilterAndAdmissionNumber()
        {
            // The terminal fee of 300 is expected back in the filtered list formatted with two
            // decimals as "300.00", with the terminal name in BoardingPointParents.
            int stop = Insert("INSERT INTO transport.TerminalMaster (BranchId, TerminalName, FeeAmount) VALUES (@0, 'Gate', 300)", branchId);
            Insert("UPDATE dbo.StudentMaster SET TerminalId = @0 WHERE StudentMasterId = @1", stop, studentId);
            var list = api.GetStudentListWithFilter4(new StudentBO { Action = "GET", BranchId = branchId, ClassId = classId });
            StudentBO card = list.responseObject.Single();
            Assert.Equal(("Asha Verma", "Gate", "300.00"), (card.StudentName, card.BoardingPointParents, card.TransportChargesPM));
            var byNo = api.GetStudentListWithFilter3DateFilterbyAdmissionNo(new StudentBO { Action = "GET", AdmissionNo = "A" + branchId, SchoolId = schoolId });
            Assert.Equal(studentId, byNo.responseObject.Single().StudentId);
            Assert.Equal("A" + branchId, byNo.responseObject[0].AdmissionList.Single().AdmissionNumber);
            // An admission number with no match must yield responseCode "0" rather than an empty
            // success.
            Assert.Equal("0", api.GetStudentListWithFilter3DateFilterbyAdmissionNo(new StudentBO { Action = "GET", AdmissionNo = "none", SchoolId = schoolId }).responseCode);
            // The sale-bill list joins the student and father names with " S/O ", so the father
            // name inserted by AddStudent appears in the expected label.
            var sale = api.GetStudentListWithFilterConcatFatherForSaleBillMaster(new StudentBO { Action = "GET", BranchId = branchId });
            Assert.Equal("Asha Verma S/O Mohan", sale.responseObject.Single().StudentName);
        }

        [Fact]
        public void StudentPhotosAndGuardiansAreUpdated()
        {
            // The update call returns the stored record, so ImagePath is read straight back from
            // its result.
            var updated = api.SaveUpdateStudentNewImage(new StudentBO { Action = "update", BranchId = branchId, StudentId = studentId, ImagePath = "asha.jpg" });
            Assert.Equal("asha.jpg", updated.responseObject.Single().ImagePath);
            var guardian = api.SaveUpdateStudentNewImagewithGuardianInformation(new StudentBO
            { Action = "update", BranchId = branchId, StudentId = studentId, Guardian1Name = "Uma", Guardian1Relation = "Aunt", StudentName = "Asha Verma" });
            Assert.Equal("1", guardian.responseCode);
            // The search action matches part of the name ("Asha" out of "Asha Verma") and nests
            // the guardian fields inside objStudentList2.
            var found = api.SaveUpdateStudentNewImagewithGuardianInformation(new StudentBO { Action = "search", BranchId = branchId, SearchValue = "Asha" });
            Assert.Equal("Aunt", found.responseObject.Single().objStudentList2.Single().Guardian1Relation);
            // A student id that cannot exist must produce "0".
            Assert.Equal("0", api.SaveUpdateStudentNewImage(new StudentBO { Action = "get", BranchId = branchId, StudentId = -1 }).responseCode);
        }

        [Fact]
        public void StudentDeactivationRequestIsListedThenCarriedOut()
        {
            // The request is saved as pending with PendingStatus "0". CreatedBy carries the staff
            // id as a string, and the pending list is expected to resolve it to the staff name.
            var request = api.DeactiveStudentRequest(new StudentBO { DeactivateStudent = new List<DeactivateStudent>
                { new DeactivateStudent { StudentId = studentId, BranchId = branchId, Remarks = "Leaving town", PendingStatus = "0", CreatedBy = staffId.ToString() } } });
            Assert.Equal("1", request.responseCode);
            var pending = api.getDeactiveStudentRequest(new StudentBO { Action = "0", BranchId = branchId });
            Assert.Equal("Ravi Kumar", pending.responseObject.Single().StaffName);
            // Carrying out the deactivation clears the pending request, so the next listing is
            // empty and a repeated deactivation returns "0".
            Assert.Equal("1", api.DeactiveStudent(new StudentBO { StudentId = studentId }).responseCode);
            Assert.Empty(api.getDeactiveStudentRequest(new StudentBO { Action = "0", BranchId = branchId }).responseObject);
            Assert.Equal("0", api.DeactiveStudent(new StudentBO { StudentId = studentId }).responseCode);
            // GetStudentDetailForSLCCopy still answers "1" for the student after deactivation.
            var slc = api.GetStudentDetailForSLCCopy(new StudentBO { BranchId = branchId, StudentId = studentId });
            Assert.Equal("1", slc.responseCode);
        }

        [Fact]
        public void StudentMealRequestIsListedAndApproved()
        {
            // Status "Stop" is what the approved list later reports as RequestFor, and MonthId 7
            // is expected to come back as the month name "July".
            var saved = api.AddGetRequestMeal(new StudentBO { Action = "insert", BranchId = branchId, CreatedBy = staffId, Status = "Stop",
                StudentList = new List<StudentList> { new StudentList { StudentId = studentId } }, MonthList = new List<MonthList> { new MonthList { MonthId = 7 } } });
            Assert.Equal("1", saved.responseCode);
            Assert.Equal("July", saved.responseObject.Single().MealList.Single().monthvalue);
            var all = api.getStudentRequestAll(new StudentBO { BranchId = branchId });
            // Although the request was saved with Status "Stop", the all-requests list reports it
            // as "Pending" until it is approved.
            Assert.Equal("Pending", all.responseObject.Single().Status);
            // Approval is keyed by branch, student, request type and the month name, not the month
            // number.
            Assert.Equal("1", api.UpdateStudentRequest(new StudentBO { BranchId = branchId, StudentId = studentId, Action = "Approved", Request = "Meal", MonthValue = "July" }).responseCode);
            var approved = api.getRequestActionwise(new StudentBO { Action = "Approved", BranchId = branchId });
            Assert.Equal("Stop", approved.responseObject.Single().RequestFor);
            // Approving the same month a second time returns "0".
            Assert.Equal("0", api.UpdateStudentRequest(new StudentBO { BranchId = branchId, StudentId = studentId, Action = "Approved", Request = "Meal", MonthValue = "July" }).responseCode);
            // With no students and no months there is nothing to insert, and the transport request
            // returns "0".
            var empty = api.AddGetRequestTransport(new StudentBO { Action = "insert", BranchId = branchId, StudentList = new List<StudentList>(), MonthList = new List<MonthList>() });
            Assert.Equal("0", empty.responseCode);
        }

        [Fact]
        public void StudentClassListAndBulkUpdate()
        {
            var classes = api.GetClassListSchoolWise3(new StudentBO { SchoolId = schoolId, BranchId = branchId });
            Assert.Equal("VI", classes.responseObject.Single().ClassName);
            // The bulk update renames the student and replaces the admission number with "B" plus
            // the branch id.
            var bulk = api.UpdateStudentInBulk2(new StudentBO { StudentBulkUpdation2 = new List<StudentBulkUpdation2>
                { new StudentBulkUpdation2 { StudentId = studentId, StudentName = "Asha V", AdmissionNumber = "B" + branchId } } });
            Assert.Equal("1", bulk.responseCode);
            // The branch id and the comma-separated column list are passed as strings, and the
            // result is JSON text in dtasstring, so it is checked by substring.
            var picked = api.GETStudentListWithSelectedValue(new StudentBO { BranchIdSelected = branchId.ToString(), SelectedvaluesSelected = "StudentName,AdmissionNumber" });
            Assert.Contains("\"StudentName\":\"Asha V\"", picked.responseObject.Single().dtasstring);
            // FatherName is expected as null in the JSON, although AddStudent inserted 'Mohan'.
            Assert.Contains("\"FatherName\":null", picked.responseObject.Single().dtasstring);
        }

        [Fact]
        public void StudentSaveWithSiblingAndHouse()
        {
            int houseId = Insert("INSERT INTO dbo.HouseMaster (BranchId, HouseName) VALUES (@0, 'Ganga')", branchId);
            // Ncode 1 is expected to become admission number "1" in the list read back below.
            var saved = api.SaveUpdateStudentNewSOLROTIA(new StudentBO { StudentName = "Ira Verma", BranchId = branchId, ClassId = classId,
                SectionId = sectionId, HouseNameList = houseId, Ncode = 1, GenderId = 2 });
            Assert.Equal("1", saved.responseCode);
            int newId = saved.responseObject.Single().StudentId;
            // SchoolId 0 is passed together with the branch and the new student id, and the list
            // must still find the student and its house name.
            var listed = api.GetStudentListWithFilterWithSchoolid(new StudentBO { Action = "GET", SchoolId = 0, BranchId = branchId, StudentId = newId });
            Assert.Equal("Ganga", listed.responseObject.Single().HouseName);
            Assert.Equal("1", listed.responseObject[0].AdmissionNo);
            // No hostel data exists for this branch, so the dashboard list is empty.
            Assert.Empty(api.GetHostelStudentDetailForDashboard(new StudentBO { BranchId = branchId }).responseObject);
            // The sibling is matched by the first student's admission number; an unknown number
            // makes the same save return "0".
            var sibling = api.SaveUpdateStudentNewHoly(new StudentBO { StudentName = "Dev Verma", BranchId = branchId, ClassId = classId, SiblingAdmissionNo = "A" + branchId });
            Assert.Equal("1", sibling.responseCode);
            var bad = api.SaveUpdateStudentNewHoly(new StudentBO { StudentName = "Dev Verma", BranchId = branchId, ClassId = classId, SiblingAdmissionNo = "nobody" });
            Assert.Equal("0", bad.responseCode);
            var houses = api.GetHouseNameAndID(new StudentBO { Action = "GET", BranchId = branchId });
            Assert.Equal("Ganga", houses.responseObject.Single().HouseName);
        }

        [Fact]
        public void StudentBranchShiftMovesTheStudent()
        {
            // The target branch is inserted without a SchoolId, and its class reuses the name
            // "VI".
            int toBranch = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Other branch')");
            int toClass = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VI')", toBranch);
            var shifted = StudentBranchShift._getInstance.ShiftStudentBranch(new StudentBranchShiftBO { StudentID = studentId, ToBranchID = toBranch, ClassID = toClass, Remarks = "Moved" });
            Assert.Equal("1", shifted.responseCode);
            // After the shift the old branch lists no students, so the row was moved rather than
            // copied.
            Assert.Empty(api.GetStudentListWithFilter4(new StudentBO { Action = "GET", BranchId = branchId }).responseObject);
            // A second shift of the same student to the same branch returns "0".
            Assert.Equal("0", StudentBranchShift._getInstance.ShiftStudentBranch(new StudentBranchShiftBO { StudentID = studentId, ToBranchID = toBranch, ClassID = toClass }).responseCode);
            // Shift history is read by the target branch and holds exactly one record.
            var history = api.GetStudentShiftDetail(new StudentBO { BranchId = toBranch });
            Assert.Equal(1, history.RecordCount);
        }

        [Fact]
        public void StudentEnquiryIsSavedListedRegisteredAndDeleted()
        {
            var enquiries = StudentEnquiry._getInstance;
            // Date strings are given day first, and the range filter below relies on that order.
            var saved = enquiries.SaveUpdateStudentEnquiry(new BusinessLayer.VALRIVEX.BO.StudentEnquiry { BranchId = branchId, StudentName = "Neel", ClassIdEnquiryFor = classId, EnquiryDate = "03-02-2025" }, new Common());
            Assert.Equal("1", saved.responseCode);
            int id = saved.responseObject.Single().StudentEnquiryMasterId;
            var list = enquiries.GetDeleteStudentEnquiryList(new BusinessLayer.VALRIVEX.BO.StudentEnquiry { BranchId = branchId }, new Common { Action = "GET" });
            Assert.Equal("VI", list.responseObject.Single().ClassEnquiryFor);
            var count = enquiries.GetDateWiseStudentEnquiryCountList(new BusinessLayer.VALRIVEX.BO.StudentEnquiry { BranchId = branchId, FromDate = "01-02-2025", ToDate = "28-02-2025" });
            // Total comes back as a string, "1" for the single enquiry in range.
            Assert.Equal("1", count.responseObject.Single().Total);
            Assert.Equal("1", enquiries.ConvertToRegistration(new StudentRegistration { StudentEnquiryMasterId = id, Amount = "500" }, new Common()).responseCode);
            // Converting the same enquiry a second time returns "0".
            Assert.Equal("0", enquiries.ConvertToRegistration(new StudentRegistration { StudentEnquiryMasterId = id, Amount = "500" }, new Common()).responseCode);
            // The delete result is not asserted; the empty GET that follows is the check.
            enquiries.GetDeleteStudentEnquiryList(new BusinessLayer.VALRIVEX.BO.StudentEnquiry { BranchId = branchId, StudentEnquiryMasterId = id }, new Common { Action = "DELETE" });
            Assert.Empty(enquiries.GetDeleteStudentEnquiryList(new BusinessLayer.VALRIVEX.BO.StudentEnquiry { BranchId = branchId }, new Common { Action = "GET" }).responseObject);
        }

        [Fact]
        public void StudentAdmissionPromotesChosenStudents()
        {
            int nextClass = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VII')", branchId);
            var admissions = StudentAdmission._getInstance;
            // Candidates come wrapped in one result object whose StudentDetailPromoteList holds
            // the students of the current class.
            var candidates = admissions.getStudentSessionPromote(new BusinessLayer.VALRIVEX.BO.StudentAdmission { Action = "GET", BranchId = branchId, CurrentClassId = classId }, new Common());
            Assert.Equal(studentId, candidates.responseObject.Single().StudentDetailPromoteList.Single().StudentMasterId);
            var promoted = admissions.PromoteStudentSession(new BusinessLayer.VALRIVEX.BO.StudentAdmission { Action = "PROMOTE", BranchFrom = branchId, ClassFrom = classId,
                BranchTo = branchId, ClassTo = nextClass, StudentIdList = new List<StudentList> { new StudentList { StudentId = studentId } } }, new Common());
            Assert.Equal("1", promoted.responseCode);
            // After promotion the wrapper is still returned but with an empty list, so Single()
            // succeeds and Assert.Empty checks the inner list.
            Assert.Empty(admissions.getStudentSessionPromote(new BusinessLayer.VALRIVEX.BO.StudentAdmission { Action = "GET", BranchId = branchId, CurrentClassId = classId }, new Common()).responseObject.Single().StudentDetailPromoteList);
            // The job and shift preference values are only checked for a round trip through the
            // list below.
            var saved = admissions.SaveUpdateStudentAdmission(new BusinessLayer.VALRIVEX.BO.StudentAdmission { BranchId = branchId, StudentName = "Tara", AdmissionDate = "01-04-2025", ClassIdEnquiryFor = classId, FatherJobId = 2, MotherJobId = 5,
                ShiftPreferenceId = 2, ShiftPreference = "Evening" }, new Common());
            Assert.Equal("1", saved.responseCode);
            var list = admissions.GetDeleteStudentAdmissionList(new BusinessLayer.VALRIVEX.BO.StudentAdmission { BranchId = branchId }, new Common { Action = "GET" });
            Assert.Equal("Tara", list.responseObject.Single().StudentName);
            Assert.Equal(2, list.responseObject.Single().FatherJobId);
            Assert.Equal((2, "Evening"), (list.responseObject.Single().ShiftPreferenceId, list.responseObject.Single().ShiftPreference));
        }

        [Fact]
        public void StudentExamModuleIsCheckedThenFinalized()
        {
            // The module id reuses branchId, so each test instance has its own module. Two answer
            // rows are inserted, for questions 1 and 2.
            Insert("INSERT INTO dbo.StudentAnswer (ModuleId, QuestionId, StudentId) VALUES (@0, 1, @1), (@0, 2, @1)", branchId, studentId);
            var exam = StudentExamModulewise._getInstance;
            Assert.Equal(studentId, exam.GetStudentListExamModuleWiseForChecking(new RequestStudentExamModulewise { ModuleId = branchId }).responseObject.Single().StudentId);
            var check = new RequestStudentExamModulewise { StudentId = studentId, ModuleId = branchId, lstExcel = new List<ExcelCheckModule> { new ExcelCheckModule { QuestionId = 1, StudentId = studentId, QuestionMark = "4" } } };
            Assert.Equal("1", exam.CheckModuleQuestion(check).responseCode);
            // Finalizing while question 2 is still unmarked returns "0".
            Assert.Equal("0", exam.FinalizeModuleChecking(check).responseCode);
            // The same request object is reused with its single mark pointed at question 2, and
            // the result of this check is not asserted.
            check.lstExcel[0].QuestionId = 2;
            exam.CheckModuleQuestion(check);
            Assert.Equal("1", exam.FinalizeModuleChecking(check).responseCode);
            // Once the checking is finalized, the student drops out of the module's checking list.
            Assert.Empty(exam.GetStudentListExamModuleWiseForChecking(new RequestStudentExamModulewise { ModuleId = branchId }).responseObject);
        }

        [Fact]
        public void StudentMedicalDetailsAndHistoryAreSavedAndRead()
        {
            var medical = StudentMedicalDetails._getInstance;
            // The save returns the stored details nested in studentMedicalDetailList.
            var saved = medical.SaveUpdateGetStudentMedicalDetail(new StudentMedicalDetailsBO { Action = "save", StudentId = studentId, BranchId = branchId, BloodGroup = "B+", Height = "140" });
            Assert.Equal("B+", saved.responseObject.Single().studentMedicalDetailList.Single().BloodGroup);
            // The history line references this AssetName row, and the history read is expected to
            // return its name.
            int itemId = Insert("INSERT INTO dbo.AssetName (AssetSubTypeId, AssetName) VALUES (0, 'Paracetamol')");
            medical.SaveGetStudentHistoryNew(new StudentMedicalDetailsBO { Action = "save", StudentId = studentId, BranchId = branchId, TodayDisease = "Fever",
                StudentMedicalHistoryNew = new List<StudentMedicalHistoryNew> { new StudentMedicalHistoryNew { Studentid = studentId, ItemId = itemId, Qty = "2" } } });
            var history = medical.GetStudentHistoryNew2(new StudentMedicalDetailsBO { Action = "GET", StudentId = studentId });
            Assert.Equal("Paracetamol", history.responseObject.Single().StudentMedicalHistoryListNew2.Single().AssetName);
            // A staff history save with an empty disease returns "0".
            Assert.Equal("0", medical.SaveGetStaffHistory(new StudentMedicalDetailsBO { Action = "save", StaffId = staffId, TodayDisease = "" }).responseCode);
        }
    }
}
