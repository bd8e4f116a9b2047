-- RALVINEX leave, circulars and small staff modules: staff leave (applied in schoolapp.StaffLeave,
-- leave types in quaretia.LeaveType, both of Common.sql), the branch's leave settings
-- and the leave assigned to each staff member; circulars and route messages sent to students and
-- their delivery history; class in-charges (dbo.ClassTeacherAssign of VALRIVEX-Staff-2.sql);
-- mails between staff and students (mail master and mail box); reminders; staff complaints.

-- The leaves a branch allows a year for a leave type (for StaffType when given, else for all):
-- TotalLeave, split into FirstHalf (April-September) and SecondHalf (October-March) when
-- IsDevidedInHalfSetting is 1; TakeMaxLeaveOnetime days at most in one application;
-- LeaveDaysDiffrence days at least between two leaves of the type.
CREATE TABLE IF NOT EXISTS dbo.LeaveSetting (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  LeaveTypeId INT NOT NULL,
  StaffType VARCHAR(50) NULL,
  Grade VARCHAR(50) NULL,
  TotalLeave DECIMAL(6,1) NOT NULL DEFAULT 0,
  FirstHalf DECIMAL(6,1) NOT NULL DEFAULT 0,
  SecondHalf DECIMAL(6,1) NOT NULL DEFAULT 0,
  IsDevidedInHalfSetting INT NOT NULL DEFAULT 0,
  TakeMaxLeaveOnetime INT NOT NULL DEFAULT 0,
  LeaveDaysDiffrence INT NOT NULL DEFAULT 0,
  DeductWichLeavetype VARCHAR(100) NULL,
  Remarks VARCHAR(500) NULL,
  IsActive INT NOT NULL DEFAULT 1
);

-- Leave balance assigned to one staff member for one leave type (in place of the setting's total).
CREATE TABLE IF NOT EXISTS dbo.StaffLeaveAssign (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  LeaveTypeId INT NOT NULL,
  LeaveBalance INT NOT NULL DEFAULT 0,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- A circular (or route message, RouteId) and one history row per recipient with its delivery.
CREATE TABLE IF NOT EXISTS ptcsms.Circular (
  CircularId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NULL,
  SectionId INT NULL,
  RouteId INT NULL,
  Title VARCHAR(500) NULL,
  Message TEXT NULL,
  ImagePath VARCHAR(500) NULL,
  AudioPath VARCHAR(500) NULL,
  VideoPath VARCHAR(500) NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS ptcsms.CircularStudentHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  CircularId INT NOT NULL,
  StudentId INT NOT NULL DEFAULT 0,
  MobileNo1 VARCHAR(20) NULL,
  SMSResponse VARCHAR(1000) NULL,
  SentSMS VARCHAR(10) NULL,
  SentNotification VARCHAR(10) NULL,
  NotificationResponse VARCHAR(1000) NULL,
  SentMessageTemplate TEXT NULL
);

-- Mail master: a mail (Title, Description) from MailFrom to each MailTo; SendBy says who sent it
-- ('Teacher': MailFrom is a staff id and MailTo a student id; 'Student': the other way round).
CREATE TABLE IF NOT EXISTS dbo.MailMaster (
  MailId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Title VARCHAR(500) NULL,
  AppAccessId VARCHAR(50) NULL,
  Description TEXT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.MailSender (
  SenderId INT AUTO_INCREMENT PRIMARY KEY,
  MailId INT NOT NULL,
  MailFrom INT NOT NULL,
  MailTo INT NOT NULL,
  SendBy VARCHAR(20) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.MailAttachment (
  FileId INT AUTO_INCREMENT PRIMARY KEY,
  MailId INT NOT NULL,
  FilePath VARCHAR(500) NOT NULL,
  FileType VARCHAR(50) NULL
);

-- Mail box: a mail from UserId (staff) or StudentId (student) to the (UserId, StudentId) pairs of
-- MailBoxDetail, each with the mail text (MailDetails); files in MailBoxAttachment.
CREATE TABLE IF NOT EXISTS dbo.MailBoxMaster (
  MailBoxMasterId INT AUTO_INCREMENT PRIMARY KEY,
  Title VARCHAR(500) NULL,
  UserId INT NOT NULL DEFAULT 0,
  StudentId INT NOT NULL DEFAULT 0,
  PriorityNo INT NOT NULL DEFAULT 0,
  MailType VARCHAR(50) NULL,
  AppAccessType INT NOT NULL DEFAULT 0,
  IpAddress VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreateOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.MailBoxDetail (
  MailDetailId INT AUTO_INCREMENT PRIMARY KEY,
  MailBoxMasterId INT NOT NULL,
  MailDetails TEXT NULL,
  FromUserId INT NOT NULL DEFAULT 0,
  FromStudentId INT NOT NULL DEFAULT 0,
  UserId INT NOT NULL DEFAULT 0,
  StudentId INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreateOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.MailBoxAttachment (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MailBoxMasterId INT NOT NULL,
  FilePath VARCHAR(500) NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.Reminder (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ReminderMessage VARCHAR(2000) NOT NULL,
  ReminderDate DATE NOT NULL,
  AlretBeforeday INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  Uploaddate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);

-- Staff who may receive staff complaints, the complaints and the replies to them.
CREATE TABLE IF NOT EXISTS dbo.StaffComplaintAuthorizeUser (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.StaffComplaint (
  ComplaintId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  AuthorizeUserId INT NOT NULL,
  ActionFrom VARCHAR(50) NULL,
  Title VARCHAR(500) NOT NULL,
  Description TEXT NULL,
  FilePath VARCHAR(500) NULL,
  CreateBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.StaffComplaintReply (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ComplaintId INT NOT NULL,
  AuthorizeUserId INT NOT NULL,
  StaffId INT NOT NULL,
  Description TEXT NULL,
  FilePath VARCHAR(500) NULL,
  FileType VARCHAR(50) NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- 'dd-MM-yyyy' (or with '/') or 'yyyy-MM-dd' to a date; empty is NULL.
CREATE OR REPLACE FUNCTION ralvinex.LcDate(v VARCHAR(30)) RETURNS DATE DETERMINISTIC
  RETURN CASE WHEN v IS NULL OR TRIM(v) = '' THEN NULL
              WHEN v REGEXP '^[0-9]{1,2}[-/][0-9]{1,2}[-/][0-9]{4}' THEN STR_TO_DATE(REPLACE(LEFT(v, 10), '/', '-'), '%d-%m-%Y')
              ELSE DATE(v) END;

-- 'FH' for a day in April-September (first half of the session), 'SH' otherwise.
CREATE OR REPLACE FUNCTION ralvinex.LeaveHalf(d DATE) RETURNS VARCHAR(2) DETERMINISTIC
  RETURN IF(MONTH(d) BETWEEN 4 AND 9, 'FH', 'SH');

-- The setting of a leave type for a staff member: the one of the staff's StaffType, else the
-- general one (no StaffType).
CREATE OR REPLACE FUNCTION ralvinex.LeaveSettingOf(pStaffId INT, pLeaveTypeId INT) RETURNS INT
  RETURN (SELECT ls.Id FROM dbo.LeaveSetting ls JOIN dbo.StaffMaster s ON s.StaffMasterId = pStaffId
           WHERE ls.LeaveTypeId = pLeaveTypeId AND ls.IsActive = 1
             AND (IFNULL(ls.StaffType, '') = '' OR ls.StaffType = s.StaffType)
           ORDER BY IFNULL(ls.StaffType, '') = '' LIMIT 1);

-- The days of a leave type a staff member is entitled to: the assigned balance, else the
-- setting's total; NULL when neither exists.
CREATE OR REPLACE FUNCTION ralvinex.LeaveEntitled(pStaffId INT, pLeaveTypeId INT) RETURNS DECIMAL(6,1)
  RETURN IFNULL((SELECT a.LeaveBalance FROM dbo.StaffLeaveAssign a WHERE a.StaffId = pStaffId AND a.LeaveTypeId = pLeaveTypeId
                  ORDER BY a.Id DESC LIMIT 1),
                (SELECT ls.TotalLeave FROM dbo.LeaveSetting ls WHERE ls.Id = ralvinex.LeaveSettingOf(pStaffId, pLeaveTypeId)));

-- The days of a leave type a staff member has applied for (pending or approved) from pFrom to
-- pTo (either may be NULL: no bound).
CREATE OR REPLACE FUNCTION ralvinex.LeaveTaken(pStaffId INT, pLeaveTypeId INT, pFrom DATE, pTo DATE) RETURNS DECIMAL(6,1)
  RETURN (SELECT IFNULL(SUM(l.LeaveDuration), 0) FROM schoolapp.StaffLeave l
           WHERE l.StaffId = pStaffId AND l.LeaveTypeId = pLeaveTypeId AND l.LeaveStatus IN ('Pending', 'Approved')
             AND (pFrom IS NULL OR l.FromDate >= pFrom) AND (pTo IS NULL OR l.FromDate <= pTo));

-- A staff leave row as the leave lists read it.
CREATE OR REPLACE VIEW ralvinex.StaffLeaveDetail AS
SELECT l.LeaveId AS Id, l.BranchId, l.StaffId, l.LeaveTypeId, t.LeaveTypeName, t.ShortLeaveName, l.Daytype AS LeaveDayType,
       l.Session AS LeaveSession, l.LeaveAddress, l.FromDate AS FromDay, l.Todate AS ToDay,
       DATE_FORMAT(l.FromDate, '%Y-%m-%d') AS FromDate, DATE_FORMAT(l.Todate, '%Y-%m-%d') AS ToDate,
       DATE_FORMAT(l.ApplyDate, '%Y-%m-%d %H:%i') AS UploadDate, DATE_FORMAT(l.ApplyDate, '%Y-%m-%d') AS ApplyDate,
       l.LeaveDuration, l.Remarks, l.LeaveStatus, l.ApprovedRemarks AS LeaveStatusRemarks,
       DATE_FORMAT(l.ApprovedDate, '%Y-%m-%d %H:%i') AS ApprovedDate, ab.StaffName AS ApprovedBy,
       s.StaffName, s.StaffCode, s.EmpId, s.MobileNo1, s.FatherName, s.ImagePath, s.IsActive, s.StaffType,
       s.StaffCategoryId, sc.StaffCategory, d.DesignationName
  FROM schoolapp.StaffLeave l
  JOIN dbo.StaffMaster s ON s.StaffMasterId = l.StaffId
  LEFT JOIN quaretia.LeaveType t ON t.Id = l.LeaveTypeId
  LEFT JOIN dbo.StaffMaster ab ON ab.StaffMasterId = l.ApprovedBy
  LEFT JOIN dbo.StaffCategoryMaster sc ON sc.StaffCategoryId = s.StaffCategoryId
  LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = s.DesignationId;

-- A student as the circular lists read it: usedApp 'Y' when the student has app access,
-- UsedSMS 'Y' when there is a mobile number, PTCSMS 'Y' unless the number is on do-not-disturb.
CREATE OR REPLACE VIEW ptcsms.CircularStudent AS
SELECT st.StudentMasterId AS StudentId, st.StudentName, st.ImagePath, st.FatherName, c.ClassName, st.ClassId,
       sec.SectionName, st.SectionId, st.MobileNo1, st.MobileNo2,
       IF(st.HaveAppacces = 1 OR st.AppAccessId > 0, 'Y', 'N') AS usedApp,
       IF(IFNULL(st.MobileNo1, '') <> '', 'Y', 'N') AS UsedSMS, IF(st.IsDND = 1, 'N', 'Y') AS PTCSMS,
       IFNULL(CAST(NULLIF(st.RollNo, '') AS INT), 0) AS RollNo, st.EnrollmentNo, st.AdmissionNumber,
       st.BranchId, st.IsActive, st.AdmissionStatus, st.FeeGroupId, st.SubjectIdList
  FROM dbo.StudentMaster st
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = st.ClassId
  LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = st.SectionId;

DELIMITER //

-- ============================================================ Leave

-- The active leave types of BranchId.
CREATE OR REPLACE PROCEDURE dbo.GetLeaveType(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT t.Id, t.LeaveTypeName FROM quaretia.LeaveType t WHERE t.BranchId = BranchId AND t.IsActive = 1 ORDER BY t.Id;
END //

-- The settings of leave type LeaveTypeId.
CREATE OR REPLACE PROCEDURE dbo.GetLeaveSetting(IN LeaveTypeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT ls.TotalLeave, ls.FirstHalf, ls.SecondHalf, ls.StaffType
    FROM dbo.LeaveSetting ls WHERE ls.LeaveTypeId = LeaveTypeId AND ls.IsActive = 1 ORDER BY ls.Id;
END //

-- Applies a leave for StaffId. Rcode 0 when a date is missing, ToDate is before FromDate, the
-- leave type is unknown, the staff member already has a leave (pending or approved) on one of the
-- days (in BranchId, or in any branch when AllBranches = 1), the days are more than the setting's
-- TakeMaxLeaveOnetime, or, when CheckBalance = 1, more than the days left of the type. A half-day
-- leave (LeaveDayType with "Half") counts 0.5; otherwise LeaveDuration when given, else the days
-- from FromDate to ToDate.
CREATE OR REPLACE PROCEDURE ralvinex.ApplyStaffLeave(
  IN AllBranches INT, IN CheckBalance INT, IN BranchId INT, IN CreatedBy INT, IN LeaveTypeId INT, IN StaffId INT,
  IN LeaveDayType VARCHAR(50), IN LeaveSession VARCHAR(50), IN LeaveAddress VARCHAR(500), IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), IN Remarks VARCHAR(1000), IN LeaveDuration INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT ralvinex.LcDate(FromDate);
  DECLARE vTo DATE DEFAULT ralvinex.LcDate(ToDate);
  DECLARE vDays DECIMAL(6,1);
  DECLARE vEntitled DECIMAL(6,1);
  DECLARE vMax INT;
  SET vDays = IF(IFNULL(LeaveDayType, '') LIKE '%Half%', 0.5,
                 IF(IFNULL(LeaveDuration, 0) > 0, LeaveDuration, DATEDIFF(vTo, vFrom) + 1));
  SET vEntitled = ralvinex.LeaveEntitled(StaffId, LeaveTypeId);
  SET vMax = (SELECT ls.TakeMaxLeaveOnetime FROM dbo.LeaveSetting ls WHERE ls.Id = ralvinex.LeaveSettingOf(StaffId, LeaveTypeId));
  IF vFrom IS NULL OR vTo IS NULL THEN
    SET Rcode = 0, Rmessage = 'From date and to date are required';
  ELSEIF vTo < vFrom THEN
    SET Rcode = 0, Rmessage = 'To date is before from date';
  ELSEIF NOT EXISTS (SELECT 1 FROM quaretia.LeaveType t WHERE t.Id = LeaveTypeId) THEN
    SET Rcode = 0, Rmessage = 'Leave type not found';
  ELSEIF EXISTS (SELECT 1 FROM schoolapp.StaffLeave l WHERE l.StaffId = StaffId AND l.LeaveStatus IN ('Pending', 'Approved')
                   AND (AllBranches = 1 OR l.BranchId = BranchId) AND l.FromDate <= vTo AND l.Todate >= vFrom) THEN
    SET Rcode = 0, Rmessage = 'Leave already applied between these dates';
  ELSEIF IFNULL(vMax, 0) > 0 AND vDays > vMax THEN
    SET Rcode = 0, Rmessage = CONCAT('Not more than ', vMax, ' days of this leave at one time');
  ELSEIF CheckBalance = 1 AND vEntitled IS NOT NULL AND vDays > vEntitled - ralvinex.LeaveTaken(StaffId, LeaveTypeId, NULL, NULL) THEN
    SET Rcode = 0, Rmessage = 'Leave balance is not enough';
  ELSE
    INSERT INTO schoolapp.StaffLeave (StaffId, BranchId, LeaveTypeId, Session, FromDate, Todate, Daytype, LeaveDuration,
                                      Remarks, LeaveAddress, LeaveStatus, CreatedBy, IpAddress)
    VALUES (StaffId, BranchId, LeaveTypeId, LeaveSession, vFrom, vTo, LeaveDayType, vDays, Remarks, LeaveAddress, 'Pending',
            IFNULL(CreatedBy, 0), IpAddress);
    SET Rcode = 1, Rmessage = 'Leave applied successfully';
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.SaveApplyLeaveNew1(
  IN BranchId INT, IN CreatedBy INT, IN LeaveTypeId INT, IN StaffId INT, IN LeaveDayType VARCHAR(50), IN LeaveSession VARCHAR(50),
  IN LeaveAddress VARCHAR(500), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN Remarks VARCHAR(1000), IN LeaveDuration INT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.ApplyStaffLeave(0, 1, BranchId, CreatedBy, LeaveTypeId, StaffId, LeaveDayType, LeaveSession, LeaveAddress,
                                FromDate, ToDate, Remarks, LeaveDuration, IpAddress, Rcode, Rmessage);
END //

-- As SaveApplyLeaveNew1, with the overlap checked against the staff member's leaves in every branch.
CREATE OR REPLACE PROCEDURE appdev.SaveApplyLeaveNewForAll(
  IN BranchId INT, IN CreatedBy INT, IN LeaveTypeId INT, IN StaffId INT, IN LeaveDayType VARCHAR(50), IN LeaveSession VARCHAR(50),
  IN LeaveAddress VARCHAR(500), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN Remarks VARCHAR(1000), IN LeaveDuration INT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.ApplyStaffLeave(1, 1, BranchId, CreatedBy, LeaveTypeId, StaffId, LeaveDayType, LeaveSession, LeaveAddress,
                                FromDate, ToDate, Remarks, LeaveDuration, IpAddress, Rcode, Rmessage);
END //

-- The rest of a leave beyond the balance: applied with the same checks but the balance.
CREATE OR REPLACE PROCEDURE dbo.SaveApplyRestLeave(
  IN BranchId INT, IN CreatedBy INT, IN LeaveTypeId INT, IN StaffId INT, IN LeaveDayType VARCHAR(50), IN LeaveSession VARCHAR(50),
  IN LeaveAddress VARCHAR(500), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN Remarks VARCHAR(1000), IN LeaveDuration INT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.ApplyStaffLeave(0, 0, BranchId, CreatedBy, LeaveTypeId, StaffId, LeaveDayType, LeaveSession, LeaveAddress,
                                FromDate, ToDate, Remarks, LeaveDuration, IpAddress, Rcode, Rmessage);
END //

-- The leaves applied in BranchId, latest first.
CREATE OR REPLACE PROCEDURE dbo.GetApplyLeave(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT d.Id, d.LeaveTypeId, d.StaffId, d.LeaveTypeName, d.LeaveDayType, d.LeaveSession, d.FromDate, d.ToDate, d.UploadDate,
         d.LeaveDuration, d.Remarks, d.StaffName, d.StaffCode, d.MobileNo1, d.FatherName, d.ImagePath, d.IsActive, d.LeaveStatus,
         d.LeaveStatusRemarks, d.ApprovedDate, d.LeaveAddress
    FROM ralvinex.StaffLeaveDetail d WHERE d.BranchId = BranchId ORDER BY d.FromDay DESC, d.Id DESC;
END //

-- The leaves of StaffId, latest first.
CREATE OR REPLACE PROCEDURE dbo.GetApplyLeaveByStaffId(IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT d.Id, d.LeaveTypeId, d.StaffId, d.LeaveTypeName, d.LeaveDayType, d.LeaveSession, d.FromDate, d.ToDate, d.UploadDate,
         d.LeaveDuration, d.Remarks, d.StaffName, d.StaffCode, d.MobileNo1, d.FatherName, d.ImagePath, d.IsActive, d.LeaveStatus,
         d.LeaveStatusRemarks, d.ApprovedDate, d.LeaveAddress
    FROM ralvinex.StaffLeaveDetail d WHERE d.StaffId = StaffId ORDER BY d.FromDay DESC, d.Id DESC;
END //

-- Sets the status (Approved, Rejected, Cancelled, ...) of one leave (Id), or of each leave of
-- lstLeaveId ([{LeaveId}]); an approval records who approved and when, a cancellation who
-- cancelled and when. Rcode 0 when no leave is found or the status is empty.
CREATE OR REPLACE PROCEDURE ralvinex.SetStaffLeaveStatus(IN lstLeaveId JSON, IN CreatedBy INT, IN LeaveStatusRemarks VARCHAR(1000),
  IN LeaveStatus VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT DEFAULT 0;
  IF IFNULL(TRIM(LeaveStatus), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Leave status is required';
  ELSE
    UPDATE schoolapp.StaffLeave l
      JOIN JSON_TABLE(lstLeaveId, '$[*]' COLUMNS (LeaveId INT PATH '$.LeaveId')) t ON t.LeaveId = l.LeaveId
       SET l.LeaveStatus = LeaveStatus, l.ApprovedRemarks = LeaveStatusRemarks,
           l.ApprovedBy = IF(LeaveStatus = 'Approved', CreatedBy, l.ApprovedBy),
           l.ApprovedDate = IF(LeaveStatus = 'Approved', NOW(), l.ApprovedDate),
           l.CancelBy = IF(LeaveStatus = 'Cancelled', CreatedBy, l.CancelBy),
           l.CancelDate = IF(LeaveStatus = 'Cancelled', NOW(), l.CancelDate);
    SET vCount = ROW_COUNT();
    SET Rcode = IF(vCount > 0, 1, 0), Rmessage = IF(vCount > 0, CONCAT('Leave ', LeaveStatus, ' successfully'), 'Leave not found');
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.UpdateLeaveStatusByAdmin(IN CreatedBy INT, IN Id INT, IN LeaveStatusRemarks VARCHAR(1000),
  IN LeaveStatus VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.SetStaffLeaveStatus(JSON_ARRAY(JSON_OBJECT('LeaveId', Id)), CreatedBy, LeaveStatusRemarks, LeaveStatus, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.ApproveorCancelStaffLeave_BulkApprove(IN lstLeaveId JSON, IN CreatedBy INT,
  IN LeaveStatusRemarks VARCHAR(1000), IN LeaveStatus VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.SetStaffLeaveStatus(lstLeaveId, CreatedBy, LeaveStatusRemarks, LeaveStatus, Rcode, Rmessage);
END //

-- The school calendar days of BranchId from FromDate to ToDate for the staff member's category
-- (and those for every category, StaffCategoryId 0).
CREATE OR REPLACE PROCEDURE dbo.GetSchoolCalender(IN BranchId INT, IN StaffId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT ralvinex.LcDate(FromDate);
  DECLARE vTo DATE DEFAULT ralvinex.LcDate(ToDate);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT c.Id, c.`Date`, DAYNAME(c.`Date`) AS Day_name, c.Day_Status, c.description AS Description, c.Intime, c.Outtime
    FROM dbo.SchoolCalender c
   WHERE c.BranchId = BranchId
     AND (c.StaffCategoryId = 0 OR c.StaffCategoryId = (SELECT IFNULL(s.StaffCategoryId, 0) FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId))
     AND (vFrom IS NULL OR c.`Date` >= vFrom) AND (vTo IS NULL OR c.`Date` <= vTo)
   ORDER BY c.`Date`;
END //

-- What StaffId may take: the settings of the branch's leave types (LeaveTypeId when not 0), their
-- rules, the staff member's leaves (in BranchId, or in every branch when AllBranches = 1) and the
-- days taken of each type, split in the first (April-September) and second half of the session,
-- full days and half days apart.
CREATE OR REPLACE PROCEDURE ralvinex.StaffLeaveAvailability(IN AllBranches INT, IN BranchId INT, IN StaffId INT, IN LeaveTypeId INT)
BEGIN
  SELECT t.Id AS LeaveTypeId, t.LeaveTypeName, ralvinex.LeaveEntitled(StaffId, t.Id) AS TotalLeave, ls.FirstHalf, ls.SecondHalf,
         ls.StaffType, ls.Grade, ls.IsDevidedInHalfSetting
    FROM quaretia.LeaveType t
    JOIN dbo.LeaveSetting ls ON ls.Id = ralvinex.LeaveSettingOf(StaffId, t.Id)
   WHERE t.BranchId = BranchId AND t.IsActive = 1 AND (IFNULL(LeaveTypeId, 0) = 0 OR t.Id = LeaveTypeId)
   ORDER BY t.Id;
  SELECT t.Id AS LeaveTypeId, t.LeaveTypeName, ls.TakeMaxLeaveOnetime, ls.LeaveDaysDiffrence, ls.DeductWichLeavetype, ls.Remarks
    FROM quaretia.LeaveType t
    JOIN dbo.LeaveSetting ls ON ls.Id = ralvinex.LeaveSettingOf(StaffId, t.Id)
   WHERE t.BranchId = BranchId AND t.IsActive = 1 AND (IFNULL(LeaveTypeId, 0) = 0 OR t.Id = LeaveTypeId)
   ORDER BY t.Id;
  SELECT d.LeaveTypeId, d.LeaveTypeName, d.Id, d.LeaveSession, d.FromDate, d.ToDate, d.LeaveDuration, d.LeaveDayType, d.Remarks,
         d.LeaveStatus, d.StaffName, d.DesignationName, d.LeaveAddress, d.UploadDate
    FROM ralvinex.StaffLeaveDetail d
   WHERE d.StaffId = StaffId AND (AllBranches = 1 OR d.BranchId = BranchId) AND (IFNULL(LeaveTypeId, 0) = 0 OR d.LeaveTypeId = LeaveTypeId)
   ORDER BY d.FromDay, d.Id;
  SELECT d.LeaveTypeId, MAX(d.LeaveTypeName) AS LeaveTypeName,
         SUM(IF(ralvinex.LeaveHalf(d.FromDay) = 'FH' AND IFNULL(d.LeaveDayType, '') NOT LIKE '%Half%', d.LeaveDuration, 0)) AS FirstHalfTaken,
         SUM(IF(ralvinex.LeaveHalf(d.FromDay) = 'SH' AND IFNULL(d.LeaveDayType, '') NOT LIKE '%Half%', d.LeaveDuration, 0)) AS SecontHalfTaken,
         SUM(IF(IFNULL(d.LeaveDayType, '') NOT LIKE '%Half%', d.LeaveDuration, 0)) AS TotalLeaveTaken,
         SUM(IF(ralvinex.LeaveHalf(d.FromDay) = 'FH' AND IFNULL(d.LeaveDayType, '') LIKE '%Half%', d.LeaveDuration, 0)) AS FirstHalfTakenHalfDay,
         SUM(IF(ralvinex.LeaveHalf(d.FromDay) = 'SH' AND IFNULL(d.LeaveDayType, '') LIKE '%Half%', d.LeaveDuration, 0)) AS SecontHalfTakenHalfDay,
         SUM(IF(IFNULL(d.LeaveDayType, '') LIKE '%Half%', d.LeaveDuration, 0)) AS TotalLeaveTakenHalfDay
    FROM ralvinex.StaffLeaveDetail d
   WHERE d.StaffId = StaffId AND (AllBranches = 1 OR d.BranchId = BranchId) AND d.LeaveStatus IN ('Pending', 'Approved')
     AND (IFNULL(LeaveTypeId, 0) = 0 OR d.LeaveTypeId = LeaveTypeId)
   GROUP BY d.LeaveTypeId ORDER BY d.LeaveTypeId;
END //

CREATE OR REPLACE PROCEDURE dbo.GetCheckLeaveIsAvailableOrNotNew22(IN BranchId INT, IN StaffId INT, IN LeaveTypeId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ralvinex.StaffLeaveAvailability(0, BranchId, StaffId, LeaveTypeId);
END //

CREATE OR REPLACE PROCEDURE appdev.GetCheckLeaveIsAvailableOrNotForAllBranch(IN BranchId INT, IN StaffId INT, IN LeaveTypeId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ralvinex.StaffLeaveAvailability(1, BranchId, StaffId, LeaveTypeId);
END //

-- Casual leave (short name CL) of each half of the session and earned leave (EL) of StaffId:
-- allowed, taken (leaves from FromDate to ToDate when given) and the balance.
CREATE OR REPLACE PROCEDURE ralvinex.CasualEarnedLeave(IN BranchId INT, IN StaffId INT, IN FromDate DATE, IN ToDate DATE)
BEGIN
  DECLARE vCL INT DEFAULT (SELECT t.Id FROM quaretia.LeaveType t WHERE t.BranchId = BranchId AND t.ShortLeaveName = 'CL' LIMIT 1);
  DECLARE vEL INT DEFAULT (SELECT t.Id FROM quaretia.LeaveType t WHERE t.BranchId = BranchId AND t.ShortLeaveName = 'EL' LIMIT 1);
  DECLARE vCF DECIMAL(6,1) DEFAULT IFNULL((SELECT ls.FirstHalf FROM dbo.LeaveSetting ls WHERE ls.Id = ralvinex.LeaveSettingOf(StaffId, vCL)), 0);
  DECLARE vCS DECIMAL(6,1) DEFAULT IFNULL((SELECT ls.SecondHalf FROM dbo.LeaveSetting ls WHERE ls.Id = ralvinex.LeaveSettingOf(StaffId, vCL)), 0);
  DECLARE vET DECIMAL(6,1) DEFAULT IFNULL(ralvinex.LeaveEntitled(StaffId, vEL), 0);
  DECLARE vTF DECIMAL(6,1);
  DECLARE vTS DECIMAL(6,1);
  DECLARE vTE DECIMAL(6,1);
  SELECT IFNULL(SUM(IF(ralvinex.LeaveHalf(l.FromDate) = 'FH', l.LeaveDuration, 0)), 0),
         IFNULL(SUM(IF(ralvinex.LeaveHalf(l.FromDate) = 'SH', l.LeaveDuration, 0)), 0)
    INTO vTF, vTS
    FROM schoolapp.StaffLeave l
   WHERE l.StaffId = StaffId AND l.LeaveTypeId = vCL AND l.LeaveStatus IN ('Pending', 'Approved')
     AND (FromDate IS NULL OR l.FromDate >= FromDate) AND (ToDate IS NULL OR l.FromDate <= ToDate);
  SET vTE = ralvinex.LeaveTaken(StaffId, vEL, FromDate, ToDate);
  SELECT vCF AS CasualFirstHalf, vTF AS TotalCasualLeaveTaken_First, vCF - vTF AS TotalCasualLeaveTaken_First_Balance,
         vCS AS CasualSecondHalf, vTS AS TotalCasualLeaveTaken_Second, vCS - vTS AS TotalCasualLeaveTaken_Second_Balance,
         vET AS EarnedTotalLeave, vTE AS EarnedTotalLeaveTaken, vET - vTE AS EarnedLeave_Balance
    FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId;
END //

CREATE OR REPLACE PROCEDURE dbo.GetCasualLeaveEarnedLeaveStaffIdWiseNew(IN BranchId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ralvinex.CasualEarnedLeave(BranchId, StaffId, NULL, NULL);
END //

CREATE OR REPLACE PROCEDURE dbo.GetCasualLeaveEarnedLeaveStaffIdWiseSlip(IN BranchId INT, IN StaffId INT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ralvinex.CasualEarnedLeave(BranchId, StaffId, ralvinex.LcDate(FromDate), ralvinex.LcDate(ToDate));
END //

-- Days from the end of StaffId's last leave of LeaveTypeId (before FromDate) to FromDate
-- (Difference; NULL with no earlier leave) and the days that the type's rule asks for between two
-- leaves (ApplicableLeavedays).
CREATE OR REPLACE PROCEDURE dbo.GetEarnedLeaveDaysDiffrence1(IN LeaveTypeId INT, IN StaffId INT, IN FromDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT ralvinex.LcDate(FromDate);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT DATEDIFF(vFrom, (SELECT MAX(l.Todate) FROM schoolapp.StaffLeave l WHERE l.StaffId = StaffId AND l.LeaveTypeId = LeaveTypeId
                           AND l.LeaveStatus IN ('Pending', 'Approved') AND l.Todate < vFrom)) AS Difference,
         IFNULL((SELECT ls.LeaveDaysDiffrence FROM dbo.LeaveSetting ls WHERE ls.Id = ralvinex.LeaveSettingOf(StaffId, LeaveTypeId)), 0) AS ApplicableLeavedays;
END //

-- The rule's days between two leaves, the days StaffId is entitled to of LeaveTypeId and the days
-- taken of it.
CREATE OR REPLACE PROCEDURE dbo.GetEarnedLeaveDaysDiffrence2(IN LeaveTypeId INT, IN StaffId INT, IN FromDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT IFNULL((SELECT ls.LeaveDaysDiffrence FROM dbo.LeaveSetting ls WHERE ls.Id = ralvinex.LeaveSettingOf(StaffId, LeaveTypeId)), 0) AS ApplicableLeavedays,
         IFNULL(ralvinex.LeaveEntitled(StaffId, LeaveTypeId), 0) AS TotalLeave,
         ralvinex.LeaveTaken(StaffId, LeaveTypeId, NULL, NULL) AS totalTakenLeave;
END //

-- How many of StaffId's leaves (pending or approved; in BranchId, or any branch when
-- AllBranches = 1) fall on a day from FromDate to ToDate: Rcode 0 when any, else 1.
CREATE OR REPLACE PROCEDURE ralvinex.LeaveAlreadyApplied(IN AllBranches INT, IN BranchId INT, IN StaffId INT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT ralvinex.LcDate(FromDate);
  DECLARE vTo DATE DEFAULT IFNULL(ralvinex.LcDate(ToDate), ralvinex.LcDate(FromDate));
  DECLARE vCount INT DEFAULT (SELECT COUNT(*) FROM schoolapp.StaffLeave l WHERE l.StaffId = StaffId AND l.LeaveStatus IN ('Pending', 'Approved')
                                AND (AllBranches = 1 OR l.BranchId = BranchId) AND l.FromDate <= vTo AND l.Todate >= vFrom);
  SET Rcode = IF(vCount > 0, 0, 1), Rmessage = IF(vCount > 0, 'Leave already applied between these dates', 'No leave between these dates');
  SELECT vCount AS HowTakenLeave;
END //

CREATE OR REPLACE PROCEDURE dbo.IsLeaveAlreadyApplyBetweenDate(IN BranchId INT, IN StaffId INT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.LeaveAlreadyApplied(0, BranchId, StaffId, FromDate, ToDate, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE appdev.IsLeaveAlreadyApplyBetweenDateForAll(IN BranchId INT, IN StaffId INT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.LeaveAlreadyApplied(1, BranchId, StaffId, FromDate, ToDate, Rcode, Rmessage);
END //

-- The staff leaves of BranchId. Action: bystaff (leaves of StaffId, from FromDate / to ToDate when
-- given), betweendate (leaves from FromDate to ToDate, of StaffId when not 0), anything else all.
-- LeaveStatus filters unless empty or 'All'; LeaveTypeId unless 0. With WithTotals = 1 each row
-- also carries the days the staff member is entitled to of the type and has taken of it.
CREATE OR REPLACE PROCEDURE ralvinex.StaffLeaveList(IN WithTotals INT, IN Action VARCHAR(20), IN LeaveStatus VARCHAR(20), IN StaffId INT,
  IN BranchId INT, IN LeaveTypeId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30))
BEGIN
  DECLARE vFrom DATE DEFAULT ralvinex.LcDate(FromDate);
  DECLARE vTo DATE DEFAULT ralvinex.LcDate(ToDate);
  SELECT d.Id, d.StaffId, d.StaffName, d.StaffCode, d.MobileNo1, d.LeaveAddress, d.LeaveDayType, d.LeaveSession, d.LeaveStatusRemarks,
         d.FromDate, d.ToDate, d.UploadDate, d.ApprovedDate, d.LeaveStatus, d.Remarks, d.LeaveTypeName, d.StaffType, d.StaffCategory,
         d.DesignationName, d.ApprovedBy, d.LeaveDuration,
         IF(WithTotals = 1, FLOOR(IFNULL(ralvinex.LeaveEntitled(d.StaffId, d.LeaveTypeId), 0)), NULL) AS TotalLeave,
         IF(WithTotals = 1, ralvinex.LeaveTaken(d.StaffId, d.LeaveTypeId, NULL, NULL), NULL) AS TotalTakenLeave
    FROM ralvinex.StaffLeaveDetail d
   WHERE d.BranchId = BranchId
     AND (IFNULL(LeaveStatus, '') IN ('', 'All') OR d.LeaveStatus = LeaveStatus)
     AND (IFNULL(LeaveTypeId, 0) = 0 OR d.LeaveTypeId = LeaveTypeId)
     AND (IFNULL(StaffId, 0) = 0 OR d.StaffId = StaffId)
     AND (vFrom IS NULL OR d.ToDay >= vFrom) AND (vTo IS NULL OR d.FromDay <= vTo)
   ORDER BY d.FromDay DESC, d.Id DESC;
END //

-- Action: bystaff, betweendate, or all (see ralvinex.StaffLeaveList).
CREATE OR REPLACE PROCEDURE dbo.GetStaffLeaveList(IN Action VARCHAR(20), IN LeaveStatus VARCHAR(20), IN StaffId INT, IN BranchId INT,
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ralvinex.StaffLeaveList(0, Action, LeaveStatus, StaffId, BranchId, 0, FromDate, ToDate);
END //

-- Action: bystaff, betweendate, or all (see ralvinex.StaffLeaveList).
CREATE OR REPLACE PROCEDURE dbo.GetStaffLeaveList_AdminPanel(IN BranchId INT, IN Action VARCHAR(20), IN LeaveStatus VARCHAR(20),
  IN LeaveTypeId INT, IN StaffId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ralvinex.StaffLeaveList(0, Action, LeaveStatus, StaffId, BranchId, LeaveTypeId, FromDate, ToDate);
END //

-- Action: bystaff, betweendate, or all (see ralvinex.StaffLeaveList).
CREATE OR REPLACE PROCEDURE dbo.GetStaffLeaveList_SecretaryPanel(IN BranchId INT, IN Action VARCHAR(20), IN LeaveStatus VARCHAR(20),
  IN LeaveTypeId INT, IN StaffId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ralvinex.StaffLeaveList(0, Action, LeaveStatus, StaffId, BranchId, LeaveTypeId, FromDate, ToDate);
END //

-- Action: bystaff, betweendate, or all (see ralvinex.StaffLeaveList); with the totals.
CREATE OR REPLACE PROCEDURE dbo.GetStaffLeaveReport_AdminUserPanelByAppDev(IN BranchId INT, IN Action VARCHAR(20), IN LeaveStatus VARCHAR(20),
  IN LeaveTypeId INT, IN StaffId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ralvinex.StaffLeaveList(1, Action, LeaveStatus, StaffId, BranchId, LeaveTypeId, FromDate, ToDate);
END //

-- Leave assigned to staff. Action: save (assigns LeaveBalance days of LeaveTypeId to StaffId; Rcode 0
-- when that type is already assigned to the staff member), update (changes assignment Id), get
-- (lists the assignments of BranchId, of StaffId / LeaveTypeId when not 0). Every action returns
-- the list.
CREATE OR REPLACE PROCEDURE dbo.SP_GetUpdateSaveAssignLeave(IN Action VARCHAR(20), IN StaffId INT, IN BranchId INT, IN LeaveBalance INT,
  IN LeaveTypeId INT, IN CreatedBy VARCHAR(50), IN IpAddress VARCHAR(50), IN UpdatedBy VARCHAR(50), IN LastIpAddress VARCHAR(50),
  IN Id VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT CAST(NULLIF(TRIM(Id), '') AS INT);
  IF Action = 'save' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId)
       OR NOT EXISTS (SELECT 1 FROM quaretia.LeaveType t WHERE t.Id = LeaveTypeId) THEN
      SET Rcode = 0, Rmessage = 'Staff or leave type not found';
    ELSEIF EXISTS (SELECT 1 FROM dbo.StaffLeaveAssign a WHERE a.StaffId = StaffId AND a.LeaveTypeId = LeaveTypeId) THEN
      SET Rcode = 0, Rmessage = 'Leave already assigned to this staff';
    ELSE
      INSERT INTO dbo.StaffLeaveAssign (BranchId, StaffId, LeaveTypeId, LeaveBalance, CreatedBy, IpAddress)
      VALUES (BranchId, StaffId, LeaveTypeId, IFNULL(LeaveBalance, 0), CreatedBy, IpAddress);
      SET Rcode = 1, Rmessage = 'Leave assigned successfully';
    END IF;
  ELSEIF Action = 'update' THEN
    UPDATE dbo.StaffLeaveAssign a
       SET a.LeaveBalance = IFNULL(LeaveBalance, a.LeaveBalance), a.LeaveTypeId = IF(IFNULL(LeaveTypeId, 0) > 0, LeaveTypeId, a.LeaveTypeId),
           a.UpdatedBy = UpdatedBy, a.UpdatedOn = NOW()
     WHERE a.Id = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Leave updated successfully', 'Assigned leave not found');
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT a.Id, a.BranchId, a.StaffId, s.StaffName, a.LeaveTypeId, a.LeaveBalance, d.DesignationName, sc.StaffCategory,
         s.StaffType, t.LeaveTypeName
    FROM dbo.StaffLeaveAssign a
    JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId
    LEFT JOIN quaretia.LeaveType t ON t.Id = a.LeaveTypeId
    LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = s.DesignationId
    LEFT JOIN dbo.StaffCategoryMaster sc ON sc.StaffCategoryId = s.StaffCategoryId
   WHERE (Action = 'update' AND a.Id = vId)
      OR (Action <> 'update' AND a.BranchId = BranchId AND (IFNULL(StaffId, 0) = 0 OR a.StaffId = StaffId)
          AND (IFNULL(LeaveTypeId, 0) = 0 OR a.LeaveTypeId = LeaveTypeId))
   ORDER BY a.Id;
END //

-- The staff member (StaffId) and the leaves (pending or approved, of LeaveTypeId when not 0) with
-- the days entitled of their type, by type and date (the caller runs the balance down).
CREATE OR REPLACE PROCEDURE dbo.GetStaffLeaveRecord1(IN BranchId INT, IN StaffId INT, IN LeaveTypeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.EmpId, b.DisplayBranchName, b.BranchLogo
    FROM dbo.StaffMaster s LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
   WHERE s.StaffMasterId = StaffId;
  SELECT d.StaffId, d.LeaveStatus, d.StaffType, d.LeaveTypeName, d.LeaveSession, d.FromDate, d.ToDate, d.ApplyDate, d.LeaveDuration,
         IFNULL(ralvinex.LeaveEntitled(d.StaffId, d.LeaveTypeId), 0) AS TotalLeave, d.LeaveDayType
    FROM ralvinex.StaffLeaveDetail d
   WHERE d.StaffId = StaffId AND d.BranchId = BranchId AND d.LeaveStatus IN ('Pending', 'Approved')
     AND (IFNULL(LeaveTypeId, 0) = 0 OR d.LeaveTypeId = LeaveTypeId)
   ORDER BY d.LeaveTypeName, d.FromDay, d.Id;
END //

-- The leaves (pending or approved) of the staff of BranchId (those of StaffId, [{StaffId}], when
-- any; of Stafftype when given; of category StaffCategory and type LeaveTypeId when not 0), by staff,
-- type and date, with what the caller runs each balance down from (TotalLeave, or FirstHalf /
-- SecondHalf of the leave's half, CurrentHalf, for CL); then the staff.
CREATE OR REPLACE PROCEDURE dbo.GetStaffLeaveEntitlementReport(IN BranchId INT, IN StaffId JSON, IN Stafftype VARCHAR(50),
  IN StaffCategory INT, IN LeaveTypeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vAll INT DEFAULT IFNULL(JSON_LENGTH(StaffId), 0) = 0;
  SET Rcode = 1, Rmessage = 'Success';
  SELECT d.StaffId, d.LeaveStatus, d.LeaveStatusRemarks, d.StaffType, d.LeaveTypeName, IFNULL(d.ShortLeaveName, d.LeaveTypeName) AS ShortLeaveName,
         ralvinex.LeaveHalf(d.FromDay) AS CurrentHalf, d.LeaveSession, d.FromDate, d.ToDate, d.ApplyDate, d.LeaveDuration,
         IFNULL(ralvinex.LeaveEntitled(d.StaffId, d.LeaveTypeId), 0) AS TotalLeave, d.LeaveDayType,
         IFNULL(ls.FirstHalf, 0) AS FirstHalf, IFNULL(ls.SecondHalf, 0) AS SecondHalf
    FROM ralvinex.StaffLeaveDetail d
    LEFT JOIN dbo.LeaveSetting ls ON ls.Id = ralvinex.LeaveSettingOf(d.StaffId, d.LeaveTypeId)
   WHERE d.BranchId = BranchId AND d.LeaveStatus IN ('Pending', 'Approved')
     AND (vAll OR d.StaffId IN (SELECT t.StaffId FROM JSON_TABLE(StaffId, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t))
     AND (IFNULL(Stafftype, '') = '' OR d.StaffType = Stafftype)
     AND (IFNULL(StaffCategory, 0) = 0 OR d.StaffCategoryId = StaffCategory)
     AND (IFNULL(LeaveTypeId, 0) = 0 OR d.LeaveTypeId = LeaveTypeId)
   ORDER BY d.StaffId, d.LeaveTypeName, d.FromDay, d.Id;
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.EmpId, b.DisplayBranchName, b.BranchLogo
    FROM dbo.StaffMaster s LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (vAll OR s.StaffMasterId IN (SELECT t.StaffId FROM JSON_TABLE(StaffId, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t))
     AND (IFNULL(Stafftype, '') = '' OR s.StaffType = Stafftype)
     AND (IFNULL(StaffCategory, 0) = 0 OR s.StaffCategoryId = StaffCategory)
   ORDER BY s.StaffMasterId;
END //

-- For each staff member of BranchId (of StaffCategoryId when not 0) and each leave type: the days
-- of leave (pending or approved) that start from FromDate to ToDate.
CREATE OR REPLACE PROCEDURE dbo.GetStaffLeaveCountReport(IN BranchId INT, IN StaffCategoryId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vFrom DATE DEFAULT ralvinex.LcDate(FromDate);
  DECLARE vTo DATE DEFAULT ralvinex.LcDate(ToDate);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT d.StaffId, d.StaffName, d.StaffCode, d.DesignationName, d.LeaveTypeName, SUM(d.LeaveDuration) AS LeaveCount
    FROM ralvinex.StaffLeaveDetail d
   WHERE d.BranchId = BranchId AND d.LeaveStatus IN ('Pending', 'Approved')
     AND (IFNULL(StaffCategoryId, 0) = 0 OR d.StaffCategoryId = StaffCategoryId)
     AND (vFrom IS NULL OR d.FromDay >= vFrom) AND (vTo IS NULL OR d.FromDay <= vTo)
   GROUP BY d.StaffId, d.StaffName, d.StaffCode, d.DesignationName, d.LeaveTypeId, d.LeaveTypeName
   ORDER BY d.StaffName, d.LeaveTypeName;
END //

DELIMITER ;

DELIMITER //
-- ============================================================ Circulars

-- Active students of BranchId for a circular: of ClassId / SectionId / SubjectId when given, of the
-- classes of ClassIdList ([{classId}]) when it has rows. ActionResult is not used.
CREATE OR REPLACE PROCEDURE ptcsms.getStudentlistForCircular(IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN BranchId INT,
  IN ActionResult VARCHAR(50), IN ClassIdList JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentId, s.StudentName, s.ImagePath, s.FatherName, s.ClassName, s.ClassId, s.SectionName, s.SectionId, s.MobileNo1,
         s.MobileNo2, s.usedApp, s.UsedSMS, s.PTCSMS, s.RollNo, s.EnrollmentNo, s.AdmissionNumber
    FROM ptcsms.CircularStudent s
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (ClassId IS NULL OR s.ClassId = ClassId) AND (SectionId IS NULL OR s.SectionId = SectionId)
     AND (SubjectId IS NULL OR FIND_IN_SET(SubjectId, REPLACE(IFNULL(s.SubjectIdList, ''), ' ', '')) > 0)
     AND (IFNULL(JSON_LENGTH(ClassIdList), 0) = 0
          OR s.ClassId IN (SELECT t.classId FROM JSON_TABLE(ClassIdList, '$[*]' COLUMNS (classId INT PATH '$.classId')) t))
   ORDER BY s.ClassId, s.SectionId, s.RollNo, s.StudentName;
END //

-- As getStudentlistForCircular, with the fee group FeeGroupId when given.
CREATE OR REPLACE PROCEDURE ptcsms.getStudentlistForScheduleCircular(IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN FeeGroupId INT,
  IN BranchId INT, IN ActionResult VARCHAR(50), IN ClassIdList JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentId, s.StudentName, s.ImagePath, s.FatherName, s.ClassName, s.ClassId, s.SectionName, s.SectionId, s.MobileNo1,
         s.MobileNo2, s.usedApp, s.UsedSMS, s.PTCSMS, s.RollNo, s.EnrollmentNo, s.AdmissionNumber
    FROM ptcsms.CircularStudent s
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (ClassId IS NULL OR s.ClassId = ClassId) AND (SectionId IS NULL OR s.SectionId = SectionId)
     AND (SubjectId IS NULL OR FIND_IN_SET(SubjectId, REPLACE(IFNULL(s.SubjectIdList, ''), ' ', '')) > 0)
     AND (FeeGroupId IS NULL OR s.FeeGroupId = FeeGroupId)
     AND (IFNULL(JSON_LENGTH(ClassIdList), 0) = 0
          OR s.ClassId IN (SELECT t.classId FROM JSON_TABLE(ClassIdList, '$[*]' COLUMNS (classId INT PATH '$.classId')) t))
   ORDER BY s.ClassId, s.SectionId, s.RollNo, s.StudentName;
END //

-- Active students of BranchId in the sections StaffId teaches or is class teacher of (filters as
-- getStudentlistForCircular; Adm: the admission status when given).
CREATE OR REPLACE PROCEDURE ptcsms.getStudentlistForCircularBySTaffId(IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN Adm VARCHAR(50),
  IN BranchId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentId, s.StudentName, s.ImagePath, s.FatherName, s.ClassName, s.ClassId, s.SectionName, s.SectionId, s.MobileNo1,
         s.MobileNo2, s.usedApp, s.UsedSMS, s.PTCSMS, s.RollNo, s.EnrollmentNo, s.AdmissionNumber
    FROM ptcsms.CircularStudent s
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (ClassId IS NULL OR s.ClassId = ClassId) AND (SectionId IS NULL OR s.SectionId = SectionId)
     AND (SubjectId IS NULL OR FIND_IN_SET(SubjectId, REPLACE(IFNULL(s.SubjectIdList, ''), ' ', '')) > 0)
     AND (IFNULL(Adm, '') = '' OR s.AdmissionStatus = Adm)
     AND (EXISTS (SELECT 1 FROM dbo.StaffSectionAssign a WHERE a.StaffId = StaffId AND a.SectionId = s.SectionId AND a.IsActive = 1)
          OR EXISTS (SELECT 1 FROM dbo.SectionMaster sec WHERE sec.SectionId = s.SectionId AND sec.ClassTeacherId = StaffId))
   ORDER BY s.ClassId, s.SectionId, s.RollNo, s.StudentName;
END //

-- The active students of BranchId whose ids are in studentidList (a comma list).
CREATE OR REPLACE PROCEDURE ptcsms.GetStudentListForNotification(IN BranchId INT, IN studentidList TEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentId, s.StudentName, s.ImagePath, s.FatherName, s.ClassName, s.ClassId, s.SectionName, s.SectionId, s.MobileNo1,
         s.MobileNo2, s.usedApp, s.UsedSMS, s.PTCSMS, s.RollNo, s.EnrollmentNo, s.AdmissionNumber
    FROM ptcsms.CircularStudent s
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND FIND_IN_SET(s.StudentId, REPLACE(IFNULL(studentidList, ''), ' ', '')) > 0
   ORDER BY s.ClassId, s.SectionId, s.RollNo, s.StudentName;
END //

-- The students riding the rounds that match: the round TransportShiftRouteRelationId, the rounds
-- of RouteId, of vehicle BusId, or of the vehicles numbered BusNo / named BusName (the first given).
CREATE OR REPLACE PROCEDURE ptcsms.TransportStudents(IN BranchId INT, IN RoundId INT, IN RouteId INT, IN BusId INT, IN BusNo VARCHAR(50),
  IN BusName VARCHAR(200))
BEGIN
  SELECT s.StudentId, s.StudentName, s.ImagePath, s.FatherName, s.ClassName, s.ClassId, s.SectionName, s.SectionId, s.MobileNo1,
         s.MobileNo2, s.usedApp, s.UsedSMS, s.PTCSMS, s.RollNo, s.EnrollmentNo, s.AdmissionNumber, MIN(tm.TransportName) AS BusName
    FROM ptcsms.CircularStudent s
    JOIN transport.TransportShiftRouteStudentRelation sr ON sr.StudentId = s.StudentId AND sr.IsActive = 1
    JOIN transport.TransportRouteShiftRelation r ON r.Id = sr.TransportShiftRouteRelationId AND r.IsActive = 1
    JOIN transport.TransportMaster tm ON tm.TransportId = r.TransportId
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND ((RoundId IS NOT NULL AND r.Id = RoundId) OR (RouteId IS NOT NULL AND r.RouteId = RouteId)
          OR (BusId IS NOT NULL AND r.TransportId = BusId) OR (BusNo IS NOT NULL AND tm.TransportNo = BusNo)
          OR (BusName IS NOT NULL AND tm.TransportName = BusName))
   GROUP BY s.StudentId
   ORDER BY s.ClassId, s.SectionId, s.RollNo, s.StudentName;
END //

CREATE OR REPLACE PROCEDURE ptcsms.getStudentlistForRound(IN BranchId INT, IN TransportShiftRouteRelationId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ptcsms.TransportStudents(BranchId, IFNULL(TransportShiftRouteRelationId, 0), NULL, NULL, NULL, NULL);
END //

CREATE OR REPLACE PROCEDURE ptcsms.getStudentlistForRoute(IN BranchId INT, IN RouteId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ptcsms.TransportStudents(BranchId, NULL, IFNULL(RouteId, 0), NULL, NULL, NULL);
END //

CREATE OR REPLACE PROCEDURE transport.GetStudentRecordBusWise(IN BranchId INT, IN BusId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ptcsms.TransportStudents(BranchId, NULL, NULL, IFNULL(BusId, 0), NULL, NULL);
END //

CREATE OR REPLACE PROCEDURE ptcsms.getStudentlistByBusNo(IN BusNo VARCHAR(50), IN BranchId VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ptcsms.TransportStudents(CAST(BranchId AS INT), NULL, NULL, NULL, IFNULL(BusNo, ''), NULL);
END //

CREATE OR REPLACE PROCEDURE ptcsms.getStudentlistByBusName(IN BusName VARCHAR(200), IN BranchId VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL ptcsms.TransportStudents(CAST(BranchId AS INT), NULL, NULL, NULL, NULL, IFNULL(BusName, ''));
END //

-- The numbers (BusNo) / names (BusName) of the active vehicles of BranchId.
CREATE OR REPLACE PROCEDURE ptcsms.getBusNoListByBranchId(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT DISTINCT tm.TransportNo AS BusNo FROM transport.TransportMaster tm
   WHERE tm.BranchId = BranchId AND tm.IsActive = 1 AND IFNULL(tm.TransportNo, '') <> '' ORDER BY tm.TransportNo;
END //

CREATE OR REPLACE PROCEDURE ptcsms.getBusNameListByBranchId(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT DISTINCT tm.TransportName AS BusName FROM transport.TransportMaster tm
   WHERE tm.BranchId = BranchId AND tm.IsActive = 1 ORDER BY tm.TransportName;
END //

-- Saves a circular (RouteId for a route message) and one history row per recipient of
-- tpCircularSutudentHistory ([{StudentId, MobileNo1, SMSResponse, SentSMS, SentNotification,
-- NotificationResponse, SentMessageTemplate}]); returns the saved rows. Rcode 0 when there is no
-- recipient or no message.
CREATE OR REPLACE PROCEDURE ptcsms.SaveCircularHistory(IN ClassId INT, IN SectionId INT, IN RouteId INT, IN BranchId INT, IN CreatedBy INT,
  IN ipAddress VARCHAR(50), IN tpCircularSutudentHistory JSON, IN ImagePath VARCHAR(500), IN AudioPath VARCHAR(500),
  IN VideoPath VARCHAR(500), IN title VARCHAR(500), IN Message TEXT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vId INT DEFAULT 0;
  IF IFNULL(JSON_LENGTH(tpCircularSutudentHistory), 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'No recipient';
  ELSEIF IFNULL(TRIM(Message), '') = '' AND IFNULL(TRIM(title), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Message is required';
  ELSE
    INSERT INTO ptcsms.Circular (BranchId, ClassId, SectionId, RouteId, Title, Message, ImagePath, AudioPath, VideoPath, CreatedBy, IpAddress)
    VALUES (BranchId, ClassId, SectionId, RouteId, title, Message, ImagePath, AudioPath, VideoPath, CreatedBy, ipAddress);
    SET vId = LAST_INSERT_ID();
    INSERT INTO ptcsms.CircularStudentHistory (CircularId, StudentId, MobileNo1, SMSResponse, SentSMS, SentNotification, NotificationResponse, SentMessageTemplate)
    SELECT vId, IFNULL(CAST(NULLIF(t.StudentId, '') AS INT), 0), t.MobileNo1, t.SMSResponse, t.SentSMS, t.SentNotification, t.NotificationResponse, t.SentMessageTemplate
      FROM JSON_TABLE(tpCircularSutudentHistory, '$[*]' COLUMNS (
             StudentId VARCHAR(20) PATH '$.StudentId', MobileNo1 VARCHAR(20) PATH '$.MobileNo1', SMSResponse VARCHAR(1000) PATH '$.SMSResponse',
             SentSMS VARCHAR(10) PATH '$.SentSMS', SentNotification VARCHAR(10) PATH '$.SentNotification',
             NotificationResponse VARCHAR(1000) PATH '$.NotificationResponse', SentMessageTemplate TEXT PATH '$.SentMessageTemplate')) t;
    SET Rcode = 1, Rmessage = 'Circular sent successfully';
  END IF;
  SELECT c.CircularId, h.StudentId, IFNULL(s.RollNo, 0) AS RollNo, s.StudentName, s.FatherName, h.MobileNo1, s.EnrollmentNo, s.ImagePath,
         s.ClassName, s.SectionName, c.Message, c.ImagePath AS CircularImagePath, c.AudioPath, c.VideoPath, c.Title, h.SentMessageTemplate,
         h.SentSMS, h.SMSResponse, h.SentNotification, h.NotificationResponse, DATE_FORMAT(c.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate
    FROM ptcsms.Circular c
    JOIN ptcsms.CircularStudentHistory h ON h.CircularId = c.CircularId
    LEFT JOIN ptcsms.CircularStudent s ON s.StudentId = h.StudentId
   WHERE c.CircularId = vId ORDER BY h.Id;
END //

CREATE OR REPLACE PROCEDURE ptcsms.AddCircular(IN ClassId INT, IN SectionId INT, IN BranchId INT, IN CreatedBy INT, IN ipAddress VARCHAR(50),
  IN tpCircularSutudentHistory JSON, IN ImagePath VARCHAR(500), IN AudioPath VARCHAR(500), IN VideoPath VARCHAR(500), IN title VARCHAR(500),
  IN Message TEXT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL ptcsms.SaveCircularHistory(ClassId, SectionId, NULL, BranchId, CreatedBy, ipAddress, tpCircularSutudentHistory, ImagePath, AudioPath,
                                  VideoPath, title, Message, Rmessage, Rcode);
END //

CREATE OR REPLACE PROCEDURE ptcsms.AddRouteSMS(IN BranchId INT, IN RouteId INT, IN CreatedBy INT, IN ipAddress VARCHAR(50),
  IN tpCircularSutudentHistory JSON, IN title VARCHAR(500), IN Message TEXT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL ptcsms.SaveCircularHistory(NULL, NULL, RouteId, BranchId, CreatedBy, ipAddress, tpCircularSutudentHistory, NULL, NULL, NULL,
                                  title, Message, Rmessage, Rcode);
END //

-- The circulars of BranchId with one row per recipient. Action: date (sent from FromDate to ToDate),
-- anything else all.
CREATE OR REPLACE PROCEDURE ptcsms.GetCircularReport(IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN BranchId VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vFrom DATE DEFAULT ralvinex.LcDate(FromDate);
  DECLARE vTo DATE DEFAULT ralvinex.LcDate(ToDate);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT c.CircularId, h.StudentId, IFNULL(s.RollNo, 0) AS RollNo, s.StudentName, s.FatherName, h.MobileNo1, s.EnrollmentNo, s.ImagePath,
         s.ClassName, s.SectionName, c.Message, c.ImagePath AS CircularImagePath, c.AudioPath, c.VideoPath, c.Title, h.SentMessageTemplate,
         h.SentSMS, h.SMSResponse, h.SentNotification, h.NotificationResponse, DATE_FORMAT(c.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate
    FROM ptcsms.Circular c
    JOIN ptcsms.CircularStudentHistory h ON h.CircularId = c.CircularId
    LEFT JOIN ptcsms.CircularStudent s ON s.StudentId = h.StudentId
   WHERE c.BranchId = CAST(BranchId AS INT)
     AND (Action <> 'date' OR (DATE(c.UploadDate) >= vFrom AND DATE(c.UploadDate) <= vTo))
   ORDER BY c.CircularId DESC, h.Id;
END //

-- Transport notifications of BranchId (of the kind Action unless empty or 'All'), sent from
-- FromDate / to ToDate when given: one row per message sent at one time by one staff member, with
-- the number of students it went to.
CREATE OR REPLACE PROCEDURE examptc.TransportNotificationReport(IN Action VARCHAR(50), IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT ralvinex.LcDate(FromDate);
  DECLARE vTo DATE DEFAULT ralvinex.LcDate(ToDate);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT COUNT(DISTINCT n.StudentId) AS StdCount, DATE_FORMAT(n.CreatedOn, '%d-%m-%Y %H:%i') AS Time, n.Message, MAX(s.StaffName) AS StaffName
    FROM dbo.TransportNotificationLog n
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = n.CreatedBy
   WHERE n.BranchId = BranchId AND (IFNULL(Action, '') IN ('', 'All') OR n.Action = Action)
     AND (vFrom IS NULL OR DATE(n.CreatedOn) >= vFrom) AND (vTo IS NULL OR DATE(n.CreatedOn) <= vTo)
   GROUP BY DATE_FORMAT(n.CreatedOn, '%d-%m-%Y %H:%i'), n.Message, n.CreatedBy
   ORDER BY MIN(n.CreatedOn) DESC;
END //

-- ============================================================ Class in-charge

-- The class teachers of BranchId's sections.
CREATE OR REPLACE PROCEDURE dbo.GetClassIncharge(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT t.ClassTeacherAssignId AS ClassInchargeId, t.StaffId, s.StaffName, s.FatherName, s.StaffCode, s.ImagePath, c.ClassName, sec.SectionName
    FROM dbo.ClassTeacherAssign t
    JOIN dbo.StaffMaster s ON s.StaffMasterId = t.StaffId
    JOIN dbo.ClassMaster c ON c.ClassId = t.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = t.SectionId
   WHERE t.BranchId = BranchId AND t.StaffType = 'Class Teacher' AND t.IsActive = 1
   ORDER BY c.ClassId, sec.SectionName;
END //

-- Makes StaffId class teacher of SectionId (of ClassId): the section's class teacher is replaced
-- when it has one, else added. Rcode 0 when the section is not of the class or the staff member is
-- not of the branch.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateClassIncharge(IN ClassId INT, IN BranchId INT, IN SectionId INT, IN StaffId INT, IN Createdby INT,
  IN ipAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.SectionMaster sec JOIN dbo.ClassMaster c ON c.ClassId = sec.ClassId
                  WHERE sec.SectionId = SectionId AND c.ClassId = ClassId AND c.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Class or section not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSE
    UPDATE dbo.ClassTeacherAssign t SET t.StaffId = StaffId
     WHERE t.SectionId = SectionId AND t.StaffType = 'Class Teacher' AND t.IsActive = 1;
    IF ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM dbo.ClassTeacherAssign t WHERE t.SectionId = SectionId AND t.StaffType = 'Class Teacher' AND t.IsActive = 1) THEN
      SET Rcode = 1, Rmessage = 'Class incharge updated successfully';
    ELSE
      INSERT INTO dbo.ClassTeacherAssign (BranchId, ClassId, SectionId, StaffId, StaffType) VALUES (BranchId, ClassId, SectionId, StaffId, 'Class Teacher');
      SET Rcode = 1, Rmessage = 'Class incharge saved successfully';
    END IF;
    UPDATE dbo.SectionMaster sec SET sec.ClassTeacherId = StaffId WHERE sec.SectionId = SectionId;
  END IF;
END //

-- ============================================================ Mail master

-- Sends a mail of BranchId from MailFrom to each id of MailToIds (a comma list) with the files of
-- FilePaths (a comma list, all of FileType). SendBy: Teacher (or Staff) or Student, the sender's
-- side. Rcode 0 without a title, a sender or a recipient.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetMailMaster(IN MailId INT, IN FileId INT, IN SenderId INT, IN BranchId INT, IN Title VARCHAR(500),
  IN AppAccessId VARCHAR(50), IN Description TEXT, IN FilePath VARCHAR(500), IN FilePaths TEXT, IN FileType VARCHAR(50), IN MailFrom INT,
  IN MailTo INT, IN MailToIds TEXT, IN SendBy VARCHAR(20), IN IsActive INT, IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT;
  DECLARE vTo JSON DEFAULT CONCAT('["', REPLACE(REPLACE(IFNULL(MailToIds, ''), ' ', ''), ',', '","'), '"]');
  DECLARE vFiles JSON DEFAULT JSON_ARRAY();
  IF IFNULL(TRIM(FilePaths), '') <> '' THEN
    SET vFiles = CONCAT('["', REPLACE(REPLACE(FilePaths, '"', ''), ',', '","'), '"]');
  END IF;
  IF IFNULL(TRIM(Title), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Title is required';
  ELSEIF IFNULL(MailFrom, 0) = 0 OR IFNULL(TRIM(MailToIds), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Sender and recipient are required';
  ELSE
    INSERT INTO dbo.MailMaster (BranchId, Title, AppAccessId, Description, IsActive, CreatedBy)
    VALUES (BranchId, Title, AppAccessId, Description, IFNULL(IsActive, 1), CreatedBy);
    SET vId = LAST_INSERT_ID();
    INSERT INTO dbo.MailSender (MailId, MailFrom, MailTo, SendBy)
    SELECT vId, MailFrom, CAST(t.Id AS INT), SendBy FROM JSON_TABLE(vTo, '$[*]' COLUMNS (Id VARCHAR(20) PATH '$')) t WHERE t.Id <> '';
    INSERT INTO dbo.MailAttachment (MailId, FilePath, FileType)
    SELECT vId, TRIM(f.Path), FileType FROM JSON_TABLE(vFiles, '$[*]' COLUMNS (Path VARCHAR(500) PATH '$')) f WHERE TRIM(f.Path) <> '';
    SET Rcode = 1, Rmessage = 'Mail sent successfully';
  END IF;
END //

-- The mails of a mail box, one row per recipient, with the teacher and the student of each.
-- Action: inboxteacher (to staff MailTo from students), inboxstudent (to student MailTo from staff),
-- sentboxteacher (from staff MailFrom), sentboxstudent (from student MailFrom),
-- getmaildeatilbybranchid (the mails of BranchId, from MailFrom / to MailTo when not 0). Then the
-- files of the listed mails, each with its MailId.
CREATE OR REPLACE PROCEDURE dbo.GetMailMaster(IN Action VARCHAR(50), IN BranchId INT, IN MailTo INT, IN MailFrom INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CREATE OR REPLACE TEMPORARY TABLE tMail AS
  SELECT m.MailId, m.Title, m.AppAccessId, m.Description, DATE_FORMAT(m.CreatedOn, '%h:%i %p') AS MailSentTime, ms.IsActive, m.CreatedBy,
         m.BranchId, DATE_FORMAT(m.CreatedOn, '%d-%m-%Y') AS CreatedOn, ms.SenderId, ms.MailFrom, ms.MailTo, ms.SendBy,
         sf.StaffName, sf.MobileNo1, sf.AddressLine1, st.StudentName, st.ClassId AS CurrentClassId, c.ClassName AS ClassMasterName,
         st.SectionId, sec.SectionName, IF(ms.SendBy = 'Student', st.ImagePath, sf.ImagePath) AS ImagePath
    FROM dbo.MailMaster m
    JOIN dbo.MailSender ms ON ms.MailId = m.MailId
    LEFT JOIN dbo.StaffMaster sf ON sf.StaffMasterId = IF(ms.SendBy = 'Student', ms.MailTo, ms.MailFrom)
    LEFT JOIN dbo.StudentMaster st ON st.StudentMasterId = IF(ms.SendBy = 'Student', ms.MailFrom, ms.MailTo)
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = st.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = st.SectionId
   WHERE m.BranchId = BranchId AND m.IsActive = 1 AND ms.IsActive = 1
     AND CASE Action
           WHEN 'inboxteacher' THEN ms.SendBy = 'Student' AND ms.MailTo = MailTo
           WHEN 'inboxstudent' THEN ms.SendBy <> 'Student' AND ms.MailTo = MailTo
           WHEN 'sentboxteacher' THEN ms.SendBy <> 'Student' AND ms.MailFrom = MailFrom
           WHEN 'sentboxstudent' THEN ms.SendBy = 'Student' AND ms.MailFrom = MailFrom
           WHEN 'getmaildeatilbybranchid' THEN (IFNULL(MailTo, 0) = 0 OR ms.MailTo = MailTo) AND (IFNULL(MailFrom, 0) = 0 OR ms.MailFrom = MailFrom)
           ELSE FALSE END;
  SELECT * FROM tMail ORDER BY MailId DESC, SenderId;
  SELECT a.MailId, a.FileId, a.FilePath, a.FileType FROM dbo.MailAttachment a WHERE a.MailId IN (SELECT t.MailId FROM tMail t) ORDER BY a.FileId;
  DROP TEMPORARY TABLE tMail;
END //

-- ============================================================ Mail box

-- Sends a mail from UserId (staff) or StudentId (student) to each (UserId, StudentId) of
-- mailSentUserId with the files of MailBoxAttachmentFile ([{FilePath}]): a new mail when
-- MailBoxMasterId is 0, else a further message of that mail. Rcode 0 without a recipient or a
-- text, or for an unknown MailBoxMasterId.
CREATE OR REPLACE PROCEDURE dbo.SaveMailInbox(IN mailSentUserId JSON, IN MailBoxAttachmentFile JSON, IN MailBoxMasterId INT, IN Title VARCHAR(500),
  IN UserId INT, IN StudentId INT, IN MailDetails TEXT, IN PriorityNo INT, IN MailType VARCHAR(50), IN AppAccessType INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(MailBoxMasterId, 0);
  IF IFNULL(JSON_LENGTH(mailSentUserId), 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'Recipient is required';
  ELSEIF IFNULL(TRIM(MailDetails), '') = '' AND IFNULL(TRIM(Title), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Mail text is required';
  ELSEIF vId > 0 AND NOT EXISTS (SELECT 1 FROM dbo.MailBoxMaster m WHERE m.MailBoxMasterId = vId) THEN
    SET Rcode = 0, Rmessage = 'Mail not found';
  ELSE
    IF vId = 0 THEN
      INSERT INTO dbo.MailBoxMaster (Title, UserId, StudentId, PriorityNo, MailType, AppAccessType, IpAddress)
      VALUES (Title, IFNULL(UserId, 0), IFNULL(StudentId, 0), IFNULL(PriorityNo, 0), MailType, IFNULL(AppAccessType, 0), IpAddress);
      SET vId = LAST_INSERT_ID();
    END IF;
    INSERT INTO dbo.MailBoxDetail (MailBoxMasterId, MailDetails, FromUserId, FromStudentId, UserId, StudentId)
    SELECT vId, MailDetails, IFNULL(UserId, 0), IFNULL(StudentId, 0), IFNULL(CAST(NULLIF(t.UserId, '') AS INT), 0), IFNULL(CAST(NULLIF(t.StudentId, '') AS INT), 0)
      FROM JSON_TABLE(mailSentUserId, '$[*]' COLUMNS (UserId VARCHAR(20) PATH '$.UserId', StudentId VARCHAR(20) PATH '$.StudentId')) t;
    INSERT INTO dbo.MailBoxAttachment (MailBoxMasterId, FilePath)
    SELECT vId, f.FilePath FROM JSON_TABLE(MailBoxAttachmentFile, '$[*]' COLUMNS (FilePath VARCHAR(500) PATH '$.FilePath')) f
     WHERE IFNULL(f.FilePath, '') <> '';
    SET Rcode = 1, Rmessage = 'Mail sent successfully';
  END IF;
END //

-- The mails sent by (UserId, StudentId), with whom each went to, then the mails received by them,
-- with who sent each; the files of a mail as a comma list.
CREATE OR REPLACE PROCEDURE dbo.GetMail(IN UserId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT m.MailBoxMasterId, m.Title, m.AppAccessType, DATE_FORMAT(d.CreateOn, '%d-%m-%Y %H:%i') AS CreateOn, d.MailDetailId, d.MailDetails,
         m.PriorityNo, d.StudentId, d.UserId, d.IsActive,
         (SELECT GROUP_CONCAT(a.FilePath ORDER BY a.Id) FROM dbo.MailBoxAttachment a WHERE a.MailBoxMasterId = m.MailBoxMasterId) AS FilePath,
         IF(d.StudentId > 0, (SELECT st.StudentName FROM dbo.StudentMaster st WHERE st.StudentMasterId = d.StudentId),
                             (SELECT s.StaffName FROM dbo.StaffMaster s WHERE s.StaffMasterId = d.UserId)) AS MailSentTo
    FROM dbo.MailBoxDetail d JOIN dbo.MailBoxMaster m ON m.MailBoxMasterId = d.MailBoxMasterId
   WHERE d.FromUserId = IFNULL(UserId, 0) AND d.FromStudentId = IFNULL(StudentId, 0) AND d.IsActive = 1
   ORDER BY d.MailDetailId DESC;
  SELECT m.MailBoxMasterId, m.Title, m.AppAccessType, DATE_FORMAT(d.CreateOn, '%d-%m-%Y %H:%i') AS CreateOn, d.MailDetailId, d.MailDetails,
         m.PriorityNo, d.FromStudentId AS StudentId, d.FromUserId AS UserId, d.IsActive,
         (SELECT GROUP_CONCAT(a.FilePath ORDER BY a.Id) FROM dbo.MailBoxAttachment a WHERE a.MailBoxMasterId = m.MailBoxMasterId) AS FilePath,
         IF(d.FromStudentId > 0, (SELECT st.StudentName FROM dbo.StudentMaster st WHERE st.StudentMasterId = d.FromStudentId),
                                 (SELECT s.StaffName FROM dbo.StaffMaster s WHERE s.StaffMasterId = d.FromUserId)) AS SendBy
    FROM dbo.MailBoxDetail d JOIN dbo.MailBoxMaster m ON m.MailBoxMasterId = d.MailBoxMasterId
   WHERE d.UserId = IFNULL(UserId, 0) AND d.StudentId = IFNULL(StudentId, 0) AND d.IsActive = 1
   ORDER BY d.MailDetailId DESC;
END //

-- The active staff of BranchId who teach ClassId (a subject of it, a section of it, or class teacher).
CREATE OR REPLACE PROCEDURE dbo.TeacherList(IN ClassId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StaffMasterId AS StaffId, s.StaffName,
         IFNULL((SELECT MIN(a.AppAccessID) FROM dbo.StaffAppAccess a WHERE a.StaffMasterId = s.StaffMasterId AND a.IsActive = 1), 0) AS AppAccessId
    FROM dbo.StaffMaster s
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (EXISTS (SELECT 1 FROM dbo.StaffClassSubjectAssignment x WHERE x.StaffId = s.StaffMasterId AND x.ClassId = ClassId AND x.IsActive = 1)
          OR EXISTS (SELECT 1 FROM dbo.StaffSectionAssign x WHERE x.StaffId = s.StaffMasterId AND x.ClassId = ClassId AND x.IsActive = 1)
          OR EXISTS (SELECT 1 FROM dbo.ClassTeacherAssign x WHERE x.StaffId = s.StaffMasterId AND x.ClassId = ClassId AND x.IsActive = 1))
   ORDER BY s.StaffName;
END //

-- The active staff who teach StudentId: a subject of the student's class, the student's section,
-- or class teacher of it.
CREATE OR REPLACE PROCEDURE dbo.TeacherListNew(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.ImagePath, s.StaffMasterId AS StaffId, s.StaffName,
         IFNULL((SELECT MIN(a.AppAccessID) FROM dbo.StaffAppAccess a WHERE a.StaffMasterId = s.StaffMasterId AND a.IsActive = 1), 0) AS AppAccessId
    FROM dbo.StaffMaster s
    JOIN dbo.StudentMaster st ON st.StudentMasterId = StudentId
   WHERE s.IsActive = 1
     AND (EXISTS (SELECT 1 FROM dbo.StaffClassSubjectAssignment x WHERE x.StaffId = s.StaffMasterId AND x.ClassId = st.ClassId AND x.IsActive = 1)
          OR EXISTS (SELECT 1 FROM dbo.StaffSectionAssign x WHERE x.StaffId = s.StaffMasterId AND x.SectionId = st.SectionId AND x.IsActive = 1)
          OR EXISTS (SELECT 1 FROM dbo.ClassTeacherAssign x WHERE x.StaffId = s.StaffMasterId AND x.SectionId = st.SectionId AND x.IsActive = 1))
   ORDER BY s.StaffName;
END //

-- ============================================================ Reminders

-- Saves a reminder of BranchId (Id 0) or changes reminder Id. Rcode 0 without a message or a valid
-- date, or for an unknown Id.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateReminder(IN Id INT, IN IsActive VARCHAR(10), IN ReminderMessage VARCHAR(2000), IN ReminderDate VARCHAR(30),
  IN AlretBeforeday INT, IN BranchId INT, IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT ralvinex.LcDate(ReminderDate);
  IF IFNULL(TRIM(ReminderMessage), '') = '' OR vDate IS NULL THEN
    SET Rcode = 0, Rmessage = 'Reminder message and date are required';
  ELSEIF IFNULL(Id, 0) = 0 THEN
    INSERT INTO dbo.Reminder (BranchId, ReminderMessage, ReminderDate, AlretBeforeday, IsActive, CreatedBy, IpAddress)
    VALUES (BranchId, ReminderMessage, vDate, IFNULL(AlretBeforeday, 0), IFNULL(CAST(NULLIF(IsActive, '') AS INT), 1), CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Reminder saved successfully';
  ELSE
    UPDATE dbo.Reminder r
       SET r.ReminderMessage = ReminderMessage, r.ReminderDate = vDate, r.AlretBeforeday = IFNULL(AlretBeforeday, 0),
           r.IsActive = IFNULL(CAST(NULLIF(IsActive, '') AS INT), r.IsActive), r.UpdatedOn = NOW(), r.IpAddress = IpAddress
     WHERE r.Id = Id;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Reminder updated successfully', 'Reminder not found');
  END IF;
END //

-- The reminders of BranchId (IsActive when not NULL). Action: alert (those whose alert window,
-- AlretBeforeday days before the date up to the date, holds today), anything else all.
CREATE OR REPLACE PROCEDURE dbo.GetReminder(IN Action VARCHAR(20), IN BranchId INT, IN IsActive INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT r.Id, r.BranchId, r.IsActive, r.ReminderMessage, DATE_FORMAT(r.ReminderDate, '%d-%m-%Y') AS ReminderDate,
         DATE_FORMAT(r.Uploaddate, '%d-%m-%Y') AS Uploaddate, r.AlretBeforeday
    FROM dbo.Reminder r
   WHERE r.BranchId = BranchId AND (IsActive IS NULL OR r.IsActive = IsActive)
     AND (IFNULL(Action, '') <> 'alert' OR CURDATE() BETWEEN DATE_SUB(r.ReminderDate, INTERVAL r.AlretBeforeday DAY) AND r.ReminderDate)
   ORDER BY r.ReminderDate, r.Id;
END //

-- ============================================================ Staff complaints

-- Files a complaint of StaffId to AuthorizeUserId. Rcode 0 without a title, or when
-- AuthorizeUserId is not one who takes staff complaints in BranchId.
CREATE OR REPLACE PROCEDURE dbo.AddStaffComplaints(IN FilePath VARCHAR(500), IN Title VARCHAR(500), IN AuthorizeUserId INT, IN ActionFrom VARCHAR(50),
  IN StaffId INT, IN Description TEXT, IN BranchId INT, IN CreateBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(Title), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Title is required';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StaffComplaintAuthorizeUser a WHERE a.BranchId = BranchId AND a.StaffId = AuthorizeUserId AND a.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Authorized user not found';
  ELSE
    INSERT INTO dbo.StaffComplaint (BranchId, StaffId, AuthorizeUserId, ActionFrom, Title, Description, FilePath, CreateBy, IpAddress)
    VALUES (BranchId, StaffId, AuthorizeUserId, ActionFrom, Title, Description, FilePath, CreateBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Complaint saved successfully';
  END IF;
END //

-- The reply of AuthorizeUserId to complaint ComplaintId of StaffId: its text, and one row for each
-- file of FilePathList ([{Description, FilePath, FileType}]). Rcode 0 for an unknown complaint or
-- an empty reply.
CREATE OR REPLACE PROCEDURE dbo.SaveStaffComplaintsReply(IN ComplaintId INT, IN FilePathList JSON, IN AuthorizeUserId INT, IN StaffId INT,
  IN Description TEXT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffComplaint c WHERE c.ComplaintId = ComplaintId) THEN
    SET Rcode = 0, Rmessage = 'Complaint not found';
  ELSEIF IFNULL(TRIM(Description), '') = '' AND IFNULL(JSON_LENGTH(FilePathList), 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'Reply is required';
  ELSE
    IF IFNULL(TRIM(Description), '') <> '' THEN
      INSERT INTO dbo.StaffComplaintReply (ComplaintId, AuthorizeUserId, StaffId, Description, IpAddress)
      VALUES (ComplaintId, AuthorizeUserId, StaffId, Description, IpAddress);
    END IF;
    INSERT INTO dbo.StaffComplaintReply (ComplaintId, AuthorizeUserId, StaffId, Description, FilePath, FileType, IpAddress)
    SELECT ComplaintId, AuthorizeUserId, StaffId, f.Description, f.FilePath, f.FileType, IpAddress
      FROM JSON_TABLE(FilePathList, '$[*]' COLUMNS (Description TEXT PATH '$.Description', FilePath VARCHAR(500) PATH '$.FilePath',
                                                     FileType VARCHAR(50) PATH '$.FileType')) f;
    SET Rcode = 1, Rmessage = 'Reply saved successfully';
  END IF;
END //

-- The complaints of BranchId sent to AuthorizeUserId / by StaffId (each when not 0), filed from
-- FromDate to ToDate when given; latest first.
CREATE OR REPLACE PROCEDURE dbo.GetComplaintsListByStaff(IN AuthorizeUserId INT, IN StaffId INT, IN BranchId INT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT ralvinex.LcDate(FromDate);
  DECLARE vTo DATE DEFAULT ralvinex.LcDate(ToDate);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT c.ComplaintId, c.Title, c.Description, c.FilePath, c.BranchId, s.StaffName AS SentBy, s.ImagePath AS StaffImage, a.StaffName AS SentTo,
         DATE_FORMAT(c.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate
    FROM dbo.StaffComplaint c
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = c.StaffId
    LEFT JOIN dbo.StaffMaster a ON a.StaffMasterId = c.AuthorizeUserId
   WHERE c.BranchId = BranchId AND (IFNULL(AuthorizeUserId, 0) = 0 OR c.AuthorizeUserId = AuthorizeUserId)
     AND (IFNULL(StaffId, 0) = 0 OR c.StaffId = StaffId)
     AND (vFrom IS NULL OR DATE(c.UploadDate) >= vFrom) AND (vTo IS NULL OR DATE(c.UploadDate) <= vTo)
   ORDER BY c.ComplaintId DESC;
END //

-- The complaint ComplaintId as the first row (Ask, by the staff member who filed it), then its
-- replies (Reply, by the authorized user).
CREATE OR REPLACE PROCEDURE dbo.GetStaffComplaintsReplyByComplaintId(IN ComplaintId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT 0 AS Id, c.ComplaintId, c.Description, c.FilePath, s.StaffName AS ReplyBy, s.ImagePath AS replyerImage, NULL AS FileType,
         DATE_FORMAT(c.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate, 'Ask' AS AskOrReply
    FROM dbo.StaffComplaint c LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = c.StaffId
   WHERE c.ComplaintId = ComplaintId
  UNION ALL
  SELECT r.Id, r.ComplaintId, r.Description, r.FilePath, s.StaffName, s.ImagePath, r.FileType,
         DATE_FORMAT(r.UploadDate, '%d-%m-%Y %H:%i'), 'Reply'
    FROM dbo.StaffComplaintReply r LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = r.AuthorizeUserId
   WHERE r.ComplaintId = ComplaintId
  ORDER BY Id;
END //

-- The staff of BranchId who take staff complaints.
CREATE OR REPLACE PROCEDURE dbo.GetAuthorizeUserForStaffComplaint(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StaffMasterId AS StaffId, s.StaffName, d.DesignationName
    FROM dbo.StaffComplaintAuthorizeUser a
    JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId
    LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = s.DesignationId
   WHERE a.BranchId = BranchId AND a.IsActive = 1
   ORDER BY s.StaffName;
END //

DELIMITER ;
