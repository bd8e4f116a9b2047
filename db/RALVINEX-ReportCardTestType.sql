-- RALVINEX-ReportCardTestType: report-card test types and their maximum marks; report-card
-- examinations, their tools (scholastic, co-scholastic, discipline, other details, grade subject,
-- semi tools, remarks, result) and the tools assigned to an exam's classes and subjects;
-- indiscipline templates and messages; red/yellow cards; student weekly reports and the weekly
-- report question answers.

-- What the student lists show of a student (the same columns the attendance lists add).
ALTER TABLE dbo.StudentMaster
  ADD COLUMN IF NOT EXISTS FatherName VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS MobileNo1 VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS MobileNo2 VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS ImagePath VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS UsedApp VARCHAR(10) NULL,
  ADD COLUMN IF NOT EXISTS UsedSMS VARCHAR(10) NULL;

-- A test type (CommonMasterValueCode, TestType) of a class in a term, with its maximum marks.
CREATE TABLE IF NOT EXISTS dbo.ReportCardTestType (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  TermName VARCHAR(100) NOT NULL,
  CommonMasterValueCode INT NOT NULL,
  TestType VARCHAR(200) NOT NULL,
  AssignedMaximumMarks VARCHAR(20) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- A report-card examination of one class in a session. ExamCode names the exam across classes.
CREATE TABLE IF NOT EXISTS reportcard.Examination (
  ExamId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NULL,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  Session VARCHAR(50) NULL,
  ExamName VARCHAR(200) NOT NULL,
  ExamCode VARCHAR(50) NULL,
  ExamCategory VARCHAR(100) NULL,
  ExamMonth VARCHAR(50) NULL,
  ExamStatus VARCHAR(50) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A report-card tool of a branch and session. ToolType: 'Exam' (scholastic), 'CoScholastic',
-- 'Discipline', 'OtherDetails', 'GradeSubject', 'SemiTool', 'Remarks', 'Result'.
CREATE TABLE IF NOT EXISTS reportcard.ExamTool (
  ExamToolId INT AUTO_INCREMENT PRIMARY KEY,
  ToolType VARCHAR(20) NOT NULL,
  SchoolId INT NULL,
  BranchId INT NOT NULL,
  Session VARCHAR(50) NULL,
  ExamToolName VARCHAR(200) NOT NULL,
  ExamToolStatus VARCHAR(20) NOT NULL DEFAULT 'Active',
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A tool assigned to an exam of a class (and a subject for scholastic and semi tools). A semi
-- tool assignment names its semi tool (ExamSemiToolId) under an exam tool (ExamToolId). The
-- kind of an assignment is the ToolType of its tool.
CREATE TABLE IF NOT EXISTS reportcard.AssignExamTool (
  AssignExamToolId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NULL,
  BranchId INT NOT NULL,
  Session VARCHAR(50) NULL,
  ClassId INT NOT NULL,
  ExamId INT NOT NULL,
  SubjectId INT NULL,
  ExamToolId INT NOT NULL,
  ExamSemiToolId INT NULL,
  AssignedMaxMarks VARCHAR(20) NULL,
  ConvertNoInto VARCHAR(20) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Inbuilt indiscipline message templates, and the indiscipline messages sent to students.
CREATE TABLE IF NOT EXISTS ralvinex.IndisciplineInbuiltTemplate (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  EnglishTemplate TEXT NULL,
  HindiTemplate TEXT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS ralvinex.IndisciplineHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NULL,
  SectionId INT NULL,
  StudentId INT NOT NULL,
  Title VARCHAR(500) NULL,
  Message TEXT NULL,
  SentMessageTemplate TEXT NULL,
  SMSResponse VARCHAR(500) NULL,
  SentSMS VARCHAR(20) NULL,
  NotificationResponse VARCHAR(500) NULL,
  SentNotification VARCHAR(20) NULL,
  MobileNo VARCHAR(20) NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Red ('R') and yellow ('Y') discipline cards given to students.
CREATE TABLE IF NOT EXISTS dbo.RedYellowCard (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  WarningStatus VARCHAR(10) NOT NULL,
  CreatedBy INT NULL,
  IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A student's weekly report (one a student and ReportUploadDate).
CREATE TABLE IF NOT EXISTS dbo.StudentWeeklyReport (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  StudentId INT NOT NULL,
  behavior_Hobby_specialties TEXT NULL, Handwriting_Presentation TEXT NULL, Present_Absent_Days TEXT NULL,
  Pending_Work_Subject TEXT NULL, Student_uniform_smartness_report TEXT NULL, Health_Issue TEXT NULL,
  complaint_parent_student TEXT NULL, complaint_teacher TEXT NULL, Favourite_subject TEXT NULL,
  Improvement_subject_area TEXT NULL, Extra_assignments TEXT NULL, Performance_PA_Term_exam TEXT NULL,
  Discipline_In_class TEXT NULL, Activities_In_class TEXT NULL, Food_hygiene TEXT NULL, Parents_care TEXT NULL,
  Parents_Diary_Note TEXT NULL, Participate_assemblies_and_activities TEXT NULL, apologies_received TEXT NULL,
  Apologies_signed_by_parents_not TEXT NULL, Warning_given_Student TEXT NULL, Books_or_notebooks_tools_record TEXT NULL,
  English_speaking TEXT NULL, FeesStatus TEXT NULL, Class_incharge TEXT NULL, School_diary_notes TEXT NULL,
  PTM_record TEXT NULL, parents_visit_Count VARCHAR(50) NULL, School_property_Damage_Report TEXT NULL,
  Bus_report TEXT NULL, TeacherReportInBus TEXT NULL, PhoneCallToParents TEXT NULL, StudentFeedbackFromParents TEXT NULL,
  ReportUploadDate VARCHAR(30) NULL,
  CreatedBy INT NULL,
  CreateOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- The weekly report questions of a branch, and a student's answers for a report date.
CREATE TABLE IF NOT EXISTS dbo.WeeklyReportQuestion (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Question VARCHAR(1000) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.WeeklyReportAnswer (
  AnswerId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  StudentId INT NOT NULL,
  QuestionId INT NOT NULL,
  Answer TEXT NULL,
  ReportUploadDate DATE NOT NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

DELIMITER //

-- ===================================================================== report-card test types
-- Saves each test type of tpReportCardTestType (RowNo, CommonMasterValueCode, TestType) for each
-- class of CoscholasticClassList (RowNo, ClassId) in TermName; a test type a class already has in
-- the term is kept as it is.
CREATE OR REPLACE PROCEDURE dbo.SaveReportCardTestType(
  IN BranchId INT, IN CoscholasticClassList LONGTEXT, IN TermName VARCHAR(100), IN CreatedBy INT,
  IN tpReportCardTestType LONGTEXT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(TermName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Term name is required';
  ELSEIF JSON_LENGTH(IFNULL(CoscholasticClassList, '[]')) = 0 OR JSON_LENGTH(IFNULL(tpReportCardTestType, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'Select at least one class and one test type';
  ELSE
    INSERT INTO dbo.ReportCardTestType (BranchId, ClassId, TermName, CommonMasterValueCode, TestType, CreatedBy, IpAddress)
    SELECT BranchId, c.ClassId, TermName, t.CommonMasterValueCode, t.TestType, CreatedBy, IpAddress
    FROM JSON_TABLE(CoscholasticClassList, '$[*]' COLUMNS (ClassId INT PATH '$.ClassId')) c
    CROSS JOIN JSON_TABLE(tpReportCardTestType, '$[*]' COLUMNS (CommonMasterValueCode INT PATH '$.CommonMasterValueCode',
                                                               TestType VARCHAR(200) PATH '$.TestType')) t
    WHERE NOT EXISTS (SELECT 1 FROM dbo.ReportCardTestType x
                      WHERE x.BranchId = BranchId AND x.ClassId = c.ClassId AND x.TermName = TermName
                        AND x.CommonMasterValueCode = t.CommonMasterValueCode);
    SET Rcode = 1, Rmessage = 'Test type saved successfully';
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.DeleteReportCardTestType(IN Id INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DELETE FROM dbo.ReportCardTestType WHERE dbo.ReportCardTestType.Id = Id;
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = 'Test type deleted successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Test type not found';
  END IF;
END //

-- The test types of a branch; of one class when ClassId > 0.
CREATE OR REPLACE PROCEDURE dbo.GetReportCardTestType(IN BranchId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.Id, t.BranchId, t.ClassId, t.CommonMasterValueCode, t.TermName, t.TestType,
         DATE_FORMAT(t.CreatedOn, '%d-%m-%Y') AS UploadDate, c.ClassName
  FROM dbo.ReportCardTestType t JOIN dbo.ClassMaster c ON c.ClassId = t.ClassId
  WHERE t.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR t.ClassId = ClassId)
  ORDER BY c.ClassName, t.TermName, t.CommonMasterValueCode;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- The test types of a branch and term (of one class when ClassId > 0) with their maximum marks.
CREATE OR REPLACE PROCEDURE dbo.GetReportCardTestTypeWithMaxMarks(IN BranchId INT, IN ClassId INT, IN TermName VARCHAR(100),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.Id, t.BranchId, t.ClassId, t.CommonMasterValueCode, t.TermName, t.TestType,
         DATE_FORMAT(t.CreatedOn, '%d-%m-%Y') AS UploadDate, c.ClassName, IFNULL(t.AssignedMaximumMarks, '') AS AssignedMaximumMarks
  FROM dbo.ReportCardTestType t JOIN dbo.ClassMaster c ON c.ClassId = t.ClassId
  WHERE t.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR t.ClassId = ClassId)
    AND (IFNULL(TermName, '') = '' OR t.TermName = TermName)
  ORDER BY c.ClassName, t.CommonMasterValueCode;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- The test types of a branch and term (of one class when ClassId > 0).
CREATE OR REPLACE PROCEDURE dbo.GetReportCardTestTypeCommon(IN BranchId INT, IN ClassId INT, IN TermName VARCHAR(100),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.Id, t.BranchId, t.ClassId, t.CommonMasterValueCode, t.TermName, t.TestType,
         DATE_FORMAT(t.CreatedOn, '%d-%m-%Y') AS UploadDate, c.ClassName
  FROM dbo.ReportCardTestType t JOIN dbo.ClassMaster c ON c.ClassId = t.ClassId
  WHERE t.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR t.ClassId = ClassId)
    AND (IFNULL(TermName, '') = '' OR t.TermName = TermName)
  ORDER BY c.ClassName, t.CommonMasterValueCode;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Sets AssignedMaximumMarks of each test type of AssignedMaxMarksList (Id, ClassId, TermName,
-- CommonMasterValueCode, TestType, AssignedMaximumMarks) of the branch.
CREATE OR REPLACE PROCEDURE reportcard.AssignMaxMarks(IN BranchId INT, IN AssignedMaxMarksList LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.ReportCardTestType t
  JOIN JSON_TABLE(IFNULL(AssignedMaxMarksList, '[]'), '$[*]' COLUMNS (Id INT PATH '$.Id',
       AssignedMaximumMarks VARCHAR(20) PATH '$.AssignedMaximumMarks')) m ON m.Id = t.Id
  SET t.AssignedMaximumMarks = m.AssignedMaximumMarks
  WHERE t.BranchId = BranchId;
  IF ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM dbo.ReportCardTestType t
       JOIN JSON_TABLE(IFNULL(AssignedMaxMarksList, '[]'), '$[*]' COLUMNS (Id INT PATH '$.Id')) m ON m.Id = t.Id
       WHERE t.BranchId = BranchId) THEN
    SET Rcode = 1, Rmessage = 'Maximum marks assigned successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Test type not found';
  END IF;
END //

-- ===================================================================== examinations
-- Saves the examination for the classes of the temporary table tmpExamClass (ClassId,
-- BranchId, SchoolId) that the two callers fill.
-- Action: INSERT (also CREATE, SAVE, ADD) adds the exam to each class that has no exam of that
-- name in the session; UPDATE changes name, category, month and status of the exam with
-- ExamCode in those classes; DELETE removes the exam with ExamCode from those classes.
CREATE OR REPLACE PROCEDURE reportcard.ExaminationSave(
  IN pAction VARCHAR(50), IN pExamName VARCHAR(200), IN pExamCode VARCHAR(50), IN pExamCategory VARCHAR(100),
  IN pExamMonth VARCHAR(50), IN pSession VARCHAR(50), IN pExamStatus VARCHAR(50), IN pCreatedBy INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM tmpExamClass) THEN
    SET Rcode = 0, Rmessage = 'Select at least one class';
  ELSEIF pAction IN ('insert', 'create', 'save', 'add') THEN
    IF IFNULL(TRIM(pExamName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Exam name is required';
    ELSE
      INSERT INTO reportcard.Examination (SchoolId, BranchId, ClassId, Session, ExamName, ExamCode, ExamCategory, ExamMonth, ExamStatus, CreatedBy)
      SELECT c.SchoolId, c.BranchId, c.ClassId, pSession, pExamName, pExamCode, pExamCategory, pExamMonth, IFNULL(pExamStatus, 'Active'), pCreatedBy
      FROM tmpExamClass c
      WHERE NOT EXISTS (SELECT 1 FROM reportcard.Examination e WHERE e.BranchId = c.BranchId AND e.ClassId = c.ClassId
                          AND e.Session <=> pSession AND e.ExamName = pExamName);
      IF ROW_COUNT() > 0 THEN
        SET Rcode = 1, Rmessage = 'Examination created successfully';
      ELSE
        SET Rcode = 0, Rmessage = 'Examination already exists';
      END IF;
    END IF;
  ELSEIF pAction = 'update' THEN
    UPDATE reportcard.Examination e JOIN tmpExamClass c ON c.BranchId = e.BranchId AND c.ClassId = e.ClassId
    SET e.ExamName = IFNULL(pExamName, e.ExamName), e.ExamCategory = IFNULL(pExamCategory, e.ExamCategory),
        e.ExamMonth = IFNULL(pExamMonth, e.ExamMonth), e.ExamStatus = IFNULL(pExamStatus, e.ExamStatus)
    WHERE e.ExamCode = pExamCode AND e.Session <=> pSession;
    IF ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM reportcard.Examination e JOIN tmpExamClass c ON c.BranchId = e.BranchId AND c.ClassId = e.ClassId
                                  WHERE e.ExamCode = pExamCode AND e.Session <=> pSession) THEN
      SET Rcode = 1, Rmessage = 'Examination updated successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Examination not found';
    END IF;
  ELSEIF pAction = 'delete' THEN
    DELETE e FROM reportcard.Examination e JOIN tmpExamClass c ON c.BranchId = e.BranchId AND c.ClassId = e.ClassId
    WHERE e.ExamCode = pExamCode AND e.Session <=> pSession;
    IF ROW_COUNT() > 0 THEN
      SET Rcode = 1, Rmessage = 'Examination deleted successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Examination not found';
    END IF;
  ELSE
    SET Rcode = 0, Rmessage = 'Invalid action';
  END IF;
  DROP TEMPORARY TABLE IF EXISTS tmpExamClass;
END //

-- Action: INSERT/CREATE/SAVE/ADD, UPDATE, DELETE (see reportcard.ExaminationSave); the classes
-- are ClassList (RowNo, ClassId) of BranchId and SchoolId.
CREATE OR REPLACE PROCEDURE reportcard.CreateExamination(
  IN Action VARCHAR(50), IN ExamName VARCHAR(200), IN ExamCode VARCHAR(50), IN ExamCategory VARCHAR(100),
  IN ExamMonth VARCHAR(50), IN Session VARCHAR(50), IN ExamStatus VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN ClassList LONGTEXT, IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpExamClass;
  CREATE TEMPORARY TABLE tmpExamClass (ClassId INT, BranchId INT, SchoolId INT);
  INSERT INTO tmpExamClass (ClassId, BranchId, SchoolId)
  SELECT DISTINCT c.ClassId, BranchId, SchoolId
  FROM JSON_TABLE(IFNULL(ClassList, '[]'), '$[*]' COLUMNS (ClassId INT PATH '$.ClassId')) c
  WHERE EXISTS (SELECT 1 FROM dbo.ClassMaster m WHERE m.ClassId = c.ClassId AND m.BranchId = BranchId);
  CALL reportcard.ExaminationSave(Action, ExamName, ExamCode, ExamCategory, ExamMonth, Session, ExamStatus, CreatedBy, Rcode, Rmessage);
END //

-- Action: INSERT/CREATE/SAVE/ADD, UPDATE, DELETE (see reportcard.ExaminationSave); the classes
-- are ClassList (ClassId, BranchId, SchoolId, RowNo), each with its own branch and school.
CREATE OR REPLACE PROCEDURE reportcard.CreateExaminationTesting(
  IN Action VARCHAR(50), IN ExamName VARCHAR(200), IN ExamCode VARCHAR(50), IN ExamCategory VARCHAR(100),
  IN ExamMonth VARCHAR(50), IN Session VARCHAR(50), IN ExamStatus VARCHAR(50),
  IN ClassList LONGTEXT, IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpExamClass;
  CREATE TEMPORARY TABLE tmpExamClass (ClassId INT, BranchId INT, SchoolId INT);
  INSERT INTO tmpExamClass (ClassId, BranchId, SchoolId)
  SELECT DISTINCT c.ClassId, c.BranchId, c.SchoolId
  FROM JSON_TABLE(IFNULL(ClassList, '[]'), '$[*]' COLUMNS (ClassId INT PATH '$.ClassId', BranchId INT PATH '$.BranchId',
                                                           SchoolId INT PATH '$.SchoolId')) c
  WHERE EXISTS (SELECT 1 FROM dbo.ClassMaster m WHERE m.ClassId = c.ClassId AND m.BranchId = c.BranchId);
  CALL reportcard.ExaminationSave(Action, ExamName, ExamCode, ExamCategory, ExamMonth, Session, ExamStatus, CreatedBy, Rcode, Rmessage);
END //

-- Action: GET (any value lists). The examinations of BranchId, narrowed by each filter given
-- (ExamId, ClassId > 0; ExamName, ExamCategory, ExamMonth, ExamCode, Session not empty).
CREATE OR REPLACE PROCEDURE reportcard.ShowExamination(
  IN Action VARCHAR(50), IN ExamId INT, IN ClassId INT, IN ExamName VARCHAR(200), IN ExamCategory VARCHAR(100),
  IN ExamMonth VARCHAR(50), IN ExamCode VARCHAR(50), IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamId, e.BranchId, e.ExamName, IFNULL(e.ExamCode, '') AS ExamCode, IFNULL(e.Session, '') AS Session,
         e.ClassId, c.ClassName, IFNULL(e.ExamStatus, '') AS ExamStatus, IFNULL(e.ExamCategory, '') AS ExamCategory,
         IFNULL(e.ExamMonth, '') AS ExamMonth, DATE_FORMAT(e.CreatedOn, '%d-%m-%Y') AS CreatedOn,
         IFNULL(e.CreatedBy, 0) AS CreatedBy, IFNULL(u.UserName, '') AS UserName
  FROM reportcard.Examination e
  JOIN dbo.ClassMaster c ON c.ClassId = e.ClassId
  LEFT JOIN dbo.UserMaster u ON u.UserId = e.CreatedBy
  WHERE e.BranchId = BranchId
    AND (IFNULL(ExamId, 0) = 0 OR e.ExamId = ExamId)
    AND (IFNULL(ClassId, 0) = 0 OR e.ClassId = ClassId)
    AND (IFNULL(ExamName, '') = '' OR e.ExamName = ExamName)
    AND (IFNULL(ExamCategory, '') = '' OR e.ExamCategory = ExamCategory)
    AND (IFNULL(ExamMonth, '') = '' OR e.ExamMonth = ExamMonth)
    AND (IFNULL(ExamCode, '') = '' OR e.ExamCode = ExamCode)
    AND (IFNULL(Session, '') = '' OR e.Session = Session)
  ORDER BY e.ExamId;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: GET (any value lists). The examinations of one class of the branch in the session.
CREATE OR REPLACE PROCEDURE reportcard.ShowExaminationClassWise(
  IN Action VARCHAR(50), IN ClassId INT, IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamId, e.ExamName, IFNULL(e.ExamCode, '') AS ExamCode, IFNULL(e.ExamStatus, '') AS ExamStatus,
         IFNULL(e.Session, '') AS Session, IFNULL(e.ExamCategory, '') AS ExamCategory, IFNULL(e.ExamMonth, '') AS ExamMonth, e.BranchId
  FROM reportcard.Examination e
  WHERE e.BranchId = BranchId AND e.ClassId = ClassId AND (IFNULL(Session, '') = '' OR e.Session = Session)
  ORDER BY e.ExamId;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- ===================================================================== tools
-- Adds a tool of pToolType. Action: INSERT (also ADD, SAVE); a name the branch already has for
-- that kind in the session is refused.
CREATE OR REPLACE PROCEDURE reportcard.ToolAdd(
  IN pToolType VARCHAR(20), IN pAction VARCHAR(50), IN pSession VARCHAR(50), IN pBranchId INT, IN pSchoolId INT,
  IN pName VARCHAR(200), IN pCreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF pAction NOT IN ('insert', 'add', 'save') THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSEIF IFNULL(TRIM(pName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Tool name is required';
  ELSEIF EXISTS (SELECT 1 FROM reportcard.ExamTool t WHERE t.BranchId = pBranchId AND t.ToolType = pToolType
                   AND t.Session <=> pSession AND t.ExamToolName = TRIM(pName)) THEN
    SET Rcode = 0, Rmessage = 'Tool name already exists';
  ELSE
    INSERT INTO reportcard.ExamTool (ToolType, SchoolId, BranchId, Session, ExamToolName, CreatedBy)
    VALUES (pToolType, pSchoolId, pBranchId, pSession, TRIM(pName), pCreatedBy);
    SET Rcode = 1, Rmessage = 'Tool saved successfully';
  END IF;
END //

-- Lists the tools of pToolType of the branch (and session when given), narrowed by ExamToolId > 0
-- and by a part of the name. Action GETEXAMTOOLS lists only the tools assigned to ExamId (of
-- ClassId when > 0); any other value (GET) lists them all.
CREATE OR REPLACE PROCEDURE reportcard.ToolShow(
  IN pToolType VARCHAR(20), IN pAction VARCHAR(50), IN pExamId INT, IN pExamToolId INT, IN pName VARCHAR(200),
  IN pClassId INT, IN pSession VARCHAR(50), IN pBranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.ExamToolId, t.ExamToolName, t.ExamToolStatus, IFNULL(t.Session, '') AS Session, t.BranchId,
         IFNULL(u.UserName, '') AS UserName
  FROM reportcard.ExamTool t LEFT JOIN dbo.UserMaster u ON u.UserId = t.CreatedBy
  WHERE t.BranchId = pBranchId AND t.ToolType = pToolType
    AND (IFNULL(pSession, '') = '' OR t.Session = pSession)
    AND (IFNULL(pExamToolId, 0) = 0 OR t.ExamToolId = pExamToolId)
    AND (IFNULL(pName, '') = '' OR t.ExamToolName LIKE CONCAT('%', pName, '%'))
    AND (pAction <> 'getexamtools' OR EXISTS (SELECT 1 FROM reportcard.AssignExamTool a
          WHERE a.ExamToolId = t.ExamToolId AND a.ExamSemiToolId IS NULL AND a.ExamId = pExamId
            AND (IFNULL(pClassId, 0) = 0 OR a.ClassId = pClassId)))
  ORDER BY t.ExamToolId;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Assigns the tools of pList to exams of classes. pKind 'Subject': rows (RowNo, SchoolId,
-- BranchId, Session, ClassId, ExamId, SubjectId, ExamToolId); 'Class': the same without SubjectId;
-- 'Semi': with SubjectId and ExamSemiToolId under ExamToolId. A row is taken when its exam and
-- tools are of its branch; an assignment already there is kept. Action: ASSIGN (also INSERT, SAVE).
CREATE OR REPLACE PROCEDURE reportcard.ToolAssign(
  IN pKind VARCHAR(10), IN pAction VARCHAR(50), IN pList LONGTEXT, IN pCreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpAssign;
  CREATE TEMPORARY TABLE tmpAssign AS
  SELECT r.SchoolId, r.BranchId, r.Session, r.ClassId, r.ExamId,
         IF(pKind = 'Class', NULL, r.SubjectId) AS SubjectId, r.ExamToolId,
         IF(pKind = 'Semi', r.ExamSemiToolId, NULL) AS ExamSemiToolId
  FROM JSON_TABLE(IFNULL(pList, '[]'), '$[*]' COLUMNS (SchoolId INT PATH '$.SchoolId', BranchId INT PATH '$.BranchId',
         Session VARCHAR(50) PATH '$.Session', ClassId INT PATH '$.ClassId', ExamId INT PATH '$.ExamId',
         SubjectId INT PATH '$.SubjectId', ExamToolId INT PATH '$.ExamToolId', ExamSemiToolId INT PATH '$.ExamSemiToolId')) r
  WHERE EXISTS (SELECT 1 FROM reportcard.Examination e WHERE e.ExamId = r.ExamId AND e.BranchId = r.BranchId AND e.ClassId = r.ClassId)
    AND EXISTS (SELECT 1 FROM reportcard.ExamTool t WHERE t.ExamToolId = r.ExamToolId AND t.BranchId = r.BranchId)
    AND (pKind <> 'Semi' OR EXISTS (SELECT 1 FROM reportcard.ExamTool t WHERE t.ExamToolId = r.ExamSemiToolId
                                      AND t.BranchId = r.BranchId AND t.ToolType = 'SemiTool'));
  IF pAction NOT IN ('assign', 'insert', 'save') THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSEIF NOT EXISTS (SELECT 1 FROM tmpAssign) THEN
    SET Rcode = 0, Rmessage = 'Exam or tool not found';
  ELSE
    INSERT INTO reportcard.AssignExamTool (SchoolId, BranchId, Session, ClassId, ExamId, SubjectId, ExamToolId, ExamSemiToolId, CreatedBy)
    SELECT DISTINCT r.SchoolId, r.BranchId, r.Session, r.ClassId, r.ExamId, r.SubjectId, r.ExamToolId, r.ExamSemiToolId, pCreatedBy
    FROM tmpAssign r
    WHERE NOT EXISTS (SELECT 1 FROM reportcard.AssignExamTool a WHERE a.ExamId = r.ExamId AND a.ClassId = r.ClassId
                        AND a.SubjectId <=> r.SubjectId AND a.ExamToolId = r.ExamToolId AND a.ExamSemiToolId <=> r.ExamSemiToolId);
    SET Rcode = 1, Rmessage = 'Tools assigned successfully';
  END IF;
  DROP TEMPORARY TABLE IF EXISTS tmpAssign;
END //

-- The tools of pToolType assigned class-wise, one row an exam and class with its tool names.
CREATE OR REPLACE PROCEDURE reportcard.ToolAssignedList(
  IN pToolType VARCHAR(20), IN pExamId INT, IN pClassId INT, IN pSession VARCHAR(50), IN pBranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.ExamId, e.ExamName, IFNULL(a.Session, '') AS Session, a.ClassId, c.ClassName,
         GROUP_CONCAT(t.ExamToolName ORDER BY t.ExamToolName SEPARATOR ', ') AS ToolsList
  FROM reportcard.AssignExamTool a
  JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = pToolType
  JOIN reportcard.Examination e ON e.ExamId = a.ExamId
  JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
  WHERE a.BranchId = pBranchId AND a.ExamSemiToolId IS NULL
    AND (IFNULL(pExamId, 0) = 0 OR a.ExamId = pExamId)
    AND (IFNULL(pClassId, 0) = 0 OR a.ClassId = pClassId)
    AND (IFNULL(pSession, '') = '' OR a.Session = pSession)
  GROUP BY a.ExamId, e.ExamName, a.Session, a.ClassId, c.ClassName
  ORDER BY a.ExamId, a.ClassId;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Removes the assignments of tools of pToolType from an exam of a class (and of one subject when
-- pSubjectId is given), with the semi tools under them. Action: UNASSIGN (also DELETE).
CREATE OR REPLACE PROCEDURE reportcard.ToolUnassign(
  IN pToolType VARCHAR(20), IN pAction VARCHAR(50), IN pBranchId INT, IN pSession VARCHAR(50), IN pExamId INT,
  IN pClassId INT, IN pSubjectId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF pAction NOT IN ('unassign', 'delete') THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSE
    DELETE a FROM reportcard.AssignExamTool a JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId
    WHERE t.ToolType = pToolType AND a.BranchId = pBranchId AND a.ExamId = pExamId AND a.ClassId = pClassId
      AND (pSubjectId IS NULL OR a.SubjectId = pSubjectId)
      AND (IFNULL(pSession, '') = '' OR a.Session = pSession);
    IF ROW_COUNT() > 0 THEN
      SET Rcode = 1, Rmessage = 'Tools unassigned successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'No assigned tool found';
    END IF;
  END IF;
END //

-- Scholastic (exam) tools. Add: INSERT/ADD/SAVE; show: GET, GETEXAMTOOLS; assign: ASSIGN/INSERT/SAVE;
-- unassign: UNASSIGN/DELETE.
CREATE OR REPLACE PROCEDURE reportcard.AddExamTool(IN Action VARCHAR(50), IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN ExamToolName VARCHAR(200), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAdd('Exam', Action, Session, BranchId, SchoolId, ExamToolName, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.ShowExaminationTools(IN Action VARCHAR(50), IN ExamId INT, IN ExamToolId INT,
  IN ExamToolName VARCHAR(200), IN ClassId INT, IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolShow('Exam', Action, ExamId, ExamToolId, ExamToolName, ClassId, Session, BranchId, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.AssignExamToolsSubjectwise(IN Action VARCHAR(50), IN ExamSubjectToolList LONGTEXT,
  IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAssign('Subject', Action, ExamSubjectToolList, CreatedBy, Rcode, Rmessage) //

-- Action: GET (any value lists). One row an exam, class and subject with its scholastic tools.
CREATE OR REPLACE PROCEDURE reportcard.GetAssignedTools(IN Action VARCHAR(50), IN ExamId INT, IN ClassId INT,
  IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.ExamId, e.ExamName, s.SubjectName, a.SubjectId, IFNULL(a.Session, '') AS Session, a.ClassId, c.ClassName,
         GROUP_CONCAT(t.ExamToolName ORDER BY t.ExamToolName SEPARATOR ', ') AS ToolsList
  FROM reportcard.AssignExamTool a
  JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = 'Exam'
  JOIN reportcard.Examination e ON e.ExamId = a.ExamId
  JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
  JOIN dbo.SubjectMaster s ON s.SubjectId = a.SubjectId
  WHERE a.BranchId = BranchId AND a.ExamSemiToolId IS NULL
    AND (IFNULL(ExamId, 0) = 0 OR a.ExamId = ExamId)
    AND (IFNULL(ClassId, 0) = 0 OR a.ClassId = ClassId)
    AND (IFNULL(Session, '') = '' OR a.Session = Session)
  GROUP BY a.ExamId, e.ExamName, s.SubjectName, a.SubjectId, a.Session, a.ClassId, c.ClassName
  ORDER BY a.ExamId, a.ClassId, s.SubjectName;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.UnAssginTool(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT, IN Session VARCHAR(50),
  IN ExamId INT, IN ClassId INT, IN SubjectId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolUnassign('Exam', Action, BranchId, Session, ExamId, ClassId, NULLIF(SubjectId, 0), Rcode, Rmessage) //

-- Action: GET (any value lists). One row a scholastic tool assigned to a subject, with its marks.
CREATE OR REPLACE PROCEDURE reportcard.GetAssignedToolsWithMaxMarks(IN Action VARCHAR(50), IN ExamId INT, IN ClassId INT,
  IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT IFNULL(a.Session, '') AS Session, a.ClassId, c.ClassName, s.SubjectName, a.SubjectId, a.ExamId, e.ExamName,
         a.ExamToolId, t.ExamToolName, a.AssignExamToolId, IFNULL(a.AssignedMaxMarks, '') AS AssignedMaxMarks,
         IFNULL(a.ConvertNoInto, '') AS ConvertNoInto, IFNULL(u.UserName, '') AS UserName
  FROM reportcard.AssignExamTool a
  JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = 'Exam'
  JOIN reportcard.Examination e ON e.ExamId = a.ExamId
  JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
  JOIN dbo.SubjectMaster s ON s.SubjectId = a.SubjectId
  LEFT JOIN dbo.UserMaster u ON u.UserId = a.CreatedBy
  WHERE a.BranchId = BranchId AND a.ExamSemiToolId IS NULL
    AND (IFNULL(ExamId, 0) = 0 OR a.ExamId = ExamId)
    AND (IFNULL(ClassId, 0) = 0 OR a.ClassId = ClassId)
    AND (IFNULL(Session, '') = '' OR a.Session = Session)
  ORDER BY a.ExamId, a.ClassId, s.SubjectName, t.ExamToolName;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Sets the maximum marks and the converted marks of each assignment of MaxMarksList
-- (AssignExamToolId, AssignedMaximumMarks, ConvertNoInto) of the branch.
CREATE OR REPLACE PROCEDURE reportcard.UpdateAssignedMaxMarks(IN BranchId INT, IN MaxMarksList LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFound INT;
  SELECT COUNT(*) INTO vFound FROM reportcard.AssignExamTool a
  JOIN JSON_TABLE(IFNULL(MaxMarksList, '[]'), '$[*]' COLUMNS (AssignExamToolId INT PATH '$.AssignExamToolId')) m
    ON m.AssignExamToolId = a.AssignExamToolId
  WHERE a.BranchId = BranchId;
  IF vFound = 0 THEN
    SET Rcode = 0, Rmessage = 'Assigned tool not found';
  ELSE
    UPDATE reportcard.AssignExamTool a
    JOIN JSON_TABLE(MaxMarksList, '$[*]' COLUMNS (AssignExamToolId INT PATH '$.AssignExamToolId',
         AssignedMaximumMarks VARCHAR(20) PATH '$.AssignedMaximumMarks', ConvertNoInto VARCHAR(20) PATH '$.ConvertNoInto')) m
      ON m.AssignExamToolId = a.AssignExamToolId
    SET a.AssignedMaxMarks = m.AssignedMaximumMarks, a.ConvertNoInto = m.ConvertNoInto
    WHERE a.BranchId = BranchId;
    SET Rcode = 1, Rmessage = 'Maximum marks updated successfully';
  END IF;
END //

-- Co-scholastic, discipline, other-details and grade-subject tools, assigned class-wise.
-- Add: INSERT/ADD/SAVE; show: GET, GETEXAMTOOLS; assign: ASSIGN/INSERT/SAVE; assigned list: GET;
-- unassign: UNASSIGN/DELETE.
CREATE OR REPLACE PROCEDURE reportcard.AddCoScholasticExamTool(IN Action VARCHAR(50), IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN ExamToolName VARCHAR(200), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAdd('CoScholastic', Action, Session, BranchId, SchoolId, ExamToolName, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.ShowCoScholasticExaminationTools(IN Action VARCHAR(50), IN ExamId INT, IN ExamToolId INT,
  IN ExamToolName VARCHAR(200), IN ClassId INT, IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolShow('CoScholastic', Action, ExamId, ExamToolId, ExamToolName, ClassId, Session, BranchId, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.AssignCoScholasticTools(IN Action VARCHAR(50), IN ExamSubjectToolList LONGTEXT,
  IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAssign('Class', Action, ExamSubjectToolList, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetCoScholasticAssignedTools(IN Action VARCHAR(50), IN ExamId INT, IN ClassId INT,
  IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAssignedList('CoScholastic', ExamId, ClassId, Session, BranchId, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.UnAssginCoScholasticTool(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT, IN Session VARCHAR(50),
  IN ExamId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolUnassign('CoScholastic', Action, BranchId, Session, ExamId, ClassId, NULL, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.AddDisciplineTool(IN Action VARCHAR(50), IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN ExamToolName VARCHAR(200), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAdd('Discipline', Action, Session, BranchId, SchoolId, ExamToolName, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.ShowDisciplineExaminationTools(IN Action VARCHAR(50), IN ExamId INT, IN ExamToolId INT,
  IN ExamToolName VARCHAR(200), IN ClassId INT, IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolShow('Discipline', Action, ExamId, ExamToolId, ExamToolName, ClassId, Session, BranchId, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.AssignDisciplineTools(IN Action VARCHAR(50), IN ExamSubjectToolList LONGTEXT,
  IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAssign('Class', Action, ExamSubjectToolList, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetDisciplineAssignedTools(IN Action VARCHAR(50), IN ExamId INT, IN ClassId INT,
  IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAssignedList('Discipline', ExamId, ClassId, Session, BranchId, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.UnAssginDisciplineTool(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT, IN Session VARCHAR(50),
  IN ExamId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolUnassign('Discipline', Action, BranchId, Session, ExamId, ClassId, NULL, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.AddOtherDetailsTool(IN Action VARCHAR(50), IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN ExamToolName VARCHAR(200), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAdd('OtherDetails', Action, Session, BranchId, SchoolId, ExamToolName, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.ShowOtherDetailsTools(IN Action VARCHAR(50), IN ExamId INT, IN ExamToolId INT,
  IN ExamToolName VARCHAR(200), IN ClassId INT, IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolShow('OtherDetails', Action, ExamId, ExamToolId, ExamToolName, ClassId, Session, BranchId, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.AssignOtherDetailsTools(IN Action VARCHAR(50), IN ExamSubjectToolList LONGTEXT,
  IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAssign('Class', Action, ExamSubjectToolList, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetOtherDetailsAssignedTools(IN Action VARCHAR(50), IN ExamId INT, IN ClassId INT,
  IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAssignedList('OtherDetails', ExamId, ClassId, Session, BranchId, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.UnAssginOtherDetailsTool(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT, IN Session VARCHAR(50),
  IN ExamId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolUnassign('OtherDetails', Action, BranchId, Session, ExamId, ClassId, NULL, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.AddGradeSubjectTool(IN Action VARCHAR(50), IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN ExamToolName VARCHAR(200), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAdd('GradeSubject', Action, Session, BranchId, SchoolId, ExamToolName, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.ShowGradeSubjectTools(IN Action VARCHAR(50), IN ExamId INT, IN ExamToolId INT,
  IN ExamToolName VARCHAR(200), IN ClassId INT, IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolShow('GradeSubject', Action, ExamId, ExamToolId, ExamToolName, ClassId, Session, BranchId, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.AssignGradeSubjectTools(IN Action VARCHAR(50), IN ExamSubjectToolList LONGTEXT,
  IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAssign('Class', Action, ExamSubjectToolList, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetGradeSubjectAssignedTools(IN Action VARCHAR(50), IN ExamId INT, IN ClassId INT,
  IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAssignedList('GradeSubject', ExamId, ClassId, Session, BranchId, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.UnAssginGradeSubjectTool(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT, IN Session VARCHAR(50),
  IN ExamId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolUnassign('GradeSubject', Action, BranchId, Session, ExamId, ClassId, NULL, Rcode, Rmessage) //

-- Remarks and result tools: add INSERT/ADD/SAVE; list GET. Remarks are assigned class-wise
-- through any of the class-wise assign procedures; GetRemarksAssigned lists them (GET).
CREATE OR REPLACE PROCEDURE reportcard.AddRemarks(IN Action VARCHAR(50), IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN ExamToolName VARCHAR(200), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAdd('Remarks', Action, Session, BranchId, SchoolId, ExamToolName, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.ShowRemarksList(IN Action VARCHAR(50), IN ExamId INT, IN ExamToolId INT,
  IN ExamToolName VARCHAR(200), IN ClassId INT, IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolShow('Remarks', Action, ExamId, ExamToolId, ExamToolName, ClassId, Session, BranchId, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetRemarksAssigned(IN Action VARCHAR(50), IN ExamId INT, IN ClassId INT,
  IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAssignedList('Remarks', ExamId, ClassId, Session, BranchId, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.AddResult(IN Action VARCHAR(50), IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN ExamToolName VARCHAR(200), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAdd('Result', Action, Session, BranchId, SchoolId, ExamToolName, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.ShowResultList(IN Action VARCHAR(50), IN ExamId INT, IN ExamToolId INT,
  IN ExamToolName VARCHAR(200), IN ClassId INT, IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolShow('Result', Action, ExamId, ExamToolId, ExamToolName, ClassId, Session, BranchId, Rcode, Rmessage) //

-- Action: INSERT (also ADD, SAVE) adds an exam tool of the name to each branch of BranchList
-- (ClassId, BranchId, SchoolId, RowNo) that has a class named in ClassList (ClassName), or to
-- each branch of BranchList when ClassList is empty; GETMODELCLASSES lists the classes of the
-- branches of BranchList whose names are in ClassList.
CREATE OR REPLACE PROCEDURE reportcard.AddExamToolTesting(IN Action VARCHAR(50), IN Session VARCHAR(50), IN ExamToolName VARCHAR(200),
  IN ClassList LONGTEXT, IN CreatedBy INT, IN BranchList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vAdded INT DEFAULT 0;
  IF Action = 'getmodelclasses' THEN
    SELECT DISTINCT c.BranchId, c.ClassId AS ClassMasterId, IFNULL(b.SchoolId, IFNULL(bm.SchoolId, 0)) AS SchoolId
    FROM JSON_TABLE(IFNULL(BranchList, '[]'), '$[*]' COLUMNS (BranchId INT PATH '$.BranchId', SchoolId INT PATH '$.SchoolId')) b
    JOIN dbo.ClassMaster c ON c.BranchId = b.BranchId
    JOIN JSON_TABLE(IFNULL(ClassList, '[]'), '$[*]' COLUMNS (ClassName VARCHAR(100) PATH '$.ClassName')) n ON n.ClassName = c.ClassName
    LEFT JOIN dbo.BranchMaster bm ON bm.BranchId = c.BranchId
    ORDER BY c.BranchId, c.ClassId;
    SET Rcode = 1, Rmessage = 'Show Record';
  ELSEIF Action IN ('insert', 'add', 'save') THEN
    IF IFNULL(TRIM(ExamToolName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Tool name is required';
    ELSE
      INSERT INTO reportcard.ExamTool (ToolType, SchoolId, BranchId, Session, ExamToolName, CreatedBy)
      SELECT 'Exam', MAX(b.SchoolId), b.BranchId, Session, TRIM(ExamToolName), CreatedBy
      FROM JSON_TABLE(IFNULL(BranchList, '[]'), '$[*]' COLUMNS (BranchId INT PATH '$.BranchId', SchoolId INT PATH '$.SchoolId')) b
      WHERE b.BranchId IS NOT NULL
        AND (JSON_LENGTH(IFNULL(ClassList, '[]')) = 0 OR EXISTS (SELECT 1 FROM dbo.ClassMaster c
               JOIN JSON_TABLE(ClassList, '$[*]' COLUMNS (ClassName VARCHAR(100) PATH '$.ClassName')) n ON n.ClassName = c.ClassName
               WHERE c.BranchId = b.BranchId))
        AND NOT EXISTS (SELECT 1 FROM reportcard.ExamTool t WHERE t.BranchId = b.BranchId AND t.ToolType = 'Exam'
                          AND t.Session <=> Session AND t.ExamToolName = TRIM(ExamToolName))
      GROUP BY b.BranchId;
      SET vAdded = ROW_COUNT();
      IF vAdded > 0 THEN
        SET Rcode = 1, Rmessage = CONCAT('Tool saved for ', vAdded, ' branch(es)');
      ELSE
        SET Rcode = 0, Rmessage = 'Tool name already exists';
      END IF;
    END IF;
  ELSE
    SET Rcode = 0, Rmessage = 'Invalid action';
  END IF;
END //

-- ===================================================================== semi tools
-- Add: INSERT/ADD/SAVE; assign: ASSIGN/INSERT/SAVE.
CREATE OR REPLACE PROCEDURE reportcard.AddExamSemiTool(IN Action VARCHAR(50), IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN ExamSemiToolName VARCHAR(200), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAdd('SemiTool', Action, Session, BranchId, SchoolId, ExamSemiToolName, CreatedBy, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.AssignExamSemiToolsSubjectwise(IN Action VARCHAR(50), IN ExamSubjectToolList LONGTEXT,
  IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.ToolAssign('Semi', Action, ExamSubjectToolList, CreatedBy, Rcode, Rmessage) //

-- Action GETEXAMTOOLS: the scholastic tools assigned to ExamId, under the semi-tool column names
-- (to pick the tool a semi tool goes under); any other value (GET): the semi tools of the branch
-- (and session when given), narrowed by ExamSemiToolId > 0 and a part of the name.
CREATE OR REPLACE PROCEDURE reportcard.ShowExaminationSemiTools(IN Action VARCHAR(50), IN ExamId INT, IN ExamSemiToolId INT,
  IN ExamSemiToolName VARCHAR(200), IN ClassId INT, IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.ExamToolId AS ExamSemiToolId, t.ExamToolName AS ExamSemiToolName, t.ExamToolStatus AS ExamSemiToolStatus,
         IFNULL(t.Session, '') AS Session, t.BranchId, IFNULL(u.UserName, '') AS UserName
  FROM reportcard.ExamTool t LEFT JOIN dbo.UserMaster u ON u.UserId = t.CreatedBy
  WHERE t.BranchId = BranchId
    AND (IFNULL(Session, '') = '' OR t.Session = Session)
    AND IF(Action = 'getexamtools',
           t.ToolType = 'Exam' AND EXISTS (SELECT 1 FROM reportcard.AssignExamTool a WHERE a.ExamToolId = t.ExamToolId
                                             AND a.ExamSemiToolId IS NULL AND a.ExamId = ExamId),
           t.ToolType = 'SemiTool' AND (IFNULL(ExamSemiToolId, 0) = 0 OR t.ExamToolId = ExamSemiToolId)
             AND (IFNULL(ExamSemiToolName, '') = '' OR t.ExamToolName LIKE CONCAT('%', ExamSemiToolName, '%')))
  ORDER BY t.ExamToolId;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- One row a scholastic tool of an exam, class and subject with the semi tools assigned under it
-- (ToolsList and SemiToolsList). Action GETSUBJECTWISE and GETSSSIGNEDSUBJECTWISE: of SubjectId,
-- with GETSUBJECTWISE also listing the tools that have no semi tool yet; any other value (GET):
-- the tools that have semi tools, of SubjectId when it is > 0.
CREATE OR REPLACE PROCEDURE reportcard.GetAssignedToolsTesting(IN Action VARCHAR(50), IN ExamId INT, IN ClassId INT,
  IN Session VARCHAR(50), IN BranchId INT, IN SchoolId INT, IN SubjectId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.ExamId, e.ExamName, s.SubjectName, a.SubjectId, IFNULL(a.Session, '') AS Session, a.ClassId, c.ClassName,
         a.ExamToolId, t.ExamToolName,
         IFNULL(GROUP_CONCAT(st.ExamToolName ORDER BY st.ExamToolName SEPARATOR ', '), '') AS ToolsList,
         IFNULL(GROUP_CONCAT(st.ExamToolName ORDER BY st.ExamToolName SEPARATOR ', '), '') AS SemiToolsList
  FROM reportcard.AssignExamTool a
  JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = 'Exam'
  JOIN reportcard.Examination e ON e.ExamId = a.ExamId
  JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
  JOIN dbo.SubjectMaster s ON s.SubjectId = a.SubjectId
  LEFT JOIN reportcard.AssignExamTool sa ON sa.ExamId = a.ExamId AND sa.ClassId = a.ClassId AND sa.SubjectId = a.SubjectId
       AND sa.ExamToolId = a.ExamToolId AND sa.ExamSemiToolId IS NOT NULL
  LEFT JOIN reportcard.ExamTool st ON st.ExamToolId = sa.ExamSemiToolId
  WHERE a.BranchId = BranchId AND a.ExamSemiToolId IS NULL
    AND (IFNULL(ExamId, 0) = 0 OR a.ExamId = ExamId)
    AND (IFNULL(ClassId, 0) = 0 OR a.ClassId = ClassId)
    AND (IFNULL(Session, '') = '' OR a.Session = Session)
    AND (IFNULL(SubjectId, 0) = 0 OR a.SubjectId = SubjectId)
  GROUP BY a.AssignExamToolId, a.ExamId, e.ExamName, s.SubjectName, a.SubjectId, a.Session, a.ClassId, c.ClassName, a.ExamToolId, t.ExamToolName
  HAVING Action = 'getsubjectwise' OR COUNT(sa.AssignExamToolId) > 0
  ORDER BY a.ExamId, a.ClassId, s.SubjectName, t.ExamToolName;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- One semi tool of the branch with the exams, classes, subjects and tools it is assigned to (one
-- row an assignment; one row with empty assignment columns when it has none).
CREATE OR REPLACE PROCEDURE reportcard.GetExaminationSemiToolGD(IN SemiToolId INT, IN BranchId INT, IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT st.ExamToolId AS ExamSemiToolId, st.ExamToolName AS ExamSemiToolName, st.ExamToolStatus AS ExamSemiToolStatus,
         IFNULL(st.Session, '') AS Session, a.ExamId, e.ExamName, a.ClassId, c.ClassName, a.SubjectId, s.SubjectName,
         a.ExamToolId, t.ExamToolName, a.AssignExamToolId, a.AssignedMaxMarks
  FROM reportcard.ExamTool st
  LEFT JOIN reportcard.AssignExamTool a ON a.ExamSemiToolId = st.ExamToolId
  LEFT JOIN reportcard.Examination e ON e.ExamId = a.ExamId
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
  LEFT JOIN dbo.SubjectMaster s ON s.SubjectId = a.SubjectId
  LEFT JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId
  WHERE st.ExamToolId = SemiToolId AND st.BranchId = BranchId AND st.ToolType = 'SemiTool'
  ORDER BY a.AssignExamToolId;
  IF FOUND_ROWS() > 0 THEN
    SET Rcode = 1, Rmessage = 'Show Record';
  ELSE
    SET Rcode = 0, Rmessage = 'Semi tool not found';
  END IF;
END //

-- The tools assigned to an exam of a class for a drop-down. Action names the kind: EXAM (also
-- SCHOLASTIC), COSCHOLASTIC, DISCIPLINE, OTHERDETAILS, GRADESUBJECT, REMARKS, RESULT; any other
-- value (GET) lists the tools of every kind.
CREATE OR REPLACE PROCEDURE reportcard.GetToolNameForDropDown(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN ExamId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vType VARCHAR(20) DEFAULT CASE WHEN Action = 'scholastic' THEN 'Exam'
    WHEN Action IN ('exam', 'coscholastic', 'discipline', 'otherdetails', 'gradesubject', 'remarks', 'result') THEN Action ELSE NULL END;
  SELECT DISTINCT t.ExamToolId, t.ExamToolName
  FROM reportcard.AssignExamTool a JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId
  WHERE a.BranchId = BranchId AND a.ExamId = ExamId AND a.ClassId = ClassId AND a.ExamSemiToolId IS NULL
    AND (vType IS NULL OR t.ToolType = vType)
  ORDER BY t.ExamToolName;
  IF FOUND_ROWS() > 0 THEN
    SET Rcode = 1, Rmessage = 'Show Record';
  ELSE
    SET Rcode = 0, Rmessage = 'Record not found';
  END IF;
END //

-- ===================================================================== indiscipline
-- Action: SAVE adds a template, UPDATE changes the template Id (text and IsActive), BIND lists the
-- active templates; any other value (GET) lists them all. Each action returns the list.
CREATE OR REPLACE PROCEDURE ralvinex.SaveUpdateIndisciplineInbuiltTemplate(
  IN EnglishTemplate TEXT, IN HindiTemplate TEXT, IN isActive INT, IN Id INT, IN CreatedBy INT, IN ipAddress VARCHAR(50),
  IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  IF Action = 'save' THEN
    IF IFNULL(TRIM(EnglishTemplate), '') = '' AND IFNULL(TRIM(HindiTemplate), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Template is required';
    ELSE
      INSERT INTO ralvinex.IndisciplineInbuiltTemplate (EnglishTemplate, HindiTemplate, IsActive, CreatedBy, IpAddress)
      VALUES (EnglishTemplate, HindiTemplate, 1, CreatedBy, ipAddress);
      SET Rmessage = 'Template saved successfully';
    END IF;
  ELSEIF Action = 'update' THEN
    UPDATE ralvinex.IndisciplineInbuiltTemplate t
    SET t.EnglishTemplate = EnglishTemplate, t.HindiTemplate = HindiTemplate, t.IsActive = IFNULL(isActive, t.IsActive),
        t.CreatedBy = CreatedBy, t.IpAddress = ipAddress
    WHERE t.Id = Id;
    IF ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM ralvinex.IndisciplineInbuiltTemplate t WHERE t.Id = Id) THEN
      SET Rmessage = 'Template updated successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Template not found';
    END IF;
  END IF;
  SELECT t.Id, t.EnglishTemplate, t.HindiTemplate, t.IsActive AS isActive, DATE_FORMAT(t.UploadDate, '%d-%m-%Y') AS UploadDate
  FROM ralvinex.IndisciplineInbuiltTemplate t
  WHERE Action <> 'bind' OR t.IsActive = 1
  ORDER BY t.Id;
END //

-- The active students of a branch (of ClassId and SectionId when given) to send a message to.
CREATE OR REPLACE PROCEDURE ralvinex.SPGetStudentForSendMessageCommon(IN ClassId INT, IN SectionId INT, IN BranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, IFNULL(s.ImagePath, '') AS ImagePath, IFNULL(s.FatherName, '') AS FatherName,
         c.ClassName, s.ClassId AS classId, sec.SectionName, s.SectionId AS sectionId, IFNULL(s.MobileNo1, '') AS MobileNo1,
         IFNULL(s.MobileNo2, '') AS MobileNo2, IFNULL(s.UsedApp, '') AS usedApp, IFNULL(s.UsedSMS, '') AS UsedSMS,
         IFNULL(s.UsedApp, '') AS RALVINEX, CAST(IFNULL(NULLIF(s.RollNo, ''), '0') AS SIGNED) AS rollNo, IFNULL(s.EnrollmentNo, '') AS EnrollmentNo
  FROM dbo.StudentMaster s
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  WHERE s.BranchId = BranchId AND s.IsActive = 1
    AND (ClassId IS NULL OR s.ClassId = ClassId) AND (SectionId IS NULL OR s.SectionId = SectionId)
  ORDER BY c.ClassName, sec.SectionName, CAST(IFNULL(NULLIF(s.RollNo, ''), '0') AS SIGNED), s.StudentName;
  IF FOUND_ROWS() > 0 THEN
    SET Rcode = 1, Rmessage = 'Show Record';
  ELSE
    SET Rcode = 0, Rmessage = 'Student record not exist in database';
  END IF;
END //

-- Action: GET lists the indiscipline messages of the branch sent from FromDate to toDate (both
-- optional); any other value (SAVE, SEND) records each row of SutudentHistory (studentId, title,
-- message, SentMessageTemplate, smsResponse, sentSMS, NotificationResponse, sentNotification,
-- MobileNo) for ClassId and SectionId, then lists the messages as GET does.
CREATE OR REPLACE PROCEDURE ralvinex.prAddIndiscipline(
  IN Action VARCHAR(20), IN FromDate VARCHAR(20), IN toDate VARCHAR(20), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN createdBy INT, IN ipAddress VARCHAR(50), IN SutudentHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  IF Action <> 'get' THEN
    INSERT INTO ralvinex.IndisciplineHistory (BranchId, ClassId, SectionId, StudentId, Title, Message, SentMessageTemplate,
           SMSResponse, SentSMS, NotificationResponse, SentNotification, MobileNo, CreatedBy, IpAddress)
    SELECT BranchId, s.ClassId, s.SectionId, h.studentId, h.title, h.message, h.SentMessageTemplate, h.smsResponse, h.sentSMS,
           h.NotificationResponse, h.sentNotification, h.MobileNo, createdBy, ipAddress
    FROM JSON_TABLE(IFNULL(SutudentHistory, '[]'), '$[*]' COLUMNS (studentId INT PATH '$.studentId', title VARCHAR(500) PATH '$.title',
           message TEXT PATH '$.message', SentMessageTemplate TEXT PATH '$.SentMessageTemplate', smsResponse VARCHAR(500) PATH '$.smsResponse',
           sentSMS VARCHAR(20) PATH '$.sentSMS', NotificationResponse VARCHAR(500) PATH '$.NotificationResponse',
           sentNotification VARCHAR(20) PATH '$.sentNotification', MobileNo VARCHAR(20) PATH '$.MobileNo')) h
    JOIN dbo.StudentMaster s ON s.StudentMasterId = h.studentId AND s.BranchId = BranchId;
    IF ROW_COUNT() > 0 THEN
      SET Rmessage = 'Message sent successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'No student selected';
    END IF;
  END IF;
  SELECT s.StudentMasterId AS StudentId, s.StudentName, IFNULL(s.ImagePath, '') AS ImagePath, IFNULL(s.FatherName, '') AS FatherName,
         c.ClassName, sec.SectionName, CAST(IFNULL(NULLIF(s.RollNo, ''), '0') AS SIGNED) AS RollNo, IFNULL(s.EnrollmentNo, '') AS EnrollmentNo,
         IFNULL(s.MobileNo1, '') AS MobileNo1, IFNULL(s.MobileNo2, '') AS MobileNo2, h.Message, h.SentMessageTemplate,
         h.SMSResponse, h.SentSMS, h.SentNotification, h.NotificationResponse, DATE_FORMAT(h.UploadDate, '%d-%m-%Y') AS uploadDate
  FROM ralvinex.IndisciplineHistory h
  JOIN dbo.StudentMaster s ON s.StudentMasterId = h.StudentId
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  WHERE h.BranchId = BranchId
    AND (IFNULL(FromDate, '') = '' OR DATE(h.UploadDate) >= FromDate)
    AND (IFNULL(toDate, '') = '' OR DATE(h.UploadDate) <= toDate)
  ORDER BY h.Id DESC;
END //

-- ===================================================================== red / yellow cards
-- The students of a section with the status of their latest card ('' when none).
CREATE OR REPLACE PROCEDURE dbo.getStudentListtoSendWarningMessage(IN BranchId INT, IN ClassId INT, IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, IFNULL(s.FatherName, '') AS FatherName, IFNULL(s.RollNo, '') AS RollNo,
         IFNULL(s.AdmissionNumber, '') AS AdmissionNumber, IFNULL(s.MobileNo1, '') AS MobileNo1, c.ClassName, sec.SectionName,
         IFNULL((SELECT r.WarningStatus FROM dbo.RedYellowCard r WHERE r.StudentId = s.StudentMasterId ORDER BY r.Id DESC LIMIT 1), '') AS WarningStatus,
         IFNULL(s.UsedApp, '') AS usedApp, IFNULL(s.UsedSMS, '') AS UsedSMS, IFNULL(s.UsedApp, '') AS PTCSMS
  FROM dbo.StudentMaster s
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  WHERE s.BranchId = BranchId AND s.ClassId = ClassId AND s.SectionId = SectionId AND s.IsActive = 1
  ORDER BY CAST(IFNULL(NULLIF(s.RollNo, ''), '0') AS SIGNED), s.StudentName;
  IF FOUND_ROWS() > 0 THEN
    SET Rcode = 1, Rmessage = 'Show Record';
  ELSE
    SET Rcode = 0, Rmessage = 'No record exist';
  END IF;
END //

-- The cards of one student, newest first.
CREATE OR REPLACE PROCEDURE dbo.GetRedYellowWarningStatusByStudentId(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.Id, r.WarningStatus, DATE_FORMAT(r.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate
  FROM dbo.RedYellowCard r WHERE r.StudentId = StudentId ORDER BY r.Id DESC;
  IF FOUND_ROWS() > 0 THEN
    SET Rcode = 1, Rmessage = 'Show Record';
  ELSE
    SET Rcode = 0, Rmessage = 'No record exist';
  END IF;
END //

-- Records a red ('R') or yellow ('Y') card for a student of the branch.
CREATE OR REPLACE PROCEDURE dbo.SaveRedYelloCard(IN BranchId INT, IN CreatedBy INT, IN WarningStatus VARCHAR(10), IN StudentId VARCHAR(20),
  IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF UPPER(IFNULL(WarningStatus, '')) NOT IN ('R', 'Y') THEN
    SET Rcode = 0, Rmessage = 'Warning status must be R or Y';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSE
    INSERT INTO dbo.RedYellowCard (BranchId, StudentId, WarningStatus, CreatedBy, IPAddress)
    VALUES (BranchId, StudentId, UPPER(WarningStatus), CreatedBy, IPAddress);
    SET Rcode = 1, Rmessage = 'Card saved successfully';
  END IF;
END //

-- ===================================================================== student weekly report
-- Saves the weekly report of a student of the branch for ReportUploadDate; a second save for the
-- same date replaces the first.
CREATE OR REPLACE PROCEDURE dbo.SaveStudentWeeklyReport(
  IN BranchId INT, IN ClassId INT, IN SectionId INT, IN StudentId INT, IN CreatedBy INT,
  IN behavior_Hobby_specialties TEXT, IN Handwriting_Presentation TEXT, IN Present_Absent_Days TEXT, IN Pending_Work_Subject TEXT,
  IN Student_uniform_smartness_report TEXT, IN Health_Issue TEXT, IN complaint_parent_student TEXT, IN complaint_teacher TEXT,
  IN Favourite_subject TEXT, IN Improvement_subject_area TEXT, IN Extra_assignments TEXT, IN Performance_PA_Term_exam TEXT,
  IN Discipline_In_class TEXT, IN Activities_In_class TEXT, IN Food_hygiene TEXT, IN Parents_care TEXT, IN Parents_Diary_Note TEXT,
  IN Participate_assemblies_and_activities TEXT, IN apologies_received TEXT, IN Apologies_signed_by_parents_not TEXT,
  IN Warning_given_Student TEXT, IN Books_or_notebooks_tools_record TEXT, IN English_speaking TEXT, IN FeesStatus TEXT,
  IN Class_incharge TEXT, IN School_diary_notes TEXT, IN PTM_record TEXT, IN parents_visit_Count VARCHAR(50),
  IN School_property_Damage_Report TEXT, IN Bus_report TEXT, IN TeacherReportInBus TEXT, IN PhoneCallToParents TEXT,
  IN StudentFeedbackFromParents TEXT, IN ReportUploadDate VARCHAR(30), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSE
    DELETE FROM dbo.StudentWeeklyReport WHERE dbo.StudentWeeklyReport.StudentId = StudentId
      AND dbo.StudentWeeklyReport.ReportUploadDate <=> ReportUploadDate;
    INSERT INTO dbo.StudentWeeklyReport (BranchId, ClassId, SectionId, StudentId, behavior_Hobby_specialties, Handwriting_Presentation,
      Present_Absent_Days, Pending_Work_Subject, Student_uniform_smartness_report, Health_Issue, complaint_parent_student, complaint_teacher,
      Favourite_subject, Improvement_subject_area, Extra_assignments, Performance_PA_Term_exam, Discipline_In_class, Activities_In_class,
      Food_hygiene, Parents_care, Parents_Diary_Note, Participate_assemblies_and_activities, apologies_received,
      Apologies_signed_by_parents_not, Warning_given_Student, Books_or_notebooks_tools_record, English_speaking, FeesStatus,
      Class_incharge, School_diary_notes, PTM_record, parents_visit_Count, School_property_Damage_Report, Bus_report,
      TeacherReportInBus, PhoneCallToParents, StudentFeedbackFromParents, ReportUploadDate, CreatedBy, IpAddress)
    VALUES (BranchId, ClassId, SectionId, StudentId, behavior_Hobby_specialties, Handwriting_Presentation,
      Present_Absent_Days, Pending_Work_Subject, Student_uniform_smartness_report, Health_Issue, complaint_parent_student, complaint_teacher,
      Favourite_subject, Improvement_subject_area, Extra_assignments, Performance_PA_Term_exam, Discipline_In_class, Activities_In_class,
      Food_hygiene, Parents_care, Parents_Diary_Note, Participate_assemblies_and_activities, apologies_received,
      Apologies_signed_by_parents_not, Warning_given_Student, Books_or_notebooks_tools_record, English_speaking, FeesStatus,
      Class_incharge, School_diary_notes, PTM_record, parents_visit_Count, School_property_Damage_Report, Bus_report,
      TeacherReportInBus, PhoneCallToParents, StudentFeedbackFromParents, ReportUploadDate, CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Weekly report saved successfully';
  END IF;
END //

-- The newest weekly report of a student.
CREATE OR REPLACE PROCEDURE dbo.getWeeklyReportLastRecord(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT w.*
  FROM dbo.StudentWeeklyReport w WHERE w.StudentId = StudentId ORDER BY w.Id DESC LIMIT 1;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- ===================================================================== weekly report answers
-- The active questions of the branch with the student's answers for ReportUploadDate.
CREATE OR REPLACE PROCEDURE dbo.GetQuestionMasterByBranchId(IN BranchId INT, IN StudentId INT, IN ReportUploadDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT q.Id, q.Question, a.AnswerId, IFNULL(a.Answer, '') AS Answer
  FROM dbo.WeeklyReportQuestion q
  LEFT JOIN dbo.WeeklyReportAnswer a ON a.QuestionId = q.Id AND a.StudentId = StudentId AND a.ReportUploadDate = ReportUploadDate
  WHERE q.BranchId = BranchId AND q.IsActive = 1
  ORDER BY q.Id;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Saves the answers of WeeklyReportAnswerList (RowNo, QuestionId, Answer) of a student for
-- ReportUploadDate; an answer given again replaces the earlier one.
CREATE OR REPLACE PROCEDURE dbo.SaveWeeklyReportAnswerMaster(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN StudentId INT,
  IN CreatedBy INT, IN WeeklyReportAnswerList LONGTEXT, IN ReportUploadDate VARCHAR(20), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpWeeklyAnswer;
  CREATE TEMPORARY TABLE tmpWeeklyAnswer AS
  SELECT l.QuestionId, l.Answer
  FROM JSON_TABLE(IFNULL(WeeklyReportAnswerList, '[]'), '$[*]' COLUMNS (QuestionId INT PATH '$.QuestionId', Answer TEXT PATH '$.Answer')) l
  JOIN dbo.WeeklyReportQuestion q ON q.Id = l.QuestionId AND q.BranchId = BranchId;
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM tmpWeeklyAnswer) THEN
    SET Rcode = 0, Rmessage = 'No answer to save';
  ELSE
    DELETE a FROM dbo.WeeklyReportAnswer a JOIN tmpWeeklyAnswer t ON t.QuestionId = a.QuestionId
    WHERE a.StudentId = StudentId AND a.ReportUploadDate = ReportUploadDate;
    INSERT INTO dbo.WeeklyReportAnswer (BranchId, ClassId, SectionId, StudentId, QuestionId, Answer, ReportUploadDate, CreatedBy, IpAddress)
    SELECT BranchId, ClassId, SectionId, StudentId, t.QuestionId, t.Answer, ReportUploadDate, CreatedBy, IpAddress FROM tmpWeeklyAnswer t;
    SET Rcode = 1, Rmessage = 'Weekly report saved successfully';
  END IF;
  DROP TEMPORARY TABLE IF EXISTS tmpWeeklyAnswer;
END //

-- One row a class and section of the branch (of ClassId, SectionId when > 0) with its students,
-- those with answers for ReportUploadDate and those without.
CREATE OR REPLACE PROCEDURE dbo.GetWeeklyReportAnswerCount(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN ReportUploadDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.ClassId, s.SectionId, s.BranchId, COUNT(*) AS TotalStudent,
         SUM(NOT EXISTS (SELECT 1 FROM dbo.WeeklyReportAnswer a WHERE a.StudentId = s.StudentMasterId AND a.ReportUploadDate = ReportUploadDate)) AS NotMarkAnswer,
         SUM(EXISTS (SELECT 1 FROM dbo.WeeklyReportAnswer a WHERE a.StudentId = s.StudentMasterId AND a.ReportUploadDate = ReportUploadDate)) AS MarkAnswer,
         c.ClassName, sec.SectionName AS Section, CAST(ReportUploadDate AS DATE) AS ReportUploadDate
  FROM dbo.StudentMaster s
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  WHERE s.BranchId = BranchId AND s.IsActive = 1
    AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
  GROUP BY s.ClassId, s.SectionId, s.BranchId, c.ClassName, sec.SectionName
  ORDER BY c.ClassName, sec.SectionName;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: MARK (also MARKED) lists the students of the section with answers for
-- ReportUploadDate; NOTMARK (also NOTMARKED) those without.
CREATE OR REPLACE PROCEDURE dbo.GetStudentListMarkAndNotMarkAnswer(IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN ReportUploadDate VARCHAR(20), IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, IFNULL(s.FatherName, '') AS FatherName, IFNULL(s.MobileNo1, '') AS MobileNo1,
         IFNULL(s.RollNo, '') AS RollNo, IFNULL(s.AdmissionNumber, '') AS AdmissionNumber, IFNULL(s.ImagePath, '') AS ImagePath
  FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId AND s.ClassId = ClassId AND s.SectionId = SectionId AND s.IsActive = 1
    AND Action IN ('mark', 'marked', 'notmark', 'notmarked')
    AND EXISTS (SELECT 1 FROM dbo.WeeklyReportAnswer a WHERE a.StudentId = s.StudentMasterId AND a.ReportUploadDate = ReportUploadDate)
        = (Action IN ('mark', 'marked'))
  ORDER BY CAST(IFNULL(NULLIF(s.RollNo, ''), '0') AS SIGNED), s.StudentName;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- A student's questions and answers for ReportUploadDate, or for the student's latest report
-- date when it is not given.
CREATE OR REPLACE PROCEDURE dbo.GetStudentWeeklyReportQuestionAnswerofTopDate(IN StudentId INT, IN ReportUploadDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT NULLIF(ReportUploadDate, '');
  IF vDate IS NULL THEN
    SELECT MAX(a.ReportUploadDate) INTO vDate FROM dbo.WeeklyReportAnswer a WHERE a.StudentId = StudentId;
  END IF;
  SELECT a.QuestionId, q.Question, a.AnswerId, IFNULL(a.Answer, '') AS Answer,
         DATE_FORMAT(a.ReportUploadDate, '%d-%m-%Y') AS ReportUploadDate, DATE_FORMAT(a.CreatedOn, '%d-%m-%Y') AS UploadDate
  FROM dbo.WeeklyReportAnswer a JOIN dbo.WeeklyReportQuestion q ON q.Id = a.QuestionId
  WHERE a.StudentId = StudentId AND a.ReportUploadDate = vDate
  ORDER BY q.Id;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- The report dates of a student, newest first: ReportUploadDate as the callers send it back
-- (dd-MM-yyyy), ReportUploadDateNew for display.
CREATE OR REPLACE PROCEDURE dbo.GetStudentWeeklyReportDate(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DATE_FORMAT(d.ReportUploadDate, '%d-%m-%Y') AS ReportUploadDate, DATE_FORMAT(d.ReportUploadDate, '%d-%b-%Y') AS ReportUploadDateNew
  FROM (SELECT DISTINCT a.ReportUploadDate FROM dbo.WeeklyReportAnswer a WHERE a.StudentId = StudentId) d
  ORDER BY d.ReportUploadDate DESC;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

DELIMITER ;
