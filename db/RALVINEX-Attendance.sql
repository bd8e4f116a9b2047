-- RALVINEX-Attendance: daily, period, bus, hostel and mess attendance of students, its SMS and
-- notification write-back, the not-marked and absence reports, PTM attendance, the leave report,
-- student temperatures, fee SMS and notification reports.

-- What the attendance lists show of a student.
ALTER TABLE dbo.StudentMaster
  ADD COLUMN IF NOT EXISTS UsedApp VARCHAR(10) NULL,
  ADD COLUMN IF NOT EXISTS UsedSMS VARCHAR(10) NULL;

-- The marks are ralvinex.StudentAttendance and the periods dbo.PeriodMaster (Common.sql); the
-- hostellers are those with a bed (hostel.AssignBed, db/Hostel.sql), the mess members those of
-- mess.StudentMess, in the slots of mess.MessSlot (db/Mess.sql).

-- A bus round's students and their terminals are transport.TransportShiftRouteStudentRelation
-- (TransportShiftRouteRelationId: the round) and transport.TerminalMaster, its notifications
-- dbo.TransportNotificationLog (db/Transport.sql).

-- PTM (parent-teacher meeting) attendance.
CREATE TABLE IF NOT EXISTS dbo.PTMAttendance (
  PTMAttendanceId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  StudentId INT NOT NULL,
  AttendanceDate DATE NOT NULL,
  AttendanceStatus VARCHAR(20) NULL,
  Remarks VARCHAR(500) NULL,
  CreatedBy INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Leave applications of students: dbo.StudentLeaveApplication (Common.sql).

-- Body temperatures taken at arrival (InTime) and departure (OutTime), and the normal value of
-- a branch.
CREATE TABLE IF NOT EXISTS dbo.StudentTemprature (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  InTimeTemprature DECIMAL(5,2) NULL,
  InTime VARCHAR(20) NULL,
  OutTimeTemprature DECIMAL(5,2) NULL,
  OutTime VARCHAR(20) NULL,
  UploadDate DATE NOT NULL
);
CREATE TABLE IF NOT EXISTS dbo.TempratureSetting (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  NormalTemprature DECIMAL(5,2) NOT NULL,
  Days INT NULL
);

-- Fee SMS / notifications sent (ReportType Balance or Paid).
CREATE TABLE IF NOT EXISTS examptc.FeeSMSReport (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ReportType VARCHAR(20) NOT NULL,
  BranchId INT NULL,
  StudentId INT NOT NULL,
  MobileNo VARCHAR(20) NULL,
  Message TEXT NULL,
  SentMessageTemplate TEXT NULL,
  Title VARCHAR(500) NULL,
  Amount DECIMAL(12,2) NULL,
  SMSResponse TEXT NULL,
  SentSMS VARCHAR(20) NULL,
  SentNotification VARCHAR(20) NULL,
  NotificationResponse TEXT NULL,
  CreateOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Notifications sent to staff (AppName: the app they went to).
CREATE TABLE IF NOT EXISTS dbo.StaffNotification (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  AppName VARCHAR(50) NULL,
  PageUrl VARCHAR(500) NULL,
  Title VARCHAR(500) NULL,
  Message TEXT NULL,
  SentMessageTemplate TEXT NULL,
  NotificationResponse TEXT NULL,
  CreateDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A value from a table-valued parameter (a string) as a number: empty or missing is 0.
CREATE OR REPLACE FUNCTION ralvinex.ToInt(v VARCHAR(50)) RETURNS INT DETERMINISTIC
  RETURN CASE WHEN v IS NULL OR TRIM(v) = '' THEN 0 WHEN LOWER(v) = 'true' THEN 1 WHEN LOWER(v) = 'false' THEN 0
              ELSE CAST(v AS DECIMAL(12,2)) END;

DELIMITER //
-- The students of an attendance list with their marks (shared by the procedures below).
-- Kind: Class, Period, Bus, Hostel, Mess (the AttendanceType of the marks).
-- Mode: day (every student of the list with the marks of FromDate), pending (the students of the
-- list with no mark on FromDate), range (each mark between FromDate and ToDate).
-- Students: BranchId, ClassId when > 0, the sections of SectionList (JSON rows of SectionId) or
-- SectionId when > 0; Bus: those who ride RoundId; Hostel: the hostellers (with a bed; of
-- BuildingId, BlockId, StaffId's rooms when > 0); Mess: the members (of MessId when > 0), one row
-- a slot of their mess (MessSlotId only, when > 0).
CREATE OR REPLACE PROCEDURE ralvinex.AttendanceList(
  IN pKind VARCHAR(20), IN pMode VARCHAR(10), IN pBranchId INT, IN pClassId INT, IN pSectionId INT,
  IN pSectionList LONGTEXT, IN pFromDate DATE, IN pToDate DATE, IN pPeriodId INT, IN pSubjectId INT,
  IN pRoundId INT, IN pBuildingId INT, IN pBlockId INT, IN pMessId INT, IN pMessSlotId INT, IN pStaffId INT)
BEGIN
  DECLARE vSections INT DEFAULT IFNULL(JSON_LENGTH(NULLIF(pSectionList, '')), 0);
  DECLARE vFrom DATE DEFAULT IFNULL(pFromDate, CURDATE());
  DECLARE vTo DATE DEFAULT IFNULL(pToDate, IFNULL(pFromDate, CURDATE()));
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ImagePath, s.FatherName, c.ClassName,
         s.ClassId AS classId, sec.SectionName, s.SectionId, s.MobileNo1, s.MobileNo2, s.UsedApp, s.UsedSMS,
         s.UsedApp AS PTCSMS, s.UsedApp AS RALVINEX, IFNULL(s.RollNo, 0) AS RollNo, s.AdmissionNumber,
         s.EnrollmentNo, CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' WHEN 3 THEN 'Other' END AS Gender,
         IFNULL(s.GenderId, 0) AS GenderId, s.HostelNo,
         IFNULL(a.SentSMS, '') AS SentSMS, a.SMSResponse, a.SentMessageTemplate, a.SentNotification,
         a.NotificationResponse, a.Message, a.Title, a.SentBy,
         IFNULL(a.Absent, 0) AS Absent, IFNULL(a.Persent, 0) AS Persent, IFNULL(a.Persent, 0) AS Present,
         IFNULL(a.`Leave`, 0) AS `Leave`, IFNULL(a.Holiday, 0) AS Holiday, a.LeaveResion,
         IF(a.AttendanceId IS NULL, 'Not Marked', 'Marked') AS status,
         DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS UploadDate,
         IFNULL(a.GameLeave, 0) AS GameLeave, IFNULL(a.SummerVacation, 0) AS SummerVacation,
         IFNULL(a.Pending, 0) AS Pending, IFNULL(a.LateCommer, 0) AS LateCommer,
         IFNULL(a.PeriodId, NULLIF(pPeriodId, 0)) AS PeriodId, IFNULL(a.SubjectId, NULLIF(pSubjectId, 0)) AS SubjectId,
         p.PeriodName, sub.SubjectName, a.AttendanceTime AS `Time`,
         IFNULL(st.TransportShiftRouteRelationId, 0) AS RoundId, IFNULL(st.TerminalId, 0) AS TerminalId, t.TerminalName,
         IFNULL(bl.BuildingId, 0) AS BuildingId, bl.BuildingName, bl.BuildingName AS HostelName, IFNULL(bl.BlockId, 0) AS BlockId, bl.BlockName,
         IFNULL(sm.StudentMessId, 0) AS StudentMessId, IFNULL(sm.MessId, 0) AS MessId, mm.MessName, IFNULL(ms.MessSlotId, 0) AS MessSlotId, ms.MessSlotName,
         CASE WHEN a.AttendanceId IS NULL THEN '' WHEN a.Persent = 1 THEN 'Present' WHEN a.Absent = 1 THEN 'Absent'
              WHEN a.`Leave` = 1 THEN 'Leave' ELSE '' END AS Attendance
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN transport.TransportShiftRouteStudentRelation st ON pKind = 'Bus' AND st.StudentId = s.StudentMasterId
         AND st.TransportShiftRouteRelationId = pRoundId AND st.IsActive = 1
    LEFT JOIN transport.TerminalMaster t ON t.TerminalId = st.TerminalId
    LEFT JOIN hostel.AssignBed ab ON ab.StudentId = s.StudentMasterId AND ab.IsActive = 1
    LEFT JOIN hostel.BedLocation bl ON bl.BedId = ab.BedId
    LEFT JOIN mess.StudentMess sm ON pKind = 'Mess' AND sm.StudentId = s.StudentMasterId AND sm.IsActive = 1
         AND (IFNULL(pMessId, 0) = 0 OR sm.MessId = pMessId)
    LEFT JOIN mess.MessMaster mm ON mm.MessId = sm.MessId
    LEFT JOIN mess.MessSlot ms ON ms.MessId = sm.MessId AND ms.IsActive = 1 AND (IFNULL(pMessSlotId, 0) = 0 OR ms.MessSlotId = pMessSlotId)
    LEFT JOIN ralvinex.StudentAttendance a ON a.StudentId = s.StudentMasterId AND a.AttendanceType = pKind
         AND a.AttendanceDate BETWEEN vFrom AND IF(pMode = 'range', vTo, vFrom)
         AND (pKind <> 'Period' OR IFNULL(pPeriodId, 0) = 0 OR a.PeriodId = pPeriodId)
         AND (pKind <> 'Bus' OR a.RoundId = pRoundId)
         AND (pKind <> 'Mess' OR a.MessSlotId <=> ms.MessSlotId)
    LEFT JOIN dbo.PeriodMaster p ON p.PeriodId = IFNULL(a.PeriodId, NULLIF(pPeriodId, 0))
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = IFNULL(a.SubjectId, NULLIF(pSubjectId, 0))
   WHERE s.BranchId = pBranchId AND s.IsActive = 1
     AND (IFNULL(pClassId, 0) = 0 OR s.ClassId = pClassId)
     AND (CASE WHEN vSections > 0 THEN s.SectionId IN (SELECT j.SectionId FROM JSON_TABLE(pSectionList, '$[*]' COLUMNS (SectionId INT PATH '$.SectionId')) j)
               WHEN IFNULL(pSectionId, 0) > 0 THEN s.SectionId = pSectionId ELSE 1 END)
     AND (pKind <> 'Bus' OR st.Id IS NOT NULL)
     AND (pKind <> 'Hostel' OR (ab.AssignedId IS NOT NULL AND (IFNULL(pBuildingId, 0) = 0 OR bl.BuildingId = pBuildingId)
          AND (IFNULL(pBlockId, 0) = 0 OR bl.BlockId = pBlockId)
          AND (IFNULL(pStaffId, 0) = 0 OR EXISTS (SELECT 1 FROM hostel.StaffRoomAssignment sr
                 WHERE sr.RoomId = bl.RoomId AND sr.StaffId = pStaffId AND sr.IsActive = 1))))
     AND (pKind <> 'Mess' OR ms.MessSlotId IS NOT NULL)
     AND (pMode <> 'pending' OR a.AttendanceId IS NULL)
     AND (pMode <> 'range' OR a.AttendanceId IS NOT NULL)
   ORDER BY s.ClassId, s.SectionId, IFNULL(s.RollNo, 0), s.StudentMasterId, a.AttendanceDate;
END //

-- Saves the marks of the rows of pRows (JSON, the callers' tpMarkAttendanceHistory) for pDate:
-- a student's earlier mark of the same kind, day (period, round, mess slot) is replaced. Only
-- students of pBranchId are marked; pCount says how many were.
CREATE OR REPLACE PROCEDURE ralvinex.AttendanceSave(
  IN pKind VARCHAR(20), IN pBranchId INT, IN pDate DATE, IN pPeriodId INT, IN pSubjectId INT, IN pRoundId INT,
  IN pBuildingId INT, IN pBlockId INT, IN pMessId INT, IN pMessSlotId INT, IN pUserId INT, IN pIp VARCHAR(50),
  IN pRows LONGTEXT, OUT pCount INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS ralvinex.tmpMark;
  CREATE TEMPORARY TABLE ralvinex.tmpMark AS
    SELECT ralvinex.ToInt(COALESCE(j.sid1, j.sid2)) AS StudentId,
           ralvinex.ToInt(COALESCE(j.persent, j.present)) AS Persent, ralvinex.ToInt(COALESCE(j.absent1, j.absent2)) AS Absent,
           ralvinex.ToInt(j.holiday) AS Holiday, ralvinex.ToInt(j.lv) AS Lv, j.leaveResion AS LeaveResion,
           ralvinex.ToInt(j.GameLeave) AS GameLeave, ralvinex.ToInt(j.SummerVacation) AS SummerVacation,
           ralvinex.ToInt(j.Pending) AS Pending, ralvinex.ToInt(j.LateCommer) AS LateCommer,
           NULLIF(ralvinex.ToInt(IFNULL(j.period, pPeriodId)), 0) AS PeriodId, NULLIF(j.atime, '') AS AttendanceTime,
           j.msg AS Message, j.tmpl AS SentMessageTemplate, COALESCE(j.title1, j.title2) AS Title,
           NULLIF(j.smsResponse, '') AS SMSResponse, NULLIF(j.sentSMS, '') AS SentSMS,
           NULLIF(j.sentNotification, '') AS SentNotification, NULLIF(j.NotificationResponse, '') AS NotificationResponse,
           COALESCE(NULLIF(j.mob1, ''), NULLIF(j.mob2, '')) AS MobileNo
      FROM JSON_TABLE(IFNULL(NULLIF(pRows, ''), '[]'), '$[*]' COLUMNS (
             sid1 VARCHAR(20) PATH '$.studentId', sid2 VARCHAR(20) PATH '$.StudentId',
             persent VARCHAR(10) PATH '$.persent', present VARCHAR(10) PATH '$.Present',
             absent1 VARCHAR(10) PATH '$.absent', absent2 VARCHAR(10) PATH '$.Absent',
             holiday VARCHAR(10) PATH '$.holiday', lv VARCHAR(10) PATH '$.leave', leaveResion VARCHAR(500) PATH '$.leaveResion',
             GameLeave VARCHAR(10) PATH '$.GameLeave', SummerVacation VARCHAR(10) PATH '$.SummerVacation',
             Pending VARCHAR(10) PATH '$.Pending', LateCommer VARCHAR(10) PATH '$.LateCommer',
             period VARCHAR(20) PATH '$.Period', atime VARCHAR(20) PATH '$.Time',
             msg TEXT PATH '$.Message', tmpl TEXT PATH '$.SentMessageTemplate',
             title1 VARCHAR(500) PATH '$.title', title2 VARCHAR(500) PATH '$.Title',
             smsResponse TEXT PATH '$.smsResponse', sentSMS VARCHAR(20) PATH '$.sentSMS',
             sentNotification VARCHAR(20) PATH '$.sentNotification', NotificationResponse TEXT PATH '$.NotificationResponse',
             mob1 VARCHAR(20) PATH '$.MobileNo', mob2 VARCHAR(20) PATH '$.MobileNo1')) j;
  DELETE a FROM ralvinex.StudentAttendance a JOIN ralvinex.tmpMark t ON t.StudentId = a.StudentId
   WHERE a.AttendanceType = pKind AND a.BranchId = pBranchId AND a.AttendanceDate = pDate AND a.PeriodId <=> t.PeriodId
     AND a.RoundId <=> NULLIF(pRoundId, 0) AND a.MessSlotId <=> NULLIF(pMessSlotId, 0);
  INSERT INTO ralvinex.StudentAttendance (AttendanceType, BranchId, StudentId, ClassId, SectionId, AttendanceDate,
         PeriodId, SubjectId, RoundId, BuildingId, BlockId, MessId, MessSlotId, Persent, Absent, Holiday, `Leave`,
         LeaveResion, GameLeave, SummerVacation, Pending, LateCommer, AttendanceTime, Message, SentMessageTemplate,
         Title, SMSResponse, SentSMS, SentNotification, NotificationResponse, MobileNo, CreatedBy, IPAddress)
  SELECT pKind, s.BranchId, s.StudentMasterId, s.ClassId, s.SectionId, pDate, t.PeriodId, NULLIF(pSubjectId, 0),
         NULLIF(pRoundId, 0), NULLIF(pBuildingId, 0), NULLIF(pBlockId, 0), NULLIF(pMessId, 0), NULLIF(pMessSlotId, 0),
         t.Persent, t.Absent, t.Holiday, t.Lv, t.LeaveResion, t.GameLeave, t.SummerVacation, t.Pending, t.LateCommer,
         t.AttendanceTime, t.Message, t.SentMessageTemplate, t.Title, t.SMSResponse, t.SentSMS, t.SentNotification,
         t.NotificationResponse, t.MobileNo, pUserId, pIp
    FROM ralvinex.tmpMark t JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId AND s.BranchId = pBranchId;
  SET pCount = ROW_COUNT();
  DROP TEMPORARY TABLE ralvinex.tmpMark;
END //

-- Writes what was sent (message, SMS reply, notification state, mobile number) onto today's marks
-- of the kinds pKind (a comma list) of the students of pRows. Rcode 1 when a mark was updated, else 0.
CREATE OR REPLACE PROCEDURE ralvinex.AttendanceSendUpdate(IN pKind VARCHAR(20), IN pRows LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE ralvinex.StudentAttendance a
    JOIN JSON_TABLE(IFNULL(NULLIF(pRows, ''), '[]'), '$[*]' COLUMNS (
           sid1 VARCHAR(20) PATH '$.studentId', sid2 VARCHAR(20) PATH '$.StudentId',
           msg TEXT PATH '$.Message', tmpl TEXT PATH '$.SentMessageTemplate',
           title1 VARCHAR(500) PATH '$.title', title2 VARCHAR(500) PATH '$.Title',
           smsResponse TEXT PATH '$.smsResponse', sentSMS VARCHAR(20) PATH '$.sentSMS',
           sentNotification VARCHAR(20) PATH '$.sentNotification', NotificationResponse TEXT PATH '$.NotificationResponse',
           mob1 VARCHAR(20) PATH '$.MobileNo', mob2 VARCHAR(20) PATH '$.MobileNo1')) j
      ON a.StudentId = ralvinex.ToInt(COALESCE(j.sid1, j.sid2))
     SET a.Message = IFNULL(NULLIF(j.msg, ''), a.Message),
         a.SentMessageTemplate = IFNULL(NULLIF(j.tmpl, ''), a.SentMessageTemplate),
         a.Title = IFNULL(NULLIF(COALESCE(j.title1, j.title2), ''), a.Title),
         a.SMSResponse = IFNULL(NULLIF(j.smsResponse, ''), a.SMSResponse),
         a.SentSMS = IFNULL(NULLIF(j.sentSMS, ''), a.SentSMS),
         a.SentNotification = IFNULL(NULLIF(j.sentNotification, ''), a.SentNotification),
         a.NotificationResponse = IFNULL(NULLIF(j.NotificationResponse, ''), a.NotificationResponse),
         a.MobileNo = IFNULL(COALESCE(NULLIF(j.mob1, ''), NULLIF(j.mob2, '')), a.MobileNo)
   WHERE FIND_IN_SET(a.AttendanceType, pKind) > 0 AND a.AttendanceDate = CURDATE();
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = 'Attendance SMS and notification status updated';
  ELSE
    SET Rcode = 0, Rmessage = 'No attendance of today for these students';
  END IF;
END //

-- The marks of today of kind pKind in BranchId that no notification went out for yet, in the
-- columns sendSMSandNotification reads (optionally only ClassIds / SectionIds / StudentIds, given as
-- comma lists, and only NotificationforStatus: Absent, Present, Leave, or all). MessageTemplates,
-- when given, is the message; {StudentName} and {Status} in it are filled in.
CREATE OR REPLACE PROCEDURE ralvinex.AttendanceToNotify(IN pKind VARCHAR(20), IN pBranchId INT, IN pClassIds VARCHAR(1000),
  IN pSectionIds VARCHAR(1000), IN pStudentIds VARCHAR(4000), IN pStatus VARCHAR(50), IN pTemplate TEXT, IN pFromDate DATE, IN pToDate DATE)
BEGIN
  SELECT a.StudentId AS studentId, s.StudentName, s.FatherName, IFNULL(s.RollNo, 0) AS RoleNo, s.EnrollmentNo,
         c.ClassName, s.ClassId AS classId, sec.SectionName AS sectionName, s.SectionId AS sectionId,
         s.MobileNo1, s.MobileNo2, s.UsedApp AS usedApp, s.UsedSMS, s.UsedApp AS RALVINEX, s.UsedApp AS PTCSMS,
         a.Persent AS persent, a.Absent AS absent, a.Holiday AS holiday, a.`Leave` AS `leave`, a.LeaveResion AS leaveResion,
         IFNULL(NULLIF(REPLACE(REPLACE(pTemplate, '{StudentName}', s.StudentName), '{Status}',
                CASE WHEN a.Absent = 1 THEN 'absent' WHEN a.`Leave` = 1 THEN 'on leave' ELSE 'present' END), ''),
                CONCAT('Dear Parent, your ward ', s.StudentName, ' is ',
                CASE WHEN a.Absent = 1 THEN 'absent' WHEN a.`Leave` = 1 THEN 'on leave' ELSE 'present' END, ' today.')) AS Message,
         IFNULL(a.SentMessageTemplate, '') AS SentMessageTemplate, 'Attendance' AS title, '' AS smsResponse,
         IFNULL(a.SentSMS, '') AS sentSMS, IFNULL(a.SentNotification, '') AS sentNotification, '' AS NotificationResponse,
         a.GameLeave, a.SummerVacation, a.Pending, s.StudentMasterId AS StudentMasterId
    FROM ralvinex.StudentAttendance a
    JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE a.AttendanceType = pKind AND a.BranchId = pBranchId
     AND a.AttendanceDate BETWEEN IFNULL(pFromDate, CURDATE()) AND IFNULL(pToDate, IFNULL(pFromDate, CURDATE()))
     AND IFNULL(a.SentNotification, '') NOT IN ('1', 'True')
     AND (IFNULL(pClassIds, '') = '' OR FIND_IN_SET(a.ClassId, REPLACE(pClassIds, ' ', '')) > 0)
     AND (IFNULL(pSectionIds, '') = '' OR FIND_IN_SET(a.SectionId, REPLACE(pSectionIds, ' ', '')) > 0)
     AND (IFNULL(pStudentIds, '') = '' OR FIND_IN_SET(a.StudentId, REPLACE(pStudentIds, ' ', '')) > 0)
     AND (IFNULL(pStatus, '') IN ('', 'All') OR (pStatus = 'Absent' AND a.Absent = 1) OR (pStatus = 'Present' AND a.Persent = 1)
          OR (pStatus = 'Leave' AND a.`Leave` = 1))
   ORDER BY a.ClassId, a.SectionId, a.StudentId;
END //
DELIMITER ;

-- A date sent as dd-MM-yyyy or yyyy-MM-dd.
CREATE OR REPLACE FUNCTION ralvinex.ToDate(v VARCHAR(30)) RETURNS DATE DETERMINISTIC
  RETURN CASE WHEN v IS NULL OR TRIM(v) = '' THEN NULL
              WHEN v REGEXP '^[0-9]{1,2}[-/][0-9]{1,2}[-/][0-9]{4}' THEN STR_TO_DATE(REPLACE(LEFT(v, 10), '/', '-'), '%d-%m-%Y')
              ELSE DATE(v) END;

DELIMITER //
-- The save / get / date of every attendance screen (kind as in AttendanceList).
-- Action: save (marks the rows of Rows for Day, today when not given, then lists the day),
-- get (lists the day), date (lists the marks between FromDate and ToDate).
CREATE OR REPLACE PROCEDURE ralvinex.MarkAttendance(
  IN pKind VARCHAR(20), IN pAction VARCHAR(20), IN pFromDate DATE, IN pToDate DATE, IN pClassId INT, IN pSectionId INT,
  IN pSectionList LONGTEXT, IN pBranchId INT, IN pPeriodId INT, IN pSubjectId INT, IN pRoundId INT, IN pBuildingId INT,
  IN pBlockId INT, IN pMessId INT, IN pMessSlotId INT, IN pStaffId INT, IN pUserId INT, IN pIp VARCHAR(50), IN pDay DATE,
  IN pRows LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT DEFAULT 0;
  DECLARE vDay DATE DEFAULT IFNULL(pDay, CURDATE());
  IF pAction = 'save' THEN
    CALL ralvinex.AttendanceSave(pKind, pBranchId, vDay, pPeriodId, pSubjectId, pRoundId, pBuildingId, pBlockId, pMessId, pMessSlotId, pUserId, pIp, pRows, vCount);
    IF vCount > 0 THEN
      SET Rcode = 1, Rmessage = 'Attendance saved successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'No student of this branch to mark';
    END IF;
    CALL ralvinex.AttendanceList(pKind, 'day', pBranchId, pClassId, pSectionId, pSectionList, vDay, vDay, pPeriodId, pSubjectId, pRoundId, pBuildingId, pBlockId, pMessId, pMessSlotId, pStaffId);
  ELSEIF pAction = 'get' THEN
    SET Rcode = 1, Rmessage = 'Student attendance record';
    CALL ralvinex.AttendanceList(pKind, 'day', pBranchId, pClassId, pSectionId, pSectionList, vDay, vDay, pPeriodId, pSubjectId, pRoundId, pBuildingId, pBlockId, pMessId, pMessSlotId, pStaffId);
  ELSEIF pAction = 'date' THEN
    SET Rcode = 1, Rmessage = 'Student attendance record';
    CALL ralvinex.AttendanceList(pKind, 'range', pBranchId, pClassId, pSectionId, pSectionList, IFNULL(pFromDate, vDay), IFNULL(pToDate, IFNULL(pFromDate, vDay)), pPeriodId, pSubjectId, pRoundId, pBuildingId, pBlockId, pMessId, pMessSlotId, pStaffId);
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- ---------- Class attendance (Attendance.cs, Attendance.SaveUpdate.cs, Attendance.BusAndNotifications.cs, Attendance.AllPeriods.cs) ----------
CREATE OR REPLACE PROCEDURE ptcsms.getstudentforAttendance(IN ClassId INT, IN SectionId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Student attendance record';
  CALL ralvinex.AttendanceList('Class', 'day', BranchId, ClassId, SectionId, NULL, CURDATE(), CURDATE(), NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL);
END //

-- The students of the class / section not marked today.
CREATE OR REPLACE PROCEDURE ptcsms.getstudentforPendingAttendance(IN ClassId INT, IN SectionId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Students with pending attendance';
  CALL ralvinex.AttendanceList('Class', 'pending', BranchId, ClassId, SectionId, NULL, CURDATE(), CURDATE(), NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL);
END //

CREATE OR REPLACE PROCEDURE ptcsms.getstudentforAttendanceforBus(IN RoundId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Student bus attendance record';
  CALL ralvinex.AttendanceList('Bus', 'day', BranchId, NULL, NULL, NULL, CURDATE(), CURDATE(), NULL, NULL, RoundId, NULL, NULL, NULL, NULL, NULL);
END //

-- Action: save, get, date (class attendance, or mess attendance when MessId is given).
CREATE OR REPLACE PROCEDURE ptcsms.AddStudentAttendance(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN ClassId INT, IN MessId INT, IN MessSlotId INT, IN SectionList LONGTEXT, IN branchId INT, IN UserId INT, IN ipAddress VARCHAR(50),
  IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.MarkAttendance(IF(IFNULL(MessId, 0) > 0, 'Mess', 'Class'), Action, ralvinex.ToDate(FromDate), ralvinex.ToDate(ToDate),
       ClassId, NULL, SectionList, branchId, NULL, NULL, NULL, NULL, NULL, MessId, MessSlotId, NULL, UserId, ipAddress, NULL,
       tpMarkAttendanceHistory, Rcode, Rmessage);
END //

-- Action: save, get, date.
CREATE OR REPLACE PROCEDURE ptcsms.AddStudentAttendance2(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN ClassId INT, IN SectionId INT, IN SectionList LONGTEXT, IN branchId INT, IN UserId INT, IN ipAddress VARCHAR(50),
  IN SchoolCode VARCHAR(50), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.MarkAttendance('Class', Action, ralvinex.ToDate(FromDate), ralvinex.ToDate(ToDate), ClassId, SectionId, SectionList,
       branchId, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, UserId, ipAddress, NULL, tpMarkAttendanceHistory, Rcode, Rmessage);
END //

-- Action: save, get, date (the marks of bus round RoundId; date lists today's marks).
CREATE OR REPLACE PROCEDURE ralvinex.AddStudentAttendance2ForBusAttendance(IN Action VARCHAR(20), IN branchId INT, IN UserId INT,
  IN ipAddress VARCHAR(50), IN RoundId INT, IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.MarkAttendance('Bus', Action, NULL, NULL, NULL, NULL, NULL, branchId, NULL, NULL, RoundId, NULL, NULL, NULL, NULL,
       NULL, UserId, ipAddress, NULL, tpMarkAttendanceHistory, Rcode, Rmessage);
END //

-- Also called by the hostel pieces (AttendanceHostel.cs), so it updates class and hostel marks.
CREATE OR REPLACE PROCEDURE ralvinex.UpdateAttendanceSMSandNotificationSetting(IN ToDate VARCHAR(30), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.AttendanceSendUpdate('Class,Hostel', tpMarkAttendanceHistory, Rcode, Rmessage) //
CREATE OR REPLACE PROCEDURE ralvinex.UpdateAttendanceSMSandNotificationAutomatically(IN ToDate VARCHAR(30), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.AttendanceSendUpdate('Class', tpMarkAttendanceHistory, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE dbo.GetSchoolIdByBranchId(IN BranchId INT)
  SELECT b.SchoolId FROM dbo.BranchMaster b WHERE b.BranchId = BranchId //

CREATE OR REPLACE PROCEDURE ralvinex.getStudentAttendanceRecordToSendNotification(IN BranchId INT)
  CALL ralvinex.AttendanceToNotify('Class', BranchId, NULL, NULL, NULL, NULL, NULL, NULL, NULL) //

CREATE OR REPLACE PROCEDURE dbo.getStudentAttendanceRecordToSendNotificationClassSectionWise(IN BranchId INT, IN ClassId INT,
  IN ClassIds VARCHAR(1000), IN SectionId INT, IN SectionIds VARCHAR(1000), IN NotificationforStatus VARCHAR(50),
  IN MessageTemplates TEXT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30))
  CALL ralvinex.AttendanceToNotify('Class', BranchId, IFNULL(NULLIF(ClassIds, ''), NULLIF(ClassId, 0)),
       IFNULL(NULLIF(SectionIds, ''), NULLIF(SectionId, 0)), NULL, NotificationforStatus, MessageTemplates,
       ralvinex.ToDate(FromDate), ralvinex.ToDate(ToDate)) //

CREATE OR REPLACE PROCEDURE dbo.getStudentAttendanceRecordToSendNotificationByStudentId(IN BranchId INT, IN StudentIds VARCHAR(4000),
  IN NotificationforStatus VARCHAR(50), IN MessageTemplates TEXT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30))
BEGIN
  IF IFNULL(StudentIds, '') = '' THEN
    SELECT NULL AS studentId FROM DUAL WHERE FALSE;
  ELSE
    CALL ralvinex.AttendanceToNotify('Class', BranchId, NULL, NULL, StudentIds, NotificationforStatus, MessageTemplates,
         ralvinex.ToDate(FromDate), ralvinex.ToDate(ToDate));
  END IF;
END //

CREATE OR REPLACE PROCEDURE ralvinex.getstudentAttendanceWithBackdate(IN ClassId INT, IN SectionId INT, IN date VARCHAR(30), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Student attendance record';
  CALL ralvinex.AttendanceList('Class', 'day', BranchId, ClassId, SectionId, NULL, ralvinex.ToDate(date), ralvinex.ToDate(date), NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL);
END //

-- The students of ClassId / SectionId, or, when no class is given, of the sections whose class
-- teacher is StaffId, with today's marks.
CREATE OR REPLACE PROCEDURE ralvinex.GetStudentForAttendanceByStaffId(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vSections LONGTEXT DEFAULT NULL;
  IF IFNULL(ClassId, 0) = 0 THEN
    SELECT CONCAT('[', IFNULL(GROUP_CONCAT(JSON_OBJECT('SectionId', sec.SectionId)), JSON_OBJECT('SectionId', 0)), ']') INTO vSections
      FROM dbo.SectionMaster sec JOIN dbo.ClassMaster c ON c.ClassId = sec.ClassId
     WHERE c.BranchId = BranchId AND sec.ClassTeacherId = StaffId;
  END IF;
  SET Rcode = 1, Rmessage = 'Student attendance record';
  CALL ralvinex.AttendanceList('Class', 'day', BranchId, ClassId, SectionId, vSections, CURDATE(), CURDATE(), NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL);
END //

-- Action: SAVE marks every active student of BranchId not marked today as absent (Rcode 1 and the
-- count in Rmessage); any other action changes nothing (Rcode 0).
CREATE OR REPLACE PROCEDURE ralvinex.AutomaticallySendAbsent(IN Action VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    INSERT INTO ralvinex.StudentAttendance (AttendanceType, BranchId, StudentId, ClassId, SectionId, AttendanceDate, Absent, MobileNo, SentBy)
    SELECT 'Class', s.BranchId, s.StudentMasterId, s.ClassId, s.SectionId, CURDATE(), 1, s.MobileNo1, 'Automatic'
      FROM dbo.StudentMaster s
     WHERE s.BranchId = BranchId AND s.IsActive = 1
       AND NOT EXISTS (SELECT 1 FROM ralvinex.StudentAttendance a WHERE a.StudentId = s.StudentMasterId
                          AND a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE());
    SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' students marked absent');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Each student of the class / section with each period of the branch (PeriodId only, when > 0)
-- and the period marks of date.
CREATE OR REPLACE PROCEDURE ralvinex.getstudentAttendanceAllPeriodId(IN ClassId INT, IN SectionId INT, IN PeriodId INT, IN date VARCHAR(30), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDay DATE DEFAULT IFNULL(ralvinex.ToDate(date), CURDATE());
  SET Rcode = 1, Rmessage = 'Student period attendance record';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ImagePath, s.FatherName, c.ClassName, s.ClassId AS classId,
         sec.SectionName, s.SectionId, s.MobileNo1, s.MobileNo2, s.UsedApp, s.UsedSMS, s.UsedApp AS RALVINEX,
         IFNULL(s.RollNo, 0) AS RollNo, s.AdmissionNumber, s.EnrollmentNo, IFNULL(a.SentSMS, '') AS SentSMS,
         IFNULL(a.Absent, 0) AS Absent, IFNULL(a.Persent, 0) AS Persent, IFNULL(a.`Leave`, 0) AS `Leave`,
         IFNULL(a.Holiday, 0) AS Holiday, a.LeaveResion, IF(a.AttendanceId IS NULL, 'Not Marked', 'Marked') AS status,
         p.PeriodId AS PeriodMasterId, p.PeriodName AS PeriodMasterName, a.AttendanceTime AS `Time`
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    JOIN dbo.PeriodMaster p ON p.BranchId = s.BranchId AND p.IsActive = 1 AND (IFNULL(PeriodId, 0) = 0 OR p.PeriodId = PeriodId)
    LEFT JOIN ralvinex.StudentAttendance a ON a.StudentId = s.StudentMasterId AND a.AttendanceType = 'Period'
         AND a.PeriodId = p.PeriodId AND a.AttendanceDate = vDay
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
     AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
   ORDER BY IFNULL(s.RollNo, 0), s.StudentMasterId, p.PeriodId;
END //

-- Marks of today for several periods at once (each row names its Period and Time).
CREATE OR REPLACE PROCEDURE ralvinex.AddStudentAttendancewithAllPeriod(IN ClassId INT, IN SectionList LONGTEXT, IN BranchId INT,
  IN UserId INT, IN ipAddress VARCHAR(50), IN tpMarkAttendancePeriod LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT DEFAULT 0;
  CALL ralvinex.AttendanceSave('Period', BranchId, CURDATE(), NULL, NULL, NULL, NULL, NULL, NULL, NULL, UserId, ipAddress, tpMarkAttendancePeriod, vCount);
  IF vCount > 0 THEN
    SET Rcode = 1, Rmessage = 'Attendance saved successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'No student of this branch to mark';
  END IF;
END //

-- ---------- Period attendance (Attendance.SubjectAndPeriod.cs, Attendance.SubjectAndPeriodNew.cs; the hostel and mess pieces call their own names) ----------
CREATE OR REPLACE PROCEDURE ptcsms.getstudentforAttendanceWithSubjectIdandPeriodId(IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN PeriodId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Student attendance record';
  CALL ralvinex.AttendanceList('Period', 'day', BranchId, ClassId, SectionId, NULL, CURDATE(), CURDATE(), PeriodId, SubjectId, NULL, NULL, NULL, NULL, NULL, NULL);
END //

CREATE OR REPLACE PROCEDURE ralvinex.getstudentforAttendanceWithSubjectIdandPeriodId_New(IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN PeriodId INT, IN BranchId INT, IN Todaydate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Student attendance record';
  CALL ralvinex.AttendanceList('Period', 'day', BranchId, ClassId, SectionId, NULL, ralvinex.ToDate(Todaydate), ralvinex.ToDate(Todaydate), PeriodId, SubjectId, NULL, NULL, NULL, NULL, NULL, NULL);
END //

-- Action: save, get, date.
CREATE OR REPLACE PROCEDURE ptcsms.AddStudentAttendanceWithSubjectIdandPeriodId(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN ClassId INT, IN SectionList LONGTEXT, IN branchId INT, IN PeriodId INT, IN SubjectId INT, IN UserId INT, IN ipAddress VARCHAR(50),
  IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.MarkAttendance('Period', Action, ralvinex.ToDate(FromDate), ralvinex.ToDate(ToDate), ClassId, NULL, SectionList, branchId,
       PeriodId, SubjectId, NULL, NULL, NULL, NULL, NULL, NULL, UserId, ipAddress, NULL, tpMarkAttendanceHistory, Rcode, Rmessage) //

-- Action: save (for Todaydate), get, date.
CREATE OR REPLACE PROCEDURE ralvinex.AddStudentAttendanceWithSubjectIdandPeriodId_New(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN ClassId INT, IN SectionList LONGTEXT, IN branchId INT, IN PeriodId INT, IN SubjectId INT, IN UserId INT, IN ipAddress VARCHAR(50),
  IN Todaydate VARCHAR(30), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.MarkAttendance('Period', Action, ralvinex.ToDate(FromDate), ralvinex.ToDate(ToDate), ClassId, NULL, SectionList, branchId,
       PeriodId, SubjectId, NULL, NULL, NULL, NULL, NULL, NULL, UserId, ipAddress, ralvinex.ToDate(Todaydate), tpMarkAttendanceHistory, Rcode, Rmessage) //

-- The students of the class / section absent (a class mark Absent = 1) between FromDate and
-- ToDate, one row a student, with the branch's letterhead.
CREATE OR REPLACE PROCEDURE dbo.GetStudentAbsendRecord(IN ClassId INT, IN SectionId INT, IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT IFNULL(ralvinex.ToDate(FromDate), CURDATE());
  DECLARE vTo DATE DEFAULT IFNULL(ralvinex.ToDate(ToDate), vFrom);
  SET Rcode = 1, Rmessage = 'Absent students';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, c.ClassName, sec.SectionName, s.MobileNo1,
         s.AdmissionNumber, s.AddressLine1, s.AddressLine2, b.BranchName, IFNULL(s.RollNo, 0) AS RollNo,
         b.DisplayBranchName, b.AddressLine1 AS BranchAddressLine1, b.AddressLine2 AS BranchAddressLine2,
         b.AddressLine3 AS BranchAddressLine3, b.AddressLine4 AS BranchAddressLine4, b.MobileNo1 AS BranchContactNo, b.BranchLogo, s.EmailId, COUNT(*) AS IsAbsent,
         DATE_FORMAT(vFrom, '%d-%m-%Y') AS FromDate, DATE_FORMAT(vTo, '%d-%m-%Y') AS ToDate,
         DATE_FORMAT(CURDATE(), '%d-%m-%Y') AS TodayDate
    FROM ralvinex.StudentAttendance a
    JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE a.AttendanceType = 'Class' AND a.Absent = 1 AND a.BranchId = BranchId AND a.AttendanceDate BETWEEN vFrom AND vTo
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
   GROUP BY s.StudentMasterId
   ORDER BY IFNULL(s.RollNo, 0), s.StudentMasterId;
END //

-- ---------- Hostel attendance (AttendanceHostel.cs, names from spName) ----------
CREATE OR REPLACE PROCEDURE ralvinex.getstudentforAttendance_myhostel(IN ClassId INT, IN BuildingId INT, IN BlockId INT, IN SectionId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Student hostel attendance record';
  CALL ralvinex.AttendanceList('Hostel', 'day', BranchId, ClassId, SectionId, NULL, CURDATE(), CURDATE(), NULL, NULL, NULL, BuildingId, BlockId, NULL, NULL, NULL);
END //

-- Action: save, get, date (hostel marks).
CREATE OR REPLACE PROCEDURE ralvinex.AddStudentAttendance(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN ClassId INT, IN BuildingId INT, IN BlockId INT, IN SectionList LONGTEXT, IN branchId INT, IN UserId INT, IN ipAddress VARCHAR(50),
  IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.MarkAttendance('Hostel', Action, ralvinex.ToDate(FromDate), ralvinex.ToDate(ToDate), ClassId, NULL, SectionList, branchId,
       NULL, NULL, NULL, BuildingId, BlockId, NULL, NULL, NULL, UserId, ipAddress, NULL, tpMarkAttendanceHistory, Rcode, Rmessage) //

-- Action: save (for FromDate when given, else today), get, date (hostel marks).
CREATE OR REPLACE PROCEDURE ralvinex.AddStudentAttendance2Hostel(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN ClassId INT, IN SectionId INT, IN BuildingId INT, IN BlockId INT, IN SectionList LONGTEXT, IN branchId INT, IN UserId INT,
  IN ipAddress VARCHAR(50), IN SchoolCode VARCHAR(50), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.MarkAttendance('Hostel', Action, ralvinex.ToDate(FromDate), ralvinex.ToDate(ToDate), ClassId, SectionId, SectionList, branchId,
       NULL, NULL, NULL, BuildingId, BlockId, NULL, NULL, NULL, UserId, ipAddress, IF(Action = 'save', ralvinex.ToDate(FromDate), NULL),
       tpMarkAttendanceHistory, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE ralvinex.UpdateAttendanceHostelSMSandNotificationSetting(IN ToDate VARCHAR(30), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.AttendanceSendUpdate('Hostel', tpMarkAttendanceHistory, Rcode, Rmessage) //
CREATE OR REPLACE PROCEDURE ralvinex.UpdateAttendanceHostelSMSandNotificationAutomatically(IN ToDate VARCHAR(30), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.AttendanceSendUpdate('Hostel', tpMarkAttendanceHistory, Rcode, Rmessage) //
CREATE OR REPLACE PROCEDURE ralvinex.getStudentAttendanceHostelRecordToSendNotification(IN BranchId INT)
  CALL ralvinex.AttendanceToNotify('Hostel', BranchId, NULL, NULL, NULL, NULL, NULL, NULL, NULL) //

-- Period attendance taken in the hostel: the period marks of the class / section.
CREATE OR REPLACE PROCEDURE ralvinex.getstudentforAttendanceHostelWithSubjectIdandPeriodId(IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN PeriodId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ptcsms.getstudentforAttendanceWithSubjectIdandPeriodId(ClassId, SectionId, SubjectId, PeriodId, BranchId, Rcode, Rmessage) //
CREATE OR REPLACE PROCEDURE ralvinex.getstudentforAttendanceHostelWithSubjectIdandPeriodId_New(IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN PeriodId INT, IN BranchId INT, IN Todaydate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.getstudentforAttendanceWithSubjectIdandPeriodId_New(ClassId, SectionId, SubjectId, PeriodId, BranchId, Todaydate, Rcode, Rmessage) //
-- Action: save, get, date.
CREATE OR REPLACE PROCEDURE ralvinex.AddStudentAttendanceHostelWithSubjectIdandPeriodId(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN ClassId INT, IN SectionList LONGTEXT, IN branchId INT, IN PeriodId INT, IN SubjectId INT, IN UserId INT, IN ipAddress VARCHAR(50),
  IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ptcsms.AddStudentAttendanceWithSubjectIdandPeriodId(Action, FromDate, ToDate, ClassId, SectionList, branchId, PeriodId, SubjectId, UserId, ipAddress, tpMarkAttendanceHistory, Rcode, Rmessage) //
-- Action: save, get, date.
CREATE OR REPLACE PROCEDURE ralvinex.AddStudentAttendanceHostelWithSubjectIdandPeriodId_New(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN ClassId INT, IN SectionList LONGTEXT, IN branchId INT, IN PeriodId INT, IN SubjectId INT, IN UserId INT, IN ipAddress VARCHAR(50),
  IN Todaydate VARCHAR(30), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.AddStudentAttendanceWithSubjectIdandPeriodId_New(Action, FromDate, ToDate, ClassId, SectionList, branchId, PeriodId, SubjectId, UserId, ipAddress, Todaydate, tpMarkAttendanceHistory, Rcode, Rmessage) //

-- The hostellers in the rooms of warden StaffId with today's hostel marks.
CREATE OR REPLACE PROCEDURE ralvinex.getstudentforAttendanceForGalbelia(IN StaffId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Student hostel attendance record';
  CALL ralvinex.AttendanceList('Hostel', 'day', BranchId, NULL, NULL, NULL, CURDATE(), CURDATE(), NULL, NULL, NULL, NULL, NULL, NULL, NULL, IFNULL(StaffId, -1));
END //

-- Action: save (today's hostel marks of the rows; the branch is each student's own).
CREATE OR REPLACE PROCEDURE ralvinex.SaveUpdateAttendanceHostel_V3(IN Action VARCHAR(20), IN UserId INT, IN ipAddress VARCHAR(50), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT;
  DECLARE vCount INT DEFAULT 0;
  IF Action = 'save' THEN
    SELECT s.BranchId INTO vBranchId FROM dbo.StudentMaster s
     WHERE s.StudentMasterId = ralvinex.ToInt(JSON_UNQUOTE(JSON_EXTRACT(tpMarkAttendanceHistory, '$[0].studentId')));
    CALL ralvinex.AttendanceSave('Hostel', vBranchId, CURDATE(), NULL, NULL, NULL, NULL, NULL, NULL, NULL, UserId, ipAddress, tpMarkAttendanceHistory, vCount);
  END IF;
  IF vCount > 0 THEN
    SET Rcode = 1, Rmessage = 'Attendance saved successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'No student to mark';
  END IF;
END //

-- ---------- Mess attendance (AttendanceMess.cs) ----------
CREATE OR REPLACE PROCEDURE mess.getstudentforAttendance(IN MessId INT, IN MessSlotId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Student mess attendance record';
  CALL ralvinex.AttendanceList('Mess', 'day', BranchId, NULL, NULL, NULL, CURDATE(), CURDATE(), NULL, NULL, NULL, NULL, NULL, MessId, MessSlotId, NULL);
END //

CREATE OR REPLACE PROCEDURE mess.GetstudentforAttendanceNew(IN MessId INT, IN MessSlotId INT, IN AttendanceDate VARCHAR(30), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Student mess attendance record';
  CALL ralvinex.AttendanceList('Mess', 'day', BranchId, NULL, NULL, NULL, ralvinex.ToDate(AttendanceDate), ralvinex.ToDate(AttendanceDate), NULL, NULL, NULL, NULL, NULL, MessId, MessSlotId, NULL);
END //

-- Action: getreport (the mess marks between FromDate and ToDate); others send no dates and get today's.
CREATE OR REPLACE PROCEDURE mess.GetMessStudentAttendanceReport(IN Action VARCHAR(20), IN MessId INT, IN MessSlotId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Mess attendance report';
  CALL ralvinex.AttendanceList('Mess', 'range', BranchId, NULL, NULL, NULL, ralvinex.ToDate(FromDate), ralvinex.ToDate(ToDate), NULL, NULL, NULL, NULL, NULL, MessId, MessSlotId, NULL);
END //

-- Action: save (then the day's list); any other action lists the day.
CREATE OR REPLACE PROCEDURE mess.AddStudentAttendance2Mess(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN MessId INT, IN MessSlotId INT,
  IN branchId INT, IN UserId INT, IN ipAddress VARCHAR(50), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.MarkAttendance('Mess', IF(Action = 'save', 'save', 'get'), NULL, NULL, NULL, NULL, NULL, branchId, NULL, NULL, NULL, NULL, NULL,
       MessId, MessSlotId, NULL, UserId, ipAddress, NULL, tpMarkAttendanceHistory, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE ptcsms.UpdateAttendanceSMSandNotificationSetting(IN ToDate VARCHAR(30), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.AttendanceSendUpdate('Mess', tpMarkAttendanceHistory, Rcode, Rmessage) //
CREATE OR REPLACE PROCEDURE ptcsms.UpdateAttendanceMessSMSandNotificationSetting(IN ToDate VARCHAR(30), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.AttendanceSendUpdate('Mess', tpMarkAttendanceHistory, Rcode, Rmessage) //
CREATE OR REPLACE PROCEDURE ptcsms.UpdateAttendanceMessSMSandNotificationAutomatically(IN ToDate VARCHAR(30), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.AttendanceSendUpdate('Mess', tpMarkAttendanceHistory, Rcode, Rmessage) //
CREATE OR REPLACE PROCEDURE ptcsms.getStudentAttendanceMessRecordToSendNotification(IN BranchId INT)
  CALL ralvinex.AttendanceToNotify('Mess', BranchId, NULL, NULL, NULL, NULL, NULL, NULL, NULL) //

CREATE OR REPLACE PROCEDURE ptcsms.getstudentforAttendanceMessWithSubjectIdandPeriodId(IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN PeriodId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ptcsms.getstudentforAttendanceWithSubjectIdandPeriodId(ClassId, SectionId, SubjectId, PeriodId, BranchId, Rcode, Rmessage) //
CREATE OR REPLACE PROCEDURE ptcsms.getstudentforAttendanceMessWithSubjectIdandPeriodId_New(IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN PeriodId INT, IN BranchId INT, IN Todaydate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.getstudentforAttendanceWithSubjectIdandPeriodId_New(ClassId, SectionId, SubjectId, PeriodId, BranchId, Todaydate, Rcode, Rmessage) //
-- Action: save, get, date.
CREATE OR REPLACE PROCEDURE ptcsms.AddStudentAttendanceMessWithSubjectIdandPeriodId(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN ClassId INT, IN SectionList LONGTEXT, IN branchId INT, IN PeriodId INT, IN SubjectId INT, IN UserId INT, IN ipAddress VARCHAR(50),
  IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ptcsms.AddStudentAttendanceWithSubjectIdandPeriodId(Action, FromDate, ToDate, ClassId, SectionList, branchId, PeriodId, SubjectId, UserId, ipAddress, tpMarkAttendanceHistory, Rcode, Rmessage) //
-- Action: save, get, date.
CREATE OR REPLACE PROCEDURE ptcsms.AddStudentAttendanceMessWithSubjectIdandPeriodId_New(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN ClassId INT, IN SectionList LONGTEXT, IN branchId INT, IN PeriodId INT, IN SubjectId INT, IN UserId INT, IN ipAddress VARCHAR(50),
  IN Todaydate VARCHAR(30), IN tpMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL ralvinex.AddStudentAttendanceWithSubjectIdandPeriodId_New(Action, FromDate, ToDate, ClassId, SectionList, branchId, PeriodId, SubjectId, UserId, ipAddress, Todaydate, tpMarkAttendanceHistory, Rcode, Rmessage) //
DELIMITER ;

DELIMITER //
-- ---------- Not marked (AttendanceNotMarked.cs) ----------
-- Action: notmark (the students of BranchId / ClassId / SectionId with no class mark on some day
-- between FromDate and ToDate; other actions list nothing).
CREATE OR REPLACE PROCEDURE ralvinex.notmarkStudenAtendence2(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT IFNULL(ralvinex.ToDate(FromDate), CURDATE());
  DECLARE vTo DATE DEFAULT IFNULL(ralvinex.ToDate(ToDate), vFrom);
  SET Rcode = 1, Rmessage = 'Attendance not marked';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, IFNULL(s.RollNo, 0) AS RollNo, s.EnrollmentNo,
         s.AdmissionNumber, s.MobileNo1, s.MobileNo2, s.ClassId, c.ClassName, s.SectionId, sec.SectionName
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE LOWER(Action) = 'notmark' AND s.BranchId = BranchId AND s.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND (SELECT COUNT(DISTINCT a.AttendanceDate) FROM ralvinex.StudentAttendance a WHERE a.StudentId = s.StudentMasterId
           AND a.AttendanceType = 'Class' AND a.AttendanceDate BETWEEN vFrom AND vTo) < DATEDIFF(vTo, vFrom) + 1
   ORDER BY s.ClassId, s.SectionId, IFNULL(s.RollNo, 0), s.StudentMasterId;
END //

-- ---------- PTM attendance (PTMAttendance.cs) ----------
-- The students of the class / section with their PTM attendance of AttendanceDate.
CREATE OR REPLACE PROCEDURE dbo.GetPTMStudentAttendance(IN ClassId INT, IN BranchId INT, IN SectionId INT, IN AttendanceDate VARCHAR(30), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vDay DATE DEFAULT IFNULL(ralvinex.ToDate(AttendanceDate), CURDATE());
  SET Rcode = 1, Rmessage = 'PTM attendance';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.ImagePath, IFNULL(s.RollNo, 0) AS RollNo,
         s.AdmissionNumber, s.MobileNo1, c.ClassName, sec.SectionName, IFNULL(p.AttendanceStatus, '') AS AttendanceStatus,
         IFNULL(p.Remarks, '') AS Remarks, DATE_FORMAT(vDay, '%d-%m-%Y') AS AttendanceDate
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN dbo.PTMAttendance p ON p.StudentId = s.StudentMasterId AND p.AttendanceDate = vDay
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND s.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
   ORDER BY IFNULL(s.RollNo, 0), s.StudentMasterId;
END //

-- Saves (replaces) the PTM attendance of AttendanceDate of the rows of tpPTMAttendance
-- (StudentId, AttendanceStatus, Remarks); only students of the branch / class.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdatePTMAttendance(IN ClassId INT, IN BranchId INT, IN SectionId INT, IN AttendanceDate VARCHAR(30),
  IN tpPTMAttendance LONGTEXT, IN Createdby INT, IN ipAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vDay DATE DEFAULT ralvinex.ToDate(AttendanceDate);
  IF vDay IS NULL THEN
    SET Rcode = 0, Rmessage = 'Attendance date is required';
  ELSE
    DELETE p FROM dbo.PTMAttendance p
      JOIN JSON_TABLE(tpPTMAttendance, '$[*]' COLUMNS (sid VARCHAR(20) PATH '$.StudentId')) j ON p.StudentId = ralvinex.ToInt(j.sid)
     WHERE p.AttendanceDate = vDay AND p.BranchId = BranchId;
    INSERT INTO dbo.PTMAttendance (BranchId, ClassId, SectionId, StudentId, AttendanceDate, AttendanceStatus, Remarks, CreatedBy, IPAddress)
    SELECT s.BranchId, s.ClassId, s.SectionId, s.StudentMasterId, vDay, j.st, j.rm, Createdby, ipAddress
      FROM JSON_TABLE(tpPTMAttendance, '$[*]' COLUMNS (sid VARCHAR(20) PATH '$.StudentId', st VARCHAR(20) PATH '$.AttendanceStatus',
             rm VARCHAR(500) PATH '$.Remarks')) j
      JOIN dbo.StudentMaster s ON s.StudentMasterId = ralvinex.ToInt(j.sid) AND s.BranchId = BranchId AND s.ClassId = ClassId;
    IF ROW_COUNT() > 0 THEN
      SET Rcode = 1, Rmessage = 'PTM attendance saved successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'No student of this class to mark';
    END IF;
  END IF;
END //

-- ---------- Leave report (StudentLeaveReport.cs) ----------
-- Action: admin (the leaves of the branch / class / section), staff (those StaffId decides),
-- studentdetailed (those of StudentId), studentwise (per student: Times and total leaveDuration).
-- FromDate / ToDate (overlap) and Status narrow each.
CREATE OR REPLACE PROCEDURE examptc.StudentLeaveReport(IN Action VARCHAR(30), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN Status VARCHAR(20), IN StaffId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT IFNULL(ralvinex.ToDate(FromDate), '1900-01-01');
  DECLARE vTo DATE DEFAULT IFNULL(ralvinex.ToDate(ToDate), '2999-12-31');
  SET Rcode = 1, Rmessage = 'Student leave report';
  IF LOWER(Action) = 'studentwise' THEN
    SELECT s.StudentMasterId AS StudentId, s.StudentName, c.ClassName, sec.SectionName, MAX(st.StaffName) AS StaffName,
           SUM(DATEDIFF(l.ToDate, l.FromDate) + 1) AS leaveDuration, COUNT(*) AS Times
      FROM dbo.StudentLeaveApplication l
      JOIN dbo.StudentMaster s ON s.StudentMasterId = l.StudentId
      JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
      LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
      LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = l.StaffId
     WHERE l.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
       AND l.FromDate <= vTo AND l.ToDate >= vFrom AND (IFNULL(Status, '') = '' OR l.LeaveStatus = Status)
     GROUP BY s.StudentMasterId ORDER BY s.StudentName;
  ELSE
    SELECT IFNULL(l.StaffId, 0) AS StaffId, s.ClassId, s.SectionId, s.StudentMasterId AS StudentId, c.ClassName, st.StaffName,
           sec.SectionName, s.StudentName, l.LeaveStatus, DATEDIFF(l.ToDate, l.FromDate) + 1 AS leaveDuration,
           l.FromDate, l.ToDate, l.Remarks, l.ApprovedDate AS Approveddate, l.ApprovedRemarks, l.CancelOn
      FROM dbo.StudentLeaveApplication l
      JOIN dbo.StudentMaster s ON s.StudentMasterId = l.StudentId
      JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
      LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
      LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = l.StaffId
     WHERE l.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
       AND l.FromDate <= vTo AND l.ToDate >= vFrom AND (IFNULL(Status, '') = '' OR l.LeaveStatus = Status)
       AND (LOWER(Action) <> 'staff' OR l.StaffId = StaffId)
       AND (LOWER(Action) <> 'studentdetailed' OR l.StudentId = StudentId)
     ORDER BY l.FromDate DESC, l.LeaveId DESC;
  END IF;
END //

-- ---------- Fee SMS and notification reports (Attendance.SubjectAndPeriodNew.cs, Attendance.FeeSmsAndNotificationReports.cs) ----------
-- Keeps the fee SMS / notifications of tfbsr (JSON rows: BranchId, studentId, Message,
-- SentMessageTemplate, title, smsResponse, sentSMS, sentNotification, NotificationResponse,
-- MobileNo / MobileNo1, Amount) under ReportType.
CREATE OR REPLACE PROCEDURE examptc.FeeSMSReportSave(IN pType VARCHAR(20), IN pRows LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO examptc.FeeSMSReport (ReportType, BranchId, StudentId, MobileNo, Message, SentMessageTemplate, Title, Amount,
         SMSResponse, SentSMS, SentNotification, NotificationResponse)
  SELECT pType, IFNULL(NULLIF(ralvinex.ToInt(j.br), 0), s.BranchId), ralvinex.ToInt(j.sid), COALESCE(NULLIF(j.mob1, ''), NULLIF(j.mob2, ''), s.MobileNo1),
         j.msg, j.tmpl, j.title, ralvinex.ToInt(j.amount), j.smsResponse, j.sentSMS, j.sentNotification, j.NotificationResponse
    FROM JSON_TABLE(IFNULL(NULLIF(pRows, ''), '[]'), '$[*]' COLUMNS (br VARCHAR(20) PATH '$.BranchId', sid VARCHAR(20) PATH '$.studentId',
           msg TEXT PATH '$.Message', tmpl TEXT PATH '$.SentMessageTemplate', title VARCHAR(500) PATH '$.title',
           smsResponse TEXT PATH '$.smsResponse', sentSMS VARCHAR(20) PATH '$.sentSMS', sentNotification VARCHAR(20) PATH '$.sentNotification',
           NotificationResponse TEXT PATH '$.NotificationResponse', mob1 VARCHAR(20) PATH '$.MobileNo', mob2 VARCHAR(20) PATH '$.MobileNo1',
           amount VARCHAR(20) PATH '$.Amount')) j
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = ralvinex.ToInt(j.sid)
   WHERE ralvinex.ToInt(j.sid) > 0;
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = 'Fee SMS report saved';
  ELSE
    SET Rcode = 0, Rmessage = 'No fee SMS to save';
  END IF;
END //

CREATE OR REPLACE PROCEDURE valbefen.FeeBalanceSMSReportProc(IN tfbsr LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL examptc.FeeSMSReportSave('Balance', tfbsr, Rcode, Rmessage) //

-- With tfbsr: keeps the fee balance SMS. Action GET: lists the fee SMS of BranchId (of StudentId when > 0), newest first.
CREATE OR REPLACE PROCEDURE examptc.FeeBalanceSMSReportProc(IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN tfbsr LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(tfbsr, '') <> '' THEN
    CALL examptc.FeeSMSReportSave('Balance', tfbsr, Rcode, Rmessage);
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Fee SMS report';
    SELECT f.StudentId, f.BranchId, f.MobileNo, f.Message, f.SentMessageTemplate, f.Title, f.Amount, f.CreateOn
      FROM examptc.FeeSMSReport f
     WHERE f.BranchId = BranchId AND (IFNULL(StudentId, 0) = 0 OR f.StudentId = StudentId)
     ORDER BY f.CreateOn DESC, f.Id DESC;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

CREATE OR REPLACE PROCEDURE examptc.FeePaidSMSReportProc(IN tfbsr LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL examptc.FeeSMSReportSave('Paid', tfbsr, Rcode, Rmessage) //

-- Action GET: the transport notifications of BranchId (of StudentId when > 0), newest first.
CREATE OR REPLACE PROCEDURE transport.GetAllTransportNotifications(IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Transport notifications';
  SELECT n.StudentId, n.BranchId, n.SentNotification, n.Message, n.NotificationResponse, n.Title, n.CreatedOn
    FROM dbo.TransportNotificationLog n
   WHERE Action = 'GET' AND n.BranchId = BranchId AND (IFNULL(StudentId, 0) = 0 OR n.StudentId = StudentId)
   ORDER BY n.CreatedOn DESC, n.Id DESC;
END //

-- Action GET: what was sent to the parents of StudentId (or of every student of BranchId): the
-- attendance messages and the fee SMS, newest first.
CREATE OR REPLACE PROCEDURE dbo.GetAllNotifications(IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Notifications';
  SELECT x.StudentId, x.MobileNo, x.Message, x.SentMessageTemplate, x.Title, x.CreateOn FROM (
    SELECT a.StudentId, a.MobileNo, a.Message, a.SentMessageTemplate, a.Title, a.CreatedOn AS CreateOn
      FROM ralvinex.StudentAttendance a
     WHERE a.BranchId = BranchId AND IFNULL(a.Message, '') <> '' AND (IFNULL(StudentId, 0) = 0 OR a.StudentId = StudentId)
    UNION ALL
    SELECT f.StudentId, f.MobileNo, f.Message, f.SentMessageTemplate, f.Title, f.CreateOn
      FROM examptc.FeeSMSReport f
     WHERE f.BranchId = BranchId AND (IFNULL(StudentId, 0) = 0 OR f.StudentId = StudentId)) x
   WHERE Action = 'GET'
   ORDER BY x.CreateOn DESC;
END //

-- Action GET: the greeting-app notifications of StaffId in BranchId, newest first.
CREATE OR REPLACE PROCEDURE dbo.GetAllNotificationsForGreetingApp(IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Staff notifications';
  SELECT n.StaffId, n.BranchId, n.PageUrl, n.Message, n.SentMessageTemplate, n.Title, n.NotificationResponse, n.CreateDate
    FROM dbo.StaffNotification n
   WHERE Action = 'GET' AND n.BranchId = BranchId AND n.StaffId = StaffId AND n.AppName = 'GreetingApp'
   ORDER BY n.CreateDate DESC, n.Id DESC;
END //

-- The notifications of StaffId in BranchId between FromDate and ToDate (either may be open).
CREATE OR REPLACE PROCEDURE dbo.GetAllNotificationsReportOfStaff(IN BranchId INT, IN StaffId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Staff notifications';
  SELECT n.StaffId, n.BranchId, n.PageUrl, n.Message, n.SentMessageTemplate, n.Title, n.NotificationResponse, n.CreateDate
    FROM dbo.StaffNotification n
   WHERE n.BranchId = BranchId AND n.StaffId = StaffId
     AND (ralvinex.ToDate(FromDate) IS NULL OR DATE(n.CreateDate) >= ralvinex.ToDate(FromDate))
     AND (ralvinex.ToDate(ToDate) IS NULL OR DATE(n.CreateDate) <= ralvinex.ToDate(ToDate))
   ORDER BY n.CreateDate DESC, n.Id DESC;
END //
DELIMITER ;

DELIMITER //
-- ---------- Temperatures (TempratureMaster.cs) ----------
-- The readings of one day of the branch / class / section; TempratureTimeZone InTime or OutTime
-- chooses the reading (OutTime: the departure one, else the arrival one).
CREATE OR REPLACE FUNCTION dbo.TempratureOf(pZone VARCHAR(20), pIn DECIMAL(5,2), pOut DECIMAL(5,2)) RETURNS DECIMAL(5,2) DETERMINISTIC
  RETURN IF(LOWER(pZone) IN ('outtime', 'out'), pOut, pIn) //

-- The readings of the day at or above Temprature.
CREATE OR REPLACE PROCEDURE dbo.GetTempratureByTemrature(IN TempratureTimeZone VARCHAR(20), IN TempratureAddDate VARCHAR(30), IN Temprature DOUBLE,
  IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Temperatures';
  SELECT t.Id, s.StudentName, s.ImagePath, s.StudentMasterId AS StudentId, c.ClassName, sec.SectionName,
         dbo.TempratureOf(TempratureTimeZone, t.InTimeTemprature, t.OutTimeTemprature) AS Temrature,
         DATE_FORMAT(t.UploadDate, '%d-%m-%Y') AS UploadDate, s.AdmissionNumber, IFNULL(s.RollNo, 0) AS RollNo, s.FatherName
    FROM dbo.StudentTemprature t
    JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE t.BranchId = BranchId AND t.UploadDate = ralvinex.ToDate(TempratureAddDate)
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND dbo.TempratureOf(TempratureTimeZone, t.InTimeTemprature, t.OutTimeTemprature) >= Temprature
   ORDER BY Temrature DESC, s.StudentName;
END //

-- The readings of the day equal to Temprature.
CREATE OR REPLACE PROCEDURE dbo.GetTempratureByEqualTemrature(IN TempratureTimeZone VARCHAR(20), IN TempratureAddDate VARCHAR(30), IN Temprature DOUBLE,
  IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Temperatures';
  SELECT t.Id, s.StudentName, s.ImagePath, s.StudentMasterId AS StudentId, c.ClassName, sec.SectionName,
         dbo.TempratureOf(TempratureTimeZone, t.InTimeTemprature, t.OutTimeTemprature) AS Temrature,
         DATE_FORMAT(t.UploadDate, '%d-%m-%Y') AS UploadDate, s.AdmissionNumber, IFNULL(s.RollNo, 0) AS RollNo, s.FatherName
    FROM dbo.StudentTemprature t
    JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE t.BranchId = BranchId AND t.UploadDate = ralvinex.ToDate(TempratureAddDate)
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND dbo.TempratureOf(TempratureTimeZone, t.InTimeTemprature, t.OutTimeTemprature) = CAST(Temprature AS DECIMAL(5,2))
   ORDER BY s.StudentName;
END //

-- How many students had each temperature that day.
CREATE OR REPLACE PROCEDURE dbo.GetTempratureInGroup(IN TempratureTimeZone VARCHAR(20), IN TempratureAddDate VARCHAR(30),
  IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Temperatures';
  SELECT COUNT(*) AS TotalStudent, dbo.TempratureOf(TempratureTimeZone, t.InTimeTemprature, t.OutTimeTemprature) AS Temprature,
         DATE_FORMAT(MAX(t.UploadDate), '%d-%m-%Y') AS UploadDate
    FROM dbo.StudentTemprature t
    JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId
   WHERE t.BranchId = BranchId AND t.UploadDate = ralvinex.ToDate(TempratureAddDate)
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND dbo.TempratureOf(TempratureTimeZone, t.InTimeTemprature, t.OutTimeTemprature) IS NOT NULL
   GROUP BY dbo.TempratureOf(TempratureTimeZone, t.InTimeTemprature, t.OutTimeTemprature)
   ORDER BY Temprature;
END //

-- Action: date (one student's readings between FromDate and ToDate); other actions: all of them.
CREATE OR REPLACE PROCEDURE dbo.GetTempratureByStudentId(IN Action VARCHAR(20), IN StudentId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Temperatures';
  SELECT t.InTimeTemprature, t.InTime, t.OutTimeTemprature, t.OutTime, DATE_FORMAT(t.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM dbo.StudentTemprature t
   WHERE t.StudentId = StudentId
     AND (ralvinex.ToDate(FromDate) IS NULL OR t.UploadDate >= ralvinex.ToDate(FromDate))
     AND (ralvinex.ToDate(ToDate) IS NULL OR t.UploadDate <= ralvinex.ToDate(ToDate))
   ORDER BY t.UploadDate DESC;
END //

-- Per class / section (first set) and for the branch (second set): students, readings taken and
-- how many in-time / out-time readings were above (Access) or up to (Normal) NormalTemperature.
CREATE OR REPLACE PROCEDURE dbo.GetBothTempratureInGroup(IN TempratureAddDate VARCHAR(30), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN NormalTemperature DOUBLE, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDay DATE DEFAULT IFNULL(ralvinex.ToDate(TempratureAddDate), CURDATE());
  SET Rcode = 1, Rmessage = 'Temperatures';
  SELECT COUNT(DISTINCT s.StudentMasterId) AS TotalStudent, COUNT(t.Id) AS TemratureTaken,
         SUM(t.InTimeTemprature > NormalTemperature) AS AccessIntimeTemprature, SUM(t.InTimeTemprature <= NormalTemperature) AS NormalIntimeTemprature,
         SUM(t.OutTimeTemprature <= NormalTemperature) AS NormalOutTimeTemprature, SUM(t.OutTimeTemprature > NormalTemperature) AS AccessOutTimeTemprature,
         c.ClassName, s.ClassId, DATE_FORMAT(vDay, '%d-%m-%Y') AS UploadDate, sec.SectionName, s.SectionId, NormalTemperature AS InputTempareture
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN dbo.StudentTemprature t ON t.StudentId = s.StudentMasterId AND t.UploadDate = vDay
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
   GROUP BY s.ClassId, s.SectionId ORDER BY s.ClassId, s.SectionId;
  SELECT COUNT(DISTINCT s.StudentMasterId) AS TotalStudent, COUNT(t.Id) AS TemratureTaken,
         IFNULL(SUM(t.InTimeTemprature > NormalTemperature), 0) AS AccessIntimeTemprature, IFNULL(SUM(t.InTimeTemprature <= NormalTemperature), 0) AS NormalIntimeTemprature,
         IFNULL(SUM(t.OutTimeTemprature <= NormalTemperature), 0) AS NormalOutTimeTemprature, IFNULL(SUM(t.OutTimeTemprature > NormalTemperature), 0) AS AccessOutTimeTemprature,
         DATE_FORMAT(vDay, '%d-%m-%Y') AS UploadDate, NormalTemperature AS InputTempareture
    FROM dbo.StudentMaster s
    LEFT JOIN dbo.StudentTemprature t ON t.StudentId = s.StudentMasterId AND t.UploadDate = vDay
   WHERE s.BranchId = BranchId AND s.IsActive = 1;
END //

-- Action: AccessInTime / NormalInTime / AccessOutTime / NormalOutTime: the readings of the day
-- whose in-time / out-time temperature is above (Access) or up to (Normal) NormalTemperature.
CREATE OR REPLACE PROCEDURE dbo.GetTempratureByAction(IN TempratureAddDate VARCHAR(30), IN Action VARCHAR(30), IN BranchId INT, IN ClassId INT,
  IN NormalTemperature DOUBLE, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Temperatures';
  SELECT s.StudentMasterId AS StudentId, t.Id, t.InTimeTemprature, t.OutTimeTemprature, t.OutTime, t.InTime, c.ClassName, s.StudentName,
         s.FatherName, IFNULL(s.RollNo, 0) AS RollNo, s.AdmissionNumber, s.MobileNo1, s.ImagePath, sec.SectionName,
         NormalTemperature AS InputTempareture, DATE_FORMAT(t.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM dbo.StudentTemprature t
    JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE t.BranchId = BranchId AND t.UploadDate = IFNULL(ralvinex.ToDate(TempratureAddDate), CURDATE())
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
     AND CASE LOWER(Action) WHEN 'accessintime' THEN t.InTimeTemprature > NormalTemperature
                            WHEN 'normalintime' THEN t.InTimeTemprature <= NormalTemperature
                            WHEN 'accessouttime' THEN t.OutTimeTemprature > NormalTemperature
                            WHEN 'normalouttime' THEN t.OutTimeTemprature <= NormalTemperature
                            ELSE FALSE END
   ORDER BY s.StudentName;
END //

-- The readings taken that day.
CREATE OR REPLACE PROCEDURE dbo.GetStudentTempretureRecievedList(IN TempratureAddDate VARCHAR(30), IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Temperatures received';
  SELECT s.StudentMasterId AS StudentId, t.Id, t.InTimeTemprature, t.OutTimeTemprature, t.OutTime, t.InTime, c.ClassName, s.StudentName,
         s.FatherName, IFNULL(s.RollNo, 0) AS RollNo, s.AdmissionNumber, s.MobileNo1, s.ImagePath, sec.SectionName,
         DATE_FORMAT(t.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM dbo.StudentTemprature t
    JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE t.BranchId = BranchId AND t.UploadDate = IFNULL(ralvinex.ToDate(TempratureAddDate), CURDATE())
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
   ORDER BY s.StudentName;
END //

-- The students with no reading that day.
CREATE OR REPLACE PROCEDURE dbo.GetStudentTempreturePendingList(IN TempratureAddDate VARCHAR(30), IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Temperatures pending';
  SELECT s.StudentMasterId AS StudentId, c.ClassName, s.StudentName, s.FatherName, IFNULL(s.RollNo, 0) AS RollNo, s.AdmissionNumber,
         s.MobileNo1, s.ImagePath, sec.SectionName
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND NOT EXISTS (SELECT 1 FROM dbo.StudentTemprature t WHERE t.StudentId = s.StudentMasterId AND t.UploadDate = IFNULL(ralvinex.ToDate(TempratureAddDate), CURDATE()))
   ORDER BY s.StudentName;
END //

-- The students whose in-time temperature was above Tempareture on some of the last Days days,
-- with how often (TemparetureCount).
CREATE OR REPLACE PROCEDURE dbo.GetStudentTempretureListByHightemparetureandDays(IN Days INT, IN Tempareture DOUBLE, IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'High temperatures';
  SELECT s.StudentMasterId AS StudentId, COUNT(*) AS TemparetureCount, c.ClassName, s.StudentName, s.FatherName, IFNULL(s.RollNo, 0) AS RollNo,
         s.AdmissionNumber, s.MobileNo1, s.ImagePath, sec.SectionName, Tempareture AS InputTempareture, Days
    FROM dbo.StudentTemprature t
    JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE t.BranchId = BranchId AND t.UploadDate > CURDATE() - INTERVAL IFNULL(Days, 0) DAY AND t.InTimeTemprature > Tempareture
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
   GROUP BY s.StudentMasterId ORDER BY TemparetureCount DESC, s.StudentName;
END //

-- One student's readings between FromDate and ToDate, or of the last Days days when no dates.
CREATE OR REPLACE PROCEDURE dbo.GetLast30DaysTemparetureByStudentId(IN StudentId INT, IN Days INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN Tempareture DOUBLE, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Temperatures';
  SELECT t.Id, t.InTimeTemprature, t.OutTimeTemprature, t.OutTime, t.InTime, DATE_FORMAT(t.UploadDate, '%d-%m-%Y') AS UploadDate,
         Tempareture AS InputTempareture
    FROM dbo.StudentTemprature t
   WHERE t.StudentId = StudentId
     AND t.UploadDate >= IFNULL(ralvinex.ToDate(FromDate), CURDATE() - INTERVAL IFNULL(NULLIF(Days, 0), 30) DAY)
     AND t.UploadDate <= IFNULL(ralvinex.ToDate(ToDate), CURDATE())
   ORDER BY t.UploadDate DESC;
END //

-- Action: SAVE sets the branch's normal temperature to NormalTempareture (and lists it), GET lists it.
CREATE OR REPLACE PROCEDURE dbo.GetSaveTemparetureSettingByBranchId(IN BranchId INT, IN NormalTempareture DOUBLE, IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    IF IFNULL(NormalTempareture, 0) <= 0 THEN
      SET Rcode = 0, Rmessage = 'Normal temperature is required';
    ELSE
      UPDATE dbo.TempratureSetting t SET t.NormalTemprature = NormalTempareture WHERE t.BranchId = BranchId;
      IF NOT EXISTS (SELECT 1 FROM dbo.TempratureSetting t WHERE t.BranchId = BranchId) THEN
        INSERT INTO dbo.TempratureSetting (BranchId, NormalTemprature) VALUES (BranchId, NormalTempareture);
      END IF;
      SET Rcode = 1, Rmessage = 'Normal temperature saved';
    END IF;
  ELSE
    SET Rcode = 1, Rmessage = 'Normal temperature';
  END IF;
  SELECT t.Id, t.NormalTemprature, t.Days FROM dbo.TempratureSetting t WHERE t.BranchId = BranchId;
END //
DELIMITER ;
