-- Small-modules / SittingPlanner: buildings, floors, rooms and their benches, and the seats that
-- students are given in them for an exam date and shift.

CREATE TABLE IF NOT EXISTS sittingplanner.BuildingMaster (
  BuildingMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  BulidingName VARCHAR(200) NOT NULL,
  Quantity INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS sittingplanner.FloorMaster (
  FloorMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BuildingMasterId INT NOT NULL,
  BranchId INT NOT NULL,
  FloorName VARCHAR(200) NOT NULL,
  Quantity INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS sittingplanner.RoomMaster (
  RoomMasterId INT AUTO_INCREMENT PRIMARY KEY,
  FloorMasterId INT NOT NULL,
  BranchId INT NOT NULL,
  RoomName VARCHAR(200) NOT NULL,
  Quantity INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- The benches of a room: Bench benches in `Rows` rows, StudentPerDesk seats a bench.
CREATE TABLE IF NOT EXISTS sittingplanner.BenchMaster (
  BenchMasterId INT AUTO_INCREMENT PRIMARY KEY,
  RoomMasterId INT NOT NULL,
  BranchId INT NOT NULL,
  Bench INT NOT NULL DEFAULT 0,
  StudentPerDesk INT NOT NULL DEFAULT 1,
  `Rows` INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  IpAddress VARCHAR(50) NULL
);

-- A student's seat for an exam date and shift: Rowno is the seat's place in the room, Bench the
-- bench it is on.
CREATE TABLE IF NOT EXISTS sittingplanner.BenchAssignToStudent (
  BenchAssignToStudentId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  RoomId INT NOT NULL,
  FloorId INT NOT NULL,
  BuildingId INT NOT NULL,
  Rowno INT NOT NULL DEFAULT 0,
  Bench INT NOT NULL DEFAULT 0,
  StudentPerDeskCapacity INT NOT NULL DEFAULT 1,
  Gap INT NOT NULL DEFAULT 0,
  Time VARCHAR(50) NULL,
  Shift INT NOT NULL DEFAULT 0,
  OrderBy INT NOT NULL DEFAULT 0,
  SittingStructure INT NOT NULL DEFAULT 0,
  Date DATE NOT NULL
);

-- A date sent as dd-MM-yyyy, MM/dd/yyyy or yyyy-MM-dd.
CREATE OR REPLACE FUNCTION sittingplanner.AsDate(Value VARCHAR(30)) RETURNS DATE DETERMINISTIC
  RETURN CASE WHEN Value IS NULL OR TRIM(Value) = '' THEN NULL
              WHEN Value REGEXP '^[0-9]{1,2}-[0-9]{1,2}-[0-9]{4}' THEN STR_TO_DATE(LEFT(Value, 10), '%d-%m-%Y')
              WHEN Value REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}' THEN STR_TO_DATE(LEFT(Value, 10), '%m/%d/%Y')
              ELSE CAST(LEFT(Value, 10) AS DATE) END;

DELIMITER //
-- Action: ADD (or SAVE) adds a building to BranchId, UPDATE renames BuildingMasterId or changes
-- its Quantity, DELETE removes it (not while it has floors), GET lists. Every action returns the
-- active buildings of BranchId with their number of floors.
CREATE OR REPLACE PROCEDURE sittingplanner.AddDeleteUpdateGetBuilding(
  IN Action VARCHAR(50), IN BuildingMasterId INT, IN Quantity INT, IN BranchId INT, IN BulidingName VARCHAR(200),
  IN CreatedBy INT, IN UpdatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('ADD', 'SAVE') THEN
    IF IFNULL(TRIM(BulidingName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Building name is required';
    ELSEIF EXISTS (SELECT 1 FROM sittingplanner.BuildingMaster b WHERE b.BranchId = BranchId AND b.BulidingName = BulidingName AND b.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Building already exists';
    ELSE
      INSERT INTO sittingplanner.BuildingMaster (BranchId, BulidingName, Quantity, CreatedBy, IpAddress)
      VALUES (BranchId, BulidingName, IFNULL(Quantity, 0), IFNULL(CreatedBy, 0), IpAddress);
      SET Rcode = 1, Rmessage = 'Building added successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE sittingplanner.BuildingMaster b
       SET b.BulidingName = IFNULL(NULLIF(BulidingName, ''), b.BulidingName), b.Quantity = IFNULL(Quantity, b.Quantity),
           b.UpdatedBy = UpdatedBy, b.UpdatedOn = NOW(), b.IpAddress = IpAddress
     WHERE b.BuildingMasterId = BuildingMasterId AND b.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Building updated successfully', 'Building not found');
  ELSEIF Action = 'DELETE' THEN
    IF EXISTS (SELECT 1 FROM sittingplanner.FloorMaster f WHERE f.BuildingMasterId = BuildingMasterId AND f.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Building has floors; delete them first';
    ELSE
      UPDATE sittingplanner.BuildingMaster b SET b.IsActive = 0, b.UpdatedBy = UpdatedBy, b.UpdatedOn = NOW()
       WHERE b.BuildingMasterId = BuildingMasterId AND b.IsActive = 1;
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Building deleted successfully', 'Building not found');
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT b.BuildingMasterId, b.BranchId, b.BulidingName, b.Quantity,
         (SELECT COUNT(*) FROM sittingplanner.FloorMaster f WHERE f.BuildingMasterId = b.BuildingMasterId AND f.IsActive = 1) AS Floors
    FROM sittingplanner.BuildingMaster b
   WHERE b.BranchId = BranchId AND b.IsActive = 1
   ORDER BY b.BuildingMasterId;
END //

-- Action: ADD (or SAVE) adds a floor to BuildingMasterId, UPDATE renames FloorMasterId or
-- changes its Quantity, DELETE removes it (not while it has rooms), GET lists. Every action
-- returns the active floors of BranchId (of BuildingMasterId when it is not 0) with their number
-- of rooms.
CREATE OR REPLACE PROCEDURE sittingplanner.AddDeleteUpdateGetFloor(
  IN Action VARCHAR(50), IN FloorMasterId INT, IN BuildingMasterId INT, IN BranchId INT, IN Quantity INT,
  IN FloorName VARCHAR(200), IN CreatedBy INT, IN UpdatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('ADD', 'SAVE') THEN
    IF IFNULL(TRIM(FloorName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Floor name is required';
    ELSEIF NOT EXISTS (SELECT 1 FROM sittingplanner.BuildingMaster b WHERE b.BuildingMasterId = BuildingMasterId AND b.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Building not found';
    ELSEIF EXISTS (SELECT 1 FROM sittingplanner.FloorMaster f WHERE f.BuildingMasterId = BuildingMasterId AND f.FloorName = FloorName AND f.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Floor already exists';
    ELSE
      INSERT INTO sittingplanner.FloorMaster (BuildingMasterId, BranchId, FloorName, Quantity, CreatedBy, IpAddress)
      VALUES (BuildingMasterId, BranchId, FloorName, IFNULL(Quantity, 0), IFNULL(CreatedBy, 0), IpAddress);
      SET Rcode = 1, Rmessage = 'Floor added successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE sittingplanner.FloorMaster f
       SET f.FloorName = IFNULL(NULLIF(FloorName, ''), f.FloorName), f.Quantity = IFNULL(Quantity, f.Quantity),
           f.UpdatedBy = UpdatedBy, f.UpdatedOn = NOW(), f.IpAddress = IpAddress
     WHERE f.FloorMasterId = FloorMasterId AND f.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Floor updated successfully', 'Floor not found');
  ELSEIF Action = 'DELETE' THEN
    IF EXISTS (SELECT 1 FROM sittingplanner.RoomMaster r WHERE r.FloorMasterId = FloorMasterId AND r.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Floor has rooms; delete them first';
    ELSE
      UPDATE sittingplanner.FloorMaster f SET f.IsActive = 0, f.UpdatedBy = UpdatedBy, f.UpdatedOn = NOW()
       WHERE f.FloorMasterId = FloorMasterId AND f.IsActive = 1;
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Floor deleted successfully', 'Floor not found');
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT f.FloorMasterId, f.BuildingMasterId, b.BulidingName, f.BranchId, f.FloorName, f.Quantity,
         (SELECT COUNT(*) FROM sittingplanner.RoomMaster r WHERE r.FloorMasterId = f.FloorMasterId AND r.IsActive = 1) AS Rooms
    FROM sittingplanner.FloorMaster f
    JOIN sittingplanner.BuildingMaster b ON b.BuildingMasterId = f.BuildingMasterId
   WHERE f.BranchId = BranchId AND f.IsActive = 1 AND (IFNULL(BuildingMasterId, 0) = 0 OR f.BuildingMasterId = BuildingMasterId)
   ORDER BY f.FloorMasterId;
END //

-- Action: ADD (or SAVE) adds a room to FloorMasterId, UPDATE renames RoomMasterId or changes its
-- Quantity, DELETE removes it (not while it has benches), GET lists. Every action returns the
-- active rooms of BranchId (of FloorMasterId when it is not 0) with their seats.
CREATE OR REPLACE PROCEDURE sittingplanner.AddDeleteUpdateGetRoom(
  IN Action VARCHAR(50), IN RoomMasterId INT, IN FloorMasterId INT, IN BranchId INT, IN RoomName VARCHAR(200), IN Quantity INT,
  IN CreatedBy INT, IN UpdatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('ADD', 'SAVE') THEN
    IF IFNULL(TRIM(RoomName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Room name is required';
    ELSEIF NOT EXISTS (SELECT 1 FROM sittingplanner.FloorMaster f WHERE f.FloorMasterId = FloorMasterId AND f.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Floor not found';
    ELSEIF EXISTS (SELECT 1 FROM sittingplanner.RoomMaster r WHERE r.FloorMasterId = FloorMasterId AND r.RoomName = RoomName AND r.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Room already exists';
    ELSE
      INSERT INTO sittingplanner.RoomMaster (FloorMasterId, BranchId, RoomName, Quantity, CreatedBy, IpAddress)
      VALUES (FloorMasterId, BranchId, RoomName, IFNULL(Quantity, 0), IFNULL(CreatedBy, 0), IpAddress);
      SET Rcode = 1, Rmessage = 'Room added successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE sittingplanner.RoomMaster r
       SET r.RoomName = IFNULL(NULLIF(RoomName, ''), r.RoomName), r.Quantity = IFNULL(Quantity, r.Quantity),
           r.UpdatedBy = UpdatedBy, r.UpdatedOn = NOW(), r.IpAddress = IpAddress
     WHERE r.RoomMasterId = RoomMasterId AND r.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Room updated successfully', 'Room not found');
  ELSEIF Action = 'DELETE' THEN
    IF EXISTS (SELECT 1 FROM sittingplanner.BenchMaster m WHERE m.RoomMasterId = RoomMasterId AND m.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Room has benches; delete them first';
    ELSE
      UPDATE sittingplanner.RoomMaster r SET r.IsActive = 0, r.UpdatedBy = UpdatedBy, r.UpdatedOn = NOW()
       WHERE r.RoomMasterId = RoomMasterId AND r.IsActive = 1;
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Room deleted successfully', 'Room not found');
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT r.RoomMasterId, r.FloorMasterId, f.FloorName, f.BuildingMasterId, r.BranchId, r.RoomName, r.Quantity,
         (SELECT IFNULL(SUM(m.Bench * m.StudentPerDesk), 0) FROM sittingplanner.BenchMaster m
           WHERE m.RoomMasterId = r.RoomMasterId AND m.IsActive = 1) AS Capacity
    FROM sittingplanner.RoomMaster r
    JOIN sittingplanner.FloorMaster f ON f.FloorMasterId = r.FloorMasterId
   WHERE r.BranchId = BranchId AND r.IsActive = 1 AND (IFNULL(FloorMasterId, 0) = 0 OR r.FloorMasterId = FloorMasterId)
   ORDER BY r.RoomMasterId;
END //

-- Action: SAVE sets the benches of each room of source_key_list ([{RoomMasterID, Bench,
-- StudentPerDesk, Rows}], replacing what the room had), DELETE removes BenchMasterId, GET lists.
-- Returns the active benches of BranchId (narrowed to RoomMasterId, FloorMasterId and
-- BuildingMasterId when they are not 0) with their seats and the seats filled on Date and Shift,
-- then the rooms that have seats filled on Date and Shift (FilledRooms).
CREATE OR REPLACE PROCEDURE sittingplanner.AddDeleteUpdateGetBench(
  IN source_key_list JSON, IN Action VARCHAR(50), IN Date VARCHAR(30), IN Shift VARCHAR(10), IN BenchMasterId INT,
  IN RoomMasterId INT, IN FloorMasterId INT, IN BuildingMasterId INT, IN BranchId INT, IN CreatedBy INT, IN UpdatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT sittingplanner.AsDate(Date);
  IF Action = 'SAVE' THEN
    IF JSON_LENGTH(IFNULL(source_key_list, '[]')) = 0 THEN
      SET Rcode = 0, Rmessage = 'No bench to save';
    ELSE
      UPDATE sittingplanner.BenchMaster m
        JOIN JSON_TABLE(source_key_list, '$[*]' COLUMNS (RoomMasterID INT PATH '$.RoomMasterID')) t ON t.RoomMasterID = m.RoomMasterId
         SET m.IsActive = 0, m.UpdatedBy = CreatedBy
       WHERE m.IsActive = 1;
      INSERT INTO sittingplanner.BenchMaster (RoomMasterId, BranchId, Bench, StudentPerDesk, `Rows`, CreatedBy, IpAddress)
      SELECT t.RoomMasterID, BranchId, IFNULL(t.Bench, 0), IFNULL(t.StudentPerDesk, 1), IFNULL(t.RowCount, 0), IFNULL(CreatedBy, 0), IpAddress
        FROM JSON_TABLE(source_key_list, '$[*]' COLUMNS (RoomMasterID INT PATH '$.RoomMasterID', Bench INT PATH '$.Bench',
             StudentPerDesk INT PATH '$.StudentPerDesk', RowCount INT PATH '$.Rows')) t
        JOIN sittingplanner.RoomMaster r ON r.RoomMasterId = t.RoomMasterID AND r.IsActive = 1;
      SET Rcode = 1, Rmessage = 'Benches saved successfully';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    UPDATE sittingplanner.BenchMaster m SET m.IsActive = 0, m.UpdatedBy = UpdatedBy WHERE m.BenchMasterId = BenchMasterId AND m.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Bench deleted successfully', 'Bench not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT m.BenchMasterId, m.RoomMasterId, r.RoomName, r.FloorMasterId, f.FloorName, f.BuildingMasterId, b.BulidingName, m.BranchId,
         m.Bench, m.StudentPerDesk, m.`Rows`, m.Bench * m.StudentPerDesk AS Capacity,
         (SELECT COUNT(*) FROM sittingplanner.BenchAssignToStudent a WHERE a.RoomId = m.RoomMasterId AND a.Date = vDate
           AND a.Shift = IFNULL(Shift, 0)) AS Filled
    FROM sittingplanner.BenchMaster m
    JOIN sittingplanner.RoomMaster r ON r.RoomMasterId = m.RoomMasterId
    JOIN sittingplanner.FloorMaster f ON f.FloorMasterId = r.FloorMasterId
    JOIN sittingplanner.BuildingMaster b ON b.BuildingMasterId = f.BuildingMasterId
   WHERE m.BranchId = BranchId AND m.IsActive = 1
     AND (IFNULL(RoomMasterId, 0) = 0 OR m.RoomMasterId = RoomMasterId)
     AND (IFNULL(FloorMasterId, 0) = 0 OR r.FloorMasterId = FloorMasterId)
     AND (IFNULL(BuildingMasterId, 0) = 0 OR f.BuildingMasterId = BuildingMasterId)
   ORDER BY m.BenchMasterId;
  SELECT a.RoomId AS RoomMasterId, r.RoomName, COUNT(*) AS Filled
    FROM sittingplanner.BenchAssignToStudent a
    JOIN sittingplanner.RoomMaster r ON r.RoomMasterId = a.RoomId
   WHERE a.BranchId = BranchId AND a.Date = vDate AND a.Shift = IFNULL(Shift, 0)
   GROUP BY a.RoomId, r.RoomName
   ORDER BY a.RoomId;
END //

-- Seats each student of AssignList ([{StudentId, RoomId, BenchAssignToStudentId,
-- StudentPerDeskCapacity, Rowno}]) on Date and Shift: a row with BenchAssignToStudentId 0 is a
-- new seat, else it moves that seat. Rcode 0 (nothing saved) when a new seat's student already
-- has one on that Date and Shift. Returns the seats of BuildingId (and FloorId when not 0) on
-- Date and Shift.
CREATE OR REPLACE PROCEDURE sittingplanner.AssignBenchToStudent(
  IN AssignList JSON, IN BranchId INT, IN BuildingId INT, IN FloorId INT, IN Gap INT, IN Time VARCHAR(50), IN Shift INT,
  IN OrderBy INT, IN SittingStructure INT, IN Date VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT sittingplanner.AsDate(Date);
  IF JSON_LENGTH(IFNULL(AssignList, '[]')) = 0 OR vDate IS NULL THEN
    SET Rcode = 0, Rmessage = 'Date and students are required';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(AssignList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId',
                   BenchAssignToStudentId INT PATH '$.BenchAssignToStudentId')) t
                   JOIN sittingplanner.BenchAssignToStudent a ON a.StudentId = t.StudentId AND a.Date = vDate AND a.Shift = IFNULL(Shift, 0)
                  WHERE IFNULL(t.BenchAssignToStudentId, 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'A student already has a seat on this date and shift';
  ELSE
    UPDATE sittingplanner.BenchAssignToStudent a
      JOIN JSON_TABLE(AssignList, '$[*]' COLUMNS (RoomId INT PATH '$.RoomId', BenchAssignToStudentId INT PATH '$.BenchAssignToStudentId',
           StudentPerDeskCapacity INT PATH '$.StudentPerDeskCapacity', Rowno INT PATH '$.Rowno')) t
        ON t.BenchAssignToStudentId = a.BenchAssignToStudentId
      JOIN sittingplanner.RoomMaster r ON r.RoomMasterId = t.RoomId
      JOIN sittingplanner.FloorMaster f ON f.FloorMasterId = r.FloorMasterId
       SET a.RoomId = t.RoomId, a.FloorId = r.FloorMasterId, a.BuildingId = f.BuildingMasterId, a.Rowno = IFNULL(t.Rowno, 0),
           a.StudentPerDeskCapacity = GREATEST(IFNULL(t.StudentPerDeskCapacity, 1), 1),
           a.Bench = CEIL(IFNULL(t.Rowno, 0) / GREATEST(IFNULL(t.StudentPerDeskCapacity, 1), 1)),
           a.Gap = IFNULL(Gap, 0), a.Time = Time, a.OrderBy = IFNULL(OrderBy, 0), a.SittingStructure = IFNULL(SittingStructure, 0);
    INSERT INTO sittingplanner.BenchAssignToStudent (BranchId, StudentId, RoomId, FloorId, BuildingId, Rowno, Bench,
        StudentPerDeskCapacity, Gap, Time, Shift, OrderBy, SittingStructure, Date)
    SELECT BranchId, t.StudentId, t.RoomId, r.FloorMasterId, f.BuildingMasterId, IFNULL(t.Rowno, 0),
           CEIL(IFNULL(t.Rowno, 0) / GREATEST(IFNULL(t.StudentPerDeskCapacity, 1), 1)), GREATEST(IFNULL(t.StudentPerDeskCapacity, 1), 1),
           IFNULL(Gap, 0), Time, IFNULL(Shift, 0), IFNULL(OrderBy, 0), IFNULL(SittingStructure, 0), vDate
      FROM JSON_TABLE(AssignList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', RoomId INT PATH '$.RoomId',
           BenchAssignToStudentId INT PATH '$.BenchAssignToStudentId', StudentPerDeskCapacity INT PATH '$.StudentPerDeskCapacity',
           Rowno INT PATH '$.Rowno')) t
      JOIN sittingplanner.RoomMaster r ON r.RoomMasterId = t.RoomId
      JOIN sittingplanner.FloorMaster f ON f.FloorMasterId = r.FloorMasterId
     WHERE IFNULL(t.BenchAssignToStudentId, 0) = 0;
    SET Rcode = 1, Rmessage = 'Seats assigned successfully';
  END IF;
  SELECT a.BenchAssignToStudentId, a.StudentId, s.StudentName, s.RollNo, a.RoomId, r.RoomName, a.FloorId, a.BuildingId, a.Rowno,
         a.Bench, a.StudentPerDeskCapacity, DATE_FORMAT(a.Date, '%d-%m-%Y') AS Date, a.Shift
    FROM sittingplanner.BenchAssignToStudent a
    JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId
    JOIN sittingplanner.RoomMaster r ON r.RoomMasterId = a.RoomId
   WHERE a.BranchId = BranchId AND a.Date = vDate AND a.Shift = IFNULL(Shift, 0)
     AND (IFNULL(BuildingId, 0) = 0 OR a.BuildingId = BuildingId) AND (IFNULL(FloorId, 0) = 0 OR a.FloorId = FloorId)
   ORDER BY a.RoomId, a.Rowno;
END //

-- Every seat of BranchId from FromDate to ToDate (when given) and Shift (when not 0), narrowed
-- to RoomId, FloorId and BuildingId when they are not 0, with the student, class and room.
CREATE OR REPLACE PROCEDURE sittingplanner.GetStudentSittingStructure(
  IN RoomId INT, IN FloorId INT, IN BuildingId INT, IN BranchId INT, IN Shift INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT DATE_FORMAT(a.Date, '%d-%m-%Y') AS Date, sec.SectionName, c.ClassName AS ClassMasterName, s.StudentName, b.BulidingName AS BuildingName,
         r.RoomName, f.FloorName, a.BenchAssignToStudentId, IFNULL(m.`Rows`, 0) AS `Rows`, s.RollNo, s.ClassId AS CurrentClassId,
         s.SectionId, a.RoomId, a.FloorId, a.BuildingId, a.SittingStructure, a.Shift, a.OrderBy, a.StudentPerDeskCapacity, a.Bench,
         br.BranchName AS SchoolName
    FROM sittingplanner.BenchAssignToStudent a
    JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    JOIN sittingplanner.RoomMaster r ON r.RoomMasterId = a.RoomId
    JOIN sittingplanner.FloorMaster f ON f.FloorMasterId = a.FloorId
    JOIN sittingplanner.BuildingMaster b ON b.BuildingMasterId = a.BuildingId
    LEFT JOIN sittingplanner.BenchMaster m ON m.RoomMasterId = a.RoomId AND m.IsActive = 1
    LEFT JOIN dbo.BranchMaster br ON br.BranchId = a.BranchId
   WHERE a.BranchId = BranchId
     AND (IFNULL(RoomId, 0) = 0 OR a.RoomId = RoomId) AND (IFNULL(FloorId, 0) = 0 OR a.FloorId = FloorId)
     AND (IFNULL(BuildingId, 0) = 0 OR a.BuildingId = BuildingId) AND (IFNULL(Shift, 0) = 0 OR a.Shift = Shift)
     AND (sittingplanner.AsDate(FromDate) IS NULL OR a.Date >= sittingplanner.AsDate(FromDate))
     AND (sittingplanner.AsDate(ToDate) IS NULL OR a.Date <= sittingplanner.AsDate(ToDate))
   ORDER BY a.RoomId, a.Date, a.Rowno;
END //

-- For each room and class-section seated (filters as GetStudentSittingStructure): the first seat
-- and the range of roll numbers seated there (ToFromRollNo).
CREATE OR REPLACE PROCEDURE sittingplanner.GetSittingRecordForClass(
  IN RoomId INT, IN FloorId INT, IN BuildingId INT, IN Shift INT, IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT MAX(sec.SectionName) AS SectionName, MAX(c.ClassName) AS ClassMasterName, MAX(b.BulidingName) AS BuildingName,
         MAX(r.RoomName) AS RoomName, MAX(f.FloorName) AS FloorName, MIN(a.BenchAssignToStudentId) AS BenchAssignToStudentId,
         IFNULL(MAX(m.`Rows`), 0) AS `Rows`, CONCAT(MIN(s.RollNo), '-', MAX(s.RollNo)) AS ToFromRollNo, s.ClassId AS CurrentClassId,
         s.SectionId, a.RoomId, a.FloorId, a.BuildingId
    FROM sittingplanner.BenchAssignToStudent a
    JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    JOIN sittingplanner.RoomMaster r ON r.RoomMasterId = a.RoomId
    JOIN sittingplanner.FloorMaster f ON f.FloorMasterId = a.FloorId
    JOIN sittingplanner.BuildingMaster b ON b.BuildingMasterId = a.BuildingId
    LEFT JOIN sittingplanner.BenchMaster m ON m.RoomMasterId = a.RoomId AND m.IsActive = 1
   WHERE a.BranchId = BranchId
     AND (IFNULL(RoomId, 0) = 0 OR a.RoomId = RoomId) AND (IFNULL(FloorId, 0) = 0 OR a.FloorId = FloorId)
     AND (IFNULL(BuildingId, 0) = 0 OR a.BuildingId = BuildingId) AND (IFNULL(Shift, 0) = 0 OR a.Shift = Shift)
     AND (sittingplanner.AsDate(FromDate) IS NULL OR a.Date >= sittingplanner.AsDate(FromDate))
     AND (sittingplanner.AsDate(ToDate) IS NULL OR a.Date <= sittingplanner.AsDate(ToDate))
   GROUP BY a.BuildingId, a.FloorId, a.RoomId, s.ClassId, s.SectionId
   ORDER BY a.BuildingId, a.FloorId, a.RoomId, s.ClassId, s.SectionId;
END //

-- Action: GET lists the seats of ClassId/SectionId on Date and Shift; DELETE takes those seats
-- away and lists the seats left in BranchId on Date and Shift.
CREATE OR REPLACE PROCEDURE sittingplanner.UpdateBenchAssignToStudentProc(
  IN Shift INT, IN ClassId INT, IN BranchId INT, IN SectionId INT, IN Date VARCHAR(30), IN Action VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT sittingplanner.AsDate(Date);
  IF Action = 'DELETE' THEN
    DELETE a FROM sittingplanner.BenchAssignToStudent a
      JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId
     WHERE a.BranchId = BranchId AND a.Date = vDate AND a.Shift = IFNULL(Shift, 0) AND s.ClassId = ClassId
       AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, CONCAT(ROW_COUNT(), ' seat(s) removed'), 'No seat found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.BenchAssignToStudentId, a.StudentId, s.StudentName, s.RollNo, s.ClassId, s.SectionId, a.RoomId, r.RoomName, a.Rowno, a.Bench,
         DATE_FORMAT(a.Date, '%d-%m-%Y') AS Date, a.Shift
    FROM sittingplanner.BenchAssignToStudent a
    JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId
    JOIN sittingplanner.RoomMaster r ON r.RoomMasterId = a.RoomId
   WHERE a.BranchId = BranchId AND a.Date = vDate AND a.Shift = IFNULL(Shift, 0)
     AND (Action = 'DELETE' OR (s.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)))
   ORDER BY a.RoomId, a.Rowno;
END //

-- Action: GET lists the active students of each class-section of source_key_list ([{ClassId,
-- SectionId, RowNo}]), in the list's order, then by roll number.
CREATE OR REPLACE PROCEDURE sittingplanner.GetStudentRecordClassandSectionwise(
  IN Action VARCHAR(50), IN source_key_list JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Action, 'GET') = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT t.RowNo, s.StudentMasterId AS StudentId, s.StudentName, s.RollNo, s.ClassId, c.ClassName, s.SectionId, sec.SectionName
    FROM JSON_TABLE(IFNULL(source_key_list, '[]'), '$[*]' COLUMNS (ClassId INT PATH '$.ClassId', SectionId INT PATH '$.SectionId',
         RowNo INT PATH '$.RowNo')) t
    JOIN dbo.StudentMaster s ON s.ClassId = t.ClassId AND s.SectionId = t.SectionId AND s.IsActive = 1
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE Rcode = 1
   ORDER BY t.RowNo, s.RollNo, s.StudentMasterId;
END //

-- For Branch on Date and Shift: the class-sections with their students and the students seated,
-- the students not seated yet, and each class-section's range of roll numbers.
CREATE OR REPLACE PROCEDURE sittingplanner.GetClassandSection(
  IN Branch VARCHAR(20), IN Date VARCHAR(30), IN Shift INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT sittingplanner.AsDate(Date);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT c.ClassId, c.ClassName, sec.SectionId, sec.SectionName, COUNT(s.StudentMasterId) AS Students,
         COUNT(a.BenchAssignToStudentId) AS Seated
    FROM dbo.ClassMaster c
    JOIN dbo.SectionMaster sec ON sec.ClassId = c.ClassId
    LEFT JOIN dbo.StudentMaster s ON s.ClassId = c.ClassId AND s.SectionId = sec.SectionId AND s.IsActive = 1
    LEFT JOIN sittingplanner.BenchAssignToStudent a ON a.StudentId = s.StudentMasterId AND a.Date = vDate AND a.Shift = IFNULL(Shift, 0)
   WHERE c.BranchId = Branch
   GROUP BY c.ClassId, c.ClassName, sec.SectionId, sec.SectionName
   ORDER BY c.ClassId, sec.SectionId;
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.RollNo, s.ClassId, s.SectionId
    FROM dbo.StudentMaster s
   WHERE s.BranchId = Branch AND s.IsActive = 1
     AND NOT EXISTS (SELECT 1 FROM sittingplanner.BenchAssignToStudent a WHERE a.StudentId = s.StudentMasterId AND a.Date = vDate
                       AND a.Shift = IFNULL(Shift, 0))
   ORDER BY s.ClassId, s.SectionId, s.RollNo;
  SELECT s.ClassId, s.SectionId, MIN(s.RollNo) AS FromRollNo, MAX(s.RollNo) AS ToRollNo
    FROM dbo.StudentMaster s
   WHERE s.BranchId = Branch AND s.IsActive = 1
   GROUP BY s.ClassId, s.SectionId
   ORDER BY s.ClassId, s.SectionId;
END //

-- For each active room of BuildingMasterId in BranchId: its seats (Capacity) and the seats filled
-- on Date and Shift.
CREATE OR REPLACE PROCEDURE sittingplanner.StudentPlanRecord(
  IN BranchId VARCHAR(20), IN BuildingMasterId INT, IN Date VARCHAR(30), IN Shift INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT sittingplanner.AsDate(Date);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT r.RoomMasterId, r.RoomName, f.FloorMasterId, f.FloorName,
         (SELECT IFNULL(SUM(m.Bench * m.StudentPerDesk), 0) FROM sittingplanner.BenchMaster m WHERE m.RoomMasterId = r.RoomMasterId AND m.IsActive = 1) AS Capacity,
         (SELECT COUNT(*) FROM sittingplanner.BenchAssignToStudent a WHERE a.RoomId = r.RoomMasterId AND a.Date = vDate AND a.Shift = IFNULL(Shift, 0)) AS Filled
    FROM sittingplanner.RoomMaster r
    JOIN sittingplanner.FloorMaster f ON f.FloorMasterId = r.FloorMasterId
   WHERE r.BranchId = BranchId AND r.IsActive = 1 AND f.BuildingMasterId = BuildingMasterId
   ORDER BY f.FloorMasterId, r.RoomMasterId;
END //
DELIMITER ;
