/*
 * Integration tests for the report-card marks API (`scholasticMaster`). They seed a small school
 * in the database and then drive the API's save, get, lock, rank and report-card calls against it.
 * The constructor builds one school, branch, class, section, two students, one subject, one staff
 * member, one exam, eight exam tools and their class assignments. Helpers then turn that seed into
 * request objects: `Query` and `Mark` for exam-tool calls, and `SaveTermMarks` and `TermQuery` for
 * term/test-type calls. Each test saves marks through one API method and reads them back through
 * others, so every assertion depends on the save call having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.Reportcard.API;
using BusinessLayer.Reportcard.BO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// xUnit creates a fresh instance for every test, so the constructor re-seeds a separate school
    /// each time. Tests share no rows and can run in any order.
    /// </summary>
    public class ReportcardScholasticTests : HostContext
    {
        /// <summary>
        /// Every seeded session row, exam, tool and assignment carries this value. `Query` and
        /// `Mark` send the same value, so rows seeded with any other session would not match the
        /// requests.
        /// </summary>
        private const string Session = "2025-26";
        private readonly scholasticMaster api = new scholasticMaster();
        /// <summary>
        /// Row ids returned by `Insert`. Later inserts and every request object use them as foreign
        /// keys, so they are assigned in dependency order in the constructor.
        /// </summary>
        private readonly int schoolId, branchId, classId, sectionId, girlId, boyId, mathsId, examId, staffId;
        /// <summary>
        /// Maps each of the eight tool types to its `ExamTool` row id. `Mark` and
        /// `ToolWiseEntriesListOneToolsMarks` look up ids here by type name.
        /// </summary>
        private readonly Dictionary<string, int> tool = new Dictionary<string, int>();
        /// <summary>
        /// Maps each tool type to its `AssignExamTool` row id. The "SemiTool" entry points at an
        /// assignment of the Exam tool that also names the semi-tool, not at the semi-tool's own
        /// assignment.
        /// </summary>
        private readonly Dictionary<string, int> assign = new Dictionary<string, int>();

        /// <summary>
        /// Seeding order follows the foreign keys: school, branch, class, section, students,
        /// subject, staff, session, exam, tools, then assignments.
        /// </summary>
        public ReportcardScholasticTests()
        {
            schoolId = Insert("INSERT INTO dbo.SchoolMaster (SchoolName) VALUES ('Report school')");
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('Report branch', @0)", schoolId);
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VI')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            // Two students in the same section with GenderId 2 and 1 and roll numbers "1" and "2".
            // `ReportCardOfTheSessionRanksAndCountsTheClass` expects one of each gender and a
            // class total of 2.
            girlId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo, GenderId) VALUES (@0, @1, @2, 'Asha Rao', '1', 2)", branchId, classId, sectionId);
            boyId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo, GenderId) VALUES (@0, @1, @2, 'Vikram Das', '2', 1)", branchId, classId, sectionId);
            mathsId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Maths')", branchId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Neha Jain')", branchId);
            Insert("INSERT INTO dbo.SessionMaster (BranchId, SessionName) VALUES (@0, @1)", branchId, Session);
            examId = Insert("INSERT INTO reportcard.Examination (BranchId, ClassId, Session, ExamName, ExamCategory) VALUES (@0, @1, @2, 'Half yearly', 'Term1')", branchId, classId, Session);
            // Each tool is named its type plus " tool", for example "Exam tool". Tests compare
            // `ExamToolName` against these exact strings.
            foreach (var t in new[] { "Exam", "CoScholastic", "Discipline", "OtherDetails", "GradeSubject", "SemiTool", "Remarks", "Result" })
                tool[t] = Insert("INSERT INTO reportcard.ExamTool (ToolType, BranchId, Session, ExamToolName) VALUES (@0, @1, @2, @3)", t, branchId, Session, t + " tool");
            // Assigns the seven tools other than SemiTool to the class and exam with maximum marks
            // "50". Only the Exam tool is tied to the subject; the others get a null `SubjectId`
            // and so apply class-wide. The `(object)` cast gives the conditional a common type,
            // since int and `DBNull` have none.
            foreach (var t in tool.Keys.Where(k => k != "SemiTool"))
                assign[t] = Insert("INSERT INTO reportcard.AssignExamTool (BranchId, Session, ClassId, ExamId, SubjectId, ExamToolId, AssignedMaxMarks) VALUES (@0, @1, @2, @3, @4, @5, '50')",
                    branchId, Session, classId, examId, t == "Exam" ? (object)mathsId : DBNull.Value, tool[t]);
            // The semi-tool is assigned as a child of the Exam tool on the same subject:
            // `ExamToolId` is the Exam tool and `ExamSemiToolId` is the semi-tool. No maximum
            // marks are set on this row.
            assign["SemiTool"] = Insert("INSERT INTO reportcard.AssignExamTool (BranchId, Session, ClassId, ExamId, SubjectId, ExamToolId, ExamSemiToolId) VALUES (@0, @1, @2, @3, @4, @5, @6)",
                branchId, Session, classId, examId, mathsId, tool["Exam"], tool["SemiTool"]);
        }

        /// <summary>
        /// Builds the common request scope of branch, school, session, class, section and exam.
        /// `Action` defaults to "GET"; the lock and rank tests pass "SAVE" to make the same
        /// endpoint write instead of read.
        /// </summary>
        private scholasticMasterBO Query(string action = "GET") => new scholasticMasterBO
        {
            Action = action, BranchId = branchId, SchoolId = schoolId, Session = Session, ClassId = classId, SectionId = sectionId, ExamId = examId
        };

        /// <summary>
        /// Builds one mark row shaped for the given tool type. Only Exam and SemiTool rows carry
        /// the subject, Remarks and Result rows carry tool id 0, and SemiTool reuses the Exam tool
        /// id to match the assignment seeded above. For example, `Mark("SemiTool", boyId, "8")`
        /// yields the subject id, the Exam tool id, the SemiTool assignment id and the SemiTool
        /// tool id. A type missing from `assign` throws `KeyNotFoundException`.
        /// </summary>
        private ScholasticMarksList Mark(string type, int studentId, string marks) => new ScholasticMarksList
        {
            StudentId = studentId, ClassId = classId, SubjectId = type == "Exam" || type == "SemiTool" ? mathsId : 0, ExamId = examId,
            ExamToolId = type == "Remarks" || type == "Result" ? 0 : tool[type == "SemiTool" ? "Exam" : type],
            AssignExamToolId = assign[type], ExamSemiToolId = type == "SemiTool" ? tool["SemiTool"] : 0,
            Session = Session, BranchId = branchId, CreatedBy = staffId, MarksObtain = marks
        };

        /// <summary>
        /// Saves Exam-tool marks for the given students in one request. With no tuples the list is
        /// empty, which `SavesWithoutRowsOrTestTypeReachTheErrorBranch` expects to be refused with
        /// "No marks to save".
        /// </summary>
        private ResponsescholasticMasterBO SaveExamMarks(params (int student, string marks)[] marks)
        {
            var bo = Query();
            bo.ScholasticMarksList = marks.Select(m => Mark("Exam", m.student, m.marks)).ToList();
            return api.SaveScholasticMarksDetails(bo);
        }

        /// <summary>
        /// Term marks use a different request shape from exam-tool marks. The row carries branch,
        /// test-type code, term "Term1" and test type, but no class, exam or session, and each mark
        /// row carries the subject and maximum "20" itself.
        /// </summary>
        private ResponsescholasticMasterBO SaveTermMarks(int code, string testType, params (int student, string marks)[] marks)
        {
            return api.SaveScholasticStudentMarks(new scholasticMasterBO
            {
                BranchId = branchId, CreatedBy = staffId, CommonMasterValueCode = code, TermName = "Term1", TestType = testType, IsDisplayOnApp = "1",
                ScholasticMarksList = marks.Select(m => new ScholasticMarksList { StudentId = m.student, SubjectId = mathsId, SubjectName = "Maths", MaxMarks = "20", MarksObtain = m.marks }).ToList()
            });
        }

        /// <summary>
        /// Read scope for term marks, fixed to term "Term1" and test-type code 1. Pass a student id
        /// when a single student's report card is wanted; listings use the default of 0.
        /// </summary>
        private scholasticMasterBO TermQuery(int studentId = 0) => new scholasticMasterBO
        {
            BranchId = branchId, ClassId = classId, SectionId = sectionId, SubjectId = mathsId, StudentId = studentId, TermName = "Term1", CommonMasterValueCode = 1
        };

        // ---------------------------------------------------------------- one test a job (file)

        [Fact]
        public void TermMarksSavedAreListedAndResavingReplacesThem()   // scholasticMaster.cs
        {
            // Defines the PT1 test type for the class with maximum "20". The listing below expects
            // every row's `AssignedMaximumMarks` to come from this row.
            Insert("INSERT INTO dbo.ReportCardTestType (BranchId, ClassId, TermName, CommonMasterValueCode, TestType, AssignedMaximumMarks) VALUES (@0, @1, 'Term1', 1, 'PT1', '20')", branchId, classId);
            Assert.Equal("1", SaveTermMarks(1, "PT1", (girlId, "15"), (boyId, "12")).responseCode);
            // Re-saving PT1 with only one student replaces that student's mark (15 becomes 18).
            // The other student's 12 is left in place, as the listing at the next assertion shows.
            Assert.Equal("1", SaveTermMarks(1, "PT1", (girlId, "18")).responseCode);
            var bo = TermQuery();
            // This save variant reads `TestType` and code from each mark row, not from the
            // request. Here it adds a PT2 mark with code 2 for the second student.
            bo.ScholasticMarksList = new List<ScholasticMarksList> { new ScholasticMarksList { StudentId = boyId, SubjectId = mathsId, SubjectName = "Maths", MaxMarks = "20", MarksObtain = "9", TestType = "PT2", CommonMasterValueCode = 2 } };
            bo.CreatedBy = staffId;
            Assert.Equal("1", api.SaveScholasticStudentMarks1(bo).responseCode);

            var listed = api.GetScholasticStudentWithMarks(TermQuery()).responseObject[0].ScholasticStudentsMarksList;
            // The code-1 listing holds one PT1 row per student: the first student's re-saved 18
            // and the second student's 12. The PT2 mark with code 2 is excluded.
            Assert.Equal(new[] { "18", "12" }, listed.Select(r => r.MarksObtain));
            Assert.All(listed, r => Assert.Equal("20", r.AssignedMaximumMarks));
            Assert.Equal("PT1", listed[0].TestType);

            var card = api.GetFinalReportCardReport(TermQuery(boyId));
            Assert.Equal("Report branch", card.responseObject[0].SchoolMasterList.Single().BranchName);
            // The single-student card lists both of that student's marks in test-type order: PT1
            // gives 12, then PT2 gives 9.
            Assert.Equal(new[] { "12", "9" }, card.responseObject[0].ScholasticStudentsMarksList.Select(r => r.MarksObtain));
            Assert.Equal("1", card.responseObject[0].ScholasticStudentsMarksList[0].SectionRank);
            var award = api.GetAwardList(TermQuery()).responseObject[0].ScholasticStudentsMarksList;
            // The award list counts mark rows, not students: two PT1 rows plus one PT2 row gives
            // 3.
            Assert.Equal(3, award.Count);
        }

        [Fact]
        public void TermReportCardsCarryCoScholasticAndDisciplineGrades()   // scholasticMaster.DynamicAndPrimaryReportCards.cs
        {
            SaveTermMarks(1, "PT1", (girlId, "15"), (boyId, "12"));
            // Co-scholastic and discipline grades are inserted straight into the table, since this
            // test only exercises the report-card reads.
            Insert("INSERT INTO reportcard.CoScholasticStudentMarks (BranchId, StudentId, AreaType, TermName, CommonMasterValueCode, CommonMasterValueName, Marks) VALUES (@0, @1, 'CoScholastic', 'Term1', 5, 'Art', 'A')", branchId, girlId);
            Insert("INSERT INTO reportcard.CoScholasticStudentMarks (BranchId, StudentId, AreaType, TermName, CommonMasterValueCode, CommonMasterValueName, Marks) VALUES (@0, @1, 'Discipline', 'Term1', 6, 'Conduct', 'B')", branchId, girlId);

            var dynamic = api.GetFinalReportCardReportDynamic(TermQuery(girlId)).responseObject[0];
            // The co-scholastic grade "A" surfaces as the row's `GradeTerm1`, and the discipline
            // row keeps its area name.
            Assert.Equal("A", dynamic.StudentsMarksList.Single().GradeTerm1);
            Assert.Equal("Conduct", dynamic.DisciplineMarksList.Single().CommonMasterValueName);
            var primary = api.GetFinalReportCardReportPrimaryZENRATIA(TermQuery(girlId)).responseObject[0];
            Assert.Equal("15", primary.ScholasticStudentsMarksList.Single().MarksObtain);
            // The common award list returns its rows as a JSON string. Pivoted columns are named
            // subject, underscore, test type, so the PT1 maths mark is read from "Maths_PT1".
            var common = JArray.Parse(api.GetAwardListCommon(TermQuery()).responseObject[0].dtaScholasticString);
            Assert.Equal("12", (string)common.Single(r => (int)r["StudentId"] == boyId)["Maths_PT1"]);
        }

        [Fact]
        public void ExamToolMarksSavedAreListedAndLockedExamRefusesThem()   // scholasticMaster.ReportCardXIAndMarksEntry.cs
        {
            Assert.Equal("1", SaveExamMarks((girlId, "40"), (boyId, "35")).responseCode);
            var bo = Query(); bo.SubjectId = mathsId;
            // The marks-entry read needs the subject id in addition to the `Query` scope, and
            // lists rows in the same student order as saved. Each row names the staff member from
            // `CreatedBy`.
            var entry = api.GetScholasticDetailsForMarksEntry(bo).responseObject[0];
            Assert.Equal(new[] { "40", "35" }, entry.ScholasticStudentsMarksList.Select(r => r.MarksObtain));
            Assert.Equal("Neha Jain", entry.ScholasticStudentsMarksList[0].StaffName);
            Assert.Equal("50", entry.ScholasticAssignedToolsList.Single().AssignedMaximumMarks);

            var lockBo = Query("SAVE");
            // The lock list takes class and section ids as strings while exam and branch are ints.
            // `IsLocked` true with action "SAVE" writes the lock.
            lockBo.LockUnLockList = new List<LockUnLockList> { new LockUnLockList { BranchId = branchId, Session = Session, ClassId = classId.ToString(), SectionId = sectionId.ToString(), ExamId = examId, CreatedBy = staffId, IsLocked = true } };
            var locked = api.SaveGetLockUnLockRecord(lockBo);
            Assert.Equal("1", locked.responseCode);
            Assert.True(locked.responseObject[0].LockUnLockList.Single().IsLocked);
            // While the exam is locked, a save is expected to be refused with code "0" and the
            // exact message below, leaving the earlier marks unchanged.
            var refused = SaveExamMarks((girlId, "10"));
            Assert.Equal("0", refused.responseCode);
            Assert.Equal("Marks entry is locked", refused.responseMessage);

            // Reusing the same request with `IsLocked` false writes the unlock, after which the
            // same save succeeds.
            lockBo.LockUnLockList[0].IsLocked = false;
            api.SaveGetLockUnLockRecord(lockBo);
            Assert.Equal("1", SaveExamMarks((girlId, "10")).responseCode);
            // An empty lock list with action "GET" reads the stored lock state. The same empty
            // list with "SAVE" is refused in `SavesWithoutRowsOrTestTypeReachTheErrorBranch`.
            var get = Query(); get.LockUnLockList = new List<LockUnLockList>();
            Assert.False(api.SaveGetLockUnLockRecord(get).responseObject[0].LockUnLockList.Single().IsLocked);

            // Only the response code of the XI card is checked.
            var xi = api.GetFinalReportCardReportXI(TermQuery());
            Assert.Equal("1", xi.responseCode);
        }

        /// <summary>
        /// The four class-wide tool types share one save/read pattern. Each case picks its pair of
        /// API methods by type name.
        /// </summary>
        [Theory]   // scholasticMaster.CoScholasticDisciplineAndOther.cs and scholasticMaster.GradeSubjectsAndAwardList.cs
        [InlineData("CoScholastic")]
        [InlineData("Discipline")]
        [InlineData("OtherDetails")]
        [InlineData("GradeSubject")]
        public void ClassWiseToolMarksSavedAreListed(string type)
        {
            var bo = Query();
            bo.ScholasticMarksList = new List<ScholasticMarksList> { Mark(type, girlId, "A1") };
            // The cast on the last branch gives the conditional chain a delegate type that every
            // method group can convert to.
            Func<scholasticMasterBO, ResponsescholasticMasterBO> save = type == "CoScholastic" ? api.SaveCoScholasticMarksDetails
                : type == "Discipline" ? api.SaveDisciplineMarksDetails : type == "OtherDetails" ? (Func<scholasticMasterBO, ResponsescholasticMasterBO>)api.SaveOtherMarksDetails : api.SaveGradeSubjectDetails;
            Func<scholasticMasterBO, ResponsescholasticMasterBO> get = type == "CoScholastic" ? api.GetCoScholasticDetailsForMarksEntry
                : type == "Discipline" ? api.GetDisciplineDetailsForMarksEntry : type == "OtherDetails" ? (Func<scholasticMasterBO, ResponsescholasticMasterBO>)api.GetOtherDetailsForMarksEntry : api.GetGradeSubjectsForMarksEntry;

            Assert.Equal("1", save(bo).responseCode);
            // Saving again with "A2" replaces the student's first mark rather than adding a row.
            bo.ScholasticMarksList[0].MarksObtain = "A2";
            save(bo);
            var listed = get(Query()).responseObject[0];
            // The read returns one row per student in the section. The student with no mark shows
            // an empty string, so the expected list is the re-saved "A2" then "".
            Assert.Equal(new[] { "A2", "" }, listed.ScholasticStudentsMarksList.Select(r => r.MarksObtain));
            Assert.Equal(type + " tool", listed.ScholasticAssignedToolsList.Single().ExamToolName);
        }

        [Fact]
        public void AwardListAndDropDownsNameTheExamTools()   // scholasticMaster.CoScholasticDisciplineAndOther.cs, scholasticMaster.GradeSubjectsAndAwardList.cs
        {
            SaveExamMarks((girlId, "44"));
            var bo = Query(); bo.SubjectId = mathsId;
            // `GetAwardListNew` is scoped by subject, so only the Exam tool appears among the
            // assigned tools; the class-wide tools have no subject.
            var award = api.GetAwardListNew(bo).responseObject[0];
            Assert.Equal("44", award.ScholasticStudentsMarksList.Single(r => r.StudentId == girlId).MarksObtain);
            Assert.Equal("Exam tool", award.ScholasticAssignedToolsList.Single().ExamToolName);
            // The discipline drop-down lists only tools of type Discipline, and exactly one is
            // seeded.
            Assert.Equal("Discipline tool", api.GetDisciplineToolsForDropDown(Query()).responseObject.Single().ExamToolName);
        }

        [Fact]
        public void ReportCardOfTheSessionRanksAndCountsTheClass()   // scholasticMaster.ReportCard2022.cs
        {
            // The second student scores 45 against the first student's 40. The assertions below
            // expect the first student to be ranked "2" and listed second in `Top5`.
            SaveExamMarks((girlId, "40"), (boyId, "45"));
            var bo = Query(); bo.ScholasticMarksList = new List<ScholasticMarksList> { Mark("Remarks", girlId, "Keep it up") };
            api.SaveRemarksMarksDetails(bo);

            var card = api.GetReportCard2022(Query()).responseObject[0];
            Assert.Equal("2", card.ScholasticStudentsMarksList.Single(r => r.StudentId == girlId).SectionRank);
            Assert.Equal(new[] { "Vikram Das", "Asha Rao" }, card.Top5.Select(r => r.StudentName));
            var all = card.AllStudent.Single();
            // The class summary is expected to count one student of each gender, two in total,
            // with `percentageBetween` reported as "2".
            Assert.Equal(1, all.Girls); Assert.Equal(1, all.Boys); Assert.Equal(2, all.TotalStudent); Assert.Equal("2", all.percentageBetween);
            Assert.Equal("Keep it up", card.RemarksList.Single().MarksObtain);
        }

        [Fact]
        public void SemiToolMarksAndChosenStudentsReportCard()   // scholasticMaster.StudentReportCard2022AndSemiTools.cs
        {
            var bo = Query(); bo.SubjectId = mathsId;
            // A semi-tool mark is saved and read with the subject id set, matching the
            // subject-bound semi-tool assignment.
            bo.ScholasticMarksList = new List<ScholasticMarksList> { Mark("SemiTool", boyId, "8") };
            Assert.Equal("1", api.SaveSemiToolMarksDetails(bo).responseCode);
            var semi = api.GetSemiToolsForMarksEntry(bo).responseObject[0];
            Assert.Equal("8", semi.ScholasticStudentsMarksList.Single(r => r.StudentId == boyId).MarksObtain);
            Assert.Equal("SemiTool tool", semi.ScholasticAssignedToolsList.Single().ExamSemiToolName);

            SaveExamMarks((girlId, "30"), (boyId, "31"));
            // `StudentIdList` limits the 2022 card to the listed students, so only the second
            // student's rows come back.
            var chosen = Query(); chosen.StudentIdList = new List<StudentIdList> { new StudentIdList { studentId = boyId } };
            var card = api.GetReportCard2022ParticularStudents(chosen).responseObject[0];
            Assert.Equal(new[] { boyId }, card.ScholasticStudentsMarksList.Select(r => r.StudentId));
        }

        [Fact]
        public void SemiToolReportCardsAndCompileList()   // scholasticMaster.SemiToolReportCards.cs
        {
            // Both rows are first sent to the semi-tool save. `RemoveAt(0)` then drops the
            // semi-tool row, so the OtherDetails save receives only the "96" row.
            var bo = Query(); bo.ScholasticMarksList = new List<ScholasticMarksList> { Mark("SemiTool", girlId, "7"), Mark("OtherDetails", girlId, "96") };
            api.SaveSemiToolMarksDetails(bo);
            bo.ScholasticMarksList.RemoveAt(0);
            api.SaveOtherMarksDetails(bo);
            SaveExamMarks((girlId, "33"));

            var card = api.GetSemiToolsForReportCard(Query()).responseObject[0];
            Assert.Equal("7", card.ScholasticStudentsMarksList.Single(r => r.StudentId == girlId).MarksObtain);
            // The semi-tool card returns the semi-tool mark in `ScholasticStudentsMarksList` and
            // the OtherDetails mark in `StudentsMarksList`.
            Assert.Equal("96", card.StudentsMarksList.Single().MarksObtain);
            Assert.Equal("1", api.GetSemiToolsForReportCardWithCoScholastic(Query()).responseCode);
            var compile = api.CompilelistForReportcard(Query()).responseObject[0];
            // Compile-list rows carry `StudentId` as a string, hence the comparison with
            // `ToString()`.
            Assert.Equal("33", compile.CompileListMarksList.Single(r => r.StudentId == girlId.ToString()).MarksObtain);
        }

        [Fact]
        public void PendingMarksRanksTransferAndStudentDetails()   // scholasticMaster.PendingMarksAndRanking.cs
        {
            var bo = Query(); bo.ScholasticMarksList = new List<ScholasticMarksList> { Mark("Exam", girlId, "20") };
            // Only the first student gets a mark through the second exam-mark save variant. The
            // pending-entry view is therefore expected to list only the second student.
            Assert.Equal("1", api.SaveScholasticMarksDetails2(bo).responseCode);
            Assert.Equal(new[] { boyId.ToString() }, api.ViewPendingMarksEntry(Query()).responseObject[0].ScholasticStudentsMarksList.Select(r => r.StudentId.ToString()));

            var rank = Query("SAVE"); rank.Term = "1";
            // Rank input per student for term "1": 300 at 75 percent and 360 at 90 percent. The
            // saved ranking comes back with the 90-percent student first.
            rank.ScholasticMarksList = new List<ScholasticMarksList>
            {
                new ScholasticMarksList { StudentId = girlId, ClassId = classId, SectionId = sectionId, Term = "1", BranchId = branchId, Total = "300", Percentage = "75" },
                new ScholasticMarksList { StudentId = boyId, ClassId = classId, SectionId = sectionId, Term = "1", BranchId = branchId, Total = "360", Percentage = "90" }
            };
            var ranked = JArray.Parse(api.SaveStudentMarksforRank(rank).responseObject[0].dtaScholasticString);
            Assert.Equal(new[] { boyId, girlId }, ranked.Select(r => (int)r["StudentId"]));
            // Only the response code of the consolidated last page is checked, using the same rank
            // request.
            var last = api.ConsolidateReportLastPage(rank);
            Assert.Equal("1", last.responseCode);

            // Requests two tools by name. "Exam tool" exists in this branch, while "Project"
            // exists only in a second branch of the same school, inserted before the call. Both
            // names are expected back in request order.
            var transfer = Query(); transfer.StudentIdList = new List<StudentIdList> { new StudentIdList { ExamToolName = "Exam tool" }, new StudentIdList { ExamToolName = "Project" } };
            int other = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('Sister branch', @0)", schoolId);
            Insert("INSERT INTO reportcard.ExamTool (ToolType, BranchId, Session, ExamToolName) VALUES ('CoScholastic', @0, @1, 'Project')", other, Session);
            var moved = api.TransferTooltoCurrentBranch(transfer);
            Assert.Equal(new[] { "Exam tool", "Project" }, moved.responseObject[0].ScholasticStudentsMarksList.Select(r => r.ExamToolName));

            // Student details are looked up by student id alone. The session and section come from
            // the seeded rows.
            var details = api.GetStudentDetails(new scholasticMasterBO { StudentId = boyId }).responseObject[0].GetStudentDetailsList.Single();
            Assert.Equal(Session, details.Session);
            Assert.Equal(sectionId, details.SectionId);
        }

        [Fact]
        public void RemarksAndResultSavedAreListedAndCompiled()   // scholasticMaster.RemarksAndResultMarks.cs
        {
            var bo = Query();
            // Result and Remarks rows from `Mark` carry no subject and tool id 0. They are matched
            // to their class-wide assignments through `AssignExamToolId`.
            bo.ScholasticMarksList = new List<ScholasticMarksList> { Mark("Result", boyId, "Promoted") };
            Assert.Equal("1", api.SaveResultMarksDetails(bo).responseCode);
            bo.ScholasticMarksList = new List<ScholasticMarksList> { Mark("Remarks", boyId, "Neat work") };
            Assert.Equal("1", api.SaveRemarksMarksDetails(bo).responseCode);

            Assert.Equal("Promoted", api.GetResultDetailsForMarksEntry(Query()).responseObject[0].ScholasticStudentsMarksList.Single(r => r.StudentId == boyId).MarksObtain);
            var remarks = api.GetRemarksDetailsForMarksEntry(Query()).responseObject[0];
            Assert.Equal("Neat work", remarks.ScholasticStudentsMarksList.Single(r => r.StudentId == boyId).MarksObtain);
            Assert.Equal("Remarks tool", remarks.ScholasticAssignedToolsList.Single().ExamToolName);

            var chosen = Query(); chosen.StudentIdList = new List<StudentIdList> { new StudentIdList { studentId = boyId } };
            // The particular-student semi-tool card carries the saved remark in `RemarksList`.
            Assert.Equal("Neat work", api.GetSemiToolsForReportCardForParticularStudent(chosen).responseObject[0].RemarksList.Single().MarksObtain);
            SaveExamMarks((boyId, "41"));
            // The compile list returns its student rows as a JSON string, and the exam mark saved
            // just before is read from it.
            var sheet = JArray.Parse(api.CompilelistForZENRATIA(Query()).responseObject[0].UniqueStudentList);
            Assert.Equal("41", (string)sheet.Single(r => (int)r["StudentId"] == boyId)["MarksObtain"]);
        }

        [Fact]
        public void DatedTestMarksCompileRecordsAndAttributes()   // scholasticMaster.TestRecordsAndCompile.cs and scholasticMaster.ReportCard2024ZENRATIA.cs
        {
            // One dated weekly test mark inserted directly. The table stores the date year-first,
            // while the request below sends it day-month-year.
            Insert("INSERT INTO ptcsms.TestMarks (BranchId, StudentId, ClassId, SectionId, TestType, Subject, TestDate, MaxMarks, MarksObtain) VALUES (@0, @1, @2, @3, 'Weekly', 'Maths', '2025-08-04', 10, '9')", branchId, girlId, classId, sectionId);
            var dated = Query(); dated.TestType = "Weekly"; dated.Date = "04-08-2025";
            Assert.Equal("9", (string)JArray.Parse(api.GetTestRecordDatewise(dated).responseObject[0].DTScholasticMarksList).Single()["MarksObtain"]);
            // A date with no test rows yields response code "0".
            dated.Date = "05-08-2025";
            Assert.Equal("0", api.GetTestRecordDatewise(dated).responseCode);

            SaveExamMarks((girlId, "47"));
            Assert.Equal("47", api.AllCompileRecord(Query()).responseObject[0].AllCompileList.Single(r => r.StudentId == girlId.ToString()).MarksObtain);

            var attr = Query();
            // Attribute marks are keyed by student, exam, class, section and `SemiAttributeId`.
            attr.ScholasticMarksList = new List<ScholasticMarksList> { new ScholasticMarksList { StudentId = girlId, BranchId = branchId, ExamId = examId, ClassId = classId, SectionId = sectionId, SemiAttributeId = 3, DescriptiveId = 7, CreatedBy = staffId } };
            Assert.Equal("1", api.SaveAttributeMarksEntry(attr).responseCode);
            attr.ScholasticMarksList[0].DescriptiveId = 8;
            // Saving the same row with `DescriptiveId` 8 replaces the first value of 7, so the
            // read returns a single row holding 8.
            api.SaveAttributeMarksEntry(attr);
            var saved = JArray.Parse(api.GetAttributesMarksEntry(Query()).responseObject[0].dtasstring1);
            Assert.Equal(8, (int)saved.Single()["DescriptiveId"]);
            // The 2024 card returns the saved attribute's `DescriptiveId` as a string in its JSON.
            Assert.Equal("8", (string)JArray.Parse(api.GetReportCard2024ZENRATIA(Query()).responseObject[0].dtasstring).Single()["DescriptiveId"]);
            Assert.Equal("47", api.CompilelistForReportcardTooWise(Query()).responseObject[0].CompileListMarksList.Single(r => r.StudentId == girlId.ToString()).MarksObtain);
        }

        [Fact]
        public void ToolWiseEntriesListOneToolsMarks()   // scholasticMaster.ToolWiseMarksEntry.cs and scholasticMaster.OtherToolWiseAndSubjectTotal.cs
        {
            var bo = Query();
            // Four marks of different class-wide types are built in one list. Each save call below
            // gets a new request holding only its own row, taken by position with `Skip` and
            // `Take`.
            bo.ScholasticMarksList = new List<ScholasticMarksList> { Mark("CoScholastic", girlId, "B"), Mark("Discipline", girlId, "A"), Mark("GradeSubject", girlId, "C"), Mark("OtherDetails", girlId, "12") };
            api.SaveCoScholasticMarksDetails(new scholasticMasterBO { ScholasticMarksList = bo.ScholasticMarksList.Take(1).ToList() });
            api.SaveDisciplineMarksDetails(new scholasticMasterBO { ScholasticMarksList = bo.ScholasticMarksList.Skip(1).Take(1).ToList() });
            api.SaveGradeSubjectDetails(new scholasticMasterBO { ScholasticMarksList = bo.ScholasticMarksList.Skip(2).Take(1).ToList() });
            api.SaveOtherMarksDetails(new scholasticMasterBO { ScholasticMarksList = bo.ScholasticMarksList.Skip(3).ToList() });

            // Tool-wise reads add one tool id to the common scope.
            Func<string, scholasticMasterBO> toolQuery = t => { var q = Query(); q.ExamToolId = tool[t]; return q; };
            Assert.Equal("B", api.GetCoScholasticDetailsForMarksEntryToolWise(toolQuery("CoScholastic")).responseObject[0].ScholasticStudentsMarksList[0].MarksObtain);
            Assert.Equal("A", api.GetDisciplineDetailsForMarksEntryToolWise(toolQuery("Discipline")).responseObject[0].ScholasticStudentsMarksList[0].MarksObtain);
            Assert.Equal("C", api.GetGradeSubjectsForMarksEntryToolWise(toolQuery("GradeSubject")).responseObject[0].ScholasticStudentsMarksList[0].MarksObtain);
            Assert.Equal("12", api.GetOtherDetailsForMarksEntryToolWise(toolQuery("OtherDetails")).responseObject[0].ScholasticStudentsMarksList[0].MarksObtain);
            // Asking the co-scholastic tool-wise read for the discipline tool id finds nothing and
            // returns "Record not found".
            Assert.Equal("Record not found", api.GetCoScholasticDetailsForMarksEntryToolWise(toolQuery("Discipline")).responseMessage);

            var subject = Query(); subject.SubjectId = mathsId;
            // Subject-scoped tool lookup returns only the subject-bound Exam tool.
            Assert.Equal("Exam tool", api.GetExamAndSubjectWiseScholasticTools(subject).responseObject[0].ScholasticAssignedToolsList.Single().ExamToolName);
            Assert.Equal("GradeSubject tool", api.GetGradeSubjectsToolsForDropDown(Query()).responseObject.Single().ExamToolName);
            Assert.Equal("OtherDetails tool", api.GetOtherDetailsToolsForDropDown(Query()).responseObject.Single().ExamToolName);

            SaveExamMarks((girlId, "20"));
            // The subject-total compile list sums a student's exam marks; a single saved 20 totals
            // 20.
            var totals = JArray.Parse(api.GetCompileListforSubjectTotal(Query()).responseObject[0].dtasstring);
            Assert.Equal(20m, (decimal)totals.Single()["Total"]);
        }

        [Fact]
        public void PivotMarksEvaluationLocksAndSectorReportCard()   // scholasticMaster.PivotMarksAndLocking.cs
        {
            // PT1 (code 1) and PT2 (code 2) marks for one student. The pivot read returns both as
            // "Maths_PT1" and "Maths_PT2" columns even though `TermQuery` sets code 1.
            SaveTermMarks(1, "PT1", (girlId, "15"));
            SaveTermMarks(2, "PT2", (girlId, "17"));
            var pivot = JArray.Parse(api.GetScholasticStudentWithPivotMarks(TermQuery()).responseObject[0].DTScholasticMarksList);
            var girl = pivot.Single(r => (int)r["StudentId"] == girlId);
            Assert.Equal("15", (string)girl["Maths_PT1"]); Assert.Equal("17", (string)girl["Maths_PT2"]);

            // A weekly test mark for a subject name with no subject row. The weekly pivot makes
            // that name, "Science", its column.
            Insert("INSERT INTO ptcsms.TestMarks (BranchId, StudentId, ClassId, SectionId, TestType, Subject, TestDate, MaxMarks, MarksObtain) VALUES (@0, @1, @2, @3, 'Weekly', 'Science', '2025-08-04', 10, '6')", branchId, boyId, classId, sectionId);
            var weekly = TermQuery(); weekly.TestType = "Weekly";
            Assert.Equal("6", (string)JArray.Parse(api.GetTestmarksreportWithPivot(weekly).responseObject[0].DTScholasticMarksList).Single()["Science"]);

            // Evaluation locks are saved per class and section with `IsLockecd` as a string, under
            // sub-term "PT".
            var lockBo = TermQuery(); lockBo.Action = "SAVE"; lockBo.SubTermName = "PT"; lockBo.CreatedBy = staffId;
            lockBo.ClassIdSectionIdLockStatus = new List<ScholasticEvaluationLockingList> { new ScholasticEvaluationLockingList { ClassId = classId.ToString(), SectionId = sectionId.ToString(), IsLockecd = "1" } };
            Assert.Equal("1", api.SaveGetScholasticEvaluationLockingRecord(lockBo).responseCode);
            // The same request is saved as "0" through the Common variant after "1" was saved
            // through the plain one. The two reads below expect each variant to keep its own
            // value.
            lockBo.ClassIdSectionIdLockStatus[0].IsLockecd = "0";
            api.SaveGetScholasticEvaluationLockingRecordCommon(lockBo);
            lockBo.Action = "GET";
            Assert.Equal("1", api.SaveGetScholasticEvaluationLockingRecord(lockBo).responseObject[0].ScholasticEvaluationLockingList.Single().IsLockecd);
            Assert.Equal("0", api.SaveGetScholasticEvaluationLockingRecordCommon(lockBo).responseObject[0].ScholasticEvaluationLockingList.Single().IsLockecd);

            var card = api.GetFinalReportCardReportModelSector4(TermQuery(girlId)).responseObject[0];
            // The sector-4 card for the student lists the PT1 then PT2 marks.
            Assert.Equal(new[] { "15", "17" }, card.ScholasticStudentsMarksList.Select(r => r.MarksObtain));
        }

        // ---------------------------------------------------------------- rules and error branches

        [Fact]
        public void SavesWithoutRowsOrTestTypeReachTheErrorBranch()
        {
            // An exam-mark save with an empty list is refused with this message.
            Assert.Equal("No marks to save", SaveExamMarks().responseMessage);
            // Code 0 and a null test type are refused with response code "0" and the message
            // checked below.
            var noType = SaveTermMarks(0, null, (girlId, "5"));
            Assert.Equal("0", noType.responseCode);
            Assert.Equal("Test type is required", noType.responseMessage);
            // "SAVE" with an empty lock list is refused; compare the "GET" read with an empty list
            // in the locking test.
            var noLock = Query("SAVE"); noLock.LockUnLockList = new List<LockUnLockList>();
            Assert.Equal("0", api.SaveGetLockUnLockRecord(noLock).responseCode);
        }

        [Fact]
        public void RankSaveReplacesTheTermsFiguresAndUnknownStudentHasNoDetails()
        {
            // Saves term "2" rank figures twice for one student. The second save, at 60 percent,
            // replaces the first rather than adding a row.
            var rank = Query("SAVE"); rank.Term = "2";
            rank.ScholasticMarksList = new List<ScholasticMarksList> { new ScholasticMarksList { StudentId = girlId, ClassId = classId, SectionId = sectionId, Term = "2", BranchId = branchId, Total = "100", Percentage = "50" } };
            api.SaveStudentMarksforRank(rank);
            rank.ScholasticMarksList[0].Percentage = "60";
            var ranked = JArray.Parse(api.SaveStudentMarksforRank(rank).responseObject[0].dtaScholasticString);
            Assert.Equal(60m, (decimal)ranked.Single()["Percentage"]);

            // A student id with no row yields response code "0".
            Assert.Equal("0", api.GetStudentDetails(new scholasticMasterBO { StudentId = -1 }).responseCode);
        }

        [Fact]
        public void TransferKeepsAToolTheBranchAlreadyHas()
        {
            // "Oral test" is not seeded in any branch. Transferring it twice is expected to leave
            // one entry, since the second call finds the tool the first call added.
            var transfer = Query(); transfer.StudentIdList = new List<StudentIdList> { new StudentIdList { ExamToolName = "Oral test" } };
            api.TransferTooltoCurrentBranch(transfer);
            var again = api.TransferTooltoCurrentBranch(transfer);
            Assert.Single(again.responseObject[0].ScholasticStudentsMarksList);
        }
    }
}
