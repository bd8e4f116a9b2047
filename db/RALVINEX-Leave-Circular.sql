-- RALVINEX leave, circulars and small staff modules: staff leave (applied in schoolapp.StaffLeave,
-- leave types in quaretia.LeaveType, both of Small-modules-Leave.sql), the branch's leave settings
-- and the leave assigned to each staff member; circulars and route messages sent to students and
-- their delivery history; class in-charges (dbo.ClassTeacherAssign of VALRIVEX-Staff-2.sql);
-- mails between staff and students (mail master and mail box); reminders; staff complaints.

ALTER TABLE schoolapp.StaffLeave ADD COLUMN IF NOT EXISTS LeaveAddress VARCHAR(500) NULL;
-- CL, EL, LWP, ...: the short name that the entitlement report and the CL/EL summaries go by.
ALTER TABLE quaretia.LeaveType ADD COLUMN IF NOT EXISTS ShortLeaveName VARCHAR(20) NULL;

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

-- The settings of leave type LeaveTypeId (the caller reads the total as TotalTeave).
CREATE OR REPLACE PROCEDURE dbo.GetLeaveSetting(IN LeaveTypeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT ls.TotalLeave AS TotalTeave, ls.FirstHalf, ls.SecondHalf, ls.StaffType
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
         IF(WithTotals = 1, IFNULL(ralvinex.LeaveEntitled(d.StaffId, d.LeaveTypeId), 0), NULL) AS TotalLeave,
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
