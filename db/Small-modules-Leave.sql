-- Small-modules / Leave and School: leave types, staff leaves (applied, approved, cancelled), the
-- monthly leave sheet, and the staff's notification settings.

-- Leave types (quaretia.LeaveType) and the staff's leaves (schoolapp.StaffLeave): Common.sql.

CREATE TABLE IF NOT EXISTS dbo.NotificationMenu (
  MenuID INT AUTO_INCREMENT PRIMARY KEY,
  MenuName VARCHAR(200) NOT NULL,
  CategoryId INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.StaffNotificationPermission (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  MenuId INT NOT NULL,
  NotificationStatus INT NOT NULL DEFAULT 0,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Days that a leave from FromDate to ToDate covers: each day counts 1, a half-day first or last
-- day 0.5.
CREATE OR REPLACE FUNCTION schoolapp.LeaveDays(FromDate DATE, ToDate DATE, FromDateStatus VARCHAR(50), ToDateStatus VARCHAR(50))
  RETURNS DECIMAL(6,1) DETERMINISTIC
  RETURN IF(FromDate = ToDate,
            IF(IFNULL(FromDateStatus, 'Full') LIKE '%Half%', 0.5, 1),
            DATEDIFF(ToDate, FromDate) + 1 - IF(IFNULL(FromDateStatus, 'Full') LIKE '%Half%', 0.5, 0)
                                           - IF(IFNULL(ToDateStatus, 'Full') LIKE '%Half%', 0.5, 0));

DELIMITER //
-- The active leave types of BranchId.
CREATE OR REPLACE PROCEDURE quaretia.GetLeaveTypeNew(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT t.Id, t.LeaveTypeName FROM quaretia.LeaveType t WHERE t.BranchId = BranchId AND t.IsActive = 1 ORDER BY t.Id;
END //

-- Checks a leave that StaffId means to apply for: Rcode 0 when ToDate is before FromDate or the
-- staff member already has a leave (not rejected or cancelled) on one of the days; else Rcode 1
-- and the days that it covers (LeaveCount).
CREATE OR REPLACE PROCEDURE quaretia.GetCheckLeaveStatusForAppliedDate(
  IN BranchId INT, IN StaffId INT, IN LeaveTypeId INT, IN FromDate DATE, IN FromDateStatus VARCHAR(50), IN ToDate DATE,
  IN ToDateStatus VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF ToDate < FromDate THEN
    SET Rcode = 0, Rmessage = 'To date is before from date';
  ELSEIF EXISTS (SELECT 1 FROM schoolapp.StaffLeave l WHERE l.StaffId = StaffId AND l.BranchId = BranchId
                   AND l.LeaveStatus NOT IN ('Rejected', 'Cancelled') AND l.FromDate <= ToDate AND l.Todate >= FromDate) THEN
    SET Rcode = 0, Rmessage = 'Leave already applied for these dates';
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT schoolapp.LeaveDays(FromDate, ToDate, FromDateStatus, ToDateStatus) AS LeaveCount FROM DUAL WHERE Rcode = 1;
END //

-- Applies for a leave of LeaveTypeId (status Pending): Rcode 0 when ToDate is before FromDate or
-- the staff member already has a leave on one of the days.
CREATE OR REPLACE PROCEDURE schoolapp.SaveCommonStaffLeave(
  IN LeaveTypeId INT, IN BranchId INT, IN StaffId INT, IN Session VARCHAR(50), IN FromDate DATE, IN FromDateStatus VARCHAR(50),
  IN ToDate DATE, IN ToDateStatus VARCHAR(50), IN Attachment VARCHAR(500), IN AttachmentType VARCHAR(50),
  IN LeaveDuration VARCHAR(20), IN Reason VARCHAR(1000), IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF ToDate < FromDate THEN
    SET Rcode = 0, Rmessage = 'To date is before from date';
  ELSEIF EXISTS (SELECT 1 FROM schoolapp.StaffLeave l WHERE l.StaffId = StaffId AND l.BranchId = BranchId
                   AND l.LeaveStatus NOT IN ('Rejected', 'Cancelled') AND l.FromDate <= ToDate AND l.Todate >= FromDate) THEN
    SET Rcode = 0, Rmessage = 'Leave already applied for these dates';
  ELSE
    INSERT INTO schoolapp.StaffLeave (StaffId, BranchId, LeaveTypeId, Session, FromDate, Todate, FromDateStatus, ToDateStatus,
                                      Attachment, AttachmentType, LeaveDuration, Remarks, CreatedBy, IpAddress)
    VALUES (StaffId, BranchId, IFNULL(LeaveTypeId, 0), Session, FromDate, ToDate, FromDateStatus, ToDateStatus, Attachment,
            AttachmentType, IFNULL(NULLIF(LeaveDuration, ''), schoolapp.LeaveDays(FromDate, ToDate, FromDateStatus, ToDateStatus)),
            Reason, IFNULL(CreatedBy, 0), IpAddress);
    SET Rcode = 1, Rmessage = 'Leave applied successfully';
  END IF;
END //

-- Action: CANCEL (any value given) cancels LeaveId of StaffId while it is Pending; no Action
-- applies for a leave (status Pending, sent to the leave admin AdminId).
CREATE OR REPLACE PROCEDURE schoolapp.SaveStaffLeave(
  IN Action VARCHAR(50), IN LeaveId INT, IN StaffId VARCHAR(20), IN BranchId INT, IN CreatedBy INT, IN CancelBy INT,
  IN Session VARCHAR(50), IN FromDate DATE, IN Todate DATE, IN Daytype VARCHAR(50), IN Attachment VARCHAR(500),
  IN AttachmentType VARCHAR(50), IN LeaveDuration INT, IN Remarks VARCHAR(1000), IN AdminId VARCHAR(20),
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Action, '') <> '' THEN
    UPDATE schoolapp.StaffLeave l
       SET l.LeaveStatus = 'Cancelled', l.CancelDate = NOW(), l.CancelBy = IFNULL(CancelBy, StaffId), l.IpAddress = ipAddress
     WHERE l.LeaveId = LeaveId AND l.StaffId = StaffId AND l.LeaveStatus = 'Pending';
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Leave cancelled successfully', 'No pending leave to cancel');
  ELSEIF Todate < FromDate THEN
    SET Rcode = 0, Rmessage = 'To date is before from date';
  ELSEIF EXISTS (SELECT 1 FROM schoolapp.StaffLeave l WHERE l.StaffId = StaffId AND l.BranchId = BranchId
                   AND l.LeaveStatus NOT IN ('Rejected', 'Cancelled') AND l.FromDate <= Todate AND l.Todate >= FromDate) THEN
    SET Rcode = 0, Rmessage = 'Leave already applied for these dates';
  ELSE
    INSERT INTO schoolapp.StaffLeave (StaffId, BranchId, Session, FromDate, Todate, Daytype, Attachment, AttachmentType,
                                      LeaveDuration, Remarks, AdminId, CreatedBy, IpAddress)
    VALUES (StaffId, BranchId, Session, FromDate, Todate, Daytype, Attachment, AttachmentType,
            IFNULL(LeaveDuration, DATEDIFF(Todate, FromDate) + 1), Remarks, IFNULL(AdminId, 0), IFNULL(CreatedBy, 0), ipAddress);
    SET Rcode = 1, Rmessage = 'Leave applied successfully';
  END IF;
END //

-- The leaves of StaffId in BranchId, newest first.
CREATE OR REPLACE PROCEDURE schoolapp.GetStaffLeaveByStaffId(IN StaffId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT l.LeaveId, l.StaffId, l.BranchId, l.Session, DATE_FORMAT(l.FromDate, '%d-%m-%Y') AS FromDate,
         DATE_FORMAT(l.Todate, '%d-%m-%Y') AS Todate, l.Daytype, l.Attachment, l.AttachmentType, l.LeaveDuration, l.LeaveStatus,
         l.Remarks, l.ApprovedBy, l.ApprovedRemarks, l.ApprovedDate, l.AdminId, a.StaffName AS AdminName, l.CancelDate, l.CancelBy,
         l.ApplyDate
    FROM schoolapp.StaffLeave l
    LEFT JOIN dbo.StaffMaster a ON a.StaffMasterId = l.AdminId
   WHERE l.StaffId = StaffId AND l.BranchId = BranchId
   ORDER BY l.LeaveId DESC;
END //

-- The leaves sent to the leave admin AdminId in BranchId, narrowed to StaffId (when not 0), to
-- those that overlap FromDate..Todate (when given) and to LeaveStatus (when given, not 'All').
CREATE OR REPLACE PROCEDURE schoolapp.GetStaffLeaveByAdmin(
  IN AdminId INT, IN StaffId INT, IN BranchId INT, IN FromDate DATE, IN Todate DATE, IN LeaveStatus VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT l.LeaveId, l.StaffId, l.BranchId, l.Session, DATE_FORMAT(l.FromDate, '%d-%m-%Y') AS FromDate,
         DATE_FORMAT(l.Todate, '%d-%m-%Y') AS Todate, l.Daytype, l.Attachment, l.AttachmentType, l.LeaveDuration, l.LeaveStatus,
         l.Remarks, l.ApprovedBy, l.ApprovedRemarks, l.ApprovedDate, s.StaffName, s.FatherName, s.MobileNo1, dg.DesignationName,
         sc.StaffCategory, l.AdminId, a.StaffName AS AdminName, l.ApplyDate
    FROM schoolapp.StaffLeave l
    JOIN dbo.StaffMaster s ON s.StaffMasterId = l.StaffId LEFT JOIN dbo.StaffCategoryMaster sc ON sc.StaffCategoryId = s.StaffCategoryId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
    LEFT JOIN dbo.StaffMaster a ON a.StaffMasterId = l.AdminId
   WHERE l.BranchId = BranchId AND l.AdminId = AdminId
     AND (IFNULL(StaffId, 0) = 0 OR l.StaffId = StaffId)
     AND (FromDate IS NULL OR (l.FromDate <= Todate AND l.Todate >= FromDate))
     AND (IFNULL(LeaveStatus, '') IN ('', 'All') OR l.LeaveStatus = LeaveStatus)
   ORDER BY l.LeaveId DESC;
END //

-- As GetStaffLeaveByAdmin for the web: every leave of BranchId (of the leave admin AdminId only
-- when it is not 0).
CREATE OR REPLACE PROCEDURE schoolapp.GetStaffLeaveByAdminForWeb(
  IN AdminId INT, IN StaffId INT, IN BranchId INT, IN FromDate DATE, IN Todate DATE, IN LeaveStatus VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT l.LeaveId, l.StaffId, l.BranchId, l.Session, DATE_FORMAT(l.FromDate, '%d-%m-%Y') AS FromDate,
         DATE_FORMAT(l.Todate, '%d-%m-%Y') AS Todate, l.Daytype, l.Attachment, l.AttachmentType, l.LeaveDuration, l.LeaveStatus,
         l.Remarks, l.ApprovedBy, l.ApprovedRemarks, l.ApprovedDate, s.StaffName, s.FatherName, s.MobileNo1, dg.DesignationName,
         sc.StaffCategory, l.AdminId, a.StaffName AS AdminName, l.ApplyDate
    FROM schoolapp.StaffLeave l
    JOIN dbo.StaffMaster s ON s.StaffMasterId = l.StaffId LEFT JOIN dbo.StaffCategoryMaster sc ON sc.StaffCategoryId = s.StaffCategoryId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
    LEFT JOIN dbo.StaffMaster a ON a.StaffMasterId = l.AdminId
   WHERE l.BranchId = BranchId
     AND (IFNULL(AdminId, 0) = 0 OR l.AdminId = AdminId)
     AND (IFNULL(StaffId, 0) = 0 OR l.StaffId = StaffId)
     AND (FromDate IS NULL OR (l.FromDate <= Todate AND l.Todate >= FromDate))
     AND (IFNULL(LeaveStatus, '') IN ('', 'All') OR l.LeaveStatus = LeaveStatus)
   ORDER BY l.LeaveId DESC;
END //

-- The leave admin ApprovedBy sets LeaveId (a Pending leave of BranchId) to LeaveStatus
-- ('Approved' or 'Rejected').
CREATE OR REPLACE PROCEDURE schoolapp.ApproveStaffLeave(
  IN ApprovedBy INT, IN BranchId INT, IN LeaveStatus VARCHAR(20), IN LeaveId INT, IN ApprovedRemarks VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(LeaveStatus, '') NOT IN ('Approved', 'Rejected') THEN
    SET Rcode = 0, Rmessage = 'Leave status must be Approved or Rejected';
  ELSE
    UPDATE schoolapp.StaffLeave l
       SET l.LeaveStatus = LeaveStatus, l.ApprovedBy = ApprovedBy, l.ApprovedRemarks = ApprovedRemarks, l.ApprovedDate = NOW()
     WHERE l.LeaveId = LeaveId AND l.BranchId = BranchId AND l.LeaveStatus = 'Pending';
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, CONCAT('Leave ', LeaveStatus), 'No pending leave found');
  END IF;
END //

-- Sets each Pending leave of LeaveId ([{LeaveId}]) in BranchId to LeaveStatus ('Approved',
-- 'Rejected' or 'Cancelled').
CREATE OR REPLACE PROCEDURE schoolapp.ApproveOrCancelLeaveOfStaff(
  IN ApprovedBy INT, IN BranchId INT, IN LeaveStatus VARCHAR(20), IN LeaveId JSON, IN ApprovedRemarks VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(LeaveStatus, '') NOT IN ('Approved', 'Rejected', 'Cancelled') THEN
    SET Rcode = 0, Rmessage = 'Unknown leave status';
  ELSE
    UPDATE schoolapp.StaffLeave l
      JOIN JSON_TABLE(IFNULL(LeaveId, '[]'), '$[*]' COLUMNS (LeaveId INT PATH '$.LeaveId')) t ON t.LeaveId = l.LeaveId
       SET l.LeaveStatus = LeaveStatus, l.ApprovedBy = ApprovedBy, l.ApprovedRemarks = ApprovedRemarks, l.ApprovedDate = NOW(),
           l.CancelDate = IF(LeaveStatus = 'Cancelled', NOW(), l.CancelDate), l.CancelBy = IF(LeaveStatus = 'Cancelled', ApprovedBy, l.CancelBy)
     WHERE l.BranchId = BranchId AND l.LeaveStatus = 'Pending';
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, CONCAT(ROW_COUNT(), ' leave(s) ', LeaveStatus), 'No pending leave found');
  END IF;
END //

-- As ApproveOrCancelLeaveOfStaff for the school admin, who may also change a leave that was
-- already approved or rejected (not a cancelled one).
CREATE OR REPLACE PROCEDURE schoolapp.ApproveOrCancelLeaveOfStaffByAdmin(
  IN ApprovedBy INT, IN BranchId INT, IN LeaveStatus VARCHAR(20), IN LeaveId JSON, IN ApprovedRemarks VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(LeaveStatus, '') NOT IN ('Approved', 'Rejected', 'Cancelled') THEN
    SET Rcode = 0, Rmessage = 'Unknown leave status';
  ELSE
    UPDATE schoolapp.StaffLeave l
      JOIN JSON_TABLE(IFNULL(LeaveId, '[]'), '$[*]' COLUMNS (LeaveId INT PATH '$.LeaveId')) t ON t.LeaveId = l.LeaveId
       SET l.LeaveStatus = LeaveStatus, l.ApprovedBy = ApprovedBy, l.ApprovedRemarks = ApprovedRemarks, l.ApprovedDate = NOW(),
           l.CancelDate = IF(LeaveStatus = 'Cancelled', NOW(), l.CancelDate), l.CancelBy = IF(LeaveStatus = 'Cancelled', ApprovedBy, l.CancelBy)
     WHERE l.BranchId = BranchId AND l.LeaveStatus <> 'Cancelled';
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, CONCAT(ROW_COUNT(), ' leave(s) ', LeaveStatus), 'No leave found');
  END IF;
END //

-- Leave sheet of Month (of the current year) for BranchId: for each active staff member, the
-- days of approved leave that fall in the month and the number of those leaves.
CREATE OR REPLACE PROCEDURE ralvinex.StaffLeaveAttendanceSheetReport(
  IN BranchId INT, IN Month INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vStart DATE;
  DECLARE vEnd DATE;
  IF IFNULL(Month, 0) NOT BETWEEN 1 AND 12 THEN
    SET Rcode = 0, Rmessage = 'Month must be 1 to 12';
  ELSE
    SET vStart = MAKEDATE(YEAR(CURDATE()), 1) + INTERVAL (Month - 1) MONTH;
    SET vEnd = LAST_DAY(vStart);
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT s.StaffMasterId AS StaffId, s.StaffName, dg.DesignationName, DATE_FORMAT(vStart, '%M %Y') AS Month,
         COUNT(l.LeaveId) AS Leaves,
         IFNULL(SUM(DATEDIFF(LEAST(l.Todate, vEnd), GREATEST(l.FromDate, vStart)) + 1), 0) AS LeaveDays
    FROM dbo.StaffMaster s LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
    LEFT JOIN schoolapp.StaffLeave l ON l.StaffId = s.StaffMasterId AND l.LeaveStatus = 'Approved'
         AND l.FromDate <= vEnd AND l.Todate >= vStart
   WHERE Rcode = 1 AND s.BranchId = BranchId AND s.IsActive = 1
   GROUP BY s.StaffMasterId, s.StaffName, dg.DesignationName
   ORDER BY s.StaffName;
END //

-- The notification menus (of CategoryId when it is not 0) for StaffId, or for each active staff
-- member of BranchId when StaffId is 0, with the NotificationStatus saved for them (0 when none).
CREATE OR REPLACE PROCEDURE dbo.GetNotificationSetting(
  IN SchoolId INT, IN BranchId INT, IN StaffId INT, IN CategoryId INT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SET rcode = 1, rmessage = 'Success';
  SELECT m.MenuID, m.MenuName, s.StaffMasterId AS StaffId, s.StaffName, IFNULL(p.NotificationStatus, 0) AS NotificationStatus
    FROM dbo.StaffMaster s
    JOIN dbo.NotificationMenu m ON m.IsActive = 1 AND (IFNULL(CategoryId, 0) = 0 OR m.CategoryId = CategoryId)
    LEFT JOIN dbo.StaffNotificationPermission p ON p.StaffId = s.StaffMasterId AND p.MenuId = m.MenuID AND p.BranchId = BranchId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(StaffId, 0) = 0 OR s.StaffMasterId = StaffId)
   ORDER BY s.StaffName, m.MenuID;
END //

-- Saves for each staff member of StaffList ([{StaffId}]) the NotificationStatus of each menu of
-- MenuList ([{MenuId, NotificationStatus}]).
CREATE OR REPLACE PROCEDURE dbo.SaveStaffNotificationPermission(
  IN CreatedBy INT, IN SchoolId INT, IN BranchId INT, IN MenuList JSON, IN StaffList JSON, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF JSON_LENGTH(IFNULL(MenuList, '[]')) = 0 OR JSON_LENGTH(IFNULL(StaffList, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'Select at least one staff member and one menu';
  ELSE
    DELETE p FROM dbo.StaffNotificationPermission p
      JOIN JSON_TABLE(StaffList, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) s ON s.StaffId = p.StaffId
      JOIN JSON_TABLE(MenuList, '$[*]' COLUMNS (MenuId INT PATH '$.MenuId')) m ON m.MenuId = p.MenuId
     WHERE p.BranchId = BranchId;
    INSERT INTO dbo.StaffNotificationPermission (SchoolId, BranchId, StaffId, MenuId, NotificationStatus, CreatedBy, IpAddress)
    SELECT IFNULL(SchoolId, 0), BranchId, s.StaffId, m.MenuId, IFNULL(m.NotificationStatus, 0), IFNULL(CreatedBy, 0), IpAddress
      FROM JSON_TABLE(StaffList, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) s
     CROSS JOIN JSON_TABLE(MenuList, '$[*]' COLUMNS (MenuId INT PATH '$.MenuId', NotificationStatus INT PATH '$.NotificationStatus')) m;
    SET Rcode = 1, Rmessage = 'Notification setting saved successfully';
  END IF;
END //
DELIMITER ;
