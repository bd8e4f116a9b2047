-- Parent app: what a parent sees of a child (attendance, circulars, homework, gallery,
-- indiscipline, test marks, transport, leave, assignments, birthdays). It reads the tables the
-- other parts store; its own tables hold only what nothing else holds.

-- A file that a teacher sends to a class/section (an assignment, homework sheet, ...) is a row of
-- ralvinex.FileMaster (db/RALVINEX-Other.sql, MultipleTypeFile).

-- The files a student sends back for a teacher's file (FileId); one GroupNo a sending.
CREATE TABLE IF NOT EXISTS parent.StudentAssignment (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  FileId INT NOT NULL,
  GroupNo INT NOT NULL DEFAULT 1,
  FilePath VARCHAR(1000) NOT NULL,
  FileType VARCHAR(20) NULL,
  FileTitle VARCHAR(500) NULL,
  FileDescription TEXT NULL,
  FileCategoryCode VARCHAR(50) NULL,
  IsChecked INT NOT NULL DEFAULT 0,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Gallery images and videos sent to students are ralvinex.Gallery (GalleryType Image / Video) and
-- ralvinex.GalleryStudent (db/RALVINEX-Other.sql).

-- A date sent as dd-MM-yyyy or yyyy-MM-dd (with or without a time).
CREATE OR REPLACE FUNCTION parent.ToDate(s VARCHAR(40)) RETURNS DATE DETERMINISTIC
  RETURN IF(NULLIF(TRIM(s), '') IS NULL, NULL,
            IF(s REGEXP '^[0-9]{4}-', DATE(LEFT(s, 10)), STR_TO_DATE(LEFT(s, 10), '%d-%m-%Y')));

-- The state of one attendance row, as the app shows it.
CREATE OR REPLACE FUNCTION parent.AttendanceText(Persent INT, Absent INT, LeaveDay INT, GameLeave INT, Holiday INT)
  RETURNS VARCHAR(20) DETERMINISTIC
  RETURN CASE WHEN Persent = 1 THEN 'Present' WHEN Absent = 1 THEN 'Absent' WHEN LeaveDay = 1 THEN 'Leave'
              WHEN GameLeave = 1 THEN 'Game Leave' WHEN Holiday = 1 THEN 'Holiday' ELSE 'Pending' END;

-- The file type of a path: its extension.
CREATE OR REPLACE FUNCTION parent.FileTypeOf(p VARCHAR(1000)) RETURNS VARCHAR(20) DETERMINISTIC
  RETURN IF(LOCATE('.', p) > 0, LOWER(SUBSTRING_INDEX(p, '.', -1)), '');

-- Students with their class and section names.
CREATE OR REPLACE VIEW parent.StudentDetail AS
  SELECT s.StudentMasterId AS StudentId, s.BranchId, s.StudentName, s.FatherName, s.MotherName, s.ClassId, s.SectionId,
         c.ClassName, se.SectionName, IFNULL(s.RollNo, 0) AS RollNo, s.EnrollmentNo, s.AdmissionNumber,
         CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' ELSE '' END AS Gender,
         s.MobileNo1, s.ImagePath, s.DOB, s.AnniversaryDate, s.IsActive
    FROM dbo.StudentMaster s
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId;

DELIMITER //

-- ---------------------------------------------------------------- assignments
-- Saves the files (FilePath: [{FilePath}]) a student sends back for FileId as one group.
CREATE OR REPLACE PROCEDURE parent.proc_SaveAssignment(
  IN StudentId VARCHAR(20), IN FileId VARCHAR(20), IN FilePath LONGTEXT, IN FileTitle VARCHAR(500),
  IN FileDescription TEXT, IN FileCategoryCode VARCHAR(50), IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vGroup INT;
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM ralvinex.FileMaster f WHERE f.FileId = FileId) THEN
    SET Rcode = 0, Rmessage = 'Assignment not found';
  ELSE
    SELECT IFNULL(MAX(a.GroupNo), 0) + 1 INTO vGroup FROM parent.StudentAssignment a
     WHERE a.StudentId = StudentId AND a.FileId = FileId;
    INSERT INTO parent.StudentAssignment (StudentId, FileId, GroupNo, FilePath, FileType, FileTitle, FileDescription,
                                          FileCategoryCode, IpAddress)
    SELECT StudentId, FileId, vGroup, j.FilePath, parent.FileTypeOf(j.FilePath), FileTitle, FileDescription, FileCategoryCode, ipAddress
      FROM JSON_TABLE(FilePath, '$[*]' COLUMNS (FilePath VARCHAR(1000) PATH '$.FilePath')) j
     WHERE NULLIF(TRIM(j.FilePath), '') IS NOT NULL;
    SET Rcode = 1, Rmessage = 'Assignment uploaded successfully';
  END IF;
END //

-- One row a student and teacher's file: the student's files counted, with the file sent.
CREATE OR REPLACE PROCEDURE parent.AssignmentGroups(IN pFileId INT, IN pBranchId INT, IN pClassId INT, IN pSectionId INT,
  IN pSubjectId INT, IN pFrom DATE, IN pTo DATE)
BEGIN
  SELECT d.StudentId, d.StudentName, d.FatherName, d.ClassName, d.SectionName, d.RollNo,
         MIN(a.FilePath) AS StudentFilePath, a.FileId, f.FilePath AS AssignmentPath,
         DATE_FORMAT(MAX(a.UploadDate), '%d-%m-%Y %H:%i') AS StudentUploaddate,
         DATE_FORMAT(f.UploadDate, '%d-%m-%Y') AS AssignmentDate, f.FileTitle, f.FileDescription, COUNT(*) AS totalFile
    FROM parent.StudentAssignment a
    JOIN ralvinex.FileMaster f ON f.FileId = a.FileId
    JOIN parent.StudentDetail d ON d.StudentId = a.StudentId
   WHERE (pFileId IS NULL OR a.FileId = pFileId)
     AND (pBranchId IS NULL OR d.BranchId = pBranchId)
     AND (pClassId IS NULL OR d.ClassId = pClassId)
     AND (pSectionId IS NULL OR d.SectionId = pSectionId)
     AND (pSubjectId IS NULL OR f.SubjectId = pSubjectId)
     AND (pFrom IS NULL OR DATE(a.UploadDate) >= pFrom) AND (pTo IS NULL OR DATE(a.UploadDate) <= pTo)
   GROUP BY d.StudentId, d.StudentName, d.FatherName, d.ClassName, d.SectionName, d.RollNo, a.FileId,
            f.FilePath, f.UploadDate, f.FileTitle, f.FileDescription
   ORDER BY MAX(a.UploadDate) DESC, d.StudentName;
END //

-- Action: PAGELOAD (BranchId), DATE (all branches, FromDate-ToDate), BRANCH, CLASS, SECTION,
-- SUBJECT (each narrows the one before, within FromDate-ToDate).
CREATE OR REPLACE PROCEDURE ptcsms.GetStudentAssignmentinGroup(
  IN Action VARCHAR(20), IN ClassId INT, IN BranchId INT, IN SectionId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  IN SubjectId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF LOWER(Action) NOT IN ('pageload', 'date', 'branch', 'class', 'section', 'subject') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
    SELECT NULL AS StudentId FROM DUAL WHERE FALSE;
  ELSE
    CALL parent.AssignmentGroups(NULL, BranchId, ClassId, SectionId,
      IF(LOWER(Action) = 'subject', NULLIF(SubjectId, ''), NULL), parent.ToDate(FromDate), parent.ToDate(ToDate));
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
END //

CREATE OR REPLACE PROCEDURE ptcsms.GetStudentAssignmentinGroupByFileId(IN FileId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL parent.AssignmentGroups(FileId, NULL, NULL, NULL, NULL, NULL, NULL);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The files one student sent for FileId.
CREATE OR REPLACE PROCEDURE ptcsms.GetStudentAssignmentGroupList(IN FileId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.Id, a.FilePath, a.FileTitle, a.FileDescription, DATE_FORMAT(a.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate, a.FileType
    FROM parent.StudentAssignment a
   WHERE a.FileId = FileId AND a.StudentId = StudentId
   ORDER BY a.Id;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The students of the file's class (and section) who sent nothing for it.
CREATE OR REPLACE PROCEDURE ptcsms.GetStudentListNotReplyForAssignment(IN FileId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.StudentId, d.StudentName, d.FatherName, d.RollNo, d.ClassName, d.SectionName, d.AdmissionNumber,
         d.EnrollmentNo, d.Gender, d.MobileNo1, d.ImagePath
    FROM ralvinex.FileMaster f
    JOIN parent.StudentDetail d ON d.BranchId = f.BranchId AND d.ClassId = f.ClassId
                               AND (f.SectionId IS NULL OR d.SectionId = f.SectionId) AND d.IsActive = 1
   WHERE f.FileId = FileId
     AND NOT EXISTS (SELECT 1 FROM parent.StudentAssignment a WHERE a.FileId = f.FileId AND a.StudentId = d.StudentId)
   ORDER BY d.RollNo, d.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The files a student sent, with the number in each sending.
CREATE OR REPLACE PROCEDURE parent.StudentAssignmentFiles(IN pStudentId INT, IN pFileId INT, IN pFrom DATE, IN pTo DATE)
BEGIN
  SELECT a.Id, a.StudentId, a.FileId,
         (SELECT COUNT(*) FROM parent.StudentAssignment b WHERE b.StudentId = a.StudentId AND b.FileId = a.FileId AND b.GroupNo = a.GroupNo) AS FileCount,
         a.FileTitle, a.FileDescription, a.FilePath, a.FileType, CAST(a.GroupNo AS CHAR) AS GroupNo,
         DATE_FORMAT(a.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate
    FROM parent.StudentAssignment a
   WHERE (pStudentId IS NULL OR a.StudentId = pStudentId) AND (pFileId IS NULL OR a.FileId = pFileId)
     AND (pFrom IS NULL OR DATE(a.UploadDate) >= pFrom) AND (pTo IS NULL OR DATE(a.UploadDate) <= pTo)
   ORDER BY a.UploadDate DESC, a.Id;
END //

-- Action: PAGELOAD (all the student's files), BETWEENDATE (sent FromDate-ToDate).
CREATE OR REPLACE PROCEDURE parent.GetStudentSendAssignmentList(IN Action VARCHAR(20), IN StudentId INT, IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF LOWER(Action) NOT IN ('pageload', 'betweendate') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
    SELECT NULL AS Id FROM DUAL WHERE FALSE;
  ELSE
    CALL parent.StudentAssignmentFiles(StudentId, NULL, parent.ToDate(FromDate), parent.ToDate(ToDate));
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
END //

CREATE OR REPLACE PROCEDURE parent.getStudentUploadedAssignmentByFileIdandStudentId(IN StudentId INT, IN FileId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL parent.StudentAssignmentFiles(StudentId, FileId, NULL, NULL);
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE parent.GetStudentUploadedAssignmentByFileId(IN FileId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL parent.StudentAssignmentFiles(NULL, FileId, NULL, NULL);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The teacher's checked copy (FilePath) takes the place of the student's file FileId (its Id).
CREATE OR REPLACE PROCEDURE ptcsms.SaveUpdatedCheckedAssignment(IN FileId INT, IN FilePath VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NULLIF(TRIM(FilePath), '') IS NULL THEN
    SET Rcode = 0, Rmessage = 'File path is required';
  ELSE
    UPDATE parent.StudentAssignment a SET a.FilePath = FilePath, a.FileType = parent.FileTypeOf(FilePath), a.IsChecked = 1
     WHERE a.Id = FileId;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Assignment file not found';
    ELSE
      SET Rcode = 1, Rmessage = 'Checked assignment saved';
    END IF;
  END IF;
END //

-- ---------------------------------------------------------------- attendance
-- Action: DATE (FromDate-ToDate); any other value lists all the student's class attendance.
CREATE OR REPLACE PROCEDURE parent.GetAttendanceByStudentId(IN Action VARCHAR(20), IN StudentId INT, IN FromDate DATETIME,
  IN ToDate DATETIME, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS uploadDate,
         parent.AttendanceText(a.Persent, a.Absent, a.`Leave`, a.GameLeave, a.Holiday) AS AttendanceStatus,
         IFNULL(p.PeriodName, '') AS PeriodName
    FROM ralvinex.StudentAttendance a
    LEFT JOIN dbo.PeriodMaster p ON p.PeriodId = a.PeriodId
   WHERE a.StudentId = StudentId AND a.AttendanceType IN ('Class', 'Period')
     AND (LOWER(Action) <> 'date' OR a.AttendanceDate BETWEEN DATE(FromDate) AND DATE(ToDate))
   ORDER BY a.AttendanceDate DESC, a.PeriodId;
  SET Rcode = 1, Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Totals of each student of BranchId over one kind of attendance (Category: Class (default),
-- Period, Bus, ...) between the dates, ranked by percentage in the section, class and branch.
CREATE OR REPLACE PROCEDURE parent.RankTable(IN pBranchId INT, IN pKind VARCHAR(20), IN pFrom DATE, IN pTo DATE)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS parent.tmpRank;
  CREATE TEMPORARY TABLE parent.tmpRank AS
  SELECT t.*, 
         DENSE_RANK() OVER (PARTITION BY t.CurrentClassId, t.SectionMasterId ORDER BY t.AttendancePercentage DESC) AS StudentRankSectionWise,
         DENSE_RANK() OVER (PARTITION BY t.CurrentClassId ORDER BY t.AttendancePercentage DESC) AS StudentRankClassWise,
         DENSE_RANK() OVER (ORDER BY t.AttendancePercentage DESC) AS StudentRankSchoolWise
    FROM (SELECT d.StudentId, d.StudentName, d.ClassName AS ClassMasterName, d.ClassId AS CurrentClassId, d.SectionName,
                 d.SectionId AS SectionMasterId,
                 COUNT(a.AttendanceId) AS TotalWorkingDays, IFNULL(SUM(a.Persent), 0) AS TotalPresent,
                 IFNULL(SUM(a.Absent), 0) AS TotalAbsent, IFNULL(SUM(a.`Leave` + a.GameLeave), 0) AS TotalLeave,
                 IFNULL(SUM(a.Pending), 0) AS Pending,
                 IF(COUNT(a.AttendanceId) = 0, 0, ROUND(100 * SUM(a.Persent) / COUNT(a.AttendanceId))) AS AttendancePercentage
            FROM parent.StudentDetail d
            LEFT JOIN ralvinex.StudentAttendance a ON a.StudentId = d.StudentId AND a.AttendanceType = pKind AND a.Holiday = 0
                  AND (pFrom IS NULL OR a.AttendanceDate >= pFrom) AND (pTo IS NULL OR a.AttendanceDate <= pTo)
           WHERE d.BranchId = pBranchId AND d.IsActive = 1
           GROUP BY d.StudentId, d.StudentName, d.ClassName, d.ClassId, d.SectionName, d.SectionId) t;
END //

-- Whether the branch's dashboard shows (as RALVINEX's homework dashboard: checked homework kept).
CREATE OR REPLACE PROCEDURE parent.DashboardAccess(IN pBranchId INT)
BEGIN
  SELECT IF(EXISTS (SELECT 1 FROM examptc.HomeworkStatus h WHERE h.BranchId = pBranchId), 'True', 'False') AS DashboardAccess;
END //

-- Rank, totals and day rows of one student (Category: Class by default), FromDate-ToDate when given.
CREATE OR REPLACE PROCEDURE parent.StudentRank(IN pStudentId INT, IN pBranchId INT, IN pKind VARCHAR(20), IN pFrom DATE, IN pTo DATE,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranch INT DEFAULT (SELECT s.BranchId FROM dbo.StudentMaster s WHERE s.StudentMasterId = pStudentId);
  IF vBranch IS NULL THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  END IF;
  CALL parent.RankTable(IFNULL(vBranch, pBranchId), pKind, pFrom, pTo);
  SELECT r.AttendancePercentage, r.StudentName, r.StudentId, r.ClassMasterName, r.CurrentClassId, r.SectionName, r.SectionMasterId,
         r.StudentRankSectionWise, r.StudentRankClassWise, r.StudentRankSchoolWise
    FROM parent.tmpRank r WHERE r.StudentId = pStudentId;
  SELECT r.AttendancePercentage, r.StudentName, r.StudentId, r.ClassMasterName, r.CurrentClassId, r.SectionName, r.SectionMasterId,
         r.TotalWorkingDays, r.TotalPresent, r.TotalAbsent, r.TotalLeave, r.Pending
    FROM parent.tmpRank r WHERE r.StudentId = pStudentId;
  SELECT a.AttendanceDate AS UploadDate, parent.AttendanceText(a.Persent, a.Absent, a.`Leave`, a.GameLeave, a.Holiday) AS AttendanceStatus,
         IFNULL(p.PeriodName, '') AS PeriodName,
         CASE WHEN a.Persent = 1 THEN 'P' WHEN a.Absent = 1 THEN 'A' WHEN a.`Leave` = 1 THEN 'L' WHEN a.GameLeave = 1 THEN 'G'
              WHEN a.Holiday = 1 THEN 'H' ELSE '-' END AS Attendance,
         a.StudentId, d.StudentName
    FROM ralvinex.StudentAttendance a
    JOIN parent.StudentDetail d ON d.StudentId = a.StudentId
    LEFT JOIN dbo.PeriodMaster p ON p.PeriodId = a.PeriodId
   WHERE a.StudentId = pStudentId AND a.AttendanceType = pKind
     AND (pFrom IS NULL OR a.AttendanceDate >= pFrom) AND (pTo IS NULL OR a.AttendanceDate <= pTo)
   ORDER BY a.AttendanceDate DESC, a.PeriodId;
  CALL parent.DashboardAccess(IFNULL(vBranch, pBranchId));
  IF vBranch IS NOT NULL THEN
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  DROP TEMPORARY TABLE IF EXISTS parent.tmpRank;
END //

-- Action: any (the student's whole record, or FromDate-ToDate when given); Category: Class
-- (default) or another attendance kind.
CREATE OR REPLACE PROCEDURE parent.GetAttendanceRankByStudentId(IN Action VARCHAR(20), IN StudentId INT, IN BranchId INT,
  IN Category VARCHAR(20), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL parent.StudentRank(StudentId, BranchId, IFNULL(NULLIF(Category, ''), 'Class'), parent.ToDate(FromDate), parent.ToDate(ToDate),
                          Rcode, Rmessage);
END //

-- As GetAttendanceRankByStudentId over period attendance (one row a period).
CREATE OR REPLACE PROCEDURE parent.GetAttendanceRankByStudentIdPeriodWise(IN Action VARCHAR(20), IN StudentId INT, IN BranchId INT,
  IN Category VARCHAR(20), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL parent.StudentRank(StudentId, BranchId, IFNULL(NULLIF(Category, ''), 'Period'), parent.ToDate(FromDate), parent.ToDate(ToDate),
                          Rcode, Rmessage);
END //

-- Mess attendance (mess.MessAttendance: a row a meal taken) of one student, ranked in the
-- branch: working days are the days the student's mess served anyone.
CREATE OR REPLACE PROCEDURE parent.GetMessAttendanceRankByStudentId(IN Action VARCHAR(20), IN StudentId INT, IN BranchId INT,
  IN Category VARCHAR(20), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT parent.ToDate(FromDate);
  DECLARE vTo DATE DEFAULT parent.ToDate(ToDate);
  DECLARE vBranch INT DEFAULT (SELECT s.BranchId FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId);
  DROP TEMPORARY TABLE IF EXISTS parent.tmpMess;
  CREATE TEMPORARY TABLE parent.tmpMess AS
  SELECT u.*,
         DENSE_RANK() OVER (PARTITION BY u.CurrentClassId, u.SectionMasterId ORDER BY u.AttendancePercentage DESC) AS StudentRankSectionWise,
         DENSE_RANK() OVER (PARTITION BY u.CurrentClassId ORDER BY u.AttendancePercentage DESC) AS StudentRankClassWise,
         DENSE_RANK() OVER (ORDER BY u.AttendancePercentage DESC) AS StudentRankSchoolWise
    FROM (SELECT t.*, t.TotalWorkingDays - t.TotalPresent AS TotalAbsent, 0 AS TotalLeave, 0 AS Pending,
                 IF(t.TotalWorkingDays = 0, 0, ROUND(100 * t.TotalPresent / t.TotalWorkingDays)) AS AttendancePercentage
            FROM (SELECT d.StudentId, d.StudentName, d.ClassName AS ClassMasterName, d.ClassId AS CurrentClassId, d.SectionName,
                         d.SectionId AS SectionMasterId,
                         (SELECT COUNT(DISTINCT m.AttendanceDate) FROM mess.MessAttendance m
                           WHERE m.MessId IN (SELECT x.MessId FROM mess.MessAttendance x WHERE x.UserType = 'Student' AND x.UserId = d.StudentId)
                             AND (vFrom IS NULL OR m.AttendanceDate >= vFrom) AND (vTo IS NULL OR m.AttendanceDate <= vTo)) AS TotalWorkingDays,
                         (SELECT COUNT(DISTINCT m.AttendanceDate) FROM mess.MessAttendance m WHERE m.UserType = 'Student' AND m.UserId = d.StudentId
                             AND (vFrom IS NULL OR m.AttendanceDate >= vFrom) AND (vTo IS NULL OR m.AttendanceDate <= vTo)) AS TotalPresent
                    FROM parent.StudentDetail d WHERE d.BranchId = IFNULL(vBranch, BranchId) AND d.IsActive = 1) t) u;
  SELECT r.AttendancePercentage, r.StudentName, r.StudentId, r.ClassMasterName, r.CurrentClassId, r.SectionName, r.SectionMasterId,
         r.StudentRankSectionWise, r.StudentRankClassWise, r.StudentRankSchoolWise
    FROM parent.tmpMess r WHERE r.StudentId = StudentId;
  SELECT r.AttendancePercentage, r.StudentName, r.StudentId, r.ClassMasterName, r.CurrentClassId, r.SectionName, r.SectionMasterId,
         r.TotalWorkingDays, r.TotalPresent, r.TotalAbsent, r.TotalLeave, r.Pending
    FROM parent.tmpMess r WHERE r.StudentId = StudentId;
  SELECT m.AttendanceDate AS UploadDate, 'Present' AS AttendanceStatus, IFNULL(sl.MessSlotName, '') AS PeriodName, m.UserId AS StudentId,
         d.StudentName
    FROM mess.MessAttendance m
    JOIN parent.StudentDetail d ON d.StudentId = m.UserId
    LEFT JOIN mess.MessSlot sl ON sl.MessSlotId = m.MessSlotId
   WHERE m.UserType = 'Student' AND m.UserId = StudentId
     AND (vFrom IS NULL OR m.AttendanceDate >= vFrom) AND (vTo IS NULL OR m.AttendanceDate <= vTo)
   ORDER BY m.AttendanceDate DESC, m.MessSlotId;
  CALL parent.DashboardAccess(IFNULL(vBranch, BranchId));
  IF vBranch IS NULL THEN SET Rcode = 0, Rmessage = 'Student not found'; ELSE SET Rcode = 1, Rmessage = 'Success'; END IF;
  DROP TEMPORARY TABLE IF EXISTS parent.tmpMess;
END //

-- Ranks of the students of ClassId (and SectionId) between the dates: ranks, totals in
-- percent, day rows.
CREATE OR REPLACE PROCEDURE parent.GetAttendanceRankByClassId(IN Action VARCHAR(20), IN BranchId INT, IN Category VARCHAR(20),
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), IN ClassId VARCHAR(20), IN SectionId VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vKind VARCHAR(20) DEFAULT IFNULL(NULLIF(Category, ''), 'Class');
  DECLARE vFrom DATE DEFAULT parent.ToDate(FromDate);
  DECLARE vTo DATE DEFAULT parent.ToDate(ToDate);
  CALL parent.RankTable(BranchId, vKind, vFrom, vTo);
  SELECT r.AttendancePercentage, r.StudentName, r.ClassMasterName, r.CurrentClassId, r.SectionName, r.SectionMasterId,
         r.StudentRankSectionWise, r.StudentRankClassWise, r.StudentRankSchoolWise, r.StudentId
    FROM parent.tmpRank r
   WHERE r.CurrentClassId = ClassId AND (IFNULL(SectionId, '0') IN ('0', '') OR r.SectionMasterId = SectionId)
   ORDER BY r.StudentRankSectionWise, r.StudentName;
  SELECT r.AttendancePercentage, r.StudentName, r.StudentId, r.ClassMasterName, r.CurrentClassId, r.SectionName, r.SectionMasterId,
         r.TotalWorkingDays,
         CONCAT(IF(r.TotalWorkingDays = 0, 0, ROUND(100 * r.TotalPresent / r.TotalWorkingDays, 2)), '%') AS TotalPresentP,
         CONCAT(IF(r.TotalWorkingDays = 0, 0, ROUND(100 * r.TotalAbsent / r.TotalWorkingDays, 2)), '%') AS TotalAbsentP,
         CONCAT(IF(r.TotalWorkingDays = 0, 0, ROUND(100 * r.TotalLeave / r.TotalWorkingDays, 2)), '%') AS TotalLeaveP,
         CONCAT(IF(r.TotalWorkingDays = 0, 0, ROUND(100 * r.Pending / r.TotalWorkingDays, 2)), '%') AS PendingP
    FROM parent.tmpRank r
   WHERE r.CurrentClassId = ClassId AND (IFNULL(SectionId, '0') IN ('0', '') OR r.SectionMasterId = SectionId)
   ORDER BY r.StudentName;
  SELECT DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS UploadDate,
         parent.AttendanceText(a.Persent, a.Absent, a.`Leave`, a.GameLeave, a.Holiday) AS AttendanceStatus,
         IFNULL(p.PeriodName, '') AS PeriodName,
         CASE WHEN a.Persent = 1 THEN 'P' WHEN a.Absent = 1 THEN 'A' WHEN a.`Leave` = 1 THEN 'L' WHEN a.GameLeave = 1 THEN 'G'
              WHEN a.Holiday = 1 THEN 'H' ELSE '-' END AS Attendance,
         d.StudentName, d.ClassName AS ClassMasterName, d.SectionName
    FROM ralvinex.StudentAttendance a
    JOIN parent.StudentDetail d ON d.StudentId = a.StudentId
    LEFT JOIN dbo.PeriodMaster p ON p.PeriodId = a.PeriodId
   WHERE a.AttendanceType = vKind AND d.BranchId = BranchId AND d.ClassId = ClassId
     AND (IFNULL(SectionId, '0') IN ('0', '') OR d.SectionId = SectionId)
     AND (vFrom IS NULL OR a.AttendanceDate >= vFrom) AND (vTo IS NULL OR a.AttendanceDate <= vTo)
   ORDER BY a.AttendanceDate DESC, d.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
  DROP TEMPORARY TABLE IF EXISTS parent.tmpRank;
END //

-- The sections a staff member takes attendance of: ClassId/SectionId when given, else the ones
-- the staff member is class teacher of (dbo.ClassTeacherAssign or SectionMaster.ClassTeacherId).
CREATE OR REPLACE PROCEDURE parent.StaffSections(IN pBranchId INT, IN pStaffId INT, IN pClassId VARCHAR(20), IN pSectionId VARCHAR(20))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS parent.tmpSections;
  CREATE TEMPORARY TABLE parent.tmpSections AS
  SELECT c.BranchId, c.ClassId, c.ClassName, se.SectionId, se.SectionName,
         IFNULL(pStaffId, 0) AS StaffId, IFNULL((SELECT st.StaffName FROM dbo.StaffMaster st WHERE st.StaffMasterId = pStaffId), '') AS StaffName
    FROM dbo.SectionMaster se JOIN dbo.ClassMaster c ON c.ClassId = se.ClassId
   WHERE c.BranchId = pBranchId
     AND (IF(IFNULL(pClassId, '0') IN ('0', ''),
             EXISTS (SELECT 1 FROM dbo.ClassTeacherAssign t WHERE t.StaffId = pStaffId AND t.SectionId = se.SectionId AND t.IsActive = 1)
             OR se.ClassTeacherId = pStaffId,
             c.ClassId = pClassId AND (IFNULL(pSectionId, '0') IN ('0', '') OR se.SectionId = pSectionId)));
END //

-- Attendance kind of Type: 1 or empty = Class; another text names the kind.
CREATE OR REPLACE FUNCTION parent.KindOf(t VARCHAR(20)) RETURNS VARCHAR(20) DETERMINISTIC
  RETURN IF(IFNULL(t, '') IN ('', '1'), 'Class', t) //

-- Totals of each of the staff member's sections on AttendanceDate, then each student's marks.
CREATE OR REPLACE PROCEDURE examptc.GetStudentAttendanceByStaffId(IN StudentId INT, IN Type VARCHAR(20), IN BranchId INT,
  IN ClassId VARCHAR(20), IN SectionId VARCHAR(20), IN StaffId INT, IN AttendanceDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT IFNULL(parent.ToDate(AttendanceDate), CURDATE());
  DECLARE vKind VARCHAR(20) DEFAULT parent.KindOf(Type);
  CALL parent.StaffSections(BranchId, StaffId, ClassId, SectionId);
  SELECT x.BranchId, x.StaffName, x.StaffId, x.ClassName, x.ClassId, x.SectionName, x.SectionId,
         IFNULL(SUM(a.Persent), 0) AS Present, IFNULL(SUM(a.Absent), 0) AS Absent, IFNULL(SUM(a.`Leave`), 0) AS `Leave`,
         IFNULL(SUM(a.GameLeave), 0) AS GameLeave,
         (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.SectionId = x.SectionId AND s.IsActive = 1)
           - IFNULL(SUM(a.Persent + a.Absent + a.`Leave` + a.GameLeave), 0) AS Pending,
         DATE_FORMAT(vDate, '%d-%m-%Y') AS UploadDate
    FROM parent.tmpSections x
    LEFT JOIN ralvinex.StudentAttendance a ON a.SectionId = x.SectionId AND a.AttendanceDate = vDate AND a.AttendanceType = vKind
   GROUP BY x.BranchId, x.StaffName, x.StaffId, x.ClassName, x.ClassId, x.SectionName, x.SectionId
   ORDER BY x.ClassName, x.SectionName;
  SELECT d.StudentId, d.StudentName, d.FatherName AS Fathername, d.MotherName AS Mothername, d.BranchId, d.ClassName, d.ClassId,
         d.SectionName, d.SectionId, IFNULL(a.Persent, 0) AS Present, IFNULL(a.Absent, 0) AS Absent, IFNULL(a.`Leave`, 0) AS `Leave`,
         IFNULL(a.GameLeave, 0) AS GameLeave, IF(a.AttendanceId IS NULL, 1, a.Pending) AS Pending,
         DATE_FORMAT(vDate, '%d-%m-%Y') AS UploadDate, x.StaffName, x.StaffId, d.RollNo
    FROM parent.tmpSections x
    JOIN parent.StudentDetail d ON d.SectionId = x.SectionId AND d.IsActive = 1
    LEFT JOIN ralvinex.StudentAttendance a ON a.StudentId = d.StudentId AND a.AttendanceDate = vDate AND a.AttendanceType = vKind
   WHERE IFNULL(StudentId, 0) = 0 OR d.StudentId = StudentId
   ORDER BY d.ClassName, d.SectionName, d.RollNo, d.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
  DROP TEMPORARY TABLE IF EXISTS parent.tmpSections;
END //

-- As GetStudentAttendanceByStaffId over FromDate-ToDate: section totals, each student's day
-- rows, each student's totals.
CREATE OR REPLACE PROCEDURE examptc.GetStudentAttendanceByStaffIdForRange(IN StudentId INT, IN Type VARCHAR(20), IN BranchId INT,
  IN ClassId VARCHAR(20), IN SectionId VARCHAR(20), IN StaffId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT IFNULL(parent.ToDate(FromDate), CURDATE());
  DECLARE vTo DATE DEFAULT IFNULL(parent.ToDate(ToDate), CURDATE());
  DECLARE vKind VARCHAR(20) DEFAULT parent.KindOf(Type);
  CALL parent.StaffSections(BranchId, StaffId, ClassId, SectionId);
  SELECT x.BranchId, x.StaffName, x.StaffId, x.ClassName, x.ClassId, x.SectionName, x.SectionId,
         IFNULL(SUM(a.Persent), 0) AS Present, IFNULL(SUM(a.Absent), 0) AS Absent, IFNULL(SUM(a.`Leave`), 0) AS `Leave`,
         IFNULL(SUM(a.GameLeave), 0) AS GameLeave, IFNULL(SUM(a.Pending), 0) AS Pending,
         (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.SectionId = x.SectionId AND s.IsActive = 1) AS TotalStudent,
         CONCAT(DATE_FORMAT(vFrom, '%d-%m-%Y'), ' - ', DATE_FORMAT(vTo, '%d-%m-%Y')) AS UploadDate
    FROM parent.tmpSections x
    LEFT JOIN ralvinex.StudentAttendance a ON a.SectionId = x.SectionId AND a.AttendanceDate BETWEEN vFrom AND vTo AND a.AttendanceType = vKind
   GROUP BY x.BranchId, x.StaffName, x.StaffId, x.ClassName, x.ClassId, x.SectionName, x.SectionId
   ORDER BY x.ClassName, x.SectionName;
  SELECT d.StudentId, d.StudentName, d.FatherName AS Fathername, d.MotherName AS Mothername, d.BranchId, d.ClassName, d.ClassId,
         d.SectionName, d.SectionId, a.Persent AS Present, a.Absent, a.`Leave`, a.GameLeave, a.Pending,
         DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS UploadDate, x.StaffName, x.StaffId, d.RollNo
    FROM parent.tmpSections x
    JOIN parent.StudentDetail d ON d.SectionId = x.SectionId AND d.IsActive = 1
    JOIN ralvinex.StudentAttendance a ON a.StudentId = d.StudentId AND a.AttendanceDate BETWEEN vFrom AND vTo AND a.AttendanceType = vKind
   WHERE IFNULL(StudentId, 0) = 0 OR d.StudentId = StudentId
   ORDER BY a.AttendanceDate, d.RollNo, d.StudentName;
  SELECT d.StudentId, d.StudentName, d.FatherName AS Fathername, d.MotherName AS Mothername, d.BranchId, d.ClassName, d.ClassId,
         d.SectionName, d.SectionId, IFNULL(SUM(a.Persent), 0) AS Present, IFNULL(SUM(a.Absent), 0) AS Absent,
         IFNULL(SUM(a.`Leave`), 0) AS `Leave`, IFNULL(SUM(a.GameLeave), 0) AS GameLeave, IFNULL(SUM(a.Pending), 0) AS Pending,
         x.StaffName, x.StaffId, d.RollNo
    FROM parent.tmpSections x
    JOIN parent.StudentDetail d ON d.SectionId = x.SectionId AND d.IsActive = 1
    LEFT JOIN ralvinex.StudentAttendance a ON a.StudentId = d.StudentId AND a.AttendanceDate BETWEEN vFrom AND vTo AND a.AttendanceType = vKind
   WHERE IFNULL(StudentId, 0) = 0 OR d.StudentId = StudentId
   GROUP BY d.StudentId, d.StudentName, d.FatherName, d.MotherName, d.BranchId, d.ClassName, d.ClassId, d.SectionName, d.SectionId,
            x.StaffName, x.StaffId, d.RollNo
   ORDER BY d.RollNo, d.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
  DROP TEMPORARY TABLE IF EXISTS parent.tmpSections;
END //

-- Class attendance totals of each section (of ClassId/SectionId when given) day by day.
CREATE OR REPLACE PROCEDURE examptc.GetStudentAttendanceTotal(IN BranchId INT, IN ClassId VARCHAR(20), IN SectionId VARCHAR(20),
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.BranchId, c.ClassName, a.ClassId, se.SectionName, a.SectionId, SUM(a.Persent) AS Present, SUM(a.Absent) AS Absent,
         SUM(a.`Leave`) AS `Leave`, SUM(a.GameLeave) AS GameLeave, SUM(a.Pending) AS Pending,
         (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.SectionId = a.SectionId AND s.IsActive = 1) AS TotalStudent,
         DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS UploadDate
    FROM ralvinex.StudentAttendance a
    JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
    JOIN dbo.SectionMaster se ON se.SectionId = a.SectionId
   WHERE a.BranchId = BranchId AND a.AttendanceType = 'Class'
     AND (IFNULL(ClassId, '0') IN ('0', '') OR a.ClassId = ClassId)
     AND (IFNULL(SectionId, '0') IN ('0', '') OR a.SectionId = SectionId)
     AND a.AttendanceDate BETWEEN parent.ToDate(FromDate) AND parent.ToDate(ToDate)
   GROUP BY a.BranchId, c.ClassName, a.ClassId, se.SectionName, a.SectionId, a.AttendanceDate
   ORDER BY a.AttendanceDate, c.ClassName, se.SectionName;
  SET Rcode = 1, Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- ---------------------------------------------------------------- birthdays, anniversaries
-- The student's classmates (same section) whose birthday falls in the next 30 days.
CREATE OR REPLACE PROCEDURE parent.GetBirthDaySMSList(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.StudentId, d.StudentName, d.FatherName, d.ClassName, d.SectionName, d.RollNo, d.EnrollmentNo, d.Gender, d.MobileNo1,
         d.ImagePath, DATE_FORMAT(d.DOB, '%d-%m-%Y') AS DOB
    FROM dbo.StudentMaster me
    JOIN parent.StudentDetail d ON d.SectionId = me.SectionId AND d.IsActive = 1 AND d.DOB IS NOT NULL
   WHERE me.StudentMasterId = StudentId
     AND MOD(DAYOFYEAR(d.DOB) - DAYOFYEAR(CURDATE()) + 366, 366) <= 30
   ORDER BY MOD(DAYOFYEAR(d.DOB) - DAYOFYEAR(CURDATE()) + 366, 366), d.StudentName;
  SET Rcode = 1, Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The parents of the student's classmates whose wedding anniversary falls in the next 30 days.
CREATE OR REPLACE PROCEDURE parent.GetParentAnniversarySMSList(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.StudentId, d.StudentName, d.FatherName, d.ClassName, d.SectionName, d.RollNo, d.EnrollmentNo, d.Gender, d.MobileNo1,
         d.ImagePath, DATE_FORMAT(d.AnniversaryDate, '%d-%m-%Y') AS anniversaryDate
    FROM dbo.StudentMaster me
    JOIN parent.StudentDetail d ON d.SectionId = me.SectionId AND d.IsActive = 1 AND d.AnniversaryDate IS NOT NULL
   WHERE me.StudentMasterId = StudentId
     AND MOD(DAYOFYEAR(d.AnniversaryDate) - DAYOFYEAR(CURDATE()) + 366, 366) <= 30
   ORDER BY MOD(DAYOFYEAR(d.AnniversaryDate) - DAYOFYEAR(CURDATE()) + 366, 366), d.StudentName;
  SET Rcode = 1, Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- ---------------------------------------------------------------- messages sent to a student
-- Action: DATE (sent FromDate-ToDate); any other value lists all. (The same for the four below.)
CREATE OR REPLACE PROCEDURE parent.GetCircularbyStudentId(IN Action VARCHAR(20), IN StudentId INT, IN FromDate DATETIME,
  IN ToDate DATETIME, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.StudentId, d.StudentName, d.ImagePath, d.FatherName, d.ClassName, d.ClassId AS classId, d.SectionName,
         d.SectionId AS sectionId, h.MobileNo1 AS MobileNo, c.Message, h.SentMessageTemplate, h.SMSResponse, d.RollNo,
         d.EnrollmentNo, h.SentSMS, h.SentNotification, h.NotificationResponse,
         DATE_FORMAT(c.UploadDate, '%d-%m-%Y %H:%i') AS uploadDate, 'N' AS IsRead, c.ImagePath AS CircularImagePath,
         c.AudioPath, c.VideoPath
    FROM ptcsms.CircularStudentHistory h
    JOIN ptcsms.Circular c ON c.CircularId = h.CircularId
    JOIN parent.StudentDetail d ON d.StudentId = h.StudentId
   WHERE h.StudentId = StudentId
     AND (LOWER(Action) <> 'date' OR DATE(c.UploadDate) BETWEEN DATE(FromDate) AND DATE(ToDate))
   ORDER BY c.UploadDate DESC, c.CircularId DESC;
  SET Rcode = 1, Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE parent.GetHomeworkByStudentId(IN Action VARCHAR(20), IN StudentId INT, IN FromDate DATETIME,
  IN ToDate DATETIME, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.StudentId, d.StudentName, d.ImagePath, d.FatherName, d.ClassName, d.ClassId AS classId, d.SectionName,
         d.SectionId AS sectionId, h.MobileNo, w.Message, w.SentMessageTemplate, h.SMSResponse, d.RollNo, d.EnrollmentNo,
         h.SentSMS, h.SentNotification, h.NotificationResponse, DATE_FORMAT(w.CreatedOn, '%d-%m-%Y %H:%i') AS uploadDate,
         'N' AS IsRead, w.HomeworkImage, w.audioPath AS AudioPath, w.videoPath AS VideoPath
    FROM ralvinex.HomeworkHistory h
    JOIN ralvinex.Homework w ON w.HomeworkId = h.HomeworkId
    JOIN parent.StudentDetail d ON d.StudentId = h.StudentId
   WHERE h.StudentId = StudentId
     AND (LOWER(Action) <> 'date' OR DATE(w.CreatedOn) BETWEEN DATE(FromDate) AND DATE(ToDate))
   ORDER BY w.CreatedOn DESC, w.HomeworkId DESC;
  SET Rcode = 1, Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE parent.GetIndisciplineByStudentId(IN Action VARCHAR(20), IN StudentId INT, IN FromDate DATETIME,
  IN ToDate DATETIME, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT i.Id AS MessageId, d.StudentId, d.StudentName, d.ImagePath, d.FatherName, d.ClassName, d.ClassId AS classId, d.SectionName,
         d.SectionId AS sectionId, i.MobileNo, i.Message, i.SentMessageTemplate, i.SMSResponse, d.RollNo, d.EnrollmentNo,
         i.SentSMS, i.SentNotification, i.NotificationResponse, DATE_FORMAT(i.UploadDate, '%d-%m-%Y %H:%i') AS uploadDate,
         'N' AS IsRead
    FROM ralvinex.IndisciplineHistory i
    JOIN parent.StudentDetail d ON d.StudentId = i.StudentId
   WHERE i.StudentId = StudentId
     AND (LOWER(Action) <> 'date' OR DATE(i.UploadDate) BETWEEN DATE(FromDate) AND DATE(ToDate))
   ORDER BY i.UploadDate DESC, i.Id DESC;
  SET Rcode = 1, Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Gallery items sent to the student: images (pVideo 0) or videos (pVideo 1).
CREATE OR REPLACE PROCEDURE parent.GalleryOf(IN pVideo INT, IN pAction VARCHAR(20), IN pStudentId INT, IN pFrom DATETIME, IN pTo DATETIME)
BEGIN
  SELECT g.GalleryId AS MessageId, d.StudentId, d.StudentName, d.ImagePath, d.FatherName, d.ClassName, d.ClassId AS classId, d.SectionName,
         d.SectionId AS sectionId, d.MobileNo1 AS MobileNo, IFNULL(h.SentMessageTemplate, g.Title) AS Message, h.SMSResponse, d.RollNo,
         d.EnrollmentNo, h.SentSMS, h.SentNotification, h.NotificationResponse, DATE_FORMAT(g.CreatedOn, '%d-%m-%Y %H:%i') AS uploadDate,
         'N' AS IsRead, IF(g.GalleryType = 'Image', g.Path, NULL) AS GalleryImagePath, IF(g.GalleryType = 'Image', g.ThumbPath, NULL) AS ImageThumbPath,
         IF(g.GalleryType = 'Video', g.Path, NULL) AS VideoPath, IF(g.GalleryType = 'Video', g.ThumbPath, NULL) AS VideoThumbPath
    FROM ralvinex.GalleryStudent h
    JOIN ralvinex.Gallery g ON g.GalleryId = h.GalleryId
    JOIN parent.StudentDetail d ON d.StudentId = h.StudentId
   WHERE h.StudentId = pStudentId AND g.GalleryType = IF(pVideo = 1, 'Video', 'Image')
     AND (LOWER(pAction) <> 'date' OR DATE(g.CreatedOn) BETWEEN DATE(pFrom) AND DATE(pTo))
   ORDER BY g.CreatedOn DESC, g.GalleryId DESC;
END //

CREATE OR REPLACE PROCEDURE parent.GetGalleryImageByStudentId(IN Action VARCHAR(20), IN StudentId INT, IN FromDate DATETIME,
  IN ToDate DATETIME, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL parent.GalleryOf(0, Action, StudentId, FromDate, ToDate);
  SET Rcode = 1, Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE parent.GetGalleryVideoByStudentId(IN Action VARCHAR(20), IN StudentId INT, IN FromDate DATETIME,
  IN ToDate DATETIME, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL parent.GalleryOf(1, Action, StudentId, FromDate, ToDate);
  SET Rcode = 1, Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- ---------------------------------------------------------------- teachers of a class
-- The staff who teach a subject to ClassId, and whether each is class teacher of SectionId.
CREATE OR REPLACE PROCEDURE dbo.GetTeacherClassSubjectList(IN ClassId INT, IN SectionId INT, IN BranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT st.StaffName, st.StaffCode, st.FatherName, st.MobileNo1, c.ClassName, sb.SubjectName,
         IF(EXISTS (SELECT 1 FROM dbo.ClassTeacherAssign t WHERE t.StaffId = st.StaffMasterId AND t.SectionId = SectionId AND t.IsActive = 1)
            OR EXISTS (SELECT 1 FROM dbo.SectionMaster se WHERE se.SectionId = SectionId AND se.ClassTeacherId = st.StaffMasterId),
            'Yes', 'No') AS IsClassIncharge
    FROM dbo.StaffClassSubjectAssignment a
    JOIN dbo.StaffMaster st ON st.StaffMasterId = a.StaffId
    JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
    JOIN dbo.SubjectMaster sb ON sb.SubjectId = a.SubjectId
   WHERE a.ClassId = ClassId AND a.IsActive = 1 AND c.BranchId = BranchId
   ORDER BY sb.SubjectName, st.StaffName;
  SET Rcode = 1, Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- ---------------------------------------------------------------- student leave
-- (dbo.StudentLeaveApplication, Common.sql.)
CREATE OR REPLACE PROCEDURE parent.SaveLeave(IN pStudentId INT, IN pBranchId INT, IN pStaffId INT, IN pSession VARCHAR(20),
  IN pFrom VARCHAR(20), IN pTo VARCHAR(20), IN pDaytype VARCHAR(20), IN pDuration INT, IN pRemarks VARCHAR(500),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT parent.ToDate(pFrom);
  DECLARE vTo DATE DEFAULT parent.ToDate(pTo);
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = pStudentId AND s.BranchId = pBranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF vFrom IS NULL OR vTo IS NULL OR vTo < vFrom THEN
    SET Rcode = 0, Rmessage = 'Invalid leave dates';
  ELSEIF EXISTS (SELECT 1 FROM dbo.StudentLeaveApplication l WHERE l.StudentId = pStudentId AND l.LeaveStatus <> 'Cancelled'
                    AND l.LeaveStatus <> 'Rejected' AND l.FromDate <= vTo AND l.ToDate >= vFrom) THEN
    SET Rcode = 0, Rmessage = 'Leave already applied for these dates';
  ELSE
    INSERT INTO dbo.StudentLeaveApplication (BranchId, StudentId, StaffId, FromDate, ToDate, LeaveStatus, Remarks, Session, Daytype, LeaveDuration)
    VALUES (pBranchId, pStudentId, NULLIF(pStaffId, 0), vFrom, vTo, 'Pending', pRemarks, pSession, pDaytype,
            IFNULL(NULLIF(pDuration, 0), DATEDIFF(vTo, vFrom) + 1));
    SET Rcode = 1, Rmessage = 'Leave applied successfully';
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.SaveStudentLeave(IN StudentId VARCHAR(20), IN BranchId INT, IN CreatedBy INT, IN Session VARCHAR(20),
  IN FromDate VARCHAR(20), IN Todate VARCHAR(20), IN Daytype VARCHAR(20), IN LeaveDuration INT, IN Remarks VARCHAR(500),
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL parent.SaveLeave(StudentId, BranchId, NULL, Session, FromDate, Todate, Daytype, LeaveDuration, Remarks, Rcode, Rmessage);
END //

-- Action: SAVE (or none) applies for leave sent to StaffId; CANCEL cancels LeaveId of StudentId
-- while it is still Pending.
CREATE OR REPLACE PROCEDURE dbo.SaveStudentLeaveNew(IN Action VARCHAR(20), IN StudentId VARCHAR(20), IN LeaveId INT, IN BranchId INT,
  IN CancelBy INT, IN CreatedBy INT, IN Session VARCHAR(20), IN FromDate VARCHAR(20), IN Todate VARCHAR(20), IN Daytype VARCHAR(20),
  IN LeaveDuration INT, IN Remarks VARCHAR(500), IN StaffId VARCHAR(20), IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Action, '') IN ('', 'SAVE') THEN
    CALL parent.SaveLeave(StudentId, BranchId, StaffId, Session, FromDate, Todate, Daytype, LeaveDuration, Remarks, Rcode, Rmessage);
  ELSEIF Action = 'CANCEL' THEN
    UPDATE dbo.StudentLeaveApplication l SET l.LeaveStatus = 'Cancelled', l.CancelOn = NOW(), l.CancelBy = CancelBy
     WHERE l.LeaveId = LeaveId AND l.StudentId = StudentId AND l.LeaveStatus = 'Pending';
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'No pending leave found to cancel';
    ELSE
      SET Rcode = 1, Rmessage = 'Leave cancelled successfully';
    END IF;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- The student's name, class and section (the name first).
CREATE OR REPLACE PROCEDURE dbo.GETStudentClassSectionbyStudentId(IN BranchId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.StudentName, d.ClassName, d.SectionName, d.ClassId, d.SectionId
    FROM parent.StudentDetail d WHERE d.StudentId = StudentId AND d.BranchId = BranchId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Student not found');
END //



CREATE OR REPLACE PROCEDURE dbo.getStudentLeaveByStudentId(IN StudentId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT l.LeaveId, l.StudentId, l.BranchId, l.Session, DATE_FORMAT(l.FromDate, '%d-%m-%Y') AS FromDate,
         DATE_FORMAT(l.ToDate, '%d-%m-%Y') AS Todate, l.Daytype, l.LeaveDuration, l.LeaveStatus, l.Remarks, l.ApprovedBy,
         l.ApprovedRemarks, DATE_FORMAT(l.ApprovedDate, '%d-%m-%Y') AS ApprovedDate, l.StaffId, IFNULL(st.StaffName, '') AS StaffName,
         DATE_FORMAT(l.CancelOn, '%d-%m-%Y') AS CancelDate, l.CancelBy, DATE_FORMAT(l.CreatedOn, '%d-%m-%Y') AS ApplyDate
    FROM dbo.StudentLeaveApplication l
    JOIN parent.StudentDetail d ON d.StudentId = l.StudentId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = l.StaffId
   WHERE l.StudentId = StudentId AND (IFNULL(BranchId, 0) = 0 OR l.BranchId = BranchId)
   ORDER BY l.FromDate DESC, l.LeaveId DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The leaves of BranchId sent to StaffId (of StudentId when given), FromDate-Todate and
-- LeaveStatus when given.
CREATE OR REPLACE PROCEDURE dbo.getStudentLeaveListForAdmin(IN StaffId INT, IN StudentId INT, IN BranchId INT, IN FromDate VARCHAR(20),
  IN Todate VARCHAR(20), IN LeaveStatus VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT l.LeaveId, l.StudentId, l.BranchId, l.Session, DATE_FORMAT(l.FromDate, '%d-%m-%Y') AS FromDate,
         DATE_FORMAT(l.ToDate, '%d-%m-%Y') AS Todate, l.Daytype, l.LeaveDuration, l.LeaveStatus, l.Remarks, l.ApprovedBy,
         l.ApprovedRemarks, DATE_FORMAT(l.ApprovedDate, '%d-%m-%Y') AS ApprovedDate, d.StudentName, d.FatherName, d.MobileNo1,
         d.AdmissionNumber, d.RollNo, d.ClassName, d.SectionName, l.StaffId, IFNULL(st.StaffName, '') AS StaffName,
         DATE_FORMAT(l.CreatedOn, '%d-%m-%Y') AS ApplyDate
    FROM dbo.StudentLeaveApplication l
    JOIN parent.StudentDetail d ON d.StudentId = l.StudentId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = l.StaffId
   WHERE l.BranchId = BranchId
     AND (IFNULL(StaffId, 0) = 0 OR l.StaffId = StaffId)
     AND (IFNULL(StudentId, 0) = 0 OR l.StudentId = StudentId)
     AND (parent.ToDate(FromDate) IS NULL OR l.ToDate >= parent.ToDate(FromDate))
     AND (parent.ToDate(Todate) IS NULL OR l.FromDate <= parent.ToDate(Todate))
     AND (IFNULL(LeaveStatus, '') IN ('', 'All') OR l.LeaveStatus = LeaveStatus)
   ORDER BY l.CreatedOn DESC, l.LeaveId DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- LeaveStatus: Approved or Rejected, for a leave still Pending.
CREATE OR REPLACE PROCEDURE dbo.ApproveStudentLeave(IN ApprovedBy INT, IN LeaveStatus VARCHAR(20), IN LeaveId INT,
  IN ApprovedRemarks VARCHAR(500), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(LeaveStatus, '') NOT IN ('Approved', 'Rejected') THEN
    SET Rcode = 0, Rmessage = 'Leave status must be Approved or Rejected';
  ELSE
    UPDATE dbo.StudentLeaveApplication l
       SET l.LeaveStatus = LeaveStatus, l.ApprovedBy = ApprovedBy, l.ApprovedRemarks = ApprovedRemarks, l.ApprovedDate = NOW()
     WHERE l.LeaveId = LeaveId AND l.LeaveStatus = 'Pending';
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'No pending leave found';
    ELSE
      SET Rcode = 1, Rmessage = CONCAT('Leave ', LOWER(LeaveStatus), ' successfully');
    END IF;
  END IF;
END //

-- ---------------------------------------------------------------- transport
-- The student's rounds: vehicle, shift, route and round number.
CREATE OR REPLACE PROCEDURE transport.GetTransportShiftRouteAndRoundNoByStudentId(IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT sr.Id AS TransportShiftRouteStudentRelationId, r.TransportId, r.ShiftId AS ShiftMasterId, r.RouteId, r.RoundNo,
         t.TransportName, sh.ShiftName, ro.RouteName, r.Id AS TransportShiftRouteRelationId
    FROM transport.TransportShiftRouteStudentRelation sr
    JOIN transport.TransportRouteShiftRelation r ON r.Id = sr.TransportShiftRouteRelationId
    LEFT JOIN transport.TransportMaster t ON t.TransportId = r.TransportId
    LEFT JOIN transport.ShiftMaster sh ON sh.ShiftMasterId = r.ShiftId
    LEFT JOIN transport.RouteMaster ro ON ro.RouteId = r.RouteId
   WHERE sr.StudentId = StudentId AND sr.IsActive = 1
   ORDER BY r.ShiftId, r.RoundNo;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Student has no transport');
END //

-- The last location sent by each round the student rides.
CREATE OR REPLACE PROCEDURE ralvinex.GetTransportLiveLocationByStudentId(IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT l.Id, l.Latitude, l.LongLatitude, DATE_FORMAT(l.UploadDate, '%d-%m-%Y %H:%i:%s') AS UploadDate
    FROM transport.TransportShiftRouteStudentRelation sr
    JOIN transport.TransportLiveLocation l ON l.TRSRoundId = sr.TransportShiftRouteRelationId
   WHERE sr.StudentId = StudentId AND sr.IsActive = 1
     AND l.Id = (SELECT MAX(x.Id) FROM transport.TransportLiveLocation x WHERE x.TRSRoundId = l.TRSRoundId);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No location found');
END //

-- The last location sent by round TRSRoundId.
CREATE OR REPLACE PROCEDURE ralvinex.GetTransportLiveLocationByBusId(IN TRSRoundId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT l.Id, l.Latitude, l.LongLatitude, DATE_FORMAT(l.UploadDate, '%d-%m-%Y %H:%i:%s') AS UploadDate
    FROM transport.TransportLiveLocation l
   WHERE l.TRSRoundId = TRSRoundId
   ORDER BY l.Id DESC LIMIT 1;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No location found');
END //

-- ---------------------------------------------------------------- test marks (shown on the app)
CREATE OR REPLACE PROCEDURE parent.getTestSubjectandTestTypeList(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DISTINCT m.Subject FROM ptcsms.TestMarks m WHERE m.StudentId = StudentId AND m.IsDisplayOnApp = 1 ORDER BY m.Subject;
  SELECT DISTINCT m.TestType FROM ptcsms.TestMarks m WHERE m.StudentId = StudentId AND m.IsDisplayOnApp = 1 ORDER BY m.TestType;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: PAGELOAD (all), SUBJECT (Subject, Fromdate-Todate), SUBJECTANDTESTTYPE (also TestType).
CREATE OR REPLACE PROCEDURE parent.TestMarksOf(IN pStudentId INT, IN pAction VARCHAR(30), IN pFrom VARCHAR(20), IN pSubject VARCHAR(200),
  IN pTo VARCHAR(20), IN pTestType VARCHAR(200))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS parent.tmpMarks;
  CREATE TEMPORARY TABLE parent.tmpMarks AS
  SELECT m.Subject, m.TestType, m.Title, DATE_FORMAT(m.TestDate, '%d-%m-%Y') AS TestDate, m.TestDate AS TestDay, m.MaxMarks,
         m.MarksObtain, m.remarks
    FROM ptcsms.TestMarks m
   WHERE m.StudentId = pStudentId AND m.IsDisplayOnApp = 1
     AND (LOWER(pAction) = 'pageload'
          OR (LOWER(pAction) IN ('subject', 'subjectandtesttype')
              AND (IFNULL(pSubject, '') IN ('', 'All') OR m.Subject = pSubject)
              AND (parent.ToDate(pFrom) IS NULL OR m.TestDate >= parent.ToDate(pFrom))
              AND (parent.ToDate(pTo) IS NULL OR m.TestDate <= parent.ToDate(pTo))
              AND (LOWER(pAction) = 'subject' OR IFNULL(pTestType, '') IN ('', 'All') OR m.TestType = pTestType)));
END //

CREATE OR REPLACE PROCEDURE parent.GetTestMarks(IN StudentId INT, IN Action VARCHAR(30), IN Fromdate VARCHAR(20), IN Subject VARCHAR(200),
  IN Todate VARCHAR(20), IN TestType VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL parent.TestMarksOf(StudentId, Action, Fromdate, Subject, Todate, TestType);
  SELECT t.Subject, t.TestType, t.Title, t.TestDate, t.MaxMarks, t.MarksObtain, t.remarks FROM parent.tmpMarks t
   ORDER BY t.TestDay DESC, t.Subject;
  SET Rcode = IF(LOWER(Action) IN ('pageload', 'subject', 'subjectandtesttype'), 1, 0),
      Rmessage = IF(LOWER(Action) IN ('pageload', 'subject', 'subjectandtesttype'), 'Success', 'Unknown action');
  DROP TEMPORARY TABLE IF EXISTS parent.tmpMarks;
END //

-- The tests (one a date and test type, with the marks summed), then their subject rows.
CREATE OR REPLACE PROCEDURE parent.GetTestMarksNested(IN StudentId INT, IN Action VARCHAR(30), IN Fromdate VARCHAR(20), IN Subject VARCHAR(200),
  IN Todate VARCHAR(20), IN TestType VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL parent.TestMarksOf(StudentId, Action, Fromdate, Subject, Todate, TestType);
  SELECT t.TestDate, t.TestType, MIN(t.Title) AS Title, SUM(t.MaxMarks) AS TotalMaxMarks,
         SUM(IF(t.MarksObtain REGEXP '^[0-9]+(\\.[0-9]+)?$', t.MarksObtain + 0, 0)) AS TotalMarksObtain
    FROM parent.tmpMarks t GROUP BY t.TestDay, t.TestDate, t.TestType ORDER BY t.TestDay DESC, t.TestType;
  SELECT t.Subject, t.TestType, t.Title, t.TestDate, t.MaxMarks, t.MarksObtain, t.remarks FROM parent.tmpMarks t
   ORDER BY t.TestDay DESC, t.Subject;
  SET Rcode = IF(LOWER(Action) IN ('pageload', 'subject', 'subjectandtesttype'), 1, 0),
      Rmessage = IF(LOWER(Action) IN ('pageload', 'subject', 'subjectandtesttype'), 'Success', 'Unknown action');
  DROP TEMPORARY TABLE IF EXISTS parent.tmpMarks;
END //
DELIMITER ;
