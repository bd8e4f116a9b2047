-- Small-modules / TimeTable: lectures of a day, subject allocation to teachers, the time table,
-- and the lectures when a teacher or a class is not available.

CREATE TABLE IF NOT EXISTS timetable.LectureMaster (
  LectureId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  lectNo INT NOT NULL,
  lectureTime VARCHAR(100) NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- A subject of a class-section given to a teacher: Counting lectures a week.
CREATE TABLE IF NOT EXISTS timetable.ManageAllocation (
  AutoId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  SubjectId INT NOT NULL,
  TeacherId INT NOT NULL,
  Counting INT NOT NULL DEFAULT 0,
  IsSaturday INT NOT NULL DEFAULT 0,
  isClassTeacher INT NOT NULL DEFAULT 0,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- One lecture of the time table: Tday (day name), Lecture (lecture number).
CREATE TABLE IF NOT EXISTS timetable.TimeTableMaster (
  AutoId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  SubjectId INT NOT NULL,
  Tday VARCHAR(20) NOT NULL,
  TeacherId INT NOT NULL,
  Lecture INT NOT NULL,
  Lstatus VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS timetable.TbNotAvail (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  TeacherId INT NOT NULL,
  Date DATE NOT NULL,
  LectNo INT NOT NULL
);

CREATE TABLE IF NOT EXISTS timetable.TbClassNotAvail (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  Date DATE NOT NULL,
  LectNo INT NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0
);

-- A date sent as MM/dd/yyyy, dd-MM-yyyy or yyyy-MM-dd.
CREATE OR REPLACE FUNCTION timetable.AsDate(Value VARCHAR(30)) RETURNS DATE DETERMINISTIC
  RETURN CASE WHEN Value IS NULL OR TRIM(Value) = '' THEN NULL
              WHEN Value REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}' THEN STR_TO_DATE(LEFT(Value, 10), '%m/%d/%Y')
              WHEN Value REGEXP '^[0-9]{1,2}-[0-9]{1,2}-[0-9]{4}' THEN STR_TO_DATE(LEFT(Value, 10), '%d-%m-%Y')
              ELSE CAST(LEFT(Value, 10) AS DATE) END;

DELIMITER //
-- Action: NEW sets the time of lecture lectureNo of BranchId (adds the lecture, or changes its
-- time when the branch has it), GET lists. Both return the lectures of BranchId.
CREATE OR REPLACE PROCEDURE timetable.AddUpdateLecture(
  IN Action VARCHAR(50), IN BranchId INT, IN lectureNo INT, IN lectureTime VARCHAR(100), IN CreatedBy INT, IN IpAddress VARCHAR(50),
  IN UpdatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'NEW' THEN
    IF IFNULL(lectureNo, 0) <= 0 THEN
      SET Rcode = 0, Rmessage = 'Lecture number is required';
    ELSEIF EXISTS (SELECT 1 FROM timetable.LectureMaster l WHERE l.BranchId = BranchId AND l.lectNo = lectureNo) THEN
      UPDATE timetable.LectureMaster l SET l.lectureTime = lectureTime, l.UpdatedBy = CreatedBy, l.UpdatedOn = NOW(), l.IpAddress = IpAddress
       WHERE l.BranchId = BranchId AND l.lectNo = lectureNo;
      SET Rcode = 1, Rmessage = 'Lecture updated successfully';
    ELSE
      INSERT INTO timetable.LectureMaster (BranchId, lectNo, lectureTime, CreatedBy, IpAddress)
      VALUES (BranchId, lectureNo, lectureTime, IFNULL(CreatedBy, 0), IpAddress);
      SET Rcode = 1, Rmessage = 'Lecture added successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT l.BranchId AS Branchid, l.lectNo, l.lectureTime FROM timetable.LectureMaster l WHERE l.BranchId = BranchId ORDER BY l.lectNo;
END //

-- Action: GET lists the lectures of BranchId with their ids.
CREATE OR REPLACE PROCEDURE timetable.LectureDetails(IN Action VARCHAR(50), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT l.BranchId, l.LectureId, l.lectureTime AS LectureTime, l.lectNo
    FROM timetable.LectureMaster l WHERE Rcode = 1 AND l.BranchId = BranchId ORDER BY l.lectNo;
END //

-- Action: NEW gives SubjectId of ClassId/SectionId to TeacherId (Rcode 0 when that subject of the
-- class-section is given already), UPDATE changes AutoId, DELETE removes AutoId, GET lists.
-- Every action returns the allocations of BranchId narrowed to ClassId, SubjectId and SectionId
-- when they are not 0.
CREATE OR REPLACE PROCEDURE timetable.Sp_manageallocation(
  IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SubjectId INT, IN SectionId INT, IN AutoId INT, IN TeacherId INT,
  IN Counting INT, IN IsSaturday INT, IN isClassTeacher INT, IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('NEW', 'UPDATE') AND (IFNULL(ClassId, 0) = 0 OR IFNULL(SectionId, 0) = 0 OR IFNULL(SubjectId, 0) = 0 OR IFNULL(TeacherId, 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'Class, section, subject and teacher are required';
  ELSEIF Action = 'NEW' THEN
    IF EXISTS (SELECT 1 FROM timetable.ManageAllocation m WHERE m.BranchId = BranchId AND m.ClassId = ClassId
                 AND m.SectionId = SectionId AND m.SubjectId = SubjectId) THEN
      SET Rcode = 0, Rmessage = 'Subject is already allocated for this class and section';
    ELSE
      INSERT INTO timetable.ManageAllocation (BranchId, ClassId, SectionId, SubjectId, TeacherId, Counting, IsSaturday, isClassTeacher, CreatedBy, IpAddress)
      VALUES (BranchId, ClassId, SectionId, SubjectId, TeacherId, IFNULL(Counting, 0), IFNULL(IsSaturday, 0), IFNULL(isClassTeacher, 0),
              IFNULL(CreatedBy, 0), IpAddress);
      SET Rcode = 1, Rmessage = 'Allocation saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE timetable.ManageAllocation m
       SET m.ClassId = ClassId, m.SectionId = SectionId, m.SubjectId = SubjectId, m.TeacherId = TeacherId,
           m.Counting = IFNULL(Counting, 0), m.IsSaturday = IFNULL(IsSaturday, 0), m.isClassTeacher = IFNULL(isClassTeacher, 0), m.IpAddress = IpAddress
     WHERE m.AutoId = AutoId AND m.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Allocation updated successfully', 'Allocation not found');
  ELSEIF Action = 'DELETE' THEN
    DELETE m FROM timetable.ManageAllocation m WHERE m.AutoId = AutoId AND m.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Allocation deleted successfully', 'Allocation not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT m.AutoId, m.BranchId, m.ClassId, m.SubjectId, m.SectionId, m.Counting, m.IsSaturday, m.isClassTeacher, b.BranchName,
         c.ClassName AS ClassMasterName, sec.SectionName, sub.SubjectName, st.StaffName, m.TeacherId AS StaffId,
         IFNULL(st.StaffCategoryId, 0) AS StaffCategoryId
    FROM timetable.ManageAllocation m
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = m.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = m.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = m.SectionId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = m.SubjectId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = m.TeacherId
   WHERE m.BranchId = BranchId
     AND (IFNULL(ClassId, 0) = 0 OR m.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR m.SectionId = SectionId)
     AND (Action = 'DELETE' OR IFNULL(SubjectId, 0) = 0 OR m.SubjectId = SubjectId)
   ORDER BY m.ClassId, m.SectionId, m.SubjectId;
END //

-- Action: NEW puts SubjectId of ClassId/SectionId with TeacherId in lecture Lecture of day Tday
-- (Rcode 0 when the class-section has a lecture then or the teacher teaches another class
-- then), UPDATE changes AutoId (same checks), DELETE removes AutoId,
-- GET lists. Every action returns the time table of BranchId narrowed to ClassId, SubjectId,
-- SectionId, StaffCategoryId, TeacherId and Lecture when they are not 0 and Lstatus when given.
CREATE OR REPLACE PROCEDURE timetable.Sp_ManageTimeTableMaster(
  IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SubjectId INT, IN SectionId INT, IN AutoId INT, IN StaffCategoryId INT,
  IN Tday VARCHAR(20), IN TeacherId INT, IN Lecture INT, IN Lstatus VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(AutoId, 0);
  IF Action IN ('NEW', 'UPDATE') THEN
    IF IFNULL(ClassId, 0) = 0 OR IFNULL(SectionId, 0) = 0 OR IFNULL(TeacherId, 0) = 0 OR IFNULL(Lecture, 0) = 0 OR IFNULL(Tday, '') = '' THEN
      SET Rcode = 0, Rmessage = 'Class, section, teacher, day and lecture are required';
    ELSEIF EXISTS (SELECT 1 FROM timetable.TimeTableMaster t WHERE t.BranchId = BranchId AND t.ClassId = ClassId AND t.SectionId = SectionId
                     AND t.Tday = Tday AND t.Lecture = Lecture AND t.AutoId <> vId) THEN
      SET Rcode = 0, Rmessage = 'The class already has a lecture then';
    ELSEIF EXISTS (SELECT 1 FROM timetable.TimeTableMaster t WHERE t.BranchId = BranchId AND t.TeacherId = TeacherId
                     AND t.Tday = Tday AND t.Lecture = Lecture AND t.AutoId <> vId) THEN
      SET Rcode = 0, Rmessage = 'The teacher already has a lecture then';
    ELSEIF Action = 'NEW' THEN
      INSERT INTO timetable.TimeTableMaster (BranchId, ClassId, SectionId, SubjectId, Tday, TeacherId, Lecture, Lstatus)
      VALUES (BranchId, ClassId, SectionId, IFNULL(SubjectId, 0), Tday, TeacherId, Lecture, Lstatus);
      SET Rcode = 1, Rmessage = 'Time table saved successfully';
    ELSE
      UPDATE timetable.TimeTableMaster t
         SET t.ClassId = ClassId, t.SectionId = SectionId, t.SubjectId = IFNULL(SubjectId, 0), t.Tday = Tday, t.TeacherId = TeacherId,
             t.Lecture = Lecture, t.Lstatus = Lstatus
       WHERE t.AutoId = vId AND t.BranchId = BranchId;
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Time table updated successfully', 'Lecture not found');
    END IF;
  ELSEIF Action = 'DELETE' THEN
    DELETE t FROM timetable.TimeTableMaster t WHERE t.AutoId = vId AND t.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Lecture deleted successfully', 'Lecture not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT t.BranchId, b.BranchName, t.ClassId, c.ClassName, t.SubjectId, sub.SubjectName, t.SectionId, sec.SectionName, t.AutoId, t.Tday,
         t.TeacherId, st.StaffName, t.Lecture, t.Lstatus, IFNULL(st.StaffCategoryId, 0) AS StaffCategoryId
    FROM timetable.TimeTableMaster t
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = t.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = t.SectionId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = t.SubjectId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = t.TeacherId
   WHERE t.BranchId = BranchId
     AND (IFNULL(ClassId, 0) = 0 OR t.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR t.SectionId = SectionId)
     AND (IFNULL(SubjectId, 0) = 0 OR t.SubjectId = SubjectId) AND (IFNULL(StaffCategoryId, 0) = 0 OR st.StaffCategoryId = StaffCategoryId)
     AND (Action IN ('DELETE', 'NEW', 'UPDATE') OR IFNULL(TeacherId, 0) = 0 OR t.TeacherId = TeacherId)
     AND (Action IN ('DELETE', 'NEW', 'UPDATE') OR IFNULL(Lecture, 0) = 0 OR t.Lecture = Lecture)
     AND (Action IN ('DELETE', 'NEW', 'UPDATE') OR IFNULL(Lstatus, '') = '' OR t.Lstatus = Lstatus)
   ORDER BY t.ClassId, t.SectionId, FIELD(t.Tday, 'Monday', 'Tuesday', 'Wednesday', 'Thursday', 'Friday', 'Saturday', 'Sunday'), t.Lecture;
END //

-- Action: INSERT marks TeacherId not available in the lectures of tvp ([{RowId, LectNo}]) on each
-- day from FromDate to ToDate, DELETE clears TeacherId's marks of Date, GET lists. Every action
-- returns, for each teacher (TeacherId when not 0) and day, the lectures when they are not
-- available.
CREATE OR REPLACE PROCEDURE timetable.Sp_insertUpdateTbNotAvail(
  IN Action VARCHAR(50), IN BranchId INT, IN TeacherId INT, IN Date VARCHAR(30), IN FromDate DATE, IN ToDate DATE, IN tvp JSON,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'INSERT' THEN
    IF ToDate < FromDate OR JSON_LENGTH(IFNULL(tvp, '[]')) = 0 THEN
      SET Rcode = 0, Rmessage = 'Dates and lectures are required';
    ELSE
      INSERT INTO timetable.TbNotAvail (BranchId, TeacherId, Date, LectNo)
      WITH RECURSIVE d (Day) AS (SELECT FromDate UNION ALL SELECT d.Day + INTERVAL 1 DAY FROM d WHERE d.Day < ToDate)
      SELECT DISTINCT BranchId, TeacherId, d.Day, t.LectNo
        FROM d CROSS JOIN JSON_TABLE(tvp, '$[*]' COLUMNS (LectNo INT PATH '$.LectNo')) t
       WHERE NOT EXISTS (SELECT 1 FROM timetable.TbNotAvail n WHERE n.TeacherId = TeacherId AND n.Date = d.Day AND n.LectNo = t.LectNo);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    DELETE n FROM timetable.TbNotAvail n WHERE n.BranchId = BranchId AND n.TeacherId = TeacherId AND n.Date = timetable.AsDate(Date);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Deleted successfully', 'Record not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT n.BranchId, MAX(s.StaffName) AS StaffName, n.TeacherId AS StaffId, MAX(IFNULL(s.StaffCategoryId, 0)) AS StaffCategoryId,
         DATE_FORMAT(n.Date, '%m/%d/%Y') AS Date, GROUP_CONCAT(n.LectNo ORDER BY n.LectNo) AS LectureNo, MAX(dg.DesignationName) AS DesignationName
    FROM timetable.TbNotAvail n
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = n.TeacherId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
   WHERE n.BranchId = BranchId AND (IFNULL(TeacherId, 0) = 0 OR n.TeacherId = TeacherId)
   GROUP BY n.BranchId, n.TeacherId, n.Date
   ORDER BY n.Date, n.TeacherId;
END //

-- Action: INSERT marks ClassId not available on Date in the lectures of tvp ([{LectNo,
-- SectionId}]), DELETE clears the marks of ClassId/SectionId on Date, GET lists. Every action
-- returns, for each section of ClassId (every class when 0) and day, the lectures when it is not
-- available.
CREATE OR REPLACE PROCEDURE timetable.sp_insertUpdateTbClassNotAvail(
  IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN Date DATE, IN CreatedBy INT, IN tvp JSON,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'INSERT' THEN
    IF JSON_LENGTH(IFNULL(tvp, '[]')) = 0 THEN
      SET Rcode = 0, Rmessage = 'Lectures are required';
    ELSE
      INSERT INTO timetable.TbClassNotAvail (BranchId, ClassId, SectionId, Date, LectNo, CreatedBy)
      SELECT DISTINCT BranchId, ClassId, t.SectionId, Date, t.LectNo, IFNULL(CreatedBy, 0)
        FROM JSON_TABLE(tvp, '$[*]' COLUMNS (LectNo INT PATH '$.LectNo', SectionId INT PATH '$.SectionId')) t
       WHERE NOT EXISTS (SELECT 1 FROM timetable.TbClassNotAvail n WHERE n.ClassId = ClassId AND n.SectionId = t.SectionId
                           AND n.Date = Date AND n.LectNo = t.LectNo);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    DELETE n FROM timetable.TbClassNotAvail n WHERE n.BranchId = BranchId AND n.ClassId = ClassId AND n.SectionId = SectionId AND n.Date = Date;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Deleted successfully', 'Record not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT DATE_FORMAT(n.Date, '%m/%d/%Y') AS Date, n.BranchId, MAX(c.ClassName) AS ClassName, n.ClassId, MAX(sec.SectionName) AS SectionName,
         n.SectionId, GROUP_CONCAT(n.LectNo ORDER BY n.LectNo) AS LectureNo
    FROM timetable.TbClassNotAvail n
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = n.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = n.SectionId
   WHERE n.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR n.ClassId = ClassId)
   GROUP BY n.Date, n.BranchId, n.ClassId, n.SectionId
   ORDER BY n.Date, n.ClassId, n.SectionId;
END //

-- The time table of ClassId/SectionId in BranchId on Day (every day when not given): each
-- lecture with its time, subject and teacher.
CREATE OR REPLACE PROCEDURE timetable.ClasswiseTimeTable(
  IN BranchId INT, IN ClassId INT, IN SectionId INT, IN Day VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT t.Tday, t.Lecture, l.lectureTime AS LectureTime, c.ClassName, sec.SectionName, sub.SubjectName, st.StaffName, t.Lstatus
    FROM timetable.TimeTableMaster t
    LEFT JOIN timetable.LectureMaster l ON l.BranchId = t.BranchId AND l.lectNo = t.Lecture
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = t.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = t.SectionId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = t.SubjectId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = t.TeacherId
   WHERE t.BranchId = BranchId AND t.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR t.SectionId = SectionId)
     AND (IFNULL(Day, '') = '' OR t.Tday = Day)
   ORDER BY FIELD(t.Tday, 'Monday', 'Tuesday', 'Wednesday', 'Thursday', 'Friday', 'Saturday', 'Sunday'), t.Lecture;
END //

-- The time table of StaffId (of every teacher of StaffCategoryId when StaffId is 0) in BranchId
-- on Day (every day when not given).
CREATE OR REPLACE PROCEDURE timetable.TeacherwiseTimeTable(
  IN BranchId INT, IN StaffCategoryId INT, IN StaffId INT, IN Day VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT st.StaffName, t.Tday, t.Lecture, l.lectureTime AS LectureTime, c.ClassName, sec.SectionName, sub.SubjectName, t.Lstatus
    FROM timetable.TimeTableMaster t
    JOIN dbo.StaffMaster st ON st.StaffMasterId = t.TeacherId
    LEFT JOIN timetable.LectureMaster l ON l.BranchId = t.BranchId AND l.lectNo = t.Lecture
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = t.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = t.SectionId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = t.SubjectId
   WHERE t.BranchId = BranchId
     AND (IFNULL(StaffId, 0) = 0 OR t.TeacherId = StaffId) AND (IFNULL(StaffCategoryId, 0) = 0 OR st.StaffCategoryId = StaffCategoryId)
     AND (IFNULL(Day, '') = '' OR t.Tday = Day)
   ORDER BY st.StaffName, FIELD(t.Tday, 'Monday', 'Tuesday', 'Wednesday', 'Thursday', 'Friday', 'Saturday', 'Sunday'), t.Lecture;
END //
DELIMITER ;
