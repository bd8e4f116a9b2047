-- Transport: vehicles, routes, terminals (stops), shifts, rounds (a vehicle on a route in a shift),
-- the drivers/conductors and students of a round, stop timings, live location, documents, loans,
-- expenses, complaints, applications for transport, notifications and reports.

-- The staff's designation, category, gender and documents are read through dbo.StaffDetail
-- (db/VALRIVEX-Staff-1.sql).

-- Routes: transport.RouteMaster (Common.sql; the fee setup, fee reports, VALRIVEX and student screens read them too).

-- Terminals (stops) of a branch; fee tables refer to them as TerminalId.
CREATE TABLE IF NOT EXISTS transport.TerminalMaster (
  TerminalId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  TerminalName VARCHAR(200) NOT NULL,
  FeeAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  PickTime VARCHAR(20) NULL,
  DropTime VARCHAR(20) NULL,
  Latitude VARCHAR(50) NULL,
  LongLatitude VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- Terminals assigned to a route.
CREATE TABLE IF NOT EXISTS transport.RouteTerminalRelation (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  RouteMasterId INT NOT NULL,
  TerminalMasterId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL,
  UNIQUE KEY (RouteMasterId, TerminalMasterId)
);

CREATE TABLE IF NOT EXISTS transport.ShiftMaster (
  ShiftMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ShiftName VARCHAR(100) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- Vehicles.
CREATE TABLE IF NOT EXISTS transport.TransportMaster (
  TransportId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  CompanyMasterId INT NOT NULL DEFAULT 0,
  TransportName VARCHAR(200) NOT NULL,
  TransportNo VARCHAR(50) NULL,
  TransportType VARCHAR(100) NULL,
  TransportTypeId INT NOT NULL DEFAULT 0,
  TransportCompany VARCHAR(200) NULL,
  Fueltype VARCHAR(50) NULL,
  FueltypeId INT NOT NULL DEFAULT 0,
  ChesyNo VARCHAR(100) NULL,
  EngineNo VARCHAR(100) NULL,
  TierNo VARCHAR(100) NULL,
  PurchagingDate DATE NULL,
  ManufacturingDate DATE NULL,
  FirstregistrationDate DATE NULL,
  ClassOfvehicleId INT NOT NULL DEFAULT 0,
  ClassOfvehicle VARCHAR(100) NULL,
  Model VARCHAR(100) NULL,
  MeterReading VARCHAR(50) NULL,
  LastOwnerName VARCHAR(200) NULL,
  LastOwnerAddress VARCHAR(500) NULL,
  OwnerAadharNo VARCHAR(20) NULL,
  VehicalNeworOld VARCHAR(20) NULL,
  SeatingCapacity VARCHAR(20) NULL,
  Remarks VARCHAR(1000) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy INT NULL,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- A round: a vehicle on a route in a shift (RoundNo counts the vehicle's rounds in the shift).
-- Callers name its Id TransportShiftRouteRelationId, TRSRoundId, TransportShiftRouteRoundRelationId.
CREATE TABLE IF NOT EXISTS transport.TransportRouteShiftRelation (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  TransportId INT NOT NULL,
  RouteId INT NOT NULL,
  ShiftId INT NOT NULL,
  RoundNo INT NOT NULL DEFAULT 1,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Driver and conductor of a round.
CREATE TABLE IF NOT EXISTS transport.TransportShiftRouteStaffRelation (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  TransportShiftRouteRelationId INT NOT NULL,
  DriverId INT NULL,
  ConductorId INT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Students of a round, with the terminal they board at.
CREATE TABLE IF NOT EXISTS transport.TransportShiftRouteStudentRelation (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  TransportShiftRouteRelationId INT NOT NULL,
  StudentId INT NOT NULL,
  TerminalId INT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- The pick-up time of each terminal on a round.
CREATE TABLE IF NOT EXISTS transport.TransportShiftRoundTerminalRelation (
  TerminalRelationId INT AUTO_INCREMENT PRIMARY KEY,
  TransportShiftRouteRoundRelationId INT NOT NULL,
  BranchId INT NULL,
  TerminalId INT NOT NULL,
  PickUpTime VARCHAR(20) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Positions a round's vehicle reports.
CREATE TABLE IF NOT EXISTS transport.TransportLiveLocation (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  TRSRoundId INT NOT NULL,
  Latitude VARCHAR(50) NULL,
  LongLatitude VARCHAR(50) NULL,
  Distance VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBY INT NULL,
  IPAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS transport.ComplaintBox (
  CompaintId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  TransportId INT NOT NULL,
  StaffMasterId INT NULL,
  ComplaintDetails VARCHAR(2000) NULL,
  ComplaintDate DATE NULL,
  ComplaintResources VARCHAR(200) NULL,
  complainantName VARCHAR(200) NULL,
  complainantContactNo VARCHAR(20) NULL,
  ComplaintDecision VARCHAR(2000) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  IsReplied INT NOT NULL DEFAULT 0,
  RepliedDate DATETIME NULL,
  ReplyBy INT NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS transport.TransportLoan (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  TransportId INT NOT NULL,
  ExShowRoomAmount DECIMAL(14,2) NOT NULL DEFAULT 0,
  LoanAmount DECIMAL(14,2) NOT NULL DEFAULT 0,
  LoanDuration VARCHAR(50) NULL,
  PermonthInstallment DECIMAL(14,2) NOT NULL DEFAULT 0,
  DueDate DATE NULL,
  Bankname VARCHAR(200) NULL,
  LoanStartDate DATE NULL,
  LoanEndDate DATE NULL,
  LoanCordinator VARCHAR(200) NULL,
  CordinatorContactNo VARCHAR(20) NULL,
  NotificationDay INT NOT NULL DEFAULT 0,
  NotificationStatus INT NOT NULL DEFAULT 0,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Documents of a vehicle (CommonMasterId = dbo.DocumentTypeMaster.DocumentTypeId, db/VALRIVEX-Student-1.sql).
CREATE TABLE IF NOT EXISTS transport.TransportDocument (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  TransportId INT NOT NULL,
  CommonMasterId INT NULL,
  FilePath VARCHAR(500) NULL,
  DocumentNo VARCHAR(100) NULL,
  DocumentDate DATE NULL,
  ExpiryDate DATE NULL,
  DocumentAmount VARCHAR(50) NULL,
  PartyName VARCHAR(200) NULL,
  Remarks VARCHAR(1000) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  NotificationDay INT NOT NULL DEFAULT 0,
  NotificationStatus INT NOT NULL DEFAULT 0,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS transport.TransportExpenses (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  TransportId INT NOT NULL,
  ExpensesType VARCHAR(100) NULL,
  ExpensesAmount DECIMAL(14,2) NOT NULL DEFAULT 0,
  DriverName VARCHAR(200) NULL,
  ConductorName VARCHAR(200) NULL,
  MeterReading VARCHAR(50) NULL,
  BillCopyFile VARCHAR(500) NULL,
  Billdate DATE NULL,
  RepairCompanyName VARCHAR(200) NULL,
  VerifyBy VARCHAR(200) NULL,
  Quantity VARCHAR(50) NULL,
  Remarks VARCHAR(1000) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- A student's application for transport.
CREATE TABLE IF NOT EXISTS fee.ApplyTransport (
  ApplyId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  TransportId INT NOT NULL,
  Status VARCHAR(50) NULL,
  ApplyDate DATE NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Months (1..12) in which the classes of a branch pay no transport fee.
CREATE TABLE IF NOT EXISTS fee.TransportMonthNotAllowClasswise (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  MonthValue INT NOT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY (BranchId, ClassId, MonthValue)
);

-- Transport notifications sent to parents (one row a student); the bus-at-terminal notifications
-- (RALVINEX-Notifications) also keep the vehicle, route and terminal they were sent for.
CREATE TABLE IF NOT EXISTS dbo.TransportNotificationLog (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NULL,
  Action VARCHAR(50) NULL,
  StudentId INT NULL,
  StudentName VARCHAR(200) NULL,
  ParentId INT NULL,
  PageUrl VARCHAR(500) NULL,
  Title VARCHAR(200) NULL,
  Message VARCHAR(2000) NULL,
  SentNotification INT NOT NULL DEFAULT 0,
  NotificationResponse VARCHAR(500) NULL,
  TransportId INT NULL,
  RouteId INT NULL,
  TerminalId INT NULL,
  IsRead INT NOT NULL DEFAULT 0,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- 'yyyy-MM-dd' or 'dd-MM-yyyy' (also with '/') to a date; empty is NULL.
CREATE OR REPLACE FUNCTION transport.ToDate(s VARCHAR(50)) RETURNS DATE DETERMINISTIC
  RETURN IF(IFNULL(s, '') = '', NULL,
    IF(LEFT(s, 10) REGEXP '^[0-9]{4}[-/]', STR_TO_DATE(REPLACE(LEFT(s, 10), '/', '-'), '%Y-%m-%d'),
       STR_TO_DATE(REPLACE(LEFT(s, 10), '/', '-'), '%d-%m-%Y')));

-- 1 for '1', 'active', 'true', 'yes'; else 0.
CREATE OR REPLACE FUNCTION transport.ActiveFlag(v VARCHAR(20)) RETURNS INT DETERMINISTIC
  RETURN IF(LOWER(TRIM(IFNULL(v, ''))) IN ('1', 'active', 'true', 'yes'), 1, 0);

-- 1 when two positions lie within 0.001 degree (about 100 m) of each other.
CREATE OR REPLACE FUNCTION transport.IsNear(lat1 VARCHAR(50), lon1 VARCHAR(50), lat2 VARCHAR(50), lon2 VARCHAR(50)) RETURNS INT DETERMINISTIC
  RETURN IF(IFNULL(lat1, '') = '' OR IFNULL(lon1, '') = '' OR IFNULL(lat2, '') = '' OR IFNULL(lon2, '') = '', 0,
    ABS(CAST(lat1 AS DECIMAL(12,7)) - CAST(lat2 AS DECIMAL(12,7))) <= 0.001
    AND ABS(CAST(lon1 AS DECIMAL(12,7)) - CAST(lon2 AS DECIMAL(12,7))) <= 0.001);

-- The terminal relation of round RoundId that the vehicle reached last today (NULL when none).
CREATE OR REPLACE FUNCTION transport.LastReachedTerminal(RoundId INT) RETURNS INT
  RETURN (SELECT tr.TerminalRelationId
            FROM transport.TransportShiftRoundTerminalRelation tr
            JOIN transport.TerminalMaster t ON t.TerminalId = tr.TerminalId
            JOIN transport.TransportLiveLocation l ON l.TRSRoundId = tr.TransportShiftRouteRoundRelationId
                 AND DATE(l.UploadDate) = CURDATE() AND transport.IsNear(l.Latitude, l.LongLatitude, t.Latitude, t.LongLatitude) = 1
           WHERE tr.TransportShiftRouteRoundRelationId = RoundId AND tr.IsActive = 1
           ORDER BY l.UploadDate DESC, l.Id DESC LIMIT 1);

DELIMITER //
-- ============================== Routes ==============================
-- Action: SAVE adds route RouteName to BranchId (a second route of the same name is refused),
-- UPDATE changes route Id, CHANGESTATUS sets its IsActive, GET lists the routes of BranchId,
-- GETACTIVEROUTE those whose state is IsActive.
CREATE OR REPLACE PROCEDURE transport.SaveUpdateGetRouteMaster(
  IN Action VARCHAR(30), IN Id INT, IN BranchId INT, IN IsActive VARCHAR(20), IN RouteName VARCHAR(200),
  IN CreatedBy VARCHAR(20), IN FeeAmount DECIMAL(12,2), IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action = 'SAVE' OR Action = 'UPDATE' THEN
    IF IFNULL(TRIM(RouteName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Route name is required';
    ELSEIF EXISTS (SELECT 1 FROM transport.RouteMaster r WHERE r.BranchId = BranchId AND r.RouteName = TRIM(RouteName)
                    AND (Action = 'SAVE' OR r.RouteId <> Id)) THEN
      SET Rcode = 0, Rmessage = 'Route already exists';
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO transport.RouteMaster (BranchId, RouteName, FeeAmount, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, TRIM(RouteName), IFNULL(FeeAmount, 0), transport.ActiveFlag(IsActive), NULLIF(CreatedBy, ''), IpAddress);
      SET Rcode = 1, Rmessage = 'Route saved successfully';
    ELSE
      UPDATE transport.RouteMaster r SET r.RouteName = TRIM(RouteName), r.FeeAmount = IFNULL(FeeAmount, 0),
             r.IsActive = transport.ActiveFlag(IsActive), r.UpdatedBy = NULLIF(CreatedBy, ''), r.UpdatedOn = NOW(), r.IpAddress = IpAddress
       WHERE r.RouteId = Id AND r.BranchId = BranchId;
      IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Route not found';
      ELSE SET Rcode = 1, Rmessage = 'Route updated successfully'; END IF;
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE transport.RouteMaster r SET r.IsActive = transport.ActiveFlag(IsActive), r.UpdatedBy = NULLIF(CreatedBy, ''), r.UpdatedOn = NOW()
     WHERE r.RouteId = Id AND r.BranchId = BranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Route not found';
    ELSE SET Rcode = 1, Rmessage = 'Status changed successfully'; END IF;
  ELSEIF Action = 'GET' OR Action = 'GETACTIVEROUTE' THEN
    SELECT r.RouteId AS Id, IFNULL(r.SessionId, 0) AS SessionId, r.BranchId AS Branchid, r.RouteName, IFNULL(r.BatchNo, '') AS BatchNo,
           r.IsActive, b.BranchName, r.FeeAmount
      FROM transport.RouteMaster r LEFT JOIN dbo.BranchMaster b ON b.BranchId = r.BranchId
     WHERE r.BranchId = BranchId AND (Action = 'GET' OR r.IsActive = transport.ActiveFlag(IsActive))
     ORDER BY r.RouteName;
    SET Rcode = 1, Rmessage = 'Route list';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- The active routes of the branches in BranchId (comma-separated ids).
CREATE OR REPLACE PROCEDURE transport.GetRouteByMultipleBranch(IN BranchId VARCHAR(1000), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT r.RouteId, r.RouteName, r.BranchId, b.BranchName, r.FeeAmount
    FROM transport.RouteMaster r LEFT JOIN dbo.BranchMaster b ON b.BranchId = r.BranchId
   WHERE FIND_IN_SET(r.BranchId, REPLACE(IFNULL(BranchId, ''), ' ', '')) > 0 AND r.IsActive = 1
   ORDER BY r.BranchId, r.RouteName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Route list', 'No route found');
END //

-- ============================== Terminals ==============================
-- Action: SAVE adds terminal TerminalName to BranchId (a second terminal of the same name is
-- refused), UPDATE changes terminal Id, CHANGESTATUS sets its IsActive; each then lists the
-- branch's terminals, as GET does; GETACTIVETERMINAL lists the active ones.
CREATE OR REPLACE PROCEDURE transport.SaveUpdateGetTerminalBackup(
  IN Action VARCHAR(30), IN Id INT, IN BranchId INT, IN IsActive INT, IN TerminalName VARCHAR(200),
  IN CreatedBy VARCHAR(20), IN FeeAmount DECIMAL(12,2), IN IpAddress VARCHAR(50), IN LongLatitude VARCHAR(50),
  IN Latitude VARCHAR(50), IN PickTime VARCHAR(20), IN DropTime VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Terminal list';
  IF Action = 'SAVE' OR Action = 'UPDATE' THEN
    IF IFNULL(TRIM(TerminalName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Terminal name is required';
    ELSEIF EXISTS (SELECT 1 FROM transport.TerminalMaster t WHERE t.BranchId = BranchId AND t.TerminalName = TRIM(TerminalName)
                    AND (Action = 'SAVE' OR t.TerminalId <> Id)) THEN
      SET Rcode = 0, Rmessage = 'Terminal already exists';
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO transport.TerminalMaster (BranchId, TerminalName, FeeAmount, PickTime, DropTime, Latitude, LongLatitude, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, TRIM(TerminalName), IFNULL(FeeAmount, 0), PickTime, DropTime, Latitude, LongLatitude, IFNULL(IsActive, 1), NULLIF(CreatedBy, ''), IpAddress);
      SET Rcode = 1, Rmessage = 'Terminal saved successfully';
    ELSE
      UPDATE transport.TerminalMaster t SET t.TerminalName = TRIM(TerminalName), t.FeeAmount = IFNULL(FeeAmount, 0), t.PickTime = PickTime,
             t.DropTime = DropTime, t.Latitude = Latitude, t.LongLatitude = LongLatitude, t.IsActive = IFNULL(IsActive, t.IsActive),
             t.UpdatedBy = NULLIF(CreatedBy, ''), t.UpdatedOn = NOW(), t.IpAddress = IpAddress
       WHERE t.TerminalId = Id AND t.BranchId = BranchId;
      IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Terminal not found';
      ELSE SET Rcode = 1, Rmessage = 'Terminal updated successfully'; END IF;
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE transport.TerminalMaster t SET t.IsActive = IFNULL(IsActive, 0), t.UpdatedBy = NULLIF(CreatedBy, ''), t.UpdatedOn = NOW()
     WHERE t.TerminalId = Id AND t.BranchId = BranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Terminal not found';
    ELSE SET Rcode = 1, Rmessage = 'Status changed successfully'; END IF;
  ELSEIF Action NOT IN ('GET', 'GETACTIVETERMINAL') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT t.TerminalId AS Id, t.BranchId AS Branchid, t.TerminalName, t.IsActive, b.BranchName, t.FeeAmount,
         t.PickTime, t.DropTime, t.Latitude, t.LongLatitude
    FROM transport.TerminalMaster t LEFT JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
   WHERE t.BranchId = BranchId AND (Action <> 'GETACTIVETERMINAL' OR t.IsActive = 1)
   ORDER BY t.TerminalName;
END //

-- The terminals of the branches in BranchId (comma-separated ids).
CREATE OR REPLACE PROCEDURE transport.GetTerminalsByBranchIds(IN BranchId VARCHAR(1000), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT t.TerminalId, t.TerminalName, t.BranchId, b.BranchName, t.FeeAmount, t.PickTime, t.DropTime, t.Latitude, t.LongLatitude
    FROM transport.TerminalMaster t LEFT JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
   WHERE FIND_IN_SET(t.BranchId, REPLACE(IFNULL(BranchId, ''), ' ', '')) > 0 AND t.IsActive = 1
   ORDER BY t.BranchId, t.TerminalName;
  SET Rcode = 1, Rmessage = 'Terminal list';
END //

-- The terminals assigned to route RouteId.
CREATE OR REPLACE PROCEDURE transport.GetTerminalsByrouteId(IN RouteId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT t.TerminalId, t.TerminalName, t.Latitude, t.LongLatitude
    FROM transport.RouteTerminalRelation rt JOIN transport.TerminalMaster t ON t.TerminalId = rt.TerminalMasterId
   WHERE rt.RouteMasterId = RouteId AND rt.IsActive = 1
   ORDER BY t.PickTime, t.TerminalName;
  SET Rcode = 1, Rmessage = 'Terminal list';
END //

-- Sets the position of terminal TerminalId of route RouteId. Returns the route's terminals, then
-- the terminal that was set (empty when it is not on the route).
CREATE OR REPLACE PROCEDURE transport.UpdateTerminallatituteRecord(
  IN RouteId INT, IN TerminalId INT, IN Latidute VARCHAR(50), IN LongLatitude VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  UPDATE transport.TerminalMaster t
     JOIN transport.RouteTerminalRelation rt ON rt.TerminalMasterId = t.TerminalId AND rt.RouteMasterId = RouteId
     SET t.Latitude = Latidute, t.LongLatitude = LongLatitude, t.UpdatedOn = NOW()
   WHERE t.TerminalId = TerminalId;
  IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM transport.RouteTerminalRelation rt WHERE rt.RouteMasterId = RouteId AND rt.TerminalMasterId = TerminalId) THEN
    SET Rcode = 0, Rmessage = 'Terminal not found on the route';
  ELSE
    SET Rcode = 1, Rmessage = 'Terminal location updated successfully';
  END IF;
  SELECT t.TerminalId, t.TerminalName, t.Latitude, t.LongLatitude
    FROM transport.RouteTerminalRelation rt JOIN transport.TerminalMaster t ON t.TerminalId = rt.TerminalMasterId
   WHERE rt.RouteMasterId = RouteId AND rt.IsActive = 1
   ORDER BY t.PickTime, t.TerminalName;
  SELECT t.TerminalId, t.TerminalName, t.Latitude, t.LongLatitude
    FROM transport.RouteTerminalRelation rt JOIN transport.TerminalMaster t ON t.TerminalId = rt.TerminalMasterId
   WHERE rt.RouteMasterId = RouteId AND rt.TerminalMasterId = TerminalId;
END //

-- Action: SAVE assigns the terminals of TerminalMasterId ([{TerminalMasterId}]) to route
-- RouteMasterId in state IsActive, ACTIVEORDEACTVIVETERMINAL sets the state of those terminals on
-- the route, GET lists only. Returns the route's terminals, then the branch's active terminals
-- that are not on the route.
CREATE OR REPLACE PROCEDURE transport.AssignUnAssignTerminalToRoute(
  IN Action VARCHAR(40), IN Id INT, IN RouteMasterId INT, IN TerminalMasterId JSON, IN IsActive INT,
  IN CreatedBy INT, IN BranchId INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vBranchId INT DEFAULT (SELECT r.BranchId FROM transport.RouteMaster r WHERE r.RouteId = RouteMasterId);
  IF vBranchId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Route not found';
  ELSEIF Action = 'SAVE' OR Action = 'ACTIVEORDEACTVIVETERMINAL' THEN
    IF JSON_LENGTH(IFNULL(TerminalMasterId, '[]')) = 0 THEN
      SET Rcode = 0, Rmessage = 'No terminal selected';
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO transport.RouteTerminalRelation (BranchId, RouteMasterId, TerminalMasterId, IsActive, CreatedBy, IpAddress)
      SELECT vBranchId, RouteMasterId, t.TerminalId, IFNULL(IsActive, 1), CreatedBy, IpAddress
        FROM JSON_TABLE(TerminalMasterId, '$[*]' COLUMNS (TerminalMasterId INT PATH '$.TerminalMasterId')) j
        JOIN transport.TerminalMaster t ON t.TerminalId = j.TerminalMasterId AND t.BranchId = vBranchId
      ON DUPLICATE KEY UPDATE IsActive = VALUES(IsActive);
      SET Rcode = 1, Rmessage = 'Terminal assigned successfully';
    ELSE
      UPDATE transport.RouteTerminalRelation rt
        JOIN JSON_TABLE(TerminalMasterId, '$[*]' COLUMNS (TerminalMasterId INT PATH '$.TerminalMasterId')) j ON j.TerminalMasterId = rt.TerminalMasterId
         SET rt.IsActive = IFNULL(IsActive, 0)
       WHERE rt.RouteMasterId = RouteMasterId;
      SET Rcode = 1, Rmessage = 'Status changed successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Terminal list';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT rt.Id, rt.TerminalMasterId, t.TerminalName, rt.IsActive, t.FeeAmount
    FROM transport.RouteTerminalRelation rt JOIN transport.TerminalMaster t ON t.TerminalId = rt.TerminalMasterId
   WHERE rt.RouteMasterId = RouteMasterId
   ORDER BY t.TerminalName;
  SELECT t.TerminalId AS TerminalMasterId, t.TerminalName, t.IsActive, t.FeeAmount
    FROM transport.TerminalMaster t
   WHERE t.BranchId = vBranchId AND t.IsActive = 1
     AND NOT EXISTS (SELECT 1 FROM transport.RouteTerminalRelation rt WHERE rt.RouteMasterId = RouteMasterId AND rt.TerminalMasterId = t.TerminalId)
   ORDER BY t.TerminalName;
END //

-- ============================== Shifts ==============================
-- Action: SAVE adds shift ShiftName to BranchId (a second shift of the same name is refused),
-- UPDATE changes shift ShiftMasterId, CHANGESTATUS sets its IsActive; each then lists the
-- branch's shifts, as GET does.
CREATE OR REPLACE PROCEDURE transport.SaveUpdateGetShiftMaster(
  IN Action VARCHAR(30), IN ShiftMasterId INT, IN BranchId INT, IN ShiftName VARCHAR(100), IN CreatedBy VARCHAR(20),
  IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Shift list';
  IF Action = 'SAVE' OR Action = 'UPDATE' THEN
    IF IFNULL(TRIM(ShiftName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Shift name is required';
    ELSEIF EXISTS (SELECT 1 FROM transport.ShiftMaster s WHERE s.BranchId = BranchId AND s.ShiftName = TRIM(ShiftName)
                    AND (Action = 'SAVE' OR s.ShiftMasterId <> ShiftMasterId)) THEN
      SET Rcode = 0, Rmessage = 'Shift already exists';
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO transport.ShiftMaster (BranchId, ShiftName, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, TRIM(ShiftName), IFNULL(IsActive, 1), NULLIF(CreatedBy, ''), ipAddress);
      SET Rcode = 1, Rmessage = 'Shift saved successfully';
    ELSE
      UPDATE transport.ShiftMaster s SET s.ShiftName = TRIM(ShiftName), s.IsActive = IFNULL(IsActive, s.IsActive),
             s.UpdatedBy = NULLIF(CreatedBy, ''), s.UpdatedOn = NOW(), s.IpAddress = ipAddress
       WHERE s.ShiftMasterId = ShiftMasterId AND s.BranchId = BranchId;
      IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Shift not found';
      ELSE SET Rcode = 1, Rmessage = 'Shift updated successfully'; END IF;
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE transport.ShiftMaster s SET s.IsActive = IFNULL(IsActive, 0), s.UpdatedBy = NULLIF(CreatedBy, ''), s.UpdatedOn = NOW()
     WHERE s.ShiftMasterId = ShiftMasterId AND s.BranchId = BranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Shift not found';
    ELSE SET Rcode = 1, Rmessage = 'Status changed successfully'; END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT s.ShiftMasterId, s.BranchId, s.ShiftName, b.BranchName, s.IsActive
    FROM transport.ShiftMaster s LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
   WHERE s.BranchId = BranchId
   ORDER BY s.ShiftName;
END //
DELIMITER ;

DELIMITER //
-- ============================== Vehicles ==============================
-- Action: SAVE (any action other than those below) adds a vehicle to BranchId, UPDATE changes
-- vehicle TransportId, CHANGESTATUS sets its IsActive; each then lists the branch's vehicles
-- (of CompanyMasterId when given), as GET does.
CREATE OR REPLACE PROCEDURE transport.AddUpdateGetTransportMaster(
  IN TransportId INT, IN Action VARCHAR(30), IN TransportName VARCHAR(200), IN TransportNo VARCHAR(50),
  IN TransportType VARCHAR(100), IN TransportCompany VARCHAR(200), IN Fueltype VARCHAR(50), IN FueltypeId INT,
  IN ChesyNo VARCHAR(100), IN EngineNo VARCHAR(100), IN TierNo VARCHAR(100), IN PurchagingDate VARCHAR(30),
  IN Remarks VARCHAR(1000), IN CompanyMasterId INT, IN BranchId INT, IN IsActive INT, IN CreatedBy INT,
  IN ipAddress VARCHAR(50), IN ManufacturingDate VARCHAR(30), IN FirstregistrationDate VARCHAR(30),
  IN ClassOfvehicleId INT, IN ClassOfvehicle VARCHAR(100), IN Model VARCHAR(100), IN MeterReading VARCHAR(50),
  IN LastOwnerName VARCHAR(200), IN LastOwnerAddress VARCHAR(500), IN OwnerAadharNo VARCHAR(20),
  IN VehicalNeworOld VARCHAR(20), IN TransportTypeId INT, IN SeatingCapacity VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Transport list';
  IF Action = 'CHANGESTATUS' THEN
    UPDATE transport.TransportMaster t SET t.IsActive = IFNULL(IsActive, 0), t.UpdatedOn = NOW()
     WHERE t.TransportId = TransportId AND t.BranchId = BranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Transport not found';
    ELSE SET Rcode = 1, Rmessage = 'Status changed successfully'; END IF;
  ELSEIF Action <> 'GET' THEN
    IF IFNULL(TRIM(TransportName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Transport name is required';
    ELSEIF EXISTS (SELECT 1 FROM transport.TransportMaster t WHERE t.BranchId = BranchId AND t.TransportNo = TransportNo
                    AND IFNULL(TransportNo, '') <> '' AND (Action <> 'UPDATE' OR t.TransportId <> TransportId)) THEN
      SET Rcode = 0, Rmessage = 'Transport number already exists';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE transport.TransportMaster t SET t.TransportName = TRIM(TransportName), t.TransportNo = TransportNo, t.TransportType = TransportType,
             t.TransportCompany = TransportCompany, t.Fueltype = Fueltype, t.FueltypeId = IFNULL(FueltypeId, 0), t.ChesyNo = ChesyNo,
             t.EngineNo = EngineNo, t.TierNo = TierNo, t.PurchagingDate = transport.ToDate(PurchagingDate), t.Remarks = Remarks,
             t.CompanyMasterId = IFNULL(CompanyMasterId, 0), t.IsActive = IFNULL(IsActive, t.IsActive),
             t.ManufacturingDate = transport.ToDate(ManufacturingDate), t.FirstregistrationDate = transport.ToDate(FirstregistrationDate),
             t.ClassOfvehicleId = IFNULL(ClassOfvehicleId, 0), t.ClassOfvehicle = ClassOfvehicle, t.Model = Model,
             t.MeterReading = MeterReading, t.LastOwnerName = LastOwnerName, t.LastOwnerAddress = LastOwnerAddress,
             t.OwnerAadharNo = OwnerAadharNo, t.VehicalNeworOld = VehicalNeworOld, t.TransportTypeId = IFNULL(TransportTypeId, 0),
             t.SeatingCapacity = SeatingCapacity, t.UpdatedBy = CreatedBy, t.UpdatedOn = NOW(), t.IpAddress = ipAddress
       WHERE t.TransportId = TransportId AND t.BranchId = BranchId;
      IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Transport not found';
      ELSE SET Rcode = 1, Rmessage = 'Transport updated successfully'; END IF;
    ELSE
      INSERT INTO transport.TransportMaster (BranchId, CompanyMasterId, TransportName, TransportNo, TransportType, TransportTypeId,
             TransportCompany, Fueltype, FueltypeId, ChesyNo, EngineNo, TierNo, PurchagingDate, ManufacturingDate, FirstregistrationDate,
             ClassOfvehicleId, ClassOfvehicle, Model, MeterReading, LastOwnerName, LastOwnerAddress, OwnerAadharNo, VehicalNeworOld,
             SeatingCapacity, Remarks, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, IFNULL(CompanyMasterId, 0), TRIM(TransportName), TransportNo, TransportType, IFNULL(TransportTypeId, 0),
             TransportCompany, Fueltype, IFNULL(FueltypeId, 0), ChesyNo, EngineNo, TierNo, transport.ToDate(PurchagingDate),
             transport.ToDate(ManufacturingDate), transport.ToDate(FirstregistrationDate), IFNULL(ClassOfvehicleId, 0), ClassOfvehicle,
             Model, MeterReading, LastOwnerName, LastOwnerAddress, OwnerAadharNo, VehicalNeworOld, SeatingCapacity, Remarks,
             IFNULL(IsActive, 1), CreatedBy, ipAddress);
      SET Rcode = 1, Rmessage = 'Transport saved successfully';
    END IF;
  END IF;
  SELECT t.BranchId, b.BranchName, t.CompanyMasterId, CAST(NULL AS CHAR) AS CompanyName, t.TransportId, t.TransportName, t.TransportNo,
         t.TransportType, t.TransportCompany, t.Fueltype, t.FueltypeId, t.ChesyNo, t.EngineNo, t.TierNo, t.Remarks, t.IsActive,
         t.UploadDate, t.ClassOfvehicleId, t.ClassOfvehicle, t.Model, t.MeterReading, t.LastOwnerName, t.LastOwnerAddress,
         t.OwnerAadharNo, t.VehicalNeworOld, t.TransportTypeId, t.SeatingCapacity, t.PurchagingDate, t.ManufacturingDate, t.FirstregistrationDate
    FROM transport.TransportMaster t LEFT JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
   WHERE t.BranchId = BranchId AND (IFNULL(CompanyMasterId, 0) = 0 OR t.CompanyMasterId = CompanyMasterId)
   ORDER BY t.TransportName;
END //

-- The active vehicles of BranchId.
CREATE OR REPLACE PROCEDURE transport.GetTransportNameAndId(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT t.TransportId, t.TransportName FROM transport.TransportMaster t
   WHERE t.BranchId = BranchId AND t.IsActive = 1 ORDER BY t.TransportName;
  SET Rcode = 1, Rmessage = 'Transport list';
END //

-- The vehicles of BranchId (of CompanyMasterId when given) with the driver and route of their
-- active rounds and whether they reported a position in the last 15 minutes.
CREATE OR REPLACE PROCEDURE transport.GetBusStatusByBranchId(IN BranchId INT, IN CompanyMasterId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT t.BranchId, b.BranchName, t.CompanyMasterId, CAST(NULL AS CHAR) AS CompanyName, t.TransportId, t.TransportName, t.TransportNo,
         t.TransportType, t.TransportCompany, t.Fueltype, t.FueltypeId, t.ChesyNo, t.EngineNo, t.TierNo, t.Remarks, t.IsActive,
         t.UploadDate, t.ClassOfvehicleId, t.ClassOfvehicle, t.Model, t.MeterReading, t.LastOwnerName, t.LastOwnerAddress,
         t.OwnerAadharNo, t.VehicalNeworOld, t.TransportTypeId, t.SeatingCapacity, t.PurchagingDate, t.ManufacturingDate, t.FirstregistrationDate,
         (SELECT GROUP_CONCAT(DISTINCT s.StaffName ORDER BY s.StaffName SEPARATOR ', ')
            FROM transport.TransportRouteShiftRelation x
            JOIN transport.TransportShiftRouteStaffRelation sr ON sr.TransportShiftRouteRelationId = x.Id AND sr.IsActive = 1
            JOIN dbo.StaffMaster s ON s.StaffMasterId = sr.DriverId
           WHERE x.TransportId = t.TransportId AND x.IsActive = 1) AS AssignedDriver,
         (SELECT GROUP_CONCAT(DISTINCT r.RouteName ORDER BY r.RouteName SEPARATOR ', ')
            FROM transport.TransportRouteShiftRelation x JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
           WHERE x.TransportId = t.TransportId AND x.IsActive = 1) AS AssignedRoute,
         IF(EXISTS (SELECT 1 FROM transport.TransportRouteShiftRelation x
                      JOIN transport.TransportLiveLocation l ON l.TRSRoundId = x.Id
                     WHERE x.TransportId = t.TransportId AND l.UploadDate >= NOW() - INTERVAL 15 MINUTE), 'Running', 'Not Running') AS CurrentStatus
    FROM transport.TransportMaster t LEFT JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
   WHERE t.BranchId = BranchId AND (IFNULL(CompanyMasterId, 0) = 0 OR t.CompanyMasterId = CompanyMasterId)
   ORDER BY t.TransportName;
  SET Rcode = 1, Rmessage = 'Bus status';
END //

-- ============================== Rounds (vehicle + route + shift) ==============================
-- Action: SAVE puts vehicle TransportId on each route of RouteIdList ([{RouteId}]) in shift
-- ShiftId, as its next round (a route the vehicle already runs in the shift is skipped);
-- ASSIGNUNASSIGN sets IsActive of round Id; GET lists. Returns the rounds of BranchId (of
-- TransportId and ShiftId when given), then the branch's active routes that the vehicle does
-- not run in the shift.
CREATE OR REPLACE PROCEDURE transport.SaveActiveDeActiveTransportRouteShiftRelation(
  IN Action VARCHAR(30), IN Id INT, IN TransportId INT, IN RouteIdList JSON, IN ShiftId INT, IN IsActive INT,
  IN CreatedBy INT, IN BranchId INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE i INT DEFAULT 0;
  DECLARE vRouteId INT;
  DECLARE vAdded INT DEFAULT 0;
  SET Rcode = 1, Rmessage = 'Round list';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM transport.TransportMaster t WHERE t.TransportId = TransportId AND t.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Transport not found';
    ELSEIF NOT EXISTS (SELECT 1 FROM transport.ShiftMaster s WHERE s.ShiftMasterId = ShiftId AND s.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Shift not found';
    ELSE
      WHILE i < JSON_LENGTH(IFNULL(RouteIdList, '[]')) DO
        SET vRouteId = JSON_VALUE(RouteIdList, CONCAT('$[', i, '].RouteId'));
        IF EXISTS (SELECT 1 FROM transport.RouteMaster r WHERE r.RouteId = vRouteId AND r.BranchId = BranchId)
           AND NOT EXISTS (SELECT 1 FROM transport.TransportRouteShiftRelation x WHERE x.TransportId = TransportId AND x.ShiftId = ShiftId
                            AND x.RouteId = vRouteId AND x.IsActive = 1) THEN
          INSERT INTO transport.TransportRouteShiftRelation (BranchId, TransportId, RouteId, ShiftId, RoundNo, IsActive, CreatedBy, IpAddress)
          SELECT BranchId, TransportId, vRouteId, ShiftId, IFNULL(MAX(x.RoundNo), 0) + 1, IFNULL(IsActive, 1), CreatedBy, IpAddress
            FROM transport.TransportRouteShiftRelation x WHERE x.TransportId = TransportId AND x.ShiftId = ShiftId;
          SET vAdded = vAdded + 1;
        END IF;
        SET i = i + 1;
      END WHILE;
      IF vAdded = 0 THEN SET Rcode = 0, Rmessage = 'No new route to assign';
      ELSE SET Rcode = 1, Rmessage = CONCAT(vAdded, ' route(s) assigned successfully'); END IF;
    END IF;
  ELSEIF Action = 'ASSIGNUNASSIGN' THEN
    UPDATE transport.TransportRouteShiftRelation x SET x.IsActive = IFNULL(IsActive, 0) WHERE x.Id = Id AND x.BranchId = BranchId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM transport.TransportRouteShiftRelation x WHERE x.Id = Id AND x.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Round not found';
    ELSE SET Rcode = 1, Rmessage = 'Status changed successfully'; END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT x.Id, x.TransportId, x.RouteId, x.ShiftId, x.RoundNo, t.TransportName, r.RouteName, s.ShiftName, x.IsActive
    FROM transport.TransportRouteShiftRelation x
    JOIN transport.TransportMaster t ON t.TransportId = x.TransportId
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN transport.ShiftMaster s ON s.ShiftMasterId = x.ShiftId
   WHERE x.BranchId = BranchId AND (IFNULL(TransportId, 0) = 0 OR x.TransportId = TransportId) AND (IFNULL(ShiftId, 0) = 0 OR x.ShiftId = ShiftId)
   ORDER BY t.TransportName, s.ShiftName, x.RoundNo;
  SELECT r.RouteId AS RouteMasterId, r.RouteName, r.FeeAmount
    FROM transport.RouteMaster r
   WHERE r.BranchId = BranchId AND r.IsActive = 1
     AND NOT EXISTS (SELECT 1 FROM transport.TransportRouteShiftRelation x WHERE x.RouteId = r.RouteId AND x.TransportId = TransportId
                      AND x.ShiftId = ShiftId AND x.IsActive = 1)
   ORDER BY r.RouteName;
END //

-- The active rounds of BranchId as "vehicle - shift - route - Round n".
CREATE OR REPLACE PROCEDURE transport.GetTransportShiftRouteWithRoundNo(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT x.Id, CONCAT(t.TransportName, ' - ', s.ShiftName, ' - ', r.RouteName, ' - Round ', x.RoundNo) AS TSRWithRoundNo
    FROM transport.TransportRouteShiftRelation x
    JOIN transport.TransportMaster t ON t.TransportId = x.TransportId
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN transport.ShiftMaster s ON s.ShiftMasterId = x.ShiftId
   WHERE x.BranchId = BranchId AND x.IsActive = 1
   ORDER BY t.TransportName, s.ShiftName, x.RoundNo;
  SET Rcode = 1, Rmessage = 'Round list';
END //

-- The rounds of vehicle TransportId.
CREATE OR REPLACE PROCEDURE transport.GetTransportRoundByTransportId(IN TransportId VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT x.TransportId, t.TransportName, x.RouteId, r.RouteName, x.ShiftId AS ShiftMasterId, s.ShiftName, x.RoundNo,
         x.Id AS TransportRouteShiftRelationId
    FROM transport.TransportRouteShiftRelation x
    JOIN transport.TransportMaster t ON t.TransportId = x.TransportId
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN transport.ShiftMaster s ON s.ShiftMasterId = x.ShiftId
   WHERE x.TransportId = TransportId AND x.IsActive = 1
   ORDER BY s.ShiftName, x.RoundNo;
  SET Rcode = 1, Rmessage = 'Round list';
END //

-- The active rounds that staff member StaffId drives or conducts.
CREATE OR REPLACE PROCEDURE transport.GetTransportByStaffId(IN StaffId VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT x.TransportId, t.TransportName, x.RouteId, r.RouteName, x.ShiftId AS ShiftMasterId, s.ShiftName, x.RoundNo,
         x.Id AS TransportRouteShiftRelationId, sr.Id AS TtransportShiftRouteStaffId
    FROM transport.TransportShiftRouteStaffRelation sr
    JOIN transport.TransportRouteShiftRelation x ON x.Id = sr.TransportShiftRouteRelationId AND x.IsActive = 1
    JOIN transport.TransportMaster t ON t.TransportId = x.TransportId
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN transport.ShiftMaster s ON s.ShiftMasterId = x.ShiftId
   WHERE sr.IsActive = 1 AND (sr.DriverId = StaffId OR sr.ConductorId = StaffId)
   ORDER BY s.ShiftName, x.RoundNo;
  SET Rcode = 1, Rmessage = 'Round list';
END //

-- The active rounds of BranchId with their driver and conductor (0 when none) and whether the
-- vehicle reported a position in the last 15 minutes.
CREATE OR REPLACE PROCEDURE transport.GettransportWithRouteShiftByBranchId(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT x.TransportId, t.TransportName, x.RouteId, r.RouteName, x.ShiftId AS ShiftMasterId, s.ShiftName, x.RoundNo,
         x.Id AS TransportRouteShiftRelationId, IFNULL(sr.Id, 0) AS TtransportShiftRouteStaffId,
         IF(EXISTS (SELECT 1 FROM transport.TransportLiveLocation l WHERE l.TRSRoundId = x.Id AND l.UploadDate >= NOW() - INTERVAL 15 MINUTE),
            'Running', 'Not Running') AS TransportStatus,
         IFNULL(sr.DriverId, 0) AS DriverId, IFNULL(sr.ConductorId, 0) AS ConductorId
    FROM transport.TransportRouteShiftRelation x
    JOIN transport.TransportMaster t ON t.TransportId = x.TransportId
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN transport.ShiftMaster s ON s.ShiftMasterId = x.ShiftId
    LEFT JOIN transport.TransportShiftRouteStaffRelation sr ON sr.TransportShiftRouteRelationId = x.Id AND sr.IsActive = 1
   WHERE x.BranchId = BranchId AND x.IsActive = 1
   ORDER BY t.TransportName, s.ShiftName, x.RoundNo;
  SET Rcode = 1, Rmessage = 'Round list';
END //

-- The terminals of the route of round TransportShiftRouteRoundRelationId.
CREATE OR REPLACE PROCEDURE transport.GetTerminalNameTransportWise(IN TransportShiftRouteRoundRelationId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT t.TerminalId, t.TerminalName, rt.RouteMasterId
    FROM transport.TransportRouteShiftRelation x
    JOIN transport.RouteTerminalRelation rt ON rt.RouteMasterId = x.RouteId AND rt.IsActive = 1
    JOIN transport.TerminalMaster t ON t.TerminalId = rt.TerminalMasterId
   WHERE x.Id = TransportShiftRouteRoundRelationId
   ORDER BY t.PickTime, t.TerminalName;
  SET Rcode = 1, Rmessage = 'Terminal list';
END //

-- The terminals of the route of round TrasportRelationId (of BranchId), with the round's pick-up
-- time of each where one is set.
CREATE OR REPLACE PROCEDURE transport.GetTerminalNameTRSrelationWise(IN BranchId INT, IN TrasportRelationId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT t.TerminalId, t.TerminalName, rt.RouteMasterId, x.Id AS TransportShiftRouteRelationId,
         tr.TerminalRelationId, IFNULL(tr.PickUpTime, t.PickTime) AS PickUpTime, t.DropTime, t.Latitude, t.LongLatitude
    FROM transport.TransportRouteShiftRelation x
    JOIN transport.RouteTerminalRelation rt ON rt.RouteMasterId = x.RouteId AND rt.IsActive = 1
    JOIN transport.TerminalMaster t ON t.TerminalId = rt.TerminalMasterId
    LEFT JOIN transport.TransportShiftRoundTerminalRelation tr ON tr.TransportShiftRouteRoundRelationId = x.Id AND tr.TerminalId = t.TerminalId AND tr.IsActive = 1
   WHERE x.Id = TrasportRelationId AND x.BranchId = BranchId
   ORDER BY IFNULL(tr.PickUpTime, t.PickTime), t.TerminalName;
  SET Rcode = 1, Rmessage = 'Terminal list';
END //

-- Action: SAVE sets the pick-up time of terminal TerminalId on round
-- TransportShiftRouteRoundRelationId (terminal relation TerminalRelationId when given; a terminal
-- already on the round is updated), DELETE removes terminal relation TerminalRelationId, GET
-- lists. Returns the round's terminals in pick-up order.
CREATE OR REPLACE PROCEDURE transport.sp_SaveTransportShiftRoundTerminalRelation(
  IN Action VARCHAR(30), IN TransportShiftRouteRoundRelationId VARCHAR(20), IN BranchId VARCHAR(20), IN TerminalId VARCHAR(20),
  IN TerminalRelationId VARCHAR(20), IN PickUpTime VARCHAR(20), IN IsActive VARCHAR(20), IN CreatedBy VARCHAR(20),
  IN CreatedOn VARCHAR(30), IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vRound INT DEFAULT NULLIF(TransportShiftRouteRoundRelationId, '');
  DECLARE vRelation INT DEFAULT IFNULL(NULLIF(TerminalRelationId, ''), 0);
  SET Rcode = 1, Rmessage = 'Terminal timing list';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM transport.TransportRouteShiftRelation x WHERE x.Id = vRound) THEN
      SET Rcode = 0, Rmessage = 'Round not found';
    ELSEIF NOT EXISTS (SELECT 1 FROM transport.TerminalMaster t WHERE t.TerminalId = NULLIF(TerminalId, '')) THEN
      SET Rcode = 0, Rmessage = 'Terminal not found';
    ELSE
      IF vRelation = 0 THEN
        SET vRelation = IFNULL((SELECT tr.TerminalRelationId FROM transport.TransportShiftRoundTerminalRelation tr
                                 WHERE tr.TransportShiftRouteRoundRelationId = vRound AND tr.TerminalId = TerminalId LIMIT 1), 0);
      END IF;
      IF vRelation = 0 THEN
        INSERT INTO transport.TransportShiftRoundTerminalRelation (TransportShiftRouteRoundRelationId, BranchId, TerminalId, PickUpTime, IsActive, CreatedBy, CreatedOn, IpAddress)
        VALUES (vRound, NULLIF(BranchId, ''), TerminalId, PickUpTime, IF(IFNULL(IsActive, '') = '', 1, transport.ActiveFlag(IsActive)),
                NULLIF(CreatedBy, ''), IFNULL(STR_TO_DATE(NULLIF(CreatedOn, ''), '%Y-%m-%d %H:%i:%s'), NOW()), IpAddress);
      ELSE
        UPDATE transport.TransportShiftRoundTerminalRelation tr SET tr.TerminalId = TerminalId, tr.PickUpTime = PickUpTime,
               tr.IsActive = IF(IFNULL(IsActive, '') = '', tr.IsActive, transport.ActiveFlag(IsActive)), tr.IpAddress = IpAddress
         WHERE tr.TerminalRelationId = vRelation;
      END IF;
      SET Rcode = 1, Rmessage = 'Terminal timing saved successfully';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    SET vRound = (SELECT tr.TransportShiftRouteRoundRelationId FROM transport.TransportShiftRoundTerminalRelation tr WHERE tr.TerminalRelationId = vRelation);
    DELETE tr FROM transport.TransportShiftRoundTerminalRelation tr WHERE tr.TerminalRelationId = vRelation;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Terminal timing not found';
    ELSE SET Rcode = 1, Rmessage = 'Terminal timing deleted successfully'; END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT tr.TerminalRelationId, tr.TransportShiftRouteRoundRelationId, t.TerminalName, tr.PickUpTime
    FROM transport.TransportShiftRoundTerminalRelation tr JOIN transport.TerminalMaster t ON t.TerminalId = tr.TerminalId
   WHERE tr.TransportShiftRouteRoundRelationId = vRound AND tr.IsActive = 1
   ORDER BY tr.PickUpTime, t.TerminalName;
END //

-- Action: SAVE makes DriverId and ConductorId the staff of round TransportShiftRouteRelationId
-- (in state IsActive; an active assignment ends the round's earlier ones), ACTIVEDEACTIVE sets
-- IsActive of assignment Id, GET lists. Returns the assignments of BranchId (of the round when
-- given).
CREATE OR REPLACE PROCEDURE transport.SaveActiveDeActiveTransportShiftRouteStaffRelation(
  IN Action VARCHAR(30), IN Id VARCHAR(20), IN TransportShiftRouteRelationId VARCHAR(20), IN BranchId INT, IN DriverId INT,
  IN ConductorId INT, IN CreatedBy INT, IN IsActive INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vRound INT DEFAULT IFNULL(NULLIF(TransportShiftRouteRelationId, ''), 0);
  SET Rcode = 1, Rmessage = 'Staff list';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM transport.TransportRouteShiftRelation x WHERE x.Id = vRound AND x.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Round not found';
    ELSEIF IFNULL(DriverId, 0) = 0 OR NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = DriverId AND s.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Driver not found';
    ELSE
      IF IFNULL(IsActive, 1) = 1 THEN
        UPDATE transport.TransportShiftRouteStaffRelation sr SET sr.IsActive = 0 WHERE sr.TransportShiftRouteRelationId = vRound;
      END IF;
      INSERT INTO transport.TransportShiftRouteStaffRelation (BranchId, TransportShiftRouteRelationId, DriverId, ConductorId, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, vRound, DriverId, NULLIF(ConductorId, 0), IFNULL(IsActive, 1), CreatedBy, IpAddress);
      SET Rcode = 1, Rmessage = 'Staff assigned successfully';
    END IF;
  ELSEIF Action = 'ACTIVEDEACTIVE' THEN
    UPDATE transport.TransportShiftRouteStaffRelation sr SET sr.IsActive = IFNULL(IsActive, 0) WHERE sr.Id = NULLIF(Id, '') AND sr.BranchId = BranchId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM transport.TransportShiftRouteStaffRelation sr WHERE sr.Id = NULLIF(Id, '') AND sr.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Assignment not found';
    ELSE SET Rcode = 1, Rmessage = 'Status changed successfully'; END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT IFNULL(sr.DriverId, 0) AS DriverId, IFNULL(sr.ConductorId, 0) AS ConductorId, sr.Id, d.StaffName AS DriverName, d.MobileNo1 AS DriverMobileNo,
         c.StaffName AS ConductorName, c.MobileNo1 AS ConductorMobileNo, t.TransportName, s.ShiftName, r.RouteName, x.RoundNo, sr.IsActive
    FROM transport.TransportShiftRouteStaffRelation sr
    JOIN transport.TransportRouteShiftRelation x ON x.Id = sr.TransportShiftRouteRelationId
    JOIN transport.TransportMaster t ON t.TransportId = x.TransportId
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN transport.ShiftMaster s ON s.ShiftMasterId = x.ShiftId
    LEFT JOIN dbo.StaffMaster d ON d.StaffMasterId = sr.DriverId
    LEFT JOIN dbo.StaffMaster c ON c.StaffMasterId = sr.ConductorId
   WHERE sr.BranchId = BranchId AND (vRound = 0 OR sr.TransportShiftRouteRelationId = vRound)
   ORDER BY sr.IsActive DESC, t.TransportName, x.RoundNo, sr.Id DESC;
END //
DELIMITER ;

DELIMITER //
-- ============================== Students of a round ==============================
-- Action: SAVE puts the students of StudentList ([{StudentId}]) on round
-- TransportShiftRouteRelationId (in state IsActive; one already on it is skipped), SAVEWITHOUTCLASS
-- does the same for students of BranchId of any class, ACTIVEDEACTIVE sets IsActive of the
-- assignments of IdList ([{Id}]), DELETE removes them, GET and NOTASSIGN list. Returns the
-- round's students (of ClassId and SectionId when given), then the students of that class and
-- section (of the round's branch) who are not on the round; for NOTASSIGN those on no active
-- round at all.
CREATE OR REPLACE PROCEDURE transport.SaveAssignUnAssignTransportShiftRouteStudentRelation(
  IN Action VARCHAR(30), IN IdList JSON, IN StudentList JSON, IN TransportShiftRouteRelationId VARCHAR(20), IN BranchId INT,
  IN ClassId INT, IN SectionId INT, IN CreatedBy INT, IN IsActive INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vRound INT DEFAULT IFNULL(NULLIF(TransportShiftRouteRelationId, ''), 0);
  DECLARE vBranchId INT DEFAULT (SELECT x.BranchId FROM transport.TransportRouteShiftRelation x WHERE x.Id = vRound);
  SET Rcode = 1, Rmessage = 'Student list';
  IF Action IN ('SAVE', 'SAVEWITHOUTCLASS') THEN
    IF vBranchId IS NULL THEN
      SET Rcode = 0, Rmessage = 'Round not found';
    ELSEIF JSON_LENGTH(IFNULL(StudentList, '[]')) = 0 THEN
      SET Rcode = 0, Rmessage = 'No student selected';
    ELSE
      INSERT INTO transport.TransportShiftRouteStudentRelation (BranchId, TransportShiftRouteRelationId, StudentId, IsActive, CreatedBy, IpAddress)
      SELECT vBranchId, vRound, s.StudentMasterId, IFNULL(IsActive, 1), CreatedBy, IpAddress
        FROM JSON_TABLE(StudentList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) j
        JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId AND s.BranchId = vBranchId
       WHERE NOT EXISTS (SELECT 1 FROM transport.TransportShiftRouteStudentRelation sr
                          WHERE sr.TransportShiftRouteRelationId = vRound AND sr.StudentId = s.StudentMasterId);
      SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' student(s) assigned successfully');
    END IF;
  ELSEIF Action IN ('ACTIVEDEACTIVE', 'DELETE') THEN
    IF JSON_LENGTH(IFNULL(IdList, '[]')) = 0 THEN
      SET Rcode = 0, Rmessage = 'No student selected';
    ELSEIF Action = 'DELETE' THEN
      DELETE sr FROM transport.TransportShiftRouteStudentRelation sr
        JOIN JSON_TABLE(IdList, '$[*]' COLUMNS (Id INT PATH '$.Id')) j ON j.Id = sr.Id;
      SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' student(s) removed successfully');
    ELSE
      UPDATE transport.TransportShiftRouteStudentRelation sr
        JOIN JSON_TABLE(IdList, '$[*]' COLUMNS (Id INT PATH '$.Id')) j ON j.Id = sr.Id
         SET sr.IsActive = IFNULL(IsActive, 0);
      SET Rcode = 1, Rmessage = 'Status changed successfully';
    END IF;
  ELSEIF Action NOT IN ('GET', 'NOTASSIGN') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.RollNo, s.AdmissionNumber, s.MobileNo1, s.MobileNo2, s.AddressLine1,
         c.ClassName, sec.SectionName, sr.Id, t.TransportName, sh.ShiftName, r.RouteName, sr.IsActive, x.RoundNo
    FROM transport.TransportShiftRouteStudentRelation sr
    JOIN transport.TransportRouteShiftRelation x ON x.Id = sr.TransportShiftRouteRelationId
    JOIN transport.TransportMaster t ON t.TransportId = x.TransportId
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN transport.ShiftMaster sh ON sh.ShiftMasterId = x.ShiftId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sr.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE sr.TransportShiftRouteRelationId = vRound AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
     AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
   ORDER BY c.ClassName, sec.SectionName, s.StudentName;
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.RollNo, s.AdmissionNumber, s.MobileNo1, s.MobileNo2, s.AddressLine1,
         c.ClassName, sec.SectionName
    FROM dbo.StudentMaster s
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.BranchId = IFNULL(vBranchId, BranchId) AND s.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND NOT EXISTS (SELECT 1 FROM transport.TransportShiftRouteStudentRelation sr
                      WHERE sr.StudentId = s.StudentMasterId
                        AND IF(Action = 'NOTASSIGN', sr.IsActive = 1, sr.TransportShiftRouteRelationId = vRound))
   ORDER BY c.ClassName, sec.SectionName, s.StudentName;
END //

-- The students of BranchId who board at terminal TerminalID (of ClassId and SectionId when given).
CREATE OR REPLACE PROCEDURE transport.GetStudentListTerminalWise(
  IN BranchId INT, IN TerminalID INT, IN ClassId INT, IN SectionId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT DISTINCT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.RollNo, s.AdmissionNumber, s.MobileNo1, s.MobileNo2,
         s.AddressLine1, c.ClassName, sec.SectionName
    FROM transport.TransportShiftRouteStudentRelation sr
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sr.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE sr.BranchId = BranchId AND sr.TerminalId = TerminalID AND sr.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
   ORDER BY s.StudentName;
  SET Rcode = 1, Rmessage = 'Student list';
END //

-- The students of BranchId on the active rounds of route RouteId.
CREATE OR REPLACE PROCEDURE transport.GetStudentByRouteId(IN RouteId INT, IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT DISTINCT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MobileNo1, s.MobileNo2, s.AdmissionNumber, s.RollNo,
         s.ImagePath, s.AddressLine1, c.ClassName, sec.SectionName, r.RouteId, r.RouteName
    FROM transport.TransportRouteShiftRelation x
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN transport.TransportShiftRouteStudentRelation sr ON sr.TransportShiftRouteRelationId = x.Id AND sr.IsActive = 1
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sr.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE x.RouteId = RouteId AND x.BranchId = BranchId AND x.IsActive = 1
   ORDER BY s.StudentName;
  SET Rcode = 1, Rmessage = 'Student list';
END //

-- The active students of round TransportShiftRouteRelationId of BranchId.
CREATE OR REPLACE PROCEDURE transport.GetStudentByRoundId(IN TransportShiftRouteRelationId INT, IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MobileNo1, s.MobileNo2, s.AdmissionNumber, s.RollNo,
         s.ImagePath, s.AddressLine1, c.ClassName, sec.SectionName, r.RouteId, r.RouteName
    FROM transport.TransportRouteShiftRelation x
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN transport.TransportShiftRouteStudentRelation sr ON sr.TransportShiftRouteRelationId = x.Id AND sr.IsActive = 1
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sr.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE x.Id = TransportShiftRouteRelationId AND x.BranchId = BranchId
   ORDER BY s.StudentName;
  SET Rcode = 1, Rmessage = 'Student list';
END //

-- Boards the students of tvp ([{studentId, MonthId}]) at terminal TerminalId on round TRSRoundId
-- (putting them on the round when they are not), and sets their transport fee of each month
-- (route RouteMasterId, terminal TerminalId, TransportFeeType). Returns the terminal.
CREATE OR REPLACE PROCEDURE fee.StudentTransportFeeSettingProc(
  IN tvp JSON, IN TerminalId INT, IN TRSRoundId INT, IN BranchId INT, IN TransportFeeType INT, IN IsActive INT,
  IN RouteMasterId INT, IN ipAddress VARCHAR(50), IN CreatedBy INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM transport.TerminalMaster t WHERE t.TerminalId = TerminalId AND t.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Terminal not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM transport.TransportRouteShiftRelation x WHERE x.Id = TRSRoundId AND x.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Round not found';
  ELSEIF JSON_LENGTH(IFNULL(tvp, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No student selected';
  ELSE
    INSERT INTO transport.TransportShiftRouteStudentRelation (BranchId, TransportShiftRouteRelationId, StudentId, TerminalId, IsActive, CreatedBy, IpAddress)
    SELECT DISTINCT BranchId, TRSRoundId, s.StudentMasterId, TerminalId, IFNULL(IsActive, 1), CreatedBy, ipAddress
      FROM JSON_TABLE(tvp, '$[*]' COLUMNS (StudentId INT PATH '$.studentId')) j
      JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId AND s.BranchId = BranchId
     WHERE NOT EXISTS (SELECT 1 FROM transport.TransportShiftRouteStudentRelation sr
                        WHERE sr.TransportShiftRouteRelationId = TRSRoundId AND sr.StudentId = s.StudentMasterId);
    UPDATE transport.TransportShiftRouteStudentRelation sr
      JOIN JSON_TABLE(tvp, '$[*]' COLUMNS (StudentId INT PATH '$.studentId')) j ON j.StudentId = sr.StudentId
       SET sr.TerminalId = TerminalId, sr.IsActive = IFNULL(IsActive, sr.IsActive)
     WHERE sr.TransportShiftRouteRelationId = TRSRoundId;
    INSERT INTO fee.StudentTransportFeeSetting (BranchId, StudentId, MonthId, TransportFeeType, RouteId, TerminalId, CreatedBy)
    SELECT BranchId, s.StudentMasterId, j.MonthId, TransportFeeType, RouteMasterId, TerminalId, CreatedBy
      FROM JSON_TABLE(tvp, '$[*]' COLUMNS (StudentId INT PATH '$.studentId', MonthId INT PATH '$.MonthId')) j
      JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId AND s.BranchId = BranchId
     WHERE j.MonthId IS NOT NULL
    ON DUPLICATE KEY UPDATE TransportFeeType = VALUES(TransportFeeType), RouteId = VALUES(RouteId), TerminalId = VALUES(TerminalId);
    UPDATE dbo.StudentMaster s JOIN JSON_TABLE(tvp, '$[*]' COLUMNS (StudentId INT PATH '$.studentId')) j ON j.StudentId = s.StudentMasterId
       SET s.RouteId = RouteMasterId WHERE s.BranchId = BranchId AND IFNULL(RouteMasterId, 0) > 0;
    SET Rcode = 1, Rmessage = 'Terminal assigned successfully';
  END IF;
  SELECT t.TerminalId, t.TerminalName FROM transport.TerminalMaster t WHERE t.TerminalId = TerminalId AND t.BranchId = BranchId;
END //

-- The terminals of the active rounds of student StudentId (in shift ShiftName when given), in
-- pick-up order, with the round's driver, the time the vehicle reached each terminal today and
-- the delay against the set time, the vehicle's last distance and terminal, the student's own
-- terminal and whether the vehicle is running.
CREATE OR REPLACE PROCEDURE transport.sp_GetTerminalListByStudentId(IN StudentId INT, IN ShiftName VARCHAR(100), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT q.*, IF(q.ArrivalTime = '', '', CAST(TIMESTAMPDIFF(MINUTE, CONCAT(CURDATE(), ' ', q.RegularTime), CONCAT(CURDATE(), ' ', q.ArrivalTime)) AS CHAR)) AS DelayMinTime
    FROM (
  SELECT tr.TerminalRelationId AS Id, x.Id AS TransportShiftRouteRelationId, sr.StudentId, x.RouteId, x.ShiftId, tr.TerminalId AS TerminalMasterId,
         sh.ShiftName, r.RouteName, t.TerminalName, IFNULL(tr.PickUpTime, '') AS RegularTime,
         IFNULL((SELECT DATE_FORMAT(MIN(l.UploadDate), '%H:%i') FROM transport.TransportLiveLocation l
                  WHERE l.TRSRoundId = x.Id AND DATE(l.UploadDate) = CURDATE()
                    AND transport.IsNear(l.Latitude, l.LongLatitude, t.Latitude, t.LongLatitude) = 1), '') AS ArrivalTime,
         IFNULL(st.DriverId, 0) AS DriverId, d.StaffName AS DriverName, d.MobileNo1 AS DriverNo, d.MobileNo2 AS DriverNo2,
         (SELECT l.Distance FROM transport.TransportLiveLocation l WHERE l.TRSRoundId = x.Id AND DATE(l.UploadDate) = CURDATE()
           ORDER BY l.UploadDate DESC, l.Id DESC LIMIT 1) AS Distance,
         (SELECT ct.TerminalName FROM transport.TransportShiftRoundTerminalRelation ctr JOIN transport.TerminalMaster ct ON ct.TerminalId = ctr.TerminalId
           WHERE ctr.TerminalRelationId = transport.LastReachedTerminal(x.Id)) AS CurrentTerminal,
         (SELECT mt.TerminalName FROM transport.TerminalMaster mt WHERE mt.TerminalId = sr.TerminalId) AS StudentTerminalName,
         IF(EXISTS (SELECT 1 FROM transport.TransportLiveLocation l WHERE l.TRSRoundId = x.Id AND l.UploadDate >= NOW() - INTERVAL 15 MINUTE),
            'Running', 'Not Running') AS BusStatus
    FROM transport.TransportShiftRouteStudentRelation sr
    JOIN transport.TransportRouteShiftRelation x ON x.Id = sr.TransportShiftRouteRelationId AND x.IsActive = 1
    JOIN transport.ShiftMaster sh ON sh.ShiftMasterId = x.ShiftId
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN transport.TransportShiftRoundTerminalRelation tr ON tr.TransportShiftRouteRoundRelationId = x.Id AND tr.IsActive = 1
    JOIN transport.TerminalMaster t ON t.TerminalId = tr.TerminalId
    LEFT JOIN transport.TransportShiftRouteStaffRelation st ON st.TransportShiftRouteRelationId = x.Id AND st.IsActive = 1
    LEFT JOIN dbo.StaffMaster d ON d.StaffMasterId = st.DriverId
   WHERE sr.StudentId = StudentId AND sr.IsActive = 1 AND (IFNULL(ShiftName, '') = '' OR sh.ShiftName = ShiftName)
    ) q
   ORDER BY q.TransportShiftRouteRelationId, q.RegularTime;
  SET Rcode = 1, Rmessage = 'Terminal list';
END //

-- ============================== Live location ==============================
-- Action: ADD records a position of round TRSRoundId and sets Reached to 1 when it is at a
-- terminal of the round that the previous position was not at; GET only lists. Returns the
-- round's positions of today.
CREATE OR REPLACE PROCEDURE transport.AddGetTransportLiveLocation(
  IN Action VARCHAR(20), IN TRSRoundId INT, IN Latitude VARCHAR(50), IN LongLatitude VARCHAR(50), IN Distance VARCHAR(50),
  IN CreatedBY VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT, OUT Reached INT)
BEGIN
  DECLARE vBefore INT;
  SET Reached = 0, Rcode = 1, Rmessage = 'Location list';
  IF NOT EXISTS (SELECT 1 FROM transport.TransportRouteShiftRelation x WHERE x.Id = TRSRoundId) THEN
    SET Rcode = 0, Rmessage = 'Round not found';
  ELSEIF Action = 'ADD' THEN
    IF IFNULL(Latitude, '') = '' OR IFNULL(LongLatitude, '') = '' THEN
      SET Rcode = 0, Rmessage = 'Location is required';
    ELSE
      SET vBefore = (SELECT tr.TerminalRelationId
                       FROM transport.TransportLiveLocation l
                       JOIN transport.TransportShiftRoundTerminalRelation tr ON tr.TransportShiftRouteRoundRelationId = l.TRSRoundId AND tr.IsActive = 1
                       JOIN transport.TerminalMaster t ON t.TerminalId = tr.TerminalId
                      WHERE l.Id = (SELECT MAX(p.Id) FROM transport.TransportLiveLocation p WHERE p.TRSRoundId = TRSRoundId AND DATE(p.UploadDate) = CURDATE())
                        AND transport.IsNear(l.Latitude, l.LongLatitude, t.Latitude, t.LongLatitude) = 1 LIMIT 1);
      INSERT INTO transport.TransportLiveLocation (TRSRoundId, Latitude, LongLatitude, Distance, CreatedBY, IPAddress)
      VALUES (TRSRoundId, Latitude, LongLatitude, Distance, NULLIF(CreatedBY, ''), IPAddress);
      IF EXISTS (SELECT 1 FROM transport.TransportShiftRoundTerminalRelation tr JOIN transport.TerminalMaster t ON t.TerminalId = tr.TerminalId
                  WHERE tr.TransportShiftRouteRoundRelationId = TRSRoundId AND tr.IsActive = 1
                    AND transport.IsNear(Latitude, LongLatitude, t.Latitude, t.LongLatitude) = 1
                    AND tr.TerminalRelationId <> IFNULL(vBefore, 0)) THEN
        SET Reached = 1;
      END IF;
      SET Rmessage = 'Location saved successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT l.TRSRoundId, l.Id, l.Latitude, l.LongLatitude, DATE_FORMAT(l.UploadDate, '%Y-%m-%d %H:%i:%s') AS UploadDate, l.Distance
    FROM transport.TransportLiveLocation l
   WHERE l.TRSRoundId = TRSRoundId AND DATE(l.UploadDate) = CURDATE()
   ORDER BY l.UploadDate, l.Id;
END //

-- ============================== Notifications ==============================
-- Students on the two terminals after the one round TrsRoundId reached last today. Columns by
-- position: StudentId, StudentName, ParentId, reached terminal, its time, student's terminal,
-- the student's pick-up time, BranchId. With no terminal reached yet the terminal is NULL.
CREATE OR REPLACE PROCEDURE dbo.GetStudentsByRoundId(IN TrsRoundId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vLast INT DEFAULT transport.LastReachedTerminal(TrsRoundId);
  DECLARE vLastTime VARCHAR(20) DEFAULT (SELECT tr.PickUpTime FROM transport.TransportShiftRoundTerminalRelation tr WHERE tr.TerminalRelationId = vLast);
  DECLARE vLastName VARCHAR(200) DEFAULT (SELECT t.TerminalName FROM transport.TransportShiftRoundTerminalRelation tr
                                           JOIN transport.TerminalMaster t ON t.TerminalId = tr.TerminalId WHERE tr.TerminalRelationId = vLast);
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ParentId, vLastName AS TerminalName, vLastTime AS TerminalTime,
         t.TerminalName AS StudentTerminalName, nx.PickUpTime AS ArrivalTime, x.BranchId
    FROM transport.TransportRouteShiftRelation x
    JOIN (SELECT tr.TerminalId, tr.PickUpTime FROM transport.TransportShiftRoundTerminalRelation tr
           WHERE tr.TransportShiftRouteRoundRelationId = TrsRoundId AND tr.IsActive = 1 AND vLast IS NOT NULL AND tr.PickUpTime > vLastTime
           ORDER BY tr.PickUpTime LIMIT 2) nx ON 1 = 1
    JOIN transport.TerminalMaster t ON t.TerminalId = nx.TerminalId
    JOIN transport.TransportShiftRouteStudentRelation sr ON sr.TransportShiftRouteRelationId = x.Id AND sr.IsActive = 1 AND sr.TerminalId = nx.TerminalId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sr.StudentId
   WHERE x.Id = TrsRoundId
   ORDER BY nx.PickUpTime, s.StudentName;
  SET Rcode = 1, Rmessage = 'Student list';
END //

-- Students on the terminals that round TrsRoundId has not reached yet today (all when none is
-- reached). Columns by position: StudentId, StudentName, ParentId, pick-up time, the time
-- DelayInMinute later, terminal name, RouteId, BranchId.
CREATE OR REPLACE PROCEDURE dbo.GetRemainingTerminalStudents(IN TrsRoundId INT, IN DelayInMinute INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vLast INT DEFAULT transport.LastReachedTerminal(TrsRoundId);
  DECLARE vLastTime VARCHAR(20) DEFAULT (SELECT tr.PickUpTime FROM transport.TransportShiftRoundTerminalRelation tr WHERE tr.TerminalRelationId = vLast);
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ParentId, tr.PickUpTime AS TerminalTime,
         DATE_FORMAT(ADDTIME(CONCAT(CURDATE(), ' ', tr.PickUpTime), SEC_TO_TIME(IFNULL(DelayInMinute, 0) * 60)), '%H:%i') AS ArrivalTime,
         t.TerminalName, x.RouteId, x.BranchId
    FROM transport.TransportRouteShiftRelation x
    JOIN transport.TransportShiftRoundTerminalRelation tr ON tr.TransportShiftRouteRoundRelationId = x.Id AND tr.IsActive = 1
    JOIN transport.TerminalMaster t ON t.TerminalId = tr.TerminalId
    JOIN transport.TransportShiftRouteStudentRelation sr ON sr.TransportShiftRouteRelationId = x.Id AND sr.IsActive = 1 AND sr.TerminalId = tr.TerminalId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sr.StudentId
   WHERE x.Id = TrsRoundId AND (vLast IS NULL OR tr.PickUpTime > vLastTime)
   ORDER BY tr.PickUpTime, s.StudentName;
  SET Rcode = 1, Rmessage = 'Student list';
END //

-- Every active student of round TrsRoundId. Columns by position: StudentId, StudentName,
-- ParentId, terminal name, BranchId, RouteId, pick-up time of the student's terminal.
CREATE OR REPLACE PROCEDURE dbo.GetAllStudentsByRoundId(IN TrsRoundId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ParentId, t.TerminalName, x.BranchId, x.RouteId,
         IFNULL(tr.PickUpTime, t.PickTime) AS TerminalTime
    FROM transport.TransportRouteShiftRelation x
    JOIN transport.TransportShiftRouteStudentRelation sr ON sr.TransportShiftRouteRelationId = x.Id AND sr.IsActive = 1
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sr.StudentId
    LEFT JOIN transport.TerminalMaster t ON t.TerminalId = sr.TerminalId
    LEFT JOIN transport.TransportShiftRoundTerminalRelation tr ON tr.TransportShiftRouteRoundRelationId = x.Id AND tr.TerminalId = sr.TerminalId AND tr.IsActive = 1
   WHERE x.Id = TrsRoundId
   ORDER BY s.StudentName;
  SET Rcode = 1, Rmessage = 'Student list';
END //

-- Records the notifications of ResponseList ([{StudentId, StudentName, PageUrl, SentNotification,
-- NotificationResponse, message, Title, ParentId}]) for BranchId under Action.
CREATE OR REPLACE PROCEDURE dbo.SaveNotificationsForTransport(
  IN Action VARCHAR(50), IN CreatedBy INT, IN BranchId INT, IN PageUrl VARCHAR(500), IN ResponseList JSON, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF JSON_LENGTH(IFNULL(ResponseList, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No notification to save';
  ELSE
    INSERT INTO dbo.TransportNotificationLog (BranchId, Action, StudentId, StudentName, ParentId, PageUrl, Title, Message,
                SentNotification, NotificationResponse, CreatedBy, IpAddress)
    SELECT BranchId, Action, j.StudentId, j.StudentName, j.ParentId, IFNULL(NULLIF(j.PageUrl, ''), PageUrl), j.Title, j.message,
           IFNULL(j.SentNotification, 0), j.NotificationResponse, CreatedBy, ipAddress
      FROM JSON_TABLE(ResponseList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', StudentName VARCHAR(200) PATH '$.StudentName',
           PageUrl VARCHAR(500) PATH '$.PageUrl', SentNotification INT PATH '$.SentNotification',
           NotificationResponse VARCHAR(500) PATH '$.NotificationResponse', message VARCHAR(2000) PATH '$.message',
           Title VARCHAR(200) PATH '$.Title', ParentId INT PATH '$.ParentId')) j;
    SET Rcode = 1, Rmessage = 'Notification saved successfully';
  END IF;
END //
DELIMITER ;

DELIMITER //
-- ============================== Staff ==============================
-- The active staff of BranchId of category CategoryId (and of designation DesignationName when given).
CREATE OR REPLACE PROCEDURE transport.GetStaffListbyCategory(
  IN CategoryId VARCHAR(100), IN DesignationName VARCHAR(100), IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT s.StaffMasterId, s.StaffCode, s.StaffName, s.ImagePath, DATE_FORMAT(s.JoiningDate, '%d-%m-%Y') AS JoiningDate,
         s.MobileNo1, s.MobileNo2, s.AddressLine1, s.AddressLine2, s.DesignationName AS Designation
    FROM dbo.StaffDetail s
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(CategoryId, '') = '' OR s.StaffCategory = CategoryId)
     AND (IFNULL(DesignationName, '') = '' OR s.DesignationName = DesignationName)
   ORDER BY s.StaffName;
  SET Rcode = 1, Rmessage = 'Staff list';
END //

-- The drivers of BranchId (designation Driver, or driver of a round) with the vehicles and routes
-- they drive.
CREATE OR REPLACE PROCEDURE dbo.GetDriverDetails(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT s.StaffMasterId, s.StaffCode, DATE_FORMAT(s.JoiningDate, '%d-%m-%Y') AS JoiningDate, s.StaffName, s.MobileNo1, s.MobileNo2,
         s.AddressLine1, s.AddressLine2, s.AadharNo, s.PanNo, s.AadharPath AS AadharCard, s.PanPath AS PanCard, s.OtherDocument, s.OtherDocId,
         s.OtherDocPath AS OtherDocumentPic, s.Gender, s.StaffCategory, s.DesignationName, s.EmergencyMobileNo, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB,
         s.FatherName, s.MotherName, s.FamilyId, s.OtherDetails, s.Qualification, s.EmailId, s.AppAccessType,
         (SELECT GROUP_CONCAT(DISTINCT t.TransportName ORDER BY t.TransportName SEPARATOR ', ')
            FROM transport.TransportShiftRouteStaffRelation sr
            JOIN transport.TransportRouteShiftRelation x ON x.Id = sr.TransportShiftRouteRelationId AND x.IsActive = 1
            JOIN transport.TransportMaster t ON t.TransportId = x.TransportId
           WHERE sr.DriverId = s.StaffMasterId AND sr.IsActive = 1) AS AssignedBus,
         (SELECT GROUP_CONCAT(DISTINCT r.RouteName ORDER BY r.RouteName SEPARATOR ', ')
            FROM transport.TransportShiftRouteStaffRelation sr
            JOIN transport.TransportRouteShiftRelation x ON x.Id = sr.TransportShiftRouteRelationId AND x.IsActive = 1
            JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
           WHERE sr.DriverId = s.StaffMasterId AND sr.IsActive = 1) AS AssignedRoute
    FROM dbo.StaffDetail s
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (s.DesignationName = 'Driver' OR EXISTS (SELECT 1 FROM transport.TransportShiftRouteStaffRelation sr WHERE sr.DriverId = s.StaffMasterId AND sr.IsActive = 1))
   ORDER BY s.StaffName;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Driver list';
  ELSE SET Rcode = 0, Rmessage = 'No driver found'; END IF;
END //

-- ============================== Reports ==============================
-- Seats of each active vehicle of BranchId: capacity, students on its active rounds (the
-- fullest round counts) and seats left.
CREATE OR REPLACE PROCEDURE dbo.SeatAvailability(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT q.TransportId, q.TransportName, q.TransportNo, q.SeatingCapacity, q.OccupiedSeats,
         CAST(IFNULL(q.SeatingCapacity, 0) AS SIGNED) - q.OccupiedSeats AS AvailableSeats
    FROM (SELECT t.TransportId, t.TransportName, t.TransportNo, t.SeatingCapacity,
                 IFNULL((SELECT MAX(n.Students) FROM (SELECT sr.TransportShiftRouteRelationId, COUNT(*) AS Students
                                                       FROM transport.TransportShiftRouteStudentRelation sr WHERE sr.IsActive = 1
                                                      GROUP BY sr.TransportShiftRouteRelationId) n
                          JOIN transport.TransportRouteShiftRelation x ON x.Id = n.TransportShiftRouteRelationId AND x.IsActive = 1
                         WHERE x.TransportId = t.TransportId), 0) AS OccupiedSeats
            FROM transport.TransportMaster t WHERE t.BranchId = BranchId AND t.IsActive = 1) q
   ORDER BY q.TransportName;
  SET Rcode = 1, Rmessage = 'Seat availability';
END //

-- Counts of the vehicles of BranchId: all, active, inactive, and active ones that sent no
-- position today.
CREATE OR REPLACE PROCEDURE transport.GetTotalActiveDeactiveNodataTransportReport(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT COUNT(*) AS TotalTransport, IFNULL(SUM(t.IsActive = 1), 0) AS ActiveTransport, IFNULL(SUM(t.IsActive <> 1), 0) AS DeActiveTransport,
         IFNULL(SUM(t.IsActive = 1 AND NOT EXISTS (SELECT 1 FROM transport.TransportRouteShiftRelation x
                                                     JOIN transport.TransportLiveLocation l ON l.TRSRoundId = x.Id AND DATE(l.UploadDate) = CURDATE()
                                                    WHERE x.TransportId = t.TransportId)), 0) AS NoData
    FROM transport.TransportMaster t WHERE t.BranchId = BranchId;
  SET Rcode = 1, Rmessage = 'Transport report';
END //

-- The students of class ClassId (all classes when 0) of BranchId who are on an active round
-- but have no transport fee set for month MonthId.
CREATE OR REPLACE PROCEDURE transport.GetStudentTransportNotUseInMonth(IN ClassId INT, IN BranchId INT, IN MonthId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.AdmissionNumber, s.RollNo, s.ImagePath, sec.SectionName, c.ClassName,
         s.AddressLine1, s.AddressLine2, s.MobileNo1 AS MobileNo
    FROM dbo.StudentMaster s
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
     AND EXISTS (SELECT 1 FROM transport.TransportShiftRouteStudentRelation sr WHERE sr.StudentId = s.StudentMasterId AND sr.IsActive = 1)
     AND NOT EXISTS (SELECT 1 FROM fee.StudentTransportFeeSetting f WHERE f.StudentId = s.StudentMasterId AND f.MonthId = MonthId)
   ORDER BY c.ClassName, sec.SectionName, s.StudentName;
  SET Rcode = 1, Rmessage = 'Student list';
END //

-- The students of BranchId on active rounds with route, terminal, fees and pick-up/drop times;
-- ClassId, RouteId, TerminalId narrow it when not 0.
CREATE OR REPLACE PROCEDURE transport.getStudentRouteTerminalWiseWithPickupandDroptime(
  IN ClassId INT, IN BranchId INT, IN RouteId INT, IN TerminalId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentName, s.FatherName, s.AdmissionNumber, s.RollNo, r.RouteName, sec.SectionName, c.ClassName, r.FeeAmount AS RouteFeeAmount,
         t.TerminalName, t.FeeAmount AS TerminalFeeAmount, IFNULL(tr.PickUpTime, t.PickTime) AS PickUpTime, t.DropTime,
         s.MobileNo1, s.MobileNo2, CONCAT_WS(', ', NULLIF(s.AddressLine1, ''), NULLIF(s.AddressLine2, '')) AS Address
    FROM transport.TransportShiftRouteStudentRelation sr
    JOIN transport.TransportRouteShiftRelation x ON x.Id = sr.TransportShiftRouteRelationId AND x.IsActive = 1
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sr.StudentId
    LEFT JOIN transport.TerminalMaster t ON t.TerminalId = sr.TerminalId
    LEFT JOIN transport.TransportShiftRoundTerminalRelation tr ON tr.TransportShiftRouteRoundRelationId = x.Id AND tr.TerminalId = sr.TerminalId AND tr.IsActive = 1
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE sr.BranchId = BranchId AND sr.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
     AND (IFNULL(RouteId, 0) = 0 OR x.RouteId = RouteId) AND (IFNULL(TerminalId, 0) = 0 OR sr.TerminalId = TerminalId)
   ORDER BY r.RouteName, t.TerminalName, s.StudentName;
  SET Rcode = 1, Rmessage = 'Student list';
END //

-- As getStudentRouteTerminalWiseWithPickupandDroptime for the branches, routes, terminals and
-- classes in the comma-separated lists (an empty list is all), of students with a transport
-- fee set for one of the months of MonthId when given; then the drivers of those rounds.
CREATE OR REPLACE PROCEDURE transport.getStudentRouteTerminalWiseWithPickupandDroptimeMultiBranch(
  IN BranchId VARCHAR(1000), IN Routes VARCHAR(1000), IN Terminals VARCHAR(1000), IN Class VARCHAR(1000), IN MonthId VARCHAR(100),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT b.BranchName, s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.AdmissionNumber, s.RollNo, r.RouteName, c.ClassName,
         sec.SectionName, r.FeeAmount AS RouteFeeAmount, t.TerminalName, t.FeeAmount AS TerminalFeeAmount,
         IFNULL(tr.PickUpTime, t.PickTime) AS PickUpTime, t.DropTime, s.MobileNo1, s.MobileNo2, x.Id AS TransportShiftRouteRelationId
    FROM transport.TransportShiftRouteStudentRelation sr
    JOIN transport.TransportRouteShiftRelation x ON x.Id = sr.TransportShiftRouteRelationId AND x.IsActive = 1
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sr.StudentId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = sr.BranchId
    LEFT JOIN transport.TerminalMaster t ON t.TerminalId = sr.TerminalId
    LEFT JOIN transport.TransportShiftRoundTerminalRelation tr ON tr.TransportShiftRouteRoundRelationId = x.Id AND tr.TerminalId = sr.TerminalId AND tr.IsActive = 1
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE sr.IsActive = 1 AND FIND_IN_SET(sr.BranchId, REPLACE(IFNULL(BranchId, ''), ' ', '')) > 0
     AND (IFNULL(Routes, '') = '' OR FIND_IN_SET(x.RouteId, REPLACE(Routes, ' ', '')) > 0)
     AND (IFNULL(Terminals, '') = '' OR FIND_IN_SET(sr.TerminalId, REPLACE(Terminals, ' ', '')) > 0)
     AND (IFNULL(Class, '') = '' OR FIND_IN_SET(s.ClassId, REPLACE(Class, ' ', '')) > 0)
     AND (IFNULL(MonthId, '') = '' OR EXISTS (SELECT 1 FROM fee.StudentTransportFeeSetting f WHERE f.StudentId = s.StudentMasterId
                                                AND FIND_IN_SET(f.MonthId, REPLACE(MonthId, ' ', '')) > 0))
   ORDER BY b.BranchName, r.RouteName, t.TerminalName, s.StudentName;
  SELECT DISTINCT x.Id AS TransportShiftRouteRelationId, tm.TransportName, r.RouteName, d.StaffName AS DriverName, d.MobileNo1 AS DriverMobileNo,
         c.StaffName AS ConductorName, c.MobileNo1 AS ConductorMobileNo
    FROM transport.TransportShiftRouteStudentRelation sr
    JOIN transport.TransportRouteShiftRelation x ON x.Id = sr.TransportShiftRouteRelationId AND x.IsActive = 1
    JOIN transport.TransportMaster tm ON tm.TransportId = x.TransportId
    JOIN transport.RouteMaster r ON r.RouteId = x.RouteId
    JOIN transport.TransportShiftRouteStaffRelation st ON st.TransportShiftRouteRelationId = x.Id AND st.IsActive = 1
    LEFT JOIN dbo.StaffMaster d ON d.StaffMasterId = st.DriverId
    LEFT JOIN dbo.StaffMaster c ON c.StaffMasterId = st.ConductorId
   WHERE sr.IsActive = 1 AND FIND_IN_SET(sr.BranchId, REPLACE(IFNULL(BranchId, ''), ' ', '')) > 0
     AND (IFNULL(Routes, '') = '' OR FIND_IN_SET(x.RouteId, REPLACE(Routes, ' ', '')) > 0)
     AND (IFNULL(Terminals, '') = '' OR FIND_IN_SET(sr.TerminalId, REPLACE(Terminals, ' ', '')) > 0);
  SET Rcode = 1, Rmessage = 'Student list';
END //

-- ============================== Complaints ==============================
-- Action: SAVE records a complaint on vehicle TransportId, UPDATECOMPLAINT changes complaint
-- CompaintId, SAVEREPLY records its decision and IsReplied, DELETE removes it; each then lists
-- the complaints of the branch, as GET does; GETBETWEENDATE lists those dated Fromdate..ToDate,
-- GETBETWEENDATEANDTRANSPORT those of vehicle TransportId.
CREATE OR REPLACE PROCEDURE transport.SaveUpdateGetDeleteComplaintBox(
  IN Action VARCHAR(40), IN CompaintId INT, IN TransportId INT, IN ComplaintDetails VARCHAR(2000), IN ComplaintDate VARCHAR(30),
  IN ComplaintResources VARCHAR(200), IN complainantName VARCHAR(200), IN complainantContactNo VARCHAR(20), IN ComplaintDecision VARCHAR(2000),
  IN IsActive VARCHAR(10), IN IsReplied VARCHAR(10), IN StaffMasterId VARCHAR(20), IN Fromdate VARCHAR(30), IN ToDate VARCHAR(30),
  IN ReplyBy INT, IN CreatedBy INT, IN BranchId INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vBranchId INT DEFAULT BranchId;
  SET Rcode = 1, Rmessage = 'Complaint list';
  IF Action IN ('SAVE', 'UPDATECOMPLAINT') THEN
    IF NOT EXISTS (SELECT 1 FROM transport.TransportMaster t WHERE t.TransportId = TransportId AND t.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Transport not found';
    ELSEIF IFNULL(TRIM(ComplaintDetails), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Complaint details are required';
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO transport.ComplaintBox (BranchId, TransportId, StaffMasterId, ComplaintDetails, ComplaintDate, ComplaintResources,
             complainantName, complainantContactNo, ComplaintDecision, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, TransportId, NULLIF(StaffMasterId, '0'), ComplaintDetails, IFNULL(transport.ToDate(ComplaintDate), CURDATE()), ComplaintResources,
             complainantName, complainantContactNo, ComplaintDecision, IFNULL(IsActive, 1), CreatedBy, IpAddress);
      SET Rcode = 1, Rmessage = 'Complaint saved successfully';
    ELSE
      UPDATE transport.ComplaintBox cb SET cb.TransportId = TransportId, cb.StaffMasterId = NULLIF(StaffMasterId, '0'), cb.ComplaintDetails = ComplaintDetails,
             cb.ComplaintDate = IFNULL(transport.ToDate(ComplaintDate), cb.ComplaintDate), cb.ComplaintResources = ComplaintResources,
             cb.complainantName = complainantName, cb.complainantContactNo = complainantContactNo, cb.ComplaintDecision = ComplaintDecision,
             cb.IsActive = IFNULL(IsActive, cb.IsActive), cb.IpAddress = IpAddress
       WHERE cb.CompaintId = CompaintId AND cb.BranchId = BranchId;
      IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Complaint not found';
      ELSE SET Rcode = 1, Rmessage = 'Complaint updated successfully'; END IF;
    END IF;
  ELSEIF Action = 'SAVEREPLY' THEN
    UPDATE transport.ComplaintBox cb SET cb.ComplaintDecision = ComplaintDecision, cb.IsReplied = IFNULL(IsReplied, 0), cb.ReplyBy = ReplyBy, cb.RepliedDate = NOW()
     WHERE cb.CompaintId = CompaintId AND cb.BranchId = BranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Complaint not found';
    ELSE SET Rcode = 1, Rmessage = 'Reply saved successfully'; END IF;
  ELSEIF Action = 'DELETE' THEN
    SET vBranchId = (SELECT cb.BranchId FROM transport.ComplaintBox cb WHERE cb.CompaintId = CompaintId);
    DELETE cb FROM transport.ComplaintBox cb WHERE cb.CompaintId = CompaintId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Complaint not found';
    ELSE SET Rcode = 1, Rmessage = 'Complaint deleted successfully'; END IF;
  ELSEIF Action NOT IN ('GET', 'GETBETWEENDATE', 'GETBETWEENDATEANDTRANSPORT') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT cb.CompaintId, cb.TransportId, t.TransportName, IFNULL(cb.StaffMasterId, 0) AS StaffMasterId, s.StaffName, cb.ComplaintDetails,
         DATE_FORMAT(cb.ComplaintDate, '%d-%m-%Y') AS ComplaintDate, cb.ComplaintResources, cb.complainantName, cb.complainantContactNo,
         cb.ComplaintDecision, cb.IsActive, cb.IsReplied, DATE_FORMAT(cb.RepliedDate, '%d-%m-%Y') AS RepliedDate
    FROM transport.ComplaintBox cb
    JOIN transport.TransportMaster t ON t.TransportId = cb.TransportId
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = cb.StaffMasterId
   WHERE IF(Action IN ('GETBETWEENDATE', 'GETBETWEENDATEANDTRANSPORT'),
            cb.ComplaintDate BETWEEN transport.ToDate(Fromdate) AND transport.ToDate(ToDate)
              AND (Action = 'GETBETWEENDATE' OR cb.TransportId = TransportId) AND (vBranchId IS NULL OR cb.BranchId = vBranchId),
            cb.BranchId = vBranchId)
   ORDER BY cb.ComplaintDate DESC, cb.CompaintId DESC;
END //

-- ============================== Loans ==============================
-- Action: SAVE records a loan on vehicle TransportId, UPDATE changes loan Id, DELETE removes it,
-- NOTIFICATIONSTATUS sets its NotificationStatus; each then lists the loans of BranchId (of
-- TransportId when given), as GET does.
CREATE OR REPLACE PROCEDURE transport.AddUpdateGetTransportLoan(
  IN Action VARCHAR(30), IN Id INT, IN TransportId INT, IN ExShowRoomAmount DECIMAL(14,2), IN LoanAmount DECIMAL(14,2),
  IN LoanDuration VARCHAR(50), IN PermonthInstallment DECIMAL(14,2), IN DueDate VARCHAR(30), IN Bankname VARCHAR(200),
  IN LoanStartDate VARCHAR(30), IN LoanEndDate VARCHAR(30), IN LoanCordinator VARCHAR(200), IN CordinatorContactNo VARCHAR(20),
  IN NotificationDay INT, IN NotificationStatus INT, IN CreatedBy INT, IN BranchId INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Loan list';
  IF Action IN ('SAVE', 'UPDATE') THEN
    IF NOT EXISTS (SELECT 1 FROM transport.TransportMaster t WHERE t.TransportId = TransportId AND t.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Transport not found';
    ELSEIF IFNULL(LoanAmount, 0) <= 0 THEN
      SET Rcode = 0, Rmessage = 'Loan amount is required';
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO transport.TransportLoan (BranchId, TransportId, ExShowRoomAmount, LoanAmount, LoanDuration, PermonthInstallment, DueDate, Bankname,
             LoanStartDate, LoanEndDate, LoanCordinator, CordinatorContactNo, NotificationDay, NotificationStatus, CreatedBy, IpAddress)
      VALUES (BranchId, TransportId, IFNULL(ExShowRoomAmount, 0), LoanAmount, LoanDuration, IFNULL(PermonthInstallment, 0), transport.ToDate(DueDate),
             Bankname, transport.ToDate(LoanStartDate), transport.ToDate(LoanEndDate), LoanCordinator, CordinatorContactNo,
             IFNULL(NotificationDay, 0), IFNULL(NotificationStatus, 0), CreatedBy, IpAddress);
      SET Rcode = 1, Rmessage = 'Loan saved successfully';
    ELSE
      UPDATE transport.TransportLoan l SET l.TransportId = TransportId, l.ExShowRoomAmount = IFNULL(ExShowRoomAmount, 0), l.LoanAmount = LoanAmount,
             l.LoanDuration = LoanDuration, l.PermonthInstallment = IFNULL(PermonthInstallment, 0), l.DueDate = transport.ToDate(DueDate),
             l.Bankname = Bankname, l.LoanStartDate = transport.ToDate(LoanStartDate), l.LoanEndDate = transport.ToDate(LoanEndDate),
             l.LoanCordinator = LoanCordinator, l.CordinatorContactNo = CordinatorContactNo, l.NotificationDay = IFNULL(NotificationDay, 0),
             l.NotificationStatus = IFNULL(NotificationStatus, 0), l.IpAddress = IpAddress
       WHERE l.Id = Id AND l.BranchId = BranchId;
      IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Loan not found';
      ELSE SET Rcode = 1, Rmessage = 'Loan updated successfully'; END IF;
    END IF;
  ELSEIF Action = 'DELETE' THEN
    DELETE l FROM transport.TransportLoan l WHERE l.Id = Id AND l.BranchId = BranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Loan not found';
    ELSE SET Rcode = 1, Rmessage = 'Loan deleted successfully'; END IF;
  ELSEIF Action = 'NOTIFICATIONSTATUS' THEN
    UPDATE transport.TransportLoan l SET l.NotificationStatus = IFNULL(NotificationStatus, 0) WHERE l.Id = Id AND l.BranchId = BranchId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM transport.TransportLoan l WHERE l.Id = Id AND l.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Loan not found';
    ELSE SET Rcode = 1, Rmessage = 'Notification status changed successfully'; END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT l.Id, l.BranchId, b.BranchName, l.TransportId, t.TransportName, t.TransportNo, l.ExShowRoomAmount, l.LoanAmount, l.LoanDuration,
         l.PermonthInstallment, l.DueDate, l.Bankname, l.LoanStartDate, l.LoanEndDate, l.LoanCordinator, l.CordinatorContactNo,
         l.NotificationDay, l.NotificationStatus
    FROM transport.TransportLoan l
    JOIN transport.TransportMaster t ON t.TransportId = l.TransportId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = l.BranchId
   WHERE l.BranchId = BranchId AND (IFNULL(TransportId, 0) = 0 OR l.TransportId = TransportId)
   ORDER BY l.DueDate, l.Id;
END //

-- ============================== Documents ==============================
-- Action: SAVE (any action other than those below) records a document of vehicle TransportId,
-- UPDATE changes document Id, CHANGESTATUS sets its IsActive, NOTIFICATIONSTATUS its
-- NotificationStatus; each then lists the documents of BranchId (of TransportId when given),
-- as GET does.
CREATE OR REPLACE PROCEDURE transport.AddUpdateGetTransportDocument(
  IN TransportId INT, IN Action VARCHAR(30), IN CommonMasterId INT, IN FilePath VARCHAR(500), IN DocumentNo VARCHAR(100),
  IN DocumentDate VARCHAR(30), IN ExpiryDate VARCHAR(30), IN DocumentAmount VARCHAR(50), IN PartyName VARCHAR(200),
  IN Remarks VARCHAR(1000), IN BranchId INT, IN IsActive INT, IN CreatedBy INT, IN ipAddress VARCHAR(50), IN Id INT,
  IN NotificationDay INT, IN NotificationStatus INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Document list';
  IF Action = 'CHANGESTATUS' OR Action = 'NOTIFICATIONSTATUS' THEN
    UPDATE transport.TransportDocument d
       SET d.IsActive = IF(Action = 'CHANGESTATUS', IFNULL(IsActive, 0), d.IsActive),
           d.NotificationStatus = IF(Action = 'NOTIFICATIONSTATUS', IFNULL(NotificationStatus, 0), d.NotificationStatus)
     WHERE d.Id = Id AND d.BranchId = BranchId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM transport.TransportDocument d WHERE d.Id = Id AND d.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Document not found';
    ELSE SET Rcode = 1, Rmessage = 'Status changed successfully'; END IF;
  ELSEIF Action <> 'GET' THEN
    IF NOT EXISTS (SELECT 1 FROM transport.TransportMaster t WHERE t.TransportId = TransportId AND t.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Transport not found';
    ELSEIF transport.ToDate(DocumentDate) IS NULL OR transport.ToDate(ExpiryDate) IS NULL THEN
      SET Rcode = 0, Rmessage = 'Document date and expiry date are required';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE transport.TransportDocument d SET d.TransportId = TransportId, d.CommonMasterId = CommonMasterId, d.FilePath = FilePath,
             d.DocumentNo = DocumentNo, d.DocumentDate = transport.ToDate(DocumentDate), d.ExpiryDate = transport.ToDate(ExpiryDate),
             d.DocumentAmount = DocumentAmount, d.PartyName = PartyName, d.Remarks = Remarks, d.IsActive = IFNULL(IsActive, d.IsActive),
             d.NotificationDay = IFNULL(NotificationDay, 0), d.IpAddress = ipAddress
       WHERE d.Id = Id AND d.BranchId = BranchId;
      IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Document not found';
      ELSE SET Rcode = 1, Rmessage = 'Document updated successfully'; END IF;
    ELSE
      INSERT INTO transport.TransportDocument (BranchId, TransportId, CommonMasterId, FilePath, DocumentNo, DocumentDate, ExpiryDate, DocumentAmount,
             PartyName, Remarks, IsActive, NotificationDay, CreatedBy, IpAddress)
      VALUES (BranchId, TransportId, CommonMasterId, FilePath, DocumentNo, transport.ToDate(DocumentDate), transport.ToDate(ExpiryDate), DocumentAmount,
             PartyName, Remarks, IFNULL(IsActive, 1), IFNULL(NotificationDay, 0), CreatedBy, ipAddress);
      SET Rcode = 1, Rmessage = 'Document saved successfully';
    END IF;
  END IF;
  SELECT d.Id, d.BranchId, b.BranchName, dt.DocumentName, IFNULL(d.CommonMasterId, 0) AS CommonMasterId, d.FilePath, d.TransportId, t.TransportName,
         d.DocumentNo, d.ExpiryDate, d.DocumentDate, d.DocumentAmount, d.PartyName, d.Remarks, d.IsActive,
         DATE_FORMAT(d.UploadDate, '%d-%m-%Y') AS UploadDate, d.NotificationDay, d.NotificationStatus
    FROM transport.TransportDocument d
    JOIN transport.TransportMaster t ON t.TransportId = d.TransportId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = d.BranchId
    LEFT JOIN dbo.DocumentTypeMaster dt ON dt.DocumentTypeId = d.CommonMasterId
   WHERE d.BranchId = BranchId AND (IFNULL(TransportId, 0) = 0 OR d.TransportId = TransportId)
   ORDER BY d.ExpiryDate, d.Id;
END //

-- ============================== Expenses ==============================
-- Action: SAVE records an expense of vehicle TransportId, UPDATE changes expense Id,
-- CHANGESTATUS sets its IsActive; each then lists the vehicle's expenses, as GET does;
-- GETBETWEENDATEWITHTRANSPORT lists the vehicle's expenses billed fromDate..toDate,
-- GETBETWEENDATE those of every vehicle of the same branch.
CREATE OR REPLACE PROCEDURE transport.AddUpdateGetTransportExpenses(
  IN Action VARCHAR(40), IN TransportId INT, IN Id INT, IN ExpensesType VARCHAR(100), IN ExpensesAmount VARCHAR(30),
  IN DriverName VARCHAR(200), IN ConductorName VARCHAR(200), IN MeterReading VARCHAR(50), IN BillCopyFile VARCHAR(500),
  IN Billdate VARCHAR(30), IN RepairCompanyName VARCHAR(200), IN VerifyBy VARCHAR(200), IN Quantity VARCHAR(50),
  IN CreatedBy INT, IN Remarks VARCHAR(1000), IN IsActive INT, IN ipAddress VARCHAR(50), IN fromDate VARCHAR(30), IN toDate VARCHAR(30),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vBranchId INT DEFAULT (SELECT t.BranchId FROM transport.TransportMaster t WHERE t.TransportId = TransportId);
  SET Rcode = 1, Rmessage = 'Expense list';
  IF Action IN ('SAVE', 'UPDATE') THEN
    IF vBranchId IS NULL THEN
      SET Rcode = 0, Rmessage = 'Transport not found';
    ELSEIF IFNULL(ExpensesAmount, '') NOT REGEXP '^[0-9]+(\\.[0-9]+)?$' THEN
      SET Rcode = 0, Rmessage = 'Expense amount is required';
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO transport.TransportExpenses (TransportId, ExpensesType, ExpensesAmount, DriverName, ConductorName, MeterReading, BillCopyFile,
             Billdate, RepairCompanyName, VerifyBy, Quantity, Remarks, IsActive, CreatedBy, IpAddress)
      VALUES (TransportId, ExpensesType, ExpensesAmount, DriverName, ConductorName, MeterReading, BillCopyFile, transport.ToDate(Billdate),
             RepairCompanyName, VerifyBy, Quantity, Remarks, IFNULL(IsActive, 1), CreatedBy, ipAddress);
      SET Rcode = 1, Rmessage = 'Expense saved successfully';
    ELSE
      UPDATE transport.TransportExpenses e SET e.TransportId = TransportId, e.ExpensesType = ExpensesType, e.ExpensesAmount = ExpensesAmount,
             e.DriverName = DriverName, e.ConductorName = ConductorName, e.MeterReading = MeterReading, e.BillCopyFile = BillCopyFile,
             e.Billdate = transport.ToDate(Billdate), e.RepairCompanyName = RepairCompanyName, e.VerifyBy = VerifyBy, e.Quantity = Quantity,
             e.Remarks = Remarks, e.IsActive = IFNULL(IsActive, e.IsActive), e.IpAddress = ipAddress
       WHERE e.Id = Id;
      IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Expense not found';
      ELSE SET Rcode = 1, Rmessage = 'Expense updated successfully'; END IF;
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE transport.TransportExpenses e SET e.IsActive = IFNULL(IsActive, 0) WHERE e.Id = Id;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM transport.TransportExpenses e WHERE e.Id = Id) THEN
      SET Rcode = 0, Rmessage = 'Expense not found';
    ELSE SET Rcode = 1, Rmessage = 'Status changed successfully'; END IF;
  ELSEIF Action NOT IN ('GET', 'GETBETWEENDATE', 'GETBETWEENDATEWITHTRANSPORT') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT e.Id, t.BranchId, b.BranchName, e.ExpensesType, e.ExpensesType AS ExpensesTypeName, e.ExpensesAmount, e.DriverName, e.TransportId,
         t.TransportName, e.ConductorName, e.MeterReading, e.BillCopyFile, e.Billdate, e.RepairCompanyName, e.VerifyBy, e.Quantity,
         e.Remarks, e.IsActive
    FROM transport.TransportExpenses e
    JOIN transport.TransportMaster t ON t.TransportId = e.TransportId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
   WHERE IF(Action = 'GETBETWEENDATE', t.BranchId = vBranchId, e.TransportId = TransportId)
     AND (Action NOT IN ('GETBETWEENDATE', 'GETBETWEENDATEWITHTRANSPORT') OR e.Billdate BETWEEN transport.ToDate(fromDate) AND transport.ToDate(toDate))
   ORDER BY e.Billdate, e.Id;
END //

-- ============================== Applications for transport ==============================
-- Action: SAVE records student StudentId's application for vehicle TransportId (one pending
-- application a student), STATUS sets the Status of application ApplyId, DELETE removes it;
-- GET lists the student's applications, GETALL those of BranchId.
CREATE OR REPLACE PROCEDURE fee.AddGetApplyTransport(
  IN Action VARCHAR(20), IN BranchId INT, IN ApplyId INT, IN StudentId INT, IN TransportId INT, IN Status VARCHAR(50),
  IN ApplyDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT DEFAULT BranchId;
  DECLARE vStudentId INT DEFAULT NULL;
  SET Rcode = 1, Rmessage = 'Application list';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Student not found';
    ELSEIF NOT EXISTS (SELECT 1 FROM transport.TransportMaster t WHERE t.TransportId = TransportId AND t.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Transport not found';
    ELSEIF EXISTS (SELECT 1 FROM fee.ApplyTransport a WHERE a.StudentId = StudentId AND IFNULL(a.Status, 'Pending') = 'Pending') THEN
      SET Rcode = 0, Rmessage = 'An application is already pending';
    ELSE
      INSERT INTO fee.ApplyTransport (BranchId, StudentId, TransportId, Status, ApplyDate)
      VALUES (BranchId, StudentId, TransportId, IFNULL(NULLIF(Status, ''), 'Pending'), IFNULL(transport.ToDate(ApplyDate), CURDATE()));
      SET Rcode = 1, Rmessage = 'Applied successfully';
    END IF;
    SET vStudentId = StudentId;
  ELSEIF Action = 'STATUS' THEN
    UPDATE fee.ApplyTransport a SET a.Status = Status WHERE a.ApplyId = ApplyId AND a.BranchId = BranchId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM fee.ApplyTransport a WHERE a.ApplyId = ApplyId AND a.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Application not found';
    ELSE SET Rcode = 1, Rmessage = 'Status changed successfully'; END IF;
  ELSEIF Action = 'DELETE' THEN
    SET vBranchId = (SELECT a.BranchId FROM fee.ApplyTransport a WHERE a.ApplyId = ApplyId);
    DELETE a FROM fee.ApplyTransport a WHERE a.ApplyId = ApplyId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Application not found';
    ELSE SET Rcode = 1, Rmessage = 'Application deleted successfully'; END IF;
  ELSEIF Action = 'GET' THEN
    SET vStudentId = StudentId;
  ELSEIF Action <> 'GETALL' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.ApplyId, a.StudentId, a.TransportId, a.Status, DATE_FORMAT(a.ApplyDate, '%d-%m-%Y') AS ApplyDate, a.BranchId, s.StudentName,
         c.ClassName AS Class, sec.SectionName AS Section, s.AdmissionNumber, t.TransportName
    FROM fee.ApplyTransport a
    JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN transport.TransportMaster t ON t.TransportId = a.TransportId
   WHERE a.BranchId = vBranchId AND (vStudentId IS NULL OR a.StudentId = vStudentId)
   ORDER BY a.ApplyDate DESC, a.ApplyId DESC;
END //

-- Action is the month (1..12 or its name, e.g. 'April') in which the classes of ClassId
-- ([{ClassId}]) of BranchId pay no transport fee; GET only lists. Returns the months set for
-- those classes.
CREATE OR REPLACE PROCEDURE transport.TransportNotMonth(IN Action VARCHAR(20), IN BranchId INT, IN ClassId JSON, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vMonth INT DEFAULT IF(Action REGEXP '^[0-9]+$', CAST(Action AS UNSIGNED),
    FIELD(LEFT(LOWER(Action), 3), 'jan', 'feb', 'mar', 'apr', 'may', 'jun', 'jul', 'aug', 'sep', 'oct', 'nov', 'dec'));
  SET Rcode = 1, Rmessage = 'Month list';
  IF Action <> 'GET' THEN
    IF vMonth NOT BETWEEN 1 AND 12 THEN
      SET Rcode = 0, Rmessage = 'Unknown month';
    ELSE
      INSERT IGNORE INTO fee.TransportMonthNotAllowClasswise (BranchId, ClassId, MonthValue)
      SELECT BranchId, c.ClassId, vMonth
        FROM JSON_TABLE(ClassId, '$[*]' COLUMNS (ClassId INT PATH '$.ClassId')) j
        JOIN dbo.ClassMaster c ON c.ClassId = j.ClassId AND c.BranchId = BranchId;
      SET Rcode = 1, Rmessage = 'Month saved successfully';
    END IF;
  END IF;
  SELECT ELT(m.MonthValue, 'January', 'February', 'March', 'April', 'May', 'June', 'July', 'August', 'September', 'October',
             'November', 'December') AS MonthName, c.ClassName, m.BranchId, m.MonthValue, m.ClassId
    FROM fee.TransportMonthNotAllowClasswise m
    JOIN dbo.ClassMaster c ON c.ClassId = m.ClassId
    JOIN JSON_TABLE(ClassId, '$[*]' COLUMNS (ClassId INT PATH '$.ClassId')) j ON j.ClassId = m.ClassId
   WHERE m.BranchId = BranchId
   ORDER BY c.ClassName, m.MonthValue;
END //
DELIMITER ;
