/*
 * Integration tests for the homework, lesson planner and test-marks APIs, which are reached
 * through their `_getInstance` objects, run against a database that is seeded again for each test.
 * The constructor inserts a new branch with one class, sections A and B, one staff member and one
 * subject. The subject is linked to the class and to the staff member, and two students go into
 * section A; their ids are kept in readonly fields. Each Fact calls API methods in sequence,
 * feeding ids read from earlier responses into later requests. It then asserts on `responseCode`
 * ("1" where a call is accepted, "0" where it is refused), on `RecordCount`, and on the rows or
 * JSON strings in `responseObject[0]`. Small helpers build the repeated requests, so each test
 * states only what varies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.RALVINEX.API;
using BusinessLayer.RALVINEX.BO;
using Homework = BusinessLayer.RALVINEX.API.Homework;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// xUnit creates a new instance for every Fact, so the constructor's inserts run again and each
    /// test works on a branch of its own.
    /// </summary>
    public class RALVINEXTestMarksHomeworkTests : HostContext
    {
        /// <summary>
        /// Ids from the constructor's inserts. `asha` and `ravi` are the roll-1 and roll-2 students
        /// of section A. `otherSectionId` is section B of the same class, which starts with no
        /// students.
        /// </summary>
        private readonly int branchId, classId, sectionId, otherSectionId, staffId, subjectId, asha, ravi;
        /// <summary>
        /// Today's date in the day-first dd-MM-yyyy form that the homework calls take, so rows
        /// saved and rows queried fall on the same day.
        /// </summary>
        private readonly string today = DateTime.Today.ToString("dd-MM-yyyy");

        public RALVINEXTestMarksHomeworkTests()
        {
            // The SchoolId is drawn at random from 100000 to 999999. The test-type test draws its
            // school ids from 1000000 upwards, a range this one never reaches.
            int schoolId = new Random().Next(100000, 999999);
            // Parents are inserted before children, because each later insert takes an id returned
            // by an earlier one as a column value.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName, SchoolId) VALUES ('Marks branch', @0)", schoolId);
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IX')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            otherSectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'B')", classId);
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Neha Rao')", branchId);
            subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Maths')", branchId);
            Insert("INSERT INTO dbo.ClassSubjectMaster (ClassId, SubjectId) VALUES (@0, @1)", classId, subjectId);
            // Gives the staff member this subject in this class, which `SubjectNameByStaffId`
            // later reports once per section.
            Insert("INSERT INTO dbo.StaffClassSubjectAssignment (StaffId, ClassId, SubjectId) VALUES (@0, @1, @2)", staffId, classId, subjectId);
            // Roll numbers 1 and 2; several assertions expect rows in this order.
            asha = Student("Asha", 1, sectionId);
            ravi = Student("Ravi", 2, sectionId);
        }

        /// <summary>
        /// Inserts a student of this branch and class into the given section and returns its id.
        /// The roll number is passed as text, and every student gets the same mobile number and
        /// UsedApp 'True'.
        /// </summary>
        private int Student(string name, int rollNo, int section) =>
            Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo, MobileNo1, UsedApp) VALUES (@0, @1, @2, @3, @4, '9000000000', 'True')",
                   branchId, classId, section, name, rollNo.ToString());

        // ---------- Homework ----------
        [Fact]
        public void HomeworkSentToASectionIsListedInItsHistory()
        {
            // Puts a student in section B before the section list is read; the list returns A then
            // B.
            Student("Kiran", 1, otherSectionId);
            var sections = Homework._getInstance.returnHomeworkSection(new SectionHomework { ClassId = classId, BranchId = branchId });
            Assert.Equal(new[] { "A", "B" }, sections.responseObject[0].objHomeworkList.Select(s => s.SectionName));

            // Homework is sent to section A only, with SentType 'none'. The response lists the
            // recipients: the two section-A students, without the section-B student added above.
            var sent = Homework._getInstance.SaveUploadHomework(new Homework1BO
            {
                BranchId = branchId, ClassId = classId, CreatedBy = staffId, SentType = "none", PageName = "Homework",
                objHomeworkList = new List<HomeworkList> { new HomeworkList { SectionId = sectionId, Title = "Fractions", Message = "Ex 2.1 Q1-5" } }
            });
            Assert.Equal("1", sent.responseCode);
            Assert.Equal(new[] { "Asha", "Ravi" }, sent.responseObject[0].HomeworkMessageStudentList.Select(s => s.StudentName));

            // DateWithSection filters by section and by a from/to range. Using today for both ends
            // keeps the range to the day the homework was just saved.
            var history = Homework._getInstance.ShowHomeworkHistory(new Homework1BO
            {
                ActionResult = "DateWithSection", BranchId = branchId, ClassId = classId, SectionId = sectionId, fromDate = today, toDate = today
            });
            // RecordCount 2 gives one history row per recipient, each carrying the homework title.
            Assert.Equal(2, history.RecordCount);
            Assert.All(history.responseObject[0].HomeworkMessageStudentList, h => Assert.Equal("Fractions", h.Title));
            var otherSection = Homework._getInstance.ShowHomeworkHistory(new Homework1BO
            {
                ActionResult = "DateWithSection", BranchId = branchId, ClassId = classId, SectionId = otherSectionId, fromDate = today, toDate = today
            });
            // The same query for section B finds nothing, even though B now has a student, because
            // nothing was sent to B.
            Assert.Equal(0, otherSection.RecordCount);
        }

        [Fact]
        public void Homework1ListsTheSectionsOfAClass()
        {
            // `Homework1` has its own `GetHomeworkSection1`, which takes a `HomeworkBO` and
            // answers with section ids in insertion order. B appears even though no student
            // belongs to it in this test.
            var result = Homework1._getInstance.GetHomeworkSection1(new HomeworkBO { ClassId = classId });
            Assert.Equal("1", result.responseCode);
            Assert.Equal(new[] { sectionId, otherSectionId }, result.responseObject[0].HomeworkSectionList.Select(s => s.SectionId));
        }

        [Fact]
        public void HomeworkListsTheSectionsOfAClass()
        {
            // This variant returns section names in a single response object; B is listed here too
            // without any students.
            var result = Homework._getInstance.GetHomeworkSection(new HomeworkEntities { ClassId = classId });
            Assert.Equal(new[] { "A", "B" }, result.responseObject.Single().HomeworkSectionList.Select(s => s.SectionName));
        }

        /// <summary>
        /// Builds one `HomeworkStatusList` row per (student, status) pair, each dated today for
        /// this branch, subject and staff member, and sends them under the given ActionResult.
        /// </summary>
        private ResponseHomework1BO HomeworkStatus(string action, params (int student, int status)[] rows) =>
            Homework._getInstance.HomeworkIncomplete(new Homework1BO
            {
                ActionResult = action,
                HomeworkStatusList = rows.Select(r => new HomeworkStatusList
                {
                    BranchId = branchId, SubjectId = subjectId, StudentId = r.student, HomeworkStatus = r.status, Date = today, StaffId = staffId
                }).ToList()
            });

        [Fact]
        public void CheckedHomeworkIsCountedPerStudentAndCanBeCorrected()
        {
            // 'new' records the day's check: roll 1 completed (1), roll 2 not completed (0).
            Assert.Equal("1", HomeworkStatus("new", (asha, 1), (ravi, 0)).responseCode);
            // 'update' changes roll 2 to completed for the same day.
            Assert.Equal("1", HomeworkStatus("update", (ravi, 1)).responseCode);

            // For 'Get', the single (0, 0) row supplies branch, subject, staff and today's date;
            // its student and status are zero.
            var listed = HomeworkStatus("Get", (0, 0));
            // Both rows read back as 1, which shows that the update replaced roll 2's earlier 0.
            // Each row reports section A.
            Assert.Equal(new[] { 1, 1 }, listed.responseObject[0].HomeworkStatusList.Select(h => h.HomeworkStatus));
            Assert.All(listed.responseObject[0].HomeworkStatusList, h => Assert.Equal(sectionId, h.SectionId));

            // A second 'new' for roll 2 on the same day sets it back to 0. The counter below sees
            // one day for roll 2, not two, so this save overwrote the day's status rather than
            // adding another row.
            HomeworkStatus("new", (ravi, 0));
            // Action 'all' over a one-day range counts, per student, the days marked completed and
            // the days marked not completed.
            var counter = Homework._getInstance.HomeworkIncompleteCounter(new Homework2BO { Action = "all", BranchId = branchId, FromDate = today, ToDate = today });
            var rows = counter.responseObject[0].StudentSubjectListHomework;
            // Roll 1 has one completed day and no missed day. Roll 2 went 0, then 1, then 0,
            // ending at 0, so it counts as (0, 1).
            Assert.Equal((1, 0), rows.Where(r => r.StudentId == asha).Select(r => (r.CompletedDays, r.NotCompletedDays)).Single());
            Assert.Equal((0, 1), rows.Where(r => r.StudentId == ravi).Select(r => (r.CompletedDays, r.NotCompletedDays)).Single());
            Assert.Equal("True", counter.responseObject[0].DashboardAccess);

            // 'update' for a student with no status saved today is refused with "0". The roll-3
            // student is inserted inline for this check.
            Assert.Equal("0", HomeworkStatus("update", (Student("New", 3, sectionId), 1)).responseCode);
        }

        [Fact]
        public void StaffSubjectsAndTheirStudentsAreListed()
        {
            // The staff member's single subject comes back once per section of its class, A then
            // B.
            var subjects = Homework._getInstance.SubjectNameByStaffId(new Homework2BO { BranchId = branchId, StaffId = staffId });
            Assert.Equal(new[] { "A", "B" }, subjects.responseObject[0].StudentSubjectListHomework.Select(s => s.SectionName));

            // Roll 2 is given an optional Music subject. After this, the section-A list for this
            // staff member holds only roll 1.
            int optional = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Music')", branchId);
            Insert("INSERT INTO dbo.StudentSubjectAssignment (StudentId, SubjectId, IsOptional) VALUES (@0, @1, 1)", ravi, optional);
            // The request names branch, class, section and staff but no subject.
            var students = Homework._getInstance.StudentSubjectListForHomeworkIncomplete(new Homework2BO
            {
                BranchId = branchId, ClassId = classId, SectionId = sectionId, StaffId = staffId
            });
            Assert.Equal(new[] { "Asha" }, students.responseObject[0].StudentSubjectListHomework.Select(s => s.StudentName));
        }

        // ---------- Lesson planner ----------
        private ResponseLessonPlannerBO SavePlan(string from, string to, params string[] days) =>
            LessonPlanner._getInstance.SaveLessonPlanner(new LessonPlannerBO
            {
                BranchId = branchId, ClassId = classId, SectionId = sectionId, TeacherId = staffId, SubjectId = subjectId, Subject = "Maths",
                LessionName = "Fractions", CreateBy = staffId, FromDate = from, ToDate = to,
                LessonPlannerDateList1 = days.Select(d => new LessonPlannerDateList1 { LessonDate = d, ChapterName = "Ch " + d, Status = "Planned" }).ToList()
            });

        [Fact]
        public void PlannedLessonsAreAnsweredAndReported()
        {
            // The plan spans three days but lists two lesson dates, and the save returns "1".
            // `SavePlan` gives each day the chapter 'Ch ' plus its date and the status Planned.
            Assert.Equal("1", SavePlan("01-04-2026", "03-04-2026", "01-04-2026", "02-04-2026").responseCode);

            // Listing by branch over a month-wide range finds the single plan, joined to the
            // teacher's staff name.
            var plans = LessonPlanner._getInstance.GetLessonPlanner(new LessonPlannerBO { BranchId = branchId, FromDate = "01-04-2026", ToDate = "30-04-2026" });
            var plan = plans.responseObject[0].LessonPlannerList.Single();
            Assert.Equal(("Fractions", "Neha Rao"), (plan.LessionName, plan.StaffName));

            // Lesson days are fetched by the plan's Id. They come back in date order, each with
            // its own Id for the response below.
            var days = LessonPlanner._getInstance.GetLessonPlannerDateList(new LessonPlannerBO { Id = plan.Id }).responseObject[0].LessonPlannerDateList1;
            Assert.Equal(new[] { "01-04-2026", "02-04-2026" }, days.Select(d => d.LessonDate));

            // Only the first day is answered, addressed by its day Id; the branch, teacher and
            // range travel with it.
            var answered = LessonPlanner._getInstance.SaveLessionPlannerTeacherResponse(new LessonPlannerBO
            {
                BranchId = branchId, TeacherId = staffId, FromDate = "01-04-2026", ToDate = "30-04-2026",
                LessonPlannerDateList1 = new List<LessonPlannerDateList1> { new LessonPlannerDateList1 { Id = days[0].Id, TeacherResponse = "Done", TeacherRemarks = "ok" } }
            });
            Assert.Equal("1", answered.responseCode);

            var report = LessonPlanner._getInstance.GetStaffLessonReport(new LessonPlannerBO { BranchId = branchId, StaffId = staffId, FromDate = "01-04-2026", ToDate = "30-04-2026" });
            var row = report.responseObject[0].LessonPlannerDateList1.Single();
            // Two planned days with one answered Done give done 1 and NotDone 1. Percentage is 1 /
            // 2 × 100, written with two decimals as "50.00".
            Assert.Equal((1, 1, "50.00"), (row.done, row.NotDone, row.Percentage));

            // Querying by a single date returns just that day's row, carrying the teacher's
            // response.
            var byDate = LessonPlanner._getInstance.GetLessonPlannerDateListByDate(new LessonPlannerBO { BranchId = branchId, FromDate = "01-04-2026" });
            Assert.Equal("Done", byDate.responseObject[0].LessonPlannerDateList1.Single().TeacherResponse);
        }

        [Fact]
        public void APlanCannotOverlapAnotherAndIsChangedThroughItsId()
        {
            // The existing plan covers five days and holds a single lesson date.
            SavePlan("01-05-2026", "05-05-2026", "01-05-2026");
            // The new range starts before the existing plan ends. The overlap check answers "0",
            // and saving the same range through `SavePlan` is refused as well.
            var clash = LessonPlanner._getInstance.IsAlreadyExistLessonPlanner(new LessonPlannerBO
            {
                BranchId = branchId, ClassId = classId, SectionId = sectionId, SubjectId = subjectId, FromDate = "04-05-2026", ToDate = "10-05-2026"
            });
            Assert.Equal("0", clash.responseCode);
            Assert.Equal("0", SavePlan("04-05-2026", "10-05-2026", "04-05-2026").responseCode);

            // `GetLessonPlanner` with only a branch still finds a single plan, which confirms that
            // the refused save stored nothing.
            int planId = LessonPlanner._getInstance.GetLessonPlanner(new LessonPlannerBO { BranchId = branchId }).responseObject[0].LessonPlannerList.Single().Id;
            var day = LessonPlanner._getInstance.GetLessonPlannerDateList(new LessonPlannerBO { Id = planId }).responseObject[0].LessonPlannerDateList1.Single();
            // `SaveLessonPlanner2` edits the plan named by LessonMasterId. A day sent with an Id
            // is rewritten, and a day sent without one is added.
            var changed = LessonPlanner._getInstance.SaveLessonPlanner2(new LessonPlannerBO
            {
                BranchId = branchId, ClassId = classId, SectionId = sectionId, TeacherId = staffId, SubjectId = subjectId, LessonMasterId = planId,
                LessionName = "Decimals", FromDate = "01-05-2026", ToDate = "05-05-2026",
                LessonPlannerDateList1 = new List<LessonPlannerDateList1>
                {
                    new LessonPlannerDateList1 { Id = day.Id, LessonDate = "01-05-2026", ChapterName = "Decimals 1" },
                    new LessonPlannerDateList1 { LessonDate = "02-05-2026", ChapterName = "Decimals 2" }
                }
            });
            Assert.Equal("1", changed.responseCode);
            var days = LessonPlanner._getInstance.GetLessonPlannerDateList(new LessonPlannerBO { Id = planId }).responseObject[0].LessonPlannerDateList1;
            // Both chapters read back in date order, the original day renamed.
            Assert.Equal(new[] { "Decimals 1", "Decimals 2" }, days.Select(d => d.ChapterName));
            // An id 1000 past the plan matches no plan in this branch and is refused, even with an
            // empty day list.
            Assert.Equal("0", LessonPlanner._getInstance.SaveLessonPlanner2(new LessonPlannerBO
            {
                BranchId = branchId, ClassId = classId, SectionId = sectionId, TeacherId = staffId, LessonMasterId = planId + 1000,
                FromDate = "01-06-2026", LessonPlannerDateList1 = new List<LessonPlannerDateList1>()
            }).responseCode);
        }

        // ---------- Test marks ----------
        private ResponseTestMarksBO SaveMarks(string title, params (int student, string marks)[] rows) =>
            TestMarks._getInstance.SaveTestMarks(new TestMarksBO
            {
                BranchId = branchId, CreatedBy = staffId, IsDisplayOnApp = 0, SentType = "none", studentList = new List<TestMarksStudentList>(),
                marksDetails = rows.Select(r => new MarksDetails
                {
                    StudentId = r.student, TestType = "Unit Test", Subject = "Maths", Title = title, TestDate = "10-03-2026", MaxMarks = 20, MarksObtains = r.marks
                }).ToList()
            });

        /// <summary>
        /// Finds the rows of one test by class and section names, test type, subject, title and
        /// date. A null responseObject becomes an empty list, so callers can assert emptiness.
        /// </summary>
        private List<TestMarksSMSList> Search(string title) =>
            TestMarks._getInstance.GetTestMarksSearching(new TestMarksSMSBO
            {
                BranchId = branchId.ToString(), ClassName = "IX", SectionName = "A", TestType = "Unit Test", Subject = "Maths", Title = title, TestDate = "10-03-2026"
            }).responseObject?[0].testMarksSmsList ?? new List<TestMarksSMSList>();

        [Fact]
        public void SavedTestMarksAreGroupedSearchedChangedAndDeleted()
        {
            // Lists the subjects linked to the class and the section's students in roll order.
            var students = TestMarks._getInstance.GetStudentWithSubject(new TestMarksBO { BranchId = branchId, ClassId = classId, SectionId = sectionId });
            Assert.Equal(new[] { "Maths" }, students.responseObject[0].subjectList.Select(s => s.SubjectName));
            Assert.Equal(new[] { asha, ravi }, students.responseObject[0].studentList.Select(s => s.StudentId));

            // Two students, maximum 20: roll 1 scores 15 and roll 2 scores 7.
            Assert.Equal("1", SaveMarks("Ch 1", (asha, "15"), (ravi, "7")).responseCode);
            // 'pageload' groups this staff member's saved marks by test. The one test forms one
            // group, with 2 of its 2 students marked.
            var group = TestMarks._getInstance.GetTestInGroup(new TestMarksSMSBO { Action = "pageload", BranchId = branchId.ToString(), CreatedBy = staffId })
                .responseObject[0].testMarksSmsList.Single();
            Assert.Equal(("2", "2", "10-03-2026"), (group.MarkStudents, group.TotalStudent, group.TestDate));

            var rows = Search("Ch 1");
            // Rows come back in roll order, so rows[0] is roll 1 and rows[1] is roll 2; the steps
            // below rely on that order.
            Assert.Equal(new[] { 15, 7 }, rows.Select(r => r.MarksObtain));

            // `UpdateTestMarksByAPP` changes a single row by Id, here roll 2 from 7 to 9.
            var updated = TestMarks._getInstance.UpdateTestMarksByAPP(new TestMarksBO
            {
                CreatedBy = staffId, marksDetails = new List<MarksDetails> { new MarksDetails { Id = rows[1].Id, MarksObtain = "9" } }
            });
            Assert.Equal("1", updated.responseCode);
            Assert.Equal(9, Search("Ch 1")[1].MarksObtain);

            // Renaming through one row's Id renames the whole test: afterwards no row is found
            // under the old title, roll 2's row included.
            Assert.Equal("1", TestMarks._getInstance.UpdateTestDateAndTitle(new TestMarksSMSBO { Id = rows[0].Id, Title = "Chapter 1", TestDate = "10-03-2026" }).responseCode);
            Assert.Empty(Search("Ch 1"));

            // Deleting one student's row by Id returns what is left of that test, now only roll 2.
            var left = TestMarks._getInstance.DeleteStudentMarks(new TestMarksSMSBO
            {
                Id = rows[0].Id, BranchId = branchId.ToString(), ClassName = "IX", SectionName = "A", TestType = "Unit Test", Subject = "Maths",
                Title = "Chapter 1", TestDate = "10-03-2026"
            });
            Assert.Equal(new[] { "Ravi" }, left.responseObject[0].testMarksSmsList.Select(r => r.StudentName));

            // `DeleteTestMarks` matches the test by its descriptive fields rather than an Id, and
            // removes every remaining row of it.
            var deleted = TestMarks._getInstance.DeleteTestMarks(new TestMarksSMSBO
            {
                BranchId = branchId.ToString(), ClassName = "IX", SectionName = "A", TestType = "Unit Test", Subject = "Maths", Title = "Chapter 1", TestDate = "10-03-2026"
            });
            Assert.Equal("1", deleted.responseCode);
            Assert.Empty(Search("Chapter 1"));
        }

        [Fact]
        public void MarksAboveTheMaximumOrWithoutAStudentAreRefusedAndASecondSaveReplaces()
        {
            // 25 exceeds MaxMarks 20, so the save is refused.
            Assert.Equal("0", SaveMarks("Ch 2", (asha, "25")).responseCode);
            // A student id of 0 is refused.
            Assert.Equal("0", SaveMarks("Ch 2", (0, "5")).responseCode);
            // Two accepted saves for the same student and test leave one row holding the later 14,
            // not two rows.
            SaveMarks("Ch 2", (asha, "12"));
            SaveMarks("Ch 2", (asha, "14"));
            Assert.Equal(new[] { 14 }, Search("Ch 2").Select(r => r.MarksObtain));

            // The show-on-app switch is keyed by class name, section, subject, test type, date and
            // max marks, with no title or branch. The saved row then reports IsDisplayOnApp "1".
            var shown = TestMarks._getInstance.UpdateIsDisplayOnAppTestMarks(new TestMarksBO
            {
                MaxMarks = 20, IsDisplayOnApp = 1, Subject = "Maths", TestType = "Unit Test", ClassName = "IX", Section = "A", TestDate = "10-03-2026"
            });
            Assert.Equal("1", shown.responseCode);
            Assert.Equal("1", Search("Ch 2").Single().IsDisplayOnApp);
        }

        [Fact]
        public void MonthlyMarksReportsAverageTheMonthsTests()
        {
            // Month 3 ends up with two tests for roll 1, each out of 20: 10 here and 16 from the
            // app save below. Roll 2 scores 5.
            SaveMarks("Ch 3", (asha, "10"), (ravi, "5"));
            // The app save adds a second test in the same month, under another title and date.
            TestMarks._getInstance.SaveTestMarksByAppNew(new TestMarksBO
            {
                BranchId = branchId, CreatedBy = staffId,
                marksDetails = new List<MarksDetails> { new MarksDetails { StudentId = asha, TestType = "Unit Test", Subject = "Maths", Title = "Ch 4", TestDate = "20-03-2026", MaxMarks = 20, MarksObtain = "16" } }
            });
            var record = TestMarks._getInstance.GetStudentsTestRecord(new TestMarksSMSBO
            {
                BranchId = branchId.ToString(), ClassId = classId.ToString(), SectionId = sectionId.ToString(), MonthId = "3",
                StudentIdList2 = new List<StudentIdList2> { new StudentIdList2 { studentId = asha } }
            });
            // RecordCount 2 matches roll 1's two tests in month 3.
            Assert.Equal(2, record.RecordCount);
            var avg = record.responseObject[0].TestMarksRecordList2.Single();
            // (10 + 16) / 2 = 13, returned as "13.00" with TestCount "2".
            Assert.Equal(("2", "13.00"), (avg.TestCount, avg.AvgMarks));

            // With an empty student list the score sheet covers the branch for the month. Only
            // roll 2, with 5 of 20, appears in weakMarksList.
            var weak = TestMarks._getInstance.GetScoreSheetRecord(new TestMarksSMSBO
            {
                BranchId = branchId.ToString(), MonthId = "3", StudentIdList2 = new List<StudentIdList2>()
            });
            Assert.Equal(new[] { "Ravi" }, weak.responseObject[0].weakMarksList.Select(w => w.StudentName));
        }

        [Fact]
        public void AppraisalRemarksTargetsAndSelfAssessmentMakeTheMonthlySheet()
        {
            // Action 'save' returns the saved rows as a JSON array string in dtasstring, which is
            // read here with JArray.
            var saved = TestMarks._getInstance.SaveRentatiaAppraisalRemarks(new TestMarksSMSBO
            {
                Action = "save", BranchId = branchId.ToString(), Studentid = asha, MonthId = "3", Appraisal = "Good", createdby = staffId
            });
            Assert.Equal("1", saved.responseCode);
            Assert.Equal("Good", (string)JArray.Parse(saved.responseObject[0].dtasstring)[0]["Appraisal"]);
            // A student id 1000 past roll 1 matches no student and is refused.
            Assert.Equal("0", TestMarks._getInstance.SaveRentatiaAppraisalRemarks(new TestMarksSMSBO
            {
                Action = "save", BranchId = branchId.ToString(), Studentid = asha + 1000, MonthId = "3"
            }).responseCode);

            // The target save returns its AppraisalID in the JSON; it is kept for the deletes at
            // the end.
            var target = TestMarks._getInstance.SaveRentatiaAppraisalTarget(new TestMarksSMSBO
            {
                Action = "save", Studentid = asha, MonthId = "3", SubjectId = subjectId, Topic = "Fractions", Marks = "18"
            });
            int appraisalId = (int)JArray.Parse(target.responseObject[0].dtasstring)[0]["AppraisalID"];
            TestMarks._getInstance.SelfAssessmentAndBehaviourProc(new TestMarksSMSBO { Action = "save", Studentid = asha, MonthId = "3", SelfSatisfaction = 4 });
            // Picks the latest March not after today: the current year from March onward,
            // otherwise the previous year. The date is built as year-03-02, so the attendance row
            // falls in month 3 either way; run in January, for example, it uses last year's March.
            string march = (DateTime.Today.Month >= 3 ? DateTime.Today.Year : DateTime.Today.Year - 1) + "-03-02";
            // Writes a present day in month 3 straight into ralvinex.StudentAttendance.
            Insert("INSERT INTO ralvinex.StudentAttendance (AttendanceType, BranchId, StudentId, ClassId, SectionId, AttendanceDate, Persent) VALUES ('Class', @0, @1, @2, @3, @4, 1)",
                   branchId, asha, classId, sectionId, march);

            var sheet = TestMarks._getInstance.GetMonthlyAppraisalSheet(new TestMarksSMSBO
            {
                BranchId = branchId.ToString(), ClassId = classId.ToString(), SectionId = sectionId.ToString(), MonthId = "3",
                StudentIdList2 = new List<StudentIdList2> { new StudentIdList2 { studentId = asha } }
            });
            // The sheet brings together the remarks, the targets (dtasstring2) and the
            // self-assessment (dtasstring3) saved above.
            Assert.Equal("Good", sheet.responseObject[0].RemarksAppraisal.Single().Appraisal);
            Assert.Equal("Fractions", (string)JArray.Parse(sheet.responseObject[0].dtasstring2)[0]["Topic"]);
            Assert.Equal(4, (int)JArray.Parse(sheet.responseObject[0].dtasstring3)[0]["SelfSatisfaction"]);

            // The first delete removes the target and answers "1"; the second finds nothing left
            // and answers "0".
            Assert.Equal("1", TestMarks._getInstance.deleteRentatiaAppraisalTarget(new TestMarksSMSBO { Action = "delete", AppraisalID = appraisalId }).responseCode);
            Assert.Equal("0", TestMarks._getInstance.deleteRentatiaAppraisalTarget(new TestMarksSMSBO { Action = "delete", AppraisalID = appraisalId }).responseCode);
        }

        [Fact]
        public void SubjectAttendanceIsSavedOncePerMonthAndCannotExceedTheDays()
        {
            // Builds a one-row March entry for roll 1 with 20 total days and the given theory
            // count.
            TestMarksBO Entry(string theory) => new TestMarksBO
            {
                BranchId = branchId, ClassId = classId, SectionId = sectionId, CreatedBy = staffId,
                AttendanceDetails = new List<AttendanceDetails>
                {
                    new AttendanceDetails { StudentId = asha, MonthName = "March", Subject = "Maths", SubjectId = subjectId, SentDate = "31-03-2026", TotalDays = "20", AttendanceTheory = theory, AttendancePractical = "0" }
                }
            };
            // The second save for the same student, subject and month replaces the first, leaving
            // one row with 18.
            TestMarks._getInstance.GetSaveAttendanceMarks(Entry("15"));
            var saved = TestMarks._getInstance.GetSaveAttendanceMarks(Entry("18"));
            Assert.Equal("18", saved.responseObject[0].AttendanceEntryList.Single().AttendanceTheory);
            // 25 theory days exceed the 20 total days and are refused.
            Assert.Equal("0", TestMarks._getInstance.GetSaveAttendanceMarks(Entry("25")).responseCode);

            var entry = TestMarks._getInstance.GetStudentWithAttendanceEntry(new TestMarksBO { BranchId = branchId, ClassId = classId, SectionId = sectionId });
            // The attendance-entry listing shows the stored 18 against roll 1.
            Assert.Equal("18", entry.responseObject[0].studentList.Single(s => s.StudentId == asha).AttendanceTheory);
        }

        [Fact]
        public void LateFineChargesEachLateDayOfTheMonth()
        {
            // A fine of 10 is accepted. -1 is refused and leaves 10 in place, as the total below
            // shows.
            Assert.Equal("1", TestMarks._getInstance.UpdateLateFine(new TestMarksSMSBO { BranchId = branchId.ToString(), Fine = 10 }).responseCode);
            Assert.Equal("0", TestMarks._getInstance.UpdateLateFine(new TestMarksSMSBO { BranchId = branchId.ToString(), Fine = -1 }).responseCode);
            // A yyyy-MM- prefix; appending 01 and 02 gives the first two days of the current
            // month, and the sheet below is queried for that same month.
            string month = DateTime.Today.ToString("yyyy-MM-");
            // Both days are present and marked late, with LateCommer set to 1.
            Insert("INSERT INTO ralvinex.StudentAttendance (AttendanceType, BranchId, StudentId, ClassId, SectionId, AttendanceDate, Persent, LateCommer) VALUES ('Class', @0, @1, @2, @3, @4, 1, 1)",
                   branchId, asha, classId, sectionId, month + "01");
            Insert("INSERT INTO ralvinex.StudentAttendance (AttendanceType, BranchId, StudentId, ClassId, SectionId, AttendanceDate, Persent, LateCommer) VALUES ('Class', @0, @1, @2, @3, @4, 1, 1)",
                   branchId, asha, classId, sectionId, month + "02");

            var sheet = TestMarks._getInstance.GetMonthlyAttendanceSheet(new TestMarksSMSBO
            {
                BranchId = branchId.ToString(), ClassId = classId.ToString(), SectionId = sectionId.ToString(), MonthId = DateTime.Today.Month.ToString(),
                StudentIdList2 = new List<StudentIdList2> { new StudentIdList2 { studentId = asha } }
            });
            // Both days show P in the Morning column, so a late day still counts as present.
            Assert.Equal(new[] { "P", "P" }, sheet.responseObject[0].MonthlyAttendanceList.Select(d => d.Morning));
            // Two late days at a fine of 10 each give 20.
            Assert.Equal(20, (int)JArray.Parse(sheet.responseObject[0].dtasstring)[0]["LateFine"]);
        }

        [Fact]
        public void ResultAnalysisSummarisesEachExam()
        {
            // One result row per student for exam 'Term 1', with GrandTotal and Percentage set to
            // the same figure.
            SubResultAnalysis Row(int student, string percentage) => new SubResultAnalysis
            {
                StudentId = student, SubjectId = subjectId, Exam = "Term 1", GrandTotal = percentage, Percentage = percentage,
                BranchId = branchId, ClassId = classId, SectionId = sectionId
            };
            // Percentages of 80 and 20 for the two students.
            Assert.Equal("1", TestMarks._getInstance.SaveSubjectWiseResultAnalysis(new TestMarksBO { SubResultAnalysis = new List<SubResultAnalysis> { Row(asha, "80"), Row(ravi, "20") } }).responseCode);
            var analysis = TestMarks._getInstance.GetSubjectWiseResultAnalysis(new TestMarksSMSBO
            {
                BranchId = branchId.ToString(), ClassId = classId.ToString(), SectionId = sectionId.ToString(), SubjectId = subjectId
            });
            var exam = JArray.Parse(analysis.responseObject[0].dtasstring2).Single();
            // The average is (80 + 20) / 2 = 50, and Passed counts 1 of the 2 students.
            Assert.Equal((50m, 1), ((decimal)exam["AveragePercentage"], (int)exam["Passed"]));
        }

        [Fact]
        public void TestTypesAreAssignedToASchoolAndDeactivated()
        {
            // The type name carries the branch id, so `TotalTestType` can be matched on it below.
            string name = "Quiz " + branchId;
            int typeId = Insert("INSERT INTO fee.TestTypeMaster (TestTypeName) VALUES (@0)", name);
            // A school id drawn from 1000000 to 9999999, to which the new test type is assigned.
            int schoolId = new Random().Next(1000000, 9999999);
            var save = new TestMarksSMSBO { Action = "save", CreatedBy = staffId, AssignTestType = new List<AssignTestType> { new AssignTestType { SchoolId = schoolId, TestTypeId = typeId } } };
            Assert.Equal("1", TestMarks._getInstance.AssignTestType(save).responseCode);
            // Saving the same assignment again is refused with "0".
            Assert.Equal("0", TestMarks._getInstance.AssignTestType(save).responseCode);

            var get = new TestMarksSMSBO { Action = "get", SchoolId = schoolId, AssignTestType = new List<AssignTestType>() };
            // 'get' lists the school's test types, each with an IsAssigned flag and the AssignId
            // used for deactivation.
            var assigned = JArray.Parse(TestMarks._getInstance.AssignTestType(get).responseObject[0].dtasstring).Single(t => (int)t["TestTypeId"] == typeId);
            Assert.Equal(1, (int)assigned["IsAssigned"]);
            // `TotalTestType` counts schools per type; the new type has exactly one.
            Assert.Contains(JArray.Parse(TestMarks._getInstance.TotalTestType(new TestMarksSMSBO { Action = "get" }).responseObject[0].dtasstring),
                            t => (string)t["TestTypeName"] == name && (int)t["Schools"] == 1);

            // AssignIds is passed as text. After deactivation the same 'get' reports IsAssigned 0.
            var off = new TestMarksSMSBO { Action = "deactivate", SchoolId = schoolId, AssignIds = assigned["AssignId"].ToString(), AssignTestType = new List<AssignTestType>() };
            Assert.Equal("1", TestMarks._getInstance.AssignTestType(off).responseCode);
            Assert.Equal(0, (int)JArray.Parse(TestMarks._getInstance.AssignTestType(get).responseObject[0].dtasstring).Single(t => (int)t["TestTypeId"] == typeId)["IsAssigned"]);
        }
    }
}
