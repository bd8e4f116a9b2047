/*
 * Integration tests that drive report-card exam setup, indiscipline templates and messages, red
 * and yellow warning cards and weekly reports through singleton business objects against a
 * database. The constructor seeds one branch, class, section, subject and two students, and every
 * test reads and writes rows keyed to those ids. The private helpers build request objects and
 * pull ids back out of list responses, so a test can create an exam or tool and then assign it by
 * id. Results are checked through responseCode, "1" on success and "0" on a refusal or an empty
 * list, and through responseMessage text. Within a test the calls follow a set order: tools are
 * added and listed before they are assigned, and assigned before marks or semi tools are set on
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.RALVINEX.API;
using BusinessLayer.RALVINEX.BO;
using Xunit;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// Insert and Scalar come from HostContext. xUnit builds a new instance for each Fact, so the
    /// constructor's seed rows are created again before every test.
    /// </summary>
    public class RALVINEXReportCardTestTypeTests : HostContext
    {
        /// <summary>
        /// Set once in the constructor from the values returned by Insert. They serve as foreign
        /// keys in every later insert and request.
        /// </summary>
        private readonly int branchId, classId, sectionId, studentId, otherStudentId, subjectId;
        /// <summary>
        /// Exam, tool and assignment requests all carry this session, and the listings are queried
        /// with it, so each request in a test must use the same value.
        /// </summary>
        private const string Session = "2024-25";
        /// <summary>
        /// Each use of Rc returns the shared instance of ReportCardTestType. No test keeps its own
        /// copy.
        /// </summary>
        private static ReportCardTestType Rc => ReportCardTestType._getInstance;

        /// <summary>
        /// The inserts run in dependency order: the branch first, then the class and subject that
        /// take its id, then the section under the class, then the students that need all three.
        /// </summary>
        public RALVINEXReportCardTestTypeTests()
        {
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Report card branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'VIII')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Science')", branchId);
            // Only the first student has a father name and mobile number. The indiscipline test
            // expects the father name back, and this is the student who gets cards, reports and
            // answers.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, FatherName, RollNo, MobileNo1) VALUES (@0, @1, @2, 'Asha Rao', 'Ravi Rao', '1', '9000000001')", branchId, classId, sectionId);
            // The second student is left without answers or a warning card. This is why the counts
            // show one not marked and the status list shows an empty status.
            otherStudentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo) VALUES (@0, @1, @2, 'Dev Menon', '2')", branchId, classId, sectionId);
        }


        /// <summary>
        /// Creates an exam for the seeded class and returns its id. It looks the exam up again by
        /// name because the create response carries only a code.
        /// </summary>
        private int CreateExam(string name)
        {
            // ExamCode is the upper-cased name, for example "Annual" becomes "ANNUAL". The update
            // test uses that code to find the exam again.
            var created = Rc.CreateExamination(new ReportCardTestTypeBO
            {
                Action = "INSERT", ExamName = name, ExamCode = name.ToUpper(), ExamCategory = "Term", ExamMonth = "Sep",
                Session = Session, ExamStatus = "Active", BranchId = branchId, CreatedBy = 1,
                ClassIdList = new List<ClassIdList> { new ClassIdList { ClassId = classId } }
            });
            // The assert inside the helper makes a failed create stop the calling test here,
            // before any lookup runs.
            Assert.Equal("1", created.responseCode);
            // Single throws unless exactly one exam in the branch has this name, so each test must
            // pass a name it has not used yet.
            return Rc.GetExamination(new ReportCardTestTypeBO { Action = "GET", BranchId = branchId, ExamName = name })
                .responseObject[0].ReportCardTestTypeList.Single().ExamId;
        }

        /// <summary>
        /// Builds the standard filter of branch, session, class and subject. The exam id defaults
        /// to 0 for branch-wide tool listings, and callers pass an exam id for assignment queries.
        /// </summary>
        private ReportCardTestTypeBO Tools(string action, int examId = 0) =>
            new ReportCardTestTypeBO { Action = action, BranchId = branchId, Session = Session, ExamId = examId, ClassId = classId, SubjectId = subjectId };

        /// <summary>
        /// Builds a one-row assignment list for the seeded subject. A semi tool id of 0 marks a
        /// plain tool assignment, and the semi-tool test passes a real id.
        /// </summary>
        private List<ExamSubjectToolList> Row(int examId, int toolId, int semiToolId = 0) => new List<ExamSubjectToolList>
        {
            new ExamSubjectToolList { BranchId = branchId, Session = Session, ClassId = classId, ExamId = examId, SubjectId = subjectId, ExamToolId = toolId, ExamSemiToolId = semiToolId }
        };

        /// <summary>
        /// Finds a listed tool by its name. Single throws if the name is missing or appears twice
        /// in the listing.
        /// </summary>
        private int ToolId(ResponseReportCardTestTypeBO listed, string name) =>
            listed.responseObject[0].ReportCardTestTypeList.Single(t => t.ExamToolName == name).ExamToolId;

        // ------------------------------------------------------------------ one test a job

        [Fact]
        public void ReportCardTestTypesExamsAndToolsAreSavedListedChangedAndRemoved()
        {
            // Test types of a term, their maximum marks, and their removal.
            var saved = Rc.SaveReportCardTestType(new ReportCardTestTypeBO
            {
                BranchId = branchId, TermName = "Term 1", CreatedBy = 1,
                ClassIdList = new List<ClassIdList> { new ClassIdList { ClassId = classId } },
                TestTypeList = new List<TestTypeList> { new TestTypeList { CommonMasterValueCode = 1, TestType = "PT" }, new TestTypeList { CommonMasterValueCode = 2, TestType = "Notebook" } }
            });
            // Saving two test types for one class under "Term 1" returns code "1".
            Assert.Equal("1", saved.responseCode);
            // Types are listed by branch and class only, without the term.
            var types = Rc.GetReportCardTestType(new ReportCardTestTypeBO { BranchId = branchId, ClassId = classId }).responseObject[0].ReportCardTestTypeList;
            // The listing returns the types in the order they were saved.
            Assert.Equal(new[] { "PT", "Notebook" }, types.Select(t => t.TestType));
            // ClassName is filled in from the class row, so each type shows the seeded class
            // "VIII".
            Assert.All(types, t => Assert.Equal("VIII", t.ClassName));

            // The listed PT row is changed and sent back as it is, so its Id tells the assign call
            // which row gets the maximum marks.
            var pt = types.First();
            pt.AssignedMaximumMarks = "20";
            Assert.Equal("1", Rc.AssignReportCardTestTypeMaxMarks(new ReportCardTestTypeBO { BranchId = branchId, ReportCardTestTypeList = new List<ReportCardTestTypeList> { pt } }).responseCode);
            // Reading back by class and term shows the 20 marks stored against that same Id.
            var withMarks = Rc.GetReportCardTestTypeWithMaxMarks(new ReportCardTestTypeBO { BranchId = branchId, ClassId = classId, TermName = "Term 1" }).responseObject[0].ReportCardTestTypeList;
            Assert.Equal("20", withMarks.Single(t => t.Id == pt.Id).AssignedMaximumMarks);

            Assert.Equal("1", Rc.DeleteReportCardTestType(new ReportCardTestTypeBO { Id = pt.Id }).responseCode);
            // After the delete only Notebook is left in the common listing for the term.
            Assert.Equal(new[] { "Notebook" }, Rc.GetReportCardTestTypeCommon(new ReportCardTestTypeBO { BranchId = branchId, ClassId = classId, TermName = "Term 1" })
                .responseObject[0].ReportCardTestTypeList.Select(t => t.TestType));

            // An exam, a scholastic tool assigned to a subject, its marks, and its unassignment.
            int examId = CreateExam("Half yearly");
            // The class-wise listing finds the exam through the class linked by CreateExam.
            Assert.Equal("Half yearly", Rc.GetExaminationClasswise(new ReportCardTestTypeBO { Action = "GET", BranchId = branchId, ClassId = classId, Session = Session })
                .responseObject[0].ReportCardTestTypeList.Single().ExamName);
            // A scholastic exam tool is added at branch and session level. It is not tied to an
            // exam or subject yet.
            Assert.Equal("1", Rc.AddExamTool(new ReportCardTestTypeBO { Action = "INSERT", BranchId = branchId, Session = Session, ExamToolName = "Written" }).responseCode);
            int toolId = ToolId(Rc.GetExaminationTool(Tools("GET")), "Written");
            // The tool is linked to the exam and the subject through a one-row assignment list.
            Assert.Equal("1", Rc.AssignToolsSubjectWise(new ReportCardTestTypeBO { Action = "ASSIGN", CreatedBy = 1, ExamSubjectToolList = Row(examId, toolId) }).responseCode);

            var assigned = Rc.GetAssignedTools(Tools("GET", examId)).responseObject[0].ReportCardTestTypeList.Single();
            // ToolsList carries the tool name for each subject row, here the one tool "Written".
            Assert.Equal(("Science", "Written"), (assigned.SubjectName, assigned.ToolsList));
            // The marks listing returns AssignedExamToolId, which the update must send back as
            // AssignExamToolId.
            var marks = Rc.GetAssignedToolsWithMaxMarks(Tools("GET", examId)).responseObject[0].ReportCardTestTypeList.Single();
            Assert.Equal("1", Rc.UpdateAssignedMaxMarks(new ReportCardTestTypeBO
            {
                BranchId = branchId, MaxMarksList = new List<MaxMarksList> { new MaxMarksList { AssignExamToolId = marks.AssignedExamToolId, AssignedMaximumMarks = "80", ConvertNoInto = "40" } }
            }).responseCode);
            // Re-read after the update: maximum marks 80 and "convert into" 40 are stored on the
            // same assignment.
            marks = Rc.GetAssignedToolsWithMaxMarks(Tools("GET", examId)).responseObject[0].ReportCardTestTypeList.Single();
            Assert.Equal(("80", "40", "Written"), (marks.AssignedMaximumMarks, marks.ConvertNoInto, marks.ToolName));
            // With the "Exam" action the dropdown lists the tool names assigned to the exam, and
            // the response list holds the tool directly rather than a wrapper row.
            Assert.Equal("Written", Rc.GetToolNameForDropDown(Tools("Exam", examId)).responseObject.Single().ExamToolName);

            // Unassigning removes the subject's tools for the exam. The assigned listing then
            // returns "0" because it is empty.
            Assert.Equal("1", Rc.UnAssignTools(Tools("UNASSIGN", examId)).responseCode);
            Assert.Equal("0", Rc.GetAssignedTools(Tools("GET", examId)).responseCode);
        }

        [Fact]
        public void IndisciplineTemplatesAndMessagesAreSavedAndListed()
        {
            // The Guid makes the template text unique, so Single below finds this template even
            // when the table already holds others.
            string text = "Late to class " + Guid.NewGuid();
            // A "save" returns the refreshed template list, which yields the new template's Id.
            var saved = Indiscipline._getInstance.GetIndisciplineInbuiltTemplateLIst(new IndesciplineBO { Action = "save", EnglishTemplate = text, HindiTemplate = "Der se", CreatedBy = 1 });
            var template = saved.responseObject[0].IndisciplineInbuiltTemplate.Single(t => t.EnglishTemplate == text);
            // The update sets IsActive to false and changes the Hindi text.
            Indiscipline._getInstance.GetIndisciplineInbuiltTemplateLIst(new IndesciplineBO { Action = "update", Id = template.Id, EnglishTemplate = text, HindiTemplate = "Der", IsActive = false });
            Indiscipline._getInstance.GetIndisciplineInbuiltTemplateLIst(new IndesciplineBO { Action = "save", EnglishTemplate = text + " (kept)", CreatedBy = 1 });
            // "bind" lists only the templates still offered, so the deactivated one is absent and
            // the later "(kept)" one is present.
            var bound = Indiscipline._getInstance.GetIndisciplineInbuiltTemplateLIst(new IndesciplineBO { Action = "bind" }).responseObject[0].IndisciplineInbuiltTemplate;
            Assert.DoesNotContain(bound, t => t.Id == template.Id);
            Assert.Contains(bound, t => t.EnglishTemplate == text + " (kept)");

            var students = Indiscipline._getInstance.GetStudentCommonList(new IndesciplineBO { BranchId = branchId, ClassId = classId, SectionId = sectionId }).responseObject[0].studentListView;
            // Students of the section come back in roll-number order, and both seeded students are
            // listed.
            Assert.Equal(new[] { "Asha Rao", "Dev Menon" }, students.Select(s => s.StudentName));
            // Only the first student is sent a message. The "get" below therefore expects a single
            // message.
            students = students.Take(1).ToList();
            students[0].message = text;
            students[0].Title = "Indiscipline";

            // SentType "none" and empty dates are passed with the save, and the message text and
            // title ride on each student row.
            var sent = Indiscipline._getInstance.saveGetIndesciplineMessage(new IndesciplineBO
            {
                Action = "save", BranchId = branchId, ClassId = classId, SectionId = sectionId, CreatedBy = 1, fromDate = "", toDate = "",
                SentType = "none", studentListView = students
            });
            Assert.Equal("1", sent.responseCode);
            // The listing filters by dates given as day-month-year strings, so today's date is
            // formatted that way for both ends of the range.
            string today = DateTime.Today.ToString("dd-MM-yyyy");
            var listed = Indiscipline._getInstance.saveGetIndesciplineMessage(new IndesciplineBO { Action = "get", BranchId = branchId, fromDate = today, toDate = today });
            var message = listed.responseObject[0].MessageStudentList.Single();
            // The father name comes from the student row, which is why the first seeded student
            // has one.
            Assert.Equal(("Asha Rao", text, "Ravi Rao"), (message.StudentName, message.message, message.fatherName));
        }

        [Fact]
        public void RedYellowCardIsSavedAndShownAsTheStudentsStatus()
        {
            // The card request holds one row per student, with the id as a string and the status
            // as a single letter.
            var card = new RedYellowCardBO
            {
                BranchId = branchId, ClassId = classId, SectionId = sectionId, CreatedBy = 1,
                studentWarningStatusList = new List<StudentWarningStatusList> { new StudentWarningStatusList { StudentId = studentId.ToString(), WarningStatus = "Y" } }
            };
            Assert.Equal("1", RedYellowCard._getInstance.SaveStudentWarningStatus(card).responseCode);
            // The same student is saved again with "R" to test that the newer status replaces the
            // older one.
            card.studentWarningStatusList[0].WarningStatus = "R";
            RedYellowCard._getInstance.SaveStudentWarningStatus(card);

            var list = RedYellowCard._getInstance.GetStudentListWithRedYellowcardStatus(card).responseObject[0].studentWarningStatusList;
            // The section list shows the latest status "R" for the carded student and an empty
            // string for the other.
            Assert.Equal(new[] { "R", "" }, list.Select(s => s.WarningStatus));
            var history = RedYellowCard._getInstance.GetWarningStatusListByStudentId(card).responseObject[0].warninglist;
            // The history keeps both saves, newest first, so "R" comes before "Y".
            Assert.Equal(new[] { "R", "Y" }, history.Select(h => h.WarningStatus));
        }

        [Fact]
        public void StudentWeeklyReportSavedTwiceForADateKeepsTheLatest()
        {
            // The report date is a day-month-year string, and the two saves below use the same
            // date.
            var report = new StudentWeeklyReportBO
            {
                BranchId = branchId, ClassId = classId, SectionId = sectionId, StudentId = studentId, CreatedBy = 1,
                Health_Issue = "Cold", English_speaking = "Good", ReportUploadDate = "07-09-2024"
            };
            Assert.Equal("1", StudentWeeklyReport._getInstance.SaveStudentWeeklyReport(report).responseCode);
            report.Health_Issue = "None";
            // The second save for the same student and date overwrites the first row instead of
            // adding another.
            StudentWeeklyReport._getInstance.SaveStudentWeeklyReport(report);

            var last = StudentWeeklyReport._getInstance.getWeeklyReportLastRecordByStudentId(new StudentWeeklyReportBO { StudentId = studentId });
            // Exactly one stored row proves the overwrite, and the last-record read returns the
            // second save's health value.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM dbo.StudentWeeklyReport WHERE StudentId = @0", studentId)));
            var row = last.responseObject[0].StudentWeeklyReportList.Single();
            Assert.Equal(("None", "Good", "07-09-2024"), (row.Health_Issue, row.English_speaking, row.ReportUploadDate));
        }

        [Fact]
        public void WeeklyReportAnswersAreSavedCountedAndListedByDate()
        {
            // Two branch questions are inserted directly. Their ids tie the answers to them.
            int q1 = Insert("INSERT INTO dbo.WeeklyReportQuestion (BranchId, Question) VALUES (@0, 'Homework done?')", branchId);
            int q2 = Insert("INSERT INTO dbo.WeeklyReportQuestion (BranchId, Question) VALUES (@0, 'Uniform?')", branchId);
            var answers = new WeeklyReportBO
            {
                BranchId = branchId, ClassId = classId, SectionId = sectionId, StudentId = studentId, CreatedBy = 1, ReportUploadDate = "14-09-2024",
                AnswerList = new List<QuestionList> { new QuestionList { QuestionId = q1, Answer = "Yes" }, new QuestionList { QuestionId = q2, Answer = "Neat" } }
            };
            Assert.Equal("1", WeeklyReport._getInstance.SaveStudentWeeklyReports(answers).responseCode);

            var questions = WeeklyReport._getInstance.GetQuestionMasterByBranchId(answers).responseObject[0].QuestionList;
            // Reading the question master with the same request returns each question with this
            // student's answer, in question order.
            Assert.Equal(new[] { "Yes", "Neat" }, questions.Select(q => q.Answer));
            var count = WeeklyReport._getInstance.GetWeeklyReportAnswerCount(new WeeklyReportBO { BranchId = branchId, ReportUploadDate = "14-09-2024" }).responseObject[0].AnswerCountList.Single();
            // The count for the date gives 2 students in the branch, 1 who answered and 1 who did
            // not, with the date echoed back.
            Assert.Equal(("2", "1", "1", "14-09-2024"), (count.TotalStudent, count.MarkAnswer, count.NotMarkAnswer, count.ForGetDataDate));
            // The "NOTMARK" action lists the section's students with no answer on the date. Only
            // the second student qualifies.
            var notMarked = WeeklyReport._getInstance.GetStudentListMarkAndNotMarkAnswer(new WeeklyReportBO { Action = "NOTMARK", BranchId = branchId, ClassId = classId, SectionId = sectionId, ReportUploadDate = "14-09-2024" });
            Assert.Equal("Dev Menon", notMarked.responseObject[0].MarkAndNotMarkAnswerStudentList.Single().StudentName);

            var dates = WeeklyReport._getInstance.GetStudentWeeklyReportDate(new WeeklyReportBO { StudentId = studentId }).responseObject[0].ReportUploadDateList;
            Assert.Equal("14-09-2024", dates.Single().ReportUploadDate);
            // An empty report date makes the call use the student's latest date, and it returns
            // both questions answered then.
            var top = WeeklyReport._getInstance.GetStudentWeeklyReportQuestionAnswerofTopDate(new WeeklyReportBO { StudentId = studentId, ReportUploadDate = "" });
            Assert.Equal(new[] { "Homework done?", "Uniform?" }, top.responseObject[0].StudentQuestionAnswerList.Select(q => q.Question));
        }

        // ------------------------------------------------------------------ rules and branches

        [Fact]
        public void ExaminationIsUpdatedByCodeRefusedTwiceAndDeleted()
        {
            int examId = CreateExam("Annual");
            // A second insert with the same name, session and branch is refused with a message. No
            // new row is added.
            var again = Rc.CreateExamination(new ReportCardTestTypeBO
            {
                Action = "INSERT", ExamName = "Annual", Session = Session, BranchId = branchId,
                ClassIdList = new List<ClassIdList> { new ClassIdList { ClassId = classId } }
            });
            Assert.Equal(("0", "Examination already exists"), (again.responseCode, again.responseMessage));

            // The update finds the exam by ExamCode "ANNUAL", made by CreateExam, and changes its
            // name and status.
            var update = new ReportCardTestTypeBO
            {
                Action = "UPDATE", ExamCode = "ANNUAL", ExamName = "Annual exam", ExamStatus = "Closed", Session = Session, BranchId = branchId,
                ClassIdList = new List<ClassIdList> { new ClassIdList { ClassId = classId } }
            };
            Assert.Equal("1", Rc.CreateExamination(update).responseCode);
            var exam = Rc.GetExamination(new ReportCardTestTypeBO { Action = "GET", BranchId = branchId, ExamId = examId }).responseObject[0].ReportCardTestTypeList.Single();
            Assert.Equal(("Annual exam", "Closed"), (exam.ExamName, exam.ExamStatus));

            update.Action = "DELETE";
            // The first delete succeeds. The second returns "0" because no exam with that code is
            // left.
            Assert.Equal("1", Rc.CreateExamination(update).responseCode);
            Assert.Equal("0", Rc.CreateExamination(update).responseCode);
            // Listing the branch with no exams returns code "0" rather than an empty success.
            Assert.Equal("0", Rc.GetExamination(new ReportCardTestTypeBO { Action = "GET", BranchId = branchId }).responseCode);

            // The multi-branch form takes the branch from each class row.
            var testing = Rc.CreateExaminationTesting(new ReportCardTestTypeBO
            {
                Action = "INSERT", ExamName = "Unit test", Session = Session,
                ClassIdList = new List<ClassIdList> { new ClassIdList { ClassId = classId, BranchId = branchId } }
            });
            Assert.Equal("1", testing.responseCode);
            // Only "Unit test" is listed because "Annual" was deleted above.
            Assert.Equal("Unit test", Rc.GetExamination(new ReportCardTestTypeBO { Action = "GET", BranchId = branchId }).responseObject[0].ReportCardTestTypeList.Single().ExamName);
        }

        [Fact]
        public void ToolNamesAreRequiredAndUniquePerKindAndKindsAreListedApart()
        {
            // One request object is reused for six tool kinds, so every kind gets a tool named
            // "Art".
            var written = new ReportCardTestTypeBO { Action = "INSERT", BranchId = branchId, Session = Session, ExamToolName = "Art" };
            Assert.Equal("1", Rc.AddCoScholasticExamTool(written).responseCode);
            // Adding the same name to the same kind again is refused with this message.
            Assert.Equal("Tool name already exists", Rc.AddCoScholasticExamTool(written).responseMessage);
            // The other kinds accept "Art" because names are unique only within a kind.
            Assert.Equal("1", Rc.AddDisciplineTool(written).responseCode);
            Assert.Equal("1", Rc.AddOtherDetailsTool(written).responseCode);
            Assert.Equal("1", Rc.AddGradeSubjectTool(written).responseCode);
            Assert.Equal("1", Rc.AddRemarks(written).responseCode);
            Assert.Equal("1", Rc.AddResult(written).responseCode);
            // A name of only whitespace is rejected before any uniqueness check.
            Assert.Equal("Tool name is required", Rc.AddResult(new ReportCardTestTypeBO { Action = "INSERT", BranchId = branchId, ExamToolName = " " }).responseMessage);

            // Each kind's listing shows its own single "Art" tool.
            foreach (var listed in new[] { Rc.GetCoScholasticExaminationTool(Tools("GET")), Rc.GetDisciplineTool(Tools("GET")), Rc.GetOtherDetailsTool(Tools("GET")),
                                           Rc.GetGradeSubjectTool(Tools("GET")), Rc.GetRemarksExaminationTool(Tools("GET")), Rc.GetResultExaminationTool(Tools("GET")) })
                Assert.Equal("Art", listed.responseObject[0].ReportCardTestTypeList.Single().ExamToolName);
            // No scholastic exam tool was added, so that listing returns "0".
            Assert.Equal("0", Rc.GetExaminationTool(Tools("GET")).responseCode);
        }

        [Fact]
        public void ClassWiseToolsAreAssignedListedAndUnassignedByKind()
        {
            int examId = CreateExam("Term 2");
            var add = new ReportCardTestTypeBO { Action = "INSERT", BranchId = branchId, Session = Session, ExamToolName = "Sports" };
            Rc.AddCoScholasticExamTool(add);
            Rc.AddDisciplineTool(add);
            // Tool ids are looked up per kind, since the same name gives a separate row in each
            // kind.
            int coId = ToolId(Rc.GetCoScholasticExaminationTool(Tools("GET")), "Sports");
            int discId = ToolId(Rc.GetDisciplineTool(Tools("GET")), "Sports");

            Assert.Equal("1", Rc.AssignCoScholasticTools(new ReportCardTestTypeBO { Action = "ASSIGN", ExamSubjectToolList = Row(examId, coId) }).responseCode);
            Assert.Equal("1", Rc.AssignDisciplineTools(new ReportCardTestTypeBO { Action = "ASSIGN", ExamSubjectToolList = Row(examId, discId) }).responseCode);
            // An exam id 1000 past the real one matches no exam, so the assignment is refused with
            // this message.
            Assert.Equal("Exam or tool not found", Rc.AssignOtherDetailsTools(new ReportCardTestTypeBO { Action = "ASSIGN", ExamSubjectToolList = Row(examId + 1000, coId) }).responseMessage);

            Assert.Equal("Sports", Rc.GetCoScholasticAssignedTools(Tools("GET", examId)).responseObject[0].ReportCardTestTypeList.Single().ToolsList);
            // Only co-scholastic and discipline tools were assigned, so the grade-subject,
            // other-details and remarks listings are empty and return "0".
            Assert.Equal("0", Rc.GetGradeSubjectAssignedTools(Tools("GET", examId)).responseCode);
            Assert.Equal("0", Rc.GetOtherDetailsAssignedTools(Tools("GET", examId)).responseCode);
            Assert.Equal("0", Rc.GetRemarksAssignedTools(Tools("GET", examId)).responseCode);
            // With "GETEXAMTOOLS" the discipline listing returns the tools assigned to this exam
            // rather than the branch's whole tool list.
            Assert.Equal("Sports", Rc.GetDisciplineTool(Tools("GETEXAMTOOLS", examId)).responseObject[0].ReportCardTestTypeList.Single().ExamToolName);

            Assert.Equal("1", Rc.UnAssignCoScholasticTools(Tools("UNASSIGN", examId)).responseCode);
            // A second unassign finds nothing left and reports this message.
            Assert.Equal("No assigned tool found", Rc.UnAssignCoScholasticTools(Tools("UNASSIGN", examId)).responseMessage);
            Assert.Equal("0", Rc.UnAssignGradeSubjectTools(Tools("UNASSIGN", examId)).responseCode);
            Assert.Equal("0", Rc.UnAssignOtherDetailsTools(Tools("UNASSIGN", examId)).responseCode);
            // Unassigning co-scholastic tools leaves the discipline assignment in place.
            Assert.Equal("1", Rc.GetDisciplineAssignedTools(Tools("GET", examId)).responseCode);
            Assert.Equal("1", Rc.UnAssignDisciplineTools(Tools("UNASSIGN", examId)).responseCode);
        }

        [Fact]
        public void SemiToolsAreAssignedUnderAnExamToolOfASubject()
        {
            int examId = CreateExam("Pre board");
            Rc.AddExamTool(new ReportCardTestTypeBO { Action = "INSERT", BranchId = branchId, Session = Session, ExamToolName = "Practical" });
            // The semi tool is added at branch and session level, separate from any exam tool.
            Assert.Equal("1", Rc.AddExamSemiTool(new ReportCardTestTypeBO { Action = "INSERT", BranchId = branchId, Session = Session, ExamSemiToolName = "Lab record" }).responseCode);
            int toolId = ToolId(Rc.GetExaminationTool(Tools("GET")), "Practical");
            Rc.AssignToolsSubjectWise(new ReportCardTestTypeBO { Action = "ASSIGN", ExamSubjectToolList = Row(examId, toolId) });

            // "GETEXAMTOOLS" on the semi-tool listing returns the exam tools assigned to this exam
            // as parents, with the parent's name in ExamSemiToolName.
            var parents = Rc.GetExaminationSemiTool(Tools("GETEXAMTOOLS", examId)).responseObject[0].ReportCardTestTypeList;
            Assert.Equal("Practical", parents.Single().ExamSemiToolName);
            // A plain "GET" on the same call lists the branch's semi tools, and its single row
            // gives the semi tool id.
            int semiId = Rc.GetExaminationSemiTool(Tools("GET")).responseObject[0].ReportCardTestTypeList.Single().ExamSemiToolId;
            Assert.Equal("0", Rc.GetAssignedSemiTools(Tools("GET", examId)).responseCode);
            // Before any semi tool is assigned, the subject-wise row exists but its ToolsList is
            // an empty string.
            Assert.Equal("", Rc.GetAssignedToolsforsemitool(Tools("getsubjectwise", examId)).responseObject[0].ReportCardTestTypeList.Single().ToolsList);

            // The row carries both the parent tool id and the semi tool id, so the semi tool sits
            // under "Practical" for the subject.
            Assert.Equal("1", Rc.AssignSemiToolsSubjectWise(new ReportCardTestTypeBO { Action = "ASSIGN", ExamSubjectToolList = Row(examId, toolId, semiId) }).responseCode);
            var semi = Rc.GetAssignedSemiTools(Tools("GET", examId)).responseObject[0].ReportCardTestTypeList.Single();
            Assert.Equal(("Lab record", "Practical", "Science"), (semi.ToolsList, semi.ExamToolName, semi.SubjectName));
            // After the assignment the subject-wise row reports the parent tool's id.
            Assert.Equal(toolId, Rc.GetAssignedToolsforsemitool(Tools("getsubjectwise", examId)).responseObject[0].ReportCardTestTypeList.Single().ExamToolId);
            // The GD variant returns its rows as a JSON string in dtasstring, which names the
            // parent tool.
            var gd = Rc.GetExaminationSemiToolGD(new ReportCardTestTypeBO { SemiToolId = semiId, BranchId = branchId });
            Assert.Contains("\"ExamToolName\":\"Practical\"", gd.responseObject[0].dtasstring);
            // Passing the exam tool's id as the semi tool id finds no semi-tool rows and returns
            // "0".
            Assert.Equal("0", Rc.GetExaminationSemiToolGD(new ReportCardTestTypeBO { SemiToolId = toolId, BranchId = branchId }).responseCode);
        }

        [Fact]
        public void ExamToolIsAddedToTheBranchesThatHaveTheModelClasses()
        {
            // "getmodelclasses" matches classes by name ("VIII") in each branch listed in
            // ClassIdList, and each branch row carries a school id.
            var request = new ReportCardTestTypeBO
            {
                Action = "getmodelclasses", Session = Session, ExamToolName = "Oral",
                ClassNameList = new List<ClassNameList> { new ClassNameList { ClassName = "VIII" } },
                ClassIdList = new List<ClassIdList> { new ClassIdList { BranchId = branchId, SchoolId = 3 } }
            };
            var classes = Rc.AddExamToolTesting(request).responseObject[0].ReportCardTestTypeList.Single();
            // The returned row pairs the seeded class id with the school id 3 from the request.
            Assert.Equal((classId, 3), (classes.ClassId, classes.SchoolId));

            request.Action = "insert";
            // The same request with "insert" adds the tool to the matched branches. A repeat
            // returns "0" because the tool already exists there.
            Assert.Equal("1", Rc.AddExamToolTesting(request).responseCode);
            Assert.Equal("0", Rc.AddExamToolTesting(request).responseCode);
            // The new tool appears in the seeded branch's scholastic tool list for the session.
            Assert.Equal("Oral", Rc.GetExaminationTool(Tools("GET")).responseObject[0].ReportCardTestTypeList.Single().ExamToolName);
        }

        [Fact]
        public void WrongInputsReachTheErrorBranches()
        {
            // Each call below gets an id that matches no row, such as -1, or an empty list. Each
            // is expected to return "0" or an error message.
            Assert.Equal("0", Rc.DeleteReportCardTestType(new ReportCardTestTypeBO { Id = -1 }).responseCode);
            // An empty term name with no classes and no test types is refused.
            Assert.Equal("0", Rc.SaveReportCardTestType(new ReportCardTestTypeBO { BranchId = branchId, TermName = "", ClassIdList = new List<ClassIdList>(), TestTypeList = new List<TestTypeList>() }).responseCode);
            Assert.Equal("0", Rc.AssignReportCardTestTypeMaxMarks(new ReportCardTestTypeBO { BranchId = branchId, ReportCardTestTypeList = new List<ReportCardTestTypeList> { new ReportCardTestTypeList { Id = -1 } } }).responseCode);
            Assert.Equal("0", Rc.UpdateAssignedMaxMarks(new ReportCardTestTypeBO { BranchId = branchId, MaxMarksList = new List<MaxMarksList> { new MaxMarksList { AssignExamToolId = -1 } } }).responseCode);
            Assert.Equal("0", Rc.GetToolNameForDropDown(Tools("Exam", -1)).responseCode);

            // "G" is a status other than the "Y" and "R" used above. Saving it returns "0".
            var card = new RedYellowCardBO { BranchId = branchId, studentWarningStatusList = new List<StudentWarningStatusList> { new StudentWarningStatusList { StudentId = studentId.ToString(), WarningStatus = "G" } } };
            Assert.Equal("0", RedYellowCard._getInstance.SaveStudentWarningStatus(card).responseCode);
            // A student id of -1 matches no student, so the report save stops with this message.
            Assert.Equal("Student not found", StudentWeeklyReport._getInstance.SaveStudentWeeklyReport(new StudentWeeklyReportBO { BranchId = branchId, StudentId = -1 }).responseMessage);
            // The only answer points to question -1, which leaves nothing valid to save.
            Assert.Equal("No answer to save", WeeklyReport._getInstance.SaveStudentWeeklyReports(new WeeklyReportBO
            {
                BranchId = branchId, StudentId = studentId, ReportUploadDate = "14-09-2024", AnswerList = new List<QuestionList> { new QuestionList { QuestionId = -1, Answer = "x" } }
            }).responseMessage);
            Assert.Equal("0", Indiscipline._getInstance.GetStudentCommonList(new IndesciplineBO { BranchId = -1 }).responseCode);
        }
    }
}
