-- SuperAdmin-2: instructions, menus (categories, new menus, staff dashboard menus, menus hidden from
-- students), app access type, schools (company master), branch-level sections, templates, SMS API
-- credentials, payment page URL, student strength, staff attendance report, staff birthdays,
-- staff moved between branches, pop-ups, help queries, thoughts (categories, images, reminders,
-- shares), sub categories and their images, sliders (images, offers, clicks), wishes (categories,
-- members, frames, shares), parents' birthday / anniversary screens.

-- The payment page of a branch: URL and SlipVisible of fee.PaymentGatewaySetting (GALMEVIO-Collection.sql).

-- Tables of SuperAdmin-1.sql (loaded before this file) that these jobs share: dbo.ThoughtCategory,
-- dbo.SubCategoryMaster, dbo.ThoughtImage, dbo.FestivalImage (the images of a sub category),
-- dbo.CategoryFrame / dbo.AssignCategoryFrame, greeting.CustomCardImage, examptc.WishesGroup,
-- examptc.WishesMember; and its function superadmin.ToDate.
ALTER TABLE dbo.SubCategoryMaster ADD COLUMN IF NOT EXISTS BranchId INT NULL, ADD COLUMN IF NOT EXISTS AppAccessId INT NULL,
  ADD COLUMN IF NOT EXISTS CreatedBy INT NULL, ADD COLUMN IF NOT EXISTS CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ADD COLUMN IF NOT EXISTS UpdatedOn DATETIME NULL, ADD COLUMN IF NOT EXISTS UpdatedBy INT NULL, ADD COLUMN IF NOT EXISTS IpAddress VARCHAR(50) NULL;
ALTER TABLE dbo.ThoughtImage ADD COLUMN IF NOT EXISTS ThoughtDateUser DATE NULL, ADD COLUMN IF NOT EXISTS UpdatedOn DATETIME NULL,
  ADD COLUMN IF NOT EXISTS UpdatedBy INT NULL, ADD COLUMN IF NOT EXISTS IpAddress VARCHAR(50) NULL;
ALTER TABLE examptc.WishesMember ADD COLUMN IF NOT EXISTS FrameId INT NULL;

-- Staff wedding anniversary (staff birthday screen).
ALTER TABLE dbo.StaffMaster ADD COLUMN IF NOT EXISTS AnniversaryDate DATE NULL;


CREATE TABLE IF NOT EXISTS superadmin.InstructionsMaster (
  InstructionsMasterId INT AUTO_INCREMENT PRIMARY KEY,
  CategoryId INT NULL,
  MenuId INT NULL,
  InstructionType VARCHAR(50) NULL,
  Instructions TEXT NULL,
  FilePath VARCHAR(500) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The videos of an instruction.
CREATE TABLE IF NOT EXISTS superadmin.InstructionsVideo (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  InstructionsMasterId INT NOT NULL,
  FilePath VARCHAR(500) NULL,
  Title VARCHAR(200) NULL,
  Description VARCHAR(1000) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  IPAddress VARCHAR(50) NULL
);

-- Descriptions of menus (help text by menu name).
CREATE TABLE IF NOT EXISTS dbo.tblMenuDescription (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MenuName VARCHAR(200) NOT NULL,
  Description TEXT NULL
);

-- The menus on a staff member's dashboard, in order.
CREATE TABLE IF NOT EXISTS dbo.StaffDashboardMenu (
  MenuAssignId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  MenuId INT NOT NULL,
  OrderNo INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Menus hidden from one student.
CREATE TABLE IF NOT EXISTS dbo.StudentUnassignedMenu (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  MenuId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A school's super-admin details and admin login are columns of dbo.SchoolMaster
-- (db/VALRIVEX-Staff-1.sql: CompanyMasterId = SchoolId, CompanyName = SchoolName, CompanyCode = SchoolCode).

-- The section names (A, B, ...) a branch uses.
CREATE TABLE IF NOT EXISTS superadmin.SectionMaster (
  SectionMasterId INT AUTO_INCREMENT PRIMARY KEY,
  SectionName VARCHAR(100) NOT NULL,
  SectionCode VARCHAR(50) NULL,
  BranchId INT NOT NULL,
  SchoolId INT NULL,
  IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS superadmin.TemplateMaster (
  TemplateMasterId INT AUTO_INCREMENT PRIMARY KEY,
  TemplateName VARCHAR(200) NOT NULL,
  BranchId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1
);

-- A branch's SMS gateway login.
CREATE TABLE IF NOT EXISTS superadmin.SMSAPICredential (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  TokenKey VARCHAR(500) NULL,
  SenderId VARCHAR(50) NULL,
  UserName VARCHAR(200) NULL,
  Password VARCHAR(200) NULL,
  SchoolId INT NULL,
  BranchId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Staff moved from one branch to another.
CREATE TABLE IF NOT EXISTS dbo.StaffPromoted (
  PromoteId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  OldBranchId INT NULL,
  StaffId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //
-- Action: SAVE adds an instruction with its videos (VideoList: Id, FilePath, Title, Description),
-- UPDATE changes it and adds the videos of the list without an Id (those with an Id are updated),
-- GET lists the instructions of CategoryId / MenuId (either may be null) then their videos,
-- CHANGESTATUS sets IsActive of InstructionsMasterId, CHANGEVIDEOSTATUS sets IsActive of VideoId.
CREATE OR REPLACE PROCEDURE superadmin.SaveUpdateGetInstructionsNew(
  IN Action VARCHAR(30), IN InstructionsMasterId INT, IN VideoList LONGTEXT, IN VideoId INT,
  IN Instructions TEXT, IN FilePath VARCHAR(500), IN InstructionType VARCHAR(50), IN CategoryId INT,
  IN MenuId INT, IN IsActive INT, IN CreatedBy VARCHAR(50), IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT InstructionsMasterId;
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' OR Action = 'UPDATE' THEN
    IF Action = 'SAVE' THEN
      INSERT INTO superadmin.InstructionsMaster (CategoryId, MenuId, InstructionType, Instructions, FilePath, IsActive, CreatedBy, IPAddress)
      VALUES (CategoryId, MenuId, InstructionType, Instructions, FilePath, IFNULL(IsActive, 1), CreatedBy, IPAddress);
      SET vId = LAST_INSERT_ID();
    ELSEIF NOT EXISTS (SELECT 1 FROM superadmin.InstructionsMaster i WHERE i.InstructionsMasterId = vId) THEN
      SET Rcode = 0, Rmessage = 'Instruction not found';
    ELSE
      UPDATE superadmin.InstructionsMaster i SET i.CategoryId = CategoryId, i.MenuId = MenuId,
        i.InstructionType = InstructionType, i.Instructions = Instructions, i.FilePath = FilePath,
        i.IsActive = IFNULL(IsActive, i.IsActive), i.IPAddress = IPAddress
      WHERE i.InstructionsMasterId = vId;
      UPDATE superadmin.InstructionsVideo v
        JOIN JSON_TABLE(IFNULL(VideoList, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.Id', FilePath VARCHAR(500) PATH '$.FilePath',
          Title VARCHAR(200) PATH '$.Title', Description VARCHAR(1000) PATH '$.Description')) j ON v.Id = CAST(j.Id AS INT)
      SET v.FilePath = j.FilePath, v.Title = j.Title, v.Description = j.Description
      WHERE v.InstructionsMasterId = vId;
    END IF;
    IF Rcode = 1 THEN
      INSERT INTO superadmin.InstructionsVideo (InstructionsMasterId, FilePath, Title, Description, CreatedBy, IPAddress)
      SELECT vId, j.FilePath, j.Title, j.Description, CreatedBy, IPAddress
      FROM JSON_TABLE(IFNULL(VideoList, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.Id', FilePath VARCHAR(500) PATH '$.FilePath',
        Title VARCHAR(200) PATH '$.Title', Description VARCHAR(1000) PATH '$.Description')) j
      WHERE IFNULL(CAST(NULLIF(j.Id, '') AS INT), 0) = 0;
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE superadmin.InstructionsMaster i SET i.IsActive = IsActive WHERE i.InstructionsMasterId = vId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Instruction not found'; END IF;
  ELSEIF Action = 'CHANGEVIDEOSTATUS' THEN
    UPDATE superadmin.InstructionsVideo v SET v.IsActive = IsActive WHERE v.Id = VideoId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Video not found'; END IF;
    SELECT v.InstructionsMasterId INTO vId FROM superadmin.InstructionsVideo v WHERE v.Id = VideoId;
  END IF;
  SELECT i.InstructionsMasterId, i.CategoryId, i.MenuId, m.MenuName, i.InstructionType, i.Instructions,
    i.FilePath, IF(i.IsActive = 1, 'Active', 'Inactive') AS IsActive, i.UploadDate
  FROM superadmin.InstructionsMaster i LEFT JOIN dbo.MenuMaster m ON m.MenuId = i.MenuId
  WHERE (Action = 'GET' AND (CategoryId IS NULL OR CategoryId = 0 OR i.CategoryId = CategoryId)
                        AND (MenuId IS NULL OR MenuId = 0 OR i.MenuId = MenuId))
     OR (Action <> 'GET' AND i.InstructionsMasterId = vId)
  ORDER BY i.InstructionsMasterId;
  SELECT v.Id, v.FilePath, v.Title, v.Description, v.IsActive
  FROM superadmin.InstructionsVideo v JOIN superadmin.InstructionsMaster i ON i.InstructionsMasterId = v.InstructionsMasterId
  WHERE (Action = 'GET' AND (CategoryId IS NULL OR CategoryId = 0 OR i.CategoryId = CategoryId)
                        AND (MenuId IS NULL OR MenuId = 0 OR i.MenuId = MenuId))
     OR (Action <> 'GET' AND i.InstructionsMasterId = vId)
  ORDER BY v.Id;
END //

-- Action: SAVE, UPDATE, CHANGESTATUS (IsActive of InstructionsMasterId), GET (by CategoryId /
-- MenuId). The instructions without videos (superadmin.InstructionsMaster).
CREATE OR REPLACE PROCEDURE superadmin.SaveUpdateGetInstructions(
  IN Action VARCHAR(30), IN InstructionsMasterId INT, IN Instructions TEXT, IN FilePath VARCHAR(500),
  IN InstructionType VARCHAR(50), IN CategoryId INT, IN MenuId INT, IN IsActive INT,
  IN CreatedBy VARCHAR(50), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT InstructionsMasterId;
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' THEN
    INSERT INTO superadmin.InstructionsMaster (CategoryId, MenuId, InstructionType, Instructions, FilePath, IsActive, CreatedBy, IPAddress)
    VALUES (CategoryId, MenuId, InstructionType, Instructions, FilePath, IFNULL(IsActive, 1), CreatedBy, IPAddress);
    SET vId = LAST_INSERT_ID();
  ELSEIF Action = 'UPDATE' THEN
    UPDATE superadmin.InstructionsMaster i SET i.CategoryId = CategoryId, i.MenuId = MenuId,
      i.InstructionType = InstructionType, i.Instructions = Instructions, i.FilePath = FilePath,
      i.IsActive = IFNULL(IsActive, i.IsActive), i.IPAddress = IPAddress
    WHERE i.InstructionsMasterId = vId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM superadmin.InstructionsMaster i WHERE i.InstructionsMasterId = vId) THEN
      SET Rcode = 0, Rmessage = 'Instruction not found';
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE superadmin.InstructionsMaster i SET i.IsActive = IsActive WHERE i.InstructionsMasterId = vId;
  END IF;
  SELECT i.InstructionsMasterId, i.CategoryId, i.MenuId, m.MenuName, i.InstructionType, i.Instructions,
    i.FilePath, IF(i.IsActive = 1, 'Active', 'Inactive') AS IsActive, i.UploadDate
  FROM superadmin.InstructionsMaster i LEFT JOIN dbo.MenuMaster m ON m.MenuId = i.MenuId
  WHERE (Action = 'GET' AND (CategoryId IS NULL OR CategoryId = 0 OR i.CategoryId = CategoryId)
                        AND (MenuId IS NULL OR MenuId = 0 OR i.MenuId = MenuId))
     OR (Action <> 'GET' AND i.InstructionsMasterId = vId)
  ORDER BY i.InstructionsMasterId;
END //

-- Action: GET lists the menus of CategoryId (all menus when it is null or 0).
CREATE OR REPLACE PROCEDURE superadmin.GetMenuForInstructions(
  IN Action VARCHAR(30), IN CategoryId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT m.MenuId, m.MenuName, m.CategoryId, IF(m.IsActive = 1, 'Active', 'Inactive') AS IsActive
  FROM dbo.MenuMaster m
  WHERE Action = 'GET' AND (IFNULL(CategoryId, 0) = 0 OR m.CategoryId = CategoryId)
  ORDER BY m.MenuName;
END //

-- Action: UPDATE sets the access type (AppAccessTypeId) of the app logins of BranchId (of staff
-- member StaffId when given), GET lists the logins of BranchId with their school code.
CREATE OR REPLACE PROCEDURE valbefen.ManageAppAccessType(
  IN Action VARCHAR(30), IN AppAccessType INT, IN UpdatedBy INT, IN BranchId INT, IN SchoolId INT,
  IN IPAddress VARCHAR(50), IN StaffId VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'UPDATE' THEN
    UPDATE dbo.AppAccess a SET a.AppAccessTypeId = AppAccessType
    WHERE a.BrId = BranchId AND (IFNULL(StaffId, '') = '' OR a.StaffId = StaffId);
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'No login found'; END IF;
  END IF;
  SELECT a.AppAccessId AS AppAccessID, IFNULL(a.AppAccessTypeId, 0) AS AppAccessType, a.AppAccessDisplayName,
    a.BrId AS BRId, b.SchoolCode AS CompanyCode
  FROM dbo.AppAccess a JOIN dbo.BranchMaster b ON b.BranchId = a.BrId
  WHERE a.BrId = BranchId AND (Action <> 'UPDATE' OR IFNULL(StaffId, '') = '' OR a.StaffId = StaffId)
  ORDER BY a.AppAccessId;
END //

-- Action: NEW adds a menu, UPDATE changes MenuID, GET lists the menus of CategoryId (all when
-- empty). dbo.MenuMaster has no MenuAppIconNew / CreatedBy columns (VALRIVEX-School.sql).
CREATE OR REPLACE PROCEDURE examptc.ManageNewMenu(
  IN Action VARCHAR(30), IN MenuName VARCHAR(200), IN URL VARCHAR(500), IN CreatedBy INT, IN MenuID INT,
  IN CategoryId VARCHAR(20), IN MenuIcon VARCHAR(200), IN Priority INT, IN AppURL VARCHAR(500),
  IN MenuAppIcon VARCHAR(200), IN MenuAppIconNew VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT MenuID;
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'NEW' THEN
    IF IFNULL(MenuName, '') = '' THEN
      SET Rcode = 0, Rmessage = 'Menu name is required';
    ELSE
      INSERT INTO dbo.MenuMaster (MenuName, MenuUrl, CategoryId, MenuIcon, Priority, AppURL, MenuAppIcon)
      VALUES (MenuName, URL, IFNULL(CategoryId, 0), MenuIcon, IFNULL(Priority, 0), AppURL, MenuAppIcon);
      SET vId = LAST_INSERT_ID();
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.MenuMaster m SET m.MenuName = MenuName, m.MenuUrl = URL, m.CategoryId = IFNULL(CategoryId, m.CategoryId),
      m.MenuIcon = MenuIcon, m.Priority = IFNULL(Priority, m.Priority), m.AppURL = AppURL,
      m.MenuAppIcon = IFNULL(MenuAppIconNew, MenuAppIcon)
    WHERE m.MenuId = vId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.MenuMaster m WHERE m.MenuId = vId) THEN
      SET Rcode = 0, Rmessage = 'Menu not found';
    END IF;
  END IF;
  SELECT m.MenuId AS MenuID, m.MenuName, m.MenuUrl AS URL, NULL AS CreatedBy, m.MenuIcon, m.Priority,
    m.AppURL, m.MenuAppIcon, m.MenuAppIcon AS MenuAppIconNew, m.CategoryId
  FROM dbo.MenuMaster m
  WHERE (Action = 'GET' AND (IFNULL(CategoryId, '') IN ('', '0') OR m.CategoryId = CategoryId))
     OR (Action <> 'GET' AND m.MenuId = vId)
  ORDER BY m.Priority, m.MenuId;
END //

-- Action: SAVE puts the menus of DashBoardmenuList (itemNo, MenuId, OrderNo) on the dashboard of
-- StaffId in BranchId in place of those it had, UPDATE gives the menu MenuAssignId to StaffId in
-- BranchId (with CreatedBy and IpAddress), DELETE removes them, GET lists them.
CREATE OR REPLACE PROCEDURE dbo.AssignMenuToStaff(
  IN Action VARCHAR(30), IN DashBoardmenuList LONGTEXT, IN MenuAssignId INT, IN MenuId INT, IN BranchId INT,
  IN OrderNo INT, IN StaffId VARCHAR(20), IN IsActive VARCHAR(10), IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'UPDATE') THEN
    IF IFNULL(StaffId, '') = '' OR NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE dbo.StaffDashboardMenu a SET a.BranchId = BranchId, a.StaffId = StaffId, a.CreatedBy = CreatedBy, a.IpAddress = IpAddress
      WHERE a.MenuAssignId = MenuAssignId;
      SET Rmessage = 'Saved';
    ELSE
      DELETE FROM dbo.StaffDashboardMenu WHERE dbo.StaffDashboardMenu.StaffId = StaffId AND dbo.StaffDashboardMenu.BranchId = BranchId;
      INSERT INTO dbo.StaffDashboardMenu (BranchId, StaffId, MenuId, OrderNo, CreatedBy, IpAddress)
      SELECT BranchId, StaffId, CAST(j.MenuId AS INT), IFNULL(CAST(NULLIF(j.OrderNo, '') AS INT), 0), CreatedBy, IpAddress
      FROM JSON_TABLE(IFNULL(DashBoardmenuList, '[]'), '$[*]' COLUMNS (MenuId VARCHAR(20) PATH '$.MenuId', OrderNo VARCHAR(20) PATH '$.OrderNo')) j;
      SET Rmessage = 'Saved';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    DELETE FROM dbo.StaffDashboardMenu WHERE dbo.StaffDashboardMenu.StaffId = StaffId AND dbo.StaffDashboardMenu.BranchId = BranchId;
  END IF;
  SELECT a.MenuAssignId, a.MenuId, m.MenuUrl, m.MenuName, a.BranchId, a.OrderNo, a.StaffId, s.StaffName,
    a.IsActive, IFNULL(a.CreatedBy, 0) AS CreatedBy, a.IpAddress, a.CreatedOn
  FROM dbo.StaffDashboardMenu a JOIN dbo.MenuMaster m ON m.MenuId = a.MenuId
  JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId
  WHERE a.StaffId = StaffId AND a.BranchId = BranchId
  ORDER BY a.OrderNo, a.MenuAssignId;
END //

-- Action: GETALL lists every active menu with IsAssigned 1 where it is on the dashboard of StaffId
-- in BranchId.
CREATE OR REPLACE PROCEDURE superadmin.GetAllMenusOfStaff(
  IN Action VARCHAR(30), IN BranchId INT, IN StaffId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT m.MenuId, m.MenuName, m.MenuUrl, IF(m.IsActive = 1, 'Active', 'Inactive') AS IsActive,
    IF(EXISTS (SELECT 1 FROM dbo.StaffDashboardMenu a WHERE a.MenuId = m.MenuId AND a.StaffId = StaffId
               AND a.BranchId = BranchId AND a.IsActive = 1), 1, 0) AS IsAssigned
  FROM dbo.MenuMaster m
  WHERE Action = 'GETALL' AND m.IsActive = 1
  ORDER BY m.MenuId;
END //

-- Lists the active staff of BranchId (any Action; GET).
CREATE OR REPLACE PROCEDURE dbo.StaffListForMenuAssign(
  IN Action VARCHAR(30), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT s.BranchId, s.StaffMasterId AS StaffId, s.StaffCode, s.StaffName, s.ImagePath, s.JoiningDate,
    s.MobileNo1, s.MobileNo2, s.AddressLine1, s.AddressLine2, IFNULL(s.CreatedBy, 0) AS CreatedBy
  FROM dbo.StaffMaster s
  WHERE s.BranchId = BranchId AND s.IsActive = 1
  ORDER BY s.StaffName;
END //

-- Action: GET lists the menus hidden from students of BranchId, DELETE gives menu row Id back
-- (and lists the rest).
CREATE OR REPLACE PROCEDURE dbo.GetNotAssignedMenuStudentWise(
  IN Action VARCHAR(30), IN Id INT, IN BranchId VARCHAR(20), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  IF Action = 'DELETE' THEN
    DELETE FROM dbo.StudentUnassignedMenu WHERE dbo.StudentUnassignedMenu.Id = Id AND dbo.StudentUnassignedMenu.BranchId = BranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Record not found'; ELSE SET Rmessage = 'Deleted'; END IF;
  END IF;
  SELECT u.Id, u.StudentId, st.StudentName, st.ClassId AS CurrentClassId, c.ClassName AS ClassMasterName,
    st.SectionId, sc.SectionName, u.MenuId, m.MenuName
  FROM dbo.StudentUnassignedMenu u JOIN dbo.StudentMaster st ON st.StudentMasterId = u.StudentId
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = st.ClassId LEFT JOIN dbo.SectionMaster sc ON sc.SectionId = st.SectionId
  LEFT JOIN dbo.MenuMaster m ON m.MenuId = u.MenuId
  WHERE u.BranchId = BranchId
  ORDER BY u.Id;
END //

-- Hides the menus of StuMenuList (StudentId, MenuId) from those students of BranchId (a pair
-- already hidden is kept once).
CREATE OR REPLACE PROCEDURE dbo.SaveNotAssignedMenuStudentWise(
  IN BranchId VARCHAR(20), IN StuMenuList LONGTEXT, IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(JSON_LENGTH(StuMenuList), 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'No menu selected';
  ELSE
    INSERT INTO dbo.StudentUnassignedMenu (BranchId, StudentId, MenuId, CreatedBy, IpAddress)
    SELECT DISTINCT BranchId, j.StudentId, j.MenuId, CreatedBy, IpAddress
    FROM JSON_TABLE(StuMenuList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', MenuId INT PATH '$.MenuId')) j
    WHERE NOT EXISTS (SELECT 1 FROM dbo.StudentUnassignedMenu u WHERE u.BranchId = BranchId AND u.StudentId = j.StudentId AND u.MenuId = j.MenuId);
    SET Rcode = 1, Rmessage = 'Saved';
  END IF;
END //
DELIMITER ;

DELIMITER //
-- Action: SAVE adds a menu category (dbo.MenuCategory of VALRIVEX-School.sql), UPDATE renames
-- MenuCategoryMasterId and changes its icon and state (IsActive), GET lists them (with their state).
CREATE OR REPLACE PROCEDURE superadmin.SaveUpdateGetMenuCategoryMaster(
  IN Action VARCHAR(30), IN MenuCategoryMasterId INT, IN MenuCategoryName VARCHAR(200), IN Icon VARCHAR(200),
  IN IsActive INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT MenuCategoryMasterId;
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' THEN
    IF IFNULL(MenuCategoryName, '') = '' THEN
      SET Rcode = 0, Rmessage = 'Category name is required';
    ELSE
      INSERT INTO dbo.MenuCategory (CategoryName, CategoryIcon, IsActive) VALUES (MenuCategoryName, Icon, IFNULL(IsActive, 1));
      SET vId = LAST_INSERT_ID();
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.MenuCategory c SET c.CategoryName = MenuCategoryName, c.CategoryIcon = Icon, c.IsActive = IFNULL(IsActive, c.IsActive) WHERE c.CategoryId = vId;
    IF NOT EXISTS (SELECT 1 FROM dbo.MenuCategory c WHERE c.CategoryId = vId) THEN
      SET Rcode = 0, Rmessage = 'Category not found';
    END IF;
  END IF;
  SELECT c.CategoryId AS MenuCategoryMasterId, c.CategoryName AS MenuCategoryName, c.CategoryIcon AS Icon,
         IF(c.IsActive = 1, 'Active', 'Inactive') AS IsActive
  FROM dbo.MenuCategory c
  WHERE Action = 'GET' OR c.CategoryId = vId
  ORDER BY c.CategoryId;
END //

-- The descriptions of the menus named like MenuName (all when empty).
CREATE OR REPLACE PROCEDURE dbo.GettblMenuDescription(
  IN MenuName VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT d.Id, d.MenuName, d.Description FROM dbo.tblMenuDescription d
  WHERE IFNULL(MenuName, '') = '' OR d.MenuName LIKE CONCAT('%', MenuName, '%')
  ORDER BY d.Id;
END //

-- superadmin.AddUpdateGetCompanyMaster_TestingPurpose (schools) is created by SuperAdmin-1.sql.

-- Action: SAVE adds a section name to BranchId (once a branch), UPDATE changes SectionMasterId,
-- CHANGESTATUS sets its IsActive, GET lists the sections of BranchId.
CREATE OR REPLACE PROCEDURE superadmin.SaveUpdateGetSection(
  IN Action VARCHAR(30), IN SectionMasterId INT, IN SectionName VARCHAR(100), IN SectionCode VARCHAR(50),
  IN BranchId INT, IN SchoolId INT, IN IsActive INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(SectionName, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Section name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM superadmin.SectionMaster s WHERE s.BranchId = BranchId
      AND s.SectionName = SectionName AND (Action = 'SAVE' OR s.SectionMasterId <> SectionMasterId)) THEN
    SET Rcode = 0, Rmessage = 'Section already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO superadmin.SectionMaster (SectionName, SectionCode, BranchId, SchoolId, IsActive)
    VALUES (SectionName, SectionCode, BranchId, SchoolId, IFNULL(IsActive, 1));
  ELSEIF Action = 'UPDATE' THEN
    UPDATE superadmin.SectionMaster s SET s.SectionName = SectionName, s.SectionCode = SectionCode,
      s.SchoolId = SchoolId, s.IsActive = IFNULL(IsActive, s.IsActive)
    WHERE s.SectionMasterId = SectionMasterId AND s.BranchId = BranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Section not found'; END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE superadmin.SectionMaster s SET s.IsActive = IsActive WHERE s.SectionMasterId = SectionMasterId AND s.BranchId = BranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Section not found'; END IF;
  END IF;
  SELECT s.SectionMasterId, s.SectionCode, s.SectionName, IF(s.IsActive = 1, 'Active', 'Inactive') AS IsActive,
    s.BranchId, b.BranchName, IFNULL(s.SchoolId, 0) AS SchoolId, sc.SchoolName
  FROM superadmin.SectionMaster s LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
  LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = s.SchoolId
  WHERE s.BranchId = BranchId
  ORDER BY s.SectionName;
END //

-- Action: SAVE adds a template to BranchId, UPDATE renames TemplateMasterId, CHANGESTATUS sets its
-- IsActive, GET lists the templates of BranchId.
CREATE OR REPLACE PROCEDURE superadmin.SaveUpdateGetTemplate(
  IN Action VARCHAR(30), IN TemplateMasterId INT, IN TemplateName VARCHAR(200), IN BranchId INT, IN IsActive INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TemplateName, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Template name is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO superadmin.TemplateMaster (TemplateName, BranchId, IsActive) VALUES (TemplateName, BranchId, IFNULL(IsActive, 1));
  ELSEIF Action = 'UPDATE' THEN
    UPDATE superadmin.TemplateMaster t SET t.TemplateName = TemplateName, t.IsActive = IFNULL(IsActive, t.IsActive)
    WHERE t.TemplateMasterId = TemplateMasterId AND t.BranchId = BranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Template not found'; END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE superadmin.TemplateMaster t SET t.IsActive = IsActive WHERE t.TemplateMasterId = TemplateMasterId AND t.BranchId = BranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Template not found'; END IF;
  END IF;
  SELECT t.TemplateMasterId, t.TemplateName, IF(t.IsActive = 1, 'Active', 'Inactive') AS IsActive, t.BranchId,
    IFNULL(b.SchoolId, 0) AS SchoolId, sc.SchoolName, b.BranchName
  FROM superadmin.TemplateMaster t LEFT JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
  LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = b.SchoolId
  WHERE t.BranchId = BranchId
  ORDER BY t.TemplateMasterId;
END //

-- Action: SAVE adds the SMS login of BranchId (one a branch), UPDATE changes Id, CHANGESTATUS sets
-- its IsActive, GET lists all.
CREATE OR REPLACE PROCEDURE superadmin.prSaveUpdateGetSMSAPICredential(
  IN Action VARCHAR(30), IN IpAddress VARCHAR(50), IN Id INT, IN TokenKey VARCHAR(500), IN Password VARCHAR(200),
  IN SenderId VARCHAR(50), IN UserName VARCHAR(200), IN SchoolId INT, IN BranchId INT, IN CreateBy INT, IN IsActive INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' AND EXISTS (SELECT 1 FROM superadmin.SMSAPICredential c WHERE c.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'SMS credential of this branch already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO superadmin.SMSAPICredential (TokenKey, SenderId, UserName, Password, SchoolId, BranchId, IsActive, CreatedBy, IpAddress)
    VALUES (TokenKey, SenderId, UserName, Password, SchoolId, BranchId, IFNULL(IsActive, 1), CreateBy, IpAddress);
  ELSEIF Action = 'UPDATE' THEN
    UPDATE superadmin.SMSAPICredential c SET c.TokenKey = TokenKey, c.SenderId = SenderId, c.UserName = UserName,
      c.Password = Password, c.SchoolId = SchoolId, c.BranchId = BranchId, c.IsActive = IFNULL(IsActive, c.IsActive), c.IpAddress = IpAddress
    WHERE c.Id = Id;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM superadmin.SMSAPICredential c WHERE c.Id = Id) THEN
      SET Rcode = 0, Rmessage = 'Credential not found';
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE superadmin.SMSAPICredential c SET c.IsActive = IsActive WHERE c.Id = Id;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM superadmin.SMSAPICredential c WHERE c.Id = Id) THEN
      SET Rcode = 0, Rmessage = 'Credential not found';
    END IF;
  END IF;
  SELECT c.TokenKey AS tokenKey, c.SenderId AS senderId, c.UserName AS userName, c.Password,
    IF(c.IsActive = 1, 'Active', 'Inactive') AS IsActive, c.BranchId, IFNULL(c.SchoolId, 0) AS SchoolId, c.Id,
    b.BranchName, sc.SchoolName
  FROM superadmin.SMSAPICredential c LEFT JOIN dbo.BranchMaster b ON b.BranchId = c.BranchId
  LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = c.SchoolId
  ORDER BY c.Id;
END //

-- The active payment page URL of BranchId.
CREATE OR REPLACE PROCEDURE superadmin.GetOnlinePaymentgatewayURLSettingByBranchId(
  IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT g.BranchId, g.URL, g.SlipVisible FROM fee.PaymentGatewaySetting g
  WHERE g.BranchId = BranchId AND g.IsActive = 1 AND g.URL IS NOT NULL;
  IF FOUND_ROWS() = 0 THEN SET Rcode = 0, Rmessage = 'No payment gateway URL'; END IF;
END //

-- Action: BRANCH counts the active students of each class and section of BranchId, CLASS those of
-- ClassId only: in all, using the app (HaveAppacces), receiving SMS (not DND), circulars (not DND),
-- fee SMS (not DND, with a fee group) and transport SMS (not DND, using transport).
CREATE OR REPLACE PROCEDURE superadmin.GetSMSAndAPPUsedStudentStrength(
  IN Action VARCHAR(30), IN BranchId INT, IN ClassId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT c.ClassName, sc.SectionName,
    SUM(s.HaveAppacces > 0) AS AppUsedStrength, SUM(s.IsDND = 0) AS SMSReceivingStrength,
    SUM(s.IsDND = 0) AS PTCSMSReceivingStrength, SUM(s.IsDND = 0 AND IFNULL(s.FeeGroupId, 0) > 0) AS FeeSMSReceivingStrength,
    SUM(s.IsDND = 0 AND s.TransportId > 0) AS TransportSMSReceivingStrength, COUNT(*) AS TotalStudent
  FROM dbo.StudentMaster s JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId JOIN dbo.SectionMaster sc ON sc.SectionId = s.SectionId
  WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (Action = 'BRANCH' OR (Action = 'CLASS' AND s.ClassId = ClassId))
  GROUP BY c.ClassId, c.ClassName, sc.SectionId, sc.SectionName
  ORDER BY c.ClassId, sc.SectionName;
END //

-- Each active staff member of BranchId with the days of month Month (this year) marked present,
-- absent, on leave, half day and holiday.
CREATE OR REPLACE PROCEDURE valbefen.StaffAttendReport(
  IN BranchId INT, IN Month INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.StaffCode,
    IFNULL(SUM(a.Present), 0) AS Present, IFNULL(SUM(a.Absent), 0) AS Absent, IFNULL(SUM(a.`Leave`), 0) AS `Leave`,
    IFNULL(SUM(a.HalfDay), 0) AS HalfDay, IFNULL(SUM(a.Holiday), 0) AS Holiday, COUNT(a.StaffAttendanceId) AS TotalMarked
  FROM dbo.StaffMaster s
  LEFT JOIN dbo.StaffAttendance a ON a.StaffId = s.StaffMasterId AND a.BranchId = BranchId AND a.IsHostel = 0
    AND MONTH(a.AttendanceDate) = Month AND YEAR(a.AttendanceDate) = YEAR(CURDATE())
  WHERE s.BranchId = BranchId AND s.IsActive = 1
  GROUP BY s.StaffMasterId, s.StaffName, s.StaffCode
  ORDER BY s.StaffName;
END //

-- Each attendance mark of month Month (this year) of the staff of BranchId with its in / out time.
CREATE OR REPLACE PROCEDURE valbefen.StaffAttendReportWith_Time(
  IN BranchId INT, IN Month INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT s.StaffMasterId AS StaffId, s.StaffName, DATE_FORMAT(a.AttendanceDate, '%Y-%m-%d') AS AttendanceDate,
    CASE WHEN a.Present = 1 THEN 'P' WHEN a.Absent = 1 THEN 'A' WHEN a.`Leave` = 1 THEN 'L'
         WHEN a.HalfDay = 1 THEN 'HD' WHEN a.Holiday = 1 THEN 'H' ELSE '' END AS Status,
    a.InTime, a.OutTime
  FROM dbo.StaffAttendance a JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId
  WHERE a.BranchId = BranchId AND a.IsHostel = 0 AND MONTH(a.AttendanceDate) = Month AND YEAR(a.AttendanceDate) = YEAR(CURDATE())
  ORDER BY s.StaffName, a.AttendanceDate;
END //

-- The active staff of BranchId (StaffId only, when given) with a birthday today, then those with a
-- wedding anniversary today, each with the branch's frame of the wishes category named
-- Birthday / Anniversary (examptc.SchoolFrame).
CREATE OR REPLACE PROCEDURE dbo.GetStaffBirthday(
  IN Action VARCHAR(30), IN BranchId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT s.StaffMasterId AS StaffId, s.StaffName, d.DesignationName, g.Gender, s.ImagePath, s.DOB,
    (SELECT f.FrameImage FROM examptc.SchoolFrame f JOIN examptc.WishesCategory wc ON wc.CategoryId = f.CategoryId
     WHERE f.BranchId = BranchId AND f.IsActive = 1 AND wc.CategoryName LIKE '%Birthday%' ORDER BY f.FrameId DESC LIMIT 1) AS FrameImage
  FROM dbo.StaffMaster s LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = s.DesignationId
  LEFT JOIN dbo.GenderMaster g ON g.GenderId = s.GenderId
  WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(StaffId, 0) = 0 OR s.StaffMasterId = StaffId)
    AND MONTH(s.DOB) = MONTH(CURDATE()) AND DAY(s.DOB) = DAY(CURDATE());
  SELECT s.StaffMasterId AS StaffId, s.StaffName, d.DesignationName, g.Gender, s.ImagePath, s.AnniversaryDate,
    (SELECT f.FrameImage FROM examptc.SchoolFrame f JOIN examptc.WishesCategory wc ON wc.CategoryId = f.CategoryId
     WHERE f.BranchId = BranchId AND f.IsActive = 1 AND wc.CategoryName LIKE '%Anniversary%' ORDER BY f.FrameId DESC LIMIT 1) AS FrameImage
  FROM dbo.StaffMaster s LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = s.DesignationId
  LEFT JOIN dbo.GenderMaster g ON g.GenderId = s.GenderId
  WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(StaffId, 0) = 0 OR s.StaffMasterId = StaffId)
    AND MONTH(s.AnniversaryDate) = MONTH(CURDATE()) AND DAY(s.AnniversaryDate) = DAY(CURDATE());
END //

-- The staff moved into BranchId (IsActive 1 lists the active moves only, 0 all).
CREATE OR REPLACE PROCEDURE dbo.StaffPromoted(
  IN BranchId INT, IN PromoteId INT, IN CreatedBy INT, IN IsActive INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT p.PromoteId, p.BranchId, p.CreatedOn, p.IsActive, p.StaffId, s.StaffName, p.OldBranchId
  FROM dbo.StaffPromoted p JOIN dbo.StaffMaster s ON s.StaffMasterId = p.StaffId
  WHERE p.BranchId = BranchId AND (PromoteId IS NULL OR p.PromoteId = PromoteId) AND (IFNULL(IsActive, 0) = 0 OR p.IsActive = IsActive)
  ORDER BY p.PromoteId;
END //

-- Action: ADD (any value) moves the staff of StaffIdList (ids separated by commas) that work in
-- OldBranchId to NewBranchId, records each move and returns the moves made.
CREATE OR REPLACE PROCEDURE dbo.AddStaffPromoted(
  IN Action VARCHAR(30), IN OldBranchId INT, IN NewBranchId INT, IN StaffIdList TEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFirst INT;
  IF NOT EXISTS (SELECT 1 FROM dbo.BranchMaster b WHERE b.BranchId = NewBranchId) OR IFNULL(OldBranchId, 0) = IFNULL(NewBranchId, 0) THEN
    SET Rcode = 0, Rmessage = 'Choose another existing branch';
    SELECT p.PromoteId, p.StaffId FROM dbo.StaffPromoted p WHERE 1 = 0;
  ELSE
    SELECT IFNULL(MAX(p.PromoteId), 0) INTO vFirst FROM dbo.StaffPromoted p;
    INSERT INTO dbo.StaffPromoted (BranchId, OldBranchId, StaffId)
    SELECT NewBranchId, OldBranchId, s.StaffMasterId FROM dbo.StaffMaster s
    WHERE s.BranchId = OldBranchId AND FIND_IN_SET(s.StaffMasterId, REPLACE(IFNULL(StaffIdList, ''), ' ', '')) > 0;
    UPDATE dbo.StaffMaster s SET s.BranchId = NewBranchId
    WHERE s.BranchId = OldBranchId AND FIND_IN_SET(s.StaffMasterId, REPLACE(IFNULL(StaffIdList, ''), ' ', '')) > 0;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Staff moved', 'No staff of the old branch in the list');
    SELECT p.PromoteId, p.StaffId, s.StaffName, p.OldBranchId, p.BranchId AS NewBranchId
    FROM dbo.StaffPromoted p JOIN dbo.StaffMaster s ON s.StaffMasterId = p.StaffId
    WHERE p.PromoteId > vFirst AND p.BranchId = NewBranchId ORDER BY p.PromoteId;
  END IF;
END //
DELIMITER ;

-- Pop-ups shown in the apps of a branch, and how often each app login has seen one.
CREATE TABLE IF NOT EXISTS dbo.PopUp (
  PopUpId INT AUTO_INCREMENT PRIMARY KEY,
  AppId INT NOT NULL DEFAULT 0,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  UrlTarget VARCHAR(500) NULL,
  PopUpScreen VARCHAR(200) NULL,
  Popuptype VARCHAR(50) NULL,
  PopUpImage VARCHAR(500) NULL,
  PopUpTypeUrl VARCHAR(500) NULL,
  Message TEXT NULL,
  PopUpTitle VARCHAR(200) NULL,
  DateFrom DATE NULL,
  DateTo DATE NULL,
  PopUpClose VARCHAR(20) NULL,
  PopUpRemindCount INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.PopUpView (
  PopUpId INT NOT NULL,
  AppAccessId INT NOT NULL,
  ViewCount INT NOT NULL DEFAULT 0,
  LastSeenOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (PopUpId, AppAccessId)
);

-- Questions asked from the apps and the school's replies; help messages sent to app users.
CREATE TABLE IF NOT EXISTS greeting.GreetingQuery (
  QueryId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  StudentId INT NULL,
  FileType VARCHAR(50) NULL,
  Query TEXT NULL,
  AppAccessIdFrom INT NOT NULL DEFAULT 0,
  AppAccessIdTo INT NOT NULL DEFAULT 0,
  Module VARCHAR(100) NULL,
  Reply TEXT NULL,
  SentMessageTime DATETIME NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

DELIMITER //
-- One procedure body for the three pop-up procedures. Action: SAVE, UPDATE (PopUpId), DELETE
-- (sets IsActive of PopUpId, 0 when not given), COUNT (counts one more view of PopUpId by
-- AppAccessId, then lists the pop-ups of BranchId / AppId / PopUpScreen that are active today and
-- seen fewer than PopUpRemindCount times by AppAccessId), any other value (GET) lists the pop-ups of
-- BranchId (and AppId / PopUpScreen when given).
CREATE OR REPLACE PROCEDURE dbo.PopUpSaveGet(
  IN Action VARCHAR(30), IN PopUpId INT, IN AppId INT, IN SchoolId INT, IN BranchId INT, IN UrlTarget VARCHAR(500),
  IN PopUpScreen VARCHAR(200), IN Popuptype VARCHAR(50), IN PopUpImage VARCHAR(500), IN PopUpTypeUrl VARCHAR(500),
  IN Message TEXT, IN PopUpTitle VARCHAR(200), IN DateFrom VARCHAR(30), IN DateTo VARCHAR(30), IN PopUpClose VARCHAR(20),
  IN PopUpRemindCount INT, IN IsActive INT, IN CreatedBy INT, IN AppAccessId INT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(PopUpTitle, '') = '' AND IFNULL(Message, '') = '' AND IFNULL(PopUpImage, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Title, message or image is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.PopUp (AppId, SchoolId, BranchId, UrlTarget, PopUpScreen, Popuptype, PopUpImage, PopUpTypeUrl, Message, PopUpTitle,
      DateFrom, DateTo, PopUpClose, PopUpRemindCount, IsActive, CreatedBy, IpAddress)
    VALUES (IFNULL(AppId, 0), IFNULL(SchoolId, 0), BranchId, UrlTarget, PopUpScreen, Popuptype, PopUpImage, PopUpTypeUrl, Message, PopUpTitle,
      superadmin.ToDate(DateFrom), superadmin.ToDate(DateTo), PopUpClose, IFNULL(PopUpRemindCount, 0), IFNULL(IsActive, 1), IFNULL(CreatedBy, 0), ipAddress);
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.PopUp p SET p.AppId = IFNULL(AppId, p.AppId), p.SchoolId = IFNULL(SchoolId, p.SchoolId), p.UrlTarget = UrlTarget,
      p.PopUpScreen = IFNULL(PopUpScreen, p.PopUpScreen), p.Popuptype = Popuptype, p.PopUpImage = IFNULL(PopUpImage, p.PopUpImage),
      p.PopUpTypeUrl = PopUpTypeUrl, p.Message = Message, p.PopUpTitle = PopUpTitle, p.DateFrom = superadmin.ToDate(DateFrom),
      p.DateTo = superadmin.ToDate(DateTo), p.PopUpClose = PopUpClose, p.PopUpRemindCount = IFNULL(PopUpRemindCount, 0),
      p.IsActive = IFNULL(IsActive, p.IsActive), p.IpAddress = ipAddress
    WHERE p.PopUpId = PopUpId AND p.BranchId = BranchId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.PopUp p WHERE p.PopUpId = PopUpId AND p.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Pop-up not found';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.PopUp p SET p.IsActive = IFNULL(IsActive, 0) WHERE p.PopUpId = PopUpId AND p.BranchId = BranchId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.PopUp p WHERE p.PopUpId = PopUpId AND p.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Pop-up not found';
    END IF;
  ELSEIF Action = 'COUNT' AND IFNULL(PopUpId, 0) > 0 AND IFNULL(AppAccessId, 0) > 0 THEN
    INSERT INTO dbo.PopUpView (PopUpId, AppAccessId, ViewCount) VALUES (PopUpId, AppAccessId, 1)
    ON DUPLICATE KEY UPDATE ViewCount = ViewCount + 1, LastSeenOn = NOW();
  END IF;
  SELECT p.PopUpId, sc.SchoolName AS CompanyName, p.SchoolId, p.UrlTarget, p.AppId, b.BranchName, p.BranchId, p.PopUpScreen,
    p.Popuptype, p.PopUpImage, p.PopUpTypeUrl, p.Message, p.PopUpTitle, p.PopUpRemindCount, p.DateFrom, p.DateTo, p.PopUpClose,
    p.IsActive, p.CreatedBy, p.IpAddress, p.CreatedOn
  FROM dbo.PopUp p LEFT JOIN dbo.BranchMaster b ON b.BranchId = p.BranchId
  LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = IF(p.SchoolId > 0, p.SchoolId, b.SchoolId)
  WHERE p.BranchId = BranchId AND (IFNULL(AppId, 0) = 0 OR p.AppId = AppId)
    AND (IFNULL(PopUpScreen, '') = '' OR p.PopUpScreen = PopUpScreen)
    AND (Action <> 'COUNT' OR (p.IsActive = 1 AND CURDATE() BETWEEN IFNULL(p.DateFrom, CURDATE()) AND IFNULL(p.DateTo, CURDATE())
         AND IFNULL((SELECT v.ViewCount FROM dbo.PopUpView v WHERE v.PopUpId = p.PopUpId AND v.AppAccessId = AppAccessId), 0) < p.PopUpRemindCount))
  ORDER BY p.PopUpId;
END //

-- Action: SAVE, UPDATE, COUNT, GET (see dbo.PopUpSaveGet); pop-ups without app, image or screen.
CREATE OR REPLACE PROCEDURE dbo.AddupdateGetPopUp(
  IN Action VARCHAR(30), IN PopUpId INT, IN SchoolId INT, IN BranchId INT, IN Popuptype VARCHAR(50), IN PopUpTypeUrl VARCHAR(500),
  IN Message TEXT, IN PopUpTitle VARCHAR(200), IN DateFrom VARCHAR(30), IN DateTo VARCHAR(30), IN PopUpClose VARCHAR(20),
  IN PopUpRemindCount INT, IN IsActive INT, IN CreatedBy INT, IN AppAccessId INT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.PopUpSaveGet(Action, PopUpId, NULL, SchoolId, BranchId, NULL, NULL, Popuptype, NULL, PopUpTypeUrl, Message, PopUpTitle,
    DateFrom, DateTo, PopUpClose, PopUpRemindCount, IsActive, CreatedBy, AppAccessId, ipAddress, Rcode, Rmessage);
END //

-- Action: SAVE, UPDATE, DELETE, COUNT, GET (see dbo.PopUpSaveGet); pop-ups of an app with image.
CREATE OR REPLACE PROCEDURE dbo.AddupdateGetPopUp_v2(
  IN Action VARCHAR(30), IN PopUpId INT, IN AppId INT, IN SchoolId INT, IN BranchId INT, IN UrlTarget VARCHAR(500),
  IN Popuptype VARCHAR(50), IN PopUpImage VARCHAR(500), IN PopUpTypeUrl VARCHAR(500), IN Message TEXT, IN PopUpTitle VARCHAR(200),
  IN DateFrom VARCHAR(30), IN DateTo VARCHAR(30), IN PopUpClose VARCHAR(20), IN PopUpRemindCount INT, IN IsActive INT,
  IN CreatedBy INT, IN AppAccessId INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.PopUpSaveGet(Action, PopUpId, AppId, SchoolId, BranchId, UrlTarget, NULL, Popuptype, PopUpImage, PopUpTypeUrl, Message,
    PopUpTitle, DateFrom, DateTo, PopUpClose, PopUpRemindCount, IsActive, CreatedBy, AppAccessId, ipAddress, Rcode, Rmessage);
END //

-- Action: SAVE, UPDATE, DELETE, COUNT, GET (see dbo.PopUpSaveGet); pop-ups of one app screen.
CREATE OR REPLACE PROCEDURE dbo.AddupdateGetPopUpScreenWise(
  IN Action VARCHAR(30), IN PopUpId INT, IN AppId INT, IN SchoolId INT, IN BranchId INT, IN UrlTarget VARCHAR(500),
  IN PopUpScreen VARCHAR(200), IN Popuptype VARCHAR(50), IN PopUpImage VARCHAR(500), IN PopUpTypeUrl VARCHAR(500), IN Message TEXT,
  IN PopUpTitle VARCHAR(200), IN DateFrom VARCHAR(30), IN DateTo VARCHAR(30), IN PopUpClose VARCHAR(20), IN PopUpRemindCount INT,
  IN IsActive INT, IN CreatedBy INT, IN AppAccessId INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.PopUpSaveGet(Action, PopUpId, AppId, SchoolId, BranchId, UrlTarget, PopUpScreen, Popuptype, PopUpImage, PopUpTypeUrl,
    Message, PopUpTitle, DateFrom, DateTo, PopUpClose, PopUpRemindCount, IsActive, CreatedBy, AppAccessId, ipAddress, Rcode, Rmessage);
END //

-- The rows of greeting.GreetingQuery as the query screens read them.
CREATE OR REPLACE PROCEDURE greeting.QueryRows(IN Action VARCHAR(30), IN QueryId INT, IN SchoolId INT, IN BranchId INT,
  IN Class INT, IN Section INT, IN CreatedBy VARCHAR(50), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30))
BEGIN
  SELECT q.QueryId, q.SchoolId, q.BranchId, DATE_FORMAT(q.CreatedOn, '%H:%i') AS Time, q.FileType, q.Query, q.AppAccessIdFrom,
    q.AppAccessIdTo, q.SentMessageTime, q.CreatedBy, q.IsActive, q.CreatedOn, q.IpAddress, q.Reply, q.Module AS AppType,
    b.BranchName, st.StudentName, c.ClassName AS Class, sc.SectionName AS Section
  FROM greeting.GreetingQuery q LEFT JOIN dbo.BranchMaster b ON b.BranchId = q.BranchId
  LEFT JOIN dbo.StudentMaster st ON st.StudentMasterId = q.StudentId
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = st.ClassId LEFT JOIN dbo.SectionMaster sc ON sc.SectionId = st.SectionId
  WHERE q.IsActive = 1 AND CASE
    WHEN Action IN ('SAVE', 'SAVEREPLY', 'UPDATE') THEN q.QueryId = QueryId
    WHEN Action IN ('GETDASHBOARD', 'GETUNREPLIEDQUERYFILTER') THEN
      (IFNULL(SchoolId, 0) = 0 OR q.SchoolId = SchoolId) AND (IFNULL(BranchId, 0) = 0 OR q.BranchId = BranchId)
      AND (IFNULL(Class, 0) = 0 OR st.ClassId = Class) AND (IFNULL(Section, 0) = 0 OR st.SectionId = Section)
      AND (FromDate IS NULL OR DATE(q.CreatedOn) >= FromDate) AND (ToDate IS NULL OR DATE(q.CreatedOn) <= ToDate)
      AND (Action = 'GETDASHBOARD' OR q.Reply IS NULL)
    ELSE q.CreatedBy = CreatedBy OR q.AppAccessIdFrom = CreatedBy END
  ORDER BY q.QueryId DESC;
END //

-- Action: SAVE adds a question, SAVEREPLY puts the reply (Query) on QueryId, UPDATE changes the
-- text of QueryId, GETDASHBOARD lists those of SchoolId / BranchId, other values list the questions
-- of CreatedBy.
CREATE OR REPLACE PROCEDURE greeting.SaveGreetingQuery(
  IN Action VARCHAR(30), IN QueryId INT, IN SchoolId INT, IN BranchId INT, IN StudentId INT, IN FileType VARCHAR(50), IN Query TEXT,
  IN AppAccessIdFrom INT, IN AppAccessIdTo INT, IN SentMessageTime VARCHAR(30), IN IsActive INT, IN CreatedBy VARCHAR(50),
  IN CreatedOn VARCHAR(30), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL greeting.SaveQuery(Action, QueryId, SchoolId, BranchId, StudentId, FileType, Query, AppAccessIdFrom, AppAccessIdTo, CreatedBy, ipAddress, Rcode, Rmessage);
  CALL greeting.QueryRows(Action, IF(Action = 'SAVE', IF(Rcode = 1, LAST_INSERT_ID(), 0), QueryId), SchoolId, BranchId, NULL, NULL, CreatedBy, NULL, NULL);
END //

-- Action: SAVEREPLY, GETBYWEB (questions of CreatedBy), GETDASHBOARD (SchoolId, BranchId, Class,
-- Section, FromDate, ToDate), GETUNREPLIEDQUERYFILTER (the unreplied ones of SchoolId / BranchId).
CREATE OR REPLACE PROCEDURE greeting.SaveGreetingQueryNew(
  IN Action VARCHAR(30), IN QueryId INT, IN SchoolId INT, IN BranchId INT, IN Class INT, IN Section INT, IN FileType VARCHAR(50),
  IN Query TEXT, IN AppAccessIdFrom INT, IN AppAccessIdTo INT, IN SentMessageTime VARCHAR(30), IN IsActive INT,
  IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL greeting.SaveQuery(Action, QueryId, SchoolId, BranchId, NULL, FileType, Query, AppAccessIdFrom, AppAccessIdTo, CreatedBy, ipAddress, Rcode, Rmessage);
  CALL greeting.QueryRows(Action, QueryId, SchoolId, BranchId, Class, Section, CreatedBy, FromDate, ToDate);
END //

-- The writes of the query procedures (SAVE, SAVEREPLY, UPDATE); other actions only read.
CREATE OR REPLACE PROCEDURE greeting.SaveQuery(
  IN Action VARCHAR(30), IN QueryId INT, IN SchoolId INT, IN BranchId INT, IN StudentId INT, IN FileType VARCHAR(50), IN Query TEXT,
  IN AppAccessIdFrom INT, IN AppAccessIdTo INT, IN CreatedBy VARCHAR(50), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'SAVEREPLY', 'UPDATE') AND IFNULL(Query, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Query is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO greeting.GreetingQuery (SchoolId, BranchId, StudentId, FileType, Query, AppAccessIdFrom, AppAccessIdTo, CreatedBy, IpAddress)
    VALUES (IFNULL(SchoolId, 0), IFNULL(BranchId, 0), StudentId, FileType, Query, IFNULL(AppAccessIdFrom, 0), IFNULL(AppAccessIdTo, 0), CreatedBy, ipAddress);
  ELSEIF Action IN ('SAVEREPLY', 'UPDATE') THEN
    IF Action = 'SAVEREPLY' THEN
      UPDATE greeting.GreetingQuery q SET q.Reply = Query, q.SentMessageTime = NOW() WHERE q.QueryId = QueryId;
    ELSE
      UPDATE greeting.GreetingQuery q SET q.Query = Query WHERE q.QueryId = QueryId;
    END IF;
    IF NOT EXISTS (SELECT 1 FROM greeting.GreetingQuery q WHERE q.QueryId = QueryId) THEN
      SET Rcode = 0, Rmessage = 'Query not found';
    END IF;
  END IF;
END //

-- Puts the reply of ReplyList (SrNo, QueryId, Message) on each of its questions.
CREATE OR REPLACE PROCEDURE dbo.SendCommonReplyOfQuery(
  IN ReplyList LONGTEXT, IN CreatedBy BIGINT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE greeting.GreetingQuery q
    JOIN JSON_TABLE(IFNULL(ReplyList, '[]'), '$[*]' COLUMNS (QueryId VARCHAR(20) PATH '$.QueryId', Message TEXT PATH '$.Message')) j
      ON q.QueryId = CAST(j.QueryId AS INT)
  SET q.Reply = j.Message, q.SentMessageTime = NOW();
  IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Reply sent'; ELSE SET Rcode = 0, Rmessage = 'No query found'; END IF;
END //

-- Sends Message (of Module) to each app login of StudentList (SrNo, StuId, AppAccessId) as a
-- message from CreatedBy.
CREATE OR REPLACE PROCEDURE dbo.SendCommonMessageForHelp(
  IN StudentList LONGTEXT, IN SchoolId INT, IN BranchId INT, IN Message TEXT, IN Module VARCHAR(100), IN CreatedBy BIGINT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Message, '') = '' OR IFNULL(JSON_LENGTH(StudentList), 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'Message and receivers are required';
  ELSE
    INSERT INTO greeting.GreetingQuery (SchoolId, BranchId, StudentId, Query, AppAccessIdFrom, AppAccessIdTo, Module, SentMessageTime, CreatedBy, IpAddress)
    SELECT IFNULL(SchoolId, 0), IFNULL(BranchId, 0), CAST(NULLIF(j.StuId, '') AS INT), Message, IFNULL(CreatedBy, 0),
      IFNULL(CAST(NULLIF(j.AppAccessId, '') AS INT), 0), Module, NOW(), CreatedBy, IpAddress
    FROM JSON_TABLE(StudentList, '$[*]' COLUMNS (StuId VARCHAR(20) PATH '$.StuId', AppAccessId VARCHAR(20) PATH '$.AppAccessId')) j;
    SET Rcode = 1, Rmessage = 'Message sent';
  END IF;
END //
DELIMITER ;

-- Thought categories and their sub categories; thought images and the images of a sub category;
-- thought shares and reminders.



-- A thought image, shown on ThoughtDateUser.

CREATE TABLE IF NOT EXISTS dbo.ShareThoughtHistory (
  ShareId INT AUTO_INCREMENT PRIMARY KEY,
  ThoughtId INT NULL,
  Id INT NULL,
  ProfileId INT NULL,
  AppAccessId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  ShareTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS examptc.ThoughtsReminder (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  CategoryId INT NULL,
  AppAccessId INT NOT NULL,
  PhotoId INT NULL,
  `Date` DATE NULL,
  TimeChoosen VARCHAR(20) NULL,
  Title VARCHAR(200) NULL,
  BeforeDaysNotification INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //
-- Action: SAVE, UPDATE (CategoryId), any other value (GET) lists the categories with the number of
-- their active sub categories. A category name is used once.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetThoughtCategory(
  IN Action VARCHAR(30), IN CategoryId INT, IN CategoryName VARCHAR(200), IN CategoryLogo VARCHAR(500), IN AppAccessId VARCHAR(20),
  IN IsActive VARCHAR(20), IN CreatedBy INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vActive INT DEFAULT IF(IsActive IS NULL, NULL, IF(IsActive IN ('1', 'Active', 'true'), 1, 0));
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(CategoryName, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Category name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM dbo.ThoughtCategory c WHERE c.CategoryName = CategoryName
      AND (Action = 'SAVE' OR c.CategoryId <> CategoryId)) THEN
    SET Rcode = 0, Rmessage = 'Category already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.ThoughtCategory (CategoryName, CategoryLogo, AppAccessId, IsActive, CreatedBy, IpAddress)
    VALUES (CategoryName, CategoryLogo, AppAccessId, IFNULL(vActive, 1), CreatedBy, ipAddress);
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.ThoughtCategory c SET c.CategoryName = CategoryName, c.CategoryLogo = IFNULL(CategoryLogo, c.CategoryLogo),
      c.IsActive = IFNULL(vActive, c.IsActive), c.IpAddress = ipAddress
    WHERE c.CategoryId = CategoryId;
    IF NOT EXISTS (SELECT 1 FROM dbo.ThoughtCategory c WHERE c.CategoryId = CategoryId) THEN
      SET Rcode = 0, Rmessage = 'Category not found';
    END IF;
  END IF;
  SELECT c.CategoryId, c.CategoryName, c.CategoryLogo, IFNULL(c.AppAccessId, 0) AS AppAccessId, c.IsActive, IFNULL(c.CreatedBy, 0) AS CreatedBy,
    c.IpAddress, c.CreatedOn,
    (SELECT COUNT(*) FROM dbo.SubCategoryMaster s WHERE s.CategoryId = c.CategoryId AND s.IsActive = 1) AS SubCategoryCount
  FROM dbo.ThoughtCategory c
  ORDER BY c.CategoryId;
END //

-- Action: SAVE adds one thought image a FileList row (itemNo, FilePath, FileType, FileThumbPath),
-- or ThoughtImage when the list is empty; UPDATE changes ThoughtId; DEACTIVE sets it inactive;
-- GETRANDOM / GETTHOUGHTARCHIEVE list the active images, newest first, with the default profile of
-- AppAccessId; other values (GET) list all.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetThoughtImageMaster(
  IN Action VARCHAR(30), IN ThoughtId VARCHAR(20), IN FileList LONGTEXT, IN ThoughtImage VARCHAR(500), IN ImgLanguage VARCHAR(50),
  IN FileType VARCHAR(50), IN CreatedBy INT, IN IsActive VARCHAR(20), IN AppAccessId VARCHAR(20), IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' THEN
    INSERT INTO dbo.ThoughtImage (ThoughtImage, ThoughtDateUser, ImgLanguage, FileType, CreatedBy, IpAddress)
    SELECT j.FilePath, CURDATE(), ImgLanguage, IFNULL(NULLIF(j.FileType, ''), FileType), CreatedBy, ipAddress
    FROM JSON_TABLE(IFNULL(FileList, '[]'), '$[*]' COLUMNS (FilePath VARCHAR(500) PATH '$.FilePath', FileType VARCHAR(50) PATH '$.FileType')) j
    WHERE IFNULL(j.FilePath, '') <> '';
    IF ROW_COUNT() <= 0 THEN
      IF IFNULL(ThoughtImage, '') = '' THEN
        SET Rcode = 0, Rmessage = 'Image is required';
      ELSE
        INSERT INTO dbo.ThoughtImage (ThoughtImage, ThoughtDateUser, ImgLanguage, FileType, CreatedBy, IpAddress)
        VALUES (ThoughtImage, CURDATE(), ImgLanguage, FileType, CreatedBy, ipAddress);
      END IF;
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.ThoughtImage t SET t.ThoughtImage = IFNULL(NULLIF(ThoughtImage, ''), t.ThoughtImage),
      t.ImgLanguage = IFNULL(ImgLanguage, t.ImgLanguage), t.FileType = IFNULL(FileType, t.FileType), t.UpdatedOn = NOW(), t.UpdatedBy = CreatedBy
    WHERE t.ThoughtId = ThoughtId;
    IF NOT EXISTS (SELECT 1 FROM dbo.ThoughtImage t WHERE t.ThoughtId = ThoughtId) THEN SET Rcode = 0, Rmessage = 'Thought not found'; END IF;
  ELSEIF Action = 'DEACTIVE' THEN
    UPDATE dbo.ThoughtImage t SET t.IsActive = 0, t.UpdatedOn = NOW(), t.UpdatedBy = CreatedBy WHERE t.ThoughtId = ThoughtId;
    IF NOT EXISTS (SELECT 1 FROM dbo.ThoughtImage t WHERE t.ThoughtId = ThoughtId) THEN SET Rcode = 0, Rmessage = 'Thought not found'; END IF;
  END IF;
  SELECT t.ThoughtId, t.ThoughtImage, t.ThoughtDateUser, t.ImgLanguage, t.FileType, t.IsActive, IFNULL(t.CreatedBy, 0) AS CreatedBy,
    IFNULL(p.ProfileId, 0) AS ProfileId, IFNULL(AppAccessId, 0) AS AppAccessId, p.Name, p.Designation, p.Institution, p.Photo, t.UpdatedOn, t.UpdatedBy
  FROM dbo.ThoughtImage t
  LEFT JOIN examptc.ProfileTable p ON p.AppAccessId = AppAccessId AND p.ByDefault = 1
  WHERE Action NOT IN ('GETRANDOM', 'GETTHOUGHTARCHIEVE') OR t.IsActive = 1
  ORDER BY t.ThoughtId DESC;
END //

-- The thought images of ThoughtDate (today when empty), active ones (GET, any Action).
CREATE OR REPLACE PROCEDURE dbo.GetNotificationThoughtImage(
  IN Action VARCHAR(30), IN ThoughtDate VARCHAR(30), IN CreatedBy VARCHAR(20), IN BranchId VARCHAR(20), IN SchoolId VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT t.ThoughtId, t.ThoughtImage, t.CreatedOn AS UploadDate, t.ImgLanguage, t.FileType, IFNULL(t.CreatedBy, 0) AS CreatedBy,
    t.ThoughtDateUser AS ThoughtDate
  FROM dbo.ThoughtImage t
  WHERE t.IsActive = 1 AND t.ThoughtDateUser = IFNULL(superadmin.ToDate(ThoughtDate), CURDATE())
  ORDER BY t.ThoughtId;
END //

-- As GetNotificationThoughtImage; when no image is set for that day, the latest earlier one.
CREATE OR REPLACE PROCEDURE dbo.GetNotificationThoughtImageV2(
  IN Action VARCHAR(30), IN ThoughtDate VARCHAR(30), IN CreatedBy VARCHAR(20), IN BranchId VARCHAR(20), IN SchoolId VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDay DATE DEFAULT IFNULL(superadmin.ToDate(ThoughtDate), CURDATE());
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT MAX(t.ThoughtDateUser) INTO vDay FROM dbo.ThoughtImage t WHERE t.IsActive = 1 AND t.ThoughtDateUser <= vDay;
  SELECT t.ThoughtId, t.ThoughtImage, t.CreatedOn AS UploadDate, t.ImgLanguage, t.FileType, IFNULL(t.CreatedBy, 0) AS CreatedBy,
    t.ThoughtDateUser AS ThoughtDate
  FROM dbo.ThoughtImage t
  WHERE t.IsActive = 1 AND t.ThoughtDateUser = vDay
  ORDER BY t.ThoughtId;
END //

-- Action: SAVE records that AppAccessId shared ThoughtId (or image Id) with profile ProfileId,
-- UPDATE changes ShareId, other values (GET) list the shares of AppAccessId.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetShareThoughtHistory(
  IN Action VARCHAR(30), IN ShareId INT, IN ThoughtId VARCHAR(20), IN Id VARCHAR(20), IN ProfileId VARCHAR(20), IN IsActive VARCHAR(20),
  IN CreatedBy INT, IN AppAccessId VARCHAR(20), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' THEN
    IF IFNULL(AppAccessId, '') = '' OR (IFNULL(ThoughtId, '') = '' AND IFNULL(Id, '') = '') THEN
      SET Rcode = 0, Rmessage = 'Login and thought are required';
    ELSE
      INSERT INTO dbo.ShareThoughtHistory (ThoughtId, Id, ProfileId, AppAccessId, IsActive, CreatedBy, IpAddress)
      VALUES (NULLIF(ThoughtId, ''), NULLIF(Id, ''), NULLIF(ProfileId, ''), AppAccessId, IFNULL(NULLIF(IsActive, ''), 1), CreatedBy, ipAddress);
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.ShareThoughtHistory h SET h.ThoughtId = NULLIF(ThoughtId, ''), h.Id = NULLIF(Id, ''), h.ProfileId = NULLIF(ProfileId, ''),
      h.IsActive = IFNULL(NULLIF(IsActive, ''), h.IsActive)
    WHERE h.ShareId = ShareId;
    IF NOT EXISTS (SELECT 1 FROM dbo.ShareThoughtHistory h WHERE h.ShareId = ShareId) THEN SET Rcode = 0, Rmessage = 'Share not found'; END IF;
  END IF;
  SELECT IFNULL(h.ThoughtId, 0) AS ThoughtId, t.ThoughtImage, h.ShareId, h.ShareTime, h.IsActive, IFNULL(h.CreatedBy, 0) AS CreatedBy,
    IFNULL(h.Id, 0) AS Id, si.FestivalImage, IFNULL(h.ProfileId, 0) AS ProfileId, h.AppAccessId, h.IpAddress, t.CreatedOn AS UploadDate,
    p.Name, p.Designation, p.Institution, p.Photo
  FROM dbo.ShareThoughtHistory h LEFT JOIN dbo.ThoughtImage t ON t.ThoughtId = h.ThoughtId
  LEFT JOIN dbo.FestivalImage si ON si.Id = h.Id LEFT JOIN examptc.ProfileTable p ON p.ProfileId = h.ProfileId
  WHERE h.AppAccessId = AppAccessId
  ORDER BY h.ShareId DESC;
END //

-- Action: SAVE, UPDATE (Id), DEACTIVATE (Id), GET lists the active reminders of AppAccessId,
-- GETUPCOMING those from today on.
CREATE OR REPLACE PROCEDURE examptc.AddUpdateThoughtsReminder(
  IN Action VARCHAR(30), IN Id INT, IN CategoryId INT, IN AppAccessId INT, IN PhotoId INT, IN `Date` VARCHAR(30), IN TimeChoosen VARCHAR(20),
  IN Title VARCHAR(200), IN BeforeDaysNotification INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'UPDATE') AND superadmin.ToDate(`Date`) IS NULL THEN
    SET Rcode = 0, Rmessage = 'A valid date is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO examptc.ThoughtsReminder (CategoryId, AppAccessId, PhotoId, `Date`, TimeChoosen, Title, BeforeDaysNotification, IpAddress)
    VALUES (CategoryId, AppAccessId, PhotoId, superadmin.ToDate(`Date`), TimeChoosen, Title, IFNULL(BeforeDaysNotification, 0), IpAddress);
  ELSEIF Action = 'UPDATE' THEN
    UPDATE examptc.ThoughtsReminder r SET r.CategoryId = CategoryId, r.PhotoId = PhotoId, r.`Date` = superadmin.ToDate(`Date`),
      r.TimeChoosen = TimeChoosen, r.Title = Title, r.BeforeDaysNotification = IFNULL(BeforeDaysNotification, 0)
    WHERE r.Id = Id AND r.AppAccessId = AppAccessId;
    IF NOT EXISTS (SELECT 1 FROM examptc.ThoughtsReminder r WHERE r.Id = Id AND r.AppAccessId = AppAccessId) THEN SET Rcode = 0, Rmessage = 'Reminder not found'; END IF;
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE examptc.ThoughtsReminder r SET r.IsActive = 0 WHERE r.Id = Id AND r.AppAccessId = AppAccessId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Reminder not found'; END IF;
  END IF;
  SELECT r.Id, IFNULL(r.CategoryId, 0) AS CategoryId, r.AppAccessId, r.`Date`, r.TimeChoosen, r.Title, r.BeforeDaysNotification,
    IFNULL(r.PhotoId, 0) AS PhotoId, r.CreatedOn
  FROM examptc.ThoughtsReminder r
  WHERE r.AppAccessId = AppAccessId AND r.IsActive = 1 AND (Action <> 'GETUPCOMING' OR r.`Date` >= CURDATE())
  ORDER BY r.`Date`, r.Id;
END //

-- Action: SAVE adds a sub category to CategoryId, UPDATE renames SubCategoryId, DEACTIVE sets it
-- inactive, GET lists the sub categories of CategoryId (all when 0).
CREATE OR REPLACE PROCEDURE greeting.SaveSubCategory(
  IN Action VARCHAR(30), IN SubCategoryId INT, IN BranchId INT, IN CategoryId INT, IN SubCategoryName VARCHAR(200), IN AppAccessId INT,
  IN IsActive INT, IN CreatedBy INT, IN CreatedOn VARCHAR(30), IN UpdatedOn VARCHAR(30), IN UpdatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' AND (IFNULL(SubCategoryName, '') = '' OR NOT EXISTS (SELECT 1 FROM dbo.ThoughtCategory c WHERE c.CategoryId = CategoryId)) THEN
    SET Rcode = 0, Rmessage = 'Name and an existing category are required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.SubCategoryMaster (BranchId, CategoryId, SubCategoryName, AppAccessId, IsActive, CreatedBy, IpAddress)
    VALUES (BranchId, CategoryId, SubCategoryName, AppAccessId, IFNULL(IsActive, 1), CreatedBy, IPAddress);
  ELSEIF Action IN ('UPDATE', 'DEACTIVE') THEN
    UPDATE dbo.SubCategoryMaster s SET s.SubCategoryName = IFNULL(NULLIF(SubCategoryName, ''), s.SubCategoryName),
      s.CategoryId = IFNULL(CategoryId, s.CategoryId), s.IsActive = IF(Action = 'DEACTIVE', 0, IFNULL(IsActive, s.IsActive)),
      s.UpdatedOn = NOW(), s.UpdatedBy = UpdatedBy
    WHERE s.SubCategoryId = SubCategoryId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Sub category not found'; END IF;
  END IF;
  SELECT IFNULL(s.BranchId, 0) AS BranchId, s.SubCategoryId, s.CategoryId, s.SubCategoryName, IFNULL(s.AppAccessId, 0) AS AppAccessId,
    s.IsActive, IFNULL(s.CreatedBy, 0) AS CreatedBy, s.CreatedOn, s.UpdatedOn, IFNULL(s.UpdatedBy, 0) AS UpdatedBy, s.IpAddress,
    c.CategoryName, c.CategoryLogo
  FROM dbo.SubCategoryMaster s JOIN dbo.ThoughtCategory c ON c.CategoryId = s.CategoryId
  WHERE (Action = 'GET' AND (IFNULL(CategoryId, 0) = 0 OR s.CategoryId = CategoryId))
     OR (Action = 'SAVE' AND s.SubCategoryId = LAST_INSERT_ID())
     OR (Action NOT IN ('GET', 'SAVE') AND s.SubCategoryId = SubCategoryId)
  ORDER BY s.SubCategoryId;
END //

-- Action: SAVE adds one image of SubCategoryId a FileList row (itemNo, FilePath, FileType,
-- FileThumbPath), UPDATE changes image Id, DEACTIVE sets it inactive, RANDOM lists the active images
-- of the sub categories in random order, other values (GET) list the active images of SubCategoryId;
-- each with its sub category and category.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetSubCategoryImage(
  IN Action VARCHAR(30), IN SubCategoryId INT, IN FileList LONGTEXT, IN CategoryId VARCHAR(20), IN ImgLanguage VARCHAR(50),
  IN FileType VARCHAR(50), IN IsActive INT, IN CreatedBy INT, IN UploadType VARCHAR(50), IN Id INT, IN FestivalImage VARCHAR(500),
  IN AppAccessId INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' THEN
    INSERT INTO dbo.FestivalImage (SubCategoryId, CategoryId, FestivalImage, FileType, ImgLanguage, UploadType, IsActive, CreatedBy, IpAddress)
    SELECT SubCategoryId, NULLIF(CategoryId, ''), j.FilePath, j.FileType, ImgLanguage, UploadType, IFNULL(IsActive, 1), CreatedBy, IPAddress
    FROM JSON_TABLE(IFNULL(FileList, '[]'), '$[*]' COLUMNS (FilePath VARCHAR(500) PATH '$.FilePath', FileType VARCHAR(50) PATH '$.FileType')) j
    WHERE IFNULL(j.FilePath, '') <> '';
    IF ROW_COUNT() <= 0 THEN SET Rcode = 0, Rmessage = 'No image given'; END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.FestivalImage i SET i.FestivalImage = IFNULL(NULLIF(FestivalImage, ''), i.FestivalImage),
      i.FileType = IFNULL(FileType, i.FileType), i.ImgLanguage = IFNULL(ImgLanguage, i.ImgLanguage)
    WHERE i.Id = Id;
    IF NOT EXISTS (SELECT 1 FROM dbo.FestivalImage i WHERE i.Id = Id) THEN SET Rcode = 0, Rmessage = 'Image not found'; END IF;
  ELSEIF Action = 'DEACTIVE' THEN
    UPDATE dbo.FestivalImage i SET i.IsActive = 0 WHERE i.Id = Id;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Image not found'; END IF;
  END IF;
  SELECT i.Id, i.FestivalImage, i.FileType, i.ImgLanguage, i.UploadType, s.CategoryId, c.CategoryName, c.CategoryLogo,
    s.SubCategoryId, s.SubCategoryName
  FROM dbo.FestivalImage i JOIN dbo.SubCategoryMaster s ON s.SubCategoryId = i.SubCategoryId
  JOIN dbo.ThoughtCategory c ON c.CategoryId = s.CategoryId
  WHERE i.IsActive = 1 AND (Action = 'RANDOM' OR i.SubCategoryId = SubCategoryId)
  ORDER BY IF(Action = 'RANDOM', RAND(), i.Id);
END //

-- As AddUpdateGetSubCategoryImage (the app's version, which also names AppAccessId).
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetSubCategoryImageV1(
  IN Action VARCHAR(30), IN SubCategoryId INT, IN FileList LONGTEXT, IN CategoryId VARCHAR(20), IN ImgLanguage VARCHAR(50),
  IN FileType VARCHAR(50), IN IsActive INT, IN CreatedBy INT, IN UploadType VARCHAR(50), IN Id INT, IN FestivalImage VARCHAR(500),
  IN AppAccessId INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.AddUpdateGetSubCategoryImage(Action, SubCategoryId, FileList, CategoryId, ImgLanguage, FileType, IsActive, CreatedBy,
    UploadType, Id, FestivalImage, AppAccessId, IPAddress, Rcode, Rmessage);
END //
DELIMITER ;

-- Sliders of a branch, their images and offer images, and the clicks on them.
CREATE TABLE IF NOT EXISTS examptc.Slider (
  SliderId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  SliderName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS examptc.SliderImage (
  ImageAssignmentId INT AUTO_INCREMENT PRIMARY KEY,
  SliderId INT NOT NULL,
  ImagePath VARCHAR(500) NOT NULL,
  Link VARCHAR(500) NULL,
  FromDate DATE NULL,
  ToDate DATE NULL,
  OrderImage INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS examptc.SliderOfferImage (
  OfferImageId INT AUTO_INCREMENT PRIMARY KEY,
  SliderId INT NOT NULL,
  ImageAssignmentId INT NULL,
  ImagePath VARCHAR(500) NOT NULL,
  Link VARCHAR(500) NULL,
  FromDate DATE NULL,
  ToDate DATE NULL,
  OrderImage INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS examptc.SliderImageClick (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SliderId INT NOT NULL,
  ImageId INT NOT NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS examptc.SliderOfferImageClick (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SliderId INT NOT NULL,
  OfferImageId INT NOT NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Wishes: groups, categories (birthday, anniversary, ...) of a branch, their frames and members,
-- and the members' wishes shared.

CREATE TABLE IF NOT EXISTS examptc.WishesCategory (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  SchoolId INT NULL,
  GroupId INT NULL,
  CategoryName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS examptc.SchoolFrame (
  FrameId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  SchoolId INT NULL,
  GroupId INT NULL,
  CategoryId INT NULL,
  FrameImage VARCHAR(500) NOT NULL,
  CountLimit INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);


CREATE TABLE IF NOT EXISTS valbefen.ShareWishesHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  MemberId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Frames (Id of an assigned frame) shared by an app login, and custom card designs shared.
CREATE TABLE IF NOT EXISTS dbo.FrameShareHistory (
  AssignFrameShareId INT AUTO_INCREMENT PRIMARY KEY,
  AssignFrameId INT NOT NULL,
  AppAccessId INT NOT NULL,
  ProfileId INT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  ShareTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS greeting.CustomCardDesignShareHistory (
  DesignShareId INT AUTO_INCREMENT PRIMARY KEY,
  CustomCardId INT NULL,
  DesignId INT NULL,
  MergedImage VARCHAR(500) NULL,
  ProfileId INT NULL,
  ImageType VARCHAR(50) NULL,
  AppAccessId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  IpAddress VARCHAR(50) NULL,
  Sharetime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //
-- Action: SAVE adds a slider to BranchId (a name once a branch), GET lists the sliders of BranchId.
CREATE OR REPLACE PROCEDURE examptc.AddUpdateGetSlider(
  IN Action VARCHAR(30), IN BranchId INT, IN SliderId INT, IN SliderName VARCHAR(200), IN IsActive INT, IN CreatedBy INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' THEN
    IF IFNULL(SliderName, '') = '' OR EXISTS (SELECT 1 FROM examptc.Slider s WHERE s.BranchId = BranchId AND s.SliderName = SliderName) THEN
      SET Rcode = 0, Rmessage = 'Slider name is empty or already used';
    ELSE
      INSERT INTO examptc.Slider (BranchId, SliderName, IsActive, CreatedBy) VALUES (BranchId, SliderName, IFNULL(IsActive, 1), CreatedBy);
    END IF;
  END IF;
  SELECT s.BranchId, s.SliderId, s.SliderName, s.IsActive, s.CreatedOn FROM examptc.Slider s
  WHERE s.BranchId = BranchId ORDER BY s.SliderId;
END //

-- Action: SAVE adds an image to SliderId, UPDATE changes ImageAssignmentId, DEACTIVE sets its
-- IsActive, GET lists the images of the sliders of BranchId (of SliderId when given), GETWITHDATE
-- only the active ones shown between FromDate and ToDate (today when not given).
CREATE OR REPLACE PROCEDURE examptc.getAddUpdateSliderImage(
  IN Action VARCHAR(30), IN ImageAssignmentId INT, IN SliderId INT, IN ImagePath VARCHAR(500), IN Link VARCHAR(500),
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN OrderImage INT, IN IsActive INT, IN CreatedBy VARCHAR(50), IN BranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' THEN
    IF IFNULL(ImagePath, '') = '' OR NOT EXISTS (SELECT 1 FROM examptc.Slider s WHERE s.SliderId = SliderId) THEN
      SET Rcode = 0, Rmessage = 'Image and an existing slider are required';
    ELSE
      INSERT INTO examptc.SliderImage (SliderId, ImagePath, Link, FromDate, ToDate, OrderImage, IsActive, CreatedBy)
      VALUES (SliderId, ImagePath, Link, superadmin.ToDate(FromDate), superadmin.ToDate(ToDate), IFNULL(OrderImage, 0), IFNULL(IsActive, 1), CreatedBy);
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE examptc.SliderImage i SET i.SliderId = IFNULL(SliderId, i.SliderId), i.ImagePath = IFNULL(NULLIF(ImagePath, ''), i.ImagePath),
      i.Link = Link, i.FromDate = superadmin.ToDate(FromDate), i.ToDate = superadmin.ToDate(ToDate), i.OrderImage = IFNULL(OrderImage, i.OrderImage)
    WHERE i.ImageAssignmentId = ImageAssignmentId;
    IF NOT EXISTS (SELECT 1 FROM examptc.SliderImage i WHERE i.ImageAssignmentId = ImageAssignmentId) THEN SET Rcode = 0, Rmessage = 'Image not found'; END IF;
  ELSEIF Action = 'DEACTIVE' THEN
    UPDATE examptc.SliderImage i SET i.IsActive = IFNULL(IsActive, 0) WHERE i.ImageAssignmentId = ImageAssignmentId;
    IF NOT EXISTS (SELECT 1 FROM examptc.SliderImage i WHERE i.ImageAssignmentId = ImageAssignmentId) THEN SET Rcode = 0, Rmessage = 'Image not found'; END IF;
  END IF;
  SELECT s.BranchId, i.IsActive, i.ImageAssignmentId, i.SliderId, i.OrderImage, i.ImagePath, i.Link, i.FromDate, i.ToDate
  FROM examptc.SliderImage i JOIN examptc.Slider s ON s.SliderId = i.SliderId
  WHERE CASE WHEN Action IN ('GET', 'GETWITHDATE') THEN s.BranchId = BranchId AND (IFNULL(SliderId, 0) = 0 OR i.SliderId = SliderId)
             WHEN Action = 'SAVE' THEN i.SliderId = SliderId
             ELSE i.ImageAssignmentId = ImageAssignmentId END
    AND (Action <> 'GETWITHDATE' OR (i.IsActive = 1
         AND IFNULL(i.FromDate, '1000-01-01') <= IFNULL(superadmin.ToDate(ToDate), CURDATE())
         AND IFNULL(i.ToDate, '9999-12-31') >= IFNULL(superadmin.ToDate(FromDate), CURDATE())))
  ORDER BY i.SliderId, i.OrderImage, i.ImageAssignmentId;
END //

-- Action: SAVE adds an offer image to SliderId, UPDATE changes OfferImageId, CHANGESTATUS sets its
-- IsActive, GET lists the offer images of SliderId.
CREATE OR REPLACE PROCEDURE examptc.AddUpdateGetSliderImageOffer(
  IN Action VARCHAR(30), IN OfferImageId INT, IN SliderId INT, IN ImageAssignmentId INT, IN ImagePath VARCHAR(500), IN Link VARCHAR(500),
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN OrderImage INT, IN IsActive INT, IN CreatedBy INT, IN BranchId INT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' THEN
    IF IFNULL(ImagePath, '') = '' OR NOT EXISTS (SELECT 1 FROM examptc.Slider s WHERE s.SliderId = SliderId) THEN
      SET Rcode = 0, Rmessage = 'Image and an existing slider are required';
    ELSE
      INSERT INTO examptc.SliderOfferImage (SliderId, ImageAssignmentId, ImagePath, Link, FromDate, ToDate, OrderImage, IsActive, CreatedBy, IpAddress)
      VALUES (SliderId, ImageAssignmentId, ImagePath, Link, superadmin.ToDate(FromDate), superadmin.ToDate(ToDate), IFNULL(OrderImage, 0),
        IFNULL(IsActive, 1), CreatedBy, IpAddress);
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE examptc.SliderOfferImage o SET o.ImagePath = IFNULL(NULLIF(ImagePath, ''), o.ImagePath), o.Link = Link,
      o.OrderImage = IFNULL(OrderImage, o.OrderImage)
    WHERE o.OfferImageId = OfferImageId AND o.SliderId = SliderId;
    IF NOT EXISTS (SELECT 1 FROM examptc.SliderOfferImage o WHERE o.OfferImageId = OfferImageId AND o.SliderId = SliderId) THEN
      SET Rcode = 0, Rmessage = 'Offer image not found';
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE examptc.SliderOfferImage o SET o.IsActive = IFNULL(IsActive, 0) WHERE o.OfferImageId = OfferImageId AND o.SliderId = SliderId;
    IF NOT EXISTS (SELECT 1 FROM examptc.SliderOfferImage o WHERE o.OfferImageId = OfferImageId AND o.SliderId = SliderId) THEN
      SET Rcode = 0, Rmessage = 'Offer image not found';
    END IF;
  END IF;
  SELECT o.OfferImageId, o.IsActive, IFNULL(o.ImageAssignmentId, 0) AS ImageAssignmentId, o.SliderId, s.SliderName, o.OrderImage,
    o.ImagePath, o.Link, o.FromDate, o.ToDate
  FROM examptc.SliderOfferImage o JOIN examptc.Slider s ON s.SliderId = o.SliderId
  WHERE o.SliderId = SliderId
  ORDER BY o.OrderImage, o.OfferImageId;
END //

-- Action: SAVE records a click of CreatedBy on image ImageId of SliderId, GET gives the clicks of
-- each image of SliderId (ImageId only, when given).
CREATE OR REPLACE PROCEDURE examptc.AddUpdateSliderImageClicks(
  IN Action VARCHAR(30), IN SliderId INT, IN ImageId INT, IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM examptc.SliderImage i WHERE i.ImageAssignmentId = ImageId AND i.SliderId = SliderId) THEN
      SET Rcode = 0, Rmessage = 'Image not found';
    ELSE
      INSERT INTO examptc.SliderImageClick (SliderId, ImageId, CreatedBy, IpAddress) VALUES (SliderId, ImageId, CreatedBy, IpAddress);
    END IF;
  END IF;
  SELECT MAX(c.Id) AS Id, c.ImageId, c.SliderId, COUNT(*) AS TotalClicks, IFNULL(MAX(c.CreatedBy), 0) AS CreatedBy, MAX(c.CreatedOn) AS CreatedOn
  FROM examptc.SliderImageClick c
  WHERE c.SliderId = SliderId AND (IFNULL(ImageId, 0) = 0 OR c.ImageId = ImageId)
  GROUP BY c.SliderId, c.ImageId ORDER BY c.ImageId;
END //

-- Action: SAVE records a click on offer image OfferImageId of SliderId, GET gives the clicks of each
-- offer image of SliderId (OfferImageId only, when given).
CREATE OR REPLACE PROCEDURE examptc.AddGetSliderOfferImageClicks(
  IN Action VARCHAR(30), IN SliderId INT, IN OfferImageId INT, IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM examptc.SliderOfferImage o WHERE o.OfferImageId = OfferImageId AND o.SliderId = SliderId) THEN
      SET Rcode = 0, Rmessage = 'Offer image not found';
    ELSE
      INSERT INTO examptc.SliderOfferImageClick (SliderId, OfferImageId, CreatedBy, IpAddress) VALUES (SliderId, OfferImageId, CreatedBy, IpAddress);
    END IF;
  END IF;
  SELECT MAX(c.Id) AS Id, c.OfferImageId, c.SliderId, COUNT(*) AS TotalClicks, IFNULL(MAX(c.CreatedBy), 0) AS CreatedBy, MAX(c.CreatedOn) AS CreatedOn
  FROM examptc.SliderOfferImageClick c
  WHERE c.SliderId = SliderId AND (IFNULL(OfferImageId, 0) = 0 OR c.OfferImageId = OfferImageId)
  GROUP BY c.SliderId, c.OfferImageId ORDER BY c.OfferImageId;
END //

-- Action: SAVE adds a wishes category to BranchId, UPDATE renames CategoryId, CHANGESTATUS sets its
-- IsActive, GET lists the categories of BranchId (of GroupId when given) with their latest frame and
-- number of active members.
CREATE OR REPLACE PROCEDURE examptc.AddUpdateGetWishesCategory(
  IN Action VARCHAR(30), IN BranchId INT, IN SchoolId INT, IN GroupId INT, IN CategoryId INT, IN CategoryName VARCHAR(200),
  IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(CategoryName, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Category name is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO examptc.WishesCategory (BranchId, SchoolId, GroupId, CategoryName, IsActive, CreatedBy, IPAddress)
    VALUES (BranchId, SchoolId, GroupId, CategoryName, IFNULL(IsActive, 1), CreatedBy, IPAddress);
  ELSEIF Action IN ('UPDATE', 'CHANGESTATUS') THEN
    UPDATE examptc.WishesCategory c SET c.CategoryName = IF(Action = 'UPDATE', CategoryName, c.CategoryName),
      c.GroupId = IF(Action = 'UPDATE', IFNULL(GroupId, c.GroupId), c.GroupId),
      c.IsActive = IF(Action = 'CHANGESTATUS', IFNULL(IsActive, 0), IFNULL(IsActive, c.IsActive))
    WHERE c.CategoryId = CategoryId AND c.BranchId = BranchId;
    IF NOT EXISTS (SELECT 1 FROM examptc.WishesCategory c WHERE c.CategoryId = CategoryId AND c.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Category not found';
    END IF;
  END IF;
  SELECT c.BranchId, IFNULL(c.SchoolId, 0) AS SchoolId, IFNULL(c.GroupId, 0) AS GroupId, g.GroupName, c.CategoryId, c.CategoryName,
    (SELECT f.FrameImage FROM examptc.SchoolFrame f WHERE f.CategoryId = c.CategoryId AND f.IsActive = 1 ORDER BY f.FrameId DESC LIMIT 1) AS FrameImage,
    (SELECT COUNT(*) FROM examptc.WishesMember m WHERE m.CategoryId = c.CategoryId AND m.IsActive = 1) AS TotalMember,
    c.IsActive, c.CreatedOn
  FROM examptc.WishesCategory c LEFT JOIN examptc.WishesGroup g ON g.GroupId = c.GroupId
  WHERE c.BranchId = BranchId AND (Action <> 'GET' OR IFNULL(GroupId, 0) = 0 OR c.GroupId = GroupId)
  ORDER BY c.CategoryId;
END //

-- One body for both frame procedures. Action: SAVE adds a frame to CategoryId of BranchId, UPDATE
-- changes FrameId, CHANGESTATUS sets its IsActive, GET lists the frames of BranchId (of GroupId /
-- CategoryId when given).
CREATE OR REPLACE PROCEDURE examptc.SchoolFrameSaveGet(
  IN Action VARCHAR(30), IN BranchId INT, IN SchoolId INT, IN GroupId INT, IN CategoryId INT, IN CountLimit INT, IN FrameId INT,
  IN FrameImage VARCHAR(500), IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action = 'SAVE' AND (IFNULL(FrameImage, '') = '' OR NOT EXISTS (SELECT 1 FROM examptc.WishesCategory c WHERE c.CategoryId = CategoryId)) THEN
    SET Rcode = 0, Rmessage = 'Frame image and an existing category are required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO examptc.SchoolFrame (BranchId, SchoolId, GroupId, CategoryId, FrameImage, CountLimit, IsActive, CreatedBy, IPAddress)
    VALUES (BranchId, SchoolId, GroupId, CategoryId, FrameImage, IFNULL(CountLimit, 0), IFNULL(IsActive, 1), CreatedBy, IPAddress);
  ELSEIF Action IN ('UPDATE', 'CHANGESTATUS') THEN
    UPDATE examptc.SchoolFrame f SET f.FrameImage = IF(Action = 'UPDATE', IFNULL(NULLIF(FrameImage, ''), f.FrameImage), f.FrameImage),
      f.CategoryId = IF(Action = 'UPDATE', IFNULL(CategoryId, f.CategoryId), f.CategoryId),
      f.GroupId = IF(Action = 'UPDATE', IFNULL(GroupId, f.GroupId), f.GroupId),
      f.CountLimit = IF(Action = 'UPDATE', IFNULL(CountLimit, f.CountLimit), f.CountLimit),
      f.IsActive = IF(Action = 'CHANGESTATUS', IFNULL(IsActive, 0), f.IsActive)
    WHERE f.FrameId = FrameId AND f.BranchId = BranchId;
    IF NOT EXISTS (SELECT 1 FROM examptc.SchoolFrame f WHERE f.FrameId = FrameId AND f.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Frame not found';
    END IF;
  END IF;
  SELECT f.FrameId, f.BranchId, IFNULL(f.SchoolId, 0) AS SchoolId, IFNULL(f.GroupId, 0) AS GroupId, g.GroupName,
    IFNULL(f.CategoryId, 0) AS CategoryId, c.CategoryName, f.CountLimit, f.FrameImage, f.IsActive, f.CreatedOn
  FROM examptc.SchoolFrame f LEFT JOIN examptc.WishesGroup g ON g.GroupId = f.GroupId
  LEFT JOIN examptc.WishesCategory c ON c.CategoryId = f.CategoryId
  WHERE f.BranchId = BranchId AND (Action <> 'GET' OR ((IFNULL(GroupId, 0) = 0 OR f.GroupId = GroupId)
    AND (IFNULL(CategoryId, 0) = 0 OR f.CategoryId = CategoryId)))
  ORDER BY f.FrameId;
END //

-- Action: SAVE, UPDATE, CHANGESTATUS, GET (see examptc.SchoolFrameSaveGet), frames without a
-- view limit.
CREATE OR REPLACE PROCEDURE examptc.AddUpdateGetSchoolFrame(
  IN Action VARCHAR(30), IN BranchId INT, IN SchoolId INT, IN GroupId INT, IN CategoryId INT, IN FrameId INT, IN FrameImage VARCHAR(500),
  IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL examptc.SchoolFrameSaveGet(Action, BranchId, SchoolId, GroupId, CategoryId, NULL, FrameId, FrameImage, IsActive, CreatedBy,
    IPAddress, Rcode, Rmessage);
END //

-- Action: SAVE, UPDATE, CHANGESTATUS, GET (see examptc.SchoolFrameSaveGet), with the view limit
-- CountLimit.
CREATE OR REPLACE PROCEDURE examptc.AddUpdateGetSchoolFrames(
  IN Action VARCHAR(30), IN BranchId INT, IN SchoolId INT, IN GroupId INT, IN CategoryId INT, IN CountLimit INT, IN FrameId INT,
  IN FrameImage VARCHAR(500), IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL examptc.SchoolFrameSaveGet(Action, BranchId, SchoolId, GroupId, CategoryId, CountLimit, FrameId, FrameImage, IsActive, CreatedBy,
    IPAddress, Rcode, Rmessage);
END //

-- One body for both member procedures. Action: SAVE, UPDATE (MemberId), CHANGESTATUS (IsActive of
-- MemberId); lists of the active members of BranchId (and GroupId / CategoryId when given):
-- GET (MemberDate between FromDate and ToDate when given), TODAY / TODAYWISHES (day and month of
-- today), UPCOMING / FUTUREWISHES (later this year), PASSED (earlier this year), BIRTHDAYBYDATE /
-- ANNIVERSARYBYDATE (day and month of FromDate, in a category named Birthday / Anniversary),
-- GETWISHESHISTORY (the members with shared wishes). MemberStatus: Today, Upcoming or Passed.
CREATE OR REPLACE PROCEDURE examptc.WishesMembersSaveGet(
  IN Action VARCHAR(30), IN BranchId INT, IN SchoolId INT, IN GroupId INT, IN CategoryId INT, IN FrameId INT, IN MemberId INT,
  IN MemberName VARCHAR(200), IN MemberDate VARCHAR(30), IN MemberImage VARCHAR(500), IN FramedImage VARCHAR(500), IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDay DATE DEFAULT IFNULL(superadmin.ToDate(FromDate), CURDATE());
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(MemberName, '') = '' OR superadmin.ToDate(MemberDate) IS NULL) THEN
    SET Rcode = 0, Rmessage = 'Member name and a valid date are required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO examptc.WishesMember (BranchId, SchoolId, GroupId, CategoryId, FrameId, MemberName, MemberDate, MemberImage, FramedImage,
      IsActive, CreatedBy, IPAddress)
    VALUES (BranchId, IFNULL(SchoolId, 0), IFNULL(GroupId, 0), CategoryId, FrameId, MemberName, superadmin.ToDate(MemberDate), MemberImage, FramedImage,
      IFNULL(IsActive, 1), CreatedBy, IPAddress);
    SET MemberId = LAST_INSERT_ID();
  ELSEIF Action = 'UPDATE' THEN
    UPDATE examptc.WishesMember m SET m.GroupId = IFNULL(GroupId, m.GroupId), m.CategoryId = IFNULL(CategoryId, m.CategoryId),
      m.FrameId = IFNULL(FrameId, m.FrameId), m.MemberName = MemberName, m.MemberDate = superadmin.ToDate(MemberDate),
      m.MemberImage = IFNULL(MemberImage, m.MemberImage), m.FramedImage = IFNULL(FramedImage, m.FramedImage)
    WHERE m.MemberId = MemberId AND m.BranchId = BranchId;
    IF NOT EXISTS (SELECT 1 FROM examptc.WishesMember m WHERE m.MemberId = MemberId AND m.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Member not found';
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE examptc.WishesMember m SET m.IsActive = IFNULL(IsActive, 0) WHERE m.MemberId = MemberId AND m.BranchId = BranchId;
    IF NOT EXISTS (SELECT 1 FROM examptc.WishesMember m WHERE m.MemberId = MemberId AND m.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Member not found';
    END IF;
  END IF;
  SELECT m.BranchId, IFNULL(m.SchoolId, 0) AS SchoolId, IFNULL(m.GroupId, 0) AS GroupId, g.GroupName, IFNULL(m.CategoryId, 0) AS CategoryId,
    c.CategoryName, m.MemberId, m.MemberName, m.MemberDate, m.MemberImage, m.FramedImage,
    CASE WHEN DATE_FORMAT(superadmin.ToDate(m.MemberDate), '%m%d') = DATE_FORMAT(CURDATE(), '%m%d') THEN 'Today'
         WHEN DATE_FORMAT(superadmin.ToDate(m.MemberDate), '%m%d') > DATE_FORMAT(CURDATE(), '%m%d') THEN 'Upcoming' ELSE 'Passed' END AS MemberStatus,
    m.IsActive, m.CreatedOn, IFNULL(m.CreatedBy, 0) AS CreatedBy, IFNULL(m.FrameId, 0) AS FrameId, f.FrameImage
  FROM examptc.WishesMember m LEFT JOIN examptc.WishesGroup g ON g.GroupId = m.GroupId
  LEFT JOIN examptc.WishesCategory c ON c.CategoryId = m.CategoryId LEFT JOIN examptc.SchoolFrame f ON f.FrameId = m.FrameId
  WHERE m.BranchId = BranchId AND CASE
    WHEN Action IN ('SAVE', 'UPDATE', 'CHANGESTATUS') THEN m.MemberId = MemberId
    ELSE m.IsActive = 1 AND (IFNULL(GroupId, 0) = 0 OR m.GroupId = GroupId) AND (IFNULL(CategoryId, 0) = 0 OR m.CategoryId = CategoryId)
      AND CASE
        WHEN Action = 'GET' THEN (superadmin.ToDate(FromDate) IS NULL OR superadmin.ToDate(m.MemberDate) >= superadmin.ToDate(FromDate))
                             AND (superadmin.ToDate(ToDate) IS NULL OR superadmin.ToDate(m.MemberDate) <= superadmin.ToDate(ToDate))
        WHEN Action IN ('TODAY', 'TODAYWISHES') THEN DATE_FORMAT(superadmin.ToDate(m.MemberDate), '%m%d') = DATE_FORMAT(CURDATE(), '%m%d')
        WHEN Action IN ('UPCOMING', 'FUTUREWISHES') THEN DATE_FORMAT(superadmin.ToDate(m.MemberDate), '%m%d') > DATE_FORMAT(CURDATE(), '%m%d')
        WHEN Action = 'PASSED' THEN DATE_FORMAT(superadmin.ToDate(m.MemberDate), '%m%d') < DATE_FORMAT(CURDATE(), '%m%d')
        WHEN Action = 'BIRTHDAYBYDATE' THEN DATE_FORMAT(superadmin.ToDate(m.MemberDate), '%m%d') = DATE_FORMAT(vDay, '%m%d') AND c.CategoryName LIKE '%Birthday%'
        WHEN Action = 'ANNIVERSARYBYDATE' THEN DATE_FORMAT(superadmin.ToDate(m.MemberDate), '%m%d') = DATE_FORMAT(vDay, '%m%d') AND c.CategoryName LIKE '%Anniversary%'
        WHEN Action = 'GETWISHESHISTORY' THEN EXISTS (SELECT 1 FROM valbefen.ShareWishesHistory h WHERE h.MemberId = m.MemberId AND h.IsActive = 1)
        ELSE 0 END END
  ORDER BY DATE_FORMAT(superadmin.ToDate(m.MemberDate), '%m%d'), m.MemberId;
END //

-- See examptc.WishesMembersSaveGet.
CREATE OR REPLACE PROCEDURE examptc.AddUpdateGetWishesMembers(
  IN Action VARCHAR(30), IN BranchId INT, IN SchoolId INT, IN GroupId INT, IN CategoryId INT, IN MemberId INT, IN MemberName VARCHAR(200),
  IN MemberDate VARCHAR(30), IN MemberImage VARCHAR(500), IN FramedImage VARCHAR(500), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL examptc.WishesMembersSaveGet(Action, BranchId, SchoolId, GroupId, CategoryId, NULL, MemberId, MemberName, MemberDate, MemberImage,
    FramedImage, FromDate, ToDate, IsActive, CreatedBy, IPAddress, Rcode, Rmessage);
END //

-- See examptc.WishesMembersSaveGet; members with their frame (FrameId).
CREATE OR REPLACE PROCEDURE examptc.AddUpdateGetWishesMembersV1(
  IN Action VARCHAR(30), IN BranchId INT, IN SchoolId INT, IN GroupId INT, IN FrameId INT, IN CategoryId INT, IN MemberId INT,
  IN MemberName VARCHAR(200), IN MemberDate VARCHAR(30), IN MemberImage VARCHAR(500), IN FramedImage VARCHAR(500), IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL examptc.WishesMembersSaveGet(Action, BranchId, SchoolId, GroupId, CategoryId, FrameId, MemberId, MemberName, MemberDate, MemberImage,
    FramedImage, FromDate, ToDate, IsActive, CreatedBy, IPAddress, Rcode, Rmessage);
END //

-- Action: SAVE records a share of the wishes of MemberId, UPDATE moves share Id to MemberId,
-- CHANGESTATUS sets its IsActive, GET lists the shares of BranchId with the member's framed image
-- and how often that member's wishes were shared.
CREATE OR REPLACE PROCEDURE valbefen.AddUpdateGetShareWishesHistory(
  IN Action VARCHAR(30), IN Id INT, IN BranchId INT, IN MemberId INT, IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM examptc.WishesMember m WHERE m.MemberId = MemberId AND m.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Member not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO valbefen.ShareWishesHistory (BranchId, MemberId, CreatedBy, IPAddress) VALUES (BranchId, MemberId, CreatedBy, IPAddress);
  ELSEIF Action IN ('UPDATE', 'CHANGESTATUS') THEN
    UPDATE valbefen.ShareWishesHistory h SET h.MemberId = IF(Action = 'UPDATE', MemberId, h.MemberId),
      h.IsActive = IF(Action = 'CHANGESTATUS', IFNULL(IsActive, 0), h.IsActive)
    WHERE h.Id = Id AND h.BranchId = BranchId;
    IF NOT EXISTS (SELECT 1 FROM valbefen.ShareWishesHistory h WHERE h.Id = Id AND h.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Share not found';
    END IF;
  END IF;
  SELECT h.Id, h.BranchId, h.MemberId, m.FramedImage,
    (SELECT COUNT(*) FROM valbefen.ShareWishesHistory x WHERE x.MemberId = h.MemberId AND x.IsActive = 1) AS TotalCount,
    h.IsActive, h.CreatedOn, IFNULL(h.CreatedBy, 0) AS CreatedBy
  FROM valbefen.ShareWishesHistory h JOIN examptc.WishesMember m ON m.MemberId = h.MemberId
  WHERE h.BranchId = BranchId
  ORDER BY h.Id;
END //

-- Action: SAVE records that AppAccessId shared assigned frame Id with profile ProfileId, UPDATE
-- changes AssignFrameShareId, REMOVE sets it inactive; every action then lists the active shares of
-- AppAccessId. ImagePath is the frame (dbo.CategoryFrame) of the assigned frame shared.
CREATE OR REPLACE PROCEDURE dbo.FrameShareHistory(
  IN Action VARCHAR(30), IN AssignFrameShareId INT, IN Id VARCHAR(20), IN AppAccessId VARCHAR(20), IN ShareTime INT, IN ProfileId VARCHAR(20),
  IN IsActive INT, IN CreatedBy INT, IN CreatedOn VARCHAR(30), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(Id, '') = '' OR IFNULL(AppAccessId, '') = '') THEN
    SET Rcode = 0, Rmessage = 'Frame and login are required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.FrameShareHistory (AssignFrameId, AppAccessId, ProfileId, CreatedBy, IpAddress)
    VALUES (Id, AppAccessId, NULLIF(ProfileId, ''), CreatedBy, ipAddress);
  ELSEIF Action IN ('UPDATE', 'REMOVE') THEN
    UPDATE dbo.FrameShareHistory h SET h.AssignFrameId = IF(Action = 'UPDATE', Id, h.AssignFrameId),
      h.ProfileId = IF(Action = 'UPDATE', NULLIF(ProfileId, ''), h.ProfileId), h.IsActive = IF(Action = 'REMOVE', 0, h.IsActive)
    WHERE h.AssignFrameShareId = AssignFrameShareId AND h.AppAccessId = AppAccessId;
    IF NOT EXISTS (SELECT 1 FROM dbo.FrameShareHistory h WHERE h.AssignFrameShareId = AssignFrameShareId AND h.AppAccessId = AppAccessId) THEN
      SET Rcode = 0, Rmessage = 'Share not found';
    END IF;
  END IF;
  SELECT h.AssignFrameShareId, h.AssignFrameId, h.AppAccessId, IFNULL(h.ProfileId, 0) AS ProfileId, h.ShareTime, h.AssignFrameId AS Id,
    f.FrameImage AS ImagePath, p.Name, p.Designation, p.Institution, p.Photo, h.IpAddress, h.IsActive, IFNULL(h.CreatedBy, 0) AS CreatedBy
  FROM dbo.FrameShareHistory h LEFT JOIN dbo.AssignCategoryFrame a ON a.AssignFrameId = h.AssignFrameId
  LEFT JOIN dbo.CategoryFrame f ON f.FrameId = a.FrameId
  LEFT JOIN examptc.ProfileTable p ON p.ProfileId = h.ProfileId
  WHERE h.AppAccessId = AppAccessId AND h.IsActive = 1
  ORDER BY h.AssignFrameShareId DESC;
END //

-- Action: SHARE records that AppAccessId shared design DesignId of custom card CustomCardId (its
-- merged image) with profile ProfileId, UPDATE changes DesignShareId; every action then lists the
-- shares of AppAccessId.
CREATE OR REPLACE PROCEDURE greeting.GreetingCustomCardDesignShareHistory(
  IN Action VARCHAR(30), IN DesignShareId INT, IN CustomCardId INT, IN DesignId INT, IN MergedImage VARCHAR(500), IN Sharetime VARCHAR(30),
  IN ProfileId INT, IN ImageType VARCHAR(50), IN AppAccessId INT, IN IsActive INT, IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30),
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SHARE', 'UPDATE') AND (IFNULL(AppAccessId, 0) = 0 OR IFNULL(MergedImage, '') = '') THEN
    SET Rcode = 0, Rmessage = 'Login and image are required';
  ELSEIF Action = 'SHARE' THEN
    INSERT INTO greeting.CustomCardDesignShareHistory (CustomCardId, DesignId, MergedImage, ProfileId, ImageType, AppAccessId, CreatedBy, IpAddress)
    VALUES (CustomCardId, DesignId, MergedImage, ProfileId, ImageType, AppAccessId, CreatedBy, ipAddress);
  ELSEIF Action = 'UPDATE' THEN
    UPDATE greeting.CustomCardDesignShareHistory h SET h.CustomCardId = CustomCardId, h.DesignId = DesignId, h.MergedImage = MergedImage,
      h.ProfileId = ProfileId, h.ImageType = ImageType
    WHERE h.DesignShareId = DesignShareId AND h.AppAccessId = AppAccessId;
    IF NOT EXISTS (SELECT 1 FROM greeting.CustomCardDesignShareHistory h WHERE h.DesignShareId = DesignShareId AND h.AppAccessId = AppAccessId) THEN
      SET Rcode = 0, Rmessage = 'Share not found';
    END IF;
  END IF;
  SELECT d.DesignImage, IFNULL(h.ProfileId, 0) AS ProfileId, h.DesignShareId, IFNULL(h.CustomCardId, 0) AS CustomCardId,
    IFNULL(h.DesignId, 0) AS DesignId, h.MergedImage, h.Sharetime, h.ImageType, d.CardDesignLanguge, IFNULL(NULLIF(d.FormIndex, ''), 0) AS FormIndex,
    h.AppAccessId, p.Name, p.Designation, p.Institution, p.Photo, h.IsActive, h.CreatedBy, h.IpAddress
  FROM greeting.CustomCardDesignShareHistory h LEFT JOIN greeting.CustomCardImage d ON d.DesignId = h.DesignId
  LEFT JOIN examptc.ProfileTable p ON p.ProfileId = h.ProfileId
  WHERE h.AppAccessId = AppAccessId
  ORDER BY h.DesignShareId DESC;
END //

-- The children of ParentId in BranchId whose birthday is on NotificationDate (today when empty),
-- with the branch's latest active frame of a wishes category named Birthday.
CREATE OR REPLACE PROCEDURE dbo.OpenBirthdayNotificationScreen(
  IN Action VARCHAR(30), IN NotificationDate VARCHAR(30), IN BranchId VARCHAR(20), IN ParentId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDay DATE DEFAULT IFNULL(superadmin.ToDate(NotificationDate), CURDATE());
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT s.StudentMasterId, s.StudentName, s.ImagePath, s.FatherName, s.MotherName, s.FatherImage, s.MotherImage,
    (SELECT f.FrameImage FROM examptc.SchoolFrame f JOIN examptc.WishesCategory wc ON wc.CategoryId = f.CategoryId
     WHERE f.BranchId = BranchId AND f.IsActive = 1 AND wc.CategoryName LIKE '%Birthday%' ORDER BY f.FrameId DESC LIMIT 1) AS FrameImage,
    NULL AS MergedImage, 'Birthday' AS WishType
  FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId AND s.ParentId = ParentId AND s.IsActive = 1 AND DATE_FORMAT(s.DOB, '%m%d') = DATE_FORMAT(vDay, '%m%d');
END //

-- The children of ParentId in BranchId whose parents' anniversary is on NotificationDate (today
-- when empty), with the branch's latest active frame of a wishes category named Anniversary.
CREATE OR REPLACE PROCEDURE dbo.OpenAnniversaryNotificationScreen(
  IN Action VARCHAR(30), IN NotificationDate VARCHAR(30), IN BranchId VARCHAR(20), IN ParentId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDay DATE DEFAULT IFNULL(superadmin.ToDate(NotificationDate), CURDATE());
  SET Rcode = 1, Rmessage = 'Show Record';
  SELECT s.StudentMasterId, s.StudentName, s.ImagePath, s.FatherName, s.MotherName, s.FatherImage, s.MotherImage,
    (SELECT f.FrameImage FROM examptc.SchoolFrame f JOIN examptc.WishesCategory wc ON wc.CategoryId = f.CategoryId
     WHERE f.BranchId = BranchId AND f.IsActive = 1 AND wc.CategoryName LIKE '%Anniversary%' ORDER BY f.FrameId DESC LIMIT 1) AS FrameImage,
    NULL AS MergedImage, 'Anniversary' AS WishType
  FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId AND s.ParentId = ParentId AND s.IsActive = 1 AND DATE_FORMAT(s.AnniversaryDate, '%m%d') = DATE_FORMAT(vDay, '%m%d');
END //

-- The birthdays, then the anniversaries, of the children of ParentId on NotificationDate.
CREATE OR REPLACE PROCEDURE dbo.OpenBirthdayOrAnniversaryNotificationScreen(
  IN Action VARCHAR(30), IN NotificationDate VARCHAR(30), IN BranchId VARCHAR(20), IN ParentId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.OpenBirthdayNotificationScreen(Action, NotificationDate, BranchId, ParentId, Rcode, Rmessage);
  CALL dbo.OpenAnniversaryNotificationScreen(Action, NotificationDate, BranchId, ParentId, Rcode, Rmessage);
END //
DELIMITER ;
