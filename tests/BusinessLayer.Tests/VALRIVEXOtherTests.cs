/*
 * Integration tests drive the VALRIVEX API singletons against a database seeded through the
 * HostContext helpers Insert and Scalar. Each test builds its own rows with raw SQL, calls an API
 * through its _getInstance, and then checks either the returned responseObject lists or table
 * contents read back with Scalar. The constructor seeds one branch, class, section, student and
 * staff member that nearly every test reuses. Small helpers add exams, modules, routes, class
 * subjects and timetable assignments on top of those rows. The tests read responseCode "1" as an
 * accepted call and "0" as a refused one, and the last group of tests checks those refusals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using Api = BusinessLayer.VALRIVEX.API;
using Bo = BusinessLayer.VALRIVEX.BO;

namespace BusinessLayer.Tests
{
    /// <summary>
    /// Derives from HostContext for Insert, whose int result every test uses as the new row's key,
    /// and for Scalar, which reads a single value back for direct table checks.
    /// </summary>
    public class VALRIVEXOtherTests : HostContext
    {
        /// <summary>
        /// Set only in the constructor. xUnit creates a new instance for each fact, so every test
        /// gets its own fresh branch, class, section, student and staff rows.
        /// </summary>
        private readonly int branchId, classId, sectionId, studentId, staffId;
        /// <summary>
        /// The custom format gives day-month-year with hyphens, so 5 March 2024 becomes
        /// "05-03-2024". Reports use it as both FromDate and ToDate, which limits them to rows
        /// created during the test run.
        /// </summary>
        private readonly string today = DateTime.Today.ToString("dd-MM-yyyy");

        public VALRIVEXOtherTests()
        {
            // The inserts must run in this order because each later row takes an id returned by an
            // earlier one: the class needs the branch, the section needs the class, and the
            // student needs all three.
            branchId = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Other branch')");
            classId = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'IX')", branchId);
            sectionId = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", classId);
            // The admission number is "ADM" plus the branch id, so branch 7 gives "ADM7". It
            // differs for each fresh branch, and the game test later finds the student through it
            // (Adm in BindGame). The father name and mobile number fill the student's contact
            // columns.
            studentId = Insert("INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, AdmissionNumber, FatherName, MobileNo1) " +
                               "VALUES (@0, @1, @2, 'Asha Rao', @3, 'Ravi Rao', '9000000001')", branchId, classId, sectionId, "ADM" + branchId);
            // This staff member is the InsertedUserID for several saves, the teacher in
            // AssignPeriod, and the StaffName expected in the day-wise timetable.
            staffId = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName) VALUES (@0, 'Neha Gupta')", branchId);
        }

        /// <summary>
        /// Appends a space and the first 8 hex characters of a hyphen-free GUID, so "Vendor"
        /// becomes something like "Vendor 3f2a9c1b". Tables where names or batch numbers must not
        /// repeat get a different value on every run.
        /// </summary>
        private static string Unique(string name) { return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8); }

        // ---------------------------------------------------------------- one test a job

        [Fact]
        public void AlumniRegistrationsAreListedByStatusAndEventsSavedUpdatedAndListed()
        {
            // The registration starts as Pending. This test expects the status update to move it
            // out of the Pending listing and into the Approved one.
            int regId = Insert("INSERT INTO dbo.Alumni_Registration (BranchID, Name, GenderID, Status, Username, Password) VALUES (@0, 'Old Boy', 1, 'Pending', 'oldboy', 'secret')", branchId);
            var alumni = Api.AlumniRegistration._getInstance;

            // The id is passed as a string because Alumni_Reg_ID is typed as one on the BO.
            Assert.Equal("1", alumni.UpdateAlumniRegistrationStatus(new Bo.AlumniRegistrationBO { Alumni_Reg_ID = regId.ToString(), Status = "Approved" }).responseCode);
            var approved = alumni.GetAlumniRegistration(new Bo.AlumniRegistrationBO { BranchId = branchId, Status = "Approved" });
            // Compares a tuple so all three fields are checked in one assertion. GenderID 1 is
            // expected to come back as "Male", and Password as null, so the listing is expected to
            // leave the stored password out.
            Assert.Equal(("Male", "oldboy", null), (approved.responseObject.Single().GenderName, approved.responseObject[0].Username, approved.responseObject[0].Password));
            Assert.Empty(alumni.GetAlumniRegistration(new Bo.AlumniRegistrationBO { BranchId = branchId, Status = "Pending" }).responseObject);

            // One method handles save, update and status depending on Action, and each call
            // returns the branch's event list. Dates go in as dd-MM-yyyy strings.
            var saved = alumni.GetSaveUpdateAlumniEvent(new Bo.AlumniRegistrationBO { Action = "save", BranchId = branchId, EventName = "Reunion", Date = "05-03-2024" });
            // Single() also asserts that the fresh branch has exactly one event after the save.
            int eventId = saved.responseObject.Single().EventId;
            alumni.GetSaveUpdateAlumniEvent(new Bo.AlumniRegistrationBO { Action = "update", BranchId = branchId, EventId = eventId, EventName = "Grand reunion", Date = "06-03-2024" });
            // The status call's result is used as the final listing. It must show the name and
            // date from the update together with the new status.
            var listed = alumni.GetSaveUpdateAlumniEvent(new Bo.AlumniRegistrationBO { Action = "status", BranchId = branchId, EventId = eventId, Status = "Closed" });

            var ev = listed.responseObject.Single();
            Assert.Equal(new[] { "Grand reunion", "06-03-2024", "Closed" }, new[] { ev.EventName, ev.Date, ev.Status });
        }

        /// <summary>
        /// Batch switching deactivates the old batch, and students are moved to a class whose only
        /// section becomes their new section.
        /// </summary>
        [Fact]
        public void ChangedBatchBecomesTheOnlyActiveOneAndStudentsMoveClass()
        {
            // The batch numbers are made unique so repeated runs do not clash with batches left by
            // earlier runs. The first batch starts active and the second inactive.
            int first = Insert("INSERT INTO dbo.BatchMaster (BatchNo, IsActive) VALUES (@0, 1)", Unique("2023-24"));
            int second = Insert("INSERT INTO dbo.BatchMaster (BatchNo, IsActive) VALUES (@0, 0)", Unique("2024-25"));
            int toClass = Insert("INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (@0, 'X')", branchId);
            // toClass gets exactly one section. The move is expected to put the student in it even
            // though the request names only the class.
            int toSection = Insert("INSERT INTO dbo.SectionMaster (ClassId, SectionName) VALUES (@0, 'A')", toClass);
            var batches = Api.BatchManagement._getInstance;

            // Activating the second batch is expected to switch the first one off (asserted
            // below), which leaves exactly one active batch among these two.
            var changed = batches.ChangeBatch(new Bo.BatchManagement { BatchMasterId = second, InsertedUserID = staffId.ToString() });
            // StudentIdList is a string, which suggests a list of ids; here it carries one id.
            var moved = batches.MoveStudentClasswise(new Bo.BatchManagement { StudentIdList = studentId.ToString(), ToClassId = toClass });

            Assert.Equal("1", changed.responseCode);
            Assert.Equal(1, batches.GetBatchList(new Bo.BatchManagement { BatchMasterId = second }).responseObject.Single().IsActive);
            Assert.Equal(0, batches.GetBatchList(new Bo.BatchManagement { BatchMasterId = first }).responseObject.Single().IsActive);
            Assert.Equal("1", moved.responseCode);
            // Reads the student row directly instead of through an API, so the assertion checks
            // what was actually stored. Convert.ToInt32 covers whatever numeric type the provider
            // returns.
            Assert.Equal(toSection, Convert.ToInt32(Scalar("SELECT SectionId FROM dbo.StudentMaster WHERE StudentMasterId = @0", studentId)));
            Assert.Equal(toClass, Convert.ToInt32(Scalar("SELECT ClassId FROM dbo.StudentMaster WHERE StudentMasterId = @0", studentId)));
        }

        /// <summary>
        /// Covers a business relation from creation through update, listing and delete, and checks
        /// that it leaves the dropdown.
        /// </summary>
        [Fact]
        public void BusinessRelationIsSavedUpdatedListedAndDeleted()
        {
            int typeId = Insert("INSERT INTO dbo.BRTypeMaster (BRTypeName) VALUES (@0)", Unique("Vendor"));
            var relations = Api.BusinessRelation._getInstance;
            // The same Common object, with Action GET and the staff id, goes to saves and listings
            // alike. The delete further down uses its own Common with Action DELETE.
            var common = new Bo.Common { Action = "GET", InsertedUserID = staffId };
            string name = Unique("Stationers");

            // A request without BRId creates the record. The returned list must hold exactly that
            // record, and its BRId is used for the later update.
            int brId = relations.SaveUpdateStudentBR(new Bo.BusinessRelation { BRTypeId = typeId, BRName = name, CP1Name = "Ajay" }, common).responseObject.Single().BRId;
            // Passing the BRId makes the same method update the record. It also changes the
            // contact name and adds a PAN number, which the listing must then show.
            relations.SaveUpdateStudentBR(new Bo.BusinessRelation { BRId = brId, BRTypeId = typeId, BRName = name, CP1Name = "Vijay", PanNo = "ABCDE1234F" }, common);
            var listed = relations.GetDeleteBRList(new Bo.BusinessRelation { BRId = brId }, common).responseObject.Single();
            var types = relations.GetBRTypeList(new Bo.BusinessRelation { BRTypeId = typeId }, common).responseObject;
            // The same GetDeleteBRList call deletes instead of listing when Common.Action is
            // DELETE.
            var deleted = relations.GetDeleteBRList(new Bo.BusinessRelation { BRId = brId }, new Bo.Common { Action = "DELETE" });

            Assert.Equal(new[] { "Vijay", "ABCDE1234F" }, new[] { listed.CP1Name, listed.PanNo });
            // The listing is expected to carry the type name as well, joined from BRTypeMaster,
            // and it must equal the name that GetBRTypeList returns for the same type id.
            Assert.Equal(types.Single().BRType, listed.BRType);
            Assert.Equal("1", deleted.responseCode);
            // The dropdown is requested with an empty filter, so this checks the full list rather
            // than a filtered one.
            Assert.DoesNotContain(relations.GetBRListDropDown(new Bo.BusinessRelation(), common).responseObject, r => r.BRId == brId);
        }

        /// <summary>
        /// The applications listing joins each candidate and vacancy, and SelectedForNextRound
        /// narrows it.
        /// </summary>
        [Fact]
        public void VacancyApplicationsAreListedWithTheirCandidatesAndFilteredBySelection()
        {
            // LastDate is stored as year-month-day and is expected back as "31-05-2024", so the
            // API reformats dates to dd-MM-yyyy.
            int vacancy = Insert("INSERT INTO dbo.Career_Vacancy (BranchID, VacancyTitle, Post, LastDate) VALUES (@0, 'Maths teacher', 'PGT', '2024-05-31')", branchId);
            // GenderID 2 is expected to come back as "Female" further down.
            int asha = Insert("INSERT INTO dbo.Career_Candidate_Reg (Name, GenderID) VALUES ('Asha', 2)");
            int ravi = Insert("INSERT INTO dbo.Career_Candidate_Reg (Name, GenderID) VALUES ('Ravi', 1)");
            // Only the first application sets SelectedForNextRound. The second leaves it to the
            // column default, which is why it drops out of the filtered call.
            Insert("INSERT INTO dbo.Career_Vacancy_Applied (Vacancy_ID, Candidate_Reg_ID, SelectedForNextRound) VALUES (@0, @1, 1)", vacancy, asha);
            Insert("INSERT INTO dbo.Career_Vacancy_Applied (Vacancy_ID, Candidate_Reg_ID) VALUES (@0, @1)", vacancy, ravi);
            var career = Api.CareerVacancy._getInstance;

            // BranchID is a string on this BO, so the int is converted.
            var all = career.GetCareer_Vacancy_AppliedwithCandidate(new Bo.CareerVacancyBO { BranchID = branchId.ToString() });
            var selected = career.GetCareer_Vacancy_AppliedwithCandidate(new Bo.CareerVacancyBO { BranchID = branchId.ToString(), SelectedForNextRound = 1 });

            // The expected order is insertion order: Asha's application was inserted before
            // Ravi's.
            Assert.Equal(new[] { "Asha", "Ravi" }, all.responseObject.Select(a => a.Name));
            Assert.Equal("31-05-2024", all.responseObject[0].LastDate);
            var only = selected.responseObject.Single();
            Assert.Equal(new[] { "Asha", "Female", "Maths teacher" }, new[] { only.Name, only.GenderName, only.VacancyTitle });
        }

        /// <summary>
        /// A game is created and renamed, then assigned to the seeded student, and must then appear
        /// in both the admission lookup and the certificate.
        /// </summary>
        [Fact]
        public void GameIsSavedAssignedToAStudentAndCertified()
        {
            var games = Api.GameMaster._getInstance;
            // SchoolId carries the branch id for game saves, while the certificate call below uses
            // BranchId.
            Assert.Equal("1", games.SaveUpdateGame(new Bo.GameMaster { Action = "SAVE", SchoolId = branchId, GameName = "Chess", InsertedUserID = staffId }).responseCode);
            // The created game is read back through the assign-detail view. Single() also asserts
            // that the fresh branch has exactly one game.
            int gameId = games.GetAssignGameDetail(new Bo.GameMaster { Action = "GET", SchoolId = branchId }).responseObject[0].GameList.Single().GameId;
            games.SaveUpdateGame(new Bo.GameMaster { Action = "UPDATE", SchoolId = branchId, GameId = gameId, GameName = "Kabaddi" });

            // Assignment takes a list of student/game pairs. Here it carries one pair.
            var assigned = games.AssignGameToStudent(new Bo.GameMaster { GameList = new List<Bo.GameList> { new Bo.GameList { StudentId = studentId, GameId = gameId } } });
            // Finds the student by the admission number the constructor built, "ADM" plus the
            // branch id.
            var played = games.BindGame(new Bo.GameMaster { SchoolId = branchId, Adm = "ADM" + branchId });
            var certificate = games.GetStudentGameCertificate(new Bo.GameMaster { BranchId = branchId, GameId = gameId }).responseObject[0].GameList.Single();

            Assert.Equal("1", assigned.responseCode);
            Assert.Equal("Kabaddi", played.responseObject[0].GameList.Single().GameName);
            // The certificate row must carry the renamed game together with the class and branch
            // names joined from the seeded rows.
            Assert.Equal(new[] { "Asha Rao", "Kabaddi", "IX", "Other branch" }, new[] { certificate.StudentName, certificate.GameName, certificate.ClassMasterName, certificate.BranchName });
        }

        /// <summary>
        /// Only transactions inside the date range are reported, and each row is joined with
        /// student, class and section names.
        /// </summary>
        [Fact]
        public void OnlineTransactionsOfTheBranchAreReportedWithinTheDates()
        {
            // CreatedOn is set by the database clock, so it falls within today's range. The 2020
            // row must be excluded by the date filter.
            Insert("INSERT INTO dbo.OnlineTransaction (StudentId, Amount, tracking_id, order_status, CreatedOn) VALUES (@0, 1500, 'T1', 'Success', NOW())", studentId);
            Insert("INSERT INTO dbo.OnlineTransaction (StudentId, Amount, tracking_id, order_status, CreatedOn) VALUES (@0, 900, 'T0', 'Failure', '2020-01-01')", studentId);

            var report = Api.OnlineTransaction._getInstance.GetOnlineTransactionList(new Bo.OnlineTransactionBO { BranchId = branchId, FromDate = today, ToDate = today });

            var row = report.responseObject[0].transactionList.Single();
            Assert.Equal(new[] { "T1", "Asha Rao", "IX", "A" }, new[] { row.tracking_id, row.StudentName, row.ClassMasterName, row.SectionName });
            // Amount comes back as text. Parsing with the invariant culture makes the "."
            // separator work whatever the machine's locale is, so "1500.00" and "1500" both equal
            // 1500m.
            Assert.Equal(1500m, decimal.Parse(row.Amount, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Period master records go through save, update, list and delete, and the separate Period
        /// API lists the active ones.
        /// </summary>
        [Fact]
        public void PeriodMasterSavesUpdatesListsAndDeletesAndPeriodListsTheActiveOnes()
        {
            var periods = Api.PeriodMaster._getInstance;
            // No PeriodId means a new period. The same call updates when PeriodId is set (see the
            // call two lines down).
            Assert.Equal("1", periods.SaveUpdatePeriodMaster(new Bo.RequestPeriodMaster { BranchId = branchId, PeriodName = "First", StartTime = "08:00", EndTime = "08:40" }).responseCode);
            // Action GET on the combined get/delete method lists the branch's periods. Single()
            // also asserts the fresh branch has one period.
            int periodId = periods.GetDeletePeriodMasterList(new Bo.RequestPeriodMaster { Action = "GET", BranchId = branchId }).responseObject.Single().PeriodId;
            periods.SaveUpdatePeriodMaster(new Bo.RequestPeriodMaster { PeriodId = periodId, BranchId = branchId, PeriodName = "Zero", StartTime = "07:30", EndTime = "08:00" });
            var listed = periods.GetDeletePeriodMasterList(new Bo.RequestPeriodMaster { Action = "GET", BranchId = branchId, PeriodId = periodId }).responseObject.Single();
            // Uses the separate Period API with IsActive 1, so the updated period must count as
            // active without any activation step.
            var active = Api.Period._getInstance.GetPeriodAPI(new Bo.PeriodBO { BranchId = branchId, IsActive = 1 });

            // Times are compared as "HH:mm" strings, so the API is expected to return them in the
            // same form they were sent.
            Assert.Equal(new[] { "Zero", "07:30", "08:00", "Other branch" }, new[] { listed.PeriodName, listed.StartTime, listed.EndTime, listed.BranchName });
            Assert.Equal("Zero", active.responseObject[0].objectPeriodBO.Single().PeriodName);

            // With Action DELETE the method deletes and then returns what remains. The branch had
            // one period, so an empty list is expected.
            var deleted = periods.GetDeletePeriodMasterList(new Bo.RequestPeriodMaster { Action = "DELETE", BranchId = branchId, PeriodId = periodId });
            Assert.Equal("1", deleted.responseCode);
            Assert.Empty(deleted.responseObject);
        }

        /// <summary>
        /// Builds the chain that an exam needs: a subject, a class-subject link to the seeded
        /// class, and then the exam. It returns the exam id. finalStatus 1 stores "Finalized" and
        /// any other value stores "Pending".
        /// </summary>
        private int Exam(int finalStatus = 0)
        {
            int subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Physics')", branchId);
            int classSubject = Insert("INSERT INTO dbo.ClassSubjectMaster (ClassId, SubjectId) VALUES (@0, @1)", classId, subjectId);
            return Insert("INSERT INTO dbo.ExamMaster (BranchId, ExamName, ClassSubjectId, ExamStartDate, ExamStatus) VALUES (@0, 'Unit test', @1, '2024-07-01', @2)",
                          branchId, classSubject, finalStatus == 1 ? "Finalized" : "Pending");
        }

        /// <summary>
        /// Adds a module titled "Part A" to the exam. A type of 2 is expected to be listed as
        /// "Subjective" by GetExamModuleList.
        /// </summary>
        private int Module(int examId, int type = 1)
        {
            return Insert("INSERT INTO dbo.ModuleMaster (ExamId, ModuleTitle, ModuleType) VALUES (@0, 'Part A', @1)", examId, type);
        }

        /// <summary>
        /// Covers objective and subjective questions in two modules of one exam, from saving and
        /// importing through listing, summing and deleting.
        /// </summary>
        [Fact]
        public void QuestionsAreSavedImportedListedSummedAndDeleted()
        {
            int examId = Exam();
            // Both modules carry the title "Part A". They differ only by type, which is why the
            // module delete later still returns a module with that name.
            int objective = Module(examId), subjective = Module(examId, 2);
            var questions = Api.Questionare._getInstance;

            // CorrectOption "2" points to the second answer option, "4".
            questions.SaveUpdateQuestionare(new Bo.Questionare { ModuleID = objective, Question = "2+2?", AnswerOption1 = "3", AnswerOption2 = "4", CorrectOption = "2" });
            int questionId = questions.GetQuestionListNew(new Bo.Questionare { ModuleID = objective }).responseObject.Single().QuestionID;
            // Setting QuestionID turns this save into an update of the first question, so the
            // module still holds one question before the import.
            questions.SaveUpdateQuestionare(new Bo.Questionare { ModuleID = objective, QuestionID = questionId, Question = "3+1?", AnswerOption1 = "3", AnswerOption2 = "4", CorrectOption = "2" });
            // The import sends two rows. The second row has an empty question, and the listing
            // below shows that only "5-1?" was added, so the blank row is skipped.
            var imported = questions.ImportQuestion(new Bo.Questionare { ExamId = examId, ModuleID = objective, lstExcel = new List<Bo.ExcelQuestionareImport>
                { new Bo.ExcelQuestionareImport { Question = "5-1?", AnswerOption1 = "4", CorrectOption = "1" }, new Bo.ExcelQuestionareImport { Question = "" } } });
            // Subjective saves carry their own marks. This question is worth 5.
            questions.SaveUpdateQuestionareSubjective(new Bo.Questionare { ModuleID = subjective, Question = "Explain inertia", QuestionMark = 5 });
            questions.ImportQuestionSubjective(new Bo.QuestionareSubjective { ExamId = examId.ToString(), ModuleID = subjective,
                lstExcel = new List<Bo.ExcelQuestionareSubjectiveImport> { new Bo.ExcelQuestionareSubjectiveImport { Question = "State Ohm's law", QuestionMarks = "3" } } });

            Assert.Equal("1", imported.responseCode);
            // The objective module is expected to hold the updated question and the imported one,
            // in that order.
            Assert.Equal(new[] { "3+1?", "5-1?" }, questions.GetQuestionListExamModuleWise(new Bo.Questionare { ModuleID = objective }).responseObject.Select(q => q.Question));
            var modules = questions.GetExamModuleList(new Bo.Questionare { BranchId = branchId }).responseObject;
            // The summary is a text total per module. Objective: two questions worth 2 marks, so
            // one mark each. Subjective: 5 + 3 = 8 marks from the saved and imported questions.
            // The order puts the objective module first, so modules[1] is the subjective one.
            Assert.Equal(new[] { "2 Questions, 2 Marks", "2 Questions, 8 Marks" }, modules.Select(m => m.QuestionSummery));
            // The exam start date was inserted as year-month-day and is expected as "01-07-2024".
            // ModuleType 2 is expected as "Subjective".
            Assert.Equal(new[] { "Physics", "IX", "01-07-2024", "Subjective" }, new[] { modules[1].SubjectName, modules[1].ClassName, modules[1].ExamStartDate, modules[1].ModuleType });
            Assert.Equal(examId, questions.GetQuestionListExamModuleWiseSubjective(new Bo.Questionare { ModuleID = subjective }).responseObject[0].ExamId);

            // Deleting by QuestionID returns the module's remaining questions, so only the
            // imported one is left.
            var afterDelete = questions.GetDeleteQuestionList(new Bo.Questionare { Action = "DELETE", QuestionID = questionId });
            Assert.Equal(new[] { "5-1?" }, afterDelete.responseObject.Select(q => q.Question));
            // SelectedID is a comma-joined id list. For example, ids 41 and 42 give "41,42". Here
            // it collects every question in the subjective module, so the returned list must be
            // empty.
            var selected = questions.DeleteSelectedQuestionList(new Bo.Questionare { SelectedID = string.Join(",", questions.GetQuestionListNew(new Bo.Questionare { ModuleID = subjective }).responseObject.Select(q => q.QuestionID)) });
            Assert.Equal("1", selected.responseCode);
            Assert.Empty(selected.responseObject);
            // Deleting the subjective module returns the remaining modules. Only the objective
            // one, also titled "Part A", is left.
            Assert.Equal(new[] { "Part A" }, questions.GetDeleteModuleList(new Bo.Questionare { Action = "DELETE", ModuleID = subjective }).responseObject.Select(m => m.ModuleName));
        }

        /// <summary>
        /// Saving the same date twice updates the day instead of adding one. The date filter
        /// narrows the listing, and without it all days come back.
        /// </summary>
        [Fact]
        public void SchoolCalendarDaysAreSavedThenUpdatedAndListedWithinTheDates()
        {
            int category = Insert("INSERT INTO dbo.StaffCategoryMaster (StaffCategory) VALUES ('Teaching')");
            var calendar = Api.SchoolCalendar._getInstance;
            // Builds a working-hours entry for 1 April 2024 with the given day status. Both saves
            // use the same date and staff category, so the second save targets the same day.
            Func<string, Bo.Calendarlist> day = status => new Bo.Calendarlist { StaffCategoryId = category.ToString(), Date = "2024-04-01", Day_Status = status, Intime = "08:00", Outtime = "14:00" };

            // The first save adds two days: the working day from the helper and a holiday on the
            // 2nd with no times.
            Assert.Equal("1", calendar.SaveUpdateSchoolCalender(new Bo.SchoolCalendarBO { BranchId = branchId, Calendarlist = new List<Bo.Calendarlist> { day("Working"),
                new Bo.Calendarlist { StaffCategoryId = category.ToString(), Date = "2024-04-02", Day_Status = "Holiday" } } }).responseCode);
            // Saving 1 April again with "Half day" is expected to update that day. UpdateCount
            // then reads "1".
            calendar.SaveUpdateSchoolCalender(new Bo.SchoolCalendarBO { BranchId = branchId, Calendarlist = new List<Bo.Calendarlist> { day("Half day") } });
            var listed = calendar.GetSchoolCalander(new Bo.SchoolCalendarBO { BranchId = branchId, StaffcategoryId = category, FromDate = "2024-04-01", ToDate = "2024-04-01" });

            var first = listed.responseObject[0].Calendarlist.Single();
            // 1 April 2024 was a Monday. The date is sent as year-month-day but comes back as
            // dd-MM-yyyy, and the category name is joined in.
            Assert.Equal(new[] { "01-04-2024", "Monday", "Half day", "Teaching", "1" }, new[] { first.Date, first.WeekDayName, first.Day_Status, first.StaffCategory, first.UpdateCount });
            // Without a date or category filter, both saved days are counted, which confirms the
            // second save did not add a third row.
            Assert.Equal(2, calendar.GetSchoolCalander(new Bo.SchoolCalendarBO { BranchId = branchId }).RecordCount);
        }

        /// <summary>
        /// Covers a tender through save, update, status change, application listing and delete, and
        /// then a news item through save, update and get.
        /// </summary>
        [Fact]
        public void TenderIsSavedUpdatedListedWithApplicationsAndDeleted_AndNewsIsSaved()
        {
            var tenders = Api.Tender._getInstance;
            // Each save returns the branch's tender list. After the first save it holds one
            // tender, whose id is kept as the tender that will receive an application.
            var saved = tenders.SaveUpdateGetTender(new Bo.TenderBO { Action = "save", BranchId = branchId, TenderName = "Desks", ItemPrice = "500", LastDate = "31-12-2024" });
            int applied = saved.responseObject.Single().Tender_Id;
            // After the second save the list holds both tenders, and Last() takes the newest one.
            // That tender gets no application and is deleted later.
            int open = tenders.SaveUpdateGetTender(new Bo.TenderBO { Action = "save", BranchId = branchId, TenderName = "Buses", LastDate = "31-12-2024" }).responseObject.Last().Tender_Id;
            tenders.SaveUpdateGetTender(new Bo.TenderBO { Action = "update", BranchId = branchId, Tender_Id = applied, TenderName = "Desks and chairs", LastDate = "15-01-2025" });
            // The status result is read below with First(), which is expected to be the updated
            // tender that received the application.
            var status = tenders.SaveUpdateGetTender(new Bo.TenderBO { Action = "updatestatus", BranchId = branchId, Tender_Id = applied, Status = "Closed" });
            int company = Insert("INSERT INTO dbo.tb_Company_Reg (Company_Name, GST) VALUES ('Wood Works', '07AAA')");
            // The application links the company to the first tender with a quoted price, which is
            // stored as text.
            Insert("INSERT INTO dbo.tb_Tender_Applied (Tender_Id, Company_Reg_Id, TenderPrice) VALUES (@0, @1, '45000')", applied, company);

            // This call is expected to return one entry that splits tenders into those with
            // applications and company details and those without. The first tender goes in the
            // first group and the second in the second.
            var withCompanies = tenders.gettb_Tender_AppliedCompany(new Bo.TenderBO { BranchId = branchId }).responseObject.Single();
            // Deletes the tender with no application. The remaining list must then contain only
            // the tender that has one.
            var deleted = tenders.SaveUpdateGetTender(new Bo.TenderBO { Action = "delete", BranchId = branchId, Tender_Id = open });

            var first = status.responseObject.First();
            Assert.Equal(new[] { "Desks and chairs", "Closed", "15-01-2025" }, new[] { first.TenderName, first.Status, first.LastDate });
            var application = withCompanies.TenderListWithAppliedandCompanyDetails.Single();
            Assert.Equal(new[] { "Wood Works", "45000", "Desks and chairs" }, new[] { application.Company_Name, application.TenderPrice, application.TenderName });
            Assert.Equal(open, withCompanies.TenderListanother.Single().Tender_Id);
            Assert.Equal(new[] { applied }, deleted.responseObject.Select(t => t.Tender_Id));

            // News items travel inside a TenderNews list on the TenderBO and are filtered by
            // branch and CategoryCode. The save returns the item with its new Tender_News_ID.
            var news = tenders.SaveUpdateGetTender_News(new Bo.TenderBO { Action = "save", TenderNews = new List<Bo.TenderNews>
                { new Bo.TenderNews { BranchId = branchId, CategoryCode = 2, Title = "Bids open", Date = "01-06-2024" } } });
            var newsItem = news.responseObject[0].TenderNews.Single();
            tenders.SaveUpdateGetTender_News(new Bo.TenderBO { Action = "update", TenderNews = new List<Bo.TenderNews>
                { new Bo.TenderNews { BranchId = branchId, CategoryCode = 2, Tender_News_ID = newsItem.Tender_News_ID, Title = "Bids closed", Date = "02-06-2024" } } });
            // Get takes its filters from the single list entry, so the same BranchId and
            // CategoryCode must be used again.
            var listed = tenders.SaveUpdateGetTender_News(new Bo.TenderBO { Action = "get", TenderNews = new List<Bo.TenderNews> { new Bo.TenderNews { BranchId = branchId, CategoryCode = 2 } } });
            Assert.Equal(new[] { "Bids closed", "02-06-2024" }, new[] { listed.responseObject[0].TenderNews.Single().Title, listed.responseObject[0].TenderNews.Single().Date });
        }

        /// <summary>
        /// Inserts a route into the transport schema for the seeded branch and returns its id.
        /// </summary>
        private int Route(string name)
        {
            return Insert("INSERT INTO transport.RouteMaster (BranchId, RouteName) VALUES (@0, @1)", branchId, name);
        }

        /// <summary>
        /// GetTransportList both lists and deletes, depending on Common.Action. After a delete, GET
        /// for the same id must return nothing.
        /// </summary>
        [Fact]
        public void RouteIsListedAndDeleted()
        {
            string name = Unique("Route");
            int routeId = Route(name);
            var transport = Api.Transport._getInstance;

            Assert.Equal(name, transport.GetTransportList(new Bo.Transport { TransportId = routeId }, new Bo.Common { Action = "GET" }).responseObject.Single().TransportName);
            Assert.Equal("1", transport.GetTransportList(new Bo.Transport { TransportId = routeId }, new Bo.Common { Action = "DELETE" }).responseCode);
            Assert.Empty(transport.GetTransportList(new Bo.Transport { TransportId = routeId }, new Bo.Common { Action = "GET" }).responseObject);
        }

        /// <summary>
        /// Both terminals are linked to the route through RouteTerminalRelation. Deleting with a
        /// TerminalId removes only that terminal's link and returns the ones left.
        /// </summary>
        [Fact]
        public void TerminalsOfARouteAreListedAndOneIsTakenOff()
        {
            int routeId = Route(Unique("Route"));
            int gate = Insert("INSERT INTO transport.TerminalMaster (BranchId, TerminalName) VALUES (@0, 'Gate')", branchId);
            int park = Insert("INSERT INTO transport.TerminalMaster (BranchId, TerminalName) VALUES (@0, 'Park')", branchId);
            foreach (int terminal in new[] { gate, park })
                Insert("INSERT INTO transport.RouteTerminalRelation (BranchId, RouteMasterId, TerminalMasterId) VALUES (@0, @1, @2)", branchId, routeId, terminal);
            var terminals = Api.Terminal._getInstance;

            // TransportId carries the route id here, in the same way as in the transport API.
            var listed = terminals.GetTerminalList(new Bo.Terminal { TransportId = routeId }, new Bo.Common { Action = "GET" });
            var removed = terminals.GetTerminalList(new Bo.Terminal { TransportId = routeId, TerminalId = gate }, new Bo.Common { Action = "DELETE" });

            Assert.Equal(new[] { "Gate", "Park" }, listed.responseObject.Select(t => t.TerminalName));
            Assert.Equal("1", removed.responseCode);
            Assert.Equal(new[] { "Park" }, removed.responseObject.Select(t => t.TerminalName));
        }

        /// <summary>
        /// Creates a Maths subject and links it to the seeded class, returning the class-subject id
        /// that timetable assignments refer to.
        /// </summary>
        private int ClassSubject()
        {
            int subjectId = Insert("INSERT INTO dbo.SubjectMaster (BranchId, SubjectName) VALUES (@0, 'Maths')", branchId);
            return Insert("INSERT INTO dbo.ClassSubjectMaster (ClassId, SubjectId) VALUES (@0, @1)", classId, subjectId);
        }

        /// <summary>
        /// Builds one timetable row per day code, all for the same staff, section, class subject
        /// and period, and saves them in a single call. With days "1" and "3" it sends two rows.
        /// </summary>
        private Bo.ResponseTimetableSaveBO AssignPeriod(int periodId, int classSubject, params string[] days)
        {
            return Api.TimetableSave._getInstance.SavePeriodToStaffAPI(new Bo.TimetableSaveBO
            {
                InsertedUserID = staffId,
                PeriodDayIdList = days.Select(d => new Bo.TeacherPeriodDayIdList { StaffId = staffId, ClassSectionId = sectionId, ClassSubjectId = classSubject, PeriodId = periodId, DayCode = d }).ToList()
            });
        }

        [Fact]
        public void PeriodAssignedToStaffIsListedInTheStaffTimetable()
        {
            int periodId = Insert("INSERT INTO dbo.PeriodMaster (BranchId, PeriodName) VALUES (@0, 'First')", branchId);

            // Day codes "1" and "3" are expected to come back as Monday and Wednesday.
            var saved = AssignPeriod(periodId, ClassSubject(), "1", "3");
            // Looks the timetable up by staff only, so both assigned days appear in the list.
            var detail = Api.Timetable._getInstance.GetStaffPeriodDayAPI(new Bo.TimetableBO { StaffId = staffId });

            Assert.Equal("1", saved.responseCode);
            Assert.Equal(new[] { "Monday", "Wednesday" }, detail.responseObject[0].objectStaffPeriodDayList.Select(p => p.DayName));
            var first = detail.responseObject[0].objectStaffPeriodDayList[0];
            // Each entry is expected to join subject, class, section and period names from the
            // rows the helpers created.
            Assert.Equal(new[] { "Maths", "IX", "A", "First" }, new[] { first.SubjectName, first.ClassName, first.SectionName, first.PeriodName });
        }

        /// <summary>
        /// Only active staff of the requested category are listed, and each comes with the
        /// designation and category names.
        /// </summary>
        [Fact]
        public void StaffOfACategoryAreListedForTheTimetable()
        {
            int teaching = Insert("INSERT INTO dbo.StaffCategoryMaster (StaffCategory) VALUES ('Teaching')");
            int designation = Insert("INSERT INTO dbo.DesignationMaster (BranchId, DesignationName) VALUES (@0, 'TGT')", branchId);
            int teacher = Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, StaffCategoryId, DesignationId) VALUES (@0, 'Ira Sen', @1, @2)", branchId, teaching, designation);
            // This second teacher is inactive (IsActive 0). The IsActive 1 filter must exclude
            // them, which leaves a single row.
            Insert("INSERT INTO dbo.StaffMaster (BranchId, StaffName, StaffCategoryId, IsActive) VALUES (@0, 'Left Sen', @1, 0)", branchId, teaching);

            var listed = Api.Timetable._getInstance.GetStaffTimetableAPI(new Bo.TimetableBO { BranchId = branchId, IsActive = 1, StaffCategoryId = teaching });

            var staff = listed.responseObject[0].objectTimetableBO.Single();
            // Compared as an object array because the staff id is an int while the other fields
            // are strings.
            Assert.Equal(new object[] { teacher, "TGT", "Teaching" }, new object[] { staff.StaffId, staff.DesignationName, staff.StaffCategory });
        }

        /// <summary>
        /// The day-wise timetable returns only the periods of the requested day, and a day with
        /// none comes back refused with no records.
        /// </summary>
        [Fact]
        public void DayWiseTimetableListsThePeriodsOfThatDayOnly()
        {
            int periodId = Insert("INSERT INTO dbo.PeriodMaster (BranchId, PeriodName) VALUES (@0, 'Second')", branchId);
            // Day code "2" is expected to be reported as Tuesday.
            AssignPeriod(periodId, ClassSubject(), "2");
            var dayWise = Api.TimeTableDayWise._getInstance;

            var tuesday = dayWise.GetTimeTableDayWise(new Bo.TimeTableDayWiseBO { BranchId = branchId, DayCode = 2 });
            var friday = dayWise.GetTimeTableDayWise(new Bo.TimeTableDayWiseBO { BranchId = branchId, DayCode = 5 });

            // The day-wise result arrives as a JSON array string in dtasstring, so it is parsed
            // with JArray and read by column name.
            var row = JArray.Parse(tuesday.responseObject[0].dtasstring).Single();
            Assert.Equal(new[] { "Second", "Neha Gupta", "Maths", "Tuesday" }, new[] { (string)row["PeriodName"], (string)row["StaffName"], (string)row["SubjectName"], (string)row["DayName"] });
            // Friday (code 5) has no assignments, and the API is expected to report that as
            // responseCode "0" with a RecordCount of 0.
            Assert.Equal("0", friday.responseCode);
            Assert.Equal(0, friday.RecordCount);
        }

        [Fact]
        public void WhatsappMessageIsSavedUpdatedAndListedForTheBranchAndTheAdmin()
        {
            var messages = Api.WhatsappMessage._getInstance;
            // Wraps each call in a single-entry list under the given Action, since save, update,
            // statusupdate and get all share one method.
            Func<string, Bo.Whatsapp, Bo.ResponseWhatsappMessageBO> call = (action, w) =>
                messages.SaveUpdateGetWhatsappMessage(new Bo.WhatsappMessageBO { Action = action, ObjectWhatsappList = new List<Bo.Whatsapp> { w } });

            // The save returns the stored message, and its WhatsappId is used for the update and
            // the status change.
            int id = call("save", new Bo.Whatsapp { BranchId = branchId, MessageFromPage = "Contact", FromMobile = "9000000002", Message = "Admission?" })
                .responseObject[0].ObjectWhatsappList.Single().WhatsappId;
            call("update", new Bo.Whatsapp { WhatsappId = id, BranchId = branchId, MessageFromPage = "Contact", FromMobile = "9000000002", Message = "Admission in IX?" });
            // The status update sends only the id and the new status. The listing must still show
            // the updated text and branch.
            call("statusupdate", new Bo.Whatsapp { WhatsappId = id, Status = "Replied" });
            // Lists by branch and today's date range, and the message is expected with the branch
            // name joined in.
            var listed = call("get", new Bo.Whatsapp { BranchId = branchId, FromDate = today, ToDate = today });
            // The admin listing is a separate method. It must return the same message for the
            // branch.
            var admin = messages.GetAdminWhatsappMessage(new Bo.WhatsappMessageBO { Action = "GET", ObjectWhatsappList = new List<Bo.Whatsapp> { new Bo.Whatsapp { BranchId = branchId } } });

            var message = listed.responseObject[0].ObjectWhatsappList.Single();
            Assert.Equal(new[] { "Admission in IX?", "Replied", "Other branch" }, new[] { message.Message, message.Status, message.BranchName });
            Assert.Equal(id, admin.responseObject[0].ObjectWhatsappList.Single().WhatsappId);
        }

        /// <summary>
        /// A bulk message saved for the class must be listed within today's range, with the class
        /// name joined in.
        /// </summary>
        [Fact]
        public void BulkWhatsappMessageIsSavedAndListedWithItsClass()
        {
            var bulk = Api.WhatsappMessageBulk._getInstance;
            bulk.SaveUpdateGetWhatsappMessageBulk(new Bo.WhatsappMessageBulkBO { Action = "save", ObjectWhatsappBulkList = new List<Bo.WhatsappBulk>
                { new Bo.WhatsappBulk { BranchId = branchId, ParentsMobile = "9000000001", StudentName = "Asha Rao", ClassId = classId, Message = "PTM on Monday" } } });

            var listed = bulk.SaveUpdateGetWhatsappMessageBulk(new Bo.WhatsappMessageBulkBO { Action = "get", ObjectWhatsappBulkList = new List<Bo.WhatsappBulk>
                { new Bo.WhatsappBulk { BranchId = branchId, FromDate = today, ToDate = today } } });

            var sent = listed.responseObject[0].ObjectWhatsappBulkList.Single();
            Assert.Equal(new[] { "PTM on Monday", "IX", "Asha Rao" }, new[] { sent.Message, sent.ClassName, sent.StudentName });
        }

        /// <summary>
        /// Enquiries are listed by branch, class and today's date range.
        /// </summary>
        [Fact]
        public void EnquiriesOfTheClassAreListedForWhatsapp()
        {
            Insert("INSERT INTO dbo.StudentEnquiryMaster (BranchId, StudentName, ClassIdEnquiryFor, MobileNo1, AdmissionType) VALUES (@0, 'Kiran', @1, '9000000003', 'New')", branchId, classId);
            // This enquiry has class 0, so the class filter must leave it out. Only the first
            // enquiry is expected.
            Insert("INSERT INTO dbo.StudentEnquiryMaster (BranchId, StudentName, ClassIdEnquiryFor, AdmissionType) VALUES (@0, 'Other class', 0, 'New')", branchId);

            var listed = Api.WhatsappMessageStudent._getInstance.SaveUpdateGetWhatsappMessageStudent(new Bo.WhatsappMessageStudentBO { Action = "GET",
                ObjectWhatsappStudentList = new List<Bo.WhatsappStudent> { new Bo.WhatsappStudent { BranchId = branchId, ClassIdEnquiryFor = classId, FromDate = today, ToDate = today } } });

            var enquiry = listed.responseObject[0].ObjectWhatsappStudentList.Single();
            // ClassEnquiryFor is expected to be the class name that matches ClassIdEnquiryFor.
            Assert.Equal(new[] { "Kiran", "IX", "9000000003" }, new[] { enquiry.StudentName, enquiry.ClassEnquiryFor, enquiry.MobileNo1 });
        }

        [Fact]
        public void WhatsappTemplateIsSavedUpdatedAndItsStatusChanged()
        {
            var templates = Api.WhatsappMessageTemplate._getInstance;
            // Works like the wrapper in the message test: each call sends a single template under
            // the given Action.
            Func<string, Bo.WhatsappTemplate, Bo.ResponseWhatsappMessageTemplateBO> call = (action, t) =>
                templates.SaveUpdateGetWhatsappMessageTemplate(new Bo.WhatsappMessageTemplateBO { Action = action, ObjectWhatsappTemplateList = new List<Bo.WhatsappTemplate> { t } });

            int id = call("save", new Bo.WhatsappTemplate { BranchId = branchId, Message = "Fee due" }).responseObject[0].ObjectWhatsappTemplateList.Single().WhatsappId;
            call("update", new Bo.WhatsappTemplate { WhatsappId = id, BranchId = branchId, Message = "Fee due on 10th" });
            // The status update's own result is checked. It must show the text from the update
            // together with the new status.
            var status = call("statusupdate", new Bo.WhatsappTemplate { WhatsappId = id, Status = "Inactive" });

            var template = status.responseObject[0].ObjectWhatsappTemplateList.Single();
            Assert.Equal(new[] { "Fee due on 10th", "Inactive" }, new[] { template.Message, template.Status });
        }

        // ---------------------------------------------------------------- rules and error branches

        [Fact]
        public void UnknownIdsAndEmptyRequiredValuesAreRefused()
        {
            // Each assertion below expects responseCode "0" for an id the tests expect to match no
            // row (-1), a blank required value, or a duplicate name.
            var common = new Bo.Common { Action = "GET" };
            int typeId = Insert("INSERT INTO dbo.BRTypeMaster (BRTypeName) VALUES (@0)", Unique("Type"));
            string taken = Unique("Taken");
            // Saves a relation name once, so the later save with the same name and type is a
            // duplicate.
            Api.BusinessRelation._getInstance.SaveUpdateStudentBR(new Bo.BusinessRelation { BRTypeId = typeId, BRName = taken }, common);

            Assert.Equal("0", Api.AlumniRegistration._getInstance.UpdateAlumniRegistrationStatus(new Bo.AlumniRegistrationBO { Alumni_Reg_ID = "-1", Status = "Approved" }).responseCode);
            // An event name made only of whitespace is expected to be refused, not just an empty
            // one.
            Assert.Equal("0", Api.AlumniRegistration._getInstance.GetSaveUpdateAlumniEvent(new Bo.AlumniRegistrationBO { Action = "save", BranchId = branchId, EventName = " " }).responseCode);
            Assert.Equal("0", Api.BatchManagement._getInstance.ChangeBatch(new Bo.BatchManagement { BatchMasterId = -1 }).responseCode);
            // A real student with a class id of -1 tests the class check on its own.
            Assert.Equal("0", Api.BatchManagement._getInstance.MoveStudentClasswise(new Bo.BatchManagement { StudentIdList = studentId.ToString(), ToClassId = -1 }).responseCode);
            Assert.Equal("0", Api.BusinessRelation._getInstance.SaveUpdateStudentBR(new Bo.BusinessRelation { BRTypeId = -1, BRName = Unique("X") }, common).responseCode);
            // The same name under the same type as the save above is expected to be refused.
            Assert.Equal("0", Api.BusinessRelation._getInstance.SaveUpdateStudentBR(new Bo.BusinessRelation { BRTypeId = typeId, BRName = taken }, common).responseCode);
            Assert.Equal("0", Api.BusinessRelation._getInstance.GetDeleteBRList(new Bo.BusinessRelation { BRId = -1 }, new Bo.Common { Action = "DELETE" }).responseCode);
            Assert.Equal("0", Api.Tender._getInstance.SaveUpdateGetTender(new Bo.TenderBO { Action = "delete", BranchId = branchId, Tender_Id = -1 }).responseCode);
            Assert.Equal("0", Api.Transport._getInstance.GetTransportList(new Bo.Transport { TransportId = -1 }, new Bo.Common { Action = "DELETE" }).responseCode);
            // An empty template message is expected to be refused on save.
            Assert.Equal("0", Api.WhatsappMessageTemplate._getInstance.SaveUpdateGetWhatsappMessageTemplate(new Bo.WhatsappMessageTemplateBO { Action = "save",
                ObjectWhatsappTemplateList = new List<Bo.WhatsappTemplate> { new Bo.WhatsappTemplate { BranchId = branchId, Message = "" } } }).responseCode);
            Assert.Equal("0", Api.WhatsappMessage._getInstance.SaveUpdateGetWhatsappMessage(new Bo.WhatsappMessageBO { Action = "statusupdate",
                ObjectWhatsappList = new List<Bo.Whatsapp> { new Bo.Whatsapp { WhatsappId = -1, Status = "Replied" } } }).responseCode);
        }

        /// <summary>
        /// The same game or period name is refused within a branch but accepted in a newly created
        /// branch.
        /// </summary>
        [Fact]
        public void NamesAreUniqueWithinTheirBranchOrSchool()
        {
            var games = Api.GameMaster._getInstance;
            var periods = Api.PeriodMaster._getInstance;
            games.SaveUpdateGame(new Bo.GameMaster { Action = "SAVE", SchoolId = branchId, GameName = "Chess" });
            periods.SaveUpdatePeriodMaster(new Bo.RequestPeriodMaster { BranchId = branchId, PeriodName = "First" });
            // A second branch is needed so the same names can be saved again without a clash.
            int otherBranch = Insert("INSERT INTO dbo.BranchMaster (BranchName) VALUES ('Second branch')");

            Assert.Equal("0", games.SaveUpdateGame(new Bo.GameMaster { Action = "SAVE", SchoolId = branchId, GameName = "Chess" }).responseCode);
            Assert.Equal("1", games.SaveUpdateGame(new Bo.GameMaster { Action = "SAVE", SchoolId = otherBranch, GameName = "Chess" }).responseCode);
            Assert.Equal("0", periods.SaveUpdatePeriodMaster(new Bo.RequestPeriodMaster { BranchId = branchId, PeriodName = "First" }).responseCode);
            Assert.Equal("1", periods.SaveUpdatePeriodMaster(new Bo.RequestPeriodMaster { BranchId = otherBranch, PeriodName = "First" }).responseCode);
        }

        /// <summary>
        /// Duplicate assignments collapse to one, an unknown game is refused, and a deleted game is
        /// no longer offered.
        /// </summary>
        [Fact]
        public void GameIsAssignedToAStudentOnceAndDeletedGameIsNoLongerOffered()
        {
            var games = Api.GameMaster._getInstance;
            games.SaveUpdateGame(new Bo.GameMaster { Action = "SAVE", SchoolId = branchId, GameName = "Hockey" });
            int gameId = games.GetAssignGameDetail(new Bo.GameMaster { Action = "GET", SchoolId = branchId }).responseObject[0].GameList.Single().GameId;
            var row = new Bo.GameList { StudentId = studentId, GameId = gameId };

            // The same pair is sent twice in one call and then once more in a second call. The
            // certificate check below expects a single assignment.
            games.AssignGameToStudent(new Bo.GameMaster { GameList = new List<Bo.GameList> { row, row } });
            games.AssignGameToStudent(new Bo.GameMaster { GameList = new List<Bo.GameList> { row } });
            var unknown = games.AssignGameToStudent(new Bo.GameMaster { GameList = new List<Bo.GameList> { new Bo.GameList { StudentId = studentId, GameId = -1 } } });
            // The game is deleted after it was assigned. BindGame then offers no games, while the
            // certificate still lists one row.
            games.SaveUpdateGame(new Bo.GameMaster { Action = "DELETE", SchoolId = branchId, GameId = gameId });

            Assert.Single(games.GetStudentGameCertificate(new Bo.GameMaster { BranchId = branchId }).responseObject[0].GameList);
            Assert.Equal("0", unknown.responseCode);
            Assert.Empty(games.BindGame(new Bo.GameMaster { SchoolId = branchId }).responseObject[0].GameList);
            // A class id of -1 is expected to make the certificate call report "0".
            Assert.Equal("0", games.GetStudentGameCertificate(new Bo.GameMaster { BranchId = branchId, ClassId = -1 }).responseCode);
        }

        /// <summary>
        /// While an exam is finalized, question saves, imports and module deletes are refused.
        /// Reopening it lets them through again.
        /// </summary>
        [Fact]
        public void FinalizedExamRefusesQuestionChangesUntilItIsReopened()
        {
            int examId = Exam();
            int moduleId = Module(examId);
            var questions = Api.Questionare._getInstance;
            var question = new Bo.Questionare { ModuleID = moduleId, Question = "1+1?", CorrectOption = "1" };

            // ExamStatus "1" finalizes the exam. Reason and UserId are sent with it.
            Assert.Equal("1", questions.FinalizeUnfinalizeExam(new Bo.Questionare { ExamId = examId, ExamStatus = "1", Reason = "Ready", UserId = staffId }).responseCode);
            // Finalizing an exam that is already finalized is expected to be refused.
            Assert.Equal("0", questions.FinalizeUnfinalizeExam(new Bo.Questionare { ExamId = examId, ExamStatus = "1" }).responseCode);
            Assert.Equal("0", questions.SaveUpdateQuestionare(question).responseCode);
            Assert.Equal("0", questions.ImportQuestion(new Bo.Questionare { ExamId = examId, ModuleID = moduleId,
                lstExcel = new List<Bo.ExcelQuestionareImport> { new Bo.ExcelQuestionareImport { Question = "2+2?" } } }).responseCode);
            Assert.Equal("0", questions.GetDeleteModuleList(new Bo.Questionare { Action = "DELETE", ModuleID = moduleId }).responseCode);

            // ExamStatus "0" reopens the exam. After that, the same question that was refused
            // before must save.
            Assert.Equal("1", questions.FinalizeUnfinalizeExam(new Bo.Questionare { ExamId = examId, ExamStatus = "0", Reason = "Typo" }).responseCode);
            Assert.Equal("1", questions.SaveUpdateQuestionare(question).responseCode);
            Assert.Equal("0", questions.FinalizeUnfinalizeExam(new Bo.Questionare { ExamId = -1, ExamStatus = "1" }).responseCode);
            Assert.Equal("0", questions.SaveUpdateQuestionare(new Bo.Questionare { ModuleID = -1, Question = "?" }).responseCode);
            // An import into an exam id of -1 is refused even with an empty row list.
            Assert.Equal("0", questions.ImportQuestion(new Bo.Questionare { ExamId = -1, ModuleID = moduleId, lstExcel = new List<Bo.ExcelQuestionareImport>() }).responseCode);
        }

        /// <summary>
        /// A reset succeeds only while the student has answers to clear. Once done, a second reset
        /// is refused.
        /// </summary>
        [Fact]
        public void StudentExamIsResetOnlyWhenTheStudentAnswered()
        {
            int moduleId = Module(Exam());
            // Seeds an answer, a completed attempt and a current-question pointer, so the reset
            // has rows to clear.
            int questionId = Insert("INSERT INTO dbo.QuestionMaster (ModuleId, Question, CorrectOption) VALUES (@0, '2+2?', '2')", moduleId);
            Insert("INSERT INTO dbo.StudentAnswer (StudentId, ModuleId, QuestionId, SelectedAnswer) VALUES (@0, @1, @2, '2')", studentId, moduleId, questionId);
            Insert("INSERT INTO dbo.StudentModuleAttempt (ModuleId, StudentId, IsCompleted) VALUES (@0, @1, 1)", moduleId, studentId);
            Insert("INSERT INTO dbo.ModuleCurrentQuestion (ModuleID, QuestionID, StudentID) VALUES (@0, @1, @2)", moduleId, questionId, studentId);
            var questions = Api.Questionare._getInstance;

            Assert.Equal("1", questions.ResetExamStudentwise(new Bo.Questionare { StudentID = studentId, ModuleID = moduleId }).responseCode);
            Assert.Equal("0", questions.ResetExamStudentwise(new Bo.Questionare { StudentID = studentId, ModuleID = moduleId }).responseCode);
            // The count is compared as a long, so Scalar must return a 64-bit value here, and it
            // must be zero once the reset has cleared the pointer.
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM dbo.ModuleCurrentQuestion q WHERE q.StudentID = @0", studentId));
            // After the reset the student can answer again. Enrollment carries the student id.
            Assert.Equal("1", Api.Exam._getInstance.SaveQuestionAnswer(new Bo.SelectedAnswer { Enrollment = studentId, QuestionID = questionId, Answer = "2" }).responseCode);
        }

        /// <summary>
        /// A period that is used in a timetable is refused on delete and stays in the returned
        /// list.
        /// </summary>
        [Fact]
        public void PeriodUsedInTheTimetableIsNotDeleted()
        {
            int periodId = Insert("INSERT INTO dbo.PeriodMaster (BranchId, PeriodName) VALUES (@0, 'Third')", branchId);
            // Assigns the period on day code "4", so a timetable row refers to it.
            AssignPeriod(periodId, ClassSubject(), "4");

            var refused = Api.PeriodMaster._getInstance.GetDeletePeriodMasterList(new Bo.RequestPeriodMaster { Action = "DELETE", BranchId = branchId, PeriodId = periodId });

            Assert.Equal("0", refused.responseCode);
            Assert.Single(refused.responseObject);
        }

        /// <summary>
        /// Assigning the same period and class subject in a second call is refused, even for a
        /// different day.
        /// </summary>
        [Fact]
        public void SameClassSubjectCannotBeTaughtTwiceInOnePeriod()
        {
            int periodId = Insert("INSERT INTO dbo.PeriodMaster (BranchId, PeriodName) VALUES (@0, 'Fourth')", branchId);
            int classSubject = ClassSubject();

            Assert.Equal("1", AssignPeriod(periodId, classSubject, "1").responseCode);
            Assert.Equal("0", AssignPeriod(periodId, classSubject, "2").responseCode);
        }

    }
}
