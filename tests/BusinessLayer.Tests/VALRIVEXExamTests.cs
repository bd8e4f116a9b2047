/*
 * Exercises the exam APIs end to end against rows seeded per test. The constructor inserts a
 * branch, class, section, subject, class-subject link and two students, and each test builds
 * exams, modules and questions on those ids before calling the API singletons and asserting on
 * their response codes and objects. SaveExam, AddModule, Answer and Complete are the shared steps,
 * and a module has to exist and be answered before it is completed. Results, checking lists and
 * quiz winners are read only after completion. Dates go in and come back as dd-MM-yyyy strings,
 * which lets the listings be compared with Today.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLayer.VALRIVEX.API;
using BusinessLayer.VALRIVEX.BO;
using Xunit;
using ExamApi = BusinessLayer.VALRIVEX.API.Exam;
using ExamBO = BusinessLayer.VALRIVEX.BO.Exam;
using Module = BusinessLayer.VALRIVEX.BO.Module;
using QuestionBank = BusinessLayer.VALRIVEX.API.QuestionBank;
using QuestionPaper = BusinessLayer.VALRIVEX.API.QuestionPaper;
using StudyQuestionBank = BusinessLayer.VALRIVEX.API.StudyQuestionBank;
using ExamResult = BusinessLayer.VALRIVEX.API.ExamResult;
using ExamResultDetail = BusinessLayer.VALRIVEX.API.ExamResultDetail;
using ExamResultDetailSubjective = BusinessLayer.VALRIVEX.API.ExamResultDetailSubjective;
using ExamMarksResult = BusinessLayer.VALRIVEX.API.ExamMarksResult;
using CheckingQuestion = BusinessLayer.VALRIVEX.API.CheckingQuestion;
using Questionare = BusinessLayer.VALRIVEX.BO.Questionare;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test method, so the seed rows are inserted again for
    /// each test and no ids are shared between tests.
    /// </summary>
    public class VALRIVEXExamTests : HostContext
    {
        /// <summary>
        /// These hold the ids that Insert returns for the seed rows. studentId is the default
        /// student of the Answer and Complete helpers, and otherStudentId is a second pupil that
        /// shows enrolment filtering and failed quiz qualification.
        /// </summary>
        private readonly int branchId, classId, sectionId, subjectId, classSubjectId, studentId, otherStudentId;
        /// <summary>
        /// The date is day-month-year because the API takes and returns dates in that form; the
        /// listing assertions compare against this exact string, so changing the format would break
        /// them.
        /// </summary>
        private static readonly string Today = DateTime.Today.ToString("dd-MM-yyyy");

        public VALRIVEXExamTests()
        {
            // The order matters because each later insert refers to an earlier id: the class needs
            // the branch, the section needs the class, the class-subject link needs the class and
            // subject, and the students need all three.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Exam branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IX')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Physics')", branchId);
            classSubjectId = Insert("INSERT INTO dbo.ClassSubjectMaster (ClassId, SubjectId) VALUES (@0, @1)", classId, subjectId);
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo) VALUES (@0, @1, @2, 'Ira Sen', '1')", branchId, classId, sectionId);
            otherStudentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, RollNo) VALUES (@0, @1, @2, 'Dev Rao', '2')", branchId, classId, sectionId);
        }

        /// <summary>
        /// Saves an exam of the given name for today and the seeded class-subject, and returns its
        /// new id. It asserts code "1" first, so a failed save stops the test here instead of
        /// failing later on a missing exam.
        /// </summary>
        private int SaveExam(string name)
        {
            var saved = ExamApi._getInstance.SaveUpdateExam(new ExamBO
            {
                BranchId = branchId, ExamName = name, ClassSubjectId = classSubjectId, StartDate = Today, EndDate = Today,
                StartTime = "09:00", EndTime = "10:00", InsertedUserID = "1"
            });
            Assert.Equal("1", saved.responseCode);
            // The id is read from the first response object, which means SaveUpdateExam has to
            // return the saved exam, not just a code.
            return saved.responseObject[0].ExamId;
        }

        // A module of ExamId with two questions (right option 2, then 1) worth 4 marks each.
        private (int module, int q1, int q2) AddModule(int examId, int type = 1, int negative = 0)
        {
            // type goes into ModuleType and negative into IsNegativeMarking, while TimeType 2 and
            // a 25 percent penalty are fixed. With negative marking on, a wrong answer on a 4-mark
            // question should cost 25% of 4 = 1 mark.
            int module = Insert("INSERT INTO dbo.ModuleMaster (ExamId, ModuleTitle, ModuleType, TimeType, IsNegativeMarking, NegativeMarkingPercentage) VALUES (@0, 'Part A', @1, 2, @2, 25)", examId, type, negative);
            // The right option is stored as its number in CorrectOption, and the answered-module
            // test shows an answer may be sent either as that number or as option text.
            int q1 = Insert("INSERT INTO dbo.QuestionMaster (ModuleId, Question, AnswerOption1, AnswerOption2, AnswerOption3, AnswerOption4, CorrectOption, QuestionMarks) VALUES (@0, 'Unit of force?', 'Joule', 'Newton', 'Watt', 'Pascal', '2', 4)", module);
            int q2 = Insert("INSERT INTO dbo.QuestionMaster (ModuleId, Question, AnswerOption1, AnswerOption2, AnswerOption3, AnswerOption4, CorrectOption, QuestionMarks) VALUES (@0, 'Unit of power?', 'Watt', 'Newton', 'Joule', 'Volt', '1', 4)", module);
            return (module, q1, q2);
        }

        /// <summary>
        /// A student of 0 means the default student. The response code is returned so a test can
        /// assert "1" for an accepted answer and "0" for one refused after completion.
        /// </summary>
        private string Answer(int questionId, string answer, int student = 0) =>
            ExamApi._getInstance.SaveQuestionAnswer(new SelectedAnswer { Enrollment = student == 0 ? studentId : student, QuestionID = questionId, Answer = answer, TimeConsumedInSeconds = 20 }).responseCode;

        /// <summary>
        /// Completes the module for the given student, where 0 again means the default, and returns
        /// the first response object. Its SameTimeExamResult tells whether a result is available
        /// straight away.
        /// </summary>
        private Module Complete(int moduleId, int student = 0) =>
            ExamApi._getInstance.InsertModuleCompletion(new Module { StudentID = student == 0 ? studentId : student, ModuleId = moduleId }).responseObject[0];

        /// <summary>
        /// Walks an exam through its life. A second save under the same name is refused with "2",
        /// an update keyed by ExamId renames the exam, enrolment decides which student sees it, and
        /// deleting twice gives "1" and then "0".
        /// </summary>
        [Fact]
        public void ExamIsSavedListedUpdatedEnrolledAndDeleted()
        {
            // This test has no module until AddModule further down, so the enrolment checks run on
            // an exam with no questions.
            int examId = SaveExam("Weekly test");
            // No ExamId is set, so this is a new save; the same name in the same branch is
            // expected to come back with "2".
            var duplicate = ExamApi._getInstance.SaveUpdateExam(new ExamBO { BranchId = branchId, ExamName = "Weekly test", ClassSubjectId = classSubjectId });
            // With ExamId set, the call updates the existing row instead of inserting one, so the
            // GET below still finds a single exam, now under the new name.
            ExamApi._getInstance.SaveUpdateExam(new ExamBO { ExamId = examId, BranchId = branchId, ExamName = "Weekly test 2", ClassSubjectId = classSubjectId, StartDate = Today });
            var listed = ExamApi._getInstance.GetDeleteExamList(new ExamBO { Action = "GET", BranchId = branchId });

            Assert.Equal("2", duplicate.responseCode);
            ExamBO exam = listed.responseObject.Single();
            // ExamCode is expected to be "EX" followed by the id; exam 17, for example, would list
            // as EX17. ClassName and SubjectName come from the seeded class and subject.
            Assert.Equal(new object[] { "Weekly test 2", "IX", "Physics", Today, "EX" + examId }, new object[] { exam.ExamName, exam.ClassName, exam.SubjectName, exam.StartDate, exam.ExamCode });

            // No one is enrolled yet, so both seeded students are in the unenrolled list, giving a
            // count of 2.
            var toEnrol = ExamApi._getInstance.GetEnrollStudentList(new ExamBO { Action = "UNENROLLED", ExamId = examId, BranchId = branchId });
            Assert.Equal(2, toEnrol.responseObject.Count);
            // StudentIdList is a comma-separated id string. Enrolling both students and then
            // unenrolling the other one leaves only the default student in the ENROLLED list.
            ExamApi._getInstance.EnrollUnEnrollStudentToExam(new ExamBO { Action = "ENROLL", ExamId = examId, StudentIdList = studentId + "," + otherStudentId });
            ExamApi._getInstance.EnrollUnEnrollStudentToExam(new ExamBO { Action = "UNENROLL", ExamId = examId, StudentIdList = otherStudentId.ToString() });
            var enrolled = ExamApi._getInstance.GetEnrollStudentList(new ExamBO { Action = "ENROLLED", ExamId = examId, BranchId = branchId });
            Assert.Equal(new[] { "Ira Sen" }, enrolled.responseObject.Select(s => s.StudentName));

            // The module is added after enrolment. The student-wise listings below give one row
            // per module, so one module yields one row.
            var module = AddModule(examId);
            ExamBO listedModule = ExamApi._getInstance.GetStudentWiseExamList(new ExamBO { StudentId = studentId }).responseObject.Single();
            // The two timing flags are expected to be opposite; both are read from the module row
            // that AddModule inserted.
            Assert.Equal(new object[] { module.module, true, false }, new object[] { listedModule.ModuleID, listedModule.IsQuestionWiseTime, listedModule.IsModuleWiseTime });
            Module details = ExamApi._getInstance.GetExamModule(new Module { StudentID = studentId, ModuleId = module.module }).responseObject.Single();
            Assert.Equal(new[] { true, false }, new[] { details.IsQuestionWiseTime, details.IsModuleWiseTime });
            Assert.Single(ExamApi._getInstance.GetStudentWiseExamListForAttemption(new ExamBO { StudentId = studentId }).responseObject);
            // The other student was unenrolled above, so their attemptable list is empty while the
            // default student's list has one entry.
            Assert.Empty(ExamApi._getInstance.GetStudentWiseExamListForAttemption(new ExamBO { StudentId = otherStudentId }).responseObject);
            Assert.Single(ExamApi._getInstance.GetExamClassSubjectDateWise(new ExamBO { ClassSubjectId = classSubjectId, StartDate = Today }).responseObject);

            // Deletion goes through the same entry point as listing, and Action picks which one
            // runs.
            var deleted = ExamApi._getInstance.GetDeleteExamList(new ExamBO { Action = "DELETE", ExamId = examId });
            Assert.Equal("1", deleted.responseCode);
            Assert.Empty(ExamApi._getInstance.GetDeleteExamList(new ExamBO { Action = "GET", BranchId = branchId }).responseObject);
            // Deleting an exam that is already gone is expected to report "0" instead of
            // succeeding again.
            Assert.Equal("0", ExamApi._getInstance.GetDeleteExamList(new ExamBO { Action = "DELETE", ExamId = examId }).responseCode);
        }

        /// <summary>
        /// After an exam is marked Finalized directly in the table, SaveUpdateExamNew must not
        /// overwrite its dates. The new dates are kept as a pending change request instead.
        /// </summary>
        [Fact]
        public void FinalizedExamKeepsItsDatesAndListsTheRequestedOnes()
        {
            int examId = SaveExam("Term exam");
            // Insert is used here only to run an UPDATE, and its return value is ignored.
            Insert("UPDATE dbo.ExamMaster SET ExamStatus = 'Finalized' WHERE ExamId = @0", examId);

            // The requested start and end dates differ from Today, so the assertions can tell the
            // stored dates apart from the requested ones.
            var saved = ExamApi._getInstance.SaveUpdateExamNew(new ExamBO { ExamId = examId, BranchId = branchId, ExamName = "Term exam", ClassSubjectId = classSubjectId, StartDate = "05-01-2031", EndDate = "06-01-2031" });
            ExamBO exam = ExamApi._getInstance.GetDeleteExamListNew(new ExamBO { Action = "GET", BranchId = branchId }).responseObject.Single();

            Assert.Equal("1", saved.responseCode);
            // StartDate still equals Today while NewExamStartDate holds the requested date. The
            // status reads Change Requested and ViewButtons is "0".
            Assert.Equal(new[] { Today, "05-01-2031", "Change Requested", "0" }, new[] { exam.StartDate, exam.NewExamStartDate, exam.ExamFinalStatus, exam.ViewButtons });
            // The requested-exam list reports the requested dates, not the dates still stored on
            // the exam.
            Assert.Contains(ExamApi._getInstance.GetRequestedExamList(new ExamBO()).responseObject, e => e.ExamId == examId && e.StartDate == "05-01-2031" && e.EndDate == "06-01-2031");
        }

        /// <summary>
        /// Negative marking is on, so one right and one wrong answer should give 2 questions, 2
        /// attempted, 0 skipped, 1 right, 1 wrong and a score of 4 - 25% of 4 = 3. Once completed,
        /// the module is closed: further answers are refused and it leaves the attemptable list.
        /// </summary>
        [Fact]
        public void AnsweredModuleGivesItsResultAndIsClosedAfterCompletion()
        {
            int examId = SaveExam("Physics quiz");
            var m = AddModule(examId, negative: 1);

            // Each question row carries the module's total question count, so both rows report 2.
            // The second argument is passed as null.
            var questions = ExamApi._getInstance.GetModuleQuestion(new Questionare { StudentID = studentId, ModuleID = m.module }, null);
            Assert.Equal(new[] { 2, 2 }, questions.responseObject.Select(q => q.TotalQuestion));
            // Fetching the questions is expected to start a tracking time. Its first ten
            // characters are compared with DateTime.MinValue in MM/dd/yyyy form to show that a
            // real time was set.
            Assert.NotEqual(DateTime.MinValue.ToString("MM/dd/yyyy"), questions.responseObject[0].MyTrackingTime.Substring(0, 10));
            // "2" is q1's right option, given as its number.
            Assert.Equal("1", Answer(m.q1, "2"));
            // q2's right option is 1, so "Newton" is a wrong answer given as text. It is still
            // accepted with "1" and scored as wrong below.
            Assert.Equal("1", Answer(m.q2, "Newton"));
            // Records q2 as the student's current question, so GetModuleCurrentQuestion can resume
            // at it.
            ExamApi._getInstance.AddUpdateModuleCurrentQuestion(new ModuleCurrentQuestion { ModuleID = m.module, StudentID = studentId, QuestionID = m.q2 });
            Assert.Equal(m.q2, ExamApi._getInstance.GetModuleCurrentQuestion(new ModuleCurrentQuestion { ModuleID = m.module, StudentID = studentId }).responseObject.Single().QuestionID);
            // Row 1 is q2, which now reads Answered.
            Assert.Equal("Answered", ExamApi._getInstance.GetModuleQuestion(new Questionare { StudentID = studentId, ModuleID = m.module }, null).responseObject[1].QuestionStatus);

            // This read happens before completion, while the module is still open; after Complete
            // the same call returns nothing.
            Module open = ExamApi._getInstance.GetExamModuleForAttemption(new Module { StudentID = studentId, ExamID = examId }).responseObject.Single();
            Assert.Equal(new[] { true, false }, new[] { open.IsQuestionWiseTime, open.IsModuleWiseTime });
            Module done = Complete(m.module);
            var result = ExamResult._getInstance.GetExamResult(new RequestExamResult { StudentID = studentId, ModuleId = m.module }).responseObject.Single();

            // A type-1 module is expected to give its result at once, unlike the type-2 module in
            // the subjective test.
            Assert.Equal(1, done.SameTimeExamResult);
            Assert.Equal(new[] { 2, 2, 0, 1, 1, 3 }, new[] { result.TotalQuestion, result.AttempedQuestion, result.SkippedQuestion, result.RightQuestion, result.WrongQuestion, result.Score });
            // Answering after completion is refused with "0", and the scored result above does not
            // change.
            Assert.Equal("0", Answer(m.q2, "1"));
            Assert.Empty(ExamApi._getInstance.GetExamModuleForAttemption(new Module { StudentID = studentId, ExamID = examId }).responseObject);
            Assert.Single(ExamApi._getInstance.GetAttempedModuleListStudentwise(new ExamBO { StudentId = studentId }).responseObject);
            // An unknown module id gives "0" instead of an empty success.
            Assert.Equal("0", ExamApi._getInstance.GetModuleQuestion(new Questionare { StudentID = studentId, ModuleID = -1 }, null).responseCode);
        }

        /// <summary>
        /// Only q1 is answered, with option 3. Detail row 0 therefore shows the right option 2 and
        /// its text against the chosen 3 and its text, and row 1 has an empty chosen answer.
        /// </summary>
        [Fact]
        public void ResultDetailShowsTheRightAndTheChosenAnswers()
        {
            var m = AddModule(SaveExam("Detail test"));
            Answer(m.q1, "3");

            var detail = ExamResultDetail._getInstance.GetModuleResultDetail(new RequestExamResultDetail { StudentID = studentId, ModuleId = m.module }).responseObject;
            // The WRONG filter returns only q1, so an unanswered question is not counted as wrong.
            var wrong = ExamResultDetail._getInstance.GetModuleResultDetailForQuiz(new RequestExamResultDetail { StudentID = studentId, ModuleId = m.module, Status = "WRONG" }).responseObject;

            Assert.Equal(new[] { "2", "Newton", "3", "Watt" }, new[] { detail[0].CorrectOption, detail[0].CorrectAnswer, detail[0].MySelectedOption, detail[0].MySelectedAnswer });
            Assert.Equal("", detail[1].MySelectedAnswer);
            Assert.Equal(new[] { "Unit of force?" }, wrong.Select(d => d.Question));
        }

        /// <summary>
        /// Module type 2 holds subjective answers. Completing it gives no immediate result, the
        /// answers wait in the checking list, and marks written to StudentAnswer show up in the
        /// teacher totals.
        /// </summary>
        [Fact]
        public void SubjectiveAnswersWaitForCheckingAndTeachersSeeTheMarks()
        {
            int examId = SaveExam("Essay test");
            var m = AddModule(examId, type: 2);
            // The free text is stored as the answer, with no option number involved.
            Answer(m.q1, "Force is measured in newtons");
            Module done = Complete(m.module);

            var forChecking = CheckingQuestion._getInstance.GetQuestionListModuleStudentWiseForChecking(new RequestCheckingQuestion { StudentID = studentId, ModuleId = m.module }).responseObject;
            // This read happens before the mark update below, so the obtained mark is still 0.
            var subjective = ExamResultDetailSubjective._getInstance.GetModuleResultDetailSubjective(new RequestExamResultDetailSubjective { StudentID = studentId, ModuleId = m.module }).responseObject;
            // Sets q1's mark directly in StudentAnswer, and the teacher totals are read after it.
            Insert("UPDATE dbo.StudentAnswer SET MarksObtained = 3 WHERE StudentId = @0 AND QuestionId = @1", studentId, m.q1);
            var marks = ExamMarksResult._getInstance.GetExamwiseResultForTeacher(new RequestExamMarksResult { ExamID = examId }).responseObject.Single();

            Assert.Equal(0, done.SameTimeExamResult);
            // q2 was never answered and appears with an empty answer.
            Assert.Equal(new[] { "Force is measured in newtons", "" }, forChecking.Select(q => q.Answer));
            Assert.Equal(0, subjective[0].QuestionObtainMark);
            // TotalMark 8 is the two 4-mark questions, and ScoreMarks 3 is the mark set above.
            Assert.Equal(new object[] { studentId, 8, 3 }, new object[] { marks.StudentId, marks.TotalMark, marks.ScoreMarks });
            Assert.Single(ExamMarksResult._getInstance.GetModulewiseResultForTeacher(new RequestExamMarksResult { ModuleId = m.module }).responseObject);
        }

        /// <summary>
        /// A daily quiz with a 50 percent pass mark. The default student answers both questions
        /// right, 100 percent, and qualifies; the other student answers q1 with option 1, which is
        /// wrong, and does not. Saving the winner list declares the result, and deleting it empties
        /// the school-wise winners.
        /// </summary>
        [Fact]
        public void QuizQualifiersBecomeWinnersAndAreReported()
        {
            int examId = SaveExam("Daily quiz");
            // ExamType and PassPercentage are set directly in the table after SaveExam has saved
            // the exam.
            Insert("UPDATE dbo.ExamMaster SET ExamType = 'Daily', PassPercentage = 50 WHERE ExamId = @0", examId);
            var m = AddModule(examId);
            Answer(m.q1, "2"); Answer(m.q2, "1");
            Answer(m.q1, "1", otherStudentId);
            // Both students complete the module, so both count as participants in the totals
            // below.
            Complete(m.module); Complete(m.module, otherStudentId);

            var modules = ExamApi._getInstance.GetExamModuleForAttemptionQuiz(new Module { StudentID = studentId }).responseObject.Single();
            var quizResult = ExamResult._getInstance.GetExamResultForQuiz(new RequestExamResult { StudentID = otherStudentId, ModuleId = m.module }).responseObject.Single();
            // The exam is picked out by id from all quizzes of the date, since the date list is
            // not limited to this exam.
            var qualified = ExamApi._getInstance.GetQuizQualifiedStudentByDate(new ExamBO { Action = "get", ExamDate = Today }).responseObject[0].ExamList.Single(e => e.ExamId == examId);
            // IsAttempted and IsQualified come back as short, so the expected values are cast to
            // match.
            Assert.Equal(new object[] { (short)1, (short)1, true, false }, new object[] { modules.IsAttempted, modules.IsQualified, modules.IsQuestionWiseTime, modules.IsModuleWiseTime });
            Assert.Equal(0, quizResult.IsQualified);
            Assert.Equal(new[] { studentId }, qualified.ExamListNested.Select(s => s.StudentId));
            // No winner list has been saved yet, so the result is not declared.
            Assert.Equal(0, ExamApi._getInstance.Quiz_GetTotalParticipantsOfQuiz(new ExamBO { ExamId = examId, FromDate = Today, ToDate = Today }).responseObject[0].IsResultDeclare);

            var winners = new List<WinnerListSave> { new WinnerListSave { StudentId = studentId, Position = "1", PassPercentage = "50" } };
            // Position and PassPercentage are strings in the winner row.
            Assert.Equal("1", ExamApi._getInstance.SaveQuizWinnerList(new ExamBO { Action = "Save", ExamId = examId, CreatedBy = 1, WinnerListSave = winners }).responseCode);
            // The get action is sent with an empty WinnerListSave list.
            var listed = ExamApi._getInstance.AddGetUpdateQuizWinnerList(new ExamBO { Action = "get", WinnerListSave = new List<WinnerListSave>() }).responseObject[0].WinnerList.Single(w => w.ExamId == examId);
            var bySchool = ExamApi._getInstance.Quiz_WinnerSchoolWise(new ExamBO { BranchId = branchId, FromDate = Today, ToDate = Today }).responseObject[0].QuizWinnerStudents;
            var participants = ExamApi._getInstance.Quiz_GetTotalParticipantsOfQuiz(new ExamBO { ExamId = examId, FromDate = Today, ToDate = Today }).responseObject[0];

            Assert.Equal(new[] { "Ira Sen" }, listed.WinnerListNested.Select(w => w.StudentName));
            Assert.Equal(new[] { "Ira Sen" }, bySchool.Select(w => w.StudentName));
            Assert.Equal(1, participants.IsResultDeclare);
            // The ordering puts the other student last, so the expected sequence is the default
            // student's IsWinner of 1 followed by the other student's 0.
            Assert.Equal(new[] { 1, 0 }, participants.QuizStudentsList.OrderBy(s => s.StudentName == "Dev Rao" ? 1 : 0).Select(s => s.IsWinner));

            // Sending the same winners with Action Delete removes them.
            ExamApi._getInstance.SaveQuizWinnerList(new ExamBO { Action = "Delete", ExamId = examId, WinnerListSave = winners });
            Assert.Empty(ExamApi._getInstance.Quiz_WinnerSchoolWise(new ExamBO { BranchId = branchId, FromDate = Today, ToDate = Today }).responseObject[0].QuizWinnerStudents);

            // Renames the exam with an underscore to check that the name comes back unchanged in
            // the qualified-by-date list.
            Insert("UPDATE dbo.ExamMaster SET ExamName = 'Daily_quiz' WHERE ExamId = @0", examId);
            Assert.Equal("Daily_quiz", ExamApi._getInstance.GetQuizQualifiedStudentByDate(new ExamBO { Action = "get", ExamDate = Today }).responseObject[0].ExamList.Single(e => e.ExamId == examId).ExamName);
        }

        /// <summary>
        /// Acceptance reads 0 before the save and 1 after, and Single shows that each get returns
        /// one row for the student.
        /// </summary>
        [Fact]
        public void QuizTermsAreAcceptedOncePerStudent()
        {
            var before = ExamApi._getInstance.Quiz_IsAboutTermsAccepted(new ExamBO { Action = "get", StudentId = studentId });
            ExamApi._getInstance.Quiz_IsAboutTermsAccepted(new ExamBO { Action = "save", StudentId = studentId, BranchId = branchId, IsAccepted = 1, CreatedBy = 1 });
            var after = ExamApi._getInstance.Quiz_IsAboutTermsAccepted(new ExamBO { Action = "get", StudentId = studentId });

            Assert.Equal(0, before.responseObject[0].IsAboutTerms.Single().IsAccepted);
            Assert.Equal(1, after.responseObject[0].IsAboutTerms.Single().IsAccepted);
        }

        /// <summary>
        /// Saving the same room twice gives "1" and then "2", an update changes its name and
        /// capacity, and allocating a roll range seats the section's students.
        /// </summary>
        [Fact]
        public void SeatingRoomsAreSavedAndSeatStudentsUpToTheirCapacity()
        {
            var room = new ExamSeatingRoomBO { Action = "SAVE", BranchId = branchId, RoomNo = 101, RoomName = "Hall A", SeatingCapacity = 2, IsActive = 1 };
            Assert.Equal("1", ExamSeatingRoom._getInstance.SaveUpdategetExamSeatingRoom(room).responseCode);
            // The identical room is refused the second time with "2".
            Assert.Equal("2", ExamSeatingRoom._getInstance.SaveUpdategetExamSeatingRoom(room).responseCode);
            // The room id is read back with GET because the SAVE response is only checked for its
            // code.
            int roomId = ExamSeatingRoom._getInstance.SaveUpdategetExamSeatingRoom(new ExamSeatingRoomBO { Action = "GET", BranchId = branchId }).responseObject.Single().Id;
            // Capacity goes from 2 to 3, which still fits the two seeded students.
            ExamSeatingRoom._getInstance.SaveUpdategetExamSeatingRoom(new ExamSeatingRoomBO { Action = "UPDATE", Id = roomId, BranchId = branchId, RoomNo = 101, RoomName = "Hall B", SeatingCapacity = 3, IsActive = 1 });
            Assert.Equal("Hall B", ExamSeatingRoom._getInstance.SaveUpdategetExamSeatingRoom(new ExamSeatingRoomBO { Action = "GET", BranchId = branchId }).responseObject.Single().RoomName);

            // Roll numbers 1 to 2 cover both seeded students, whose RollNo values are '1' and '2'.
            var seat = new ExamSeatingRoomBO { Id = roomId, BranchId = branchId, ClassId = classId, SectionId = sectionId, RollNoFrom = 1, RollNoTo = 2, IsActive = 1 };
            Assert.Equal("1", ExamSeatingRoom._getInstance.SaveExamSeatingRoomAllocation(seat).responseCode);
            // Repeating the same allocation is refused with "2".
            Assert.Equal("2", ExamSeatingRoom._getInstance.SaveExamSeatingRoomAllocation(seat).responseCode);
            var allocation = ExamSeatingRoom._getInstance.GetExamSeatingRoomAllocation(new ExamSeatingRoomBO { BranchId = branchId }).responseObject[0].ExamSeatingRoomAllocationList.Single();
            // TotalStudent 2 counts the students inside the roll range.
            Assert.Equal(new object[] { 2, "IX", "A" }, new object[] { allocation.TotalStudent, allocation.ClassName, allocation.SectionName });
        }

        /// <summary>
        /// Bank questions come from a direct save and from an Excel-style import. One of them is
        /// copied into a module, where it takes the module's mark, and one is deleted from the
        /// bank.
        /// </summary>
        [Fact]
        public void BankQuestionsAreSavedImportedIntoModulesAndDeleted()
        {
            var bank = QuestionBank._getInstance;
            // Only the question text, class, subject, one option and the right option are given,
            // and the save returns "1".
            Assert.Equal("1", bank.SaveUpdateQuestionBank(new BusinessLayer.VALRIVEX.BO.QuestionBank { Question = "Speed of light?", ClassId = classId, SubjectId = subjectId, AnswerOption1 = "3e8 m/s", CorrectOption = "1" }).responseCode);
            // An empty question text is refused with "0".
            Assert.Equal("0", bank.SaveUpdateQuestionBank(new BusinessLayer.VALRIVEX.BO.QuestionBank { Question = "", ClassId = classId, SubjectId = subjectId }).responseCode);
            // The importer's InsertedUserID is a staff id, so a staff row is inserted first.
            int staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Uma Das')", branchId);
            // Import rows name the class and subject by text, and these must match the seeded
            // names for the rows to land under classId and subjectId.
            var imported = bank.ImportQuestionBank(new BusinessLayer.VALRIVEX.BO.QuestionBank
            {
                InsertedUserID = staffId.ToString(),
                lstExcel = new List<ExcelImport> { new ExcelImport { Question = "Unit of charge?", ClassName = "IX", SubjectName = "Physics", AnswerOption1 = "Coulomb", CorrectOption = "1" } }
            });
            var listed = bank.GetDeleteQuestionListofBank(new BusinessLayer.VALRIVEX.BO.QuestionBank { Action = "GET", ClassId = classId, SubjectId = subjectId }).responseObject;
            Assert.Equal("1", imported.responseCode);
            // The list is in insertion order: the saved question first, then the imported one.
            Assert.Equal(new[] { "Speed of light?", "Unit of charge?" }, listed.Select(q => q.Question));

            int module = Insert("INSERT INTO dbo.ModuleMaster (ExamId, ModuleTitle, QuestionMark) VALUES (@0, 'Bank', 2)", SaveExam("Bank test"));
            // QuestionBankIdList is a comma-separated id string, here holding a single id.
            bank.ImportFromQuestionBank(new BusinessLayer.VALRIVEX.BO.QuestionBank { ModuleId = module, QuestionBankIdList = listed[0].QuestionBankId.ToString() });
            // With ModuleId given, questions already imported into that module are left out of the
            // list, so only the second question remains.
            var left = bank.GetDeleteQuestionListofBank(new BusinessLayer.VALRIVEX.BO.QuestionBank { Action = "GET", ClassId = classId, SubjectId = subjectId, ModuleId = module }).responseObject;
            var questions = ExamApi._getInstance.GetModuleQuestion(new Questionare { StudentID = studentId, ModuleID = module }, null).responseObject;
            Assert.Equal(new[] { "Unit of charge?" }, left.Select(q => q.Question));
            Assert.Equal(new[] { 2 }, questions.Select(q => q.QuestionMark));

            // Deletes the question that was not imported. The count of one afterwards shows that
            // importing into a module does not remove a question from the bank.
            bank.GetDeleteQuestionListofBank(new BusinessLayer.VALRIVEX.BO.QuestionBank { Action = "DELETE", QuestionBankId = listed[1].QuestionBankId });
            Assert.Single(bank.GetDeleteQuestionListofBank(new BusinessLayer.VALRIVEX.BO.QuestionBank { Action = "GET", ClassId = classId, SubjectId = subjectId }).responseObject);
        }

        /// <summary>
        /// The seeded year name is expected to come back as a numeric Year. The paper is saved with
        /// one document, listed by CommonId and QuestionType, and then deleted.
        /// </summary>
        [Fact]
        public void QuestionPaperIsSavedWithItsDocumentsAndDeleted()
        {
            int yearId = Insert("INSERT INTO dbo.QuestionPaperYearMaster (YearName) VALUES ('2031')");
            Assert.Contains(QuestionPaper._getInstance.GetQuestionPaperYear(new BusinessLayer.VALRIVEX.BO.QuestionPaper { Action = "GET", YearId = yearId }).responseObject, y => y.Year == 2031);

            // CommonId carries the class-subject id here, and the listing below filters on the
            // same CommonId and QuestionType.
            var saved = QuestionPaper._getInstance.SaveUpdateQuestionPaper(new BusinessLayer.VALRIVEX.BO.QuestionPaper
            {
                QuestionPaperName = "Board paper", Year = 2031, QuestionType = "1", CommonId = classSubjectId,
                DocumentList = new List<QuestionPaperDocument> { new QuestionPaperDocument { DocumentName = "paper.pdf", FullPath = "/docs/paper.pdf", DocumentType = "pdf" } }
            });
            var paper = QuestionPaper._getInstance.GetQuestionPaperList(new BusinessLayer.VALRIVEX.BO.QuestionPaper { Action = "GET", CommonId = classSubjectId, QuestionType = "1" }).responseObject.Single();
            Assert.Equal("1", saved.responseCode);
            // The document list comes back nested inside the paper row.
            Assert.Equal(new[] { "Board paper", "paper.pdf" }, new[] { paper.QuestionPaperName, paper.DocumentList.Single().DocumentName });

            QuestionPaper._getInstance.GetQuestionPaperList(new BusinessLayer.VALRIVEX.BO.QuestionPaper { Action = "DELETE", QuestionPaperId = paper.QuestionPaperId });
            Assert.Empty(QuestionPaper._getInstance.GetQuestionPaperList(new BusinessLayer.VALRIVEX.BO.QuestionPaper { Action = "GET", CommonId = classSubjectId, QuestionType = "1" }).responseObject);
        }

        /// <summary>
        /// Study questions hang off a topic, which belongs to a chapter of the class-subject.
        /// Listing by class-subject reaches them through that chain, and finishing a topic is
        /// recorded per student.
        /// </summary>
        [Fact]
        public void StudyQuestionsAreListedByTopicAndTopicsAreFinished()
        {
            int chapterId = Insert("INSERT INTO dbo.ChapterMaster (ClassSubjectId, ChapterName) VALUES (@0, 'Motion')", classSubjectId);
            int topicId = Insert("INSERT INTO dbo.TopicMaster (ChapterMasterId, TopicName) VALUES (@0, 'Velocity')", chapterId);
            var study = StudyQuestionBank._getInstance;

            // The question is saved against the topic by TopicId.
            var saved = study.SaveUpdateStudyQuestion(new BusinessLayer.VALRIVEX.BO.StudyQuestionBank { QuestionTitle = "What is velocity?", QuestionAnswer = "Speed with direction", TopicId = topicId });
            // The import attaches its rows to the same topic, so the topic ends up with two
            // questions.
            study.ImportQuestionForStudy(new BusinessLayer.VALRIVEX.BO.StudyQuestionBank { TopicId = topicId, lstExcel = new List<ExcelStudyQuestionBank> { new ExcelStudyQuestionBank { Question = "Unit of velocity?", Answer = "m/s" } } });
            var listed = study.BindStudyQuestionBankList(new BusinessLayer.VALRIVEX.BO.StudyQuestionBank { Action = "GET", ClassSubjectId = classSubjectId }).responseObject;
            Assert.Equal("1", saved.responseCode);
            Assert.Equal(new[] { "What is velocity?", "Unit of velocity?" }, listed.Select(q => q.QuestionTitle));
            // ChapterName comes through the topic's chapter.
            Assert.Equal("Motion", listed[0].ChapterName);

            // Marks the topic as finished for the default student, and IsStudyDone reads 1 below.
            study.FinishStudyTopic(new BusinessLayer.VALRIVEX.BO.StudyQuestionBank { TopicId = topicId, StudentId = studentId });
            var topic = study.GetTopicChapterWise(new BusinessLayer.VALRIVEX.BO.StudyQuestionBank { Action = "TOPIC", ChapterId = chapterId, StudentId = studentId }).responseObject[0].TopicList.Single();
            var classes = study.BindClassSubjectStudentWise(new BusinessLayer.VALRIVEX.BO.StudyQuestionBank { Action = "CLASSSUBJECT", StudentId = studentId }).responseObject[0].ClassList.Single();
            // QuestionCount 2 is the saved question plus the imported one.
            Assert.Equal(new[] { 2, 1 }, new[] { topic.QuestionCount, topic.IsStudyDone });
            Assert.Equal("Physics", classes.SubjectList.Single().SubjectName);
            Assert.Equal(2, study.GetQuestionTopicWise(new BusinessLayer.VALRIVEX.BO.StudyQuestionBank { Action = "QUESTION", TopicId = topicId }).responseObject.Count);

            // Deleting one question by id leaves one for the class-subject.
            study.BindStudyQuestionBankList(new BusinessLayer.VALRIVEX.BO.StudyQuestionBank { Action = "DELETE", StudyQuestionBankId = listed[0].StudyQuestionBankId });
            Assert.Single(study.BindStudyQuestionBankList(new BusinessLayer.VALRIVEX.BO.StudyQuestionBank { Action = "GET", ClassSubjectId = classSubjectId }).responseObject);
        }
    }
}
