-- Small-modules / Todo: works of a branch, works assigned to staff, the staff's daily entries of
-- what was done, and the reports on them.
ALTER TABLE dbo.BranchMaster
  ADD COLUMN IF NOT EXISTS SocityName VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS AffilatedBy VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS Palace VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS Releasingdate VARCHAR(30) NULL,
  ADD COLUMN IF NOT EXISTS TeacherSignaturePath VARCHAR(500) NULL;

CREATE TABLE IF NOT EXISTS valbefen.TodoWork (
  WorkId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Work VARCHAR(1000) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- A work given to a staff member; AssignStatus 1 while it is assigned, 0 once taken back.
CREATE TABLE IF NOT EXISTS valbefen.AssignWork (
  AssignWorkId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  WorkId INT NOT NULL,
  AssignStatus INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- A staff member's entry for a day, with its remarks; its works' Status: 0 Pending, 1 Done,
-- 2 NotDone (BusinessLayer.Todo.BO.WorkStatus).
CREATE TABLE IF NOT EXISTS valbefen.WorkStatusMaster (
  WorkStatusId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  Date DATE NOT NULL,
  Remarks VARCHAR(1000) NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS valbefen.WorkStatusDetail (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  WorkStatusId INT NOT NULL,
  WorkId INT NOT NULL,
  Status INT NOT NULL DEFAULT 0,
  Remarks VARCHAR(1000) NULL
);

-- A date sent as dd-MM-yyyy, MM/dd/yyyy or yyyy-MM-dd.
CREATE OR REPLACE FUNCTION valbefen.AsDate(Value VARCHAR(30)) RETURNS DATE DETERMINISTIC
  RETURN CASE WHEN Value IS NULL OR TRIM(Value) = '' THEN NULL
              WHEN Value REGEXP '^[0-9]{1,2}-[0-9]{1,2}-[0-9]{4}' THEN STR_TO_DATE(LEFT(Value, 10), '%d-%m-%Y')
              WHEN Value REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}' THEN STR_TO_DATE(LEFT(Value, 10), '%m/%d/%Y')
              ELSE CAST(LEFT(Value, 10) AS DATE) END;

DELIMITER //
-- Action: NEW adds a work to BranchId, UPDATE changes the text of WorkId, DEACTIVATE takes
-- WorkId out of use, GET lists. Every action returns the active works of BranchId (only WorkId
-- when GET gives one).
CREATE OR REPLACE PROCEDURE valbefen.AddUpdateDeleteWork(
  IN Action VARCHAR(50), IN Work VARCHAR(1000), IN BranchId INT, IN CreatedBy INT, IN IpAddress VARCHAR(50), IN UpdatedBy INT,
  IN WorkId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('NEW', 'UPDATE') AND IFNULL(TRIM(Work), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Work is required';
  ELSEIF Action = 'NEW' THEN
    IF EXISTS (SELECT 1 FROM valbefen.TodoWork w WHERE w.BranchId = BranchId AND w.Work = Work AND w.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Work already exists';
    ELSE
      INSERT INTO valbefen.TodoWork (BranchId, Work, CreatedBy, IpAddress) VALUES (BranchId, Work, IFNULL(CreatedBy, 0), IpAddress);
      SET Rcode = 1, Rmessage = 'Work added successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE valbefen.TodoWork w SET w.Work = Work, w.UpdatedBy = UpdatedBy, w.UpdatedOn = NOW(), w.IpAddress = IpAddress
     WHERE w.WorkId = WorkId AND w.BranchId = BranchId AND w.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Work updated successfully', 'Work not found');
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE valbefen.TodoWork w SET w.IsActive = 0, w.UpdatedOn = NOW(), w.IpAddress = IpAddress
     WHERE w.WorkId = WorkId AND w.BranchId = BranchId AND w.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Work deactivated successfully', 'Work not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT w.WorkId, w.BranchId AS Branchid, w.Work, w.CreatedBy, w.CreatedOn, w.IsActive, w.IpAddress
    FROM valbefen.TodoWork w
   WHERE w.BranchId = BranchId AND w.IsActive = 1 AND (Action <> 'GET' OR IFNULL(WorkId, '0') IN ('', '0') OR w.WorkId = WorkId)
   ORDER BY w.WorkId;
END //

-- Action: INSERTUPDATE saves each row of insertUpdateAssignWork ([{BranchId, StaffId, WorkId,
-- AssignStatus, CreatedBy, AssignWorkId}]): AssignWorkId 0 gives the work to the staff member
-- (or sets the status of the row they have), else sets that row's AssignStatus. GET lists.
-- Both return the works given to StaffId (every staff member of BranchId when 0).
CREATE OR REPLACE PROCEDURE valbefen.AddUpdateAssignWork(
  IN Action VARCHAR(50), IN BranchId INT, IN StaffId INT, IN insertUpdateAssignWork JSON, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'INSERTUPDATE' THEN
    IF JSON_LENGTH(IFNULL(insertUpdateAssignWork, '[]')) = 0 THEN
      SET Rcode = 0, Rmessage = 'No work to assign';
    ELSE
      UPDATE valbefen.AssignWork a
        JOIN JSON_TABLE(insertUpdateAssignWork, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId', WorkId INT PATH '$.WorkId',
             AssignStatus INT PATH '$.AssignStatus', AssignWorkId INT PATH '$.AssignWorkId')) t
          ON (IFNULL(t.AssignWorkId, 0) <> 0 AND a.AssignWorkId = t.AssignWorkId)
          OR (IFNULL(t.AssignWorkId, 0) = 0 AND a.StaffId = t.StaffId AND a.WorkId = t.WorkId)
         SET a.AssignStatus = IFNULL(t.AssignStatus, 1), a.IpAddress = IpAddress;
      INSERT INTO valbefen.AssignWork (BranchId, StaffId, WorkId, AssignStatus, CreatedBy, IpAddress)
      SELECT DISTINCT IFNULL(NULLIF(t.BranchId, 0), BranchId), t.StaffId, t.WorkId, IFNULL(t.AssignStatus, 1), IFNULL(t.CreatedBy, 0), IpAddress
        FROM JSON_TABLE(insertUpdateAssignWork, '$[*]' COLUMNS (BranchId INT PATH '$.BranchId', StaffId INT PATH '$.StaffId',
             WorkId INT PATH '$.WorkId', AssignStatus INT PATH '$.AssignStatus', CreatedBy INT PATH '$.CreatedBy',
             AssignWorkId INT PATH '$.AssignWorkId')) t
        JOIN valbefen.TodoWork w ON w.WorkId = t.WorkId AND w.IsActive = 1
       WHERE IFNULL(t.AssignWorkId, 0) = 0
         AND NOT EXISTS (SELECT 1 FROM valbefen.AssignWork a WHERE a.StaffId = t.StaffId AND a.WorkId = t.WorkId);
      SET Rcode = 1, Rmessage = 'Work assigned successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.AssignWorkId, a.BranchId, s.StaffName, IFNULL(c.StaffName, '') AS AssignedBy, a.StaffId, w.Work, a.CreatedOn, a.AssignStatus, a.WorkId
    FROM valbefen.AssignWork a
    JOIN valbefen.TodoWork w ON w.WorkId = a.WorkId AND w.IsActive = 1
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId
    LEFT JOIN dbo.StaffMaster c ON c.StaffMasterId = a.CreatedBy
   WHERE a.BranchId = BranchId AND (IFNULL(StaffId, 0) = 0 OR a.StaffId = StaffId)
   ORDER BY a.StaffId, a.WorkId;
END //

-- Action: INSERTUPDATE saves StaffId's entry of Date (its Remark) and the Status and Remarks of
-- each work of AssignedWorkEntryTVP ([{BranchId, WorkStatusId, StaffId, WorkId, Status,
-- Remarks}]); GETASSIGNEDWORK lists. Both return the works assigned to StaffId with their
-- Status of Date (0 Pending when not entered), then the entry of Date.
CREATE OR REPLACE PROCEDURE valbefen.AssignedWorkEntry(
  IN Action VARCHAR(50), IN BranchId INT, IN StaffId INT, IN Date VARCHAR(30), IN Remark VARCHAR(1000),
  IN AssignedWorkEntryTVP JSON, IN IpAddress VARCHAR(50), IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT valbefen.AsDate(Date);
  DECLARE vId INT;
  IF vDate IS NULL THEN
    SET Rcode = 0, Rmessage = 'Date is required';
  ELSEIF Action = 'INSERTUPDATE' THEN
    SET vId = (SELECT m.WorkStatusId FROM valbefen.WorkStatusMaster m WHERE m.StaffId = StaffId AND m.Date = vDate LIMIT 1);
    IF vId IS NULL THEN
      INSERT INTO valbefen.WorkStatusMaster (BranchId, StaffId, Date, Remarks, CreatedBy, IpAddress)
      VALUES (BranchId, StaffId, vDate, Remark, CreatedBy, IpAddress);
      SET vId = LAST_INSERT_ID();
    ELSE
      UPDATE valbefen.WorkStatusMaster m SET m.Remarks = Remark, m.IpAddress = IpAddress WHERE m.WorkStatusId = vId;
    END IF;
    DELETE d FROM valbefen.WorkStatusDetail d
      JOIN JSON_TABLE(IFNULL(AssignedWorkEntryTVP, '[]'), '$[*]' COLUMNS (WorkId INT PATH '$.WorkId')) t ON t.WorkId = d.WorkId
     WHERE d.WorkStatusId = vId;
    INSERT INTO valbefen.WorkStatusDetail (WorkStatusId, WorkId, Status, Remarks)
    SELECT vId, t.WorkId, IFNULL(t.Status, 0), t.Remarks
      FROM JSON_TABLE(IFNULL(AssignedWorkEntryTVP, '[]'), '$[*]' COLUMNS (WorkId INT PATH '$.WorkId', Status INT PATH '$.Status',
           Remarks VARCHAR(1000) PATH '$.Remarks')) t
      JOIN valbefen.AssignWork a ON a.StaffId = StaffId AND a.WorkId = t.WorkId AND a.AssignStatus = 1;
    SET Rcode = 1, Rmessage = 'Work entry saved successfully';
  ELSEIF Action = 'GETASSIGNEDWORK' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.BranchId, s.StaffName, a.StaffId, a.WorkId, w.Work, DATE_FORMAT(vDate, '%d-%m-%Y') AS Date, a.CreatedOn,
         IFNULL(d.Remarks, '') AS WorkRemarks, IFNULL(m.WorkStatusId, 0) AS WorkStatusId, IFNULL(d.Status, 0) AS Status
    FROM valbefen.AssignWork a
    JOIN valbefen.TodoWork w ON w.WorkId = a.WorkId AND w.IsActive = 1
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId
    LEFT JOIN valbefen.WorkStatusMaster m ON m.StaffId = a.StaffId AND m.Date = vDate
    LEFT JOIN valbefen.WorkStatusDetail d ON d.WorkStatusId = m.WorkStatusId AND d.WorkId = a.WorkId
   WHERE Rcode = 1 AND a.StaffId = StaffId AND a.AssignStatus = 1
   ORDER BY a.WorkId;
  SELECT m.WorkStatusId, m.StaffId, DATE_FORMAT(m.Date, '%d-%m-%Y') AS Date, m.Remarks
    FROM valbefen.WorkStatusMaster m
   WHERE Rcode = 1 AND m.StaffId = StaffId AND m.Date = vDate;
END //

-- For each staff member of BranchId who has works assigned: on Date, the works assigned and how
-- many are Done, NotDone and Pending (not Done or NotDone), with the entry's remarks.
CREATE OR REPLACE PROCEDURE valbefen.TodoReport(IN BranchId INT, IN Date VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT valbefen.AsDate(Date);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StaffName, dg.DesignationName, a.StaffId AS StaffID, DATE_FORMAT(vDate, '%d-%m-%Y') AS Date, IFNULL(m.WorkStatusId, 0) AS WorkStatusId,
         COUNT(*) AS TotalWorkAssigned,
         COUNT(*) - SUM(IFNULL(d.Status, 0) IN (1, 2)) AS Pending,
         SUM(IFNULL(d.Status, 0) = 1) AS Done,
         SUM(IFNULL(d.Status, 0) = 2) AS NotDone,
         IFNULL(m.Remarks, '') AS MasterRemarks
    FROM valbefen.AssignWork a
    JOIN valbefen.TodoWork w ON w.WorkId = a.WorkId AND w.IsActive = 1
    JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
    LEFT JOIN valbefen.WorkStatusMaster m ON m.StaffId = a.StaffId AND m.Date = vDate
    LEFT JOIN valbefen.WorkStatusDetail d ON d.WorkStatusId = m.WorkStatusId AND d.WorkId = a.WorkId
   WHERE a.BranchId = BranchId AND a.AssignStatus = 1
   GROUP BY a.StaffId, s.StaffName, dg.DesignationName, m.WorkStatusId, m.Remarks
   ORDER BY s.StaffName;
END //

-- The works of entry WorkStatusId with their Status and remarks, then the school of BranchId.
CREATE OR REPLACE PROCEDURE valbefen.ToDoWorkReportSingleStaff(IN WorkStatusId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StaffName, m.StaffId, d.WorkId, DATE_FORMAT(m.Date, '%d-%m-%Y') AS Date, m.WorkStatusId, w.Work, d.Status,
         IFNULL(m.Remarks, '') AS MasterRemarks, IFNULL(d.Remarks, '') AS Remarks, dg.DesignationName
    FROM valbefen.WorkStatusMaster m
    JOIN valbefen.WorkStatusDetail d ON d.WorkStatusId = m.WorkStatusId
    JOIN valbefen.TodoWork w ON w.WorkId = d.WorkId
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
   WHERE m.WorkStatusId = WorkStatusId AND m.BranchId = BranchId
   ORDER BY d.WorkId;
  SELECT b.BranchId, IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName, b.BranchCode, b.MobileNo1, b.MobileNo2, b.AddressLine1,
         b.AddressLine2, b.SocityName, b.AffilatedBy, b.AffiliationNo, b.SchoolCode, b.EmailId, b.WebsiteUrl, b.BranchLogo, b.Palace,
         b.Releasingdate, b.TeacherSignaturePath
    FROM dbo.BranchMaster b WHERE b.BranchId = BranchId;
END //

-- Action: GET (or DATEWISE) lists StaffId's entered works from FromDate to ToDate (either end
-- open when not given), by day.
CREATE OR REPLACE PROCEDURE valbefen.GetToDoReportDateWise(
  IN Action VARCHAR(50), IN FromDate DATE, IN ToDate DATE, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Action, 'GET') IN ('GET', 'DATEWISE') THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT DATE_FORMAT(m.Date, '%d-%m-%Y') AS Date, m.StaffId, s.StaffName, dg.DesignationName, d.WorkId, w.Work, m.WorkStatusId, d.Status,
         IFNULL(m.Remarks, '') AS MasterRemarks, IFNULL(d.Remarks, '') AS Remarks
    FROM valbefen.WorkStatusMaster m
    JOIN valbefen.WorkStatusDetail d ON d.WorkStatusId = m.WorkStatusId
    JOIN valbefen.TodoWork w ON w.WorkId = d.WorkId
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
   WHERE Rcode = 1 AND m.StaffId = StaffId AND (FromDate IS NULL OR m.Date >= FromDate) AND (ToDate IS NULL OR m.Date <= ToDate)
   ORDER BY m.Date, d.WorkId;
END //
DELIMITER ;
