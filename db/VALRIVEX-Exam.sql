-- VALRIVEX-Exam: online exams (exam, modules, questions, enrolment, answers, results), quizzes
-- (qualified students, winners, reports), refer winners, exam seating rooms, the question bank,
-- question papers and the study question bank.

-- The exams (dbo.ExamMaster) and quiz winners (quiz.QuizResult) are in Common.sql.

-- A module (section) of an exam. TimeType 2: time per question, 1: time for the module.
-- ModuleType 1: objective, 2: subjective.
CREATE TABLE IF NOT EXISTS dbo.ModuleMaster (
  ModuleId INT AUTO_INCREMENT PRIMARY KEY,
  ExamId INT NOT NULL,
  ModuleTitle VARCHAR(200) NOT NULL,
  NoOfQuestion INT NOT NULL DEFAULT 0,
  QuestionMark INT NOT NULL DEFAULT 1,
  TimeType INT NOT NULL DEFAULT 0,
  QuestionWiseTime INT NOT NULL DEFAULT 0,
  ModuleWiseTime INT NOT NULL DEFAULT 0,
  IsNegativeMarking INT NOT NULL DEFAULT 0,
  NegativeMarkingPercentage INT NOT NULL DEFAULT 0,
  ModuleType INT NOT NULL DEFAULT 1,
  IsActive TINYINT NOT NULL DEFAULT 1,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A question of a module. CorrectOption is the number (1..4) of the right option.
CREATE TABLE IF NOT EXISTS dbo.QuestionMaster (
  QuestionId INT AUTO_INCREMENT PRIMARY KEY,
  ModuleId INT NOT NULL,
  Question TEXT NOT NULL,
  AnswerOption1 VARCHAR(1000) NULL,
  AnswerOption2 VARCHAR(1000) NULL,
  AnswerOption3 VARCHAR(1000) NULL,
  AnswerOption4 VARCHAR(1000) NULL,
  CorrectOption VARCHAR(20) NULL,
  QuestionImage VARCHAR(500) NULL,
  WebURL VARCHAR(500) NULL,
  QuestionMarks INT NOT NULL DEFAULT 1,
  QuestionBankId INT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The students enrolled in an exam.
CREATE TABLE IF NOT EXISTS dbo.ExamEnrollment (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ExamId INT NOT NULL,
  StudentId INT NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL
);

-- A student's attempt at a module: started when the questions are first fetched, completed
-- when the module is submitted.
CREATE TABLE IF NOT EXISTS dbo.StudentModuleAttempt (
  AutoId INT AUTO_INCREMENT PRIMARY KEY,
  ModuleId INT NOT NULL,
  StudentId INT NOT NULL,
  StartedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CompletedOn DATETIME NULL,
  IsCompleted TINYINT NOT NULL DEFAULT 0
);

-- A student's answer to a question, with the marks it earned and the checker's remarks (IsChecked,
-- CheckedBy, CheckedOn: marked by a checker, VALRIVEX-Student-2's module checking).
CREATE TABLE IF NOT EXISTS dbo.StudentAnswer (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  QuestionId INT NOT NULL,
  ModuleId INT NOT NULL,
  SelectedAnswer TEXT NULL,
  TimeConsumed INT NOT NULL DEFAULT 0,
  IsCorrect TINYINT NOT NULL DEFAULT 0,
  MarksObtained DECIMAL(8,2) NOT NULL DEFAULT 0,
  CheckedAnswer VARCHAR(1000) NULL,
  CheckerComment VARCHAR(1000) NULL,
  IsChecked TINYINT NOT NULL DEFAULT 0,
  CheckedBy INT NULL,
  CheckedOn DATETIME NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);

-- The question a student is on in a module.
CREATE TABLE IF NOT EXISTS dbo.ModuleCurrentQuestion (
  Idnum INT AUTO_INCREMENT PRIMARY KEY,
  ModuleID INT NOT NULL,
  QuestionID INT NOT NULL,
  StudentID INT NOT NULL,
  InsertUserID INT NULL,
  InsertDateTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The question API's request/response log.
CREATE TABLE IF NOT EXISTS dbo.QuestionLog (
  LogId INT AUTO_INCREMENT PRIMARY KEY,
  APIRequest TEXT NULL,
  APIResponse TEXT NULL,
  RequestTimeStemp VARCHAR(50) NULL,
  ResponseTimeStemp VARCHAR(50) NULL,
  RequestModuleId INT NULL,
  RequestStudent INT NULL,
  RequestQuestionNo INT NULL,
  ResponseModuleId INT NULL,
  ResponseQuestionId INT NULL,
  ResponseQuestionNo INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- What the quiz app shows about itself, and which students accepted its terms.
CREATE TABLE IF NOT EXISTS quiz.QuizAbout (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Description TEXT NULL,
  Image VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS quiz.TermsAccepted (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  BranchId INT NULL,
  IsAccepted INT NOT NULL DEFAULT 0,
  ReferalCode VARCHAR(50) NULL,
  CreatedBy BIGINT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- The quiz winner notifications sent to students.
CREATE TABLE IF NOT EXISTS quiz.QuizNotification (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ExamId INT NULL,
  StudentId INT NOT NULL,
  SentNotification VARCHAR(50) NULL,
  NotificationResponse TEXT NULL,
  Message TEXT NULL,
  Title VARCHAR(500) NULL,
  PageUrl VARCHAR(500) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Refer-exam winners: a student of a branch who won a refer exam of a period, and the prize.
CREATE TABLE IF NOT EXISTS refer.ReferWinner (
  ReferWinnerId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  ExamName VARCHAR(200) NOT NULL,
  ExamType VARCHAR(30) NOT NULL,
  ExamDate DATE NOT NULL,
  Position VARCHAR(20) NULL,
  PrizeName VARCHAR(200) NULL,
  PrizePhoto VARCHAR(500) NULL,
  PrizeDistributed TINYINT NOT NULL DEFAULT 0
);

-- Exam seating rooms of a branch, and the roll-number ranges of a class section seated there.
CREATE TABLE IF NOT EXISTS dbo.ExamSeatingRoom (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  RoomNo INT NOT NULL,
  RoomName VARCHAR(200) NOT NULL,
  SeatingCapacity INT NOT NULL DEFAULT 0,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.ExamSeatingRoomAllocation (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ExamSeatingRoomId INT NOT NULL,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  RollNoFrom INT NOT NULL,
  RollNoTo INT NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The question bank of a class and subject, from which questions are imported into modules.
CREATE TABLE IF NOT EXISTS dbo.QuestionBank (
  QuestionBankId INT AUTO_INCREMENT PRIMARY KEY,
  ClassId INT NOT NULL,
  SubjectId INT NOT NULL,
  Question TEXT NOT NULL,
  AnswerOption1 VARCHAR(1000) NULL,
  AnswerOption2 VARCHAR(1000) NULL,
  AnswerOption3 VARCHAR(1000) NULL,
  AnswerOption4 VARCHAR(1000) NULL,
  CorrectOption VARCHAR(20) NULL,
  QuestionImage VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Question papers: the years, a paper's header (QuestionType says what CommonId is: the
-- class subject, chapter, ...), and its documents.
CREATE TABLE IF NOT EXISTS dbo.QuestionPaperYearMaster (
  QPYearMasterId INT AUTO_INCREMENT PRIMARY KEY,
  YearName VARCHAR(10) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.QuestionPaperHeader (
  QuestionPaperHeaderId INT AUTO_INCREMENT PRIMARY KEY,
  QuestionPaperHeader VARCHAR(500) NOT NULL,
  QuestionYear VARCHAR(10) NULL,
  QuestionType INT NOT NULL DEFAULT 0,
  CommonId INT NOT NULL DEFAULT 0,
  QuestionDescription VARCHAR(2000) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.QuestionPaperDocument (
  DocumentId INT AUTO_INCREMENT PRIMARY KEY,
  QuestionPaperHeaderId INT NOT NULL,
  DocumentName VARCHAR(500) NULL,
  FullPath VARCHAR(1000) NULL,
  DocumentType VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Chapters of a class subject and topics of a chapter (the study material's outline).
CREATE TABLE IF NOT EXISTS dbo.ChapterMaster (
  ChapterMasterId INT AUTO_INCREMENT PRIMARY KEY,
  ClassSubjectId INT NOT NULL,
  ChapterName VARCHAR(200) NOT NULL,
  ChapterCode VARCHAR(50) NULL,
  ChapterDescription VARCHAR(1000) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.TopicMaster (
  TopicMasterId INT AUTO_INCREMENT PRIMARY KEY,
  ChapterMasterId INT NOT NULL,
  TopicName VARCHAR(200) NOT NULL,
  TopicCode VARCHAR(50) NULL,
  TopicDescription VARCHAR(1000) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Study questions (with answers) of a topic, and the topics a student finished studying.
CREATE TABLE IF NOT EXISTS dbo.StudyQuestionBank (
  StudyQuestionBankId INT AUTO_INCREMENT PRIMARY KEY,
  TopicId INT NOT NULL,
  QuestionTitle TEXT NOT NULL,
  QuestionAnswer TEXT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.TopicStudentwiseStudy (
  TopicStudentwiseStudyId INT AUTO_INCREMENT PRIMARY KEY,
  TopicId INT NOT NULL,
  StudentId INT NOT NULL,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A student's score in a module, in percent of the module's marks.
CREATE OR REPLACE FUNCTION dbo.ExamModuleScorePercent(pModuleId INT, pStudentId INT) RETURNS DECIMAL(8,2)
  RETURN IFNULL((SELECT ROUND(IFNULL(SUM(a.MarksObtained), 0) * 100 / NULLIF(SUM(q.QuestionMarks), 0), 2)
                   FROM dbo.QuestionMaster q
                   LEFT JOIN dbo.StudentAnswer a ON a.QuestionId = q.QuestionId AND a.StudentId = pStudentId
                  WHERE q.ModuleId = pModuleId AND q.IsActive = 1), 0);

-- The active students of a class section whose roll numbers lie in a range.
CREATE OR REPLACE FUNCTION dbo.ExamRollRangeStudents(pClassId INT, pSectionId INT, pFrom INT, pTo INT) RETURNS INT
  RETURN (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.ClassId = pClassId AND s.SectionId = pSectionId AND s.IsActive = 1
             AND CAST(s.RollNo AS SIGNED) BETWEEN pFrom AND pTo);

-- The students already seated in an exam room (leaving out one allocation when given).
CREATE OR REPLACE FUNCTION dbo.ExamSeatedStudents(pRoomId INT, pExceptId INT) RETURNS INT
  RETURN (SELECT IFNULL(SUM(dbo.ExamRollRangeStudents(a.ClassId, a.SectionId, a.RollNoFrom, a.RollNoTo)), 0)
            FROM dbo.ExamSeatingRoomAllocation a WHERE a.ExamSeatingRoomId = pRoomId AND a.IsActive = 1 AND a.Id <> IFNULL(pExceptId, 0));

DELIMITER //
-- Action: GET lists the active exams of BranchId (ClassSubjectId and ExamId narrow it when above
-- 0); DELETE deactivates ExamId.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelExamList(
  IN Action VARCHAR(20), IN BranchId INT, IN ClassSubjectId INT, IN ExamId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'DELETE' THEN
    UPDATE dbo.ExamMaster e SET e.IsActive = 0, e.UpdatedOn = NOW() WHERE e.ExamId = ExamId AND e.IsActive = 1;
    IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Exam deleted';
    ELSE SET Rcode = 0, Rmessage = 'Exam not found'; END IF;
  ELSE
    SELECT e.ExamId, e.ExamName, IFNULL(e.ExamCode, '') AS ExamCode, e.ExamStatus,
           IFNULL(c.ClassName, '') AS ClassMasterName, IFNULL(c.ClassId, 0) AS ClassMasterId,
           IFNULL(sub.SubjectName, '') AS SubjectName, IFNULL(sub.SubjectId, 0) AS SubjectMasterID,
           IFNULL(e.ClassSubjectId, 0) AS ClassSubjectId, e.IsActive, e.Description,
           DATE_FORMAT(e.ExamStartDate, '%d-%m-%Y') AS ExamStartDate, DATE_FORMAT(e.ExamEndDate, '%d-%m-%Y') AS ExamEndDate,
           e.ExamStartTime, e.ExamEndTime, e.IsMultiModule,
           IF(e.ExamStatus = 'Finalized', '0', '1') AS ViewButtons, e.BranchId, b.BranchName,
           DATE_FORMAT(e.NewExamStartDate, '%d-%m-%Y') AS NewExamStartDate, DATE_FORMAT(e.NewExamEndDate, '%d-%m-%Y') AS NewExamEndDate,
           e.NewExamStartTime, e.NewExamEndTime,
           IF(e.NewExamStartDate IS NOT NULL OR e.NewExamEndDate IS NOT NULL, 'Change Requested', e.ExamStatus) AS ExamFinalStatus
      FROM dbo.ExamMaster e
      JOIN dbo.BranchMaster b ON b.BranchId = e.BranchId
      LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = e.ClassSubjectId
      LEFT JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId
      LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
     WHERE e.IsActive = 1 AND e.BranchId = BranchId
       AND (IFNULL(ClassSubjectId, 0) = 0 OR e.ClassSubjectId = ClassSubjectId)
       AND (IFNULL(ExamId, 0) = 0 OR e.ExamId = ExamId)
     ORDER BY e.ExamId;
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
END //

-- Action: GET, DELETE (as SP_GETDelExamList; the list also carries ExamFinalStatus).
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelExamListNew(
  IN Action VARCHAR(20), IN BranchId INT, IN ClassSubjectId INT, IN ExamId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SP_GETDelExamList(Action, BranchId, ClassSubjectId, ExamId, Rcode, Rmessage);
END //

-- Saves an exam: ExamId 0 adds one (its code is EX<id>), otherwise updates it. The name is
-- required and unique among the active exams of the class subject.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateExam(
  INOUT ExamId INT, IN BranchId INT, IN ExamName VARCHAR(200), IN ClassSubjectId VARCHAR(20),
  IN Description VARCHAR(1000), IN ExamStartDate VARCHAR(20), IN ExamEndDate VARCHAR(20),
  IN ExamStartTime VARCHAR(20), IN ExamEndTime VARCHAR(20), IN IsMultiModule INT, IN UserId VARCHAR(20),
  IN IPAddess VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vClassSubjectId INT DEFAULT NULLIF(CAST(IFNULL(ClassSubjectId, '0') AS SIGNED), 0);
  IF TRIM(IFNULL(ExamName, '')) = '' THEN
    SET Rcode = 0, Rmessage = 'Exam name is required';
    LEAVE proc;
  END IF;
  IF EXISTS (SELECT 1 FROM dbo.ExamMaster e WHERE e.IsActive = 1 AND e.BranchId = BranchId AND e.ExamName = ExamName
               AND e.ClassSubjectId <=> vClassSubjectId AND e.ExamId <> IFNULL(ExamId, 0)) THEN
    SET Rcode = 2, Rmessage = 'Exam already exists';
    LEAVE proc;
  END IF;
  IF IFNULL(ExamId, 0) = 0 THEN
    INSERT INTO dbo.ExamMaster (BranchId, ExamName, ClassSubjectId, Description, ExamStartDate, ExamEndDate,
                                ExamStartTime, ExamEndTime, IsMultiModule, CreatedBy, IPAddress)
    VALUES (BranchId, ExamName, vClassSubjectId, Description, ExamStartDate, ExamEndDate,
            ExamStartTime, ExamEndTime, IFNULL(IsMultiModule, 0), UserId, IPAddess);
    SET ExamId = LAST_INSERT_ID();
    UPDATE dbo.ExamMaster e SET e.ExamCode = CONCAT('EX', e.ExamId) WHERE e.ExamId = ExamId;
    SET Rcode = 1, Rmessage = 'Exam saved';
  ELSE
    UPDATE dbo.ExamMaster e
       SET e.ExamName = ExamName, e.ClassSubjectId = vClassSubjectId, e.Description = Description,
           e.ExamStartDate = ExamStartDate, e.ExamEndDate = ExamEndDate, e.ExamStartTime = ExamStartTime,
           e.ExamEndTime = ExamEndTime, e.IsMultiModule = IFNULL(IsMultiModule, 0), e.UpdatedBy = UserId,
           e.UpdatedOn = NOW(), e.IPAddress = IPAddess
     WHERE e.ExamId = ExamId AND e.IsActive = 1;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.ExamMaster e WHERE e.ExamId = ExamId AND e.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Exam not found';
    ELSE
      SET Rcode = 1, Rmessage = 'Exam updated';
    END IF;
  END IF;
END //

-- As SP_AddUpdateExam, but a finalized exam keeps its dates: the new dates and times are
-- stored as a change request (listed by SP_GETRequestedExamList).
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateExamNew(
  INOUT ExamId INT, IN BranchId INT, IN ExamName VARCHAR(200), IN ClassSubjectId VARCHAR(20),
  IN Description VARCHAR(1000), IN ExamStartDate VARCHAR(20), IN ExamEndDate VARCHAR(20),
  IN ExamStartTime VARCHAR(20), IN ExamEndTime VARCHAR(20), IN IsMultiModule INT, IN UserId VARCHAR(20),
  IN IPAddess VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(ExamId, 0) > 0 AND EXISTS (SELECT 1 FROM dbo.ExamMaster e WHERE e.ExamId = ExamId AND e.IsActive = 1 AND e.ExamStatus = 'Finalized') THEN
    UPDATE dbo.ExamMaster e
       SET e.NewExamStartDate = ExamStartDate, e.NewExamEndDate = ExamEndDate, e.NewExamStartTime = ExamStartTime,
           e.NewExamEndTime = ExamEndTime, e.UpdatedBy = UserId, e.UpdatedOn = NOW()
     WHERE e.ExamId = ExamId;
    SET Rcode = 1, Rmessage = 'Change of dates requested';
  ELSE
    CALL dbo.SP_AddUpdateExam(ExamId, BranchId, ExamName, ClassSubjectId, Description, ExamStartDate, ExamEndDate,
                              ExamStartTime, ExamEndTime, IsMultiModule, UserId, IPAddess, Rcode, Rmessage);
  END IF;
END //

-- Action: Exam counts the active exams of the branches whose CompanyCode is given.
CREATE OR REPLACE PROCEDURE dbo.SP_ValidateCount(
  IN Action VARCHAR(20), IN CompanyCode VARCHAR(50), OUT DataCount INT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF Action = 'Exam' THEN
    SELECT COUNT(*) INTO DataCount FROM dbo.ExamMaster e JOIN dbo.BranchMaster b ON b.BranchId = e.BranchId
     WHERE e.IsActive = 1 AND b.CompanyCode = CompanyCode;
    SET rcode = 1, rmessage = 'Success';
  ELSE
    SET DataCount = 0, rcode = 0, rmessage = 'Unknown action';
  END IF;
END //

-- Action: ENROLLED lists the students enrolled in ExamId; any other (UNENROLLED) lists the
-- active students of the exam's class (or of ClassSubjectId's class) in BranchId not yet enrolled.
CREATE OR REPLACE PROCEDURE dbo.SP_GetStudentForExamEnrollment(
  IN Action VARCHAR(20), IN ClassSubjectId INT, IN ExamId INT, IN BranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vClassId INT;
  SELECT cs.ClassId INTO vClassId FROM dbo.ClassSubjectMaster cs
   WHERE cs.ClassSubjectId = IFNULL((SELECT e.ClassSubjectId FROM dbo.ExamMaster e WHERE e.ExamId = ExamId), ClassSubjectId);
  SELECT s.StudentMasterId, s.StudentName, IFNULL(s.EnrollmentNo, '') AS EnrollmentNo, IFNULL(s.AdmissionNumber, '') AS AdmissionNumber,
         IFNULL(s.RollNo, '') AS RollNo, sec.SectionName AS Section, c.ClassName AS Class
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.IsActive = 1
     AND IF(Action = 'ENROLLED',
            EXISTS (SELECT 1 FROM dbo.ExamEnrollment en WHERE en.ExamId = ExamId AND en.StudentId = s.StudentMasterId AND en.IsActive = 1),
            s.BranchId = BranchId AND s.ClassId = vClassId
            AND NOT EXISTS (SELECT 1 FROM dbo.ExamEnrollment en WHERE en.ExamId = ExamId AND en.StudentId = s.StudentMasterId AND en.IsActive = 1))
   ORDER BY s.StudentName, s.StudentMasterId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: ENROLL enrols the students of StudentListId (ids separated by commas) in ExamId;
-- UNENROLL takes them out.
CREATE OR REPLACE PROCEDURE dbo.SP_EnrollUnEnrollStudentExamNew(
  IN Action VARCHAR(20), IN ExamId INT, IN StudentListId VARCHAR(4000), IN CreatedBy VARCHAR(20), IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.ExamMaster e WHERE e.ExamId = ExamId AND e.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Exam not found';
    LEAVE proc;
  END IF;
  IF Action = 'ENROLL' THEN
    INSERT INTO dbo.ExamEnrollment (ExamId, StudentId, CreatedBy, IPAddress)
    SELECT ExamId, s.StudentMasterId, CreatedBy, IPAddress FROM dbo.StudentMaster s
     WHERE FIND_IN_SET(s.StudentMasterId, REPLACE(StudentListId, ' ', '')) > 0
       AND NOT EXISTS (SELECT 1 FROM dbo.ExamEnrollment en WHERE en.ExamId = ExamId AND en.StudentId = s.StudentMasterId AND en.IsActive = 1);
    SET Rcode = 1, Rmessage = 'Students enrolled';
  ELSEIF Action = 'UNENROLL' THEN
    UPDATE dbo.ExamEnrollment en SET en.IsActive = 0
     WHERE en.ExamId = ExamId AND FIND_IN_SET(en.StudentId, REPLACE(StudentListId, ' ', '')) > 0;
    SET Rcode = 1, Rmessage = 'Students unenrolled';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- The module ModuleID with its exam (the module page's header).
CREATE OR REPLACE PROCEDURE dbo.SP_GETModuleDetails(IN ModuleID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamId, e.ExamName, m.ModuleTitle, m.ModuleId AS ModuleID, IF(m.TimeType = 2, 1, 0) AS IsQuestionWiseTime,
         IF(m.TimeType = 1, 1, 0) AS IsModuleWiseTime, m.QuestionWiseTime, m.ModuleWiseTime
    FROM dbo.ModuleMaster m JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
   WHERE m.ModuleId = ModuleID AND m.IsActive = 1;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Success'; ELSE SET Rcode = 0, Rmessage = 'Module not found'; END IF;
END //

-- The module moduleid with its exam, for the student studentid.
CREATE OR REPLACE PROCEDURE dbo.SP_GETModuleExamWise(IN studentid INT, IN moduleid INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SP_GETModuleDetails(moduleid, Rcode, Rmessage);
END //

-- Saves a student's answer to a question (a later answer replaces it) with the marks it earns:
-- an objective question gives its marks when SelectedAnswer is the correct option (its number
-- or its text), minus NegativeMarkingPercentage of them when wrong in a negatively marked
-- module, 0 when skipped (empty); a subjective answer waits for checking (0).
CREATE OR REPLACE PROCEDURE dbo.sp_InsertQuestionAnswer(
  IN StudentID INT, IN QuestionID INT, IN SelectedAnswer TEXT, IN TimeConsumed INT, IN CreatedBy INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vModuleId, vModuleType, vNegative, vPercent, vMarks, vCorrect INT;
  DECLARE vMarksObtained DECIMAL(8,2);
  SELECT q.ModuleId, m.ModuleType, m.IsNegativeMarking, m.NegativeMarkingPercentage, q.QuestionMarks,
         IFNULL(SelectedAnswer, '') <> '' AND (SelectedAnswer = q.CorrectOption
           OR SelectedAnswer = ELT(CAST(q.CorrectOption AS UNSIGNED), q.AnswerOption1, q.AnswerOption2, q.AnswerOption3, q.AnswerOption4))
    INTO vModuleId, vModuleType, vNegative, vPercent, vMarks, vCorrect
    FROM dbo.QuestionMaster q JOIN dbo.ModuleMaster m ON m.ModuleId = q.ModuleId
   WHERE q.QuestionId = QuestionID AND q.IsActive = 1;
  IF vModuleId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Question not found';
    LEAVE proc;
  END IF;
  IF EXISTS (SELECT 1 FROM dbo.StudentModuleAttempt t WHERE t.ModuleId = vModuleId AND t.StudentId = StudentID AND t.IsCompleted = 1) THEN
    SET Rcode = 0, Rmessage = 'Module already submitted';
    LEAVE proc;
  END IF;
  SET vCorrect = IFNULL(vCorrect, 0);
  SET vMarksObtained = CASE WHEN vModuleType = 2 THEN 0
                            WHEN vCorrect = 1 THEN vMarks
                            WHEN IFNULL(SelectedAnswer, '') <> '' AND vNegative = 1 THEN -vMarks * vPercent / 100
                            ELSE 0 END;
  DELETE a FROM dbo.StudentAnswer a WHERE a.StudentId = StudentID AND a.QuestionId = QuestionID;
  INSERT INTO dbo.StudentAnswer (StudentId, QuestionId, ModuleId, SelectedAnswer, TimeConsumed, IsCorrect, MarksObtained, CreatedBy)
  VALUES (StudentID, QuestionID, vModuleId, IFNULL(SelectedAnswer, ''), IFNULL(TimeConsumed, 0), vCorrect, vMarksObtained, CreatedBy);
  SET Rcode = 1, Rmessage = 'Answer saved';
END //

-- Starts (once) the student's attempt at the module; DateTime comes back as its start time.
CREATE OR REPLACE PROCEDURE dbo.ExamStartAttempt(IN pModuleId INT, IN pStudentId INT, OUT pStartedOn VARCHAR(50))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentModuleAttempt t WHERE t.ModuleId = pModuleId AND t.StudentId = pStudentId) THEN
    INSERT INTO dbo.StudentModuleAttempt (ModuleId, StudentId) VALUES (pModuleId, pStudentId);
  END IF;
  SELECT DATE_FORMAT(MIN(t.StartedOn), '%Y-%m-%d %H:%i:%s') INTO pStartedOn
    FROM dbo.StudentModuleAttempt t WHERE t.ModuleId = pModuleId AND t.StudentId = pStudentId;
END //

-- The questions of ModuleID with the student's answers so far; DateTime is set to the time
-- the student started the module.
CREATE OR REPLACE PROCEDURE dbo.SP_GetModuleWiseQuestions(
  INOUT DateTime VARCHAR(50), IN StudentID INT, IN ModuleID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.ModuleMaster m WHERE m.ModuleId = ModuleID AND m.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Module not found';
    LEAVE proc;
  END IF;
  CALL dbo.ExamStartAttempt(ModuleID, StudentID, DateTime);
  SELECT ROW_NUMBER() OVER (ORDER BY q.QuestionId) AS QuestionNumber, q.QuestionId AS QuestionID,
         IFNULL(a.QuestionId, 0) AS AnsweredQuestionID, e.ExamName, m.ModuleId AS ModuleID, m.ModuleTitle AS ModuleName,
         q.Question, q.AnswerOption1, q.AnswerOption2, q.AnswerOption3, q.AnswerOption4, IFNULL(a.SelectedAnswer, '') AS Answer,
         COUNT(*) OVER () AS TotalQuestion, IF(a.QuestionId IS NULL, 'NotAnswered', 'Answered') AS QuestionStatus,
         q.QuestionImage, q.WebURL, q.QuestionMarks
    FROM dbo.QuestionMaster q
    JOIN dbo.ModuleMaster m ON m.ModuleId = q.ModuleId
    JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
    LEFT JOIN dbo.StudentAnswer a ON a.QuestionId = q.QuestionId AND a.StudentId = StudentID
   WHERE q.ModuleId = ModuleID AND q.IsActive = 1
   ORDER BY q.QuestionId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The questions of a subjective module with the student's answers so far.
CREATE OR REPLACE PROCEDURE dbo.SP_GetModuleWiseQuestionsSubjective(
  IN StudentID INT, IN ModuleID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vStarted VARCHAR(50);
  CALL dbo.SP_GetModuleWiseQuestions(vStarted, StudentID, ModuleID, Rcode, Rmessage);
END //

-- The exams StudentID is enrolled in, one row a module.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentWiseExamList(IN StudentID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamId, e.ExamName, IFNULL(e.ExamCode, '') AS ExamCode, IFNULL(c.ClassName, '') AS ClassMasterName,
         IFNULL(c.ClassId, 0) AS ClassMasterId, IFNULL(sub.SubjectName, '') AS SubjectName, IFNULL(sub.SubjectId, 0) AS SubjectMasterID,
         IFNULL(e.ClassSubjectId, 0) AS ClassSubjectId, e.IsActive, e.Description,
         DATE_FORMAT(e.ExamStartDate, '%d-%m-%Y') AS ExamStartDate, m.ModuleId AS ModuleID, m.ModuleTitle,
         IF(m.TimeType = 2, 1, 0) AS IsQuestionWiseTime, IF(m.TimeType = 1, 1, 0) AS IsModuleWiseTime,
         m.QuestionWiseTime, m.ModuleWiseTime
    FROM dbo.ExamEnrollment en
    JOIN dbo.ExamMaster e ON e.ExamId = en.ExamId AND e.IsActive = 1
    JOIN dbo.ModuleMaster m ON m.ExamId = e.ExamId AND m.IsActive = 1
    LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = e.ClassSubjectId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
   WHERE en.StudentId = StudentID AND en.IsActive = 1
   ORDER BY e.ExamId, m.ModuleId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The question StudentID is on in ModuleID.
CREATE OR REPLACE PROCEDURE dbo.SP_GetModuleCurrentQuestion(IN ModuleID BIGINT, IN StudentID BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT q.Idnum, q.ModuleID, q.QuestionID, q.StudentID, IFNULL(q.InsertUserID, 0) AS InsertUserID, q.InsertDateTime
    FROM dbo.ModuleCurrentQuestion q WHERE q.ModuleID = ModuleID AND q.StudentID = StudentID;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Records the question StudentID is on in ModuleID (one row a student and module).
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateModuleCurrentQuestion(
  IN ModuleID BIGINT, IN QuestionID BIGINT, IN StudentID BIGINT, IN InsertedUserID BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.ModuleCurrentQuestion q SET q.QuestionID = QuestionID, q.InsertUserID = InsertedUserID, q.InsertDateTime = NOW()
   WHERE q.ModuleID = ModuleID AND q.StudentID = StudentID;
  IF ROW_COUNT() = 0 THEN
    INSERT INTO dbo.ModuleCurrentQuestion (ModuleID, QuestionID, StudentID, InsertUserID) VALUES (ModuleID, QuestionID, StudentID, InsertedUserID);
  END IF;
  SET Rcode = 1, Rmessage = 'Current question saved';
END //

-- The exams whose finalized dates have a requested change.
CREATE OR REPLACE PROCEDURE dbo.SP_GETRequestedExamList(OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamId, e.ExamName, IFNULL(e.ExamCode, '') AS ExamCode, e.ExamStatus, IFNULL(c.ClassName, '') AS ClassMasterName,
         IFNULL(c.ClassId, 0) AS ClassMasterId, IFNULL(sub.SubjectName, '') AS SubjectName, IFNULL(sub.SubjectId, 0) AS SubjectMasterID,
         IFNULL(e.ClassSubjectId, 0) AS ClassSubjectId, e.IsActive, e.Description,
         DATE_FORMAT(e.NewExamStartDate, '%d-%m-%Y') AS ExamStartDate, e.NewExamStartTime AS ExamStartTime,
         DATE_FORMAT(e.NewExamEndDate, '%d-%m-%Y') AS ExamEndDate, e.NewExamEndTime AS ExamEndTime, e.IsMultiModule,
         IF(e.ExamStatus = 'Finalized', '0', '1') AS ViewButtons
    FROM dbo.ExamMaster e
    LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = e.ClassSubjectId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
   WHERE e.IsActive = 1 AND (e.NewExamStartDate IS NOT NULL OR e.NewExamEndDate IS NOT NULL)
   ORDER BY e.ExamId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Submits the student's attempt at the module. SameTimeExamResult is 1 when the result can be
-- shown at once (an objective module), 0 when its answers wait for checking.
CREATE OR REPLACE PROCEDURE dbo.SP_AddModuleCompletedClass(
  IN studentid INT, IN moduleid INT, OUT Rcode INT, OUT SameTimeExamResult INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vType INT;
  DECLARE vStarted VARCHAR(50);
  SELECT m.ModuleType INTO vType FROM dbo.ModuleMaster m WHERE m.ModuleId = moduleid AND m.IsActive = 1;
  IF vType IS NULL THEN
    SET Rcode = 0, SameTimeExamResult = 0, Rmessage = 'Module not found';
    LEAVE proc;
  END IF;
  IF EXISTS (SELECT 1 FROM dbo.StudentModuleAttempt t WHERE t.ModuleId = moduleid AND t.StudentId = studentid AND t.IsCompleted = 1) THEN
    SET Rcode = 2, SameTimeExamResult = IF(vType = 1, 1, 0), Rmessage = 'Module already completed';
    LEAVE proc;
  END IF;
  CALL dbo.ExamStartAttempt(moduleid, studentid, vStarted);
  UPDATE dbo.StudentModuleAttempt t SET t.IsCompleted = 1, t.CompletedOn = NOW() WHERE t.ModuleId = moduleid AND t.StudentId = studentid;
  SET Rcode = 1, SameTimeExamResult = IF(vType = 1, 1, 0), Rmessage = 'Module completed';
END //

-- The school exams (not quizzes) StudentID is enrolled in that run today and still have a
-- module the student has not completed.
CREATE OR REPLACE PROCEDURE dbo.SP_GetExamListForAttemption(IN StudentID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamId, e.ExamName, e.Description, DATE_FORMAT(e.ExamStartDate, '%d-%m-%Y') AS ExamStartDate, e.ExamStartTime,
         DATE_FORMAT(e.ExamEndDate, '%d-%m-%Y') AS ExamEndDate, e.ExamEndTime
    FROM dbo.ExamEnrollment en
    JOIN dbo.ExamMaster e ON e.ExamId = en.ExamId
   WHERE en.StudentId = StudentID AND en.IsActive = 1 AND e.IsActive = 1 AND e.ExamType IS NULL
     AND CURDATE() BETWEEN IFNULL(e.ExamStartDate, CURDATE()) AND IFNULL(e.ExamEndDate, CURDATE())
     AND EXISTS (SELECT 1 FROM dbo.ModuleMaster m WHERE m.ExamId = e.ExamId AND m.IsActive = 1
                   AND NOT EXISTS (SELECT 1 FROM dbo.StudentModuleAttempt t WHERE t.ModuleId = m.ModuleId AND t.StudentId = StudentID AND t.IsCompleted = 1))
   ORDER BY e.ExamStartDate, e.ExamId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The modules of examid that studentid has not completed.
CREATE OR REPLACE PROCEDURE dbo.SP_GetModuleListExamWiseForAttemption(IN studentid INT, IN examid INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT m.ModuleId AS ModuleID, m.ModuleTitle, IF(m.TimeType = 2, 1, 0) AS IsQuestionWiseTime, IF(m.TimeType = 1, 1, 0) AS IsModuleWiseTime,
         m.QuestionWiseTime, m.ModuleWiseTime, m.IsNegativeMarking, m.NegativeMarkingPercentage, IFNULL(c.ClassName, '') AS ClassMasterName,
         IF(m.ModuleType = 2, 'Subjective', 'Objective') AS ModuleTypeName, m.ModuleType
    FROM dbo.ModuleMaster m
    JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
    LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = e.ClassSubjectId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId
   WHERE m.ExamId = examid AND m.IsActive = 1
     AND NOT EXISTS (SELECT 1 FROM dbo.StudentModuleAttempt t WHERE t.ModuleId = m.ModuleId AND t.StudentId = studentid AND t.IsCompleted = 1)
   ORDER BY m.ModuleId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The active exams of ClassSubjectId that start on StartDate (all of them when it is null).
CREATE OR REPLACE PROCEDURE dbo.SP_GetExamClassSubjectDateWise(IN ClassSubjectId INT, IN StartDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamId, e.ExamName, e.Description FROM dbo.ExamMaster e
   WHERE e.IsActive = 1 AND e.ClassSubjectId = ClassSubjectId AND (StartDate IS NULL OR e.ExamStartDate = StartDate)
   ORDER BY e.ExamId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The school-exam modules StudentID has completed.
CREATE OR REPLACE PROCEDURE dbo.SP_AttempedModuleListStudentwise(IN StudentID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamId, e.ExamName, e.Description, DATE_FORMAT(e.ExamStartDate, '%d-%m-%Y') AS ExamStartDate, e.ExamStartTime,
         DATE_FORMAT(e.ExamEndDate, '%d-%m-%Y') AS ExamEndDate, e.ExamEndTime, m.ModuleId AS ModuleID, m.ModuleTitle
    FROM dbo.StudentModuleAttempt t
    JOIN dbo.ModuleMaster m ON m.ModuleId = t.ModuleId
    JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
   WHERE t.StudentId = StudentID AND t.IsCompleted = 1 AND e.ExamType IS NULL
   ORDER BY t.CompletedOn, m.ModuleId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Writes one request/response pair of the question API to the log.
CREATE OR REPLACE PROCEDURE dbo.sp_CreateLogForQuestion(
  IN APIRequest TEXT, IN APIResponse TEXT, IN RequestTimeStemp VARCHAR(50), IN ResponseTimeStemp VARCHAR(50),
  IN RequestModuleId INT, IN RequestStudent INT, IN RequestQuestionNo INT, IN ResponseModuleId INT,
  IN ResponseQuestionId INT, IN ResponseQuestionNo INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO dbo.QuestionLog (APIRequest, APIResponse, RequestTimeStemp, ResponseTimeStemp, RequestModuleId, RequestStudent,
                               RequestQuestionNo, ResponseModuleId, ResponseQuestionId, ResponseQuestionNo)
  VALUES (APIRequest, APIResponse, RequestTimeStemp, ResponseTimeStemp, RequestModuleId, RequestStudent,
          RequestQuestionNo, ResponseModuleId, ResponseQuestionId, ResponseQuestionNo);
  SET Rcode = 1, Rmessage = 'Logged';
END //
DELIMITER ;

DELIMITER //
-- The result of studentid in ModuleId: questions, attempted (answered), skipped, right, wrong,
-- and the score (marks obtained).
CREATE OR REPLACE PROCEDURE dbo.SP_GetExamResult(IN studentid INT, IN ModuleId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.ModuleMaster m WHERE m.ModuleId = ModuleId) THEN
    SET Rcode = 0, Rmessage = 'Module not found';
    LEAVE proc;
  END IF;
  SELECT COUNT(q.QuestionId) AS TotalQuestion,
         SUM(IFNULL(a.SelectedAnswer, '') <> '') AS AttempedQuestion,
         SUM(IFNULL(a.SelectedAnswer, '') = '') AS SkippedQuestion,
         SUM(IFNULL(a.IsCorrect, 0) = 1) AS RightQuestion,
         SUM(IFNULL(a.SelectedAnswer, '') <> '' AND IFNULL(a.IsCorrect, 0) = 0) AS WrongQuestion,
         ROUND(IFNULL(SUM(a.MarksObtained), 0)) AS Score, MAX(m.ModuleType) AS ModuleType
    FROM dbo.ModuleMaster m
    JOIN dbo.QuestionMaster q ON q.ModuleId = m.ModuleId AND q.IsActive = 1
    LEFT JOIN dbo.StudentAnswer a ON a.QuestionId = q.QuestionId AND a.StudentId = studentid
   WHERE m.ModuleId = ModuleId
  HAVING COUNT(q.QuestionId) > 0;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- As SP_GetExamResult for a quiz module, with whether the score reached the exam's
-- PassPercentage and the message shown for it.
CREATE OR REPLACE PROCEDURE dbo.SP_GetExamResultForQuiz(IN studentid INT, IN ModuleId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.ModuleMaster m WHERE m.ModuleId = ModuleId) THEN
    SET Rcode = 0, Rmessage = 'Module not found';
    LEAVE proc;
  END IF;
  SELECT r.*, IF(r.Percent >= r.PassPercentage, 1, 0) AS isQualified,
         IF(r.Percent >= r.PassPercentage, CONCAT('You scored ', r.Percent, '% and qualified for the result.'),
            CONCAT('You scored ', r.Percent, '%; ', r.PassPercentage, '% is needed to qualify.')) AS description,
         IF(r.Percent >= r.PassPercentage, 'Congratulations!', 'Better luck next time') AS titleMessage,
         IFNULL((SELECT qa.Image FROM quiz.QuizAbout qa WHERE qa.IsActive = 1 ORDER BY qa.Id DESC LIMIT 1), '') AS Image
    FROM (SELECT COUNT(q.QuestionId) AS TotalQuestion,
                 SUM(IFNULL(a.SelectedAnswer, '') <> '') AS AttempedQuestion,
                 SUM(IFNULL(a.SelectedAnswer, '') = '') AS SkippedQuestion,
                 SUM(IFNULL(a.IsCorrect, 0) = 1) AS RightQuestion,
                 SUM(IFNULL(a.SelectedAnswer, '') <> '' AND IFNULL(a.IsCorrect, 0) = 0) AS WrongQuestion,
                 ROUND(IFNULL(SUM(a.MarksObtained), 0)) AS Score, MAX(m.ModuleType) AS ModuleType,
                 MAX(e.PassPercentage) AS PassPercentage, dbo.ExamModuleScorePercent(ModuleId, studentid) AS Percent
            FROM dbo.ModuleMaster m
            JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
            JOIN dbo.QuestionMaster q ON q.ModuleId = m.ModuleId AND q.IsActive = 1
            LEFT JOIN dbo.StudentAnswer a ON a.QuestionId = q.QuestionId AND a.StudentId = studentid
           WHERE m.ModuleId = ModuleId
          HAVING COUNT(q.QuestionId) > 0) r;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- One row a question of the module (or of every module of the exam) with the correct option
-- and the student's choice, as option numbers and as texts.
CREATE OR REPLACE PROCEDURE dbo.ExamResultDetailRows(IN pStudentId INT, IN pModuleId INT, IN pExamId INT, IN pStatus VARCHAR(20))
BEGIN
  SELECT ROW_NUMBER() OVER (ORDER BY q.ModuleId, q.QuestionId) AS SerialNo, q.Question,
         q.AnswerOption1, q.AnswerOption2, q.AnswerOption3, q.AnswerOption4, IFNULL(q.CorrectOption, '') AS CorrectOption,
         IFNULL(CASE WHEN a.SelectedAnswer IN ('1', '2', '3', '4') THEN a.SelectedAnswer
                     WHEN a.SelectedAnswer = q.AnswerOption1 THEN '1' WHEN a.SelectedAnswer = q.AnswerOption2 THEN '2'
                     WHEN a.SelectedAnswer = q.AnswerOption3 THEN '3' WHEN a.SelectedAnswer = q.AnswerOption4 THEN '4' END, '') AS MySelectedOption,
         IFNULL(ELT(CAST(q.CorrectOption AS UNSIGNED), q.AnswerOption1, q.AnswerOption2, q.AnswerOption3, q.AnswerOption4), '') AS CorrectAnswer,
         IFNULL(IF(a.SelectedAnswer IN ('1', '2', '3', '4'),
                   ELT(CAST(a.SelectedAnswer AS UNSIGNED), q.AnswerOption1, q.AnswerOption2, q.AnswerOption3, q.AnswerOption4),
                   a.SelectedAnswer), '') AS MySelectedAnswer,
         q.QuestionImage, q.WebURL
    FROM dbo.QuestionMaster q
    JOIN dbo.ModuleMaster m ON m.ModuleId = q.ModuleId
    LEFT JOIN dbo.StudentAnswer a ON a.QuestionId = q.QuestionId AND a.StudentId = pStudentId
   WHERE q.IsActive = 1 AND (q.ModuleId = pModuleId OR m.ExamId = pExamId)
     AND (IFNULL(pStatus, '') IN ('', 'ALL')
          OR (pStatus = 'RIGHT' AND a.IsCorrect = 1)
          OR (pStatus = 'WRONG' AND IFNULL(a.SelectedAnswer, '') <> '' AND a.IsCorrect = 0)
          OR (pStatus = 'SKIPPED' AND IFNULL(a.SelectedAnswer, '') = ''))
   ORDER BY q.ModuleId, q.QuestionId;
END //

-- The questions of ModuleId with the student's answers.
CREATE OR REPLACE PROCEDURE dbo.SP_GetModuleResultDetailStudentWise(IN studentid INT, IN ModuleId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.ExamResultDetailRows(studentid, ModuleId, NULL, NULL);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The questions of every module of ExamID with the student's answers.
CREATE OR REPLACE PROCEDURE dbo.SP_GetExamResultDetailStudentWise(IN studentid INT, IN ExamID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.ExamResultDetailRows(studentid, NULL, ExamID, NULL);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Status: ALL (or empty), RIGHT, WRONG, SKIPPED picks which answered questions of the quiz
-- module are listed.
CREATE OR REPLACE PROCEDURE dbo.SP_GetModuleResultDetailStudentWiseForQuiz(
  IN studentid INT, IN ModuleId INT, IN Status VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.ExamResultDetailRows(studentid, ModuleId, NULL, Status);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- A subjective module's questions with the student's answers, the marks given and the
-- checker's comment.
CREATE OR REPLACE PROCEDURE dbo.SP_GetModuleResultDetailStudentWiseSubjective(IN studentid INT, IN ModuleId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT q.Question, IFNULL(a.SelectedAnswer, '') AS MySelectedAnswer, q.QuestionImage, q.WebURL, q.QuestionMarks,
         ROUND(IFNULL(a.MarksObtained, 0)) AS MarksObtained, IFNULL(a.CheckerComment, '') AS CheckerComment
    FROM dbo.QuestionMaster q
    LEFT JOIN dbo.StudentAnswer a ON a.QuestionId = q.QuestionId AND a.StudentId = studentid
   WHERE q.ModuleId = ModuleId AND q.IsActive = 1
   ORDER BY q.QuestionId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- A student's answers of a module for checking, with the marks and remarks given so far.
CREATE OR REPLACE PROCEDURE dbo.SP_GetQuestionListModuleStudentWiseForChecking(IN studentid INT, IN ModuleId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT q.QuestionId, q.Question, q.QuestionImage, q.QuestionMarks, IFNULL(a.SelectedAnswer, '') AS Answer,
         ROUND(IFNULL(a.MarksObtained, 0)) AS MarksObtained, IFNULL(a.CheckedAnswer, '') AS CheckedAnswer,
         IFNULL(a.CheckerComment, '') AS CheckerComment
    FROM dbo.QuestionMaster q
    LEFT JOIN dbo.StudentAnswer a ON a.QuestionId = q.QuestionId AND a.StudentId = studentid
   WHERE q.ModuleId = ModuleId AND q.IsActive = 1
   ORDER BY q.QuestionId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- One row a student who completed a module of the exam (ExamID) or the module (ModuleId): the
-- marks of its questions and the marks the student obtained.
CREATE OR REPLACE PROCEDURE dbo.ExamMarksRows(IN pExamId INT, IN pModuleId INT)
BEGIN
  SELECT (SELECT IFNULL(SUM(q.QuestionMarks), 0) FROM dbo.QuestionMaster q JOIN dbo.ModuleMaster m2 ON m2.ModuleId = q.ModuleId
           WHERE q.IsActive = 1 AND m2.IsActive = 1 AND (m2.ModuleId = pModuleId OR (pModuleId IS NULL AND m2.ExamId = pExamId))) AS TotalQuestionMarks,
         ROUND(IFNULL((SELECT SUM(a.MarksObtained) FROM dbo.StudentAnswer a JOIN dbo.ModuleMaster m3 ON m3.ModuleId = a.ModuleId
                        WHERE a.StudentId = s.StudentMasterId AND (m3.ModuleId = pModuleId OR (pModuleId IS NULL AND m3.ExamId = pExamId))), 0)) AS Marks,
         s.StudentMasterId AS StudentId, s.StudentName, c.ClassName AS ClassMasterName, IFNULL(sec.SectionName, '') AS SectionName,
         IFNULL(s.EnrollmentNo, '') AS EnrollmentNo
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE EXISTS (SELECT 1 FROM dbo.StudentModuleAttempt t JOIN dbo.ModuleMaster m ON m.ModuleId = t.ModuleId
                  WHERE t.StudentId = s.StudentMasterId AND t.IsCompleted = 1
                    AND (m.ModuleId = pModuleId OR (pModuleId IS NULL AND m.ExamId = pExamId)))
   ORDER BY s.StudentName, s.StudentMasterId;
END //

CREATE OR REPLACE PROCEDURE dbo.SP_ExamwiseResultForTeacher(IN ExamID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.ExamMarksRows(ExamID, NULL);
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE dbo.SP_ModulewiseResultForTeacher(IN ModuleId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.ExamMarksRows(NULL, ModuleId);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The quizzes (ExamType set) of the student's branch that run today.
CREATE OR REPLACE PROCEDURE dbo.SP_GetExamListForAttemptionQuiz(IN StudentID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamId, e.ExamName, e.Description, DATE_FORMAT(e.ExamStartDate, '%d-%m-%Y') AS ExamStartDate, e.ExamStartTime,
         DATE_FORMAT(e.ExamEndDate, '%d-%m-%Y') AS ExamEndDate, e.ExamEndTime
    FROM dbo.ExamMaster e JOIN dbo.StudentMaster s ON s.BranchId = e.BranchId
   WHERE s.StudentMasterId = StudentID AND e.IsActive = 1 AND e.ExamType IS NOT NULL
     AND CURDATE() BETWEEN IFNULL(e.ExamStartDate, CURDATE()) AND IFNULL(e.ExamEndDate, CURDATE())
   ORDER BY e.ExamId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The modules of today's quizzes of the student's branch, with whether the student attempted
-- each and qualified in it.
CREATE OR REPLACE PROCEDURE dbo.SP_GetModuleListExamWiseForAttemptionQuiz(IN studentid INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.*, IF(r.IsAttempted = 1 AND r.Percent >= r.PassPercentage, 1, 0) AS IsQualified,
         IF(r.IsAttempted = 0, '', IF(r.Percent >= r.PassPercentage, 'You have qualified in this quiz', 'You have not qualified in this quiz')) AS QualifyMessage,
         IF(r.IsAttempted = 1, 'You have already attempted this quiz', '') AS AttemptMessage
    FROM (SELECT m.ModuleId AS ModuleID, m.ModuleTitle, IF(m.TimeType = 2, 1, 0) AS IsQuestionWiseTime, IF(m.TimeType = 1, 1, 0) AS IsModuleWiseTime,
                 m.QuestionWiseTime, m.ModuleWiseTime, m.IsNegativeMarking, m.NegativeMarkingPercentage, IFNULL(c.ClassName, '') AS ClassMasterName,
                 IF(m.ModuleType = 2, 'Subjective', 'Objective') AS ModuleTypeName, m.ModuleType, e.ExamId, e.ExamName,
                 EXISTS (SELECT 1 FROM dbo.StudentModuleAttempt t WHERE t.ModuleId = m.ModuleId AND t.StudentId = studentid AND t.IsCompleted = 1) AS IsAttempted,
                 IFNULL(e.ExamStartTime, '') AS StartTiming, IFNULL(e.ExamEndTime, '') AS EndTiming,
                 (SELECT COUNT(*) FROM dbo.QuestionMaster q WHERE q.ModuleId = m.ModuleId AND q.IsActive = 1) AS TotalQuestion,
                 e.PassPercentage, dbo.ExamModuleScorePercent(m.ModuleId, studentid) AS Percent
            FROM dbo.ExamMaster e
            JOIN dbo.StudentMaster s ON s.BranchId = e.BranchId AND s.StudentMasterId = studentid
            JOIN dbo.ModuleMaster m ON m.ExamId = e.ExamId AND m.IsActive = 1
            LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = e.ClassSubjectId
            LEFT JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId
           WHERE e.IsActive = 1 AND e.ExamType IS NOT NULL
             AND CURDATE() BETWEEN IFNULL(e.ExamStartDate, CURDATE()) AND IFNULL(e.ExamEndDate, CURDATE())) r
   ORDER BY r.ExamId, r.ModuleID;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The quiz modules StudentID has completed, with whether the score qualified.
CREATE OR REPLACE PROCEDURE dbo.SP_AttempedModuleListStudentwiseQuiz(IN StudentID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamId, e.ExamName, e.Description, DATE_FORMAT(e.ExamStartDate, '%d-%m-%Y') AS ExamStartDate, e.ExamStartTime,
         DATE_FORMAT(e.ExamEndDate, '%d-%m-%Y') AS ExamEndDate, e.ExamEndTime, m.ModuleId AS ModuleID, m.ModuleTitle,
         IF(dbo.ExamModuleScorePercent(m.ModuleId, StudentID) >= e.PassPercentage, 1, 0) AS IsQualified,
         IF(dbo.ExamModuleScorePercent(m.ModuleId, StudentID) >= e.PassPercentage, 'Qualified', 'Not qualified') AS QualifiedMessage
    FROM dbo.StudentModuleAttempt t
    JOIN dbo.ModuleMaster m ON m.ModuleId = t.ModuleId
    JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
   WHERE t.StudentId = StudentID AND t.IsCompleted = 1 AND e.ExamType IS NOT NULL
   ORDER BY t.CompletedOn, m.ModuleId;
  SET Rcode = 1, Rmessage = 'Success';
END //
DELIMITER ;

-- A student's completed quiz module: the quiz, the score in percent, whether it qualified and
-- the seconds spent.
CREATE OR REPLACE VIEW quiz.QuizAttempt AS
SELECT t.AutoId, t.StudentId, t.ModuleId, m.ModuleTitle, e.ExamId, e.BranchId, e.ExamName, e.ExamType, e.ExamStartDate,
       e.ExamEndDate, e.ExamStartTime, e.ExamEndTime, e.PassPercentage, e.ResultDate, t.CompletedOn,
       dbo.ExamModuleScorePercent(t.ModuleId, t.StudentId) AS ScorePercentage,
       IF(dbo.ExamModuleScorePercent(t.ModuleId, t.StudentId) >= e.PassPercentage, 1, 0) AS IsQualified,
       (SELECT IFNULL(SUM(a.TimeConsumed), 0) FROM dbo.StudentAnswer a WHERE a.ModuleId = t.ModuleId AND a.StudentId = t.StudentId) AS TimeConsumed
  FROM dbo.StudentModuleAttempt t
  JOIN dbo.ModuleMaster m ON m.ModuleId = t.ModuleId
  JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
 WHERE t.IsCompleted = 1 AND e.ExamType IS NOT NULL AND e.IsActive = 1;

DELIMITER //
-- Action: get. The students who qualified in the quizzes held on Date (all quizzes when it is
-- null), best score first, with the position they were given and their earlier wins.
CREATE OR REPLACE PROCEDURE bizz.GetQuizQualifiedStudentsByDate(IN Action VARCHAR(20), IN Date VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT qa.ExamId AS ExamID, qa.ExamName, qa.PassPercentage AS QualifyingPercentage, DATE_FORMAT(qa.ExamStartDate, '%d-%m-%Y') AS ExamDate,
         qa.BranchId, qa.ModuleTitle, qa.ModuleId AS ModuleID, qa.StudentId,
         (SELECT IFNULL(SUM(a.MarksObtained), 0) FROM dbo.StudentAnswer a WHERE a.ModuleId = qa.ModuleId AND a.StudentId = qa.StudentId) AS Marks,
         (SELECT COUNT(*) FROM dbo.StudentAnswer a WHERE a.ModuleId = qa.ModuleId AND a.StudentId = qa.StudentId AND a.SelectedAnswer <> '') AS AttemptedQuestion,
         (SELECT COUNT(*) FROM dbo.QuestionMaster q WHERE q.ModuleId = qa.ModuleId AND q.IsActive = 1) AS TotalQuestion,
         IFNULL(qa.ExamStartTime, '') AS StartTiming, IFNULL(qa.ExamEndTime, '') AS EndTiming, CAST(qa.ScorePercentage AS CHAR) AS ScorePercentage,
         s.StudentName, s.ClassId, c.ClassName, s.SectionId, IFNULL(sec.SectionName, '') AS SectionName, IFNULL(s.FatherName, '') AS FatherName,
         IFNULL(s.MotherName, '') AS MotherName, IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName, IFNULL(b.BranchLogo, '') AS BranchLogo,
         IFNULL((SELECT r.Position FROM quiz.QuizResult r WHERE r.ExamId = qa.ExamId AND r.StudentId = qa.StudentId LIMIT 1), '') AS Position,
         CAST(qa.TimeConsumed AS CHAR) AS Time,
         (SELECT COUNT(*) FROM quiz.QuizResult r WHERE r.StudentId = qa.StudentId AND r.ExamId <> qa.ExamId) AS PreviousWins
    FROM quiz.QuizAttempt qa
    JOIN dbo.StudentMaster s ON s.StudentMasterId = qa.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    JOIN dbo.BranchMaster b ON b.BranchId = qa.BranchId
   WHERE qa.IsQualified = 1 AND (Date IS NULL OR qa.ExamStartDate = Date)
   ORDER BY qa.ExamId, qa.ScorePercentage DESC, qa.TimeConsumed;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: get lists the winners of every quiz (ExamId narrows it); Save makes the TVP rows
-- (StudentId, Position, PassPercentage) the winners of ExamId and declares its result;
-- Delete removes the TVP's students (all winners when it is empty) from ExamId's winners.
CREATE OR REPLACE PROCEDURE quiz.AddGetUpdateQuizWinnerList(
  IN Action VARCHAR(20), IN ExamId INT, IN TVP LONGTEXT, IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF Action = 'get' THEN
    SELECT r.ExamId AS ExamID, IFNULL(r.PassPercentage, e.PassPercentage) AS QualifyingPercentage, e.ExamName,
           IFNULL(DATE_FORMAT(e.ResultDate, '%d-%m-%Y'), '') AS ResultDate, e.BranchId, b.BranchName, IFNULL(b.BranchLogo, '') AS BranchLogo,
           ROUND(IFNULL((SELECT MAX(qa.ScorePercentage) FROM quiz.QuizAttempt qa WHERE qa.ExamId = r.ExamId AND qa.StudentId = r.StudentId), 0)) AS ScorePercentage,
           r.StudentId, s.StudentName, IFNULL(s.ImagePath, '') AS imagepath, s.ClassId, c.ClassName, s.SectionId, IFNULL(sec.SectionName, '') AS SectionName,
           IFNULL(s.FatherName, '') AS FatherName, IFNULL(s.MotherName, '') AS MotherName, IFNULL(r.Position, '') AS Position,
           IFNULL(r.PrizeTakenPhoto, '') AS prizeTakenPhoto
      FROM quiz.QuizResult r
      JOIN dbo.ExamMaster e ON e.ExamId = r.ExamId
      JOIN dbo.BranchMaster b ON b.BranchId = e.BranchId
      JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
      JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
      LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
     WHERE ExamId IS NULL OR r.ExamId = ExamId
     ORDER BY r.ExamId, r.Position, r.StudentId;
    SET Rcode = 1, Rmessage = 'Success';
    LEAVE proc;
  END IF;
  IF NOT EXISTS (SELECT 1 FROM dbo.ExamMaster e WHERE e.ExamId = ExamId AND e.ExamType IS NOT NULL) THEN
    SET Rcode = 0, Rmessage = 'Quiz not found';
    LEAVE proc;
  END IF;
  IF Action = 'Save' THEN
    DELETE r FROM quiz.QuizResult r WHERE r.ExamId = ExamId;
    INSERT INTO quiz.QuizResult (ExamId, StudentId, Position, PassPercentage, CreatedBy)
    SELECT ExamId, t.StudentId, t.Position, t.PassPercentage, CreatedBy
      FROM JSON_TABLE(IFNULL(TVP, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', Position VARCHAR(20) PATH '$.Position',
                                                         PassPercentage INT PATH '$.PassPercentage')) t;
    UPDATE dbo.ExamMaster e SET e.ResultDate = NOW() WHERE e.ExamId = ExamId;
    SET Rcode = 1, Rmessage = 'Winners saved';
  ELSEIF Action = 'Delete' THEN
    DELETE r FROM quiz.QuizResult r
     WHERE r.ExamId = ExamId
       AND (JSON_LENGTH(IFNULL(TVP, '[]')) = 0
            OR r.StudentId IN (SELECT t.StudentId FROM JSON_TABLE(TVP, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) t));
    SET Rcode = 1, Rmessage = 'Winners deleted';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Action: get returns what the quiz is about and whether StudentId accepted its terms; any
-- other action (save) records StudentId's answer (IsAccepted, ReferalCode) and returns the same.
CREATE OR REPLACE PROCEDURE quiz.IsAboutTermsAccepted(
  IN Action VARCHAR(20), IN IsAccepted INT, IN CreatedBy BIGINT, IN BranchId INT, IN ReferalCode VARCHAR(50),
  IN StudentId INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'get' THEN
    DELETE t FROM quiz.TermsAccepted t WHERE t.StudentId = StudentId;
    INSERT INTO quiz.TermsAccepted (StudentId, BranchId, IsAccepted, ReferalCode, CreatedBy, IpAddress)
    VALUES (StudentId, BranchId, IFNULL(IsAccepted, 0), ReferalCode, CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Saved';
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT StudentId AS StudentId,
         IFNULL((SELECT qa.Description FROM quiz.QuizAbout qa WHERE qa.IsActive = 1 ORDER BY qa.Id DESC LIMIT 1), '') AS Description,
         IFNULL((SELECT qa.Image FROM quiz.QuizAbout qa WHERE qa.IsActive = 1 ORDER BY qa.Id DESC LIMIT 1), '') AS Image,
         IFNULL((SELECT t.IsAccepted FROM quiz.TermsAccepted t WHERE t.StudentId = StudentId ORDER BY t.Id DESC LIMIT 1), 0) AS IsAccepted;
END //

-- Records the quiz notifications sent (ResponseList rows: StudentId, SentNotification,
-- NotificationResponse, Message, Title) for ExamId.
CREATE OR REPLACE PROCEDURE quiz.SaveNotificationsForQuiz(
  IN CreatedBy INT, IN PageUrl VARCHAR(500), IN ExamId VARCHAR(20), IN ResponseList LONGTEXT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO quiz.QuizNotification (ExamId, StudentId, SentNotification, NotificationResponse, Message, Title, PageUrl, CreatedBy, IpAddress)
  SELECT NULLIF(ExamId, ''), t.StudentId, t.SentNotification, t.NotificationResponse, t.Message, t.Title, PageUrl, CreatedBy, ipAddress
    FROM JSON_TABLE(IFNULL(ResponseList, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', SentNotification VARCHAR(50) PATH '$.SentNotification',
         NotificationResponse TEXT PATH '$.NotificationResponse', Message TEXT PATH '$.Message', Title VARCHAR(500) PATH '$.Title')) t;
  SET Rcode = 1, Rmessage = 'notifications saved';
END //

-- Quiz participation between FromDate and ToDate (quiz dates). Result sets: the totals, then
-- one row a participation; StudentType Qualified / NotQualified narrows the list (else all).
CREATE OR REPLACE PROCEDURE quiz.sp_QuizReportDashboard(
  IN Action VARCHAR(20), IN FromDate DATE, IN ToDate DATE, IN StudentType VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT SUM(qa.IsQualified) AS TotalQualified, SUM(1 - qa.IsQualified) AS NotQualified, COUNT(*) AS TotalParticipants,
         COUNT(DISTINCT qa.BranchId) AS TotalBranch, COUNT(DISTINCT b.SchoolId) AS TotalSchool
    FROM quiz.QuizAttempt qa JOIN dbo.BranchMaster b ON b.BranchId = qa.BranchId
   WHERE qa.ExamStartDate BETWEEN FromDate AND ToDate;
  SELECT IFNULL(b.SchoolId, 0) AS SchoolId, qa.BranchId AS BranchMasterId, b.BranchName, IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName,
         IFNULL((SELECT se.SessionName FROM dbo.SessionMaster se WHERE se.BranchId = qa.BranchId AND se.IsActive = 1 ORDER BY se.SessionId DESC LIMIT 1), '') AS Session,
         qa.ModuleId, qa.StudentId, qa.ExamId, qa.IsQualified, qa.ExamName, DATE_FORMAT(qa.ExamStartDate, '%d-%m-%Y') AS ExamStartDate,
         DATE_FORMAT(qa.ExamEndDate, '%d-%m-%Y') AS ExamEndDate,
         IFNULL((SELECT r.Position FROM quiz.QuizResult r WHERE r.ExamId = qa.ExamId AND r.StudentId = qa.StudentId LIMIT 1), '') AS Position,
         qa.AutoId, IFNULL(DATE_FORMAT(qa.ResultDate, '%d-%m-%Y'), 'Not Declared') AS ResultDate, IFNULL(s.FatherName, '') AS FatherName,
         IFNULL(s.MotherName, '') AS MotherName, c.ClassName, IFNULL(sec.SectionName, '') AS SectionName, s.StudentName
    FROM quiz.QuizAttempt qa
    JOIN dbo.BranchMaster b ON b.BranchId = qa.BranchId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = qa.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE qa.ExamStartDate BETWEEN FromDate AND ToDate
     AND (IFNULL(StudentType, '') NOT IN ('Qualified', 'NotQualified') OR qa.IsQualified = IF(StudentType = 'Qualified', 1, 0))
   ORDER BY qa.ExamStartDate, qa.BranchId, qa.AutoId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Quiz participation between FromDate and ToDate: the totals, then one row a quiz date
-- (Type datewise) or one row a branch (any other Type) with its active students.
CREATE OR REPLACE PROCEDURE quiz.sp_QuizReportDateWise(
  IN Action VARCHAR(20), IN FromDate DATE, IN ToDate DATE, IN Type VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT SUM(qa.IsQualified) AS TotalQualified, SUM(1 - qa.IsQualified) AS NotQualified, COUNT(*) AS TotalParticipants,
         COUNT(DISTINCT qa.BranchId) AS TotalBranch, COUNT(DISTINCT b.SchoolId) AS TotalSchool
    FROM quiz.QuizAttempt qa JOIN dbo.BranchMaster b ON b.BranchId = qa.BranchId
   WHERE qa.ExamStartDate BETWEEN FromDate AND ToDate;
  IF Type = 'datewise' THEN
    SELECT DATE_FORMAT(qa.ExamStartDate, '%d-%m-%Y') AS Date, 0 AS BranchMasterId, '' AS BranchName, '' AS DisplayBranchName, '' AS Session,
           SUM(qa.IsQualified) AS TotalQualified, SUM(1 - qa.IsQualified) AS NotQualified, COUNT(*) AS TotalParticipants,
           COUNT(DISTINCT qa.BranchId) AS TotalBranch, COUNT(DISTINCT b.SchoolId) AS TotalSchool, '' AS ParticipantsPercentage, 0 AS TotalStudents
      FROM quiz.QuizAttempt qa JOIN dbo.BranchMaster b ON b.BranchId = qa.BranchId
     WHERE qa.ExamStartDate BETWEEN FromDate AND ToDate
     GROUP BY qa.ExamStartDate ORDER BY qa.ExamStartDate;
  ELSE
    SELECT r.*, IF(r.TotalStudents = 0, '0', CAST(ROUND(r.Participants * 100 / r.TotalStudents, 2) AS CHAR)) AS ParticipantsPercentage
      FROM (SELECT '' AS Date, b.BranchId AS BranchMasterId, b.BranchName, IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName,
                   IFNULL((SELECT se.SessionName FROM dbo.SessionMaster se WHERE se.BranchId = b.BranchId AND se.IsActive = 1 ORDER BY se.SessionId DESC LIMIT 1), '') AS Session,
                   SUM(qa.IsQualified) AS TotalQualified, SUM(1 - qa.IsQualified) AS NotQualified, COUNT(*) AS TotalParticipants,
                   1 AS TotalBranch, 1 AS TotalSchool, COUNT(DISTINCT qa.StudentId) AS Participants,
                   (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.BranchId = b.BranchId AND s.IsActive = 1) AS TotalStudents
              FROM quiz.QuizAttempt qa JOIN dbo.BranchMaster b ON b.BranchId = qa.BranchId
             WHERE qa.ExamStartDate BETWEEN FromDate AND ToDate
             GROUP BY b.BranchId, b.BranchName, b.DisplayBranchName) r
     ORDER BY r.BranchMasterId;
  END IF;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Quiz winners (quiz.QuizResult) of quizzes held between the dates: the count of each kind of
-- quiz, then one row a branch with its winners and the prizes distributed to them.
CREATE OR REPLACE PROCEDURE quiz.QuizWinnersDashboard(IN Action VARCHAR(20), IN FromDate DATE, IN ToDate DATE, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT SUM(e.ExamType = 'Daily') AS `Daily Quiz`, SUM(e.ExamType = 'Weekly') AS `Weekly Quiz`, SUM(e.ExamType = 'Monthly') AS `Monthly Quiz`,
         SUM(e.ExamType = 'Quarterly') AS `Quarterly Quiz`, SUM(e.ExamType = 'Half-yearly') AS `Half-yearly Quiz`, SUM(e.ExamType = 'Annual') AS `Annual Quiz`
    FROM quiz.QuizResult r JOIN dbo.ExamMaster e ON e.ExamId = r.ExamId
   WHERE e.ExamStartDate BETWEEN FromDate AND ToDate;
  SELECT b.BranchId, b.BranchName, COUNT(*) AS `Total Winner`,
         SUM(EXISTS (SELECT 1 FROM quiz.PrizeDistribution d WHERE d.ResultId = r.ResultId)) AS PrizeDistributed
    FROM quiz.QuizResult r JOIN dbo.ExamMaster e ON e.ExamId = r.ExamId JOIN dbo.BranchMaster b ON b.BranchId = e.BranchId
   WHERE e.ExamStartDate BETWEEN FromDate AND ToDate
   GROUP BY b.BranchId, b.BranchName ORDER BY b.BranchId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The quiz winners of quizzes held between the dates, of BranchId (when above 0) and of
-- ExamType (when given).
CREATE OR REPLACE PROCEDURE quiz.QuizWinnerRows(IN pBranchId INT, IN pExamType VARCHAR(30), IN pFromDate DATE, IN pToDate DATE)
BEGIN
  SELECT s.StudentName, c.ClassName AS Class, IFNULL(sec.SectionName, '') AS Section, IFNULL(s.ImagePath, '') AS StdImage, e.ExamName,
         DATE_FORMAT(e.ExamStartDate, '%d-%m-%Y') AS ExamDate, e.ExamType, IFNULL(r.Position, '') AS Position,
         IFNULL(p.ItemName, '') AS PrizeName, IFNULL(p.PrizePhoto, '') AS PrizePhoto, b.BranchName
    FROM quiz.QuizResult r
    JOIN dbo.ExamMaster e ON e.ExamId = r.ExamId
    JOIN dbo.BranchMaster b ON b.BranchId = e.BranchId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN quiz.PrizeItem p ON p.ItemId = r.ItemId
   WHERE e.ExamStartDate BETWEEN pFromDate AND pToDate
     AND (IFNULL(pBranchId, 0) = 0 OR e.BranchId = pBranchId) AND (pExamType IS NULL OR e.ExamType = pExamType)
   ORDER BY e.ExamStartDate, e.ExamId, r.Position;
END //

CREATE OR REPLACE PROCEDURE quiz.GetWinnerBySchoolBetwwenDate(IN Action VARCHAR(20), IN BranchId INT, IN FromDate DATE, IN ToDate DATE, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL quiz.QuizWinnerRows(BranchId, NULL, FromDate, ToDate);
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE quiz.GetQuizWinnersBetweenDateByExamType(IN Action VARCHAR(20), IN ExamType VARCHAR(30), IN FromDate DATE, IN ToDate DATE, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL quiz.QuizWinnerRows(NULL, ExamType, FromDate, ToDate);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The winners of quizzes held between the dates, for the spreadsheet export.
CREATE OR REPLACE PROCEDURE quiz.forexcel_getquizWinnerList(IN Action VARCHAR(20), IN FromDate DATE, IN ToDate DATE, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL quiz.QuizWinnerRows(NULL, NULL, FromDate, ToDate);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The active quizzes other than the daily ones.
CREATE OR REPLACE PROCEDURE quiz.GetAllQuizExceptDaily(IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamName, DATE_FORMAT(e.ExamStartDate, '%d-%m-%Y') AS ExamStartDate, DATE_FORMAT(e.ExamEndDate, '%d-%m-%Y') AS ExamEndDate, e.ExamId
    FROM dbo.ExamMaster e WHERE e.IsActive = 1 AND e.ExamType IS NOT NULL AND e.ExamType <> 'Daily'
   ORDER BY e.ExamStartDate, e.ExamId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The students who took quiz ExamId: how many quizzes each took between the dates, siblings,
-- parents, whether they took a quiz today / yesterday and whether they won ExamId.
-- IsResultDeclared is 1 once ExamId's winners are saved.
CREATE OR REPLACE PROCEDURE quiz.GetTotalParticipantsOfQuiz_v2(
  IN Action VARCHAR(20), IN ExamId INT, IN FromDate DATE, IN ToDate DATE, OUT IsResultDeclared INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET IsResultDeclared = IF(EXISTS (SELECT 1 FROM quiz.QuizResult r WHERE r.ExamId = ExamId), 1, 0);
  SELECT IFNULL(b.DisplayBranchName, b.BranchName) AS School, s.StudentMasterId AS StudentId, s.StudentName, c.ClassName AS Class,
         IFNULL(sec.SectionName, '') AS Section,
         (SELECT COUNT(*) FROM quiz.QuizAttempt qa WHERE qa.StudentId = s.StudentMasterId AND qa.ExamStartDate BETWEEN FromDate AND ToDate) AS TotalParticipation,
         IF(s.ParentId IS NULL, 0, (SELECT COUNT(*) FROM dbo.StudentMaster o WHERE o.ParentId = s.ParentId AND o.StudentMasterId <> s.StudentMasterId)) AS Siblings,
         IFNULL(s.FatherName, '') AS FatherName, IFNULL(s.FatherJobName, '') AS FatherJob, IFNULL(s.MotherName, '') AS MotherName,
         IFNULL(s.MotherJobName, '') AS MotherJob,
         EXISTS (SELECT 1 FROM quiz.QuizAttempt qa WHERE qa.StudentId = s.StudentMasterId AND DATE(qa.CompletedOn) = CURDATE()) AS IsTodayAttempted,
         EXISTS (SELECT 1 FROM quiz.QuizAttempt qa WHERE qa.StudentId = s.StudentMasterId AND DATE(qa.CompletedOn) = CURDATE() - INTERVAL 1 DAY) AS IsYesterdayAttempted,
         EXISTS (SELECT 1 FROM quiz.QuizResult r WHERE r.ExamId = ExamId AND r.StudentId = s.StudentMasterId) AS IsWinner
    FROM dbo.StudentMaster s
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE EXISTS (SELECT 1 FROM quiz.QuizAttempt qa WHERE qa.ExamId = ExamId AND qa.StudentId = s.StudentMasterId)
   ORDER BY s.StudentName, s.StudentMasterId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Every student who ever took a quiz, with the number of quizzes taken; searchvalue (a part of
-- the student's or school's name) narrows the list.
CREATE OR REPLACE PROCEDURE quiz.GetTotalParticipantsOfQuizAllTimeForSuperadmin(IN searchvalue VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, IFNULL(b.DisplayBranchName, b.BranchName) AS School, c.ClassName AS Class,
         IFNULL(sec.SectionName, '') AS Section, COUNT(*) AS TotalParticipation, SUM(qa.IsQualified) AS TotalQualified
    FROM quiz.QuizAttempt qa
    JOIN dbo.StudentMaster s ON s.StudentMasterId = qa.StudentId
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE IFNULL(searchvalue, '') = '' OR s.StudentName LIKE CONCAT('%', searchvalue, '%') OR b.BranchName LIKE CONCAT('%', searchvalue, '%')
   GROUP BY s.StudentMasterId, s.StudentName, b.DisplayBranchName, b.BranchName, c.ClassName, sec.SectionName
   ORDER BY s.StudentName, s.StudentMasterId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Refer winners (refer.ReferWinner) between the dates: the count of each period, then one
-- row a branch with its winners and the prizes distributed.
CREATE OR REPLACE PROCEDURE refer.ReferWinnersDashboard(IN Action VARCHAR(20), IN FromDate DATE, IN ToDate DATE, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT SUM(w.ExamType = 'Weekly') AS Weekly, SUM(w.ExamType = 'Monthly') AS Monthly, SUM(w.ExamType = 'Quarterly') AS Quarterly,
         SUM(w.ExamType = 'Half-yearly') AS `Half-yearly`, SUM(w.ExamType = 'Annual') AS Annual
    FROM refer.ReferWinner w WHERE w.ExamDate BETWEEN FromDate AND ToDate;
  SELECT b.BranchId, b.BranchName, COUNT(*) AS `Total Winner`, SUM(w.PrizeDistributed) AS PrizeDistributed
    FROM refer.ReferWinner w JOIN dbo.BranchMaster b ON b.BranchId = w.BranchId
   WHERE w.ExamDate BETWEEN FromDate AND ToDate
   GROUP BY b.BranchId, b.BranchName ORDER BY b.BranchId;
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE refer.ReferWinnerRows(IN pBranchId INT, IN pExamType VARCHAR(30), IN pFromDate DATE, IN pToDate DATE)
BEGIN
  SELECT s.StudentName, c.ClassName AS Class, IFNULL(sec.SectionName, '') AS Section, IFNULL(s.ImagePath, '') AS StdImage, w.ExamName,
         DATE_FORMAT(w.ExamDate, '%d-%m-%Y') AS ExamDate, w.ExamType, IFNULL(w.Position, '') AS Position, IFNULL(w.PrizeName, '') AS PrizeName,
         IFNULL(w.PrizePhoto, '') AS PrizePhoto, b.BranchName
    FROM refer.ReferWinner w
    JOIN dbo.BranchMaster b ON b.BranchId = w.BranchId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = w.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE w.ExamDate BETWEEN pFromDate AND pToDate
     AND (IFNULL(pBranchId, 0) = 0 OR w.BranchId = pBranchId) AND (pExamType IS NULL OR w.ExamType = pExamType)
   ORDER BY w.ExamDate, w.ReferWinnerId;
END //

CREATE OR REPLACE PROCEDURE refer.GetWinnerBySchoolBetweenDate(IN Action VARCHAR(20), IN BranchId INT, IN FromDate DATE, IN ToDate DATE, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL refer.ReferWinnerRows(BranchId, NULL, FromDate, ToDate);
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE refer.GetReferWinnersBetweenDateByExamType(IN Action VARCHAR(20), IN ExamType VARCHAR(30), IN FromDate DATE, IN ToDate DATE, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL refer.ReferWinnerRows(NULL, ExamType, FromDate, ToDate);
  SET Rcode = 1, Rmessage = 'Success';
END //
DELIMITER ;

DELIMITER //
-- Action: SAVE adds a room to BranchId (RoomName required, RoomNo unique in the branch);
-- UPDATE changes Id; any other (GET) lists the rooms of BranchId.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdategetExamSeatingRoom(
  IN Action VARCHAR(20), IN Id INT, IN BranchId INT, IN RoomNo INT, IN RoomName VARCHAR(200), IN SeatingCapacity INT,
  IN CreatedBy VARCHAR(50), IN IsActive VARCHAR(10), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF Action IN ('SAVE', 'UPDATE') THEN
    IF TRIM(IFNULL(RoomName, '')) = '' THEN
      SET Rcode = 0, Rmessage = 'Room name is required';
      LEAVE proc;
    END IF;
    IF EXISTS (SELECT 1 FROM dbo.ExamSeatingRoom r WHERE r.BranchId = BranchId AND r.RoomNo = RoomNo AND r.Id <> IFNULL(Id, 0)) THEN
      SET Rcode = 2, Rmessage = 'Room number already exists';
      LEAVE proc;
    END IF;
  END IF;
  IF Action = 'SAVE' THEN
    INSERT INTO dbo.ExamSeatingRoom (BranchId, RoomNo, RoomName, SeatingCapacity, IsActive, CreatedBy, IpAddress)
    VALUES (BranchId, RoomNo, RoomName, IFNULL(SeatingCapacity, 0), IFNULL(NULLIF(IsActive, ''), 1), CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Room saved';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.ExamSeatingRoom r SET r.RoomNo = RoomNo, r.RoomName = RoomName, r.SeatingCapacity = IFNULL(SeatingCapacity, 0),
           r.IsActive = IFNULL(NULLIF(IsActive, ''), r.IsActive), r.IpAddress = IpAddress
     WHERE r.Id = Id AND r.BranchId = BranchId;
    IF ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM dbo.ExamSeatingRoom r WHERE r.Id = Id AND r.BranchId = BranchId) THEN
      SET Rcode = 1, Rmessage = 'Room updated';
    ELSE
      SET Rcode = 0, Rmessage = 'Room not found';
    END IF;
  ELSE
    SELECT r.Id, r.BranchId, r.RoomNo, r.RoomName, r.SeatingCapacity, r.IsActive, DATE_FORMAT(r.UploadDate, '%d-%m-%Y') AS UploadDate
      FROM dbo.ExamSeatingRoom r WHERE r.BranchId = BranchId AND (IFNULL(Id, 0) = 0 OR r.Id = Id)
     ORDER BY r.RoomNo, r.Id;
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
END //

-- Seats the students of ClassId/SectionId with roll numbers RollNoFrom..RollNoTo in room
-- ExamSeatingRoomId; the room's seats must hold them with those already seated there.
CREATE OR REPLACE PROCEDURE dbo.SaveExamSeatingRoomAllocation(
  IN ExamSeatingRoomId INT, IN BranchId INT, IN ClassId INT, IN SectionId INT, IN RollNoFrom INT, IN RollNoTo INT,
  IN CreatedBy VARCHAR(50), IN IsActive VARCHAR(10), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vCapacity INT;
  SELECT r.SeatingCapacity INTO vCapacity FROM dbo.ExamSeatingRoom r WHERE r.Id = ExamSeatingRoomId AND r.BranchId = BranchId AND r.IsActive = 1;
  IF vCapacity IS NULL THEN
    SET Rcode = 0, Rmessage = 'Room not found';
    LEAVE proc;
  END IF;
  IF IFNULL(RollNoFrom, 0) > IFNULL(RollNoTo, 0) THEN
    SET Rcode = 0, Rmessage = 'Roll number from must not exceed roll number to';
    LEAVE proc;
  END IF;
  IF dbo.ExamSeatedStudents(ExamSeatingRoomId, NULL) + dbo.ExamRollRangeStudents(ClassId, SectionId, RollNoFrom, RollNoTo) > vCapacity THEN
    SET Rcode = 2, Rmessage = 'The room has not enough seats';
    LEAVE proc;
  END IF;
  INSERT INTO dbo.ExamSeatingRoomAllocation (ExamSeatingRoomId, BranchId, ClassId, SectionId, RollNoFrom, RollNoTo, IsActive, CreatedBy)
  VALUES (ExamSeatingRoomId, BranchId, ClassId, SectionId, RollNoFrom, RollNoTo, IFNULL(NULLIF(IsActive, ''), 1), CreatedBy);
  SET Rcode = 1, Rmessage = 'Seats allocated';
END //

-- The allocations of BranchId (room, class and section narrow them when above 0), with the
-- students each range seats.
CREATE OR REPLACE PROCEDURE dbo.GetExamSeatingRoomAllocation(
  IN ExamSeatingRoomId INT, IN BranchId INT, IN classId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.Id, a.ExamSeatingRoomId, a.BranchId, r.RoomNo, r.RoomName, r.SeatingCapacity,
         dbo.ExamRollRangeStudents(a.ClassId, a.SectionId, a.RollNoFrom, a.RollNoTo) AS TotalStudent,
         a.RollNoFrom, a.RollNoTo AS RollNoto, c.ClassName, sec.SectionName
    FROM dbo.ExamSeatingRoomAllocation a
    JOIN dbo.ExamSeatingRoom r ON r.Id = a.ExamSeatingRoomId
    JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = a.SectionId
   WHERE a.IsActive = 1 AND a.BranchId = BranchId
     AND (IFNULL(ExamSeatingRoomId, 0) = 0 OR a.ExamSeatingRoomId = ExamSeatingRoomId)
     AND (IFNULL(classId, 0) = 0 OR a.ClassId = classId) AND (IFNULL(SectionId, 0) = 0 OR a.SectionId = SectionId)
   ORDER BY r.RoomNo, a.Id;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Saves a bank question: QuestionBankId 0 adds it, otherwise updates it. Question, class and
-- subject are required.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateQuestionBank(
  IN QuestionBankId INT, IN Question TEXT, IN ClassId VARCHAR(20), IN SubjectId VARCHAR(20), IN AnswerOption1 VARCHAR(1000),
  IN AnswerOption2 VARCHAR(1000), IN AnswerOption3 VARCHAR(1000), IN AnswerOption4 VARCHAR(1000), IN CorrectOption VARCHAR(20),
  IN QuestionImage VARCHAR(500), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF TRIM(IFNULL(Question, '')) = '' OR IFNULL(ClassId, '0') IN ('', '0') OR IFNULL(SubjectId, '0') IN ('', '0') THEN
    SET Rcode = 0, Rmessage = 'Question, class and subject are required';
    LEAVE proc;
  END IF;
  IF IFNULL(QuestionBankId, 0) = 0 THEN
    INSERT INTO dbo.QuestionBank (ClassId, SubjectId, Question, AnswerOption1, AnswerOption2, AnswerOption3, AnswerOption4,
                                  CorrectOption, QuestionImage, InsertedUserID, IPAddress)
    VALUES (ClassId, SubjectId, Question, AnswerOption1, AnswerOption2, AnswerOption3, AnswerOption4, CorrectOption, QuestionImage,
            NULLIF(InsertedUserID, ''), IPAddress);
    SET Rcode = 1, Rmessage = 'Question saved';
  ELSE
    UPDATE dbo.QuestionBank q SET q.ClassId = ClassId, q.SubjectId = SubjectId, q.Question = Question, q.AnswerOption1 = AnswerOption1,
           q.AnswerOption2 = AnswerOption2, q.AnswerOption3 = AnswerOption3, q.AnswerOption4 = AnswerOption4,
           q.CorrectOption = CorrectOption, q.QuestionImage = QuestionImage, q.IPAddress = IPAddress
     WHERE q.QuestionBankId = QuestionBankId AND q.IsActive = 1;
    IF EXISTS (SELECT 1 FROM dbo.QuestionBank q WHERE q.QuestionBankId = QuestionBankId AND q.IsActive = 1) THEN
      SET Rcode = 1, Rmessage = 'Question updated';
    ELSE
      SET Rcode = 0, Rmessage = 'Question not found';
    END IF;
  END IF;
END //

-- Imports spreadsheet rows (Question, ClassName, SubjectName, AnswerOption1..4, CorrectOption)
-- into the bank; the class and subject are found by name among the class subjects of the
-- importing staff member's branch (of any branch when the user is no staff member).
CREATE OR REPLACE PROCEDURE dbo.sp_ImportQuestionBank(
  IN lstExcel LONGTEXT, IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT;
  SELECT st.BranchId INTO vBranchId FROM dbo.StaffMaster st WHERE st.StaffMasterId = NULLIF(InsertedUserID, '');
  INSERT INTO dbo.QuestionBank (ClassId, SubjectId, Question, AnswerOption1, AnswerOption2, AnswerOption3, AnswerOption4, CorrectOption, InsertedUserID, IPAddress)
  SELECT MIN(c.ClassId), MIN(sub.SubjectId), t.Question, t.AnswerOption1, t.AnswerOption2, t.AnswerOption3, t.AnswerOption4, t.CorrectOption,
         NULLIF(InsertedUserID, ''), IPAddress
    FROM JSON_TABLE(IFNULL(lstExcel, '[]'), '$[*]' COLUMNS (RowNo FOR ORDINALITY, Question TEXT PATH '$.Question', ClassName VARCHAR(100) PATH '$.ClassName',
         SubjectName VARCHAR(200) PATH '$.SubjectName', AnswerOption1 VARCHAR(1000) PATH '$.AnswerOption1', AnswerOption2 VARCHAR(1000) PATH '$.AnswerOption2',
         AnswerOption3 VARCHAR(1000) PATH '$.AnswerOption3', AnswerOption4 VARCHAR(1000) PATH '$.AnswerOption4', CorrectOption VARCHAR(20) PATH '$.CorrectOption')) t
    JOIN dbo.ClassMaster c ON c.ClassName = TRIM(t.ClassName) AND (vBranchId IS NULL OR c.BranchId = vBranchId)
    JOIN dbo.ClassSubjectMaster cs ON cs.ClassId = c.ClassId AND cs.IsActive = 1
    JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId AND sub.SubjectName = TRIM(t.SubjectName)
   WHERE TRIM(IFNULL(t.Question, '')) <> ''
   GROUP BY t.RowNo, t.Question, t.AnswerOption1, t.AnswerOption2, t.AnswerOption3, t.AnswerOption4, t.CorrectOption;
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' questions imported');
  ELSE
    SET Rcode = 0, Rmessage = 'No row matched a class subject';
  END IF;
END //

-- Action: GET lists the active bank questions of ClassId and SubjectId (QuestionBankId narrows
-- it; with moduleid, those not yet imported into that module); DELETE deactivates QuestionBankId.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelQuestionListFromBank(
  IN Action VARCHAR(20), IN QuestionBankId INT, IN ClassId INT, IN SubjectId INT, IN moduleid INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'DELETE' THEN
    UPDATE dbo.QuestionBank q SET q.IsActive = 0 WHERE q.QuestionBankId = QuestionBankId AND q.IsActive = 1;
    IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Question deleted'; ELSE SET Rcode = 0, Rmessage = 'Question not found'; END IF;
  ELSE
    SELECT q.QuestionBankId, q.Question, q.AnswerOption1, q.AnswerOption2, q.AnswerOption3, q.AnswerOption4, q.CorrectOption,
           q.SubjectId AS SubjectMasterID, q.ClassId AS ClassMasterId, sub.SubjectName, c.ClassName AS ClassMasterName, q.QuestionImage,
           c.BranchId, b.BranchName
      FROM dbo.QuestionBank q
      JOIN dbo.ClassMaster c ON c.ClassId = q.ClassId
      JOIN dbo.SubjectMaster sub ON sub.SubjectId = q.SubjectId
      JOIN dbo.BranchMaster b ON b.BranchId = c.BranchId
     WHERE q.IsActive = 1
       AND (IFNULL(QuestionBankId, 0) = 0 OR q.QuestionBankId = QuestionBankId)
       AND (IFNULL(ClassId, 0) = 0 OR q.ClassId = ClassId) AND (IFNULL(SubjectId, 0) = 0 OR q.SubjectId = SubjectId)
       AND (IFNULL(moduleid, 0) = 0 OR NOT EXISTS (SELECT 1 FROM dbo.QuestionMaster qm WHERE qm.ModuleId = moduleid AND qm.QuestionBankId = q.QuestionBankId AND qm.IsActive = 1))
     ORDER BY q.QuestionBankId;
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
END //

-- Copies the bank questions of QuestionBankIdList (ids separated by commas) into module
-- ModuleId, each with the module's marks a question; a question already there is skipped.
CREATE OR REPLACE PROCEDURE dbo.SP_ImportFromQuestionBank(
  IN QuestionBankIdList VARCHAR(4000), IN ModuleId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vMarks INT;
  SELECT m.QuestionMark INTO vMarks FROM dbo.ModuleMaster m WHERE m.ModuleId = ModuleId AND m.IsActive = 1;
  IF vMarks IS NULL THEN
    SET Rcode = 0, Rmessage = 'Module not found';
    LEAVE proc;
  END IF;
  INSERT INTO dbo.QuestionMaster (ModuleId, Question, AnswerOption1, AnswerOption2, AnswerOption3, AnswerOption4, CorrectOption,
                                  QuestionImage, QuestionMarks, QuestionBankId, InsertedUserID, IPAddress)
  SELECT ModuleId, q.Question, q.AnswerOption1, q.AnswerOption2, q.AnswerOption3, q.AnswerOption4, q.CorrectOption, q.QuestionImage,
         vMarks, q.QuestionBankId, NULLIF(InsertedUserID, ''), IPAddress
    FROM dbo.QuestionBank q
   WHERE q.IsActive = 1 AND FIND_IN_SET(q.QuestionBankId, REPLACE(QuestionBankIdList, ' ', '')) > 0
     AND NOT EXISTS (SELECT 1 FROM dbo.QuestionMaster qm WHERE qm.ModuleId = ModuleId AND qm.QuestionBankId = q.QuestionBankId AND qm.IsActive = 1);
  SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' questions imported');
END //

-- Action: GET lists the years (QPYearMasterId narrows it); DELETE deactivates QPYearMasterId.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelQuestionPaperYearMasterList(IN Action VARCHAR(20), IN QPYearMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'DELETE' THEN
    UPDATE dbo.QuestionPaperYearMaster y SET y.IsActive = 0 WHERE y.QPYearMasterId = QPYearMasterId AND y.IsActive = 1;
    IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Year deleted'; ELSE SET Rcode = 0, Rmessage = 'Year not found'; END IF;
  ELSE
    SELECT y.YearName, y.QPYearMasterId, y.IsActive FROM dbo.QuestionPaperYearMaster y
     WHERE y.IsActive = 1 AND (IFNULL(QPYearMasterId, 0) = 0 OR y.QPYearMasterId = QPYearMasterId)
     ORDER BY y.YearName DESC;
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
END //

-- Saves a question paper's header: QuestionPaperHeaderId 0 adds it, otherwise updates it.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateQuestionPaper(
  INOUT QuestionPaperHeaderId INT, IN QuestionPaperHeader VARCHAR(500), IN QuestionYear VARCHAR(10), IN QuestionType INT,
  IN CommonId INT, IN QuestionDescription VARCHAR(2000), IN InsertedUserID INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF TRIM(IFNULL(QuestionPaperHeader, '')) = '' THEN
    SET Rcode = 0, Rmessage = 'Question paper name is required';
    LEAVE proc;
  END IF;
  IF IFNULL(QuestionPaperHeaderId, 0) = 0 THEN
    INSERT INTO dbo.QuestionPaperHeader (QuestionPaperHeader, QuestionYear, QuestionType, CommonId, QuestionDescription, InsertedUserID, IPAddress)
    VALUES (QuestionPaperHeader, QuestionYear, IFNULL(QuestionType, 0), IFNULL(CommonId, 0), QuestionDescription, InsertedUserID, IPAddress);
    SET QuestionPaperHeaderId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Question paper saved';
  ELSEIF EXISTS (SELECT 1 FROM dbo.QuestionPaperHeader h WHERE h.QuestionPaperHeaderId = QuestionPaperHeaderId AND h.IsActive = 1) THEN
    UPDATE dbo.QuestionPaperHeader h SET h.QuestionPaperHeader = QuestionPaperHeader, h.QuestionYear = QuestionYear,
           h.QuestionType = IFNULL(QuestionType, 0), h.CommonId = IFNULL(CommonId, 0), h.QuestionDescription = QuestionDescription, h.IPAddress = IPAddress
     WHERE h.QuestionPaperHeaderId = QuestionPaperHeaderId;
    SET Rcode = 1, Rmessage = 'Question paper updated';
  ELSE
    SET Rcode = 0, Rmessage = 'Question paper not found';
  END IF;
END //

-- Saves a document of a question paper: QuestionPaperDocumentId 0 adds it, otherwise updates it.
CREATE OR REPLACE PROCEDURE dbo.SP_QuestionPaperDocument(
  INOUT QuestionPaperDocumentId INT, IN QuestionPaperHeaderId INT, IN DocumentName VARCHAR(500), IN FullPath VARCHAR(1000),
  IN DocumentType VARCHAR(50), IN InsertedUserID INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.QuestionPaperHeader h WHERE h.QuestionPaperHeaderId = QuestionPaperHeaderId) THEN
    SET Rcode = 0, Rmessage = 'Question paper not found';
    LEAVE proc;
  END IF;
  IF IFNULL(QuestionPaperDocumentId, 0) = 0 THEN
    INSERT INTO dbo.QuestionPaperDocument (QuestionPaperHeaderId, DocumentName, FullPath, DocumentType, InsertedUserID, IPAddress)
    VALUES (QuestionPaperHeaderId, DocumentName, FullPath, DocumentType, InsertedUserID, IPAddress);
    SET QuestionPaperDocumentId = LAST_INSERT_ID();
  ELSE
    UPDATE dbo.QuestionPaperDocument d SET d.DocumentName = DocumentName, d.FullPath = FullPath, d.DocumentType = DocumentType
     WHERE d.DocumentId = QuestionPaperDocumentId AND d.QuestionPaperHeaderId = QuestionPaperHeaderId;
  END IF;
  SET Rcode = 1, Rmessage = 'Document saved';
END //

-- Action: GET lists the active papers of QuestionType and CommonId (QuestionPaperId narrows
-- it), then their documents; DELETE deactivates QuestionPaperId.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelQuestionPaperList(
  IN Action VARCHAR(20), IN QuestionPaperId INT, IN CommonId INT, IN QuestionType INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'DELETE' THEN
    UPDATE dbo.QuestionPaperHeader h SET h.IsActive = 0 WHERE h.QuestionPaperHeaderId = QuestionPaperId AND h.IsActive = 1;
    IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Question paper deleted'; ELSE SET Rcode = 0, Rmessage = 'Question paper not found'; END IF;
  ELSE
    SELECT h.QuestionPaperHeaderId, h.QuestionPaperHeader, h.QuestionType, h.QuestionDescription, h.IsActive, IFNULL(h.QuestionYear, '0') AS QuestionYear
      FROM dbo.QuestionPaperHeader h
     WHERE h.IsActive = 1 AND (IFNULL(QuestionPaperId, 0) = 0 OR h.QuestionPaperHeaderId = QuestionPaperId)
       AND (IFNULL(CommonId, 0) = 0 OR h.CommonId = CommonId) AND (IFNULL(QuestionType, 0) = 0 OR h.QuestionType = QuestionType)
     ORDER BY h.QuestionPaperHeaderId;
    SELECT d.QuestionPaperHeaderId, d.DocumentId, d.DocumentName, d.DocumentType, d.FullPath
      FROM dbo.QuestionPaperDocument d JOIN dbo.QuestionPaperHeader h ON h.QuestionPaperHeaderId = d.QuestionPaperHeaderId
     WHERE d.IsActive = 1 AND h.IsActive = 1 AND (IFNULL(QuestionPaperId, 0) = 0 OR h.QuestionPaperHeaderId = QuestionPaperId)
       AND (IFNULL(CommonId, 0) = 0 OR h.CommonId = CommonId) AND (IFNULL(QuestionType, 0) = 0 OR h.QuestionType = QuestionType)
     ORDER BY d.DocumentId;
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
END //

-- Action: GET lists the active study questions with their topic, chapter, subject and class
-- (StudyQuestionBankId, ClassSubjectId, ChapterId, TopicId narrow it when above 0); DELETE
-- deactivates StudyQuestionBankId.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelStudyQuestionBankList(
  IN Action VARCHAR(20), IN StudyQuestionBankId INT, IN ClassSubjectId INT, IN ChapterId INT, IN TopicId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'DELETE' THEN
    UPDATE dbo.StudyQuestionBank q SET q.IsActive = 0 WHERE q.StudyQuestionBankId = StudyQuestionBankId AND q.IsActive = 1;
    IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Question deleted'; ELSE SET Rcode = 0, Rmessage = 'Question not found'; END IF;
  ELSE
    SELECT q.StudyQuestionBankId, q.QuestionTitle, q.QuestionAnswer, t.TopicName, ch.ChapterMasterId AS ChapterId, ch.ChapterName,
           t.TopicMasterId AS TopicId, sub.SubjectName, sub.SubjectId AS SubjectMasterId, c.ClassName AS ClassMasterName,
           c.ClassId AS ClassMasterId, cs.ClassSubjectId
      FROM dbo.StudyQuestionBank q
      JOIN dbo.TopicMaster t ON t.TopicMasterId = q.TopicId
      JOIN dbo.ChapterMaster ch ON ch.ChapterMasterId = t.ChapterMasterId
      JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = ch.ClassSubjectId
      JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId
      JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
     WHERE q.IsActive = 1
       AND (IFNULL(StudyQuestionBankId, 0) = 0 OR q.StudyQuestionBankId = StudyQuestionBankId)
       AND (IFNULL(ClassSubjectId, 0) = 0 OR cs.ClassSubjectId = ClassSubjectId)
       AND (IFNULL(ChapterId, 0) = 0 OR ch.ChapterMasterId = ChapterId) AND (IFNULL(TopicId, 0) = 0 OR t.TopicMasterId = TopicId)
     ORDER BY q.StudyQuestionBankId;
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
END //

-- Saves a study question of TopicId: StudyQuestionBankId 0 adds it, otherwise updates it.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStudyQuestionBank(
  INOUT StudyQuestionBankId INT, IN QuestionTitle TEXT, IN QuestionAnswer TEXT, IN TopicId INT, IN InsertedUserID INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF TRIM(IFNULL(QuestionTitle, '')) = '' OR NOT EXISTS (SELECT 1 FROM dbo.TopicMaster t WHERE t.TopicMasterId = TopicId) THEN
    SET Rcode = 0, Rmessage = 'A question and a known topic are required';
    LEAVE proc;
  END IF;
  IF IFNULL(StudyQuestionBankId, 0) = 0 THEN
    INSERT INTO dbo.StudyQuestionBank (TopicId, QuestionTitle, QuestionAnswer, InsertedUserID, IPAddress)
    VALUES (TopicId, QuestionTitle, QuestionAnswer, InsertedUserID, IPAddress);
    SET StudyQuestionBankId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Question saved';
  ELSEIF EXISTS (SELECT 1 FROM dbo.StudyQuestionBank q WHERE q.StudyQuestionBankId = StudyQuestionBankId AND q.IsActive = 1) THEN
    UPDATE dbo.StudyQuestionBank q SET q.TopicId = TopicId, q.QuestionTitle = QuestionTitle, q.QuestionAnswer = QuestionAnswer, q.IPAddress = IPAddress
     WHERE q.StudyQuestionBankId = StudyQuestionBankId;
    SET Rcode = 1, Rmessage = 'Question updated';
  ELSE
    SET Rcode = 0, Rmessage = 'Question not found';
  END IF;
END //

-- Marks TopicId studied by StudentId (once); TopicStudentwiseStudyId comes back as the row's id.
CREATE OR REPLACE PROCEDURE dbo.SP_FinishTopicStudent(
  INOUT TopicStudentwiseStudyId INT, IN TopicId INT, IN StudentId INT, IN InsertedUserID INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.TopicMaster t WHERE t.TopicMasterId = TopicId) THEN
    SET Rcode = 0, Rmessage = 'Topic not found';
    LEAVE proc;
  END IF;
  SELECT MIN(s.TopicStudentwiseStudyId) INTO TopicStudentwiseStudyId FROM dbo.TopicStudentwiseStudy s WHERE s.TopicId = TopicId AND s.StudentId = StudentId;
  IF TopicStudentwiseStudyId IS NULL THEN
    INSERT INTO dbo.TopicStudentwiseStudy (TopicId, StudentId, InsertedUserID, IPAddress) VALUES (TopicId, StudentId, InsertedUserID, IPAddress);
    SET TopicStudentwiseStudyId = LAST_INSERT_ID();
  END IF;
  SET Rcode = 1, Rmessage = 'Topic finished';
END //

-- Imports spreadsheet rows (QuestionTitle, QuestionAnswer) as study questions of TopicId.
CREATE OR REPLACE PROCEDURE dbo.sp_ImportQuestionForStudy(
  IN lstExcel LONGTEXT, IN TopicId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.TopicMaster t WHERE t.TopicMasterId = TopicId) THEN
    SET Rcode = 0, Rmessage = 'Topic not found';
    LEAVE proc;
  END IF;
  INSERT INTO dbo.StudyQuestionBank (TopicId, QuestionTitle, QuestionAnswer, InsertedUserID, IPAddress)
  SELECT TopicId, t.QuestionTitle, t.QuestionAnswer, NULLIF(InsertedUserID, ''), IPAddress
    FROM JSON_TABLE(IFNULL(lstExcel, '[]'), '$[*]' COLUMNS (QuestionTitle TEXT PATH '$.QuestionTitle', QuestionAnswer TEXT PATH '$.QuestionAnswer')) t
   WHERE TRIM(IFNULL(t.QuestionTitle, '')) <> '';
  SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' questions imported');
END //

-- What a student studies. Action: CLASSSUBJECT (the student's class, then its subjects),
-- CLASS (the student's class), SUBJECT (the subjects of ClassId), CHAPTERTOPIC (the chapters of
-- ClassSubjectId, then their topics with question counts and whether StudentId finished each),
-- CHAPTER (the chapters of ClassSubjectId), TOPIC (the topics of ChapterId, as in CHAPTERTOPIC),
-- QUESTION (the study questions of TopicId); no Action: the question paper years.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentStudyDetail(
  IN Action VARCHAR(20), IN StudentId INT, IN ClassSubjectId INT, IN ClassId INT, IN ChapterId INT, IN TopicId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IS NULL THEN
    SELECT y.YearName AS QuestionAnswer, y.IsActive, y.QPYearMasterId AS TopicId FROM dbo.QuestionPaperYearMaster y
     WHERE y.IsActive = 1 ORDER BY y.YearName DESC;
  ELSEIF Action IN ('CLASSSUBJECT', 'CLASS') THEN
    SELECT c.ClassId AS ClassMasterId, c.ClassName AS ClassMasterName
      FROM dbo.StudentMaster s JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId WHERE s.StudentMasterId = StudentId;
    IF Action = 'CLASSSUBJECT' THEN
      SELECT cs.ClassId AS ClassMasterId, sub.SubjectName, sub.SubjectId AS SubjectMasterID, cs.ClassSubjectId AS ClassSubjectAssignmentId
        FROM dbo.StudentMaster s JOIN dbo.ClassSubjectMaster cs ON cs.ClassId = s.ClassId AND cs.IsActive = 1
        JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
       WHERE s.StudentMasterId = StudentId ORDER BY sub.SubjectName;
    END IF;
  ELSEIF Action = 'SUBJECT' THEN
    SELECT sub.SubjectName, sub.SubjectId AS SubjectMasterID, cs.ClassSubjectId AS ClassSubjectAssignmentId
      FROM dbo.ClassSubjectMaster cs JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
     WHERE cs.ClassId = ClassId AND cs.IsActive = 1 ORDER BY sub.SubjectName;
  ELSEIF Action IN ('CHAPTERTOPIC', 'CHAPTER') THEN
    SELECT ch.ChapterMasterId, ch.ChapterName, ch.ChapterDescription FROM dbo.ChapterMaster ch
     WHERE ch.ClassSubjectId = ClassSubjectId AND ch.IsActive = 1 ORDER BY ch.ChapterMasterId;
    IF Action = 'CHAPTERTOPIC' THEN
      SELECT t.ChapterMasterId, t.TopicName, t.TopicMasterId, t.TopicDescription,
             (SELECT COUNT(*) FROM dbo.StudyQuestionBank q WHERE q.TopicId = t.TopicMasterId AND q.IsActive = 1) AS QuestionCount,
             EXISTS (SELECT 1 FROM dbo.TopicStudentwiseStudy st WHERE st.TopicId = t.TopicMasterId AND st.StudentId = StudentId) AS IsStudyDone
        FROM dbo.TopicMaster t JOIN dbo.ChapterMaster ch ON ch.ChapterMasterId = t.ChapterMasterId
       WHERE ch.ClassSubjectId = ClassSubjectId AND t.IsActive = 1 ORDER BY t.TopicMasterId;
    END IF;
  ELSEIF Action = 'TOPIC' THEN
    SELECT t.ChapterMasterId, t.TopicName, t.TopicMasterId, t.TopicDescription,
           (SELECT COUNT(*) FROM dbo.StudyQuestionBank q WHERE q.TopicId = t.TopicMasterId AND q.IsActive = 1) AS QuestionCount,
           EXISTS (SELECT 1 FROM dbo.TopicStudentwiseStudy st WHERE st.TopicId = t.TopicMasterId AND st.StudentId = StudentId) AS IsStudyDone
      FROM dbo.TopicMaster t WHERE t.ChapterMasterId = ChapterId AND t.IsActive = 1 ORDER BY t.TopicMasterId;
  ELSEIF Action = 'QUESTION' THEN
    SELECT q.QuestionTitle, q.QuestionAnswer, q.StudyQuestionBankId, q.TopicId FROM dbo.StudyQuestionBank q
     WHERE q.TopicId = TopicId AND q.IsActive = 1 ORDER BY q.StudyQuestionBankId;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //
DELIMITER ;
