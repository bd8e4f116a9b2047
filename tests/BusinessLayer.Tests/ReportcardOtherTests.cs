/*
 * Integration tests for the report-card APIs run against a database seeded afresh for each test.
 * They cover co-scholastic, discipline and grade-subject assignments and grades, mark uploads, the
 * report card, the award list, report-card staff, date sheets and common lookups. The constructor
 * inserts a branch with a pincode and an affiliation number, classes IV and V, and section A in
 * IV. It also adds two students in roll order, a subject, a staff member, and two common master
 * values under code 7 for this branch. The first group of Facts runs each job end to end; the
 * second checks the refusal messages and the rule that a second save replaces the first. Helpers
 * build the repeated requests, and the APIs are reached through `_getInstance`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.Reportcard.API;
using BusinessLayer.Reportcard.BO;
using Newtonsoft.Json.Linq;
using Xunit;
using StaffApi = BusinessLayer.Reportcard.API.ReportcardStaff;
using StaffBO = BusinessLayer.Reportcard.BO.ReportcardStaff;
using CommonApi = BusinessLayer.Reportcard.API.Common;
using CommonBO = BusinessLayer.Reportcard.BO.Common;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// A new instance is built per Fact, so every test has its own branch and its own code-7
    /// values.
    /// </summary>
    public class ReportcardOtherTests : HostContext
    {
        /// <summary>
        /// `otherClassId` is class V, which has no section and holds no students unless a test adds
        /// one.
        /// </summary>
        private readonly int branchId, classId, sectionId, otherClassId, firstId, secondId, subjectId, staffId;

        public ReportcardOtherTests()
        {
            // The report card test expects these branch fields back, with AffiliationNo returned
            // under the name RegistrationNumber.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName, Pincode, AffiliationNo) VALUES ('Report card branch', '160022', 'AF-9')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IV')", branchId);
            otherClassId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'V')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            // The two students get roll numbers 1 and 2. Listings below expect them in that order,
            // with an ungraded student shown as an empty string.
            firstId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo) VALUES (@0, @1, @2, 'Aarav Gill', '1')", branchId, classId, sectionId);
            secondId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo) VALUES (@0, @1, @2, 'Bani Kaur', '2')", branchId, classId, sectionId);
            subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'English')", branchId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Neha Rao')", branchId);
            // Two values under CommonMasterCode 7 for this branch: 1 is 'Art Education' and 2 is
            // 'Work Education'. The assignment and grading tests refer to them by these codes.
            Insert("INSERT INTO dbo.CommonMasterValue (CommonMasterCode, CommonMasterValueCode, CommonMasterValueName, BranchId) VALUES ('7', '1', 'Art Education', @0), ('7', '2', 'Work Education', @0)", branchId);
        }

        /// <summary>
        /// Takes alternating student id and grade, such as (id, "A"), and builds one row per pair
        /// with value code 1. An odd count throws IndexOutOfRangeException and wrong types throw
        /// InvalidCastException; no arguments give an empty list.
        /// </summary>
        private static List<StudentsMarksList> Grades(params object[] studentAndMarks)
        {
            var list = new List<StudentsMarksList>();
            for (int i = 0; i < studentAndMarks.Length; i += 2)
                list.Add(new StudentsMarksList { StudentId = (int)studentAndMarks[i], CommonMasterValueCode = 1, Marks = (string)studentAndMarks[i + 1] });
            return list;
        }

        /// <summary>
        /// Assigns the given code-7 values to one class for a term. With no values the list is
        /// empty, and the save refuses it.
        /// </summary>
        private ResponseCoscholasticMasterBO AssignCoscholastic(string term, int forClass, params int[] values)
        {
            return CoscholasticMaster._getInstance.SaveCoscholasticClassAssignment(new CoscholasticMasterBO
            {
                BranchId = branchId, CreatedBy = staffId, CommonMasterCode = 7, TermName = term,
                ClassIdList = new List<ClassIdList> { new ClassIdList { ClassId = forClass } },
                CoscholasticValueList = values.Select(v => new CoscholasticValueList { CommonMasterValueCode = v }).ToList()
            });
        }

        // ------------------------------------------------------------------ one test a job

        [Fact]
        public void CoscholasticAreasOfAClassAreListedAndGradedPerStudent()
        {
            // Assigns values 1 and 2 to class IV for Term1; the listing names them in code order.
            Assert.Equal("1", AssignCoscholastic("Term1", classId, 1, 2).responseCode);
            var assigned = CoscholasticMaster._getInstance.GetCoscholasticClassAssignment(new CoscholasticMasterBO { BranchId = branchId, ClassId = classId, CommonMasterCode = 7, TermName = "Term1" });
            Assert.Equal(new[] { "Art Education", "Work Education" }, assigned.responseObject[0].CoscholasticList.Select(a => a.CommonMasterValueName));

            // Roll 1 is graded 'A' and then 'A+'; the second save replaces the first.
            var saved = CoscholasticMaster._getInstance.SaveCoscholasticStudentMarks(new CoscholasticMasterBO { BranchId = branchId, ClassId = classId, TermName = "Term1", StudentsMarksList = Grades(firstId, "A") });
            CoscholasticMaster._getInstance.SaveCoscholasticStudentMarks(new CoscholasticMasterBO { BranchId = branchId, ClassId = classId, TermName = "Term1", StudentsMarksList = Grades(firstId, "A+") });
            // The section listing includes every student of the section, with roll 2 ungraded.
            // Each row is tagged with value 1's name and master code 7.
            var marks = CoscholasticMaster._getInstance.GetCoscholasticStudentMarksList(new CoscholasticMasterBO { ClassId = classId, SectionId = sectionId, CommonMasterValueCode = 1, TermName = "Term1" });

            Assert.Equal("1", saved.responseCode);
            var rows = marks.responseObject[0].StudentsMarksList;
            Assert.Equal(new[] { "A+", "" }, rows.Select(r => r.Marks));
            Assert.All(rows, r => Assert.Equal("Art Education", r.CommonMasterValueName));
            Assert.All(rows, r => Assert.Equal(7, r.CommonMasterCode));
        }

        [Fact]
        public void DisciplineGradesAreKeptApartFromCoscholasticOnes()
        {
            // Discipline has its own assignment call, here assigning value 1 to class IV for
            // Term2.
            var assign = DisciplineMaster._getInstance.SaveDisciplineClassAssignment(new DisciplineMasterBO
            {
                BranchId = branchId, CommonMasterCode = 7, TermName = "Term2",
                ClassIdList = new List<ClassIdList> { new ClassIdList { ClassId = classId } },
                CoscholasticValueList = new List<CoscholasticValueList> { new CoscholasticValueList { CommonMasterValueCode = 1 } }
            });
            // Only roll 2 gets a discipline grade, 'B'.
            DisciplineMaster._getInstance.SaveDisciplineStudentMarks(new DisciplineMasterBO { BranchId = branchId, ClassId = classId, TermName = "Term2", StudentsMarksList = Grades(secondId, "B") });

            var listed = DisciplineMaster._getInstance.GetDisciplineClassAssignment(new DisciplineMasterBO { BranchId = branchId, ClassId = classId, TermName = "Term2" });
            var marks = DisciplineMaster._getInstance.GetDisciplineStudentMarks(new DisciplineMasterBO { ClassId = classId, SectionId = sectionId, CommonMasterValueCode = 1, TermName = "Term2" });
            // The co-scholastic listing for the same term and value code shows empty grades for
            // all students, so discipline grades do not appear there.
            var coscholastic = CoscholasticMaster._getInstance.GetCoscholasticStudentMarksList(new CoscholasticMasterBO { ClassId = classId, SectionId = sectionId, CommonMasterValueCode = 1, TermName = "Term2" });

            Assert.Equal("1", assign.responseCode);
            Assert.Equal("Art Education", listed.responseObject[0].DisciplineList.Single().CommonMasterValueName);
            // Roll 1 is ungraded and roll 2 has 'B'.
            Assert.Equal(new[] { "", "B" }, marks.responseObject[0].StudentsMarksList.Select(r => r.Marks));
            Assert.All(coscholastic.responseObject[0].StudentsMarksList, r => Assert.Equal("", r.Marks));
        }

        [Fact]
        public void GradeSubjectIsAssignedAndGraded()
        {
            // The grade-subject assignment uses value 2, Work Education, for Term1.
            GradeSubjectMaster._getInstance.SaveGradeSubjectClassAssignment(new GradeSubjectMasterBO
            {
                BranchId = branchId, CommonMasterCode = 7, TermName = "Term1",
                ClassIdList = new List<ClassIdList> { new ClassIdList { ClassId = classId } },
                CoscholasticValueList = new List<CoscholasticValueList> { new CoscholasticValueList { CommonMasterValueCode = 2 } }
            });
            var saved = GradeSubjectMaster._getInstance.SaveGradeSubjectStudentMarks(new GradeSubjectMasterBO
            {
                BranchId = branchId, ClassId = classId, TermName = "Term1",
                StudentsMarksList = new List<StudentsMarksList> { new StudentsMarksList { StudentId = firstId, CommonMasterValueCode = 2, Marks = "C" } }
            });

            // The assignment is listed by branch and term alone, without a class id.
            var listed = GradeSubjectMaster._getInstance.GetGradeSubjectClassAssignment(new GradeSubjectMasterBO { BranchId = branchId, CommonMasterCode = 7, TermName = "Term1" });
            var marks = GradeSubjectMaster._getInstance.GetGradeSubjectStudentMarks(new GradeSubjectMasterBO { ClassId = classId, SectionId = sectionId, CommonMasterValueCode = 2, TermName = "Term1" });

            Assert.Equal("1", saved.responseCode);
            Assert.Equal("Work Education", listed.responseObject[0].GradeSubjectList.Single().CommonMasterValueName);
            // Roll 1 comes first and carries the saved 'C'.
            var first = marks.responseObject[0].StudentsMarksList.First();
            Assert.Equal(("C", "Work Education"), (first.Marks, first.CommonMasterValueName));
        }

        /// <summary>
        /// Uploads the given scholastic marks for section A of class IV under action UPLOAD.
        /// </summary>
        private ResponseUploadStudentMarksBO Upload(params ScholasticMarksList[] marks)
        {
            return UploadStudentMarks._getInstance.UploadReportCardTestMarks(new UploadStudentMarksBO
            {
                Action = "UPLOAD", ClassId = classId, SectionId = sectionId, CreatedBy = staffId, testMarksList = marks.ToList()
            });
        }

        /// <summary>
        /// The subject defaults to English, the only subject of the branch.
        /// </summary>
        private static ScholasticMarksList Mark(int student, string test, string marks, string subject = "English")
        {
            return new ScholasticMarksList { StudentId = student, TestType = test, SubjectName = subject, MarksObtain = marks };
        }

        [Fact]
        public void UploadedTestMarksAreListedOneRowAStudentAndSubject()
        {
            // Three marks: roll 1 gets PT1 17 and Half_Yearly 64, roll 2 gets PT1 12.
            var uploaded = Upload(Mark(firstId, "PT1", "17"), Mark(firstId, "Half_Yearly", "64"), Mark(secondId, "PT1", "12"));
            var listed = UploadStudentMarks._getInstance.GetStudentMarksListForReportCard(new UploadStudentMarksBO { Action = "GET", ClassId = classId, SectionId = sectionId });

            Assert.Equal("1", uploaded.responseCode);
            var rows = listed.responseObject[0].studentMarksList;
            // There is one row per student and subject, so roll 1's two tests share a row: 2 rows,
            // not 3.
            Assert.Equal(2, rows.Count);
            // The subject name English resolves to the inserted subject's id.
            Assert.Equal(("17", "64", subjectId), (rows[0].PT1, rows[0].Half_Yearly, rows[0].SubjectMasterID));
            // Roll 2 has no Half_Yearly mark, which reads back as an empty string.
            Assert.Equal(("12", ""), (rows[1].PT1, rows[1].Half_Yearly));
        }

        [Fact]
        public void UploadedCoscholasticGradesAreListedForTheSection()
        {
            // Action 'Save' stores an Art Education grade for roll 2.
            var saved = UploadCoScholasticMarks._getInstance.UploadGetReportCardCoScholastics(new UploadCoScholasticMarksBO
            {
                Action = "Save", ClassId = classId.ToString(), SectionId = sectionId.ToString(), CreatedBy = staffId,
                marksList = new List<StudentCoScholasticMarksList> { new StudentCoScholasticMarksList { StudentId = secondId, Subject = "Art Education", Marks = "A" } }
            });
            var listed = UploadCoScholasticMarks._getInstance.UploadGetReportCardCoScholastics(new UploadCoScholasticMarksBO { Action = "GET", ClassId = classId.ToString(), SectionId = sectionId.ToString() });

            Assert.Equal("1", saved.responseCode);
            var rows = listed.responseObject[0].studentCoScholasticMarksList;
            // The GET listing covers every student of the section; roll 1, who has no grade, shows
            // an empty subject.
            Assert.Equal(new[] { ("Aarav Gill", ""), ("Bani Kaur", "Art Education") }, rows.Select(r => (r.StudentName, r.Subject)));
            Assert.Equal("A", rows[1].Marks);
        }

        [Fact]
        public void ReportCardCarriesTheBranchAndTheUploadedMarks()
        {
            // Roll 1 gets a Yearly mark and, below, a Health grade saved under a lowercase 'save'.
            // The card's marks below include both.
            Upload(Mark(firstId, "Yearly", "71"));
            UploadCoScholasticMarks._getInstance.UploadGetReportCardCoScholastics(new UploadCoScholasticMarksBO
            {
                Action = "save", ClassId = classId.ToString(), SectionId = sectionId.ToString(),
                marksList = new List<StudentCoScholasticMarksList> { new StudentCoScholasticMarksList { StudentId = firstId, Subject = "Health", Marks = "B" } }
            });

            var card = GenrateReportCard._getInstance.GetStudentReportCardList(new GenrateReportCardBO { BranchId = branchId, ClassId = classId, SectionId = sectionId });
            // The class is inserted with BranchId 0, outside this branch, and the card request for
            // it gets the missing-or-blocked school message.
            var unknown = GenrateReportCard._getInstance.GetStudentReportCardList(new GenrateReportCardBO { BranchId = branchId, ClassId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (0, 'X')"), SectionId = sectionId });

            Assert.Equal("1", card.responseCode);
            Assert.Equal(("Report card branch", "160022", "AF-9"), (card.responseObject[0].schoolDetails[0].BranchName, card.responseObject[0].schoolDetails[0].Pincode, card.responseObject[0].schoolDetails[0].RegistrationNumber));
            // MarksDetails is a JSON string that mixes scholastic rows (SubjectName, Yearly) with
            // co-scholastic rows (Subject, Marks).
            var marks = JArray.Parse(card.responseObject[0].MarksDetails);
            Assert.Equal(2, card.RecordCount);
            Assert.Contains(marks, m => (string)m["SubjectName"] == "English" && (string)m["Yearly"] == "71");
            Assert.Contains(marks, m => (string)m["Subject"] == "Health" && (string)m["Marks"] == "B");
            Assert.Equal("School detail not exist or school is blocked", unknown.responseMessage);
        }

        [Fact]
        public void AwardListHasTheSectionStudentsAndTheBranch()
        {
            var list = AwardListZAD._getInstance.GetAwardListZAD(new AwardListZadBO { BranchId = branchId, ClassId = classId, SectionId = sectionId });
            // Class V has no students, so its award list is refused with "0".
            var empty = AwardListZAD._getInstance.GetAwardListZAD(new AwardListZadBO { BranchId = branchId, ClassId = otherClassId, SectionId = sectionId });

            Assert.Equal("1", list.responseCode);
            // RollNo was inserted as text and comes back as an int.
            Assert.Equal(new[] { (1, "Aarav Gill"), (2, "Bani Kaur") }, list.responseObject[0].AllStudentList.Select(s => (s.RollNo, s.StudentName)));
            Assert.Equal("Report card branch", list.responseObject[0].BranchDetails.Single().BranchName);
            Assert.Equal(3, list.RecordCount);
            Assert.Equal("0", empty.responseCode);
        }

        /// <summary>
        /// Id 0 creates a staff row, and an existing id updates that row. The joining date is sent
        /// day-first, and the inserting user is the staff member.
        /// </summary>
        private ResponseReportcardStaff SaveStaff(int id, string name, string code)
        {
            return StaffApi._getInstance.SaveUpdateReportcardStaff(
                new StaffBO { ReportcardStaffId = id, ReportcardStaffName = name, ReportcardStaffCode = code, JoiningDate = "05-03-2021", MobileNo1 = "98140" },
                new CommonBO { InsertedUserID = staffId });
        }

        /// <summary>
        /// Lists staff by id under action GET. Under DELETE the id is removed and the returned list
        /// no longer contains it.
        /// </summary>
        private List<StaffBO> StaffList(string action, int id)
        {
            return StaffApi._getInstance.GetDeleteReportcardStaffList(new StaffBO { ReportcardStaffId = id }, new CommonBO { Action = action }).responseObject;
        }

        [Fact]
        public void ReportcardStaffIsSavedUpdatedAndDeleted()
        {
            // A staff code unique to this branch.
            string code = "RS" + branchId;
            int id = SaveStaff(0, "Harpreet Sandhu", code).responseObject[0].ReportcardStaffId;
            // The joining date reads back in the same day-first form.
            Assert.Equal("05-03-2021", StaffList("GET", id).Single().JoiningDate);

            var updated = SaveStaff(id, "Harpreet Kaur Sandhu", code);
            Assert.Equal("1", updated.responseCode);
            Assert.Equal("Harpreet Kaur Sandhu", StaffList("GET", id).Single().ReportcardStaffName);

            // After DELETE, a GET for the same id finds nothing.
            Assert.DoesNotContain(StaffList("DELETE", id), s => s.ReportcardStaffId == id);
            Assert.Empty(StaffList("GET", id));
        }

        /// <summary>
        /// One call site serves every date-sheet action; Class and Subject are passed as text.
        /// </summary>
        private ResponseManageDatesheetBO Datesheet(string action, int id, int exam, string cls, string subject, string date)
        {
            return ManageDatesheet._getInstance.AddUpdateGetManageDatesheet(new ManageDatesheetBO
            {
                Action = action, Id = id, BranchId = branchId, ExamId = exam, Class = cls, Subject = subject, Date = date
            });
        }

        [Fact]
        public void DatesheetRowIsSavedUpdatedAndDeleted()
        {
            // The exam row has a name, a time and a centre, which the saved date-sheet row reports
            // back.
            int exam = Insert("INSERT INTO dbo.AdmitCardExamMaster (BranchId, ExamName, ExamTime, ExaminationCenter) VALUES (@0, 'Annual', '9 to 12', 'Main hall')", branchId);

            // Save takes the class as its id in text and the subject as a name; the saved row
            // shows the class name IV.
            var saved = Datesheet("save", 0, exam, classId.ToString(), "English", "10-03-2026").responseObject.Single();
            // Update takes the class by name, the subject by id in text and a year-first date, and
            // answers 'Updated successfully'.
            var updated = Datesheet("update", saved.Id, exam, "IV", subjectId.ToString(), "2026-03-12");
            // Get lists the rows by exam, and the updated date comes back day-first.
            var listed = Datesheet("get", 0, exam, "", null, null).responseObject.Single();
            // Delete by row Id answers "1" with RecordCount 0, and a later get returns a null
            // responseObject.
            var deleted = Datesheet("delete", saved.Id, exam, null, null, null);

            Assert.Equal(("IV", "Annual", "Main hall", "English", "10-03-2026"), (saved.Class, saved.ExaminationName, saved.ExaminationCenter, saved.Subject, saved.Date));
            Assert.Equal("Updated successfully", updated.responseMessage);
            Assert.Equal("12-03-2026", listed.Date);
            Assert.Equal(("1", "Deleted successfully", 0), (deleted.responseCode, deleted.responseMessage, deleted.RecordCount));
            Assert.Null(Datesheet("get", 0, exam, "", null, null).responseObject);
        }

        [Fact]
        public void CommonListsStatesCitiesAndMasterValues()
        {
            // The country name carries the branch id, so it differs from rows inserted by other
            // runs.
            int country = Insert("INSERT INTO dbo.CountryMaster (CountryName) VALUES (@0)", "Country " + branchId);
            int state = Insert("INSERT INTO dbo.StateMaster (CountryMasterId, StateName) VALUES (@0, 'Punjab')", country);
            Insert("INSERT INTO dbo.CityMaster (StateMasterId, CityName, PinCode) VALUES (@0, 'Mohali', '160055')", state);
            string masterCode = "RCO" + branchId;
            Insert("INSERT INTO dbo.CommonMasterValue (CommonMasterCode, CommonMasterValueCode, CommonMasterValueName) VALUES (@0, '1', 'Term1')", masterCode);

            // States are listed by country id, and the state name comes back in StatusName.
            var states = CommonApi._getInstance.GetStateList(new CommonBO { CountryID = country });
            // Cities are listed by the state id passed as StageId, each with its pincode.
            var cities = CommonApi._getInstance.GetCityList(new CommonBO { StageId = state });
            var values = CommonApi._getInstance.GetCommonMasterList(new CommonBO { CommonMasterCode = masterCode });

            Assert.Equal("Punjab", states.responseObject.Single().StatusName);
            Assert.Equal(("Mohali", "160055"), (cities.responseObject.Single().CityName, cities.responseObject.Single().Pincode));
            Assert.Equal("Term1", values.responseObject.Single().CommonMasterValueName);
        }

        // ------------------------------------------------------------------ rules and branches

        [Fact]
        public void AssignmentNeedsATermAndClassesOfTheBranchAndReplacesTheEarlierValues()
        {
            // BranchId 0 puts this class outside the test's branch.
            int foreignClass = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (0, 'Foreign')");
            // An empty term is refused with its own message.
            Assert.Equal("Term name is required", AssignCoscholastic("", classId, 1).responseMessage);
            Assert.Equal("Class not found", AssignCoscholastic("Term1", foreignClass, 1).responseMessage);
            // An assignment with no values is refused.
            Assert.Equal("0", AssignCoscholastic("Term1", classId).responseCode);

            // Assigning 1 and 2 and then only 2 replaces the first set, so just code 2 remains.
            AssignCoscholastic("Term1", classId, 1, 2);
            AssignCoscholastic("Term1", classId, 2);
            var listed = CoscholasticMaster._getInstance.GetCoscholasticClassAssignment(new CoscholasticMasterBO { BranchId = branchId, ClassId = classId, TermName = "Term1" });
            Assert.Equal(new[] { 2 }, listed.responseObject[0].CoscholasticList.Select(a => a.CommonMasterValueCode));
        }

        [Fact]
        public void GradesNeedATermAndStudentsOfTheClass()
        {
            // A class-V student with section 0, outside class IV.
            int outsider = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName) VALUES (@0, @1, 0, 'Other class')", branchId, otherClassId);
            var noTerm = CoscholasticMaster._getInstance.SaveCoscholasticStudentMarks(new CoscholasticMasterBO { BranchId = branchId, ClassId = classId, TermName = "", StudentsMarksList = Grades(firstId, "A") });
            // `Grades()` with no arguments yields an empty list, which gets 'No marks to save'.
            var empty = DisciplineMaster._getInstance.SaveDisciplineStudentMarks(new DisciplineMasterBO { BranchId = branchId, ClassId = classId, TermName = "Term1", StudentsMarksList = Grades() });
            // The class-V student is refused under class IV.
            var wrong = GradeSubjectMaster._getInstance.SaveGradeSubjectStudentMarks(new GradeSubjectMasterBO { BranchId = branchId, ClassId = classId, TermName = "Term1", StudentsMarksList = Grades(outsider, "A") });

            Assert.Equal(("0", "Term name is required"), (noTerm.responseCode, noTerm.responseMessage));
            Assert.Equal(("0", "No marks to save"), (empty.responseCode, empty.responseMessage));
            Assert.Equal(("0", "Student not found in the class"), (wrong.responseCode, wrong.responseMessage));
        }

        [Fact]
        public void PrimaryClassSubjectsSubSubjectsAndEvaluationsLeadToMarks()
        {
            // Direct inserts build the primary chain: the subject for the class and term,
            // sub-subject Reading, and evaluation Fluency with value code 3.
            Insert("INSERT INTO reportcard.PrimaryClassSubject (BranchId, ClassId, SubjectId, TermName) VALUES (@0, @1, @2, 'Term1')", branchId, classId, subjectId);
            int sub = Insert("INSERT INTO reportcard.PrimarySubSubject (SubjectId, SubSubject) VALUES (@0, 'Reading')", subjectId);
            Insert("INSERT INTO reportcard.PrimaryEvaluation (SubSubjectId, CommonMasterValueCode, CommonMasterValueName) VALUES (@0, 3, 'Fluency')", sub);
            var master = CoscholasticMaster._getInstance;

            // Each level is listed by the id of the level above it.
            Assert.Equal("English", master.GetPrimaryClassSubject(new CoscholasticMasterBO { BranchId = branchId, ClassId = classId, TermName = "Term1" }).responseObject[0].CoscholasticList.Single().SubjectName);
            Assert.Equal("Reading", master.GetPrimaryClassSubSubject(new CoscholasticMasterBO { SubjectId = subjectId }).responseObject[0].CoscholasticList.Single().SubSubject);
            Assert.Equal("Fluency", master.GetPrimaryClassEvaluation(new CoscholasticMasterBO { SubjectId = subjectId, SubSubjectId = sub }).responseObject[0].CoscholasticList.Single().CommonMasterValueName);

            var marks = new List<StudentsMarksList> { new StudentsMarksList { StudentId = secondId, CommonMasterValueCode = 3, Marks = "B+" } };
            // A sub-subject id 1000 past the real one is refused.
            var wrongSub = master.SavePrimaryStudentMarks(new CoscholasticMasterBO { BranchId = branchId, ClassId = classId, SubjectId = subjectId, SubSubjectId = sub + 1000, TermName = "Term1", StudentsMarksList = marks });
            var saved = master.SavePrimaryStudentMarks(new CoscholasticMasterBO { BranchId = branchId, ClassId = classId, SubjectId = subjectId, SubSubjectId = sub, TermName = "Term1", StudentsMarksList = marks });
            var listed = master.GetPrimaryStudentMarksList(new CoscholasticMasterBO { BranchId = branchId, ClassId = classId, SectionId = sectionId, SubjectId = subjectId, SubSubjectId = sub, CommonMasterValueCode = 3, TermName = "Term1" });

            Assert.Equal("Sub subject not found", wrongSub.responseMessage);
            Assert.Equal("1", saved.responseCode);
            // Both students are listed in roll order, roll 1 ungraded, each with the evaluation
            // name.
            Assert.Equal(new[] { ("", "Fluency"), ("B+", "Fluency") }, listed.responseObject[0].StudentsMarksList.Select(r => (r.Marks, r.CommonMasterValueName)));
        }

        [Fact]
        public void ToolsAssignedToStaffFollowTheExamsTools()
        {
            // An exam for class IV, two co-scholastic tools of this branch and one tool of branch
            // 0; only Art is tied to the exam.
            int exam = Insert("INSERT INTO reportcard.Examination (BranchId, ClassId, Session, ExamName) VALUES (@0, @1, '2025-26', 'Term exam')", branchId, classId);
            int art = Insert("INSERT INTO reportcard.ExamTool (ToolType, BranchId, Session, ExamToolName) VALUES ('CoScholastic', @0, '2025-26', 'Art')", branchId);
            int music = Insert("INSERT INTO reportcard.ExamTool (ToolType, BranchId, Session, ExamToolName) VALUES ('CoScholastic', @0, '2025-26', 'Music')", branchId);
            int foreign = Insert("INSERT INTO reportcard.ExamTool (ToolType, BranchId, Session, ExamToolName) VALUES ('CoScholastic', 0, '2025-26', 'Foreign')");
            Insert("INSERT INTO reportcard.AssignExamTool (BranchId, Session, ClassId, ExamId, ExamToolId) VALUES (@0, '2025-26', @1, @2, @3)", branchId, classId, exam, art);
            var master = CoscholasticMaster._getInstance;
            // Builds a SAVE request that assigns one tool to the staff member for section A of
            // class IV.
            Func<int, CoscholasticMasterBO> assign = tool => new CoscholasticMasterBO
            {
                Action = "SAVE", BranchId = branchId, StaffId = staffId,
                StudentsMarksList = new List<StudentsMarksList> { new StudentsMarksList { ExamToolId = tool, ClassId = classId, SectionId = sectionId, StaffId = staffId } }
            };

            // The dropdown for the exam offers only Art; Music has no AssignExamTool row for it.
            Assert.Equal("Art", master.GetCoscholasticToolsForDropDown(new CoscholasticMasterBO { Action = "GET", BranchId = branchId, ClassId = classId, ExamId = exam }).responseObject.Single().ExamToolName);
            // The branch-0 tool is refused.
            Assert.Equal("0", master.SaveGetAssignEval4ToStaff(assign(foreign)).responseCode);
            // Music is sent before Art; its response is not checked.
            master.SaveGetAssignEval4ToStaff(assign(music));
            var saved = master.SaveGetAssignEval4ToStaff(assign(art));
            var data = master.GetAssignEval4toStaffData(new CoscholasticMasterBO { BranchId = branchId, StaffId = staffId });
            var eval2 = master.AssignEval2ToClassStaff(new CoscholasticMasterBO { BranchId = branchId, ExamId = exam, StaffId = staffId });

            Assert.Equal("Assigned successfully", saved.responseMessage);
            // The staff member's assigned tools show only Art.
            Assert.Equal(new[] { "Art" }, JArray.Parse(data.responseObject[0].dtaString).Select(r => (string)r["ExamToolName"]));
            Assert.Equal(2, JArray.Parse(data.responseObject[0].dtaString2).Count);
            // `AssignEval2ToClassStaff` for the exam returns section A and the Art tool's id.
            Assert.Equal("A", (string)JArray.Parse(eval2.responseObject[0].dtaString).Single()["SectionName"]);
            Assert.Equal(art, (int)JArray.Parse(eval2.responseObject[0].dtaString1).Single()["ExamToolId"]);
        }

        [Fact]
        public void UploadRefusesUnknownTestsSubjectsAndStudentsAndReplacesMarks()
        {
            int outsider = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName) VALUES (@0, @1, 0, 'Other class')", branchId, otherClassId);
            // Each refusal carries its own message: an unknown test type, an unknown subject, a
            // student outside the section, and an empty upload.
            Assert.Equal("Unknown test type", Upload(Mark(firstId, "PT9", "1")).responseMessage);
            Assert.Equal("Subject not found", Upload(Mark(firstId, "PT1", "1", "Latin")).responseMessage);
            Assert.Equal("Student not found in the class section", Upload(Mark(outsider, "PT1", "1")).responseMessage);
            Assert.Equal("No marks to upload", Upload().responseMessage);

            // Uploading SE1 4 and then 5 replaces the mark; the second upload's response already
            // lists roll 1 with 5.
            Upload(Mark(firstId, "SE1", "4"));
            var again = Upload(Mark(firstId, "SE1", "5"));
            Assert.Equal("5", again.responseObject[0].studentMarksList.Single(r => r.StudentId == firstId).SE1);

            // The co-scholastic save applies the same class-section check to the class-V student.
            var save = UploadCoScholasticMarks._getInstance.UploadGetReportCardCoScholastics(new UploadCoScholasticMarksBO
            {
                Action = "save", ClassId = classId.ToString(), SectionId = sectionId.ToString(),
                marksList = new List<StudentCoScholasticMarksList> { new StudentCoScholasticMarksList { StudentId = outsider, Subject = "Art", Marks = "A" } }
            });
            Assert.Equal("Student not found in the class section", save.responseMessage);
        }

        [Fact]
        public void DatesheetRefusesUnknownExamsAndTwiceTheSameSubject()
        {
            // An exam of this branch with only a name.
            int exam = Insert("INSERT INTO dbo.AdmitCardExamMaster (BranchId, ExamName) VALUES (@0, 'Unit test')", branchId);
            Datesheet("save", 0, exam, "IV", "English", "01-04-2026");

            // An exam id 1000 past the real one is unknown.
            Assert.Equal("Exam not found", Datesheet("save", 0, exam + 1000, "IV", "English", "01-04-2026").responseMessage);
            // English is already on the sheet for this exam, and a different date does not make
            // the entry new.
            Assert.Equal("Subject already in the date sheet", Datesheet("save", 0, exam, "IV", "English", "02-04-2026").responseMessage);
            Assert.Equal("Date is required", Datesheet("save", 0, exam, "IV", "English", "").responseMessage);
            // Delete with Id 0 finds no row.
            Assert.Equal("Record not found", Datesheet("delete", 0, exam, null, null, null).responseMessage);
        }

        [Fact]
        public void ReportcardStaffNeedsANameAndItsOwnCode()
        {
            string code = "RC" + branchId;
            // The code is taken by this first save; the saves below test the rules around it.
            SaveStaff(0, "First holder", code);

            // A name made of a single space counts as missing.
            var noName = SaveStaff(0, " ", "X" + code);
            Assert.Equal(("0", "Name is required"), (noName.responseCode, noName.responseMessage));
            // Reusing the code for a new staff member is refused.
            Assert.Equal("Staff code already exists", SaveStaff(0, "Second holder", code).responseMessage);
            // `int.MaxValue` as an id matches no staff row.
            Assert.Equal("Staff not found", SaveStaff(int.MaxValue, "Nobody", "Y" + code).responseMessage);
            // An unrecognised action, LIST, gives "0" and an empty but non-null list.
            var unknown = StaffApi._getInstance.GetDeleteReportcardStaffList(new StaffBO(), new CommonBO { Action = "LIST" });
            Assert.Equal(("0", 0), (unknown.responseCode, unknown.responseObject.Count));
        }
    }
}
