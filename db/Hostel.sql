-- Hostel: buildings, blocks, floors, rooms, bed categories, beds, bed assignment, leaving,
-- entry in/out, staff room assignment, gate-pass out list and dashboard counts.
CREATE TABLE IF NOT EXISTS hostel.BuildingMaster (
  BuildingId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  BuildingName VARCHAR(200) NOT NULL,
  BuildingCode VARCHAR(50) NULL,
  BuildingDescription VARCHAR(500) NULL,
  BuildingLocation VARCHAR(200) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS hostel.BlockMaster (
  BlockId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  BlockName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS hostel.FloorMaster (
  FloorId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  BuildingId INT NOT NULL,
  BlockId INT NOT NULL,
  FloorName VARCHAR(100) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS hostel.RoomMaster (
  RoomId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  BuildingId INT NOT NULL,
  BlockId INT NOT NULL,
  FloorId INT NOT NULL,
  RoomNo VARCHAR(50) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS hostel.CategoryMaster (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  CategoryName VARCHAR(200) NOT NULL,
  Amount INT NOT NULL DEFAULT 0,
  Description VARCHAR(500) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS hostel.BedMaster (
  BedId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  RoomId INT NOT NULL,
  BedNo INT NOT NULL,
  CategoryId INT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A student's bed; IsActive 0 with LeftDate once the student leaves the hostel.
CREATE TABLE IF NOT EXISTS hostel.AssignBed (
  AssignedId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  BedId INT NOT NULL,
  StudentId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  LeftDate DATETIME NULL,
  LeftBy INT NULL,
  IpAddress VARCHAR(50) NULL
);

-- A student's entry in or out of the hostel on a day (EntryStatus as the client sends it, e.g. IN, OUT, Leave).
CREATE TABLE IF NOT EXISTS hostel.StudentEntry (
  EntryId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  EntryStatus VARCHAR(50) NOT NULL,
  EntryDate DATE NOT NULL,
  CreatedBy VARCHAR(50) NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Rooms a staff member (warden) looks after.
CREATE TABLE IF NOT EXISTS hostel.StaffRoomAssignment (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  RoomId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Gate passes (students out of the hostel) are gatepass.tblAppointment (db/GATEPASS.sql).

-- Each bed with its room, floor, block, building and category.
CREATE OR REPLACE VIEW hostel.BedLocation AS
SELECT b.BedId, b.BedNo, b.IsActive, b.SchoolId, b.BranchId, b.CreatedBy, b.CreatedDate,
       IFNULL(b.CategoryId, 0) AS CategoryId, c.CategoryName,
       r.RoomId, r.RoomNo, f.FloorId, f.FloorName, bl.BlockId, bl.BlockName, bu.BuildingId, bu.BuildingName
  FROM hostel.BedMaster b
  JOIN hostel.RoomMaster r ON r.RoomId = b.RoomId
  LEFT JOIN hostel.FloorMaster f ON f.FloorId = r.FloorId
  LEFT JOIN hostel.BlockMaster bl ON bl.BlockId = r.BlockId
  LEFT JOIN hostel.BuildingMaster bu ON bu.BuildingId = r.BuildingId
  LEFT JOIN hostel.CategoryMaster c ON c.CategoryId = b.CategoryId;

-- Each student with the class, section and gender names the hostel lists show.
CREATE OR REPLACE VIEW hostel.StudentInfo AS
SELECT s.StudentMasterId, s.StudentName, s.BranchId, s.ClassId, c.ClassName AS ClassMasterName, s.SectionId,
       sec.SectionName, s.GenderId, CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' ELSE '' END AS Gender,
       s.AdmissionNumber, s.RollNo, s.HostelNo, s.FatherName, s.MotherName, s.MobileNo1, s.MobileNo2,
       s.ImagePath AS StudentImage, s.FatherImage, s.MotherImage, s.Guardian1Name, s.Guardian2Name, s.Guardian1Mobile,
       s.Guardian2Mobile, s.GuardianImage1, s.GuardianImage2, br.BranchName AS DisplayBranchName
  FROM dbo.StudentMaster s
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  LEFT JOIN dbo.BranchMaster br ON br.BranchId = s.BranchId;

-- 'yyyy-MM-dd' or 'dd-MM-yyyy' text as a date (NULL stays NULL).
CREATE OR REPLACE FUNCTION hostel.ToDate(Value VARCHAR(30)) RETURNS DATE DETERMINISTIC
  RETURN CASE WHEN Value IS NULL OR Value = '' THEN NULL
              WHEN Value REGEXP '^[0-9]{4}-' THEN CAST(LEFT(Value, 10) AS DATE)
              ELSE STR_TO_DATE(LEFT(Value, 10), '%d-%m-%Y') END;

DELIMITER //
-- Action: SAVE adds a building (name required, unique in the branch), UPDATE changes BuildingId,
-- GET lists them; each returns the buildings of BranchId.
CREATE OR REPLACE PROCEDURE hostel.AddBuildingMaster(
  IN SchoolId INT, IN BranchId INT, IN Action VARCHAR(50), IN BuildingId INT, IN BuildingName VARCHAR(200),
  IN IsActive INT, IN CreatedBy INT, IN BuildingCode VARCHAR(50), IN BuildingDescription VARCHAR(500),
  IN BuildingLocation VARCHAR(200), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(BuildingName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Building name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM hostel.BuildingMaster b WHERE b.BranchId = BranchId
           AND b.BuildingName = BuildingName AND b.BuildingId <> IFNULL(BuildingId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Building already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO hostel.BuildingMaster (SchoolId, BranchId, BuildingName, BuildingCode, BuildingDescription, BuildingLocation, IsActive, CreatedBy, IPAddress)
    VALUES (IFNULL(SchoolId, 0), BranchId, BuildingName, BuildingCode, BuildingDescription, BuildingLocation, IFNULL(IsActive, 1), CreatedBy, ipAddress);
    SET Rcode = 1, Rmessage = 'Building saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    IF EXISTS (SELECT 1 FROM hostel.BuildingMaster b WHERE b.BuildingId = BuildingId AND b.BranchId = BranchId) THEN
      UPDATE hostel.BuildingMaster b
         SET b.BuildingName = BuildingName, b.BuildingCode = BuildingCode, b.BuildingDescription = BuildingDescription,
             b.BuildingLocation = BuildingLocation, b.IsActive = IFNULL(IsActive, b.IsActive), b.IPAddress = ipAddress
       WHERE b.BuildingId = BuildingId;
      SET Rcode = 1, Rmessage = 'Building updated successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Building not found';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT b.SchoolId, b.BuildingId, b.BuildingName, b.IsActive, DATE_FORMAT(b.UploadDate, '%d-%m-%Y') AS UploadDate,
         b.BuildingCode, b.BuildingDescription, b.BuildingLocation
    FROM hostel.BuildingMaster b WHERE b.BranchId = BranchId ORDER BY b.BuildingId;
END //

-- Action: SAVE adds a block (name required, unique in the branch), UPDATE changes BlockId, GET
-- lists them; each returns the blocks of BranchId.
CREATE OR REPLACE PROCEDURE hostel.AddBlockMaster(
  IN SchoolId INT, IN BranchId INT, IN Action VARCHAR(50), IN BlockId INT, IN BlockName VARCHAR(200),
  IN IsActive INT, IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(BlockName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Block name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM hostel.BlockMaster b WHERE b.BranchId = BranchId
           AND b.BlockName = BlockName AND b.BlockId <> IFNULL(BlockId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Block already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO hostel.BlockMaster (SchoolId, BranchId, BlockName, IsActive, CreatedBy)
    VALUES (IFNULL(SchoolId, 0), BranchId, BlockName, IFNULL(IsActive, 1), CreatedBy);
    SET Rcode = 1, Rmessage = 'Block saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    IF EXISTS (SELECT 1 FROM hostel.BlockMaster b WHERE b.BlockId = BlockId AND b.BranchId = BranchId) THEN
      UPDATE hostel.BlockMaster b SET b.BlockName = BlockName, b.IsActive = IFNULL(IsActive, b.IsActive) WHERE b.BlockId = BlockId;
      SET Rcode = 1, Rmessage = 'Block updated successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Block not found';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT b.SchoolId, b.BlockId, b.BlockName, b.IsActive, DATE_FORMAT(b.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM hostel.BlockMaster b WHERE b.BranchId = BranchId ORDER BY b.BlockId;
END //

-- Action: SAVE adds a floor to BuildingId/BlockId (name required, unique there), UPDATE changes
-- FloorId, GET lists the floors of BranchId (only BuildingId's / BlockId's when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetFloorMaster(
  IN SchoolId INT, IN BranchId INT, IN BlockId INT, IN BuildingId INT, IN Action VARCHAR(50), IN FloorId INT,
  IN FloorName VARCHAR(100), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(FloorName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Floor name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM hostel.FloorMaster f WHERE f.BranchId = BranchId
           AND f.BuildingId = BuildingId AND f.BlockId = BlockId AND f.FloorName = FloorName AND f.FloorId <> IFNULL(FloorId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Floor already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO hostel.FloorMaster (SchoolId, BranchId, BuildingId, BlockId, FloorName, CreatedBy)
    VALUES (IFNULL(SchoolId, 0), BranchId, BuildingId, BlockId, FloorName, CreatedBy);
    SET Rcode = 1, Rmessage = 'Floor saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    IF EXISTS (SELECT 1 FROM hostel.FloorMaster f WHERE f.FloorId = FloorId AND f.BranchId = BranchId) THEN
      UPDATE hostel.FloorMaster f SET f.FloorName = FloorName, f.BuildingId = BuildingId, f.BlockId = BlockId WHERE f.FloorId = FloorId;
      SET Rcode = 1, Rmessage = 'Floor updated successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Floor not found';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT f.SchoolId, bl.BlockName, bu.BuildingName, f.FloorId, f.BlockId, f.BuildingId, f.FloorName, f.IsActive,
         DATE_FORMAT(f.CreatedDate, '%d-%m-%Y') AS CreatedDate
    FROM hostel.FloorMaster f
    LEFT JOIN hostel.BlockMaster bl ON bl.BlockId = f.BlockId
    LEFT JOIN hostel.BuildingMaster bu ON bu.BuildingId = f.BuildingId
   WHERE f.BranchId = BranchId
     AND (Action <> 'GET' OR ((IFNULL(BuildingId, 0) = 0 OR f.BuildingId = BuildingId) AND (IFNULL(BlockId, 0) = 0 OR f.BlockId = BlockId)))
   ORDER BY f.FloorId;
END //

-- Action: SAVE adds room RoomNo on FloorId (unique on the floor), UPDATE changes RoomId, GET lists
-- the rooms of BranchId (only FloorId's / BlockId's / BuildingId's when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetRoomMaster(
  IN SchoolId INT, IN BranchId INT, IN Action VARCHAR(50), IN RoomId INT, IN RoomNo VARCHAR(50), IN FloorId INT,
  IN BlockId INT, IN BuildingId INT, IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(RoomNo), '') = '' OR IFNULL(FloorId, 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'Room number and floor are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM hostel.RoomMaster r WHERE r.FloorId = FloorId
           AND r.RoomNo = RoomNo AND r.RoomId <> IFNULL(RoomId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Room already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO hostel.RoomMaster (SchoolId, BranchId, BuildingId, BlockId, FloorId, RoomNo, CreatedBy)
    VALUES (IFNULL(SchoolId, 0), BranchId, BuildingId, BlockId, FloorId, RoomNo, CreatedBy);
    SET Rcode = 1, Rmessage = 'Room saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    IF EXISTS (SELECT 1 FROM hostel.RoomMaster r WHERE r.RoomId = RoomId AND r.BranchId = BranchId) THEN
      UPDATE hostel.RoomMaster r SET r.RoomNo = RoomNo, r.FloorId = FloorId, r.BlockId = BlockId, r.BuildingId = BuildingId
       WHERE r.RoomId = RoomId;
      SET Rcode = 1, Rmessage = 'Room updated successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Room not found';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT r.BuildingId, bu.BuildingName, bl.BlockName, f.FloorName, r.BlockId, r.FloorId, r.RoomNo, r.SchoolId,
         DATE_FORMAT(r.CreatedDate, '%d-%m-%Y') AS CreatedDate, r.RoomId
    FROM hostel.RoomMaster r
    LEFT JOIN hostel.FloorMaster f ON f.FloorId = r.FloorId
    LEFT JOIN hostel.BlockMaster bl ON bl.BlockId = r.BlockId
    LEFT JOIN hostel.BuildingMaster bu ON bu.BuildingId = r.BuildingId
   WHERE r.BranchId = BranchId
     AND (Action <> 'GET' OR ((IFNULL(FloorId, 0) = 0 OR r.FloorId = FloorId) AND (IFNULL(BlockId, 0) = 0 OR r.BlockId = BlockId)
          AND (IFNULL(BuildingId, 0) = 0 OR r.BuildingId = BuildingId)))
   ORDER BY r.RoomId;
END //

-- The hostels (buildings) of BranchId in which students have a bed now, with their count.
CREATE OR REPLACE PROCEDURE dbo.GetAssignedHostelNames(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT l.BuildingId, l.BuildingName AS HostelName, COUNT(*) AS TotalStudent
    FROM hostel.AssignBed a JOIN hostel.BedLocation l ON l.BedId = a.BedId
   WHERE a.BranchId = BranchId AND a.IsActive = 1
   GROUP BY l.BuildingId, l.BuildingName ORDER BY l.BuildingName;
END //

-- Action: SAVE adds a bed category (name required, unique in the branch), UPDATE changes
-- CategoryId, GET lists them; each returns the categories of BranchId.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetCategoryMaster(
  IN SchoolId INT, IN BranchId INT, IN Action VARCHAR(50), IN CategoryId INT, IN CategoryName VARCHAR(200),
  IN Amount INT, IN Description VARCHAR(500), IN IsActive INT, IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(CategoryName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Category name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM hostel.CategoryMaster c WHERE c.BranchId = BranchId
           AND c.CategoryName = CategoryName AND c.CategoryId <> IFNULL(CategoryId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Category already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO hostel.CategoryMaster (SchoolId, BranchId, CategoryName, Amount, Description, IsActive, CreatedBy)
    VALUES (IFNULL(SchoolId, 0), BranchId, CategoryName, IFNULL(Amount, 0), Description, IFNULL(IsActive, 1), CreatedBy);
    SET Rcode = 1, Rmessage = 'Category saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    IF EXISTS (SELECT 1 FROM hostel.CategoryMaster c WHERE c.CategoryId = CategoryId AND c.BranchId = BranchId) THEN
      UPDATE hostel.CategoryMaster c SET c.CategoryName = CategoryName, c.Amount = IFNULL(Amount, 0),
             c.Description = Description, c.IsActive = IFNULL(IsActive, c.IsActive)
       WHERE c.CategoryId = CategoryId;
      SET Rcode = 1, Rmessage = 'Category updated successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Category not found';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT c.CategoryId, c.CategoryName, c.Amount, c.Description, c.IsActive, c.SchoolId
    FROM hostel.CategoryMaster c WHERE c.BranchId = BranchId ORDER BY c.CategoryId;
END //

-- Action: SAVE adds bed BedNo to RoomId (unique in the room), UPDATE changes BedId,
-- NOTASSIGNEDBED lists the active beds of RoomId that no student has, GET lists the beds of
-- BranchId (only RoomId's / FloorId's / BlockId's / BuildingId's when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetBedMaster(
  IN BedId INT, IN BuildingId INT, IN BlockId INT, IN FloorId INT, IN BranchId INT, IN SchoolId INT,
  IN Action VARCHAR(50), IN CreatedBy INT, IN BedNo INT, IN CategoryId INT, IN RoomId INT, IN IsActive INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM hostel.RoomMaster r WHERE r.RoomId = RoomId AND r.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Room not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM hostel.BedMaster b WHERE b.RoomId = RoomId
           AND b.BedNo = BedNo AND (Action = 'SAVE' OR b.BedId <> BedId)) THEN
    SET Rcode = 0, Rmessage = 'Bed already exists in the room';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO hostel.BedMaster (SchoolId, BranchId, RoomId, BedNo, CategoryId, IsActive, CreatedBy)
    VALUES (IFNULL(SchoolId, 0), BranchId, RoomId, BedNo, NULLIF(CategoryId, 0), IFNULL(IsActive, 1), CreatedBy);
    SET Rcode = 1, Rmessage = 'Bed saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    IF EXISTS (SELECT 1 FROM hostel.BedMaster b WHERE b.BedId = BedId AND b.BranchId = BranchId) THEN
      UPDATE hostel.BedMaster b SET b.RoomId = RoomId, b.BedNo = BedNo, b.CategoryId = NULLIF(CategoryId, 0),
             b.IsActive = IFNULL(IsActive, b.IsActive)
       WHERE b.BedId = BedId;
      SET Rcode = 1, Rmessage = 'Bed updated successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Bed not found';
    END IF;
  ELSEIF Action IN ('GET', 'NOTASSIGNEDBED') THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT IFNULL(l.FloorId, 0) AS FloorId, l.FloorName, IFNULL(l.BuildingId, 0) AS BuildingId, l.BuildingName,
         IFNULL(l.BlockId, 0) AS BlockId, l.BlockName, l.RoomId, l.RoomNo, l.BedId, l.BedNo, l.CategoryId, l.CategoryName,
         l.SchoolId, l.IsActive, DATE_FORMAT(l.CreatedDate, '%d-%m-%Y') AS CreatedDate
    FROM hostel.BedLocation l
   WHERE l.BranchId = BranchId
     AND (Action <> 'NOTASSIGNEDBED' OR (l.RoomId = RoomId AND l.IsActive = 1
          AND NOT EXISTS (SELECT 1 FROM hostel.AssignBed a WHERE a.BedId = l.BedId AND a.IsActive = 1)))
     AND (Action <> 'GET' OR ((IFNULL(RoomId, 0) = 0 OR l.RoomId = RoomId) AND (IFNULL(FloorId, 0) = 0 OR l.FloorId = FloorId)
          AND (IFNULL(BlockId, 0) = 0 OR l.BlockId = BlockId) AND (IFNULL(BuildingId, 0) = 0 OR l.BuildingId = BuildingId)))
   ORDER BY l.RoomId, l.BedNo;
END //

-- Action: SAVE adds the next bed (BedNo = highest in the room + 1) to RoomId and gives it to
-- StudentId (who must be in BranchId and have no bed yet), GET lists the beds of RoomId with the
-- student on each (AssignedId/StudentId 0 for a free bed).
CREATE OR REPLACE PROCEDURE dbo.CreateNewBedForGalbeliaSchool(
  IN Action VARCHAR(50), IN BedId INT, IN BranchId INT, IN RoomId INT, IN StudentId INT, IN IsActive INT,
  IN CreatedBy INT, IN CreatedOn INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBedId INT;
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM hostel.RoomMaster r WHERE r.RoomId = RoomId AND r.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Room not found';
    ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Student not found';
    ELSEIF EXISTS (SELECT 1 FROM hostel.AssignBed a WHERE a.StudentId = StudentId AND a.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Student already has a bed';
    ELSE
      INSERT INTO hostel.BedMaster (SchoolId, BranchId, RoomId, BedNo, IsActive, CreatedBy)
      SELECT 0, BranchId, RoomId, IFNULL(MAX(b.BedNo), 0) + 1, IFNULL(IsActive, 1), CreatedBy
        FROM hostel.BedMaster b WHERE b.RoomId = RoomId;
      SET vBedId = LAST_INSERT_ID();
      INSERT INTO hostel.AssignBed (BranchId, BedId, StudentId, IsActive, CreatedBy)
      VALUES (BranchId, vBedId, StudentId, 1, CreatedBy);
      SET Rcode = 1, Rmessage = 'Bed created and assigned successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT l.BranchId, IFNULL(l.FloorId, 0) AS FloorId, l.FloorName, l.RoomId, l.RoomNo, l.BedId, l.BedNo, l.IsActive,
         IFNULL(l.CreatedBy, 0) AS CreatedBy, DATE_FORMAT(l.CreatedDate, '%d-%m-%Y') AS CreatedDate,
         IFNULL(a.AssignedId, 0) AS AssignedId, IFNULL(a.StudentId, 0) AS StudentId
    FROM hostel.BedLocation l
    LEFT JOIN hostel.AssignBed a ON a.BedId = l.BedId AND a.IsActive = 1
   WHERE l.RoomId = RoomId AND l.BranchId = BranchId
   ORDER BY l.BedNo;
END //

-- Action: SAVE gives BedId (active, in BranchId, free) to StudentId (in BranchId, without a bed),
-- UPDATE changes AssignedId's bed, student and state, GET lists the branch's current assignments
-- (only AssignedId's when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetAssignBed(
  IN Action VARCHAR(50), IN BranchId INT, IN AssignedId INT, IN BedId INT, IN StudentId INT, IN IsActive INT,
  IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM hostel.BedMaster b WHERE b.BedId = BedId AND b.BranchId = BranchId AND b.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Bed not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM hostel.AssignBed a WHERE a.BedId = BedId AND a.IsActive = 1
           AND a.AssignedId <> IFNULL(AssignedId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Bed is already assigned';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM hostel.AssignBed a WHERE a.StudentId = StudentId AND a.IsActive = 1
           AND a.AssignedId <> IFNULL(AssignedId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Student already has a bed';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO hostel.AssignBed (BranchId, BedId, StudentId, IsActive, CreatedBy) VALUES (BranchId, BedId, StudentId, 1, CreatedBy);
    SET Rcode = 1, Rmessage = 'Bed assigned successfully';
  ELSEIF Action = 'UPDATE' THEN
    IF EXISTS (SELECT 1 FROM hostel.AssignBed a WHERE a.AssignedId = AssignedId AND a.BranchId = BranchId) THEN
      UPDATE hostel.AssignBed a SET a.BedId = BedId, a.StudentId = StudentId, a.IsActive = IFNULL(IsActive, a.IsActive)
       WHERE a.AssignedId = AssignedId;
      SET Rcode = 1, Rmessage = 'Assignment updated successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Assignment not found';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.BedId, a.StudentId, a.IsActive, a.AssignedId, a.BranchId
    FROM hostel.AssignBed a
   WHERE a.BranchId = BranchId AND a.IsActive = 1 AND (Action <> 'GET' OR IFNULL(AssignedId, 0) = 0 OR a.AssignedId = AssignedId)
   ORDER BY a.AssignedId;
END //

-- Action: GET lists the active beds of BranchId that no student has; GETLIST lists the students
-- of BranchId who have a bed, with the bed's place and the student's family details.
CREATE OR REPLACE PROCEDURE dbo.GetBedForAssign2(IN Action VARCHAR(50), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
    SELECT l.BedId, l.BlockName, l.CategoryName, IFNULL(l.BlockId, 0) AS BlockId, l.BuildingName, IFNULL(l.BuildingId, 0) AS BuildingId,
           l.FloorName, IFNULL(l.FloorId, 0) AS FloorId, l.RoomNo, l.RoomId, l.BedNo
      FROM hostel.BedLocation l
     WHERE l.BranchId = BranchId AND l.IsActive = 1
       AND NOT EXISTS (SELECT 1 FROM hostel.AssignBed a WHERE a.BedId = l.BedId AND a.IsActive = 1)
     ORDER BY l.RoomId, l.BedNo;
  ELSEIF Action = 'GETLIST' THEN
    SET Rcode = 1, Rmessage = 'Success';
    SELECT l.BedId, s.StudentMasterId AS StudentId, s.StudentName, s.Gender, s.GenderId, s.ClassMasterName, s.SectionName,
           s.AdmissionNumber, s.HostelNo, s.FatherName, s.MotherName, l.BlockName, IFNULL(l.BlockId, 0) AS BlockId, l.BuildingName,
           IFNULL(l.BuildingId, 0) AS BuildingId, l.FloorName, IFNULL(l.FloorId, 0) AS FloorId, l.RoomNo, l.RoomId, l.BedNo,
           s.MobileNo2, s.RollNo, s.StudentImage, s.GuardianImage1, s.FatherImage, s.MotherImage, s.Guardian1Name,
           s.Guardian2Name, s.Guardian1Mobile, s.Guardian2Mobile, s.GuardianImage2
      FROM hostel.AssignBed a
      JOIN hostel.BedLocation l ON l.BedId = a.BedId
      JOIN hostel.StudentInfo s ON s.StudentMasterId = a.StudentId
     WHERE a.BranchId = BranchId AND a.IsActive = 1
     ORDER BY l.RoomId, l.BedNo;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
    SELECT NULL AS BedId LIMIT 0;
  END IF;
END //

-- Action: LEAVE (or SAVE) frees StudentId's bed (LeftDate now); Rcode 0 when the student has no
-- bed. Every action then lists the branch's students who have left, latest first (GET only lists).
CREATE OR REPLACE PROCEDURE dbo.LeaveStudentFromHostel(
  IN Action VARCHAR(50), IN StudentId INT, IN BranchId INT, IN CreatedBy INT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('LEAVE', 'SAVE') THEN
    IF EXISTS (SELECT 1 FROM hostel.AssignBed a WHERE a.StudentId = StudentId AND a.BranchId = BranchId AND a.IsActive = 1) THEN
      UPDATE hostel.AssignBed a SET a.IsActive = 0, a.LeftDate = NOW(), a.LeftBy = CreatedBy, a.IpAddress = ipAddress
       WHERE a.StudentId = StudentId AND a.BranchId = BranchId AND a.IsActive = 1;
      SET Rcode = 1, Rmessage = 'Student left the hostel';
    ELSE
      SET Rcode = 0, Rmessage = 'Student has no bed in the hostel';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.BedId, s.StudentMasterId, s.StudentName, s.Gender, s.GenderId, s.ClassMasterName, s.SectionName, s.AdmissionNumber,
         s.HostelNo, s.FatherName, l.BlockName, IFNULL(l.BlockId, 0) AS BlockId, l.BuildingName, IFNULL(l.BuildingId, 0) AS BuildingId,
         l.FloorName, IFNULL(l.FloorId, 0) AS FloorId, l.RoomNo, l.RoomId, l.BedNo,
         DATE_FORMAT(a.LeftDate, '%d-%m-%Y') AS LeftDate, a.IpAddress, IFNULL(a.LeftBy, 0) AS CreatedBy
    FROM hostel.AssignBed a
    JOIN hostel.BedLocation l ON l.BedId = a.BedId
    JOIN hostel.StudentInfo s ON s.StudentMasterId = a.StudentId
   WHERE a.BranchId = BranchId AND a.IsActive = 0 AND a.LeftDate IS NOT NULL
   ORDER BY a.LeftDate DESC, a.AssignedId DESC;
END //

-- The students of BranchId who have a bed in RoomId (or, RoomId 0, anywhere in BlockId, or,
-- both 0, anywhere). Action: GET.
CREATE OR REPLACE PROCEDURE dbo.GetStudentDetailsRoomWise(
  IN Action VARCHAR(50), IN BranchId INT, IN BlockId INT, IN RoomId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT l.BedId, s.StudentMasterId AS StudentId, s.StudentName, s.Gender, s.GenderId, s.ClassMasterName, s.SectionName,
         s.AdmissionNumber, s.HostelNo, s.FatherName, l.BlockName, IFNULL(l.BlockId, 0) AS BlockId, l.BuildingName,
         IFNULL(l.BuildingId, 0) AS BuildingId, l.FloorName, IFNULL(l.FloorId, 0) AS FloorId, l.RoomNo, l.RoomId, l.BedNo,
         s.MobileNo2, s.StudentImage AS ImagePath
    FROM hostel.AssignBed a
    JOIN hostel.BedLocation l ON l.BedId = a.BedId
    JOIN hostel.StudentInfo s ON s.StudentMasterId = a.StudentId
   WHERE a.BranchId = BranchId AND a.IsActive = 1
     AND (IFNULL(RoomId, 0) = 0 OR l.RoomId = RoomId) AND (IFNULL(BlockId, 0) = 0 OR l.BlockId = BlockId)
   ORDER BY l.RoomId, l.BedNo;
END //

-- Action: GET lists the students of BranchId with a hostel number (only HostelNo's when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetHostelNo(
  IN Action VARCHAR(50), IN BranchId INT, IN HostelNo VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT s.StudentMasterId, s.StudentName, s.HostelNo
    FROM dbo.StudentMaster s
   WHERE Action = 'GET' AND s.BranchId = BranchId AND IFNULL(s.HostelNo, '') <> ''
     AND (IFNULL(HostelNo, '') = '' OR s.HostelNo = HostelNo)
   ORDER BY s.HostelNo, s.StudentName;
END //

-- Action: SAVE records StudentId's EntryStatus on Date (today when empty; 'yyyy-MM-dd' or
-- 'dd-MM-yyyy'), UPDATE changes the status the student has on that day, GET lists. Each returns
-- the entries of BranchId between FromDate and ToDate (open ends when empty), only StudentId's
-- when given.
CREATE OR REPLACE PROCEDURE dbo.Sp_HostelStudentEntryInOut(
  IN BranchId INT, IN Action VARCHAR(50), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN EntryStatus VARCHAR(50),
  IN StudentId INT, IN Date VARCHAR(30), IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500), IN ipAddress VARCHAR(50))
BEGIN
  DECLARE vDate DATE DEFAULT IFNULL(hostel.ToDate(Date), CURDATE());
  IF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND IFNULL(EntryStatus, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Entry status is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO hostel.StudentEntry (BranchId, StudentId, EntryStatus, EntryDate, CreatedBy, IpAddress)
    VALUES (BranchId, StudentId, EntryStatus, vDate, CreatedBy, ipAddress);
    SET Rcode = 1, Rmessage = 'Entry saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    IF EXISTS (SELECT 1 FROM hostel.StudentEntry e WHERE e.StudentId = StudentId AND e.EntryDate = vDate) THEN
      UPDATE hostel.StudentEntry e SET e.EntryStatus = EntryStatus, e.IpAddress = ipAddress
       WHERE e.StudentId = StudentId AND e.EntryDate = vDate;
      SET Rcode = 1, Rmessage = 'Entry updated successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'No entry of the student on that day';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT e.StudentId, s.StudentName, s.FatherName, s.ClassMasterName, s.SectionName, s.Gender, s.GenderId, e.BranchId,
         e.EntryStatus, DATE_FORMAT(e.EntryDate, '%d-%m-%Y') AS Date, l.BuildingName, l.BlockName, s.HostelNo, l.RoomNo,
         s.DisplayBranchName
    FROM hostel.StudentEntry e
    JOIN hostel.StudentInfo s ON s.StudentMasterId = e.StudentId
    LEFT JOIN hostel.AssignBed a ON a.StudentId = e.StudentId AND a.IsActive = 1
    LEFT JOIN hostel.BedLocation l ON l.BedId = a.BedId
   WHERE e.BranchId = BranchId
     AND (hostel.ToDate(FromDate) IS NULL OR e.EntryDate >= hostel.ToDate(FromDate))
     AND (hostel.ToDate(ToDate) IS NULL OR e.EntryDate <= hostel.ToDate(ToDate))
     AND (IFNULL(StudentId, 0) = 0 OR e.StudentId = StudentId)
   ORDER BY e.EntryDate, e.EntryId;
END //

-- The entries between FromDate and ToDate of the BranchId students who have a bed in a room
-- that StaffId looks after (every room of the branch when StaffId is 0).
CREATE OR REPLACE PROCEDURE examptc.Sp_HostelStudentEntryInOutForGalbelia(
  IN BranchId INT, IN StaffId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT e.StudentId, s.StudentName, s.FatherName, s.ClassMasterName, s.SectionName, s.Gender, s.GenderId, e.BranchId,
         e.EntryStatus, DATE_FORMAT(e.EntryDate, '%d-%m-%Y') AS Date, s.HostelNo, l.BuildingName AS HostelName, s.DisplayBranchName
    FROM hostel.StudentEntry e
    JOIN hostel.StudentInfo s ON s.StudentMasterId = e.StudentId
    JOIN hostel.AssignBed a ON a.StudentId = e.StudentId AND a.IsActive = 1
    JOIN hostel.BedLocation l ON l.BedId = a.BedId
   WHERE e.BranchId = BranchId
     AND (IFNULL(StaffId, 0) = 0 OR EXISTS (SELECT 1 FROM hostel.StaffRoomAssignment sr
          WHERE sr.StaffId = StaffId AND sr.RoomId = l.RoomId AND sr.IsActive = 1))
     AND (FromDate IS NULL OR e.EntryDate >= hostel.ToDate(FromDate))
     AND (ToDate IS NULL OR e.EntryDate <= hostel.ToDate(ToDate))
   ORDER BY e.EntryDate, e.EntryId;
END //

-- Action: SAVE (or ADD) gives RoomId (in BranchId) to StaffId, UPDATE makes RoomId the only room
-- of StaffId, DELETE takes RoomId from StaffId, GET lists. Each returns the branch's staff rooms
-- (only StaffId's when given) with the number of students who have a bed in each.
CREATE OR REPLACE PROCEDURE examptc.Proc_addUpdateStaffRoomAssignment(
  IN Action VARCHAR(50), IN BranchId INT, IN StaffId INT, IN RoomId INT, IN CreatedBy INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('SAVE', 'ADD', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM hostel.RoomMaster r WHERE r.RoomId = RoomId AND r.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Room not found';
  ELSEIF Action IN ('SAVE', 'ADD', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action IN ('SAVE', 'ADD') AND EXISTS (SELECT 1 FROM hostel.StaffRoomAssignment sr WHERE sr.StaffId = StaffId AND sr.RoomId = RoomId AND sr.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Room is already assigned to the staff';
  ELSEIF Action IN ('SAVE', 'ADD') THEN
    INSERT INTO hostel.StaffRoomAssignment (BranchId, StaffId, RoomId, CreatedBy) VALUES (BranchId, StaffId, RoomId, CreatedBy);
    SET Rcode = 1, Rmessage = 'Room assigned successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE hostel.StaffRoomAssignment sr SET sr.IsActive = 0 WHERE sr.StaffId = StaffId AND sr.BranchId = BranchId AND sr.RoomId <> RoomId;
    INSERT INTO hostel.StaffRoomAssignment (BranchId, StaffId, RoomId, CreatedBy)
    SELECT BranchId, StaffId, RoomId, CreatedBy FROM DUAL
     WHERE NOT EXISTS (SELECT 1 FROM hostel.StaffRoomAssignment sr WHERE sr.StaffId = StaffId AND sr.RoomId = RoomId AND sr.IsActive = 1);
    SET Rcode = 1, Rmessage = 'Room assignment updated successfully';
  ELSEIF Action = 'DELETE' THEN
    UPDATE hostel.StaffRoomAssignment sr SET sr.IsActive = 0 WHERE sr.StaffId = StaffId AND sr.RoomId = RoomId AND sr.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Room assignment removed', 'Room assignment not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT sr.StaffId, sr.RoomId, r.RoomNo, st.StaffName,
         (SELECT COUNT(*) FROM hostel.AssignBed a JOIN hostel.BedMaster b ON b.BedId = a.BedId
           WHERE b.RoomId = sr.RoomId AND a.IsActive = 1) AS StdCount
    FROM hostel.StaffRoomAssignment sr
    JOIN hostel.RoomMaster r ON r.RoomId = sr.RoomId
    JOIN dbo.StaffMaster st ON st.StaffMasterId = sr.StaffId
   WHERE sr.BranchId = BranchId AND sr.IsActive = 1 AND (IFNULL(StaffId, 0) = 0 OR sr.StaffId = StaffId)
   ORDER BY st.StaffName, r.RoomNo;
END //

-- The students who have a bed in RoomId now. Action: GET.
CREATE OR REPLACE PROCEDURE examptc.GetStudentsByHostelNo_Galbelia(IN Action VARCHAR(50), IN RoomId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ClassMasterName, s.SectionName, s.Gender, s.FatherName, s.MotherName
    FROM hostel.AssignBed a
    JOIN hostel.BedMaster b ON b.BedId = a.BedId
    JOIN hostel.StudentInfo s ON s.StudentMasterId = a.StudentId
   WHERE b.RoomId = RoomId AND a.IsActive = 1
   ORDER BY b.BedNo;
END //

-- The hostel students of BranchId who went out on a gate pass generated between FromDate and
-- ToDate (open ends when empty), only passes with the given IsActive. Action: OUT lists those
-- not back yet (no InTime), IN those back, GET all.
CREATE OR REPLACE PROCEDURE dbo.GetOutStudentList(
  IN Action VARCHAR(50), IN BranchId INT, IN IsActive INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('OUT', 'IN', 'GET') THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT s.StudentMasterId, s.StudentName, s.FatherName, s.Gender, s.GenderId, s.ClassId AS ClassMasterID, s.ClassMasterName,
         s.SectionId, s.SectionName, l.BuildingName, l.BlockName, l.RoomNo, s.HostelNo, g.AppointmentBy,
         DATE_FORMAT(g.GatePassGenerationDate, '%d-%m-%Y %H:%i') AS GatePassGenerationDate,
         DATE_FORMAT(g.InTime, '%d-%m-%Y %H:%i') AS InTime
    FROM gatepass.tblAppointment g
    JOIN hostel.StudentInfo s ON s.StudentMasterId = g.StudentID
    JOIN hostel.AssignBed a ON a.StudentId = g.StudentID AND a.IsActive = 1
    JOIN hostel.BedLocation l ON l.BedId = a.BedId
   WHERE Action IN ('OUT', 'IN', 'GET') AND g.BranchId = BranchId AND g.IsGatePassGenerated = 1
     AND (IsActive IS NULL OR g.IsActive = IsActive)
     AND (Action <> 'OUT' OR g.InTime IS NULL) AND (Action <> 'IN' OR g.InTime IS NOT NULL)
     AND (hostel.ToDate(FromDate) IS NULL OR DATE(g.GatePassGenerationDate) >= hostel.ToDate(FromDate))
     AND (hostel.ToDate(ToDate) IS NULL OR DATE(g.GatePassGenerationDate) <= hostel.ToDate(ToDate))
   ORDER BY g.GatePassGenerationDate;
END //

-- The active gate passes generated between FromDate and ToDate of the BranchId students who have
-- a bed in a room that StaffId looks after (every room when StaffId is 0).
CREATE OR REPLACE PROCEDURE dbo.GetOutStudentListForGalbeliaHostel(
  IN StaffId INT, IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentMasterId, s.StudentName, s.FatherName, s.Gender, s.GenderId, s.ClassId AS ClassMasterID, s.ClassMasterName,
         s.SectionId, s.SectionName, s.HostelNo, l.BuildingName AS HostelName, g.AppointmentBy,
         DATE_FORMAT(g.GatePassGenerationDate, '%d-%m-%Y %H:%i') AS GatePassGenerationDate,
         DATE_FORMAT(g.InTime, '%d-%m-%Y %H:%i') AS InTime
    FROM gatepass.tblAppointment g
    JOIN hostel.StudentInfo s ON s.StudentMasterId = g.StudentID
    JOIN hostel.AssignBed a ON a.StudentId = g.StudentID AND a.IsActive = 1
    JOIN hostel.BedLocation l ON l.BedId = a.BedId
   WHERE g.BranchId = BranchId AND g.IsGatePassGenerated = 1 AND g.IsActive = 1
     AND (IFNULL(StaffId, 0) = 0 OR EXISTS (SELECT 1 FROM hostel.StaffRoomAssignment sr
          WHERE sr.StaffId = StaffId AND sr.RoomId = l.RoomId AND sr.IsActive = 1))
     AND (FromDate IS NULL OR DATE(g.GatePassGenerationDate) >= hostel.ToDate(FromDate))
     AND (ToDate IS NULL OR DATE(g.GatePassGenerationDate) <= hostel.ToDate(ToDate))
   ORDER BY g.GatePassGenerationDate;
END //

-- Today's hostel counts of BranchId: students with a bed and today's entries by status
-- (IN/Present, OUT/Absent, Leave, GameLeave; not marked = the rest); staff who look after rooms
-- (TotalTeacher) and those staff marked today on the hostel register (dbo.StaffAttendance,
-- IsHostel 1) by the same statuses plus SummerVacation and Holiday.
CREATE OR REPLACE PROCEDURE dbo.HostelDashboard(IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vStudents, vPresent, vAbsent, vLeave, vGame, vStaff INT DEFAULT 0;
  SELECT COUNT(*) INTO vStudents FROM hostel.AssignBed a WHERE a.BranchId = BranchId AND a.IsActive = 1;
  SELECT IFNULL(SUM(e.EntryStatus IN ('IN', 'Present')), 0), IFNULL(SUM(e.EntryStatus IN ('OUT', 'Absent')), 0),
         IFNULL(SUM(e.EntryStatus = 'Leave'), 0), IFNULL(SUM(e.EntryStatus = 'GameLeave'), 0)
    INTO vPresent, vAbsent, vLeave, vGame
    FROM hostel.StudentEntry e
   WHERE e.BranchId = BranchId AND e.EntryDate = CURDATE()
     AND e.EntryId = (SELECT MAX(e2.EntryId) FROM hostel.StudentEntry e2 WHERE e2.StudentId = e.StudentId AND e2.EntryDate = e.EntryDate)
     AND EXISTS (SELECT 1 FROM hostel.AssignBed a WHERE a.StudentId = e.StudentId AND a.IsActive = 1);
  SELECT COUNT(DISTINCT sr.StaffId) INTO vStaff FROM hostel.StaffRoomAssignment sr WHERE sr.BranchId = BranchId AND sr.IsActive = 1;
  SET Rcode = 1, Rmessage = 'Success';
  SELECT vStudents AS TotalStudent, vAbsent AS TotalAbsent, vPresent AS TotalPresent, vLeave AS TotalLeave, vGame AS GameLeave,
         vStudents - vPresent - vAbsent - vLeave - vGame AS TotalStudentNotMark, vStaff AS TotalTeacher,
         IFNULL(SUM(se.Absent), 0) AS StaffTotalAbsent, IFNULL(SUM(se.Present), 0) AS StaffTotalPresent,
         IFNULL(SUM(se.`Leave`), 0) AS StaffTotalLeave, IFNULL(SUM(se.GameLeave), 0) AS StaffGameLeave,
         IFNULL(SUM(se.SummerVacation), 0) AS StaffSummerVacation, IFNULL(SUM(se.Holiday), 0) AS StaffHoliday,
         vStaff - COUNT(se.StaffId) AS StaffNotMark
    FROM (SELECT DISTINCT sr.StaffId FROM hostel.StaffRoomAssignment sr WHERE sr.BranchId = BranchId AND sr.IsActive = 1) t
    LEFT JOIN dbo.StaffAttendance se ON se.StaffId = t.StaffId AND se.IsHostel = 1 AND se.AttendanceDate = CURDATE();
END //

-- Action: BUILDING counts, for each building of BranchId (only BuildingId when given), its blocks,
-- floors, rooms, beds and students with a bed; any other action does the same for the buildings
-- of SchoolId.
CREATE OR REPLACE PROCEDURE hostel.CountDashBoardrecord(
  IN Action VARCHAR(50), IN BranchId INT, IN BuildingId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT bu.BuildingId AS Building, bu.BuildingName,
         (SELECT COUNT(DISTINCT f.BlockId) FROM hostel.FloorMaster f WHERE f.BuildingId = bu.BuildingId) AS Block,
         (SELECT COUNT(*) FROM hostel.FloorMaster f WHERE f.BuildingId = bu.BuildingId) AS Floor,
         (SELECT COUNT(*) FROM hostel.RoomMaster r WHERE r.BuildingId = bu.BuildingId) AS Room,
         (SELECT COUNT(*) FROM hostel.BedLocation l WHERE l.BuildingId = bu.BuildingId) AS Bed,
         (SELECT COUNT(*) FROM hostel.BedLocation l JOIN hostel.AssignBed a ON a.BedId = l.BedId AND a.IsActive = 1
           WHERE l.BuildingId = bu.BuildingId) AS Student
    FROM hostel.BuildingMaster bu
   WHERE IF(Action = 'BUILDING', bu.BranchId = BranchId AND (IFNULL(BuildingId, 0) = 0 OR bu.BuildingId = BuildingId),
            bu.SchoolId = IFNULL(SchoolId, 0))
   ORDER BY bu.BuildingId;
END //

-- Action: BLOCK counts, for each block of BranchId (only BlockId when given), its floors, rooms,
-- beds and beds taken (ReservedBed), with the names of its buildings; any other action does the
-- same for the blocks of SchoolId.
CREATE OR REPLACE PROCEDURE hostel.CountDashboardCountByBlockId(
  IN Action VARCHAR(50), IN BranchId INT, IN BlockId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT (SELECT GROUP_CONCAT(DISTINCT bu.BuildingName) FROM hostel.FloorMaster f JOIN hostel.BuildingMaster bu ON bu.BuildingId = f.BuildingId
           WHERE f.BlockId = bl.BlockId) AS BuildingName, bl.BlockName, bl.BlockId,
         (SELECT COUNT(*) FROM hostel.FloorMaster f WHERE f.BlockId = bl.BlockId) AS TotalFloor,
         (SELECT COUNT(*) FROM hostel.RoomMaster r WHERE r.BlockId = bl.BlockId) AS TotalRoom,
         (SELECT COUNT(*) FROM hostel.BedLocation l WHERE l.BlockId = bl.BlockId) AS TotalBed,
         (SELECT COUNT(*) FROM hostel.BedLocation l JOIN hostel.AssignBed a ON a.BedId = l.BedId AND a.IsActive = 1
           WHERE l.BlockId = bl.BlockId) AS ReservedBed
    FROM hostel.BlockMaster bl
   WHERE IF(Action = 'BLOCK', bl.BranchId = BranchId AND (IFNULL(BlockId, 0) = 0 OR bl.BlockId = BlockId),
            bl.SchoolId = IFNULL(SchoolId, 0))
   ORDER BY bl.BlockId;
END //

-- Action: FLOOR counts, for each floor of BranchId (only BuildingId's / BlockId's / FloorId when
-- given), its rooms, beds, beds taken (ReservedBed) and free active beds (TotalVacant); any other
-- action does the same for the floors of SchoolId.
CREATE OR REPLACE PROCEDURE hostel.CountDashboardCountByFloorId(
  IN Action VARCHAR(50), IN BranchId INT, IN BuildingId INT, IN BlockId INT, IN FloorId INT, IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT bu.BuildingName, bl.BlockName, f.FloorName, f.FloorId,
         (SELECT COUNT(*) FROM hostel.BedMaster b JOIN hostel.RoomMaster r ON r.RoomId = b.RoomId
           WHERE r.FloorId = f.FloorId AND b.IsActive = 1
             AND NOT EXISTS (SELECT 1 FROM hostel.AssignBed a WHERE a.BedId = b.BedId AND a.IsActive = 1)) AS TotalVacant,
         (SELECT COUNT(*) FROM hostel.RoomMaster r WHERE r.FloorId = f.FloorId) AS TotalRoom,
         (SELECT COUNT(*) FROM hostel.BedMaster b JOIN hostel.RoomMaster r ON r.RoomId = b.RoomId WHERE r.FloorId = f.FloorId) AS TotalBed,
         (SELECT COUNT(*) FROM hostel.BedMaster b JOIN hostel.RoomMaster r ON r.RoomId = b.RoomId
            JOIN hostel.AssignBed a ON a.BedId = b.BedId AND a.IsActive = 1 WHERE r.FloorId = f.FloorId) AS ReservedBed
    FROM hostel.FloorMaster f
    LEFT JOIN hostel.BuildingMaster bu ON bu.BuildingId = f.BuildingId
    LEFT JOIN hostel.BlockMaster bl ON bl.BlockId = f.BlockId
   WHERE IF(Action = 'FLOOR', f.BranchId = BranchId AND (IFNULL(BuildingId, 0) = 0 OR f.BuildingId = BuildingId)
              AND (IFNULL(BlockId, 0) = 0 OR f.BlockId = BlockId) AND (IFNULL(FloorId, 0) = 0 OR f.FloorId = FloorId),
            f.SchoolId = IFNULL(SchoolId, 0))
   ORDER BY f.FloorId;
END //

-- Action: ROOM counts, for each room of BranchId (only BuildingId's / BlockId's / FloorId's /
-- RoomId when given), its beds, beds taken (ReservedBed) and free active beds (TotalVacant); any
-- other action does the same for the rooms of SchoolId.
CREATE OR REPLACE PROCEDURE hostel.CountDashboardCountByRoomId(
  IN Action VARCHAR(50), IN BranchId INT, IN BuildingId INT, IN BlockId INT, IN FloorId INT, IN RoomId INT, IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT bu.BuildingName, bl.BlockName, f.FloorName, r.RoomId, r.RoomNo,
         (SELECT COUNT(*) FROM hostel.BedMaster b WHERE b.RoomId = r.RoomId AND b.IsActive = 1
             AND NOT EXISTS (SELECT 1 FROM hostel.AssignBed a WHERE a.BedId = b.BedId AND a.IsActive = 1)) AS TotalVacant,
         (SELECT COUNT(*) FROM hostel.BedMaster b WHERE b.RoomId = r.RoomId) AS TotalBed,
         (SELECT COUNT(*) FROM hostel.BedMaster b JOIN hostel.AssignBed a ON a.BedId = b.BedId AND a.IsActive = 1
           WHERE b.RoomId = r.RoomId) AS ReservedBed
    FROM hostel.RoomMaster r
    LEFT JOIN hostel.FloorMaster f ON f.FloorId = r.FloorId
    LEFT JOIN hostel.BuildingMaster bu ON bu.BuildingId = r.BuildingId
    LEFT JOIN hostel.BlockMaster bl ON bl.BlockId = r.BlockId
   WHERE IF(Action = 'ROOM', r.BranchId = BranchId AND (IFNULL(BuildingId, 0) = 0 OR r.BuildingId = BuildingId)
              AND (IFNULL(BlockId, 0) = 0 OR r.BlockId = BlockId) AND (IFNULL(FloorId, 0) = 0 OR r.FloorId = FloorId)
              AND (IFNULL(RoomId, 0) = 0 OR r.RoomId = RoomId),
            r.SchoolId = IFNULL(SchoolId, 0))
   ORDER BY r.RoomId;
END //

-- Action: GET counts the free active beds (TotalVacant) and the beds taken (ReservedBed) of
-- BranchId; any other action returns Rcode 0 and no row.
CREATE OR REPLACE PROCEDURE hostel.CountDetailOcAndVacantBed(
  IN Action VARCHAR(50), IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT IFNULL(SUM(b.IsActive = 1 AND a.AssignedId IS NULL), 0) AS TotalVacant, COUNT(a.AssignedId) AS ReservedBed
    FROM hostel.BedMaster b
    LEFT JOIN hostel.AssignBed a ON a.BedId = b.BedId AND a.IsActive = 1
   WHERE Action = 'GET' AND b.BranchId = BranchId
  HAVING Action = 'GET';
END //
DELIMITER ;
