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
-- One homework a section (what was sent), and to whom it went.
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
  IPAddress VARCHAR(50) NULL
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
