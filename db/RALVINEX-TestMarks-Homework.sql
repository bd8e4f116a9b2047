-- RALVINEX-TestMarks-Homework: homework sent to sections and its checking (complete / not
-- complete), the lesson planner and its reports, class test marks (entry, SMS, app display,
-- groups, search, delete), subject attendance entries, the monthly appraisal sheets
-- (remarks, targets, self assessment, late fine, shifted students), the subject-wise result
-- analysis and the test types assigned to schools.
-- Shared tables used as they are: dbo.StudentMaster, ClassMaster, SectionMaster, SubjectMaster,
-- ClassSubjectMaster, StaffMaster, BranchMaster (Common.sql), dbo.StaffClassSubjectAssignment,
-- dbo.StaffSectionAssign (VALRIVEX-Staff-1.sql), dbo.StudentSubjectAssignment
-- (VALRIVEX-Student-1.sql), dbo.SchoolCalender (VALRIVEX-Other.sql), dbo.DesignationMaster,
-- ralvinex.StudentAttendance (the attendance marks).

-- ---------- Homework ----------
-- One homework a section (what was sent; IsActive 0 when the super admin blocks it), and to whom
-- it went. The fee reports, the super admin and the parent app read it.
CREATE TABLE IF NOT EXISTS ralvinex.Homework (
  HomeworkId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  Title VARCHAR(500) NULL,
  Message TEXT NULL,
  SentMessageTemplate TEXT NULL,
  HomeworkImage VARCHAR(1000) NULL,
  audioPath VARCHAR(1000) NULL,
  videoPath VARCHAR(1000) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS ralvinex.HomeworkHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  HomeworkId INT NOT NULL,
  StudentId INT NOT NULL,
  SectionId INT NOT NULL,
  MobileNo VARCHAR(20) NULL,
  SMSResponse TEXT NULL,
  SentSMS VARCHAR(20) NULL,
  SentNotification VARCHAR(20) NULL,
  NotificationResponse TEXT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (StudentId)
);
-- Whether a student did the homework of a subject on a day (HomeworkStatus 1 done, 0 not done).
CREATE TABLE IF NOT EXISTS examptc.HomeworkStatus (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  SubjectId INT NOT NULL,
  ClassId INT NULL,
  SectionId INT NULL,
  StaffId INT NULL,
  HomeworkStatus INT NOT NULL DEFAULT 0,
  `Date` DATE NOT NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  UNIQUE KEY (StudentId, SubjectId, `Date`)
);

-- ---------- Lesson planner ----------
CREATE TABLE IF NOT EXISTS dbo.LessonPlanner (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  TeacherId INT NOT NULL,
  SubjectId INT NOT NULL,
  Subject VARCHAR(200) NULL,
  LessionName VARCHAR(500) NULL,
  FromDate DATE NULL,
  ToDate DATE NULL,
  LessionStatus VARCHAR(50) NULL,
  CreateBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);
-- The days of a plan (LessonMasterId: dbo.LessonPlanner.Id) and the teacher's answer for each.
CREATE TABLE IF NOT EXISTS dbo.LessonPlannerDate (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  LessonMasterId INT NOT NULL,
  LessonDate DATE NOT NULL,
  ChapterName VARCHAR(500) NULL,
  Description TEXT NULL,
  Remarks TEXT NULL,
  Status VARCHAR(50) NULL,
  IsEvent VARCHAR(10) NULL,
  IsHoliday VARCHAR(10) NULL,
  TeacherResponse VARCHAR(50) NULL,
  TeacherRemarks TEXT NULL,
  TeacherResponseDate DATETIME NULL,
  Homework TEXT NULL,
  KEY (LessonMasterId)
);

-- ---------- Test marks ----------
-- One row a student a test (a test: branch, class, section, TestType, Subject, Title, TestDate).
CREATE TABLE IF NOT EXISTS ptcsms.TestMarks (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  ClassId INT NULL,
  SectionId INT NULL,
  TestType VARCHAR(200) NULL,
  Subject VARCHAR(200) NULL,
  Title VARCHAR(500) NULL,
  TestDate DATE NULL,
  MaxMarks INT NOT NULL DEFAULT 0,
  MarksObtain VARCHAR(20) NULL,
  remarks VARCHAR(1000) NULL,
  IsDisplayOnApp INT NOT NULL DEFAULT 0,
  SMSTemplate TEXT NULL,
  SentSMS VARCHAR(20) NULL,
  SMSResponse TEXT NULL,
  SentNotification VARCHAR(20) NULL,
  NotificationResponse TEXT NULL,
  MobileNo VARCHAR(20) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IPAddress VARCHAR(50) NULL,
  KEY (StudentId, TestDate)
);
-- Subject attendance of a month (theory / practical days out of TotalDays).
CREATE TABLE IF NOT EXISTS ptcsms.SubjectAttendance (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NULL,
  SectionId INT NULL,
  StudentId INT NOT NULL,
  SubjectId INT NULL,
  Subject VARCHAR(200) NULL,
  MonthName VARCHAR(20) NULL,
  SentDate DATE NULL,
  TotalDays VARCHAR(20) NULL,
  AttendanceTheory VARCHAR(20) NULL,
  AttendancePractical VARCHAR(20) NULL,
  IsDisplayOnApp INT NOT NULL DEFAULT 0,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL
);
-- The monthly appraisal of a student (MonthId 1-12) and the attendance remark of the month.
CREATE TABLE IF NOT EXISTS ptcsms.AppraisalRemarks (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  MonthId INT NOT NULL,
  Punishment TEXT NULL,
  NextMonthTarget TEXT NULL,
  NextMonthTargetRemarks TEXT NULL,
  SelfAssessmentBasedRemarks TEXT NULL,
  BehaviourRemarks TEXT NULL,
  Appraisal TEXT NULL,
  AttendanceRemarks TEXT NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY (StudentId, MonthId)
);
CREATE TABLE IF NOT EXISTS dbo.AppraisalTargetofMonth (
  AppraisalID INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  MonthId INT NOT NULL,
  SubjectId INT NULL,
  Topic VARCHAR(500) NULL,
  Marks VARCHAR(20) NULL,
  Remarks TEXT NULL,
  `Date` DATE NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS dbo.SelfAssessmentAndBehaviour (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  MonthId INT NOT NULL,
  SelfSatisfaction INT NULL,
  UnSatisfaction TEXT NULL,
  StudyHours VARCHAR(20) NULL,
  TotalDays VARCHAR(20) NULL,
  Behaviour TEXT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY (StudentId, MonthId)
);
-- Students shifted (in the month MonthId) and why.
CREATE TABLE IF NOT EXISTS ptcsms.ShiftStudentRecord (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  MonthId INT NOT NULL,
  Remarks TEXT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
-- The fine a branch charges for each late day (ralvinex.StudentAttendance.LateCommer).
CREATE TABLE IF NOT EXISTS ptcsms.LateFineSetting (
  BranchId INT PRIMARY KEY,
  Fine INT NOT NULL DEFAULT 0,
  UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS reportcard.SubjectWiseResultAnalysis (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NULL,
  SectionId INT NULL,
  StudentId INT NOT NULL,
  SubjectId INT NOT NULL,
  Exam VARCHAR(200) NOT NULL,
  GrandTotal VARCHAR(20) NULL,
  Percentage VARCHAR(20) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY (StudentId, SubjectId, Exam)
);
-- Test types (the kinds of class tests) and the schools (BranchMaster.SchoolId) that use them.
-- (No test-type table exists in db/ yet; the report-card test types are a separate part.)
CREATE TABLE IF NOT EXISTS fee.TestTypeMaster (
  TestTypeId INT AUTO_INCREMENT PRIMARY KEY,
  TestTypeName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS fee.AssignTestType (
  AssignId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL,
  TestTypeId INT NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy BIGINT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- ---------- helpers ----------
-- A date as the callers send it: dd-MM-yyyy, yyyy-MM-dd, or a DateTime put into a table-valued
-- parameter (MM/dd/yyyy HH:mm:ss, the invariant culture).
CREATE OR REPLACE FUNCTION ptcsms.TMDate(v VARCHAR(40)) RETURNS DATE DETERMINISTIC
  RETURN CASE WHEN v IS NULL OR TRIM(v) = '' THEN NULL
              WHEN v REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}' THEN STR_TO_DATE(SUBSTRING_INDEX(v, ' ', 1), '%m/%d/%Y')
              WHEN v REGEXP '^[0-9]{1,2}-[0-9]{1,2}-[0-9]{4}' THEN STR_TO_DATE(LEFT(v, 10), '%d-%m-%Y')
              ELSE DATE(LEFT(v, 10)) END;
-- A number from text ('' or NULL: 0).
CREATE OR REPLACE FUNCTION ptcsms.TMInt(v VARCHAR(50)) RETURNS INT DETERMINISTIC
  RETURN CASE WHEN v IS NULL OR TRIM(v) = '' OR TRIM(v) NOT REGEXP '^-?[0-9]+(\\.[0-9]+)?$' THEN 0
              ELSE CAST(TRIM(v) AS DECIMAL(12,2)) END;
-- The first day of month MonthId (1-12): of this year, or of last year when the month is still ahead.
CREATE OR REPLACE FUNCTION ptcsms.MonthStart(m INT) RETURNS DATE DETERMINISTIC
  RETURN MAKEDATE(YEAR(CURDATE()) - IF(IFNULL(m, MONTH(CURDATE())) > MONTH(CURDATE()), 1, 0), 1)
         + INTERVAL (IFNULL(m, MONTH(CURDATE())) - 1) MONTH;
-- Whether student s is in the list l (JSON rows of studentId); an empty list takes everyone.
CREATE OR REPLACE FUNCTION ptcsms.InStudentList(l LONGTEXT, s INT) RETURNS INT DETERMINISTIC
  RETURN IFNULL(JSON_LENGTH(NULLIF(l, '')), 0) = 0
      OR EXISTS (SELECT 1 FROM JSON_TABLE(l, '$[*]' COLUMNS (sid VARCHAR(20) PATH '$.studentId')) j WHERE ptcsms.TMInt(j.sid) = s);

DELIMITER //
-- ======================================================================
-- Homework
-- ======================================================================
-- The sections of ClassId (of BranchId when given).
CREATE OR REPLACE PROCEDURE ralvinex.prGetSectionByClassIdForSendHomework(IN ClassId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT sec.SectionId, sec.SectionName
    FROM dbo.SectionMaster sec JOIN dbo.ClassMaster c ON c.ClassId = sec.ClassId
   WHERE sec.ClassId = ClassId AND (IFNULL(BranchId, 0) = 0 OR c.BranchId = BranchId)
   ORDER BY sec.SectionName;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Success';
  ELSE SET Rcode = 0, Rmessage = 'No section found'; END IF;
END //

-- The active students of the sections of SectionIdList (JSON rows RowNo, SectionId) of ClassId,
-- in the columns the SMS / notification sending reads and fills.
CREATE OR REPLACE PROCEDURE ralvinex.SPGetStudentForSendHomework(IN ClassId INT, IN branchId VARCHAR(20), IN SectionIdList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentMasterId AS StudentMasterId, s.StudentName, s.ImagePath, s.FatherName,
         c.ClassName, s.ClassId, sec.SectionName, s.SectionId, IFNULL(s.RollNo, 0) AS RollNo, s.EnrollmentNo,
         s.MobileNo1, s.MobileNo2, s.UsedApp, s.UsedSMS, s.UsedApp AS PTCSMS, s.UsedApp AS RALVINEX,
         '' AS Message, '' AS SentMessageTemplate, '' AS Title, '' AS SentSMS, '' AS SMSResponse,
         '' AS SentNotification, '' AS NotificationResponse
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.ClassId = ClassId AND s.BranchId = ptcsms.TMInt(branchId) AND s.IsActive = 1
     AND s.SectionId IN (SELECT ptcsms.TMInt(j.SectionId) FROM JSON_TABLE(IFNULL(SectionIdList, '[]'), '$[*]'
                         COLUMNS (SectionId VARCHAR(20) PATH '$.SectionId')) j)
   ORDER BY s.SectionId, IFNULL(s.RollNo, 0), s.StudentMasterId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No student found');
END //

-- Saves the homework of each section of TpSectionWiseHomework (SectionId, Message,
-- SentMessageTemplate, HomeworkImage, audioPath, videoPath, HomeworkTitle) and whom it went to
-- (TpHomeworkHistory: StudentId, SMSResponse, SentSMS, SentNotification, NotificationResponse,
-- SectionId, MobileNo), then lists what was sent.
CREATE OR REPLACE PROCEDURE ralvinex.prSaveUpdateHomework(IN ClassId INT, IN TpSectionWiseHomework LONGTEXT, IN BranchId INT,
  IN createdBy INT, IN ipAddress VARCHAR(50), IN TpHomeworkHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFirst INT;
  SET vFirst = (SELECT IFNULL(MAX(h.HomeworkId), 0) FROM ralvinex.Homework h);
  INSERT INTO ralvinex.Homework (BranchId, ClassId, SectionId, Title, Message, SentMessageTemplate, HomeworkImage, audioPath, videoPath, CreatedBy, IPAddress)
  SELECT BranchId, ClassId, ptcsms.TMInt(j.SectionId), j.HomeworkTitle, j.Message, j.SentMessageTemplate, j.HomeworkImage, j.audioPath, j.videoPath, createdBy, ipAddress
    FROM JSON_TABLE(IFNULL(TpSectionWiseHomework, '[]'), '$[*]' COLUMNS (SectionId VARCHAR(20) PATH '$.SectionId',
         Message TEXT PATH '$.Message', SentMessageTemplate TEXT PATH '$.SentMessageTemplate', HomeworkImage VARCHAR(1000) PATH '$.HomeworkImage',
         audioPath VARCHAR(1000) PATH '$.audioPath', videoPath VARCHAR(1000) PATH '$.videoPath', HomeworkTitle VARCHAR(500) PATH '$.HomeworkTitle')) j;
  IF ROW_COUNT() <= 0 THEN
    SET Rcode = 0, Rmessage = 'No homework to save';
  ELSE
    INSERT INTO ralvinex.HomeworkHistory (HomeworkId, StudentId, SectionId, MobileNo, SMSResponse, SentSMS, SentNotification, NotificationResponse)
    SELECT h.HomeworkId, ptcsms.TMInt(j.StudentId), h.SectionId, j.MobileNo, j.SMSResponse, j.SentSMS, j.SentNotification, j.NotificationResponse
      FROM JSON_TABLE(IFNULL(TpHomeworkHistory, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', SMSResponse TEXT PATH '$.SMSResponse',
           SentSMS VARCHAR(20) PATH '$.SentSMS', SentNotification VARCHAR(20) PATH '$.SentNotification', NotificationResponse TEXT PATH '$.NotificationResponse',
           SectionId VARCHAR(20) PATH '$.SectionId', MobileNo VARCHAR(20) PATH '$.MobileNo')) j
      JOIN ralvinex.Homework h ON h.HomeworkId > vFirst AND h.SectionId = ptcsms.TMInt(j.SectionId) AND h.ClassId = ClassId AND h.BranchId = BranchId;
    SET Rcode = 1, Rmessage = '';
  END IF;
  SELECT hh.StudentId, s.StudentName, s.ImagePath, s.FatherName, c.ClassName, sec.SectionName, IFNULL(s.RollNo, 0) AS RollNo,
         s.EnrollmentNo, s.MobileNo1, h.Message, h.SentMessageTemplate, hh.SMSResponse, hh.SentSMS, hh.SentNotification,
         hh.NotificationResponse, DATE_FORMAT(h.CreatedOn, '%d-%m-%Y') AS uploadDate, h.Title, h.HomeworkImage, h.audioPath, h.videoPath
    FROM ralvinex.Homework h
    JOIN ralvinex.HomeworkHistory hh ON hh.HomeworkId = h.HomeworkId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = hh.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = h.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = h.SectionId
   WHERE h.HomeworkId > vFirst AND h.BranchId = BranchId AND h.ClassId = ClassId
   ORDER BY h.SectionId, IFNULL(s.RollNo, 0), s.StudentMasterId;
END //

-- The homework sent and to whom.
-- Action: PageLoad (what was sent today), DateWithAllClass (BranchId, fromDate..toDate),
-- DateWithClass (also classId), DateWithSection (also SectionId).
CREATE OR REPLACE PROCEDURE ralvinex.GetHomework(IN Action VARCHAR(30), IN classId INT, IN BranchId INT, IN SectionId INT,
  IN fromDate VARCHAR(30), IN toDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT IF(Action = 'PageLoad', CURDATE(), ptcsms.TMDate(fromDate));
  DECLARE vTo DATE DEFAULT IF(Action = 'PageLoad', CURDATE(), ptcsms.TMDate(toDate));
  SELECT hh.StudentId, s.StudentName, s.ImagePath, s.FatherName, c.ClassName, sec.SectionName, IFNULL(s.RollNo, 0) AS RollNo,
         s.EnrollmentNo, s.MobileNo1, h.Message, h.SentMessageTemplate, hh.SMSResponse, hh.SentSMS, hh.SentNotification,
         hh.NotificationResponse, DATE_FORMAT(h.CreatedOn, '%d-%m-%Y') AS uploadDate, h.Title, h.HomeworkImage, h.audioPath, h.videoPath
    FROM ralvinex.Homework h
    JOIN ralvinex.HomeworkHistory hh ON hh.HomeworkId = h.HomeworkId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = hh.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = h.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = h.SectionId
   WHERE DATE(h.CreatedOn) BETWEEN vFrom AND vTo
     AND (IFNULL(BranchId, 0) = 0 OR h.BranchId = BranchId)
     AND (Action NOT IN ('DateWithClass', 'DateWithSection') OR h.ClassId = classId)
     AND (Action <> 'DateWithSection' OR h.SectionId = SectionId)
   ORDER BY h.CreatedOn DESC, h.SectionId, IFNULL(s.RollNo, 0), s.StudentMasterId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No homework found');
END //

-- Action: new (saves the statuses of the rows of Homework: BranchId, SubjectId, StudentId,
-- HomeworkStatus, Date, StaffId; a student's status of a subject and day is replaced),
-- update (changes the statuses of rows already saved), Get (the statuses of the subjects and
-- days of the rows, of StudentId only when it is given).
CREATE OR REPLACE PROCEDURE examptc.HomeworkIncomplete(IN Action VARCHAR(20), IN Homework LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT DEFAULT 0;
  CREATE OR REPLACE TEMPORARY TABLE examptc.tmpHw AS
    SELECT ptcsms.TMInt(j.BranchId) AS BranchId, ptcsms.TMInt(j.SubjectId) AS SubjectId, ptcsms.TMInt(j.StudentId) AS StudentId,
           ptcsms.TMInt(j.HomeworkStatus) AS HomeworkStatus, ptcsms.TMDate(j.HwDate) AS HwDate, ptcsms.TMInt(j.StaffId) AS StaffId
      FROM JSON_TABLE(IFNULL(Homework, '[]'), '$[*]' COLUMNS (BranchId VARCHAR(20) PATH '$.BranchId', SubjectId VARCHAR(20) PATH '$.SubjectId',
           StudentId VARCHAR(20) PATH '$.StudentId', HomeworkStatus VARCHAR(20) PATH '$.HomeworkStatus', HwDate VARCHAR(40) PATH '$.Date',
           StaffId VARCHAR(20) PATH '$.StaffId')) j;
  IF Action = 'new' THEN
    INSERT INTO examptc.HomeworkStatus (BranchId, StudentId, SubjectId, ClassId, SectionId, StaffId, HomeworkStatus, `Date`, CreatedBy)
    SELECT t.BranchId, t.StudentId, t.SubjectId, s.ClassId, s.SectionId, t.StaffId, t.HomeworkStatus, IFNULL(t.HwDate, CURDATE()), t.StaffId
      FROM examptc.tmpHw t JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId AND s.BranchId = t.BranchId
    ON DUPLICATE KEY UPDATE HomeworkStatus = VALUES(HomeworkStatus), StaffId = VALUES(StaffId), UpdatedBy = VALUES(CreatedBy), UpdatedOn = NOW();
    SET vCount = ROW_COUNT();
  ELSEIF Action = 'update' THEN
    UPDATE examptc.HomeworkStatus h JOIN examptc.tmpHw t ON t.StudentId = h.StudentId AND t.SubjectId = h.SubjectId
           AND h.`Date` = IFNULL(t.HwDate, CURDATE()) AND h.BranchId = t.BranchId
       SET h.HomeworkStatus = t.HomeworkStatus, h.UpdatedBy = t.StaffId, h.UpdatedOn = NOW();
    SET vCount = ROW_COUNT();
  END IF;
  SELECT h.BranchId, h.StudentId, h.SubjectId, h.HomeworkStatus, DATE_FORMAT(h.`Date`, '%d-%m-%Y') AS `Date`, h.CreatedBy,
         DATE_FORMAT(h.CreatedOn, '%d-%m-%Y %H:%i') AS CreatedOn, h.UpdatedBy, DATE_FORMAT(h.UpdatedOn, '%d-%m-%Y %H:%i') AS UpdatedOn,
         IFNULL(h.ClassId, 0) AS ClassId, IFNULL(h.SectionId, 0) AS SectionId
    FROM examptc.HomeworkStatus h
   WHERE EXISTS (SELECT 1 FROM examptc.tmpHw t WHERE t.BranchId = h.BranchId AND t.SubjectId = h.SubjectId
                   AND h.`Date` = IFNULL(t.HwDate, CURDATE()) AND (t.StudentId = 0 OR t.StudentId = h.StudentId))
   ORDER BY h.StudentId;
  IF Action = 'Get' THEN
    SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Record Not Exist');
  ELSEIF vCount > 0 THEN
    SET Rcode = 1, Rmessage = IF(Action = 'new', 'Homework status saved', 'Homework status updated');
  ELSE
    SET Rcode = 0, Rmessage = 'No homework status saved';
  END IF;
  DROP TEMPORARY TABLE IF EXISTS examptc.tmpHw;
END //

-- Per student (Action all) or per student and subject (Action subjectwise) of BranchId
-- (StudentId only when > 0), FromDate..ToDate: the days the school worked (attendance marked),
-- the days homework came, the days it was checked, done and not done. The second result says
-- whether the branch has any checked homework (DashboardAccess True / False).
CREATE OR REPLACE PROCEDURE examptc.HomeworkIncompleteCounter(IN BranchId INT, IN Action VARCHAR(20), IN StudentId INT,
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT IFNULL(ptcsms.TMDate(FromDate), '2000-01-01');
  DECLARE vTo DATE DEFAULT IFNULL(ptcsms.TMDate(ToDate), CURDATE());
  DECLARE vWorking INT;
  SET vWorking = (SELECT COUNT(DISTINCT a.AttendanceDate) FROM ralvinex.StudentAttendance a
                   WHERE a.BranchId = BranchId AND a.AttendanceType = 'Class' AND a.AttendanceDate BETWEEN vFrom AND vTo);
  SELECT s.BranchId, s.StudentMasterId AS StudentId, s.StudentName, s.ClassId, s.SectionId,
         IF(Action = 'subjectwise', sub.SubjectName, NULL) AS SubjectName, IF(Action = 'subjectwise', sub.SubjectId, 0) AS SubjectId,
         vWorking AS WorkingDaysOfSchool,
         (SELECT COUNT(DISTINCT DATE(h.CreatedOn)) FROM ralvinex.HomeworkHistory hh JOIN ralvinex.Homework h ON h.HomeworkId = hh.HomeworkId
           WHERE hh.StudentId = s.StudentMasterId AND DATE(h.CreatedOn) BETWEEN vFrom AND vTo) AS HomeworkReceivedDays,
         COUNT(DISTINCT hs.`Date`) AS TotalCheckDays,
         COUNT(DISTINCT IF(hs.HomeworkStatus = 1, hs.`Date`, NULL)) AS CompletedDays,
         COUNT(DISTINCT IF(hs.HomeworkStatus = 0, hs.`Date`, NULL)) AS NotCompletedDays
    FROM dbo.StudentMaster s
    LEFT JOIN examptc.HomeworkStatus hs ON hs.StudentId = s.StudentMasterId AND hs.`Date` BETWEEN vFrom AND vTo
    LEFT JOIN dbo.SubjectMaster sub ON Action = 'subjectwise' AND sub.SubjectId = hs.SubjectId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(StudentId, 0) = 0 OR s.StudentMasterId = StudentId)
     AND (Action <> 'subjectwise' OR hs.Id IS NOT NULL)
   GROUP BY s.StudentMasterId, IF(Action = 'subjectwise', hs.SubjectId, 0)
   ORDER BY s.ClassId, s.SectionId, s.StudentMasterId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Record Not Exist');
  SELECT IF(EXISTS (SELECT 1 FROM examptc.HomeworkStatus h WHERE h.BranchId = BranchId), 'True', 'False') AS DashboardAccess;
END //

-- The classes, sections and subjects StaffId teaches in BranchId.
CREATE OR REPLACE PROCEDURE examptc.SubjectNameByStaffId(IN BranchId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.BranchId, c.ClassName, c.ClassId, sec.SectionName, sec.SectionId, sub.SubjectName, sub.SubjectId, st.StaffName, st.StaffMasterId AS StaffId
    FROM dbo.StaffClassSubjectAssignment a
    JOIN dbo.StaffMaster st ON st.StaffMasterId = a.StaffId
    JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
    JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
    JOIN dbo.SectionMaster sec ON sec.ClassId = c.ClassId
   WHERE a.StaffId = StaffId AND a.IsActive = 1 AND c.BranchId = BranchId
     AND (NOT EXISTS (SELECT 1 FROM dbo.StaffSectionAssign x WHERE x.StaffId = a.StaffId AND x.ClassId = a.ClassId)
          OR EXISTS (SELECT 1 FROM dbo.StaffSectionAssign x WHERE x.StaffId = a.StaffId AND x.ClassId = a.ClassId AND x.SectionId = sec.SectionId))
   ORDER BY c.ClassId, sec.SectionName, sub.SubjectName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No subject assigned');
END //

-- The students of ClassId / SectionId with each subject StaffId teaches that class, and how
-- they take it (StudentSubjectAssignment; a subject nobody was assigned counts as compulsory).
CREATE OR REPLACE PROCEDURE examptc.StudentSubjectListForHomeworkIncomplete(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN StaffId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.BranchId, s.StudentMasterId AS StudentId, s.StudentName, IFNULL(s.RollNo, 0) AS RollNo, s.AdmissionNumber,
         s.FatherName AS Fathername, s.MotherName AS Mothername, c.ClassName, s.ClassId, sec.SectionName, s.SectionId,
         sub.SubjectName, sub.SubjectId, st.StaffName, st.StaffMasterId AS StaffId,
         IFNULL(ssa.IsCompulsory, 1) AS IsCompulsory, IFNULL(ssa.IsAdditional, 0) AS IsAdditional, IFNULL(ssa.IsOptional, 0) AS IsOptional
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    JOIN dbo.StaffClassSubjectAssignment a ON a.ClassId = s.ClassId AND a.StaffId = StaffId AND a.IsActive = 1
    JOIN dbo.StaffMaster st ON st.StaffMasterId = a.StaffId
    JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
    LEFT JOIN dbo.StudentSubjectAssignment ssa ON ssa.StudentId = s.StudentMasterId AND ssa.SubjectId = a.SubjectId
   WHERE s.BranchId = BranchId AND s.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId) AND s.IsActive = 1
     AND (ssa.Id IS NOT NULL OR NOT EXISTS (SELECT 1 FROM dbo.StudentSubjectAssignment x WHERE x.StudentId = s.StudentMasterId))
   ORDER BY IFNULL(s.RollNo, 0), s.StudentMasterId, sub.SubjectName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Record Not Exist');
END //

-- As above, for SubjectId in every class StaffId teaches it.
CREATE OR REPLACE PROCEDURE examptc.StudentSubjectListForHomeworkIncompleteSubjectWise(IN BranchId INT, IN SubjectId INT, IN StaffId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.BranchId, s.StudentMasterId AS StudentId, s.StudentName, IFNULL(s.RollNo, 0) AS RollNo, s.AdmissionNumber,
         s.FatherName AS Fathername, s.MotherName AS Mothername, c.ClassName, s.ClassId, sec.SectionName, s.SectionId,
         sub.SubjectName, sub.SubjectId, st.StaffName, st.StaffMasterId AS StaffId,
         IFNULL(ssa.IsCompulsory, 1) AS IsCompulsory, IFNULL(ssa.IsAdditional, 0) AS IsAdditional, IFNULL(ssa.IsOptional, 0) AS IsOptional
    FROM dbo.StaffClassSubjectAssignment a
    JOIN dbo.StaffMaster st ON st.StaffMasterId = a.StaffId
    JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
    JOIN dbo.StudentMaster s ON s.ClassId = a.ClassId AND s.IsActive = 1
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN dbo.StudentSubjectAssignment ssa ON ssa.StudentId = s.StudentMasterId AND ssa.SubjectId = a.SubjectId
   WHERE a.StaffId = StaffId AND a.SubjectId = SubjectId AND a.IsActive = 1 AND s.BranchId = BranchId
     AND (ssa.Id IS NOT NULL OR NOT EXISTS (SELECT 1 FROM dbo.StudentSubjectAssignment x WHERE x.StudentId = s.StudentMasterId))
   ORDER BY s.ClassId, s.SectionId, IFNULL(s.RollNo, 0), s.StudentMasterId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Record Not Exist');
END //

-- The students to notify (studentDT: JSON rows of sid) with their mobile numbers.
CREATE OR REPLACE PROCEDURE ralvinex.getStudentForSendNotification(IN studentDT LONGTEXT)
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.MobileNo1, s.MobileNo2, s.UsedApp, s.EnrollmentNo
    FROM dbo.StudentMaster s
   WHERE s.StudentMasterId IN (SELECT ptcsms.TMInt(j.sid) FROM JSON_TABLE(IFNULL(studentDT, '[]'), '$[*]' COLUMNS (sid VARCHAR(20) PATH '$.sid')) j);
END //
DELIMITER ;

DELIMITER //
-- ======================================================================
-- Lesson planner
-- ======================================================================
-- The days of FromDate..ToDate that cannot take this plan: days already planned for the same
-- class, section and subject, and the holidays of the school calendar. Rcode 1 when the range
-- is free of other plans, 0 when one overlaps.
CREATE OR REPLACE PROCEDURE dbo.IsAlreadyExistLessonPlanner(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN SubjectId INT,
  IN TeacherId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT ptcsms.TMDate(FromDate);
  DECLARE vTo DATE DEFAULT IFNULL(ptcsms.TMDate(ToDate), ptcsms.TMDate(FromDate));
  SELECT DATE_FORMAT(x.d, '%d-%m-%Y') AS `Date`, x.r AS Resion FROM (
    SELECT d.LessonDate AS d, CONCAT('Already planned: ', IFNULL(lp.LessionName, '')) AS r
      FROM dbo.LessonPlanner lp JOIN dbo.LessonPlannerDate d ON d.LessonMasterId = lp.Id
     WHERE lp.BranchId = BranchId AND lp.ClassId = ClassId AND lp.SectionId = SectionId AND lp.SubjectId = SubjectId
       AND d.LessonDate BETWEEN vFrom AND vTo
    UNION
    SELECT k.`Date`, IFNULL(NULLIF(k.description, ''), k.Day_Status)
      FROM dbo.SchoolCalender k
     WHERE k.BranchId = BranchId AND k.`Date` BETWEEN vFrom AND vTo AND k.Day_Status LIKE '%Holiday%') x
   ORDER BY x.d;
  IF vFrom IS NULL THEN
    SET Rcode = 0, Rmessage = 'From date is required';
  ELSEIF EXISTS (SELECT 1 FROM dbo.LessonPlanner lp WHERE lp.BranchId = BranchId AND lp.ClassId = ClassId AND lp.SectionId = SectionId
                   AND lp.SubjectId = SubjectId AND lp.FromDate <= vTo AND lp.ToDate >= vFrom) THEN
    SET Rcode = 0, Rmessage = 'Lesson planner already exists for these dates';
  ELSE
    SET Rcode = 1, Rmessage = 'Lesson planner does not exist';
  END IF;
END //

-- Saves a plan and its days (the rows of pRows) as plan pId (0: a new plan).
CREATE OR REPLACE PROCEDURE dbo.LessonPlannerSave(IN pId INT, IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pTeacherId INT,
  IN pSubjectId INT, IN pSubject VARCHAR(200), IN pLessionName VARCHAR(500), IN pCreateBy INT, IN pRows LONGTEXT,
  IN pFromDate VARCHAR(30), IN pToDate VARCHAR(30), IN pIp VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT ptcsms.TMDate(pFromDate);
  DECLARE vTo DATE DEFAULT IFNULL(ptcsms.TMDate(pToDate), ptcsms.TMDate(pFromDate));
  DECLARE vId INT DEFAULT IFNULL(pId, 0);
  IF IFNULL(pClassId, 0) = 0 OR IFNULL(pSectionId, 0) = 0 OR IFNULL(pTeacherId, 0) = 0 OR vFrom IS NULL THEN
    SET Rcode = 0, Rmessage = 'Class, section, teacher and dates are required';
  ELSEIF vId > 0 AND NOT EXISTS (SELECT 1 FROM dbo.LessonPlanner lp WHERE lp.Id = vId AND lp.BranchId = pBranchId) THEN
    SET Rcode = 0, Rmessage = 'Lesson planner not found';
  ELSEIF EXISTS (SELECT 1 FROM dbo.LessonPlanner lp WHERE lp.BranchId = pBranchId AND lp.ClassId = pClassId AND lp.SectionId = pSectionId
                   AND lp.SubjectId = pSubjectId AND lp.Id <> vId AND lp.FromDate <= vTo AND lp.ToDate >= vFrom) THEN
    SET Rcode = 0, Rmessage = 'Lesson planner already exists for these dates';
  ELSE
    IF vId = 0 THEN
      INSERT INTO dbo.LessonPlanner (BranchId, ClassId, SectionId, TeacherId, SubjectId, Subject, LessionName, FromDate, ToDate, LessionStatus, CreateBy, IpAddress)
      VALUES (pBranchId, pClassId, pSectionId, pTeacherId, pSubjectId, pSubject, pLessionName, vFrom, vTo, 'Pending', pCreateBy, pIp);
      SET vId = LAST_INSERT_ID();
    ELSE
      UPDATE dbo.LessonPlanner lp SET lp.ClassId = pClassId, lp.SectionId = pSectionId, lp.TeacherId = pTeacherId, lp.SubjectId = pSubjectId,
             lp.Subject = pSubject, lp.LessionName = pLessionName, lp.FromDate = vFrom, lp.ToDate = vTo, lp.IpAddress = pIp
       WHERE lp.Id = vId;
    END IF;
    CREATE OR REPLACE TEMPORARY TABLE dbo.tmpLpd AS
      SELECT ptcsms.TMInt(j.Id) AS Id, ptcsms.TMDate(j.LessonDate) AS LessonDate, j.ChapterName, j.Description, j.Remarks, j.Status, j.IsEvent, j.IsHoliday
        FROM JSON_TABLE(IFNULL(pRows, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.Id', LessonDate VARCHAR(40) PATH '$.LessonDate',
             ChapterName VARCHAR(500) PATH '$.ChapterName', Description TEXT PATH '$.Description', Remarks TEXT PATH '$.Remarks',
             Status VARCHAR(50) PATH '$.Status', IsEvent VARCHAR(10) PATH '$.IsEvent', IsHoliday VARCHAR(10) PATH '$.IsHoliday')) j;
    UPDATE dbo.LessonPlannerDate d JOIN dbo.tmpLpd t ON t.Id = d.Id AND d.LessonMasterId = vId
       SET d.LessonDate = IFNULL(t.LessonDate, d.LessonDate), d.ChapterName = t.ChapterName, d.Description = t.Description,
           d.Remarks = t.Remarks, d.Status = t.Status, d.IsEvent = t.IsEvent, d.IsHoliday = t.IsHoliday;
    INSERT INTO dbo.LessonPlannerDate (LessonMasterId, LessonDate, ChapterName, Description, Remarks, Status, IsEvent, IsHoliday)
    SELECT vId, t.LessonDate, t.ChapterName, t.Description, t.Remarks, t.Status, t.IsEvent, t.IsHoliday
      FROM dbo.tmpLpd t WHERE t.Id = 0 AND t.LessonDate IS NOT NULL;
    DROP TEMPORARY TABLE IF EXISTS dbo.tmpLpd;
    SET Rcode = 1, Rmessage = IF(IFNULL(pId, 0) = 0, 'Lesson planner saved successfully', 'Lesson planner updated successfully');
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.SaveLessonPlanner(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN TeacherId INT, IN SubjectId INT,
  IN Subject VARCHAR(200), IN LessionName VARCHAR(500), IN CreateBy INT, IN LessonPlannerDate LONGTEXT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.LessonPlannerSave(0, BranchId, ClassId, SectionId, TeacherId, SubjectId, Subject, LessionName, CreateBy,
       LessonPlannerDate, FromDate, ToDate, IpAddress, Rcode, Rmessage);
END //

-- Saves a new plan (LessonMasterId 0) or changes plan LessonMasterId: its days with an Id are
-- changed, those without are added.
CREATE OR REPLACE PROCEDURE dbo.SaveLessonPlanner14june2023(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN TeacherId INT, IN SubjectId INT,
  IN Subject VARCHAR(200), IN LessionName VARCHAR(500), IN LessonMasterId INT, IN CreateBy INT, IN LessonPlannerDate2 LONGTEXT,
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.LessonPlannerSave(LessonMasterId, BranchId, ClassId, SectionId, TeacherId, SubjectId, Subject, LessionName, CreateBy,
       LessonPlannerDate2, FromDate, ToDate, IpAddress, Rcode, Rmessage);
END //

-- The plans of BranchId (ClassId, SectionId, TeacherId, SubjectId when > 0) that overlap FromDate..ToDate.
CREATE OR REPLACE PROCEDURE dbo.GetLessonPlanner(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN TeacherId INT,
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN SubjectId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT lp.Id, lp.BranchId, lp.ClassId, lp.SectionId, lp.TeacherId, lp.SubjectId, lp.Subject, sec.SectionName, c.ClassName,
         st.StaffCode, st.StaffName, st.MobileNo1, st.ImagePath, lp.LessionName, DATE_FORMAT(lp.CreatedOn, '%d-%m-%Y') AS UploadDate,
         DATE_FORMAT(lp.FromDate, '%d-%m-%Y') AS FromDate, DATE_FORMAT(lp.ToDate, '%d-%m-%Y') AS ToDate, lp.LessionStatus
    FROM dbo.LessonPlanner lp
    JOIN dbo.ClassMaster c ON c.ClassId = lp.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = lp.SectionId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = lp.TeacherId
   WHERE lp.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR lp.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR lp.SectionId = SectionId)
     AND (IFNULL(TeacherId, 0) = 0 OR lp.TeacherId = TeacherId) AND (IFNULL(SubjectId, 0) = 0 OR lp.SubjectId = SubjectId)
     AND (ptcsms.TMDate(ToDate) IS NULL OR lp.FromDate <= ptcsms.TMDate(ToDate))
     AND (ptcsms.TMDate(FromDate) IS NULL OR lp.ToDate >= ptcsms.TMDate(FromDate))
   ORDER BY lp.FromDate, lp.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Show Record', 'Record not found');
END //

-- The days of plan Id.
CREATE OR REPLACE PROCEDURE dbo.GetLessonPlannerDate(IN Id INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.Id, d.LessonMasterId, DATE_FORMAT(d.LessonDate, '%d-%m-%Y') AS LessonDate, d.ChapterName, d.Description, d.Remarks,
         d.Status, d.IsEvent, d.IsHoliday
    FROM dbo.LessonPlannerDate d WHERE d.LessonMasterId = Id ORDER BY d.LessonDate, d.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Show Record', 'Record not found');
END //

-- The planned days with their plans: of BranchId on Date, or of FromDate..ToDate (of TeacherId
-- when > 0), or, for the staff reports, of ClassId / SectionId when > 0.
CREATE OR REPLACE PROCEDURE dbo.LessonDays(IN pBranchId INT, IN pFrom DATE, IN pTo DATE, IN pTeacherId INT, IN pClassId INT, IN pSectionId INT, IN pId INT)
BEGIN
  SELECT d.TeacherRemarks, d.Id, d.LessonMasterId, DATE_FORMAT(d.LessonDate, '%d-%m-%Y') AS LessonDate, d.ChapterName, d.Description,
         d.Remarks, d.Status, d.IsEvent, d.IsHoliday, d.TeacherResponse, DATE_FORMAT(d.TeacherResponseDate, '%d-%m-%Y %H:%i') AS TeacherResponseDate,
         d.Homework, lp.BranchId, lp.ClassId, lp.SectionId, lp.TeacherId, lp.Subject, sec.SectionName, c.ClassName, st.StaffCode, st.StaffName,
         st.MobileNo1, st.ImagePath, lp.LessionName, DATE_FORMAT(lp.CreatedOn, '%d-%m-%Y') AS UploadDate,
         DATE_FORMAT(lp.FromDate, '%d-%m-%Y') AS FromDate, DATE_FORMAT(lp.ToDate, '%d-%m-%Y') AS ToDate, lp.LessionStatus
    FROM dbo.LessonPlannerDate d
    JOIN dbo.LessonPlanner lp ON lp.Id = d.LessonMasterId
    JOIN dbo.ClassMaster c ON c.ClassId = lp.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = lp.SectionId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = lp.TeacherId
   WHERE lp.BranchId = pBranchId
     AND (IFNULL(pId, 0) > 0 AND d.Id = pId OR IFNULL(pId, 0) = 0 AND d.LessonDate BETWEEN IFNULL(pFrom, '2000-01-01') AND IFNULL(pTo, IFNULL(pFrom, '2999-12-31')))
     AND (IFNULL(pTeacherId, 0) = 0 OR lp.TeacherId = pTeacherId)
     AND (IFNULL(pClassId, 0) = 0 OR lp.ClassId = pClassId) AND (IFNULL(pSectionId, 0) = 0 OR lp.SectionId = pSectionId)
   ORDER BY d.LessonDate, lp.ClassId, lp.SectionId, d.Id;
END //

CREATE OR REPLACE PROCEDURE dbo.GetLessonPlannerDetailsByDate(IN BranchId INT, IN `Date` VARCHAR(30), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN TeacherId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(`Date`, '') <> '' THEN
    CALL dbo.LessonDays(BranchId, ptcsms.TMDate(`Date`), ptcsms.TMDate(`Date`), 0, 0, 0, 0);
  ELSE
    CALL dbo.LessonDays(BranchId, ptcsms.TMDate(FromDate), ptcsms.TMDate(ToDate), ptcsms.TMInt(TeacherId), 0, 0, 0);
  END IF;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- The teacher's answer (TeacherResponse: Done / Not Done, TeacherRemarks) to planned day Id;
-- lists the teacher's days of FromDate..ToDate, or the day itself when no range is given.
CREATE OR REPLACE PROCEDURE dbo.SaveLessionPlannerTeacherResponse2(IN Id INT, IN TeacherResponse VARCHAR(50), IN TeacherRemarks TEXT, IN BranchId INT,
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN TeacherId VARCHAR(20), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.LessonPlannerDate d JOIN dbo.LessonPlanner lp ON lp.Id = d.LessonMasterId
     SET d.TeacherResponse = TeacherResponse, d.TeacherRemarks = TeacherRemarks, d.TeacherResponseDate = NOW()
   WHERE d.Id = Id AND lp.BranchId = BranchId;
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = 'Response saved successfully';
    UPDATE dbo.LessonPlanner lp SET lp.LessionStatus = IF(NOT EXISTS (SELECT 1 FROM dbo.LessonPlannerDate x WHERE x.LessonMasterId = lp.Id
             AND IFNULL(x.TeacherResponse, '') NOT IN ('Done', 'Completed', 'Yes')), 'Completed', 'Pending')
     WHERE lp.Id = (SELECT d.LessonMasterId FROM dbo.LessonPlannerDate d WHERE d.Id = Id);
  ELSE
    SET Rcode = 0, Rmessage = 'Lesson day not found';
  END IF;
  IF ptcsms.TMDate(FromDate) IS NULL THEN
    CALL dbo.LessonDays(BranchId, NULL, NULL, 0, 0, 0, IF(Rcode = 1, Id, -1));
  ELSE
    CALL dbo.LessonDays(BranchId, ptcsms.TMDate(FromDate), ptcsms.TMDate(ToDate), ptcsms.TMInt(TeacherId), 0, 0, 0);
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.GetDetailStaffLessonReport(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), IN TeacherId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.LessonDays(BranchId, ptcsms.TMDate(FromDate), ptcsms.TMDate(ToDate), ptcsms.TMInt(TeacherId), ClassId, SectionId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE dbo.getdetailStafflessonReport2(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), IN TeacherId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.LessonDays(BranchId, ptcsms.TMDate(FromDate), ptcsms.TMDate(ToDate), ptcsms.TMInt(TeacherId), ClassId, SectionId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Per class, section, subject and teacher of BranchId: planned days of FromDate..ToDate done
-- (TeacherResponse Done / Completed / Yes) and not done, the share done, the working (not
-- holiday) days planned. Only StaffId / ClassId / SectionId / SubjectId when > 0.
CREATE OR REPLACE PROCEDURE dbo.LessonSummary(IN pBranchId INT, IN pFrom DATE, IN pTo DATE, IN pStaffId INT, IN pClassId INT, IN pSectionId INT, IN pSubjectId INT)
BEGIN
  SELECT SUM(IFNULL(d.TeacherResponse, '') NOT IN ('Done', 'Completed', 'Yes')) AS NotDone,
         SUM(IFNULL(d.TeacherResponse, '') IN ('Done', 'Completed', 'Yes')) AS done,
         CAST(ROUND(100 * SUM(IFNULL(d.TeacherResponse, '') IN ('Done', 'Completed', 'Yes')) / COUNT(*), 2) AS CHAR) AS Percentage,
         lp.ClassId, lp.SectionId, lp.TeacherId AS StaffId, lp.SubjectId, MAX(lp.Subject) AS Subject, MAX(sec.SectionName) AS SectionName,
         MAX(c.ClassName) AS ClassName, MAX(st.StaffName) AS StaffName,
         COUNT(DISTINCT IF(IFNULL(d.IsHoliday, '') IN ('1', 'true', 'True', 'Yes'), NULL, d.LessonDate)) AS totalworkingdays,
         MAX(dm.DesignationName) AS DesignationName
    FROM dbo.LessonPlannerDate d
    JOIN dbo.LessonPlanner lp ON lp.Id = d.LessonMasterId
    JOIN dbo.ClassMaster c ON c.ClassId = lp.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = lp.SectionId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = lp.TeacherId
    LEFT JOIN dbo.DesignationMaster dm ON dm.DesignationId = st.DesignationId
   WHERE lp.BranchId = pBranchId AND d.LessonDate BETWEEN IFNULL(pFrom, '2000-01-01') AND IFNULL(pTo, '2999-12-31')
     AND (IFNULL(pStaffId, 0) = 0 OR lp.TeacherId = pStaffId) AND (IFNULL(pClassId, 0) = 0 OR lp.ClassId = pClassId)
     AND (IFNULL(pSectionId, 0) = 0 OR lp.SectionId = pSectionId) AND (IFNULL(pSubjectId, 0) = 0 OR lp.SubjectId = pSubjectId)
   GROUP BY lp.ClassId, lp.SectionId, lp.SubjectId, lp.TeacherId
   ORDER BY lp.ClassId, lp.SectionId, MAX(lp.Subject);
END //

CREATE OR REPLACE PROCEDURE dbo.getStafflessonReportnew(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN StaffId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.LessonSummary(BranchId, ptcsms.TMDate(FromDate), ptcsms.TMDate(ToDate), StaffId, 0, 0, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE dbo.getClassWiselessonReport(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN SectionId INT,
  IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.LessonSummary(BranchId, ptcsms.TMDate(FromDate), ptcsms.TMDate(ToDate), 0, ClassId, SectionId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE dbo.getSubjectWiseReport(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN SubjectId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.LessonSummary(BranchId, ptcsms.TMDate(FromDate), ptcsms.TMDate(ToDate), 0, 0, 0, SubjectId);
  SET Rcode = 1, Rmessage = 'Show Record';
END //
DELIMITER ;

DELIMITER //
-- ======================================================================
-- Test marks
-- ======================================================================
-- The active students of ClassId / SectionId (SectionId 0: all) of BranchId, in the columns the
-- marks screens read; pSubjectId > 0: only those who take it (everybody when no subject was
-- assigned to them); pOrder 'StudentName' sorts by name, else by roll number.
CREATE OR REPLACE PROCEDURE ptcsms.TMStudents(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pSubjectId INT, IN pOrder VARCHAR(50))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ImagePath, s.FatherName, c.ClassName, s.ClassId AS classId, sec.SectionName,
         s.SectionId, s.MobileNo1, s.MobileNo2, s.UsedApp, s.UsedSMS, s.UsedApp AS PTCSMS, IFNULL(s.RollNo, 0) AS RollNo,
         s.EnrollmentNo, s.AdmissionNumber
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.BranchId = pBranchId AND s.ClassId = pClassId AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId) AND s.IsActive = 1
     AND (IFNULL(pSubjectId, 0) = 0 OR NOT EXISTS (SELECT 1 FROM dbo.StudentSubjectAssignment x WHERE x.StudentId = s.StudentMasterId)
          OR EXISTS (SELECT 1 FROM dbo.StudentSubjectAssignment x WHERE x.StudentId = s.StudentMasterId AND x.SubjectId = pSubjectId))
   ORDER BY IF(pOrder = 'StudentName', s.StudentName, ''), CAST(IFNULL(s.RollNo, 0) AS UNSIGNED), s.StudentMasterId;
END //

-- Subjects of the class (dbo.ClassSubjectMaster), only pSubjectId when > 0.
CREATE OR REPLACE PROCEDURE ptcsms.TMSubjects(IN pClassId INT, IN pSubjectId INT)
BEGIN
  SELECT sub.SubjectId, sub.SubjectName
    FROM dbo.ClassSubjectMaster cs JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
   WHERE cs.ClassId = pClassId AND cs.IsActive = 1 AND sub.IsActive = 1 AND (IFNULL(pSubjectId, 0) = 0 OR sub.SubjectId = pSubjectId)
   ORDER BY sub.SubjectName;
END //

CREATE OR REPLACE PROCEDURE ptcsms.GetStudentForSendTestMarks(IN ClassId INT, IN SectionId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMStudents(BranchId, ClassId, SectionId, 0, NULL);
  CALL ptcsms.TMSubjects(ClassId, 0);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- OrderBy: StudentName or RollNo.
CREATE OR REPLACE PROCEDURE ptcsms.GetStudentForSendTestMarks2(IN ClassId INT, IN SectionId INT, IN BranchId INT, IN OrderBy VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMStudents(BranchId, ClassId, SectionId, 0, OrderBy);
  CALL ptcsms.TMSubjects(ClassId, 0);
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE ptcsms.GetStudentForSendTestMarkswithSingleSubject(IN ClassId INT, IN SectionId INT, IN BranchId INT, IN SubjectId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMStudents(BranchId, ClassId, SectionId, SubjectId, NULL);
  CALL ptcsms.TMSubjects(ClassId, SubjectId);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Saves the marks of pMarks (StudentId, TestType, Subject, Title, TestDate, MaxMarks, MarksObtain,
-- remarks; a student's marks of the same test are replaced) and what was sent of them (pSMS:
-- studentId, SMSTemplate, sentSMS, smsResponse, sentNotification, NotificationResponse, MobileNo).
CREATE OR REPLACE PROCEDURE ptcsms.TMSave(IN pBranchId INT, IN pIsDisplayOnApp INT, IN pCreatedBy INT, IN pIp VARCHAR(50),
  IN pSMS LONGTEXT, IN pMarks LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFirst INT;
  DECLARE vCount INT DEFAULT 0;
  SET vFirst = (SELECT IFNULL(MAX(t.Id), 0) FROM ptcsms.TestMarks t);
  CREATE OR REPLACE TEMPORARY TABLE ptcsms.tmpMarks AS
    SELECT ptcsms.TMInt(j.StudentId) AS StudentId, j.TestType, j.Subject, j.Title, ptcsms.TMDate(j.TestDate) AS TestDate,
           ptcsms.TMInt(j.MaxMarks) AS MaxMarks, j.MarksObtain, j.remarks
      FROM JSON_TABLE(IFNULL(pMarks, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', TestType VARCHAR(200) PATH '$.TestType',
           Subject VARCHAR(200) PATH '$.Subject', Title VARCHAR(500) PATH '$.Title', TestDate VARCHAR(40) PATH '$.TestDate',
           MaxMarks VARCHAR(20) PATH '$.MaxMarks', MarksObtain VARCHAR(20) PATH '$.MarksObtain', remarks VARCHAR(1000) PATH '$.remarks')) j;
  IF EXISTS (SELECT 1 FROM ptcsms.tmpMarks t WHERE t.StudentId = 0 OR t.TestDate IS NULL OR IFNULL(t.Subject, '') = '' OR IFNULL(t.TestType, '') = '') THEN
    SET Rcode = 0, Rmessage = 'Student, test type, subject and test date are required';
  ELSEIF EXISTS (SELECT 1 FROM ptcsms.tmpMarks t WHERE ptcsms.TMInt(t.MarksObtain) > t.MaxMarks) THEN
    SET Rcode = 0, Rmessage = 'Marks obtained cannot be more than maximum marks';
  ELSE
    DELETE tm FROM ptcsms.TestMarks tm JOIN ptcsms.tmpMarks t ON t.StudentId = tm.StudentId AND t.TestType = tm.TestType
           AND t.Subject = tm.Subject AND t.Title <=> tm.Title AND t.TestDate = tm.TestDate
     WHERE tm.BranchId = pBranchId;
    INSERT INTO ptcsms.TestMarks (BranchId, StudentId, ClassId, SectionId, TestType, Subject, Title, TestDate, MaxMarks, MarksObtain, remarks,
                                  IsDisplayOnApp, CreatedBy, IPAddress)
    SELECT pBranchId, t.StudentId, s.ClassId, s.SectionId, t.TestType, t.Subject, t.Title, t.TestDate, t.MaxMarks, t.MarksObtain, t.remarks,
           IFNULL(pIsDisplayOnApp, 0), pCreatedBy, pIp
      FROM ptcsms.tmpMarks t JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId AND s.BranchId = pBranchId;
    SET vCount = ROW_COUNT();
    UPDATE ptcsms.TestMarks tm
      JOIN JSON_TABLE(IFNULL(pSMS, '[]'), '$[*]' COLUMNS (studentId VARCHAR(20) PATH '$.studentId', SMSTemplate TEXT PATH '$.SMSTemplate',
           sentSMS VARCHAR(20) PATH '$.sentSMS', smsResponse TEXT PATH '$.smsResponse', sentNotification VARCHAR(20) PATH '$.sentNotification',
           NotificationResponse TEXT PATH '$.NotificationResponse', MobileNo VARCHAR(20) PATH '$.MobileNo')) j ON ptcsms.TMInt(j.studentId) = tm.StudentId
       SET tm.SMSTemplate = j.SMSTemplate, tm.SentSMS = j.sentSMS, tm.SMSResponse = j.smsResponse, tm.SentNotification = j.sentNotification,
           tm.NotificationResponse = j.NotificationResponse, tm.MobileNo = j.MobileNo
     WHERE tm.Id > vFirst;
    IF vCount > 0 THEN SET Rcode = 1, Rmessage = 'Test marks saved successfully';
    ELSE SET Rcode = 0, Rmessage = 'No test marks to save'; END IF;
  END IF;
  DROP TEMPORARY TABLE IF EXISTS ptcsms.tmpMarks;
END //

CREATE OR REPLACE PROCEDURE ptcsms.SaveTestMarks(IN BranchId INT, IN IsDisplayOnApp INT, IN CreatedBy INT, IN ipAddress VARCHAR(50),
  IN tpTestMarksSMS LONGTEXT, IN tpTestMarks LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMSave(BranchId, IsDisplayOnApp, CreatedBy, ipAddress, tpTestMarksSMS, tpTestMarks, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ptcsms.SaveTestMarksByAPP(IN BranchId INT, IN CreatedBy INT, IN IsDisplayOnApp INT, IN ipAddress VARCHAR(50),
  IN tpTestMarksSMS LONGTEXT, IN tpTestMarks LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMSave(BranchId, IsDisplayOnApp, CreatedBy, ipAddress, tpTestMarksSMS, tpTestMarks, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ptcsms.SaveTestMarksByApp1(IN CreatedBy INT, IN BranchId INT, IN IsDisplayOnApp INT, IN ipAddress VARCHAR(50),
  IN tpTestMarks LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMSave(BranchId, IsDisplayOnApp, CreatedBy, ipAddress, NULL, tpTestMarks, Rcode, Rmessage);
END //

-- Writes what was sent (tpTestMarksSMS) onto the latest marks of each student entered by CreatedBy.
CREATE OR REPLACE PROCEDURE ptcsms.SaveTestMarksSMSandNotificationResponse(IN CreatedBy INT, IN ipAddress VARCHAR(50), IN tpTestMarksSMS LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE ptcsms.TestMarks tm
    JOIN JSON_TABLE(IFNULL(tpTestMarksSMS, '[]'), '$[*]' COLUMNS (studentId VARCHAR(20) PATH '$.studentId', SMSTemplate TEXT PATH '$.SMSTemplate',
         sentSMS VARCHAR(20) PATH '$.sentSMS', smsResponse TEXT PATH '$.smsResponse', sentNotification VARCHAR(20) PATH '$.sentNotification',
         NotificationResponse TEXT PATH '$.NotificationResponse', MobileNo VARCHAR(20) PATH '$.MobileNo')) j ON ptcsms.TMInt(j.studentId) = tm.StudentId
     SET tm.SMSTemplate = j.SMSTemplate, tm.SentSMS = j.sentSMS, tm.SMSResponse = j.smsResponse, tm.SentNotification = j.sentNotification,
         tm.NotificationResponse = j.NotificationResponse, tm.MobileNo = j.MobileNo, tm.UpdatedBy = CreatedBy, tm.UpdatedOn = NOW()
   WHERE tm.Id = (SELECT MAX(x.Id) FROM ptcsms.TestMarks x WHERE x.StudentId = tm.StudentId AND (IFNULL(CreatedBy, 0) = 0 OR x.CreatedBy = CreatedBy));
  IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Test marks sent successfully';
  ELSE SET Rcode = 0, Rmessage = 'No test marks found for these students'; END IF;
END //

-- The marks rows of a branch in the columns every marks list reads.
-- Action pageload / datewise: the sent marks (SMS columns) uploaded today / in FromDate..ToDate.
CREATE OR REPLACE PROCEDURE ptcsms.GetTestMarksSMSList(IN Action VARCHAR(30), IN BranchId VARCHAR(20), IN ClassId VARCHAR(20), IN SectionId VARCHAR(20),
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT IF(Action = 'pageload', CURDATE(), IFNULL(ptcsms.TMDate(FromDate), '2000-01-01'));
  DECLARE vTo DATE DEFAULT IF(Action = 'pageload', CURDATE(), IFNULL(ptcsms.TMDate(ToDate), CURDATE()));
  SELECT tm.StudentId AS Studentid, s.StudentName, s.FatherName, IFNULL(s.RollNo, 0) AS RollNo, s.EnrollmentNo, c.ClassName, s.MobileNo1,
         s.ImagePath, sec.SectionName, DATE_FORMAT(tm.CreatedOn, '%d-%m-%Y') AS UploadDate, tm.SentSMS, tm.SentNotification, tm.SMSResponse,
         tm.NotificationResponse, tm.SMSTemplate
    FROM ptcsms.TestMarks tm
    JOIN dbo.StudentMaster s ON s.StudentMasterId = tm.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = tm.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = tm.SectionId
   WHERE tm.BranchId = ptcsms.TMInt(BranchId) AND (ptcsms.TMInt(ClassId) = 0 OR tm.ClassId = ptcsms.TMInt(ClassId))
     AND (ptcsms.TMInt(SectionId) = 0 OR tm.SectionId = ptcsms.TMInt(SectionId))
     AND DATE(tm.CreatedOn) BETWEEN vFrom AND vTo AND IFNULL(tm.SMSTemplate, '') <> ''
   ORDER BY tm.CreatedOn DESC, IFNULL(s.RollNo, 0);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action studentpageload / studentdatewise: the marks uploaded today / with TestDate in FromDate..ToDate.
CREATE OR REPLACE PROCEDURE ptcsms.GetTestMarksStudentList(IN Action VARCHAR(30), IN BranchId VARCHAR(20), IN ClassId VARCHAR(20), IN SectionId VARCHAR(20),
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT tm.StudentId AS Studentid, s.StudentName, s.FatherName, IFNULL(s.RollNo, 0) AS RollNo, s.EnrollmentNo, s.AdmissionNumber, c.ClassName,
         s.MobileNo1, s.ImagePath, sec.SectionName, DATE_FORMAT(tm.CreatedOn, '%d-%m-%Y') AS UploadDate, tm.TestType, tm.Subject, tm.Title,
         DATE_FORMAT(tm.TestDate, '%d-%m-%Y') AS TestDate, tm.MaxMarks, tm.MarksObtain, tm.remarks, tm.IsDisplayOnApp
    FROM ptcsms.TestMarks tm
    JOIN dbo.StudentMaster s ON s.StudentMasterId = tm.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = tm.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = tm.SectionId
   WHERE tm.BranchId = ptcsms.TMInt(BranchId) AND (ptcsms.TMInt(ClassId) = 0 OR tm.ClassId = ptcsms.TMInt(ClassId))
     AND (ptcsms.TMInt(SectionId) = 0 OR tm.SectionId = ptcsms.TMInt(SectionId))
     AND IF(Action = 'studentpageload', DATE(tm.CreatedOn) = CURDATE(),
            tm.TestDate BETWEEN IFNULL(ptcsms.TMDate(FromDate), '2000-01-01') AND IFNULL(ptcsms.TMDate(ToDate), '2999-12-31'))
   ORDER BY tm.TestDate DESC, tm.Subject, IFNULL(s.RollNo, 0);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The marks of ClassId / SectionId with TestDate in FromDate..ToDate.
CREATE OR REPLACE PROCEDURE ptcsms.GetTestMarksDateWise(IN BranchId VARCHAR(20), IN ClassId VARCHAR(20), IN SectionId VARCHAR(20),
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT tm.Id, tm.StudentId, s.StudentName, IFNULL(s.RollNo, 0) AS RollNo, s.AdmissionNumber, c.ClassName, sec.SectionName,
         DATE_FORMAT(tm.TestDate, '%d-%m-%Y') AS TestDate, tm.TestType, tm.Subject, tm.Title, tm.MaxMarks, tm.MarksObtain, tm.remarks
    FROM ptcsms.TestMarks tm
    JOIN dbo.StudentMaster s ON s.StudentMasterId = tm.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = tm.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = tm.SectionId
   WHERE tm.BranchId = ptcsms.TMInt(BranchId) AND (ptcsms.TMInt(ClassId) = 0 OR tm.ClassId = ptcsms.TMInt(ClassId))
     AND (ptcsms.TMInt(SectionId) = 0 OR tm.SectionId = ptcsms.TMInt(SectionId))
     AND tm.TestDate BETWEEN IFNULL(ptcsms.TMDate(FromDate), '2000-01-01') AND IFNULL(ptcsms.TMDate(ToDate), '2999-12-31')
   ORDER BY tm.TestDate, tm.Subject, IFNULL(s.RollNo, 0);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No Record exist');
END //

-- The marks rows of one test (Id first) for the app lists.
CREATE OR REPLACE PROCEDURE ptcsms.TMRows(IN pBranchId INT, IN pClassName VARCHAR(100), IN pSectionName VARCHAR(100), IN pTestType VARCHAR(200),
  IN pTitle VARCHAR(500), IN pSubject VARCHAR(200), IN pTestDate DATE)
BEGIN
  SELECT tm.Id, s.StudentName, s.FatherName, IFNULL(s.RollNo, 0) AS RollNo, s.AdmissionNumber, tm.IsDisplayOnApp AS IsdisplayonApp,
         tm.TestType, tm.Subject, tm.Title, DATE_FORMAT(tm.TestDate, '%d-%m-%Y') AS TestDate, tm.MaxMarks, tm.MarksObtain, tm.remarks
    FROM ptcsms.TestMarks tm
    JOIN dbo.StudentMaster s ON s.StudentMasterId = tm.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = tm.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = tm.SectionId
   WHERE tm.BranchId = pBranchId AND (IFNULL(pClassName, '') = '' OR c.ClassName = pClassName)
     AND (IFNULL(pSectionName, '') = '' OR sec.SectionName = pSectionName) AND (IFNULL(pTestType, '') = '' OR tm.TestType = pTestType)
     AND (IFNULL(pTitle, '') = '' OR tm.Title = pTitle) AND (IFNULL(pSubject, '') = '' OR tm.Subject = pSubject)
     AND (pTestDate IS NULL OR tm.TestDate = pTestDate)
   ORDER BY CAST(IFNULL(s.RollNo, 0) AS UNSIGNED), s.StudentName;
END //

-- Action pageload: the marks CreatedBy entered in BranchId today; else those of ClassId /
-- SectionId / TestType / Subject (when given) with TestDate in FromDate..ToDate.
CREATE OR REPLACE PROCEDURE ptcsms.GetTestMarksOnApp(IN Action VARCHAR(30), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN CreatedBy VARCHAR(20),
  IN TestType VARCHAR(200), IN Subject VARCHAR(200), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT tm.Id, s.StudentName, s.FatherName, IFNULL(s.RollNo, 0) AS RollNo, s.AdmissionNumber, tm.IsDisplayOnApp AS IsdisplayonApp,
         tm.TestType, tm.Subject, tm.Title, DATE_FORMAT(tm.TestDate, '%d-%m-%Y') AS TestDate, tm.MaxMarks, tm.MarksObtain, tm.remarks
    FROM ptcsms.TestMarks tm JOIN dbo.StudentMaster s ON s.StudentMasterId = tm.StudentId
   WHERE tm.BranchId = BranchId
     AND IF(Action = 'pageload', tm.CreatedBy = ptcsms.TMInt(CreatedBy) AND DATE(tm.CreatedOn) = CURDATE(),
            (IFNULL(ClassId, 0) = 0 OR tm.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR tm.SectionId = SectionId)
            AND (IFNULL(TestType, '') = '' OR tm.TestType = TestType) AND (IFNULL(Subject, '') = '' OR tm.Subject = Subject)
            AND tm.TestDate BETWEEN IFNULL(ptcsms.TMDate(FromDate), '2000-01-01') AND IFNULL(ptcsms.TMDate(ToDate), '2999-12-31'))
   ORDER BY tm.TestDate DESC, tm.Subject, CAST(IFNULL(s.RollNo, 0) AS UNSIGNED);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Changes the marks of the rows of tpMarksUpdateDetail (Id, MarksObtain), and their MaxMarks,
-- Subject and TestType when given.
CREATE OR REPLACE PROCEDURE ptcsms.UpdateTestMarks(IN UpdatedBy INT, IN MaxMarks INT, IN Subject VARCHAR(200), IN TestType VARCHAR(200),
  IN IpAddress VARCHAR(50), IN tpMarksUpdateDetail LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF EXISTS (SELECT 1 FROM ptcsms.TestMarks tm JOIN JSON_TABLE(IFNULL(tpMarksUpdateDetail, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.Id',
             MarksObtain VARCHAR(20) PATH '$.MarksObtain')) j ON ptcsms.TMInt(j.Id) = tm.Id
              WHERE ptcsms.TMInt(j.MarksObtain) > IF(IFNULL(MaxMarks, 0) > 0, MaxMarks, tm.MaxMarks)) THEN
    SET Rcode = 0, Rmessage = 'Marks obtained cannot be more than maximum marks';
  ELSE
    UPDATE ptcsms.TestMarks tm
      JOIN JSON_TABLE(IFNULL(tpMarksUpdateDetail, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.Id', MarksObtain VARCHAR(20) PATH '$.MarksObtain')) j
        ON ptcsms.TMInt(j.Id) = tm.Id
       SET tm.MarksObtain = j.MarksObtain, tm.MaxMarks = IF(IFNULL(MaxMarks, 0) > 0, MaxMarks, tm.MaxMarks),
           tm.Subject = IFNULL(NULLIF(Subject, ''), tm.Subject), tm.TestType = IFNULL(NULLIF(TestType, ''), tm.TestType),
           tm.UpdatedBy = UpdatedBy, tm.UpdatedOn = NOW(), tm.IPAddress = IpAddress;
    IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Test marks updated successfully';
    ELSE SET Rcode = 0, Rmessage = 'Test marks not found'; END IF;
  END IF;
END //

-- Shows (1) or hides (0) on the app the marks of the test of ClassName / Section, Subject,
-- TestType, MaxMarks and TestDate.
CREATE OR REPLACE PROCEDURE ptcsms.UpdateTestMarksIsDisplayOnApp(IN MaxMarks INT, IN IsDisplayOnApp INT, IN Subject VARCHAR(200), IN TestType VARCHAR(200),
  IN ClassName VARCHAR(100), IN Section VARCHAR(100), IN TestDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE ptcsms.TestMarks tm
    JOIN dbo.ClassMaster c ON c.ClassId = tm.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = tm.SectionId
     SET tm.IsDisplayOnApp = IsDisplayOnApp, tm.UpdatedOn = NOW()
   WHERE c.ClassName = ClassName AND sec.SectionName = Section AND tm.Subject = Subject AND tm.TestType = TestType
     AND (IFNULL(MaxMarks, 0) = 0 OR tm.MaxMarks = MaxMarks) AND (ptcsms.TMDate(TestDate) IS NULL OR tm.TestDate = ptcsms.TMDate(TestDate));
  IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = IF(IsDisplayOnApp = 1, 'Test marks shown on app', 'Test marks hidden from app');
  ELSE SET Rcode = 0, Rmessage = 'Test marks not found'; END IF;
END //

-- The tests (one row a test) of BranchId: Action pageload those CreatedBy entered; else those
-- of ClassName / SectionName / TestType / Title / Subject (when given), TestDate..TestDateTo.
CREATE OR REPLACE PROCEDURE ptcsms.GetTestInGroup(IN Action VARCHAR(30), IN BranchId INT, IN CreatedBy INT, IN ClassName VARCHAR(100), IN SectionName VARCHAR(100),
  IN TestType VARCHAR(200), IN Title VARCHAR(500), IN Subject VARCHAR(200), IN TestDate VARCHAR(30), IN TestDateTo VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT tm.TestType, tm.Subject, tm.Title AS title, tm.TestDate, tm.MaxMarks, MAX(tm.remarks) AS remarks, MIN(tm.Id) AS Id,
         c.ClassName AS ClassMasterName, sec.SectionName, MAX(st.StaffName) AS CreateBy, MAX(tm.CreatedBy) AS CreatedBy,
         DATE_FORMAT(MAX(tm.CreatedOn), '%d-%m-%Y') AS uploaddate, COUNT(*) AS MarkStudents, tm.BranchId,
         (SELECT COUNT(*) FROM dbo.StudentMaster x WHERE x.ClassId = tm.ClassId AND x.SectionId = tm.SectionId AND x.IsActive = 1) AS TotalStudent,
         MAX(tm.IsDisplayOnApp) AS IsDisplayOnApp
    FROM ptcsms.TestMarks tm
    JOIN dbo.ClassMaster c ON c.ClassId = tm.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = tm.SectionId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = tm.CreatedBy
   WHERE tm.BranchId = BranchId
     AND IF(Action = 'pageload', IFNULL(CreatedBy, 0) = 0 OR tm.CreatedBy = CreatedBy,
            (IFNULL(ClassName, '') = '' OR c.ClassName = ClassName) AND (IFNULL(SectionName, '') = '' OR sec.SectionName = SectionName)
            AND (IFNULL(TestType, '') = '' OR tm.TestType = TestType) AND (IFNULL(Title, '') = '' OR tm.Title = Title)
            AND (IFNULL(Subject, '') = '' OR tm.Subject = Subject)
            AND tm.TestDate BETWEEN IFNULL(ptcsms.TMDate(TestDate), '2000-01-01') AND IFNULL(ptcsms.TMDate(TestDateTo), '2999-12-31'))
   GROUP BY tm.BranchId, tm.ClassId, tm.SectionId, tm.TestType, tm.Subject, tm.Title, tm.TestDate, tm.MaxMarks
   ORDER BY tm.TestDate DESC, MIN(tm.Id) DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE ptcsms.GetTestMarksSearching(IN BranchId INT, IN ClassName VARCHAR(100), IN SectionName VARCHAR(100), IN TestType VARCHAR(200),
  IN Title VARCHAR(500), IN Subject VARCHAR(200), IN TestDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMRows(BranchId, ClassName, SectionName, TestType, Title, Subject, ptcsms.TMDate(TestDate));
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Deletes the marks of a whole test.
CREATE OR REPLACE PROCEDURE ptcsms.DeleteTestMarks(IN BranchId INT, IN ClassName VARCHAR(100), IN SectionName VARCHAR(100), IN MaxMarks INT,
  IN TestType VARCHAR(200), IN Title VARCHAR(500), IN Subject VARCHAR(200), IN TestDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DELETE tm FROM ptcsms.TestMarks tm
    JOIN dbo.ClassMaster c ON c.ClassId = tm.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = tm.SectionId
   WHERE tm.BranchId = BranchId AND c.ClassName = ClassName AND sec.SectionName <=> SectionName AND tm.TestType = TestType
     AND tm.Title <=> Title AND tm.Subject = Subject AND (IFNULL(MaxMarks, 0) = 0 OR tm.MaxMarks = MaxMarks)
     AND tm.TestDate = ptcsms.TMDate(TestDate);
  IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Test marks deleted successfully';
  ELSE SET Rcode = 0, Rmessage = 'Test marks not found'; END IF;
END //

-- Deletes the marks row Id and lists the rest of its test.
CREATE OR REPLACE PROCEDURE ptcsms.DeleteStudentMarks(IN Id INT, IN BranchId INT, IN ClassName VARCHAR(100), IN SectionName VARCHAR(100),
  IN TestType VARCHAR(200), IN Title VARCHAR(500), IN Subject VARCHAR(200), IN TestDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DELETE tm FROM ptcsms.TestMarks tm WHERE tm.Id = Id AND tm.BranchId = BranchId;
  IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Student marks deleted successfully';
  ELSE SET Rcode = 0, Rmessage = 'Student marks not found'; END IF;
  CALL ptcsms.TMRows(BranchId, ClassName, SectionName, TestType, Title, Subject, ptcsms.TMDate(TestDate));
END //

-- Gives the whole test of marks row Id the title Title and the date TestDate.
CREATE OR REPLACE PROCEDURE ptcsms.UpdateTestDateAndTitle(IN Id INT, IN Title VARCHAR(500), IN TestDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranch, vClass, vSection INT;
  DECLARE vType, vSubject VARCHAR(200);
  DECLARE vTitle VARCHAR(500);
  DECLARE vDate DATE;
  SELECT o.BranchId, o.ClassId, o.SectionId, o.TestType, o.Subject, o.Title, o.TestDate INTO vBranch, vClass, vSection, vType, vSubject, vTitle, vDate
    FROM ptcsms.TestMarks o WHERE o.Id = Id;
  UPDATE ptcsms.TestMarks tm
     SET tm.Title = IFNULL(NULLIF(Title, ''), tm.Title), tm.TestDate = IFNULL(ptcsms.TMDate(TestDate), tm.TestDate), tm.UpdatedOn = NOW()
   WHERE tm.BranchId = vBranch AND tm.ClassId <=> vClass AND tm.SectionId <=> vSection AND tm.TestType <=> vType
     AND tm.Subject <=> vSubject AND tm.Title <=> vTitle AND tm.TestDate <=> vDate;
  IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Test updated successfully';
  ELSE SET Rcode = 0, Rmessage = 'Test not found'; END IF;
END //
DELIMITER ;

DELIMITER //
-- ======================================================================
-- Marks reports, subject attendance and the monthly appraisal sheets
-- (MonthId: 1-12, the latest such month up to now; studentId: JSON rows of studentId, an
-- empty list takes every student of BranchId / ClassId / SectionId).
-- ======================================================================
-- The school header of the printed sheets.
CREATE OR REPLACE PROCEDURE ptcsms.TMSchool(IN pBranchId INT)
BEGIN
  SELECT b.BranchId, b.DisplayBranchName, b.BranchCode, b.MobileNo1, b.MobileNo2, b.AddressLine1, b.AddressLine2, b.SocityName,
         b.AffilatedBy, b.AffiliationNo, b.SchoolCode, b.EmailId, b.WebsiteUrl, b.BranchLogo, b.Palace, b.Releasingdate, b.TeacherSignaturePath
    FROM dbo.BranchMaster b WHERE b.BranchId = pBranchId;
END //

-- The marks rows of the students (of month pMonthId when > 0).
CREATE OR REPLACE PROCEDURE ptcsms.TMRecord(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pStudents LONGTEXT, IN pMonthId INT)
BEGIN
  SELECT DATE_FORMAT(tm.TestDate, '%d-%m-%Y') AS `Date`, tm.StudentId AS Studentid, s.StudentName, s.FatherName, s.ImagePath,
         IFNULL(s.RollNo, 0) AS RollNo, s.AdmissionNumber, c.ClassName, s.MobileNo1, sec.SectionName, tm.Subject, tm.Title,
         tm.MarksObtain, tm.MaxMarks AS maxmarks, tm.remarks, MONTH(tm.TestDate) AS Month, MONTHNAME(tm.TestDate) AS MonthName,
         DAYNAME(tm.TestDate) AS DayName,
         IF(EXISTS (SELECT 1 FROM ptcsms.ShiftStudentRecord sh WHERE sh.StudentId = tm.StudentId AND sh.MonthId = MONTH(tm.TestDate)), 1, 0) AS ShiftDiifer
    FROM ptcsms.TestMarks tm
    JOIN dbo.StudentMaster s ON s.StudentMasterId = tm.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = tm.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = tm.SectionId
   WHERE tm.BranchId = pBranchId AND (IFNULL(pClassId, 0) = 0 OR tm.ClassId = pClassId) AND (IFNULL(pSectionId, 0) = 0 OR tm.SectionId = pSectionId)
     AND ptcsms.InStudentList(pStudents, tm.StudentId)
     AND (IFNULL(pMonthId, 0) = 0 OR tm.TestDate >= ptcsms.MonthStart(pMonthId) AND tm.TestDate < ptcsms.MonthStart(pMonthId) + INTERVAL 1 MONTH)
   ORDER BY tm.StudentId, tm.TestDate, tm.Subject;
END //

-- The marks rows of the students in the shape of the weak / mock lists; pKind weak: below 40 %,
-- mock: test types with Mock in their name, all: every row.
CREATE OR REPLACE PROCEDURE ptcsms.TMScoreRows(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pStudents LONGTEXT, IN pMonthId INT, IN pKind VARCHAR(10))
BEGIN
  SELECT tm.StudentId AS Studentid, s.StudentName, IFNULL(s.RollNo, 0) AS RollNo, c.ClassName, tm.ClassId,
         tm.Subject, IFNULL((SELECT MIN(sub.SubjectId) FROM dbo.SubjectMaster sub WHERE sub.BranchId = tm.BranchId AND sub.SubjectName = tm.Subject), 0) AS Subjectid,
         tm.Title AS Topic, DATE_FORMAT(tm.TestDate, '%d-%m-%Y') AS TestDate, tm.TestType, tm.MarksObtain, MONTHNAME(tm.TestDate) AS MonthName,
         tm.MaxMarks, YEAR(tm.TestDate) AS TestYear, MONTH(tm.TestDate) AS MonthId
    FROM ptcsms.TestMarks tm
    JOIN dbo.StudentMaster s ON s.StudentMasterId = tm.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = tm.ClassId
   WHERE tm.BranchId = pBranchId AND (IFNULL(pClassId, 0) = 0 OR tm.ClassId = pClassId) AND (IFNULL(pSectionId, 0) = 0 OR tm.SectionId = pSectionId)
     AND ptcsms.InStudentList(pStudents, tm.StudentId)
     AND (IFNULL(pMonthId, 0) = 0 OR tm.TestDate >= ptcsms.MonthStart(pMonthId) AND tm.TestDate < ptcsms.MonthStart(pMonthId) + INTERVAL 1 MONTH)
     AND (pKind = 'all' OR pKind = 'weak' AND tm.MaxMarks > 0 AND ptcsms.TMInt(tm.MarksObtain) * 100 < 40 * tm.MaxMarks
          OR pKind = 'mock' AND tm.TestType LIKE '%Mock%')
   ORDER BY tm.StudentId, tm.TestDate, tm.Subject;
END //

-- One row a student a day of month pMonthId (or of every marked day when pMonthId is 0): the
-- class attendance as Morning, the period attendance as Afteroon, the hostel attendance as
-- evening (P / A / L), the working state of the day and the month's attendance remark.
CREATE OR REPLACE PROCEDURE ptcsms.TMAttendanceDays(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pStudents LONGTEXT, IN pMonthId INT)
BEGIN
  DECLARE vFrom DATE DEFAULT IF(IFNULL(pMonthId, 0) = 0, '2000-01-01', ptcsms.MonthStart(pMonthId));
  DECLARE vTo DATE DEFAULT IF(IFNULL(pMonthId, 0) = 0, CURDATE(), ptcsms.MonthStart(pMonthId) + INTERVAL 1 MONTH - INTERVAL 1 DAY);
  SELECT s.StudentMasterId AS StudentId, s.StudentName, IFNULL(s.RollNo, 0) AS RollNo,
         MAX(IF(a.AttendanceType = 'Class', CASE WHEN a.Persent = 1 THEN 'P' WHEN a.Absent = 1 THEN 'A' WHEN a.`Leave` = 1 THEN 'L' END, NULL)) AS Morning,
         MAX(IF(a.AttendanceType = 'Period', CASE WHEN a.Absent = 1 THEN 'A' WHEN a.`Leave` = 1 THEN 'L' WHEN a.Persent = 1 THEN 'P' END, NULL)) AS Afteroon,
         MAX(IF(a.AttendanceType = 'Hostel', CASE WHEN a.Persent = 1 THEN 'P' WHEN a.Absent = 1 THEN 'A' WHEN a.`Leave` = 1 THEN 'L' END, NULL)) AS evening,
         IF(MAX(a.Holiday) = 1, 'Holiday', 'Working') AS WorkingStatus,
         MAX(a.AttendanceType = 'Class' AND a.Persent = 1) AS PresentStatus, MAX(a.AttendanceType = 'Class' AND a.Absent = 1) AS AbsentStatus,
         MAX(a.AttendanceType = 'Class' AND a.`Leave` = 1) AS LeaveStatus,
         SUM(a.Persent = 1) AS GreenEntries, SUM(a.Absent = 1) AS RedEntries, c.ClassName, sec.SectionName,
         MONTH(a.AttendanceDate) AS Month, MONTHNAME(a.AttendanceDate) AS MonthName, DAYNAME(a.AttendanceDate) AS DayName,
         DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS `Date`,
         (SELECT ar.AttendanceRemarks FROM ptcsms.AppraisalRemarks ar WHERE ar.StudentId = s.StudentMasterId AND ar.MonthId = MONTH(a.AttendanceDate)) AS Remarks,
         (SELECT COUNT(DISTINCT x.AttendanceDate) FROM ralvinex.StudentAttendance x WHERE x.StudentId = s.StudentMasterId AND x.LateCommer = 1
             AND x.AttendanceDate BETWEEN vFrom AND vTo) AS TotalLateDay,
         MONTH(a.AttendanceDate) AS inWhichMonth, IF(a.AttendanceDate < MAKEDATE(YEAR(CURDATE()), 1) + INTERVAL (MONTH(CURDATE()) - 1) MONTH, 1, 0) AS isold
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    JOIN ralvinex.StudentAttendance a ON a.StudentId = s.StudentMasterId AND a.AttendanceDate BETWEEN vFrom AND vTo
   WHERE s.BranchId = pBranchId AND (IFNULL(pClassId, 0) = 0 OR s.ClassId = pClassId) AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
     AND ptcsms.InStudentList(pStudents, s.StudentMasterId)
   GROUP BY s.StudentMasterId, a.AttendanceDate
   ORDER BY s.StudentMasterId, a.AttendanceDate;
END //

-- Per student and month: days present, absent, on leave, holidays, late days and the late fine
-- (late days x the branch's ptcsms.LateFineSetting.Fine) of the class attendance.
CREATE OR REPLACE PROCEDURE ptcsms.TMAttendanceTotals(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pStudents LONGTEXT, IN pMonthId INT)
BEGIN
  DECLARE vFrom DATE DEFAULT IF(IFNULL(pMonthId, 0) = 0, '2000-01-01', ptcsms.MonthStart(pMonthId));
  DECLARE vTo DATE DEFAULT IF(IFNULL(pMonthId, 0) = 0, CURDATE(), ptcsms.MonthStart(pMonthId) + INTERVAL 1 MONTH - INTERVAL 1 DAY);
  SELECT a.StudentId AS Studentid, MONTHNAME(MIN(a.AttendanceDate)) AS Month, MONTH(MIN(a.AttendanceDate)) AS MonthId,
         SUM(a.Persent) AS Present, SUM(a.Absent) AS Absent, SUM(a.`Leave`) AS `leave`, SUM(a.Holiday) AS holiday,
         SUM(a.LateCommer) AS LateDays, SUM(a.LateCommer) * IFNULL(MAX(f.Fine), 0) AS LateFine
    FROM ralvinex.StudentAttendance a
    JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId
    LEFT JOIN ptcsms.LateFineSetting f ON f.BranchId = s.BranchId
   WHERE a.AttendanceType = 'Class' AND s.BranchId = pBranchId AND a.AttendanceDate BETWEEN vFrom AND vTo
     AND (IFNULL(pClassId, 0) = 0 OR s.ClassId = pClassId) AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
     AND ptcsms.InStudentList(pStudents, s.StudentMasterId)
   GROUP BY a.StudentId, YEAR(a.AttendanceDate), MONTH(a.AttendanceDate)
   ORDER BY a.StudentId, MIN(a.AttendanceDate);
END //

-- The appraisal remarks of the students for pMonthId.
CREATE OR REPLACE PROCEDURE ptcsms.TMRemarks(IN pBranchId INT, IN pStudents LONGTEXT, IN pMonthId INT)
BEGIN
  SELECT ar.Id, ar.MonthId AS Monthid, DATE_FORMAT(ar.CreatedOn, '%d-%m-%Y') AS uploaddate, ar.CreatedBy AS createdby, ar.Appraisal,
         ar.BehaviourRemarks, ar.SelfAssessmentBasedRemarks, ar.NextMonthTargetRemarks, ar.NextMonthTarget, ar.Punishment,
         ar.AttendanceRemarks, ar.StudentId AS Studentid, ar.BranchId
    FROM ptcsms.AppraisalRemarks ar
   WHERE ar.BranchId = pBranchId AND ar.MonthId = pMonthId AND ptcsms.InStudentList(pStudents, ar.StudentId)
   ORDER BY ar.StudentId;
END //

-- Per student, subject and month: the tests taken, their titles and the average marks; then the
-- school; then the class attendance of each month.
CREATE OR REPLACE PROCEDURE ptcsms.GetTestMarksStudentList3(IN BranchId VARCHAR(20), IN ClassId VARCHAR(20), IN SectionId VARCHAR(20), IN studentId LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT tm.StudentId AS Studentid, s.StudentName, s.FatherName, s.ImagePath, IFNULL(s.RollNo, 0) AS RollNo, s.EnrollmentNo, s.AdmissionNumber,
         c.ClassName, s.MobileNo1, sec.SectionName, tm.Subject, GROUP_CONCAT(DISTINCT tm.Title ORDER BY tm.TestDate SEPARATOR ', ') AS Title,
         COUNT(*) AS TestCount, ROUND(AVG(ptcsms.TMInt(tm.MarksObtain))) AS AvgMarks,
         GROUP_CONCAT(DISTINCT NULLIF(tm.remarks, '') SEPARATOR ', ') AS remarks, MONTH(tm.TestDate) AS Month, MONTHNAME(MIN(tm.TestDate)) AS MonthName
    FROM ptcsms.TestMarks tm
    JOIN dbo.StudentMaster s ON s.StudentMasterId = tm.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = tm.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = tm.SectionId
   WHERE tm.BranchId = ptcsms.TMInt(BranchId) AND (ptcsms.TMInt(ClassId) = 0 OR tm.ClassId = ptcsms.TMInt(ClassId))
     AND (ptcsms.TMInt(SectionId) = 0 OR tm.SectionId = ptcsms.TMInt(SectionId)) AND ptcsms.InStudentList(studentId, tm.StudentId)
   GROUP BY tm.StudentId, tm.Subject, YEAR(tm.TestDate), MONTH(tm.TestDate)
   ORDER BY tm.StudentId, MIN(tm.TestDate), tm.Subject;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No Record exist');
  CALL ptcsms.TMSchool(ptcsms.TMInt(BranchId));
  CALL ptcsms.TMAttendanceTotals(ptcsms.TMInt(BranchId), ptcsms.TMInt(ClassId), ptcsms.TMInt(SectionId), studentId, 0);
END //

-- The marks of month MonthId, the school, and per student and subject the tests and average.
CREATE OR REPLACE PROCEDURE ptcsms.GetStudentsTestRecord(IN BranchId VARCHAR(20), IN ClassId VARCHAR(20), IN SectionId VARCHAR(20), IN studentId LONGTEXT,
  IN MonthId VARCHAR(10), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMRecord(ptcsms.TMInt(BranchId), ptcsms.TMInt(ClassId), ptcsms.TMInt(SectionId), studentId, ptcsms.TMInt(MonthId));
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No Record exist');
  CALL ptcsms.TMSchool(ptcsms.TMInt(BranchId));
  SELECT tm.StudentId AS Studentid, tm.Subject, COUNT(*) AS TestCount, ROUND(AVG(ptcsms.TMInt(tm.MarksObtain)), 2) AS AvgMarks,
         MONTHNAME(MIN(tm.TestDate)) AS MonthName, MONTH(MIN(tm.TestDate)) AS Month
    FROM ptcsms.TestMarks tm
   WHERE tm.BranchId = ptcsms.TMInt(BranchId) AND (ptcsms.TMInt(ClassId) = 0 OR tm.ClassId = ptcsms.TMInt(ClassId))
     AND (ptcsms.TMInt(SectionId) = 0 OR tm.SectionId = ptcsms.TMInt(SectionId)) AND ptcsms.InStudentList(studentId, tm.StudentId)
     AND (ptcsms.TMInt(MonthId) = 0 OR tm.TestDate >= ptcsms.MonthStart(ptcsms.TMInt(MonthId))
          AND tm.TestDate < ptcsms.MonthStart(ptcsms.TMInt(MonthId)) + INTERVAL 1 MONTH)
   GROUP BY tm.StudentId, tm.Subject
   ORDER BY tm.StudentId, tm.Subject;
END //

CREATE OR REPLACE PROCEDURE ptcsms.GetMonthlyAttendance9feb2023(IN BranchId VARCHAR(20), IN ClassId VARCHAR(20), IN SectionId VARCHAR(20), IN studentId LONGTEXT,
  IN MonthId VARCHAR(10), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMAttendanceDays(ptcsms.TMInt(BranchId), ptcsms.TMInt(ClassId), ptcsms.TMInt(SectionId), studentId, ptcsms.TMInt(MonthId));
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No Record exist');
  CALL ptcsms.TMSchool(ptcsms.TMInt(BranchId));
  CALL ptcsms.TMAttendanceTotals(ptcsms.TMInt(BranchId), ptcsms.TMInt(ClassId), ptcsms.TMInt(SectionId), studentId, ptcsms.TMInt(MonthId));
END //

-- Sets the late fine (a late day) of BranchId.
CREATE OR REPLACE PROCEDURE dbo.UpdateLateFine(IN BranchId INT, IN Fine INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(BranchId, 0) = 0 OR Fine IS NULL OR Fine < 0 THEN
    SET Rcode = 0, Rmessage = 'Branch and a fine of 0 or more are required';
  ELSE
    INSERT INTO ptcsms.LateFineSetting (BranchId, Fine) VALUES (BranchId, Fine)
      ON DUPLICATE KEY UPDATE Fine = VALUES(Fine), UpdatedOn = NOW();
    SET Rcode = 1, Rmessage = 'Late fine updated successfully';
  END IF;
  SELECT f.BranchId, f.Fine FROM ptcsms.LateFineSetting f WHERE f.BranchId = BranchId;
END //

-- The subject attendance entries of a class / section.
CREATE OR REPLACE PROCEDURE ptcsms.TMSubjectAttendance(IN pBranchId INT, IN pClassId INT, IN pSectionId INT)
BEGIN
  SELECT sa.Id, sa.StudentId, sa.Subject, sa.MonthName, DATE_FORMAT(sa.SentDate, '%d-%m-%Y') AS SentDate, sa.TotalDays, sa.AttendanceTheory,
         sa.AttendancePractical, DATE_FORMAT(sa.CreatedOn, '%d-%m-%Y') AS uploaddate, sa.BranchId, sa.IsDisplayOnApp, sa.ClassId, sa.SectionId, sa.SubjectId
    FROM ptcsms.SubjectAttendance sa
   WHERE sa.BranchId = pBranchId AND sa.ClassId = pClassId AND (IFNULL(pSectionId, 0) = 0 OR sa.SectionId = pSectionId)
   ORDER BY sa.StudentId, sa.SentDate, sa.Subject;
END //

-- Saves the subject attendance of tpAttendance (StudentId, MonthName, Subject, SubjectId, SentDate,
-- TotalDays, AttendancePractical, AttendanceTheory; a student's entry of the same subject and month
-- is replaced) and lists the class / section's entries.
CREATE OR REPLACE PROCEDURE ptcsms.SaveAttendance(IN BranchId INT, IN IsDisplayOnApp INT, IN SectionId INT, IN ClassId INT, IN CreatedBy INT,
  IN ipAddress VARCHAR(50), IN tpAttendance LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT DEFAULT 0;
  CREATE OR REPLACE TEMPORARY TABLE ptcsms.tmpSa AS
    SELECT ptcsms.TMInt(j.StudentId) AS StudentId, j.MonthName, j.Subject, ptcsms.TMInt(j.SubjectId) AS SubjectId, ptcsms.TMDate(j.SentDate) AS SentDate,
           j.TotalDays, j.AttendancePractical, j.AttendanceTheory
      FROM JSON_TABLE(IFNULL(tpAttendance, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', MonthName VARCHAR(20) PATH '$.MonthName',
           Subject VARCHAR(200) PATH '$.Subject', SubjectId VARCHAR(20) PATH '$.SubjectId', SentDate VARCHAR(40) PATH '$.SentDate',
           TotalDays VARCHAR(20) PATH '$.TotalDays', AttendancePractical VARCHAR(20) PATH '$.AttendancePractical',
           AttendanceTheory VARCHAR(20) PATH '$.AttendanceTheory')) j;
  IF EXISTS (SELECT 1 FROM ptcsms.tmpSa t WHERE ptcsms.TMInt(t.AttendanceTheory) + ptcsms.TMInt(t.AttendancePractical) > ptcsms.TMInt(t.TotalDays)) THEN
    SET Rcode = 0, Rmessage = 'Attendance cannot be more than total days';
  ELSE
    DELETE sa FROM ptcsms.SubjectAttendance sa JOIN ptcsms.tmpSa t ON t.StudentId = sa.StudentId AND t.SubjectId = sa.SubjectId AND t.MonthName = sa.MonthName
     WHERE sa.BranchId = BranchId;
    INSERT INTO ptcsms.SubjectAttendance (BranchId, ClassId, SectionId, StudentId, SubjectId, Subject, MonthName, SentDate, TotalDays,
                                          AttendanceTheory, AttendancePractical, IsDisplayOnApp, CreatedBy, IPAddress)
    SELECT BranchId, s.ClassId, s.SectionId, t.StudentId, t.SubjectId, t.Subject, t.MonthName, t.SentDate, t.TotalDays, t.AttendanceTheory,
           t.AttendancePractical, IFNULL(IsDisplayOnApp, 0), CreatedBy, ipAddress
      FROM ptcsms.tmpSa t JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId AND s.BranchId = BranchId;
    SET vCount = ROW_COUNT();
    IF vCount > 0 THEN SET Rcode = 1, Rmessage = 'Attendance saved successfully';
    ELSE SET Rcode = 0, Rmessage = 'No attendance to save'; END IF;
  END IF;
  DROP TEMPORARY TABLE IF EXISTS ptcsms.tmpSa;
  CALL ptcsms.TMSubjectAttendance(BranchId, ClassId, SectionId);
END //

-- The students with each subject attendance entry they have (none: one row with empty entry
-- columns), the class subjects, and the entries.
CREATE OR REPLACE PROCEDURE ptcsms.GetStudentForAttendanceEntry(IN ClassId INT, IN SectionId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ImagePath, s.FatherName, c.ClassName, s.ClassId AS classId, sec.SectionName, s.SectionId,
         s.MobileNo1, s.MobileNo2, s.UsedApp, s.UsedSMS, s.UsedApp AS PTCSMS, IFNULL(s.RollNo, 0) AS RollNo, s.EnrollmentNo,
         sa.Subject, sa.MonthName, DATE_FORMAT(sa.SentDate, '%d-%m-%Y') AS SentDate, sa.TotalDays, sa.AttendanceTheory, sa.AttendancePractical,
         sa.IsDisplayOnApp, sa.SubjectId
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN ptcsms.SubjectAttendance sa ON sa.StudentId = s.StudentMasterId
   WHERE s.BranchId = BranchId AND s.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId) AND s.IsActive = 1
   ORDER BY CAST(IFNULL(s.RollNo, 0) AS UNSIGNED), s.StudentMasterId, sa.SentDate;
  CALL ptcsms.TMSubjects(ClassId, 0);
  CALL ptcsms.TMSubjectAttendance(BranchId, ClassId, SectionId);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The weak marks (below 40 %) and the mock test marks of the students in month MonthId.
CREATE OR REPLACE PROCEDURE ptcsms.GetScoreTestRecord(IN BranchId VARCHAR(20), IN studentId LONGTEXT, IN MonthId VARCHAR(10), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMScoreRows(ptcsms.TMInt(BranchId), 0, 0, studentId, ptcsms.TMInt(MonthId), 'weak');
  CALL ptcsms.TMScoreRows(ptcsms.TMInt(BranchId), 0, 0, studentId, ptcsms.TMInt(MonthId), 'mock');
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: save (the appraisal of studentId for MonthId; saved again it is replaced), get.
-- Both list the student's appraisal of the month.
CREATE OR REPLACE PROCEDURE ptcsms.SaveRentatiaAppraisalRemarks(IN BranchId INT, IN studentId INT, IN Action VARCHAR(20), IN Punishment TEXT,
  IN NextMonthTarget TEXT, IN NextMonthTargetRemarks TEXT, IN SelfAssessmentBasedRemarks TEXT, IN BehaviourRemarks TEXT, IN Appraisal TEXT,
  IN createdby INT, IN MonthId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'save' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = studentId AND s.BranchId = BranchId) OR IFNULL(MonthId, 0) NOT BETWEEN 1 AND 12 THEN
      SET Rcode = 0, Rmessage = 'Student and month are required';
    ELSE
      INSERT INTO ptcsms.AppraisalRemarks (BranchId, StudentId, MonthId, Punishment, NextMonthTarget, NextMonthTargetRemarks,
                                           SelfAssessmentBasedRemarks, BehaviourRemarks, Appraisal, CreatedBy)
      VALUES (BranchId, studentId, MonthId, Punishment, NextMonthTarget, NextMonthTargetRemarks, SelfAssessmentBasedRemarks, BehaviourRemarks, Appraisal, createdby)
      ON DUPLICATE KEY UPDATE Punishment = VALUES(Punishment), NextMonthTarget = VALUES(NextMonthTarget),
         NextMonthTargetRemarks = VALUES(NextMonthTargetRemarks), SelfAssessmentBasedRemarks = VALUES(SelfAssessmentBasedRemarks),
         BehaviourRemarks = VALUES(BehaviourRemarks), Appraisal = VALUES(Appraisal), CreatedBy = VALUES(CreatedBy);
      SET Rcode = 1, Rmessage = 'Appraisal saved successfully';
    END IF;
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  CALL ptcsms.TMRemarks(BranchId, JSON_ARRAY(JSON_OBJECT('studentId', studentId)), MonthId);
END //

-- The attendance remark of Studentid for MonthId (saved again it is replaced).
CREATE OR REPLACE PROCEDURE ptcsms.SaveRentatiaAttendenceRemarks(IN BranchId INT, IN Studentid INT, IN Remarks TEXT, IN createdby INT, IN MonthId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = Studentid AND s.BranchId = BranchId) OR IFNULL(MonthId, 0) NOT BETWEEN 1 AND 12 THEN
    SET Rcode = 0, Rmessage = 'Student and month are required';
  ELSE
    INSERT INTO ptcsms.AppraisalRemarks (BranchId, StudentId, MonthId, AttendanceRemarks, CreatedBy)
    VALUES (BranchId, Studentid, MonthId, Remarks, createdby)
    ON DUPLICATE KEY UPDATE AttendanceRemarks = VALUES(AttendanceRemarks);
    SET Rcode = 1, Rmessage = 'Remarks saved successfully';
  END IF;
END //

-- Action: save (a target of StudentId for MonthId: SubjectId, Topic, Marks, Remarks, Date),
-- get (the student's targets of the month), delete (target AppraisalID).
CREATE OR REPLACE PROCEDURE dbo.AppraisalTargetofMonthProc(IN StudentId INT, IN Action VARCHAR(20), IN MonthId INT, IN SubjectId INT, IN Topic VARCHAR(500),
  IN Marks VARCHAR(20), IN Remarks TEXT, IN `Date` VARCHAR(30), IN AppraisalID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'delete' THEN
    DELETE t FROM dbo.AppraisalTargetofMonth t WHERE t.AppraisalID = AppraisalID;
    IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Target deleted successfully';
    ELSE SET Rcode = 0, Rmessage = 'Target not found'; END IF;
  ELSE
    IF Action = 'save' THEN
      IF IFNULL(StudentId, 0) = 0 OR IFNULL(MonthId, 0) NOT BETWEEN 1 AND 12 OR IFNULL(Topic, '') = '' THEN
        SET Rcode = 0, Rmessage = 'Student, month and topic are required';
      ELSE
        INSERT INTO dbo.AppraisalTargetofMonth (StudentId, MonthId, SubjectId, Topic, Marks, Remarks, `Date`)
        VALUES (StudentId, MonthId, SubjectId, Topic, Marks, Remarks, IFNULL(ptcsms.TMDate(`Date`), CURDATE()));
        SET Rcode = 1, Rmessage = 'Target saved successfully';
      END IF;
    ELSE
      SET Rcode = 1, Rmessage = 'Success';
    END IF;
    SELECT t.AppraisalID, t.StudentId, t.MonthId, t.SubjectId, sub.SubjectName, t.Topic, t.Marks, t.Remarks, DATE_FORMAT(t.`Date`, '%d-%m-%Y') AS `Date`
      FROM dbo.AppraisalTargetofMonth t LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = t.SubjectId
     WHERE t.StudentId = StudentId AND t.MonthId = MonthId
     ORDER BY t.AppraisalID;
  END IF;
END //

-- Action: save (the self assessment of StudentId for MonthId; saved again it is replaced), get.
CREATE OR REPLACE PROCEDURE dbo.SelfAssessmentAndBehaviourProc(IN StudentId INT, IN Action VARCHAR(20), IN MonthId INT, IN SelfSatisfaction INT,
  IN UnSatisfaction TEXT, IN StudyHours VARCHAR(20), IN TotalDays VARCHAR(20), IN Behaviour TEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'save' THEN
    IF IFNULL(StudentId, 0) = 0 OR IFNULL(MonthId, 0) NOT BETWEEN 1 AND 12 THEN
      SET Rcode = 0, Rmessage = 'Student and month are required';
    ELSE
      INSERT INTO dbo.SelfAssessmentAndBehaviour (StudentId, MonthId, SelfSatisfaction, UnSatisfaction, StudyHours, TotalDays, Behaviour)
      VALUES (StudentId, MonthId, SelfSatisfaction, UnSatisfaction, StudyHours, TotalDays, Behaviour)
      ON DUPLICATE KEY UPDATE SelfSatisfaction = VALUES(SelfSatisfaction), UnSatisfaction = VALUES(UnSatisfaction), StudyHours = VALUES(StudyHours),
         TotalDays = VALUES(TotalDays), Behaviour = VALUES(Behaviour);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    END IF;
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT b.Id, b.StudentId, b.MonthId, b.SelfSatisfaction, b.UnSatisfaction, b.StudyHours, b.TotalDays, b.Behaviour
    FROM dbo.SelfAssessmentAndBehaviour b WHERE b.StudentId = StudentId AND b.MonthId = MonthId;
END //

-- Records that Studentid was shifted in MonthId (Remarks: why); the monthly marks sheet marks
-- the month's marks as after a shift (ShiftDiifer).
CREATE OR REPLACE PROCEDURE ptcsms.SaveGetShiftStudentRentatiaRecord(IN Branchid INT, IN Studentid INT, IN Remarks TEXT, IN MonthId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = Studentid AND s.BranchId = Branchid) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSE
    DELETE sh FROM ptcsms.ShiftStudentRecord sh WHERE sh.StudentId = Studentid AND sh.MonthId = MonthId;
    INSERT INTO ptcsms.ShiftStudentRecord (BranchId, StudentId, MonthId, Remarks) VALUES (Branchid, Studentid, MonthId, Remarks);
    SET Rcode = 1, Rmessage = 'Saved successfully';
  END IF;
END //

-- The school, every marks row, the daily attendance, the monthly attendance totals and the self
-- assessments of the students.
CREATE OR REPLACE PROCEDURE ptcsms.GetGrowthReport(IN BranchId VARCHAR(20), IN ClassId VARCHAR(20), IN SectionId VARCHAR(20), IN studentId LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMSchool(ptcsms.TMInt(BranchId));
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Branch not found');
  CALL ptcsms.TMRecord(ptcsms.TMInt(BranchId), ptcsms.TMInt(ClassId), ptcsms.TMInt(SectionId), studentId, 0);
  CALL ptcsms.TMAttendanceDays(ptcsms.TMInt(BranchId), ptcsms.TMInt(ClassId), ptcsms.TMInt(SectionId), studentId, 0);
  CALL ptcsms.TMAttendanceTotals(ptcsms.TMInt(BranchId), ptcsms.TMInt(ClassId), ptcsms.TMInt(SectionId), studentId, 0);
  SELECT b.StudentId, b.MonthId, b.SelfSatisfaction, b.UnSatisfaction, b.StudyHours, b.TotalDays, b.Behaviour
    FROM dbo.SelfAssessmentAndBehaviour b JOIN dbo.StudentMaster s ON s.StudentMasterId = b.StudentId
   WHERE s.BranchId = ptcsms.TMInt(BranchId) AND (ptcsms.TMInt(ClassId) = 0 OR s.ClassId = ptcsms.TMInt(ClassId))
     AND (ptcsms.TMInt(SectionId) = 0 OR s.SectionId = ptcsms.TMInt(SectionId)) AND ptcsms.InStudentList(studentId, b.StudentId)
   ORDER BY b.StudentId, b.MonthId;
END //

-- The monthly appraisal sheet of the students for MonthId: daily attendance, marks rows, appraisal
-- remarks, attendance totals (a), targets (b) and self assessments (c).
CREATE OR REPLACE PROCEDURE ptcsms.TMAppraisalSheet(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pStudents LONGTEXT, IN pMonthId INT, IN pClass INT)
BEGIN
  CALL ptcsms.TMAttendanceDays(pBranchId, pClassId, pSectionId, pStudents, pMonthId);
  IF pClass = 1 THEN
    CALL ptcsms.TMScoreRows(pBranchId, pClassId, pSectionId, pStudents, pMonthId, 'all');
  ELSE
    CALL ptcsms.TMRecord(pBranchId, pClassId, pSectionId, pStudents, pMonthId);
  END IF;
  CALL ptcsms.TMRemarks(pBranchId, pStudents, pMonthId);
  CALL ptcsms.TMAttendanceTotals(pBranchId, pClassId, pSectionId, pStudents, pMonthId);
  SELECT t.AppraisalID, t.StudentId, t.MonthId, t.SubjectId, sub.SubjectName, t.Topic, t.Marks, t.Remarks, DATE_FORMAT(t.`Date`, '%d-%m-%Y') AS `Date`
    FROM dbo.AppraisalTargetofMonth t JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = t.SubjectId
   WHERE s.BranchId = pBranchId AND (IFNULL(pClassId, 0) = 0 OR s.ClassId = pClassId) AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
     AND ptcsms.InStudentList(pStudents, t.StudentId) AND t.MonthId = pMonthId
   ORDER BY t.StudentId, t.AppraisalID;
  SELECT b.StudentId, b.MonthId, b.SelfSatisfaction, b.UnSatisfaction, b.StudyHours, b.TotalDays, b.Behaviour
    FROM dbo.SelfAssessmentAndBehaviour b JOIN dbo.StudentMaster s ON s.StudentMasterId = b.StudentId
   WHERE s.BranchId = pBranchId AND (IFNULL(pClassId, 0) = 0 OR s.ClassId = pClassId) AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
     AND ptcsms.InStudentList(pStudents, b.StudentId) AND b.MonthId = pMonthId
   ORDER BY b.StudentId;
END //

CREATE OR REPLACE PROCEDURE ptcsms.GetMonthlyAppraisalSheet2(IN BranchId VARCHAR(20), IN ClassId VARCHAR(20), IN SectionId VARCHAR(20), IN studentId LONGTEXT,
  IN MonthId VARCHAR(10), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMAppraisalSheet(ptcsms.TMInt(BranchId), ptcsms.TMInt(ClassId), ptcsms.TMInt(SectionId), studentId, ptcsms.TMInt(MonthId), 0);
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE ptcsms.GetMonthlyAppraisalSheetclass(IN BranchId VARCHAR(20), IN ClassId VARCHAR(20), IN SectionId VARCHAR(20), IN studentId LONGTEXT,
  IN MonthId VARCHAR(10), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMAppraisalSheet(ptcsms.TMInt(BranchId), ptcsms.TMInt(ClassId), ptcsms.TMInt(SectionId), studentId, ptcsms.TMInt(MonthId), 1);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ======================================================================
-- Subject-wise result analysis
-- ======================================================================
-- Saves the rows of tpSubResultAnalysis (StudentId, SubjectId, Exam, GrandTotal, Percentage,
-- BranchId, CreatedBy, ClassId, SectionId); a student's result of the same subject and exam is replaced.
CREATE OR REPLACE PROCEDURE reportcard.SaveSubjectWiseResultAnalysis(IN tpSubResultAnalysis LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO reportcard.SubjectWiseResultAnalysis (BranchId, ClassId, SectionId, StudentId, SubjectId, Exam, GrandTotal, Percentage, CreatedBy)
  SELECT ptcsms.TMInt(j.BranchId), ptcsms.TMInt(j.ClassId), ptcsms.TMInt(j.SectionId), ptcsms.TMInt(j.StudentId), ptcsms.TMInt(j.SubjectId),
         j.Exam, j.GrandTotal, j.Percentage, ptcsms.TMInt(j.CreatedBy)
    FROM JSON_TABLE(IFNULL(tpSubResultAnalysis, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', SubjectId VARCHAR(20) PATH '$.SubjectId',
         Exam VARCHAR(200) PATH '$.Exam', GrandTotal VARCHAR(20) PATH '$.GrandTotal', Percentage VARCHAR(20) PATH '$.Percentage',
         BranchId VARCHAR(20) PATH '$.BranchId', CreatedBy VARCHAR(20) PATH '$.CreatedBy', ClassId VARCHAR(20) PATH '$.ClassId',
         SectionId VARCHAR(20) PATH '$.SectionId')) j
   WHERE ptcsms.TMInt(j.StudentId) > 0 AND ptcsms.TMInt(j.SubjectId) > 0 AND IFNULL(j.Exam, '') <> ''
  ON DUPLICATE KEY UPDATE GrandTotal = VALUES(GrandTotal), Percentage = VALUES(Percentage), BranchId = VALUES(BranchId),
     ClassId = VALUES(ClassId), SectionId = VALUES(SectionId), CreatedBy = VALUES(CreatedBy);
  IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Result analysis saved successfully';
  ELSE SET Rcode = 0, Rmessage = 'No result to save'; END IF;
END //

-- The school; each student's results of SubjectId by exam (A); per exam the students, the
-- average, highest and lowest percentage and those at 33 % or more (B).
CREATE OR REPLACE PROCEDURE reportcard.GetSubjectWiseResultAnalysis(IN BranchId INT, IN SectionId INT, IN ClassId INT, IN SubjectId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ptcsms.TMSchool(BranchId);
  SELECT r.StudentId, s.StudentName, IFNULL(s.RollNo, 0) AS RollNo, c.ClassName, sec.SectionName, sub.SubjectName, r.Exam, r.GrandTotal, r.Percentage
    FROM reportcard.SubjectWiseResultAnalysis r
    JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = r.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = r.SectionId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = r.SubjectId
   WHERE r.BranchId = BranchId AND r.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR r.SectionId = SectionId) AND r.SubjectId = SubjectId
   ORDER BY CAST(IFNULL(s.RollNo, 0) AS UNSIGNED), r.StudentId, r.Exam;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No Record exist');
  SELECT r.Exam, COUNT(*) AS Students, ROUND(AVG(ptcsms.TMInt(r.Percentage)), 2) AS AveragePercentage,
         MAX(ptcsms.TMInt(r.Percentage)) AS HighestPercentage, MIN(ptcsms.TMInt(r.Percentage)) AS LowestPercentage,
         SUM(ptcsms.TMInt(r.Percentage) >= 33) AS Passed
    FROM reportcard.SubjectWiseResultAnalysis r
   WHERE r.BranchId = BranchId AND r.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR r.SectionId = SectionId) AND r.SubjectId = SubjectId
   GROUP BY r.Exam ORDER BY r.Exam;
END //

-- ======================================================================
-- Test types of schools
-- ======================================================================
-- Action: get (the active test types with whether SchoolId has them, AssignId), save (assigns
-- the test types of TestTypeTVP rows SchoolId, TestTypeId; one already assigned stays as it is),
-- deactivate (ends the assignments AssignIds, a comma list, of SchoolId).
CREATE OR REPLACE PROCEDURE fee.AssignTestTypeToBranch(IN Action VARCHAR(20), IN AssignIds VARCHAR(4000), IN SchoolId INT, IN TestTypeTVP LONGTEXT,
  IN CreatedBy BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vSchool INT DEFAULT SchoolId;
  IF Action = 'save' THEN
    INSERT INTO fee.AssignTestType (SchoolId, TestTypeId, CreatedBy)
    SELECT DISTINCT ptcsms.TMInt(j.SchoolId), ptcsms.TMInt(j.TestTypeId), CreatedBy
      FROM JSON_TABLE(IFNULL(TestTypeTVP, '[]'), '$[*]' COLUMNS (SchoolId VARCHAR(20) PATH '$.SchoolId', TestTypeId VARCHAR(20) PATH '$.TestTypeId')) j
      JOIN fee.TestTypeMaster tt ON tt.TestTypeId = ptcsms.TMInt(j.TestTypeId) AND tt.IsActive = 1
     WHERE NOT EXISTS (SELECT 1 FROM fee.AssignTestType a WHERE a.SchoolId = ptcsms.TMInt(j.SchoolId) AND a.TestTypeId = tt.TestTypeId AND a.IsActive = 1);
    IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Test type assigned successfully';
    ELSE SET Rcode = 0, Rmessage = 'Test type already assigned'; END IF;
    SET vSchool = (SELECT ptcsms.TMInt(JSON_UNQUOTE(JSON_EXTRACT(TestTypeTVP, '$[0].SchoolId'))));
  ELSEIF Action = 'deactivate' THEN
    UPDATE fee.AssignTestType a SET a.IsActive = 0
     WHERE a.SchoolId = SchoolId AND FIND_IN_SET(a.AssignId, REPLACE(IFNULL(AssignIds, ''), ' ', '')) > 0 AND a.IsActive = 1;
    IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Test type deactivated successfully';
    ELSE SET Rcode = 0, Rmessage = 'Assigned test type not found'; END IF;
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT tt.TestTypeId, tt.TestTypeName, vSchool AS SchoolId, a.AssignId, IF(a.AssignId IS NULL, 0, 1) AS IsAssigned
    FROM fee.TestTypeMaster tt
    LEFT JOIN fee.AssignTestType a ON a.TestTypeId = tt.TestTypeId AND a.SchoolId = vSchool AND a.IsActive = 1
   WHERE tt.IsActive = 1
   ORDER BY tt.TestTypeName;
END //

-- Action: get (every active test type and how many schools use it).
CREATE OR REPLACE PROCEDURE fee.TotalTestType(IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT tt.TestTypeId, tt.TestTypeName, COUNT(DISTINCT a.SchoolId) AS Schools
    FROM fee.TestTypeMaster tt LEFT JOIN fee.AssignTestType a ON a.TestTypeId = tt.TestTypeId AND a.IsActive = 1
   WHERE tt.IsActive = 1
   GROUP BY tt.TestTypeId ORDER BY tt.TestTypeName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No test type found');
END //
DELIMITER ;
