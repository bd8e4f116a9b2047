-- SuperAdmin-1: file categories, app access types, app settings, branches, homework blocking,
-- common masters, compulsory fields, menu modules, advertisements, the greeting app (categories,
-- festivals, images, frames, custom cards, condolences, wishes groups, referral codes, dashboard)
-- and the quiz / refer prize tables and their distribution.

-- Columns the branch master jobs read and write on the shared branch table.
ALTER TABLE dbo.BranchMaster
  ADD COLUMN IF NOT EXISTS CityId INT NULL,
  ADD COLUMN IF NOT EXISTS LandlineNo VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS Pincode VARCHAR(10) NULL,
  ADD COLUMN IF NOT EXISTS SocityName VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS AffilatedBy VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS RegistrationNumber VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS ReceiptNumberSequence VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS AdmissionNumberSequence VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS RegistrationNumberSequence VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS SameTimeExamResult TINYINT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS WebURL VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS DirectorName VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS DirectorContact VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS PrincipalName VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS PrincipalContact VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS ReferredBy VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS ProjectStartdate DATE NULL,
  ADD COLUMN IF NOT EXISTS ClientType VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS PlanName VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS MobileAppStatus TINYINT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS MobileAppSMSStatus TINYINT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS ERPSMSStatus TINYINT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS MobileAppStartDate DATE NULL,
  ADD COLUMN IF NOT EXISTS IsActive TINYINT NOT NULL DEFAULT 1,
  ADD COLUMN IF NOT EXISTS IsDefaultBranch TINYINT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS CompanyCode VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS InsertedUserID INT NULL,
  ADD COLUMN IF NOT EXISTS CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP;

-- The order of a common master value in its list (dbo.CommonMasterValue of GATEPASS.sql).
ALTER TABLE dbo.CommonMasterValue ADD COLUMN IF NOT EXISTS PriorityNo INT NOT NULL DEFAULT 0;
-- The code and order of an inventory common master value (StockInventory.sql).
ALTER TABLE stockinventory.InventoryCommonMaster
  ADD COLUMN IF NOT EXISTS CommonMasterValueCode INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS PriorityNo INT NOT NULL DEFAULT 0;
-- The one-time password a prize winner shows the distributor, and the hand-over (Bizz.sql).
ALTER TABLE quiz.PrizeDistribution
  ADD COLUMN IF NOT EXISTS PrizeOTP INT NULL,
  ADD COLUMN IF NOT EXISTS PrizeTakenStatus VARCHAR(20) NOT NULL DEFAULT 'Pending',
  ADD COLUMN IF NOT EXISTS P_Taken_Date DATE NULL,
  ADD COLUMN IF NOT EXISTS P_Taken_Time TIME NULL,
  ADD COLUMN IF NOT EXISTS P_TakenPhoto VARCHAR(500) NULL;

-- ===== Tables =====
-- File categories (codes) and the categories each branch uses.
CREATE TABLE IF NOT EXISTS superadmin.FileCategory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  CategoryName VARCHAR(200) NOT NULL,
  FileCategoryCode VARCHAR(50) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreateBy INT NULL,
  CreateOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS ptcsms.FileCategoryBranch (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  FileCategoryCode VARCHAR(50) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- App access types and their dashboard page are dbo.AppAccessTypeMaster (db/VALRIVEX-Staff-1.sql);
-- an app, with the branch and school it is for, is dbo.AppSetting (db/VALRIVEX-School.sql).
-- The branches that have their own version and update flags of an app (an urgent update):
CREATE TABLE IF NOT EXISTS superadmin.AppSettingBranch (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AppSettingId INT NOT NULL,
  BranchId INT NOT NULL,
  SchoolId INT NOT NULL DEFAULT 0,
  AppVersion VARCHAR(50) NULL,
  NormalUpdate VARCHAR(50) NULL,
  DashboardUpdate VARCHAR(50) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Common master headings (the values are dbo.CommonMasterValue) and the inventory ones (values:
-- stockinventory.InventoryCommonMaster).
CREATE TABLE IF NOT EXISTS dbo.CommonMaster (
  CommonMasterId INT AUTO_INCREMENT PRIMARY KEY,
  CommonMasterCode INT NOT NULL,
  CommonMasterName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS stockinventory.InventoryCommonMasterHead (
  CommonMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  SchoolId INT NOT NULL DEFAULT 0,
  CommonMasterCode INT NOT NULL,
  CommonMasterName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Greeting app: the fields a profile form can ask for, and those a branch makes compulsory.
CREATE TABLE IF NOT EXISTS greeting.CompulsoryField (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  CompulsoryColumnName VARCHAR(200) NOT NULL,
  ColumnType VARCHAR(50) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS greeting.AssignCompulsoryField (
  AssignId INT AUTO_INCREMENT PRIMARY KEY,
  Id INT NOT NULL,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  ColumnType VARCHAR(50) NOT NULL,
  IsRequired VARCHAR(10) NOT NULL DEFAULT '0',
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Menu categories (modules) with their branch, place and state are dbo.MenuCategory
-- (db/VALRIVEX-School.sql).

-- A message that asks the users of a school's app to move to another app.
CREATE TABLE IF NOT EXISTS examptc.AppPromote (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  Title VARCHAR(200) NOT NULL,
  Message VARCHAR(1000) NULL,
  AndroidLink VARCHAR(500) NULL,
  AppleLink VARCHAR(500) NULL,
  IsForcfully TINYINT NOT NULL DEFAULT 0,
  IsLogout TINYINT NOT NULL DEFAULT 0,
  IsClosed TINYINT NOT NULL DEFAULT 0,
  FromApp VARCHAR(100) NULL,
  ToApp VARCHAR(100) NULL,
  AppId VARCHAR(100) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Advertisements of the apps, their clicks and the schools / branches they are shown in.
CREATE TABLE IF NOT EXISTS dbo.AdvertisementMaster (
  AdvId INT AUTO_INCREMENT PRIMARY KEY,
  AppAccessId VARCHAR(50) NULL,
  AdvImage VARCHAR(500) NULL,
  AdvWebUrl VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS dbo.AdvClick (
  ClickId INT AUTO_INCREMENT PRIMARY KEY,
  AdvId INT NOT NULL,
  AppAccessId VARCHAR(50) NULL,
  BranchId VARCHAR(50) NULL,
  ClickTime VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS dbo.AdvertisementAssign (
  AdvAssignId INT AUTO_INCREMENT PRIMARY KEY,
  AdvId INT NOT NULL,
  SchoolId INT NOT NULL,
  BranchId INT NULL,
  AppAccessId VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Greeting app content: categories (and sub-categories) of thoughts, images and frames;
-- thought images; festivals and their images; frames of a category; the frames a branch uses.
CREATE TABLE IF NOT EXISTS dbo.ThoughtCategory (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY,
  CategoryName VARCHAR(200) NOT NULL,
  CategoryLogo VARCHAR(500) NULL,
  AppAccessId VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS dbo.SubCategoryMaster (
  SubCategoryId INT AUTO_INCREMENT PRIMARY KEY,
  CategoryId INT NOT NULL,
  SubCategoryName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS dbo.ThoughtImage (
  ThoughtId INT AUTO_INCREMENT PRIMARY KEY,
  CategoryId INT NULL,
  ThoughtImage VARCHAR(500) NOT NULL,
  FileType VARCHAR(50) NULL,
  ImgLanguage VARCHAR(50) NULL,
  AppAccessId VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS dbo.FestivalMaster (
  FestivalId INT AUTO_INCREMENT PRIMARY KEY,
  FestivalName VARCHAR(200) NOT NULL,
  FestivalDate DATE NULL,
  MonthName VARCHAR(20) NULL,
  AppAccessId VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS dbo.FestivalImage (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  FestivalId INT NOT NULL DEFAULT 0,
  CategoryId INT NULL,
  SubCategoryId INT NULL,
  FestivalImage VARCHAR(500) NOT NULL,
  ImgLanguage VARCHAR(50) NULL,
  FileType VARCHAR(50) NULL,
  UploadType VARCHAR(50) NULL,
  AppAccessId VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS dbo.CategoryFrame (
  FrameId INT AUTO_INCREMENT PRIMARY KEY,
  CategoryId INT NOT NULL,
  FrameImage VARCHAR(500) NOT NULL,
  ImageSpace VARCHAR(100) NULL,
  UploadType VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS dbo.AssignCategoryFrame (
  AssignFrameId INT AUTO_INCREMENT PRIMARY KEY,
  FrameId INT NOT NULL,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  Title VARCHAR(200) NULL,
  SectionImage VARCHAR(500) NULL,
  ThanksCategoryId INT NULL,
  FrameCategoryId INT NULL,
  CategoryId INT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);
-- The images a user framed with a branch's frame.
CREATE TABLE IF NOT EXISTS examptc.FramedImageHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssignFrameId INT NOT NULL,
  ImagePath VARCHAR(500) NOT NULL,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);
-- The categories a branch shows among its trending thoughts, and on its dashboard.
CREATE TABLE IF NOT EXISTS dbo.AssignTrendingThoughtCategory (
  AssignCategoryId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  CategoryId INT NOT NULL,
  OrderNo INT NOT NULL DEFAULT 0,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS dbo.AssignDashboardTrendingCategory (
  AssignTrendingCategoryId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  CategoryId INT NOT NULL,
  OrderNo INT NOT NULL DEFAULT 0,
  IsShow VARCHAR(10) NOT NULL DEFAULT '1',
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);
-- Custom greeting cards, their designs, and the condolence cards made from a design.
CREATE TABLE IF NOT EXISTS greeting.CustomCard (
  CustomCardId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL DEFAULT 0,
  SchoolId INT NOT NULL DEFAULT 0,
  CustomCardName VARCHAR(200) NOT NULL,
  CustomCardImage VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS greeting.CustomCardImage (
  DesignId INT AUTO_INCREMENT PRIMARY KEY,
  CustomCardId INT NOT NULL,
  SchoolId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  DesignImage VARCHAR(500) NOT NULL,
  BackgroundDesignImage VARCHAR(500) NULL,
  CardDesignLanguge VARCHAR(50) NULL,
  FormIndex VARCHAR(20) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS dbo.CondolenceCategory (
  CondolenceId INT AUTO_INCREMENT PRIMARY KEY,
  CustomCardId INT NOT NULL,
  DesignId INT NOT NULL,
  FormIndex VARCHAR(20) NULL,
  PersonName VARCHAR(200) NULL,
  PersonImage VARCHAR(500) NULL,
  DateOfBirth VARCHAR(30) NULL,
  DateOfDeath VARCHAR(30) NULL,
  CondolenceMessage VARCHAR(2000) NULL,
  DateOfCeremony VARCHAR(30) NULL,
  PrashadTime VARCHAR(30) NULL,
  PrayerTimeFrom VARCHAR(30) NULL,
  PrayerTimeTo VARCHAR(30) NULL,
  Place VARCHAR(300) NULL,
  Member1 VARCHAR(200) NULL,
  Member2 VARCHAR(200) NULL,
  Member3 VARCHAR(200) NULL,
  Member4 VARCHAR(200) NULL,
  Family1 VARCHAR(200) NULL,
  Family2 VARCHAR(200) NULL,
  Family3 VARCHAR(200) NULL,
  Family4 VARCHAR(200) NULL,
  Message VARCHAR(2000) NULL,
  Relation VARCHAR(100) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);
-- Wishes groups of a branch and their members (name, date, photo) by category.
CREATE TABLE IF NOT EXISTS examptc.WishesGroup (
  GroupId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  SchoolId INT NOT NULL DEFAULT 0,
  GroupName VARCHAR(200) NOT NULL,
  GroupImage VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL
);
CREATE TABLE IF NOT EXISTS examptc.WishesMember (
  MemberId INT AUTO_INCREMENT PRIMARY KEY,
  GroupId INT NOT NULL,
  CategoryId INT NULL,
  BranchId INT NOT NULL,
  SchoolId INT NOT NULL DEFAULT 0,
  SrNo INT NOT NULL DEFAULT 0,
  MemberName VARCHAR(200) NOT NULL,
  MemberDate VARCHAR(30) NULL,
  MemberImage VARCHAR(500) NULL,
  FramedImage VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL
);
-- Referral codes of a branch for the greeting app.
CREATE TABLE IF NOT EXISTS greeting.TbReffer (
  RefferId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL DEFAULT 0,
  RefferBranchId INT NOT NULL,
  RefferCode VARCHAR(50) NOT NULL,
  HashTag VARCHAR(200) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);
-- Prizes of the quiz (PrizeFor 'Quiz') and of referring (PrizeFor 'Refer') by type and position.
CREATE TABLE IF NOT EXISTS examptc.PriceTbl (
  PrizeId INT AUTO_INCREMENT PRIMARY KEY,
  PrizeFor VARCHAR(10) NOT NULL DEFAULT 'Quiz',
  ItemId INT NULL,
  ReferCount INT NOT NULL DEFAULT 0,
  PrizeName VARCHAR(200) NOT NULL,
  PrizeType VARCHAR(100) NOT NULL,
  PrizePhoto VARCHAR(500) NULL,
  PrizeDate DATE NULL,
  PrizePosition VARCHAR(50) NULL,
  PrizeDescription VARCHAR(1000) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
-- A refer winner's prize given to a distributor and its hand-over: refer.ReferPrizeDistribution
-- (db/Advertisements.sql).

-- A date given as yyyy-MM-dd, dd-MM-yyyy or dd/MM/yyyy (with or without a time).
CREATE OR REPLACE FUNCTION superadmin.ToDate(s VARCHAR(40)) RETURNS DATE DETERMINISTIC
  RETURN CASE
    WHEN s REGEXP '^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}' THEN STR_TO_DATE(LEFT(s, 10), '%Y-%m-%d')
    WHEN s REGEXP '^[0-9]{1,2}-[0-9]{1,2}-[0-9]{4}' THEN STR_TO_DATE(SUBSTRING_INDEX(s, ' ', 1), '%d-%m-%Y')
    WHEN s REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}' THEN STR_TO_DATE(SUBSTRING_INDEX(s, ' ', 1), '%d/%m/%Y')
    ELSE NULL END;

-- A status sent as text: 1 for 1 / active / true / yes, 0 for any other text, NULL for none.
CREATE OR REPLACE FUNCTION superadmin.Flag(s VARCHAR(20)) RETURNS TINYINT DETERMINISTIC
  RETURN IF(s IS NULL OR TRIM(s) = '', NULL, IF(LOWER(TRIM(s)) IN ('1', 'active', 'true', 'yes'), 1, 0));

-- The id of a row sent as text ('' or NULL is none).
CREATE OR REPLACE FUNCTION superadmin.ToId(s VARCHAR(50)) RETURNS INT DETERMINISTIC
  RETURN IF(s IS NULL OR TRIM(s) = '' OR TRIM(s) NOT REGEXP '^[0-9]+$', NULL, CAST(TRIM(s) AS UNSIGNED));

DELIMITER //

-- ===== File categories =====
-- Action: SAVE adds a category (code and name required, the code unique), UPDATE changes
-- category Id, CHANGESTATUS sets its state, GET (and every action) lists the categories.
CREATE OR REPLACE PROCEDURE superadmin.SaveUpdateGetFileCategory(
  IN Action VARCHAR(20), IN ipAddress VARCHAR(50), IN Id INT, IN FileCategoryCode VARCHAR(50), IN CategoryName VARCHAR(200),
  IN CreateBy INT, IN IsActive INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(FileCategoryCode), '') = '' OR IFNULL(TRIM(CategoryName), '') = '') THEN
    SET Rcode = 0, Rmessage = 'Category name and code are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM superadmin.FileCategory f
          WHERE f.FileCategoryCode = TRIM(FileCategoryCode) AND f.Id <> IFNULL(Id, 0)) THEN
    SET Rcode = 0, Rmessage = 'File category code already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO superadmin.FileCategory (CategoryName, FileCategoryCode, IsActive, CreateBy, IpAddress)
    VALUES (TRIM(CategoryName), TRIM(FileCategoryCode), IFNULL(IsActive, 1), CreateBy, ipAddress);
    SET Rmessage = 'File category saved successfully';
  ELSEIF Action IN ('UPDATE', 'CHANGESTATUS') THEN
    IF NOT EXISTS (SELECT 1 FROM superadmin.FileCategory f WHERE f.Id = Id) THEN
      SET Rcode = 0, Rmessage = 'File category not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE superadmin.FileCategory f SET f.CategoryName = TRIM(CategoryName), f.FileCategoryCode = TRIM(FileCategoryCode),
             f.IsActive = IFNULL(IsActive, f.IsActive), f.IpAddress = ipAddress WHERE f.Id = Id;
      SET Rmessage = 'File category updated successfully';
    ELSE
      UPDATE superadmin.FileCategory f SET f.IsActive = IFNULL(IsActive, 0) WHERE f.Id = Id;
      SET Rmessage = 'Status changed successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT f.Id, f.CategoryName, f.FileCategoryCode, IF(f.IsActive = 1, 'Active', 'Inactive') AS IsActive, f.CreateOn
    FROM superadmin.FileCategory f ORDER BY f.CategoryName, f.Id;
END //

-- Action: GET lists, SAVE gives branch BranchId the categories of the codes in FileCategoryCode
-- ([{FileCategoryCode}]) in state IsActive, ASSIGNUNASSIGN sets the state of the branch's
-- assignments Id ([{Id}]). Each returns the branch's assignments, then the active categories
-- it has none of.
CREATE OR REPLACE PROCEDURE ptcsms.AssignUnAssignFileCategoryToBranch(
  IN Action VARCHAR(20), IN Id LONGTEXT, IN FileCategoryCode LONGTEXT, IN IsActive VARCHAR(10), IN CreatedBy INT,
  IN BranchId INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF IFNULL(BranchId, 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'Branch is required';
  ELSEIF Action = 'SAVE' THEN
    UPDATE ptcsms.FileCategoryBranch a
      JOIN JSON_TABLE(IFNULL(FileCategoryCode, '[]'), '$[*]' COLUMNS (Code VARCHAR(50) PATH '$.FileCategoryCode')) t ON t.Code = a.FileCategoryCode
       SET a.IsActive = IFNULL(superadmin.Flag(IsActive), 1)
     WHERE a.BranchId = BranchId;
    INSERT INTO ptcsms.FileCategoryBranch (BranchId, FileCategoryCode, IsActive, CreatedBy, IpAddress)
    SELECT BranchId, f.FileCategoryCode, IFNULL(superadmin.Flag(IsActive), 1), CreatedBy, IpAddress
      FROM JSON_TABLE(IFNULL(FileCategoryCode, '[]'), '$[*]' COLUMNS (Code VARCHAR(50) PATH '$.FileCategoryCode')) t
      JOIN superadmin.FileCategory f ON f.FileCategoryCode = t.Code
     WHERE NOT EXISTS (SELECT 1 FROM ptcsms.FileCategoryBranch a WHERE a.BranchId = BranchId AND a.FileCategoryCode = f.FileCategoryCode);
    SET Rmessage = 'File categories assigned successfully';
  ELSEIF Action = 'ASSIGNUNASSIGN' THEN
    UPDATE ptcsms.FileCategoryBranch a
      JOIN JSON_TABLE(IFNULL(Id, '[]'), '$[*]' COLUMNS (AssignId VARCHAR(20) PATH '$.Id')) t ON superadmin.ToId(t.AssignId) = a.Id
       SET a.IsActive = IFNULL(superadmin.Flag(IsActive), 0)
     WHERE a.BranchId = BranchId;
    SET Rmessage = 'Status changed successfully';
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.Id, f.CategoryName, IF(a.IsActive = 1, 'Active', 'Inactive') AS IsActive, a.FileCategoryCode, a.BranchId
    FROM ptcsms.FileCategoryBranch a JOIN superadmin.FileCategory f ON f.FileCategoryCode = a.FileCategoryCode
   WHERE a.BranchId = IFNULL(BranchId, 0) ORDER BY f.CategoryName;
  SELECT f.Id, f.CategoryName, IF(f.IsActive = 1, 'Active', 'Inactive') AS IsActive, f.FileCategoryCode
    FROM superadmin.FileCategory f
   WHERE f.IsActive = 1
     AND NOT EXISTS (SELECT 1 FROM ptcsms.FileCategoryBranch a WHERE a.BranchId = IFNULL(BranchId, 0) AND a.FileCategoryCode = f.FileCategoryCode)
   ORDER BY f.CategoryName;
END //

-- ===== App access types (dbo.AppAccessTypeMaster, with their dashboard page) =====
-- Action: SAVE adds a type (name required and unique), UPDATE changes type AppAccessTypeId,
-- GET (and every action) lists the types.
CREATE OR REPLACE PROCEDURE superadmin.SaveUpdateGetAppAccessType(
  IN Action VARCHAR(20), IN AppAccessTypeId INT, IN AppAccess VARCHAR(100), IN DashboardURL VARCHAR(200),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT AppAccessTypeId;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(AppAccess), '') = '' THEN
    SET Rcode = 0, Rmessage = 'App access is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM dbo.AppAccessTypeMaster t
          WHERE t.UserType = TRIM(AppAccess) AND t.AppAccessTypeId <> IFNULL(vId, 0)) THEN
    SET Rcode = 0, Rmessage = 'App access already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.AppAccessTypeMaster (UserType, DashboardURL) VALUES (TRIM(AppAccess), DashboardURL);
    SET vId = LAST_INSERT_ID();
    SET Rmessage = 'App access saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.AppAccessTypeMaster t WHERE t.AppAccessTypeId = vId) THEN
      SET Rcode = 0, Rmessage = 'App access not found';
    ELSE
      UPDATE dbo.AppAccessTypeMaster t SET t.UserType = TRIM(AppAccess), t.DashboardURL = DashboardURL WHERE t.AppAccessTypeId = vId;
      SET Rmessage = 'App access updated successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT t.AppAccessTypeId, t.UserType AS AppAccess, t.DashboardURL
    FROM dbo.AppAccessTypeMaster t
   ORDER BY t.AppAccessTypeId;
END //

-- ===== App settings (dbo.AppSetting; a branch's own version in superadmin.AppSettingBranch) =====
-- Action: SAVE adds an app for branch BranchId of school schoolId (name required), UPDATE
-- changes app Id and moves it to that branch, CHANGESTATUS sets its state, GET lists the apps
-- of the school / branch (0: all). Each returns that list.
CREATE OR REPLACE PROCEDURE superadmin.SaveGetAppSetting(
  IN Action VARCHAR(20), IN Id INT, IN AppSenderId VARCHAR(200), IN AppName VARCHAR(200), IN AppVersion VARCHAR(50),
  IN AppSenderAuthKey VARCHAR(500), IN schoolId INT, IN BranchId INT, IN createdBy INT, IN IsActive INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT Id;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(AppName), '') = '' OR IFNULL(BranchId, 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'App name and branch are required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.AppSetting (AppName, AppSenderId, AppSenderAuthKey, AppVersion, BranchId, SchoolId, IsActive, CreatedBy)
    VALUES (TRIM(AppName), AppSenderId, AppSenderAuthKey, AppVersion, BranchId, IFNULL(schoolId, 0), IFNULL(IsActive, 1), createdBy);
    SET Rmessage = 'App setting saved successfully';
  ELSEIF Action IN ('UPDATE', 'CHANGESTATUS') THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.AppSetting a WHERE a.Id = vId) THEN
      SET Rcode = 0, Rmessage = 'App setting not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE dbo.AppSetting a SET a.AppName = TRIM(AppName), a.AppSenderId = AppSenderId, a.AppSenderAuthKey = AppSenderAuthKey,
             a.AppVersion = AppVersion, a.BranchId = BranchId, a.SchoolId = IFNULL(schoolId, 0), a.IsActive = IFNULL(IsActive, a.IsActive)
       WHERE a.Id = vId;
      SET Rmessage = 'App setting updated successfully';
    ELSE
      UPDATE dbo.AppSetting a SET a.IsActive = IFNULL(IsActive, 0) WHERE a.Id = vId;
      SET Rmessage = 'Status changed successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.Id, a.AppName, a.AppSenderId, a.AppSenderAuthKey, IFNULL(s.AppVersion, a.AppVersion) AS AppVersion,
         IF(a.IsActive = 1, 'Active', 'Inactive') AS IsActive, a.BranchId, b.BranchName, a.SchoolId AS schoolId, sc.SchoolName
    FROM dbo.AppSetting a
    LEFT JOIN superadmin.AppSettingBranch s ON s.AppSettingId = a.Id AND s.BranchId = a.BranchId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = a.BranchId
    LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = a.SchoolId
   WHERE (IFNULL(schoolId, 0) = 0 OR a.SchoolId = schoolId) AND (IFNULL(BranchId, 0) = 0 OR a.BranchId = BranchId)
   ORDER BY a.Id;
END //

-- The users ([{AppAccessId, CompanyCode, UserName}]) get their login name, and the branches
-- they log in to the school code.
CREATE OR REPLACE PROCEDURE dbo.SP_UpdateAppAccessUserNameandSchoolCode(
  IN tpAppAccessUserNameandSchoolCode LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT DEFAULT 0;
  UPDATE dbo.AppAccess a
    JOIN JSON_TABLE(IFNULL(tpAppAccessUserNameandSchoolCode, '[]'), '$[*]' COLUMNS (
           AppAccessId VARCHAR(20) PATH '$.AppAccessId', UserName VARCHAR(200) PATH '$.UserName')) t
      ON superadmin.ToId(t.AppAccessId) = a.AppAccessId
     SET a.UserName = IFNULL(NULLIF(TRIM(t.UserName), ''), a.UserName);
  SET vCount = ROW_COUNT();
  UPDATE dbo.BranchMaster b
    JOIN dbo.AppAccess a ON a.BrId = b.BranchId
    JOIN JSON_TABLE(IFNULL(tpAppAccessUserNameandSchoolCode, '[]'), '$[*]' COLUMNS (
           AppAccessId VARCHAR(20) PATH '$.AppAccessId', CompanyCode VARCHAR(50) PATH '$.CompanyCode')) t
      ON superadmin.ToId(t.AppAccessId) = a.AppAccessId
     SET b.CompanyCode = IFNULL(NULLIF(TRIM(t.CompanyCode), ''), b.CompanyCode);
  IF (SELECT COUNT(*) FROM dbo.AppAccess a JOIN JSON_TABLE(IFNULL(tpAppAccessUserNameandSchoolCode, '[]'), '$[*]'
        COLUMNS (AppAccessId VARCHAR(20) PATH '$.AppAccessId')) t ON superadmin.ToId(t.AppAccessId) = a.AppAccessId) = 0 THEN
    SET Rcode = 0, Rmessage = 'No user found';
  ELSE
    SET Rcode = 1, Rmessage = 'User name and school code updated successfully';
  END IF;
END //

-- The app AppName with its version and update flags.
CREATE OR REPLACE PROCEDURE superadmin.GetAdminAppVersion(IN AppName VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT a.Id, a.AppName, a.AppSenderAuthKey, a.AppSenderId, a.AppVersion, a.IsActive, a.NormalUpdate, a.NormalUpdateCode
    FROM dbo.AppSetting a WHERE a.AppName = AppName AND a.IsActive = 1;
END //

-- The app AppName with the version and update flags of branch branchId where the branch has its
-- own, else the app's.
CREATE OR REPLACE PROCEDURE superadmin.GetAdminAppVersionBranchWise(
  IN AppName VARCHAR(200), IN branchId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT a.Id, a.AppName, a.AppSenderAuthKey, a.AppSenderId, IFNULL(s.AppVersion, a.AppVersion) AS AppVersion, a.IsActive,
         IFNULL(s.NormalUpdate, a.NormalUpdate) AS NormalUpdate, a.NormalUpdateCode, IFNULL(s.DashboardUpdate, '0') AS DashboardUpdate
    FROM dbo.AppSetting a
    LEFT JOIN superadmin.AppSettingBranch s ON s.AppSettingId = a.Id AND s.BranchId = superadmin.ToId(branchId)
   WHERE a.AppName = AppName AND a.IsActive = 1;
END //

-- Action: UPDATE gives the branches of BranchList ([{BranchId}]) app AppId's Version and update
-- flags, DELETE takes those branches' own values away (they follow the app again).
CREATE OR REPLACE PROCEDURE superadmin.UpdateAppSettingBranchwise(
  IN Action VARCHAR(20), IN BranchList LONGTEXT, IN AppId INT, IN Version VARCHAR(50), IN NormalUpdate VARCHAR(50),
  IN DashboardUpdate VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.AppSetting a WHERE a.Id = AppId) THEN
    SET Rcode = 0, Rmessage = 'App not found';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE superadmin.AppSettingBranch s
      JOIN JSON_TABLE(IFNULL(BranchList, '[]'), '$[*]' COLUMNS (BranchId VARCHAR(20) PATH '$.BranchId')) t ON superadmin.ToId(t.BranchId) = s.BranchId
       SET s.AppVersion = Version, s.NormalUpdate = NormalUpdate, s.DashboardUpdate = DashboardUpdate
     WHERE s.AppSettingId = AppId;
    INSERT INTO superadmin.AppSettingBranch (AppSettingId, BranchId, SchoolId, AppVersion, NormalUpdate, DashboardUpdate)
    SELECT DISTINCT AppId, b.BranchId, IFNULL(b.SchoolId, 0), Version, NormalUpdate, DashboardUpdate
      FROM JSON_TABLE(IFNULL(BranchList, '[]'), '$[*]' COLUMNS (BranchId VARCHAR(20) PATH '$.BranchId')) t
      JOIN dbo.BranchMaster b ON b.BranchId = superadmin.ToId(t.BranchId)
     WHERE NOT EXISTS (SELECT 1 FROM superadmin.AppSettingBranch s WHERE s.AppSettingId = AppId AND s.BranchId = b.BranchId);
    SET Rcode = 1, Rmessage = 'App setting updated for the branches';
  ELSEIF Action = 'DELETE' THEN
    UPDATE superadmin.AppSettingBranch s
      JOIN JSON_TABLE(IFNULL(BranchList, '[]'), '$[*]' COLUMNS (BranchId VARCHAR(20) PATH '$.BranchId')) t ON superadmin.ToId(t.BranchId) = s.BranchId
       SET s.AppVersion = NULL, s.NormalUpdate = NULL, s.DashboardUpdate = NULL
     WHERE s.AppSettingId = AppId;
    SET Rcode = 1, Rmessage = 'Branch app setting removed';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Action GET: the branches that have their own version or update flags for app AppId.
CREATE OR REPLACE PROCEDURE superadmin.GetAssignedAsUrgentBranchesforAppUpdate(
  IN Action VARCHAR(20), IN AppId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT b.BranchId, b.BranchName AS Branchname, b.DisplayBranchName,
         (SELECT MAX(se.SessionName) FROM dbo.SessionMaster se WHERE se.BranchId = b.BranchId AND se.IsActive = 1) AS Session,
         b.AddressLine1
    FROM superadmin.AppSettingBranch s JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
   WHERE s.AppSettingId = superadmin.ToId(AppId)
     AND (s.AppVersion IS NOT NULL OR s.NormalUpdate IS NOT NULL OR s.DashboardUpdate IS NOT NULL)
   ORDER BY b.BranchName;
END //

-- ===== Branches (dbo.BranchMaster) =====
-- A branch with its place, settings and the login of its first app user.
CREATE OR REPLACE PROCEDURE superadmin.BranchRows(IN pSchoolId INT, IN pBranchId INT, IN pSession VARCHAR(50))
BEGIN
  SELECT b.BranchId AS BranchMasterId, b.BranchName, b.BranchCode, IFNULL(b.CityId, 0) AS CityId, ci.CityName,
         IFNULL(ci.StateMasterId, 0) AS StateMasterId, st.StateName, IFNULL(st.CountryMasterId, 0) AS CountryMasterId, co.CountryName,
         b.SocityName, b.AffilatedBy, IF(b.AffilatedBy REGEXP '^[0-9]+$', CAST(b.AffilatedBy AS UNSIGNED), 0) AS AffilatedById,
         b.EmailId, b.WebsiteUrl, b.BranchLogo, b.MobileNo1, b.MobileNo2, b.LandlineNo, b.Pincode, b.AddressLine1, b.AddressLine2,
         b.IsActive, b.IsDefaultBranch, b.RegistrationNumber, b.ReceiptNumberSequence, b.AdmissionNumberSequence,
         b.SameTimeExamResult, b.WebURL, b.RegistrationNumberSequence, b.DirectorName, b.DirectorContact, b.PrincipalName,
         b.PrincipalContact, b.ReferredBy, IFNULL(b.ProjectStartdate, DATE(b.CreatedOn)) AS ProjectStartdate,
         b.ClientType, b.ClientType AS ClientTypeName, 0 AS PlanId, b.PlanName, b.MobileAppStatus, b.MobileAppSMSStatus,
         b.ERPSMSStatus, IFNULL(b.MobileAppStartDate, DATE(b.CreatedOn)) AS MobileAppStartDate, IFNULL(b.SchoolId, 0) AS SchoolId,
         pSession AS Session, u.UserName AS Username, u.Password
    FROM dbo.BranchMaster b
    LEFT JOIN dbo.CityMaster ci ON ci.CityId = b.CityId
    LEFT JOIN dbo.StateMaster st ON st.StateMasterId = ci.StateMasterId
    LEFT JOIN dbo.CountryMaster co ON co.CountryMasterId = st.CountryMasterId
    LEFT JOIN dbo.AppAccess u ON u.AppAccessId = (SELECT MIN(a.AppAccessId) FROM dbo.AppAccess a WHERE a.BrId = b.BranchId)
   WHERE (IFNULL(pSchoolId, 0) = 0 OR b.SchoolId = pSchoolId)
     AND (IFNULL(pBranchId, 0) = 0 OR b.BranchId = pBranchId)
     AND (pSession IS NULL OR EXISTS (SELECT 1 FROM dbo.SessionMaster se WHERE se.BranchId = b.BranchId AND se.SessionName = pSession))
   ORDER BY b.BranchName, b.BranchId;
END //

-- Action: GET lists the branches of school SchoolId (0: all; BranchId: that one), DELETE
-- deactivates branch BranchId and lists the school's branches.
CREATE OR REPLACE PROCEDURE superadmin.SP_GETDelBranchList(
  IN Action VARCHAR(20), IN BranchId INT, IN SchoolId INT, IN InsertedUserID INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'DELETE' THEN
    UPDATE dbo.BranchMaster b SET b.IsActive = 0, b.InsertedUserID = InsertedUserID WHERE b.BranchId = BranchId AND b.IsActive = 1;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Branch not found';
    ELSE
      SET Rmessage = 'Branch deleted successfully';
    END IF;
    CALL superadmin.BranchRows(SchoolId, 0, NULL);
  ELSE
    IF Action <> 'GET' THEN SET Rcode = 0, Rmessage = 'Unknown action'; END IF;
    CALL superadmin.BranchRows(SchoolId, BranchId, NULL);
  END IF;
END //

-- Adds a branch (BranchId 0 / NULL; the new id comes back in BranchId) or changes branch
-- BranchId. The name is required and the code unique within the school.
CREATE OR REPLACE PROCEDURE superadmin.SP_AddUpdateBranch(
  IN SchoolId INT, INOUT BranchId INT, IN BranchName VARCHAR(200), IN BranchCode VARCHAR(50), IN CityId INT,
  IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20), IN LandlineNo VARCHAR(20), IN Pincode VARCHAR(10),
  IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500), IN SocityName VARCHAR(300), IN AffilatedBy VARCHAR(200),
  IN Email VARCHAR(200), IN WebsiteUrl VARCHAR(300), IN BranchLogo VARCHAR(500), IN RegistrationNumber VARCHAR(100),
  IN ReceiptNumberSequence VARCHAR(50), IN AdmissionNumberSequence VARCHAR(50), IN SameTimeExamResult TINYINT,
  IN WebURL VARCHAR(200), IN RegistrationNumberSequence VARCHAR(50), IN DirectorName VARCHAR(200), IN DirectorContact VARCHAR(20),
  IN PrincipalName VARCHAR(200), IN PrincipalContact VARCHAR(20), IN ReferredBy VARCHAR(200), IN ProjectStartdate VARCHAR(30),
  IN ClientType VARCHAR(100), IN PlanName VARCHAR(100), IN MobileAppStatus TINYINT, IN MobileAppSMSStatus TINYINT,
  IN ERPSMSStatus TINYINT, IN MobileAppStartDate VARCHAR(30), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(BranchName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Branch name is required';
  ELSEIF IFNULL(TRIM(BranchCode), '') <> '' AND EXISTS (SELECT 1 FROM dbo.BranchMaster b
          WHERE b.BranchCode = TRIM(BranchCode) AND IFNULL(b.SchoolId, 0) = IFNULL(SchoolId, 0) AND b.BranchId <> IFNULL(BranchId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Branch code already exists';
  ELSEIF IFNULL(BranchId, 0) = 0 THEN
    INSERT INTO dbo.BranchMaster (SchoolId, BranchName, BranchCode, CityId, MobileNo1, MobileNo2, LandlineNo, Pincode, AddressLine1,
           AddressLine2, SocityName, AffilatedBy, EmailId, WebsiteUrl, BranchLogo, RegistrationNumber, ReceiptNumberSequence,
           AdmissionNumberSequence, SameTimeExamResult, WebURL, RegistrationNumberSequence, DirectorName, DirectorContact,
           PrincipalName, PrincipalContact, ReferredBy, ProjectStartdate, ClientType, PlanName, MobileAppStatus, MobileAppSMSStatus,
           ERPSMSStatus, MobileAppStartDate, InsertedUserID)
    VALUES (SchoolId, TRIM(BranchName), BranchCode, CityId, MobileNo1, MobileNo2, LandlineNo, Pincode, AddressLine1, AddressLine2,
           SocityName, AffilatedBy, Email, WebsiteUrl, BranchLogo, RegistrationNumber, ReceiptNumberSequence, AdmissionNumberSequence,
           IFNULL(SameTimeExamResult, 0), WebURL, RegistrationNumberSequence, DirectorName, DirectorContact, PrincipalName,
           PrincipalContact, ReferredBy, superadmin.ToDate(ProjectStartdate), ClientType, PlanName, IFNULL(MobileAppStatus, 0),
           IFNULL(MobileAppSMSStatus, 0), IFNULL(ERPSMSStatus, 0), superadmin.ToDate(MobileAppStartDate), superadmin.ToId(InsertedUserID));
    SET BranchId = LAST_INSERT_ID();
    SET Rcode = 1, Rmessage = 'Branch saved successfully';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.BranchMaster b WHERE b.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Branch not found';
  ELSE
    UPDATE dbo.BranchMaster b SET b.SchoolId = SchoolId, b.BranchName = TRIM(BranchName), b.BranchCode = BranchCode, b.CityId = CityId,
           b.MobileNo1 = MobileNo1, b.MobileNo2 = MobileNo2, b.LandlineNo = LandlineNo, b.Pincode = Pincode,
           b.AddressLine1 = AddressLine1, b.AddressLine2 = AddressLine2, b.SocityName = SocityName, b.AffilatedBy = AffilatedBy,
           b.EmailId = Email, b.WebsiteUrl = WebsiteUrl, b.BranchLogo = BranchLogo, b.RegistrationNumber = RegistrationNumber,
           b.ReceiptNumberSequence = ReceiptNumberSequence, b.AdmissionNumberSequence = AdmissionNumberSequence,
           b.SameTimeExamResult = IFNULL(SameTimeExamResult, 0), b.WebURL = WebURL, b.RegistrationNumberSequence = RegistrationNumberSequence,
           b.DirectorName = DirectorName, b.DirectorContact = DirectorContact, b.PrincipalName = PrincipalName,
           b.PrincipalContact = PrincipalContact, b.ReferredBy = ReferredBy,
           b.ProjectStartdate = IFNULL(superadmin.ToDate(ProjectStartdate), b.ProjectStartdate), b.ClientType = ClientType,
           b.PlanName = PlanName, b.MobileAppStatus = IFNULL(MobileAppStatus, 0), b.MobileAppSMSStatus = IFNULL(MobileAppSMSStatus, 0),
           b.ERPSMSStatus = IFNULL(ERPSMSStatus, 0), b.MobileAppStartDate = IFNULL(superadmin.ToDate(MobileAppStartDate), b.MobileAppStartDate),
           b.InsertedUserID = superadmin.ToId(InsertedUserID)
     WHERE b.BranchId = BranchId;
    SET Rcode = 1, Rmessage = 'Branch updated successfully';
  END IF;
END //

-- Action: SESSION lists the sessions of the branches of school SchoolId (0: all), GETBRANCH the
-- branches of the school that have session Session.
CREATE OR REPLACE PROCEDURE superadmin.GETBranchListSessionWise(
  IN Action VARCHAR(20), IN Session VARCHAR(50), IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SESSION' THEN
    SELECT DISTINCT se.SessionName AS session
      FROM dbo.SessionMaster se JOIN dbo.BranchMaster b ON b.BranchId = se.BranchId
     WHERE IFNULL(SchoolId, 0) = 0 OR b.SchoolId = SchoolId
     ORDER BY se.SessionName;
  ELSEIF Action = 'GETBRANCH' THEN
    CALL superadmin.BranchRows(SchoolId, 0, IFNULL(Session, ''));
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
    SELECT NULL AS session FROM DUAL WHERE FALSE;
  END IF;
END //

-- The branches that have session Session.
CREATE OR REPLACE PROCEDURE superadmin.GetBranchBySession(IN Session VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT b.BranchId, b.BranchName AS Branchname, b.DisplayBranchName, se.SessionName AS Session, b.AddressLine1
    FROM dbo.BranchMaster b JOIN dbo.SessionMaster se ON se.BranchId = b.BranchId AND se.SessionName = Session
   WHERE b.IsActive = 1
   ORDER BY b.BranchName, b.BranchId;
END //

-- ===== Homework of a class (ralvinex.Homework): blocked homework is inactive =====
CREATE OR REPLACE PROCEDURE superadmin.HomeworkRows(IN pHomeworkDate VARCHAR(40), IN pClassId INT)
BEGIN
  SELECT h.HomeworkId, h.Message AS HomeworkMessage,
         IFNULL(h.SentMessageTemplate, CONCAT(IFNULL(c.ClassName, ''), IFNULL(CONCAT('-', se.SectionName), ''), ': ', IFNULL(h.Message, ''))) AS SentMessageTemplate,
         IF(h.IsActive = 1, 'Unblock', 'Block') AS Status, DATE_FORMAT(h.CreatedOn, '%d-%m-%Y') AS UploadDate
    FROM ralvinex.Homework h
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = h.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = h.SectionId
   WHERE h.ClassId = pClassId AND DATE(h.CreatedOn) = superadmin.ToDate(pHomeworkDate)
   ORDER BY h.HomeworkId;
END //

-- The homework of class ClassId given on HomeworkDate.
CREATE OR REPLACE PROCEDURE superadmin.GetHomeworkDetails(IN HomeworkDate VARCHAR(40), IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL superadmin.HomeworkRows(HomeworkDate, ClassId);
END //

-- Blocks (status 'Block') or unblocks each homework of HomeworkIdList ([{HomeworkId, status}])
-- of class ClassId, then lists the class's homework of HomeworkDate.
CREATE OR REPLACE PROCEDURE superadmin.BlockUnBlockHomewok(
  IN HomeworkDate VARCHAR(40), IN ClassId INT, IN HomeworkIdList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE ralvinex.Homework h
    JOIN JSON_TABLE(IFNULL(HomeworkIdList, '[]'), '$[*]' COLUMNS (HomeworkId VARCHAR(20) PATH '$.HomeworkId', status VARCHAR(20) PATH '$.status')) t
      ON superadmin.ToId(t.HomeworkId) = h.HomeworkId
     SET h.IsActive = IF(LOWER(TRIM(t.status)) IN ('block', 'blocked', '0'), 0, 1)
   WHERE h.ClassId = ClassId;
  IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM ralvinex.Homework h JOIN JSON_TABLE(IFNULL(HomeworkIdList, '[]'), '$[*]'
       COLUMNS (HomeworkId VARCHAR(20) PATH '$.HomeworkId')) t ON superadmin.ToId(t.HomeworkId) = h.HomeworkId WHERE h.ClassId = ClassId) THEN
    SET Rcode = 0, Rmessage = 'Homework not found';
  ELSE
    SET Rcode = 1, Rmessage = 'Homework status changed successfully';
  END IF;
  CALL superadmin.HomeworkRows(HomeworkDate, ClassId);
END //

-- ===== Common masters (dbo.CommonMaster / dbo.CommonMasterValue) =====
-- Action: SAVE adds a master (name required, code unique), UPDATE changes the name and code of
-- master CommonMasterId, CHANGESTATUS sets its state, GET lists the masters.
CREATE OR REPLACE PROCEDURE superadmin.SaveUpdategetCommonMaster(
  IN Action VARCHAR(20), IN CommonMasterId INT, IN CommonMasterCode INT, IN CommonMasterName VARCHAR(200), IN IsActive INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(CommonMasterName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Common master name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM dbo.CommonMaster m
          WHERE m.CommonMasterCode = CommonMasterCode AND m.CommonMasterId <> IFNULL(CommonMasterId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Common master code already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.CommonMaster (CommonMasterCode, CommonMasterName, IsActive) VALUES (CommonMasterCode, TRIM(CommonMasterName), IFNULL(IsActive, 1));
    SET Rmessage = 'Common master saved successfully';
  ELSEIF Action IN ('UPDATE', 'CHANGESTATUS') THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.CommonMaster m WHERE m.CommonMasterId = CommonMasterId) THEN
      SET Rcode = 0, Rmessage = 'Common master not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE dbo.CommonMaster m SET m.CommonMasterCode = CommonMasterCode, m.CommonMasterName = TRIM(CommonMasterName)
       WHERE m.CommonMasterId = CommonMasterId;
      SET Rmessage = 'Common master updated successfully';
    ELSE
      UPDATE dbo.CommonMaster m SET m.IsActive = IFNULL(IsActive, 0) WHERE m.CommonMasterId = CommonMasterId;
      SET Rmessage = 'Status changed successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT m.CommonMasterId, m.CommonMasterCode, m.CommonMasterName, IF(m.IsActive = 1, 'Active', 'Inactive') AS IsActive
    FROM dbo.CommonMaster m ORDER BY m.CommonMasterName, m.CommonMasterId;
END //

-- Action: SAVE adds a value of master CommonMasterCode for branch BranchId (name required and
-- unique in the master and branch), UPDATE changes value CommonMasterValueId, CHANGESTATUS sets
-- its state, GET lists the values of the master (0: all) for the branch (0: all).
CREATE OR REPLACE PROCEDURE superadmin.SaveUpdateGetCommonMasterValue(
  IN Action VARCHAR(20), IN CommonMasterValueId INT, IN CommonMasterCode INT, IN CommonMasterValueName VARCHAR(200),
  IN CommonMasterValueCode INT, IN PriorityNo INT, IN BranchId INT, IN IsActive INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(CommonMasterValueName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Value name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM dbo.CommonMasterValue v
          WHERE v.CommonMasterCode = CommonMasterCode AND IFNULL(v.BranchId, 0) = IFNULL(BranchId, 0)
            AND v.CommonMasterValueName = TRIM(CommonMasterValueName) AND v.CommonMasterValueId <> IFNULL(CommonMasterValueId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Value already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.CommonMasterValue (CommonMasterCode, CommonMasterValueCode, CommonMasterValueName, BranchId, IsActive, PriorityNo)
    VALUES (CommonMasterCode, IFNULL(CommonMasterValueCode, 0), TRIM(CommonMasterValueName), BranchId, IFNULL(IsActive, 1), IFNULL(PriorityNo, 0));
    SET Rmessage = 'Value saved successfully';
  ELSEIF Action IN ('UPDATE', 'CHANGESTATUS') THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.CommonMasterValue v WHERE v.CommonMasterValueId = CommonMasterValueId) THEN
      SET Rcode = 0, Rmessage = 'Value not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE dbo.CommonMasterValue v SET v.CommonMasterCode = CommonMasterCode, v.CommonMasterValueCode = IFNULL(CommonMasterValueCode, 0),
             v.CommonMasterValueName = TRIM(CommonMasterValueName), v.BranchId = BranchId, v.IsActive = IFNULL(IsActive, v.IsActive),
             v.PriorityNo = IFNULL(PriorityNo, 0)
       WHERE v.CommonMasterValueId = CommonMasterValueId;
      SET Rmessage = 'Value updated successfully';
    ELSE
      UPDATE dbo.CommonMasterValue v SET v.IsActive = IFNULL(IsActive, 0) WHERE v.CommonMasterValueId = CommonMasterValueId;
      SET Rmessage = 'Status changed successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT v.CommonMasterValueId, CAST(v.CommonMasterCode AS SIGNED) AS CommonMasterCode,
         CAST(IF(v.CommonMasterValueCode REGEXP '^-?[0-9]+$', v.CommonMasterValueCode, 0) AS SIGNED) AS CommonMasterValueCode,
         v.CommonMasterValueName, b.BranchName, m.CommonMasterName, v.PriorityNo, IFNULL(v.BranchId, 0) AS BranchId,
         IF(v.IsActive = 1, 'Active', 'Inactive') AS IsActive
    FROM dbo.CommonMasterValue v
    JOIN dbo.CommonMaster m ON m.CommonMasterCode = v.CommonMasterCode
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = v.BranchId
   WHERE (IFNULL(CommonMasterCode, 0) = 0 OR v.CommonMasterCode = CommonMasterCode)
     AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
   ORDER BY m.CommonMasterName, v.PriorityNo, v.CommonMasterValueName;
END //

-- Inventory common masters of branch BranchId (school SchoolId). Action: SAVE adds one (name
-- required, code unique in the branch), UPDATE changes master CommonMasterId, CHANGESTATUS sets
-- its state, GET lists the branch's masters (0: all).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdategetInventoryCommonMaster(
  IN Action VARCHAR(20), IN BranchId INT, IN SchoolId INT, IN CommonMasterId INT, IN CommonMasterCode INT,
  IN CommonMasterName VARCHAR(200), IN IsActive INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(CommonMasterName), '') = '' OR IFNULL(BranchId, 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'Name and branch are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM stockinventory.InventoryCommonMasterHead m
          WHERE m.BranchId = BranchId AND m.CommonMasterCode = CommonMasterCode AND m.CommonMasterId <> IFNULL(CommonMasterId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Common master code already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO stockinventory.InventoryCommonMasterHead (BranchId, SchoolId, CommonMasterCode, CommonMasterName, IsActive)
    VALUES (BranchId, IFNULL(SchoolId, 0), CommonMasterCode, TRIM(CommonMasterName), IFNULL(IsActive, 1));
    SET Rmessage = 'Common master saved successfully';
  ELSEIF Action IN ('UPDATE', 'CHANGESTATUS') THEN
    IF NOT EXISTS (SELECT 1 FROM stockinventory.InventoryCommonMasterHead m WHERE m.CommonMasterId = CommonMasterId) THEN
      SET Rcode = 0, Rmessage = 'Common master not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE stockinventory.InventoryCommonMasterHead m SET m.CommonMasterCode = CommonMasterCode, m.CommonMasterName = TRIM(CommonMasterName)
       WHERE m.CommonMasterId = CommonMasterId;
      SET Rmessage = 'Common master updated successfully';
    ELSE
      UPDATE stockinventory.InventoryCommonMasterHead m SET m.IsActive = IFNULL(IsActive, 0) WHERE m.CommonMasterId = CommonMasterId;
      SET Rmessage = 'Status changed successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT m.BranchId, b.BranchName, m.CommonMasterId, m.CommonMasterCode, m.CommonMasterName, IF(m.IsActive = 1, 'Active', 'Inactive') AS IsActive
    FROM stockinventory.InventoryCommonMasterHead m LEFT JOIN dbo.BranchMaster b ON b.BranchId = m.BranchId
   WHERE IFNULL(BranchId, 0) = 0 OR m.BranchId = BranchId
   ORDER BY m.CommonMasterName, m.CommonMasterId;
END //

-- Values of the inventory common masters (stockinventory.InventoryCommonMaster), as
-- superadmin.SaveUpdateGetCommonMasterValue does for the common masters.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetInventoryCommonMasterValue(
  IN Action VARCHAR(20), IN CommonMasterValueId INT, IN CommonMasterCode INT, IN CommonMasterValueName VARCHAR(200),
  IN CommonMasterValueCode INT, IN PriorityNo INT, IN BranchId INT, IN IsActive INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(CommonMasterValueName), '') = '' OR IFNULL(BranchId, 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'Value name and branch are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM stockinventory.InventoryCommonMaster v
          WHERE v.CommonMasterCode = CommonMasterCode AND v.BranchId = BranchId
            AND v.CommonMasterValueName = TRIM(CommonMasterValueName) AND v.CommonMasterValueId <> IFNULL(CommonMasterValueId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Value already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO stockinventory.InventoryCommonMaster (BranchId, CommonMasterCode, CommonMasterValueName, IsActive, CommonMasterValueCode, PriorityNo)
    VALUES (BranchId, CommonMasterCode, TRIM(CommonMasterValueName), IFNULL(IsActive, 1), IFNULL(CommonMasterValueCode, 0), IFNULL(PriorityNo, 0));
    SET Rmessage = 'Value saved successfully';
  ELSEIF Action IN ('UPDATE', 'CHANGESTATUS') THEN
    IF NOT EXISTS (SELECT 1 FROM stockinventory.InventoryCommonMaster v WHERE v.CommonMasterValueId = CommonMasterValueId) THEN
      SET Rcode = 0, Rmessage = 'Value not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE stockinventory.InventoryCommonMaster v SET v.CommonMasterCode = CommonMasterCode, v.CommonMasterValueCode = IFNULL(CommonMasterValueCode, 0),
             v.CommonMasterValueName = TRIM(CommonMasterValueName), v.BranchId = BranchId, v.IsActive = IFNULL(IsActive, v.IsActive),
             v.PriorityNo = IFNULL(PriorityNo, 0)
       WHERE v.CommonMasterValueId = CommonMasterValueId;
      SET Rmessage = 'Value updated successfully';
    ELSE
      UPDATE stockinventory.InventoryCommonMaster v SET v.IsActive = IFNULL(IsActive, 0) WHERE v.CommonMasterValueId = CommonMasterValueId;
      SET Rmessage = 'Status changed successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT v.CommonMasterValueId, CAST(IF(v.CommonMasterCode REGEXP '^-?[0-9]+$', v.CommonMasterCode, 0) AS SIGNED) AS CommonMasterCode,
         v.CommonMasterValueCode, v.CommonMasterValueName, b.BranchName, m.CommonMasterName, v.PriorityNo, v.BranchId,
         IF(v.IsActive = 1, 'Active', 'Inactive') AS IsActive
    FROM stockinventory.InventoryCommonMaster v
    LEFT JOIN stockinventory.InventoryCommonMasterHead m ON m.BranchId = v.BranchId AND m.CommonMasterCode = v.CommonMasterCode
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = v.BranchId
   WHERE (IFNULL(CommonMasterCode, 0) = 0 OR v.CommonMasterCode = CommonMasterCode)
     AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
   ORDER BY v.PriorityNo, v.CommonMasterValueName;
END //

-- ===== Greeting app: compulsory fields =====
-- Action GET: the active fields of ColumnType (all types when empty).
CREATE OR REPLACE PROCEDURE greeting.GetCompulsoryField(IN Action VARCHAR(20), IN ColumnType VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT f.Id, f.CompulsoryColumnName, f.ColumnType
    FROM greeting.CompulsoryField f
   WHERE f.IsActive = 1 AND (IFNULL(ColumnType, '') = '' OR f.ColumnType = ColumnType)
   ORDER BY f.ColumnType, f.Id;
END //

CREATE OR REPLACE PROCEDURE greeting.AssignedCompulsoryFieldRows(IN pBranchId INT, IN pColumnType VARCHAR(50))
BEGIN
  SELECT a.AssignId, a.Id, f.CompulsoryColumnName, a.ColumnType, a.SchoolId, a.BranchId, a.IsRequired, b.BranchName,
         sc.SchoolName AS CompanyName, a.IsActive, a.CreatedBy, a.CreatedOn, a.IpAddress
    FROM greeting.AssignCompulsoryField a
    JOIN greeting.CompulsoryField f ON f.Id = a.Id
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = a.BranchId
    LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = a.SchoolId
   WHERE a.IsActive = 1 AND a.BranchId = pBranchId AND (IFNULL(pColumnType, '') = '' OR a.ColumnType = pColumnType)
   ORDER BY a.ColumnType, a.Id;
END //

-- Action: SAVE / UPDATE make the fields Ids ('1,2,3') the compulsory fields of ColumnType for
-- branch BranchId (the others of that type are dropped), GET lists the branch's fields.
CREATE OR REPLACE PROCEDURE greeting.AddUpdateGetAssignCompulsoryField(
  IN Action VARCHAR(20), IN AssignId INT, IN Id INT, IN SchoolId INT, IN BranchId INT, IN ColumnType VARCHAR(50), IN Ids VARCHAR(2000),
  IN IsActive INT, IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') THEN
    IF IFNULL(BranchId, 0) = 0 OR IFNULL(TRIM(ColumnType), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Branch and column type are required';
    ELSE
      UPDATE greeting.AssignCompulsoryField a SET a.IsActive = 0
       WHERE a.BranchId = BranchId AND a.ColumnType = ColumnType AND a.IsActive = 1
         AND FIND_IN_SET(a.Id, REPLACE(IFNULL(Ids, ''), ' ', '')) = 0;
      INSERT INTO greeting.AssignCompulsoryField (Id, SchoolId, BranchId, ColumnType, CreatedBy, IpAddress)
      SELECT f.Id, IFNULL(SchoolId, 0), BranchId, ColumnType, CreatedBy, ipAddress
        FROM greeting.CompulsoryField f
       WHERE FIND_IN_SET(f.Id, REPLACE(IFNULL(Ids, ''), ' ', '')) > 0
         AND NOT EXISTS (SELECT 1 FROM greeting.AssignCompulsoryField a WHERE a.BranchId = BranchId AND a.ColumnType = ColumnType
                          AND a.Id = f.Id AND a.IsActive = 1);
      SET Rmessage = 'Compulsory fields assigned successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL greeting.AssignedCompulsoryFieldRows(BranchId, ColumnType);
END //

-- Action: SAVE sets, for branch BranchId and ColumnType, whether each field of CompulsoryList
-- ([{itemNo, Id, IsRequired}]) is required (assigning it when it is not yet), GET lists.
CREATE OR REPLACE PROCEDURE greeting.AddUpdateGetAssignRequiredCompulsoryField(
  IN Action VARCHAR(20), IN CompulsoryList LONGTEXT, IN AssignId INT, IN Id INT, IN IsRequired VARCHAR(10), IN SchoolId INT,
  IN BranchId INT, IN ColumnType VARCHAR(50), IN IsActive INT, IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30),
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') THEN
    IF IFNULL(BranchId, 0) = 0 OR IFNULL(TRIM(ColumnType), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Branch and column type are required';
    ELSE
      INSERT INTO greeting.AssignCompulsoryField (Id, SchoolId, BranchId, ColumnType, CreatedBy, IpAddress)
      SELECT f.Id, IFNULL(SchoolId, 0), BranchId, ColumnType, CreatedBy, ipAddress
        FROM JSON_TABLE(IFNULL(CompulsoryList, '[]'), '$[*]' COLUMNS (FieldId VARCHAR(20) PATH '$.Id')) t
        JOIN greeting.CompulsoryField f ON f.Id = superadmin.ToId(t.FieldId)
       WHERE NOT EXISTS (SELECT 1 FROM greeting.AssignCompulsoryField a WHERE a.BranchId = BranchId AND a.ColumnType = ColumnType
                          AND a.Id = f.Id AND a.IsActive = 1);
      UPDATE greeting.AssignCompulsoryField a
        JOIN JSON_TABLE(IFNULL(CompulsoryList, '[]'), '$[*]' COLUMNS (FieldId VARCHAR(20) PATH '$.Id', Req VARCHAR(10) PATH '$.IsRequired')) t
          ON superadmin.ToId(t.FieldId) = a.Id
         SET a.IsRequired = IFNULL(superadmin.Flag(t.Req), 0)
       WHERE a.BranchId = BranchId AND a.ColumnType = ColumnType AND a.IsActive = 1;
      SET Rmessage = 'Required fields saved successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL greeting.AssignedCompulsoryFieldRows(BranchId, ColumnType);
END //

-- ===== Menu modules (dbo.MenuCategory, with their branch, place and state) =====
-- Action: NEW adds a module (name required and unique in the branch), UPDATE changes module
-- MenuCategoryMasterId, DEACTIVATE sets its state (IsActive, else 0), GET lists the active
-- modules (MenuCategoryMasterId: that one).
CREATE OR REPLACE PROCEDURE examptc.AddUpdateCreateNewModule(
  IN Action VARCHAR(20), IN MenuCategoryName VARCHAR(200), IN BranchId INT, IN MenuCategoryMasterId INT, IN IsActive INT,
  IN Icon VARCHAR(200), IN Priority INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT MenuCategoryMasterId;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('NEW', 'UPDATE') AND IFNULL(TRIM(MenuCategoryName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Module name is required';
  ELSEIF Action IN ('NEW', 'UPDATE') AND EXISTS (SELECT 1 FROM dbo.MenuCategory c
          WHERE c.CategoryName = TRIM(MenuCategoryName) AND c.BranchId = IFNULL(BranchId, 0) AND c.CategoryId <> IFNULL(vId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Module already exists';
  ELSEIF Action = 'NEW' THEN
    INSERT INTO dbo.MenuCategory (CategoryName, CategoryIcon, BranchId, Priority) VALUES (TRIM(MenuCategoryName), Icon, IFNULL(BranchId, 0), IFNULL(Priority, 0));
    SET vId = LAST_INSERT_ID();
    SET Rmessage = 'Module created successfully';
  ELSEIF Action IN ('UPDATE', 'DEACTIVATE') THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.MenuCategory c WHERE c.CategoryId = vId) THEN
      SET Rcode = 0, Rmessage = 'Module not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE dbo.MenuCategory c SET c.CategoryName = TRIM(MenuCategoryName), c.CategoryIcon = Icon, c.BranchId = IFNULL(BranchId, 0),
             c.Priority = IFNULL(Priority, 0) WHERE c.CategoryId = vId;
      SET Rmessage = 'Module updated successfully';
    ELSE
      UPDATE dbo.MenuCategory c SET c.IsActive = IFNULL(IsActive, 0) WHERE c.CategoryId = vId;
      SET Rmessage = 'Module status changed successfully';
    END IF;
    SET vId = NULL;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT c.CategoryId AS MenuCategoryMasterId, c.BranchId AS Branchid, c.CategoryName AS MenuCategoryName,
         c.Priority, c.CategoryIcon AS Icon
    FROM dbo.MenuCategory c
   WHERE c.IsActive = 1 AND (IFNULL(vId, 0) = 0 OR c.CategoryId = vId)
   ORDER BY c.Priority, c.CategoryName;
END //

-- Action GET: the active top (dashboard) menus in their order.
CREATE OR REPLACE PROCEDURE dbo.DashboardMenu(IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT m.MenuId, m.MenuName, m.MenuUrl, m.Priority AS OrderNo, m.IsActive
    FROM dbo.MenuMaster m WHERE m.IsActive = 1 AND m.IsTopMenu = 1
   ORDER BY m.Priority, m.MenuId;
END //

-- Action GET: the open app-promotion messages of branch BranchId (or of school SchoolId) with
-- the login of user AppaccessId for the other app.
CREATE OR REPLACE PROCEDURE examptc.GetAppPromoteStatus(
  IN Action VARCHAR(20), IN SchoolId INT, IN BranchId INT, IN StaffId INT, IN ParentId INT, IN AppaccessId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT p.SchoolId, p.BranchId, p.Title, p.Message, p.AndroidLink, p.AppleLink, p.IsForcfully, p.IsLogout, p.IsClosed, p.FromApp,
         p.ToApp, b.CompanyCode, u.UserName, u.Password, p.IsActive, u.AppAccessDisplayName AS Name, p.AppId
    FROM examptc.AppPromote p
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = p.BranchId
    LEFT JOIN dbo.AppAccess u ON u.AppAccessId = AppaccessId
   WHERE p.IsActive = 1 AND p.IsClosed = 0
     AND (p.BranchId = IFNULL(BranchId, 0) OR (IFNULL(BranchId, 0) = 0 AND p.SchoolId = IFNULL(SchoolId, 0)));
END //

-- Action GET: the staff whose mobile number holds MobileNo, with their app login.
CREATE OR REPLACE PROCEDURE dbo.SearchGreetingAppUsers(IN Action VARCHAR(20), IN MobileNo VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(MobileNo), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Mobile number is required';
    SELECT NULL AS StaffMasterId FROM DUAL WHERE FALSE;
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
    SELECT s.StaffMasterId, s.StaffName, b.CompanyCode, s.MobileNo1 AS MobileNo, a.AppAccessId
      FROM dbo.StaffMaster s
      LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
      LEFT JOIN dbo.AppAccess a ON a.StaffId = s.StaffMasterId
     WHERE s.MobileNo1 LIKE CONCAT('%', TRIM(MobileNo), '%')
     ORDER BY s.StaffName;
  END IF;
END //

-- ===== Advertisements =====
CREATE OR REPLACE PROCEDURE dbo.AdvertisementRows(IN pAdvId INT, IN pAppAccessId VARCHAR(50))
BEGIN
  SELECT a.AdvId, a.AppAccessId, a.AdvImage, a.AdvWebUrl, a.IsActive, IFNULL(a.CreatedBy, 0) AS CreatedBy, a.IpAddress,
         a.CreatedOn, a.UpdatedOn, a.UpdatedBy
    FROM dbo.AdvertisementMaster a
   WHERE a.IsActive = 1 AND (IFNULL(pAdvId, 0) = 0 OR a.AdvId = pAdvId)
     AND (IFNULL(pAppAccessId, '') = '' OR a.AppAccessId = pAppAccessId)
   ORDER BY a.AdvId DESC;
END //

-- Action: SAVE adds an advertisement (image required), UPDATE changes advertisement AdvId,
-- DELETE deactivates those of IdList ('1,2'), GET lists the active ones of AppAccessId (all
-- when empty). SAVE and UPDATE return the advertisement.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateAdvertisementMaster(
  IN Action VARCHAR(20), IN AdvId INT, IN AppAccessId VARCHAR(50), IN AdvImage VARCHAR(500), IN AdvWebUrl VARCHAR(500), IN CreatedBy INT,
  IN IsActive VARCHAR(10), IN UpdatedOn VARCHAR(30), IN UpdatedBy VARCHAR(50), IN IdList VARCHAR(2000), IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT AdvId;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(AdvImage), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Advertisement image is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.AdvertisementMaster (AppAccessId, AdvImage, AdvWebUrl, IsActive, CreatedBy, IpAddress)
    VALUES (AppAccessId, AdvImage, AdvWebUrl, IFNULL(superadmin.Flag(IsActive), 1), CreatedBy, ipAddress);
    SET vId = LAST_INSERT_ID(), Rmessage = 'Advertisement saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.AdvertisementMaster a SET a.AppAccessId = AppAccessId, a.AdvImage = AdvImage, a.AdvWebUrl = AdvWebUrl,
           a.IsActive = IFNULL(superadmin.Flag(IsActive), a.IsActive), a.UpdatedBy = UpdatedBy, a.UpdatedOn = NOW()
     WHERE a.AdvId = vId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.AdvertisementMaster a WHERE a.AdvId = vId) THEN
      SET Rcode = 0, Rmessage = 'Advertisement not found';
    ELSE
      SET Rmessage = 'Advertisement updated successfully';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.AdvertisementMaster a SET a.IsActive = 0, a.UpdatedOn = NOW()
     WHERE FIND_IN_SET(a.AdvId, REPLACE(IFNULL(IdList, ''), ' ', '')) > 0;
    SET Rmessage = CONCAT(ROW_COUNT(), ' advertisement(s) deleted');
    SET vId = NULL;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  IF Action IN ('SAVE', 'UPDATE') THEN
    CALL dbo.AdvertisementRows(IF(Rcode = 1, vId, -1), NULL);
  ELSE
    CALL dbo.AdvertisementRows(0, AppAccessId);
  END IF;
END //

-- Action: SAVE records a click of user AppAccessId (branch BranchId) on advertisement AdvId,
-- UPDATE changes click ClickId, GET lists the clicks of the user and / or branch.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetAdvClick(
  IN Action VARCHAR(20), IN ClickId INT, IN ClickTime VARCHAR(50), IN AppAccessId VARCHAR(50), IN BranchId VARCHAR(50), IN AdvId INT,
  IN IsActive VARCHAR(10), IN CreatedBy INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM dbo.AdvertisementMaster a WHERE a.AdvId = AdvId) THEN
    SET Rcode = 0, Rmessage = 'Advertisement not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.AdvClick (AdvId, AppAccessId, BranchId, ClickTime, IsActive, CreatedBy, IpAddress)
    VALUES (AdvId, AppAccessId, BranchId, IFNULL(NULLIF(ClickTime, ''), DATE_FORMAT(NOW(), '%Y-%m-%d %H:%i:%s')), IFNULL(superadmin.Flag(IsActive), 1), CreatedBy, ipAddress);
    SET Rmessage = 'Click saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.AdvClick c SET c.AdvId = AdvId, c.AppAccessId = AppAccessId, c.BranchId = BranchId, c.ClickTime = IFNULL(ClickTime, c.ClickTime),
           c.IsActive = IFNULL(superadmin.Flag(IsActive), c.IsActive)
     WHERE c.ClickId = ClickId;
    SET Rmessage = 'Click updated successfully';
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT c.ClickId, c.AdvId, c.AppAccessId, c.BranchId, a.AdvImage, c.ClickTime, c.IsActive, IFNULL(c.CreatedBy, 0) AS CreatedBy,
         c.IpAddress, c.CreatedOn
    FROM dbo.AdvClick c JOIN dbo.AdvertisementMaster a ON a.AdvId = c.AdvId
   WHERE c.IsActive = 1 AND (IFNULL(AppAccessId, '') = '' OR c.AppAccessId = AppAccessId)
     AND (IFNULL(BranchId, '') = '' OR c.BranchId = BranchId)
   ORDER BY c.ClickId DESC;
END //

-- Action: SAVE shows advertisement AdvId in the schools SchoolIds ('1,2'; branch BranchId when
-- given), UPDATE changes assignment AdvAssignId (state IsActive), GET lists the active
-- assignments of school SchoolId (all when empty).
CREATE OR REPLACE PROCEDURE dbo.AddUpdateAdvertisementAssignMaster(
  IN Action VARCHAR(20), IN AdvAssignId INT, IN SchoolId VARCHAR(20), IN SchoolIds VARCHAR(2000), IN AdvId VARCHAR(20),
  IN BranchId VARCHAR(20), IN AppAccessId VARCHAR(50), IN IsActive VARCHAR(10), IN CreatedBy INT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM dbo.AdvertisementMaster a WHERE a.AdvId = superadmin.ToId(AdvId)) THEN
    SET Rcode = 0, Rmessage = 'Advertisement not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.AdvertisementAssign (AdvId, SchoolId, BranchId, AppAccessId, IsActive, CreatedBy, IpAddress)
    SELECT superadmin.ToId(AdvId), s.SchoolId, superadmin.ToId(BranchId), AppAccessId, IFNULL(superadmin.Flag(IsActive), 1), CreatedBy, ipAddress
      FROM dbo.SchoolMaster s
     WHERE FIND_IN_SET(s.SchoolId, REPLACE(IFNULL(SchoolIds, ''), ' ', '')) > 0
       AND NOT EXISTS (SELECT 1 FROM dbo.AdvertisementAssign x WHERE x.AdvId = superadmin.ToId(AdvId) AND x.SchoolId = s.SchoolId
                        AND IFNULL(x.BranchId, 0) = IFNULL(superadmin.ToId(BranchId), 0) AND x.IsActive = 1);
    SET Rmessage = CONCAT(ROW_COUNT(), ' school(s) assigned');
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.AdvertisementAssign x SET x.AdvId = superadmin.ToId(AdvId), x.BranchId = superadmin.ToId(BranchId),
           x.AppAccessId = AppAccessId, x.IsActive = IFNULL(superadmin.Flag(IsActive), x.IsActive)
     WHERE x.AdvAssignId = AdvAssignId;
    IF NOT EXISTS (SELECT 1 FROM dbo.AdvertisementAssign x WHERE x.AdvAssignId = AdvAssignId) THEN
      SET Rcode = 0, Rmessage = 'Assignment not found';
    ELSE
      SET Rmessage = 'Assignment updated successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT x.AdvAssignId, x.SchoolId, x.AdvId, x.BranchId, b.BranchName, x.AppAccessId, s.SchoolName AS CompanyName, a.AdvImage,
         x.IsActive, IFNULL(x.CreatedBy, 0) AS CreatedBy, x.IpAddress, x.CreatedOn, a.AdvWebUrl
    FROM dbo.AdvertisementAssign x
    JOIN dbo.AdvertisementMaster a ON a.AdvId = x.AdvId
    LEFT JOIN dbo.SchoolMaster s ON s.SchoolId = x.SchoolId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = x.BranchId
   WHERE x.IsActive = 1
     AND (IF(Action IN ('SAVE', 'UPDATE'), x.AdvId = superadmin.ToId(AdvId), superadmin.ToId(SchoolId) IS NULL OR x.SchoolId = superadmin.ToId(SchoolId)))
   ORDER BY x.AdvAssignId;
END //

-- Action: SAVE adds a school (dbo.SchoolMaster) with its details and admin login, UPDATE changes
-- CompanyMasterId (keeping its password when none is sent), CHANGESTATUS sets its IsActive,
-- GETBYSCHOOLID gives one, GET lists all,
-- GETASSIGNED lists them with IsAssigned 1 where advertisement AdvId is shown (AdvertisementAssign).
-- A school code is used once. (SuperAdmin-1 and SuperAdmin-2 both call it.)
CREATE OR REPLACE PROCEDURE superadmin.AddUpdateGetCompanyMaster_TestingPurpose(
  IN Action VARCHAR(30), IN CompanyMasterId INT, IN CompanyCode VARCHAR(50), IN CompanyName VARCHAR(200),
  IN MobileNo VARCHAR(20), IN CreatedBy INT, IN AdminImage VARCHAR(500), IN CompanyLogo VARCHAR(500),
  IN SchoolImg VARCHAR(500), IN Description TEXT, IN Location VARCHAR(500), IN PermanentAddress VARCHAR(500),
  IN IsActive INT, IN Password VARCHAR(200), IN UserName VARCHAR(200), IN loginStatus INT,
  IN AppAccessDisplayName VARCHAR(200), IN AdvId VARCHAR(20), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT CompanyMasterId;
  SET Rcode = 1, Rmessage = 'Done';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(CompanyName, '') = '' OR IFNULL(CompanyCode, '') = '') THEN
    SET Rcode = 0, Rmessage = 'School name and code are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM dbo.SchoolMaster s WHERE s.SchoolCode = CompanyCode
      AND (Action = 'SAVE' OR s.SchoolId <> vId)) THEN
    SET Rcode = 0, Rmessage = 'School code already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.SchoolMaster (SchoolName, SchoolCode, MobileNo, AdminImage, CompanyLogo, SchoolImg, Description, Location,
      PermanentAddress, IsActive, UserName, Password, LoginStatus, AppAccessDisplayName, CreatedBy, IpAddress)
    VALUES (CompanyName, CompanyCode, MobileNo, AdminImage, CompanyLogo, SchoolImg, Description, Location, PermanentAddress,
      IFNULL(IsActive, 1), UserName, Password, IFNULL(loginStatus, 1), AppAccessDisplayName, CreatedBy, ipAddress);
    SET vId = LAST_INSERT_ID();
  ELSEIF Action = 'UPDATE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.SchoolMaster s WHERE s.SchoolId = vId) THEN
      SET Rcode = 0, Rmessage = 'School not found';
    ELSE
      UPDATE dbo.SchoolMaster s SET s.SchoolName = CompanyName, s.SchoolCode = CompanyCode, s.MobileNo = MobileNo,
        s.AdminImage = AdminImage, s.CompanyLogo = CompanyLogo, s.SchoolImg = SchoolImg, s.Description = Description,
        s.Location = Location, s.PermanentAddress = PermanentAddress, s.IsActive = IFNULL(IsActive, 1), s.UserName = UserName,
        s.Password = IFNULL(NULLIF(Password, ''), s.Password), s.LoginStatus = IFNULL(loginStatus, 1), s.AppAccessDisplayName = AppAccessDisplayName,
        s.IpAddress = ipAddress
       WHERE s.SchoolId = vId;
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE dbo.SchoolMaster s SET s.IsActive = IsActive WHERE s.SchoolId = vId;
    IF NOT EXISTS (SELECT 1 FROM dbo.SchoolMaster s WHERE s.SchoolId = vId) THEN
      SET Rcode = 0, Rmessage = 'School not found';
    END IF;
  END IF;
  SELECT s.SchoolId AS CompanyMasterId, s.SchoolCode AS CompanyCode, s.SchoolName AS CompanyName, s.MobileNo,
    IFNULL(s.CreatedBy, 0) AS CreatedBy, s.AdminImage, s.CompanyLogo, s.Location, s.PermanentAddress,
    IF(s.IsActive = 1, 'Active', 'Inactive') AS IsActive, s.CreatedOn, s.AppAccessDisplayName,
    IF(s.LoginStatus = 1, 'Active', 'Inactive') AS LoginStatus, s.UserName, s.Password, s.SchoolImg, s.Description,
    IF(EXISTS (SELECT 1 FROM dbo.AdvertisementAssign x WHERE x.SchoolId = s.SchoolId AND x.IsActive = 1
               AND x.AdvId = superadmin.ToId(AdvId)), 1, 0) AS IsAssigned
  FROM dbo.SchoolMaster s
  WHERE Action IN ('GET', 'GETASSIGNED') OR (Action NOT IN ('GET', 'GETASSIGNED') AND s.SchoolId = vId)
  ORDER BY s.SchoolId;
END //

-- ===== Greeting app: festivals and their images =====
-- The profile (examptc.ProfileTable) that user pAppAccessId puts on the images.
CREATE OR REPLACE FUNCTION greeting.ProfileOf(pAppAccessId VARCHAR(50)) RETURNS INT
  RETURN (SELECT MIN(p.ProfileId) FROM examptc.ProfileTable p WHERE p.AppAccessId = superadmin.ToId(pAppAccessId)) //

-- The active images of festival pFestivalId (0: of every festival that has a date; -1: none)
-- with the profile of user pAppAccessId.
CREATE OR REPLACE PROCEDURE greeting.FestivalImageRows(IN pFestivalId INT, IN pAppAccessId VARCHAR(50))
BEGIN
  SELECT i.Id, i.FestivalId, i.FestivalImage, i.FileType, IFNULL(i.CreatedBy, 0) AS CreatedBy, IFNULL(p.ProfileId, 0) AS ProfileId,
         pAppAccessId AS AppAccessId, p.Name, p.Designation, p.Institution, p.Photo
    FROM dbo.FestivalImage i
    JOIN dbo.FestivalMaster f ON f.FestivalId = i.FestivalId AND f.IsActive = 1
    LEFT JOIN examptc.ProfileTable p ON p.ProfileId = greeting.ProfileOf(pAppAccessId)
   WHERE i.IsActive = 1 AND (i.FestivalId = pFestivalId OR (pFestivalId = 0 AND i.FestivalId > 0))
   ORDER BY i.FestivalId, i.Id;
END //

-- Action: SAVE adds a festival (name and date required), UPDATE changes festival FestivalId,
-- GET lists the festivals (FestivalId: that one; inactive ones too) with their images.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetFestivaMaster(
  IN Action VARCHAR(20), IN FestivalId INT, IN FestivalName VARCHAR(200), IN FestivalDate VARCHAR(40), IN IsActive VARCHAR(10),
  IN CreatedBy INT, IN MonthName VARCHAR(20), IN AppAccessId VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(FestivalId, 0);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(FestivalName), '') = '' OR superadmin.ToDate(FestivalDate) IS NULL) THEN
    SET Rcode = 0, Rmessage = 'Festival name and date are required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.FestivalMaster (FestivalName, FestivalDate, MonthName, AppAccessId, IsActive, CreatedBy)
    VALUES (TRIM(FestivalName), superadmin.ToDate(FestivalDate), IFNULL(NULLIF(MonthName, ''), MONTHNAME(superadmin.ToDate(FestivalDate))),
            AppAccessId, IFNULL(superadmin.Flag(IsActive), 1), CreatedBy);
    SET vId = LAST_INSERT_ID(), Rmessage = 'Festival saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.FestivalMaster f WHERE f.FestivalId = vId) THEN
      SET Rcode = 0, Rmessage = 'Festival not found';
    ELSE
      UPDATE dbo.FestivalMaster f SET f.FestivalName = TRIM(FestivalName), f.FestivalDate = superadmin.ToDate(FestivalDate),
             f.MonthName = IFNULL(NULLIF(MonthName, ''), MONTHNAME(superadmin.ToDate(FestivalDate))),
             f.IsActive = IFNULL(superadmin.Flag(IsActive), f.IsActive)
       WHERE f.FestivalId = vId;
      SET Rmessage = 'Festival updated successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT f.FestivalId, f.FestivalName, DATE_FORMAT(f.FestivalDate, '%d-%m-%Y') AS FestivalDate, f.IsActive,
         IFNULL(f.MonthName, MONTHNAME(f.FestivalDate)) AS MName
    FROM dbo.FestivalMaster f
   WHERE (vId = 0 AND f.IsActive = 1) OR f.FestivalId = vId
   ORDER BY f.FestivalDate, f.FestivalId;
  CALL greeting.FestivalImageRows(vId, AppAccessId);
END //

-- Action: SAVE adds the images of FileList ([{itemNo, FilePath, FileType}]; FestivalImage when
-- the list is empty) to festival FestivalId / category CategoryId, UPDATE changes image Id,
-- DEACTIVE deactivates the images of IdList ('1,2'), GET lists the active images of the festival
-- (0: all) and category (empty: all). Each returns that list.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetFestivaImageMaster(
  IN Action VARCHAR(20), IN AppAccessId VARCHAR(50), IN FestivalId INT, IN CategoryId VARCHAR(20), IN Id INT, IN FileList LONGTEXT,
  IN FestivalImage VARCHAR(500), IN ImgLanguage VARCHAR(50), IN FileType VARCHAR(50), IN CreatedBy INT, IN IsActive VARCHAR(10),
  IN UploadType VARCHAR(50), IN IdList VARCHAR(2000), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT DEFAULT 0;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    INSERT INTO dbo.FestivalImage (FestivalId, CategoryId, FestivalImage, ImgLanguage, FileType, UploadType, AppAccessId, IsActive, CreatedBy, IpAddress)
    SELECT IFNULL(FestivalId, 0), superadmin.ToId(CategoryId), TRIM(t.FilePath), ImgLanguage, IFNULL(NULLIF(t.FileType, ''), FileType), UploadType,
           AppAccessId, IFNULL(superadmin.Flag(IsActive), 1), CreatedBy, ipAddress
      FROM JSON_TABLE(IFNULL(FileList, '[]'), '$[*]' COLUMNS (FilePath VARCHAR(500) PATH '$.FilePath', FileType VARCHAR(50) PATH '$.FileType')) t
     WHERE IFNULL(TRIM(t.FilePath), '') <> '';
    SET vCount = ROW_COUNT();
    IF vCount <= 0 AND IFNULL(TRIM(FestivalImage), '') <> '' THEN
      INSERT INTO dbo.FestivalImage (FestivalId, CategoryId, FestivalImage, ImgLanguage, FileType, UploadType, AppAccessId, IsActive, CreatedBy, IpAddress)
      VALUES (IFNULL(FestivalId, 0), superadmin.ToId(CategoryId), TRIM(FestivalImage), ImgLanguage, FileType, UploadType, AppAccessId,
              IFNULL(superadmin.Flag(IsActive), 1), CreatedBy, ipAddress);
      SET vCount = 1;
    END IF;
    IF vCount <= 0 THEN
      SET Rcode = 0, Rmessage = 'No image to save';
    ELSE
      SET Rmessage = CONCAT(vCount, ' image(s) saved');
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.FestivalImage i WHERE i.Id = Id) THEN
      SET Rcode = 0, Rmessage = 'Image not found';
    ELSE
      UPDATE dbo.FestivalImage i SET i.FestivalId = IFNULL(FestivalId, i.FestivalId), i.CategoryId = IFNULL(superadmin.ToId(CategoryId), i.CategoryId),
             i.FestivalImage = IFNULL(NULLIF(TRIM(FestivalImage), ''), i.FestivalImage), i.ImgLanguage = IFNULL(ImgLanguage, i.ImgLanguage),
             i.FileType = IFNULL(FileType, i.FileType), i.UploadType = IFNULL(UploadType, i.UploadType),
             i.IsActive = IFNULL(superadmin.Flag(IsActive), i.IsActive)
       WHERE i.Id = Id;
      SET Rmessage = 'Image updated successfully';
    END IF;
  ELSEIF Action = 'DEACTIVE' THEN
    UPDATE dbo.FestivalImage i SET i.IsActive = 0 WHERE FIND_IN_SET(i.Id, REPLACE(IFNULL(IdList, ''), ' ', '')) > 0;
    SET Rmessage = CONCAT(ROW_COUNT(), ' image(s) deactivated');
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT i.Id, i.FestivalId, f.FestivalName, i.FestivalImage, DATE_FORMAT(f.FestivalDate, '%d-%m-%Y') AS FestivalDate, i.FileType, i.IsActive,
         IFNULL(i.CreatedBy, 0) AS CreatedBy, i.CategoryId, c.CategoryName, i.ImgLanguage, p.Name, p.Designation, p.Institution, p.Photo,
         IFNULL(p.ProfileId, 0) AS ProfileId, AppAccessId AS AppAccessId, i.UploadType, DATE_FORMAT(i.CreatedOn, '%d-%m-%Y') AS UploadDate
    FROM dbo.FestivalImage i
    LEFT JOIN dbo.FestivalMaster f ON f.FestivalId = i.FestivalId
    LEFT JOIN dbo.ThoughtCategory c ON c.CategoryId = i.CategoryId
    LEFT JOIN examptc.ProfileTable p ON p.ProfileId = greeting.ProfileOf(AppAccessId)
   WHERE i.IsActive = 1 AND (IFNULL(FestivalId, 0) = 0 OR i.FestivalId = FestivalId)
     AND (superadmin.ToId(CategoryId) IS NULL OR i.CategoryId = superadmin.ToId(CategoryId))
   ORDER BY i.Id;
END //

-- ===== Greeting app: frames of a category (dbo.CategoryFrame) =====
CREATE OR REPLACE PROCEDURE greeting.FrameRows(IN pCategoryId INT, IN pUploadType VARCHAR(50), IN pCreatedBy VARCHAR(50), IN pIsActive INT)
BEGIN
  SELECT fr.FrameId, fr.FrameImage, fr.ImageSpace, fr.CategoryId, c.CategoryName, fr.IsActive, fr.CreatedBy, fr.CreatedOn, fr.IpAddress, fr.UploadType
    FROM dbo.CategoryFrame fr LEFT JOIN dbo.ThoughtCategory c ON c.CategoryId = fr.CategoryId
   WHERE fr.IsActive = IFNULL(pIsActive, 1) AND (IFNULL(pCategoryId, 0) = 0 OR fr.CategoryId = pCategoryId)
     AND (IFNULL(pUploadType, '') = '' OR fr.UploadType = pUploadType)
     AND (IFNULL(pCreatedBy, '') = '' OR fr.CreatedBy = pCreatedBy)
   ORDER BY fr.FrameId;
END //

-- Action: SAVE / SAVEWEBFRAME add the frames FrameImages ('a.png,b.png') to category CategoryId
-- (SAVEWEBFRAME as web frames), UPDATE changes frame FrameId, DELETE deactivates the frames
-- FrameIds ('1,2') of the category, REMOVE deactivates frame FrameId, GETCUSTOMFRAME lists the
-- category's frames that user CreatedBy uploaded, GET (and the others) the category's frames.
CREATE OR REPLACE PROCEDURE dbo.AddUpdategetCategoryFrame(
  IN Action VARCHAR(20), IN FrameId INT, IN FrameIds VARCHAR(2000), IN FrameImage VARCHAR(500), IN FrameImages VARCHAR(4000), IN CategoryId INT,
  IN ImageSpace VARCHAR(100), IN IsActive VARCHAR(10), IN CreatedBy VARCHAR(50), IN UpdatedOn VARCHAR(30), IN UpdatedBy VARCHAR(50),
  IN CreatedOn VARCHAR(30), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'SAVEWEBFRAME') THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.ThoughtCategory c WHERE c.CategoryId = CategoryId) OR IFNULL(TRIM(FrameImages), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Category and frame images are required';
    ELSE
      INSERT INTO dbo.CategoryFrame (CategoryId, FrameImage, ImageSpace, UploadType, IsActive, CreatedBy, IpAddress)
      SELECT CategoryId, TRIM(t.Img), ImageSpace, IF(Action = 'SAVEWEBFRAME', 'Web', 'App'), IFNULL(superadmin.Flag(IsActive), 1), CreatedBy, ipAddress
        FROM JSON_TABLE(CONCAT('["', REPLACE(REPLACE(TRIM(FrameImages), '"', ''), ',', '","'), '"]'), '$[*]' COLUMNS (Img VARCHAR(500) PATH '$')) t
       WHERE TRIM(t.Img) <> '';
      SET Rmessage = CONCAT(ROW_COUNT(), ' frame(s) saved');
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.CategoryFrame fr WHERE fr.FrameId = FrameId) THEN
      SET Rcode = 0, Rmessage = 'Frame not found';
    ELSE
      UPDATE dbo.CategoryFrame fr SET fr.FrameImage = IFNULL(NULLIF(TRIM(SUBSTRING_INDEX(FrameImages, ',', 1)), ''), fr.FrameImage),
             fr.CategoryId = IFNULL(NULLIF(CategoryId, 0), fr.CategoryId), fr.ImageSpace = ImageSpace,
             fr.IsActive = IFNULL(superadmin.Flag(IsActive), fr.IsActive), fr.UpdatedBy = UpdatedBy, fr.UpdatedOn = NOW()
       WHERE fr.FrameId = FrameId;
      SET Rmessage = 'Frame updated successfully';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.CategoryFrame fr SET fr.IsActive = 0, fr.UpdatedOn = NOW()
     WHERE FIND_IN_SET(fr.FrameId, REPLACE(IFNULL(FrameIds, ''), ' ', '')) > 0 AND (IFNULL(CategoryId, 0) = 0 OR fr.CategoryId = CategoryId);
    SET Rmessage = CONCAT(ROW_COUNT(), ' frame(s) deleted');
  ELSEIF Action = 'REMOVE' THEN
    UPDATE dbo.CategoryFrame fr SET fr.IsActive = 0, fr.UpdatedOn = NOW() WHERE fr.FrameId = FrameId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Frame not found'; ELSE SET Rmessage = 'Frame removed successfully'; END IF;
  ELSEIF Action NOT IN ('GET', 'GETCUSTOMFRAME') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL greeting.FrameRows(CategoryId, NULL, IF(Action = 'GETCUSTOMFRAME', IFNULL(CreatedBy, ''), NULL), 1);
END //

-- Action: CUSTOM adds the frames FrameImages of upload type UploadType to category CategoryId,
-- UPDATE changes frame FrameId, GET (and the others) lists the frames of the upload type and
-- category (0: all) in state IsActive (default active).
CREATE OR REPLACE PROCEDURE dbo.AddUpdategetCustomCategoryFrame(
  IN Action VARCHAR(20), IN FrameId INT, IN FrameImage VARCHAR(500), IN FrameImages VARCHAR(4000), IN CategoryId INT, IN ImageSpace VARCHAR(100),
  IN IsActive VARCHAR(10), IN UploadType VARCHAR(50), IN CreatedBy VARCHAR(50), IN UpdatedOn VARCHAR(30), IN UpdatedBy VARCHAR(50),
  IN CreatedOn VARCHAR(30), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'CUSTOM' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.ThoughtCategory c WHERE c.CategoryId = CategoryId) OR IFNULL(TRIM(FrameImages), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Category and frame images are required';
    ELSE
      INSERT INTO dbo.CategoryFrame (CategoryId, FrameImage, ImageSpace, UploadType, IsActive, CreatedBy, IpAddress)
      SELECT CategoryId, TRIM(t.Img), ImageSpace, UploadType, IFNULL(superadmin.Flag(IsActive), 1), CreatedBy, ipAddress
        FROM JSON_TABLE(CONCAT('["', REPLACE(REPLACE(TRIM(FrameImages), '"', ''), ',', '","'), '"]'), '$[*]' COLUMNS (Img VARCHAR(500) PATH '$')) t
       WHERE TRIM(t.Img) <> '';
      SET Rmessage = CONCAT(ROW_COUNT(), ' frame(s) saved');
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.CategoryFrame fr WHERE fr.FrameId = FrameId) THEN
      SET Rcode = 0, Rmessage = 'Frame not found';
    ELSE
      UPDATE dbo.CategoryFrame fr SET fr.FrameImage = IFNULL(NULLIF(TRIM(SUBSTRING_INDEX(FrameImages, ',', 1)), ''), fr.FrameImage),
             fr.CategoryId = IFNULL(NULLIF(CategoryId, 0), fr.CategoryId), fr.ImageSpace = ImageSpace, fr.UploadType = IFNULL(UploadType, fr.UploadType),
             fr.IsActive = IFNULL(superadmin.Flag(IsActive), fr.IsActive), fr.UpdatedBy = UpdatedBy, fr.UpdatedOn = NOW()
       WHERE fr.FrameId = FrameId;
      SET Rmessage = 'Frame updated successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  IF Action IN ('CUSTOM', 'UPDATE') THEN
    CALL greeting.FrameRows(CategoryId, UploadType, NULL, 1);
  ELSE
    CALL greeting.FrameRows(CategoryId, UploadType, NULL, IFNULL(superadmin.Flag(IsActive), 1));
  END IF;
END //

-- Action CUSTOMIMAGE: the images of upload type UploadType in state IsActive; CUSTOMFRAME: the
-- frames of that upload type and state.
CREATE OR REPLACE PROCEDURE greeting.CustomImage(IN Action VARCHAR(20), IN UploadType VARCHAR(50), IN IsActive INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'CUSTOMIMAGE' THEN
    SELECT i.Id, i.FestivalId, i.FestivalImage, IFNULL(i.CategoryId, 0) AS CategoryId, i.ImgLanguage, c.CategoryName, i.FileType, i.CreatedBy,
           i.IsActive, i.CreatedOn, i.UploadType
      FROM dbo.FestivalImage i LEFT JOIN dbo.ThoughtCategory c ON c.CategoryId = i.CategoryId
     WHERE i.UploadType = UploadType AND i.IsActive = IFNULL(IsActive, 1)
     ORDER BY i.Id;
  ELSEIF Action = 'CUSTOMFRAME' THEN
    CALL greeting.FrameRows(0, IFNULL(UploadType, ''), NULL, IFNULL(IsActive, 1));
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
    SELECT NULL AS Id FROM DUAL WHERE FALSE;
  END IF;
END //

-- ===== Greeting app: frames a branch uses (dbo.AssignCategoryFrame) =====
CREATE OR REPLACE PROCEDURE greeting.AssignFrameRows(IN pAssignFrameId INT, IN pBranchId INT)
BEGIN
  SELECT a.AssignFrameId, a.FrameCategoryId, a.SchoolId, sc.SchoolName AS CompanyName, a.BranchId, b.BranchName,
         fc.CategoryName AS FrameCategoryName, c.CategoryName, c.CategoryLogo, a.Title, a.SectionImage, a.ThanksCategoryId,
         tc.CategoryName AS ThanksCategoryName, tc.CategoryLogo AS ThanksCategoryLogo, a.CategoryId, a.IsActive, a.CreatedBy,
         a.CreatedOn, a.IpAddress
    FROM dbo.AssignCategoryFrame a
    LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = a.SchoolId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = a.BranchId
    LEFT JOIN dbo.ThoughtCategory fc ON fc.CategoryId = a.FrameCategoryId
    LEFT JOIN dbo.ThoughtCategory c ON c.CategoryId = a.CategoryId
    LEFT JOIN dbo.ThoughtCategory tc ON tc.CategoryId = a.ThanksCategoryId
   WHERE a.IsActive = 1 AND (IFNULL(pAssignFrameId, 0) = 0 OR a.AssignFrameId = pAssignFrameId)
     AND (IFNULL(pBranchId, 0) = 0 OR a.BranchId = pBranchId)
   ORDER BY a.AssignFrameId;
END //

-- Action: SAVE gives branch BranchId frame FrameId (branch and frame required), UPDATE changes
-- assignment AssignFrameId, REMOVE deactivates it; SAVE / UPDATE list the branch's frames, GET
-- and REMOVE every branch's.
CREATE OR REPLACE PROCEDURE dbo.AddUpdategetAssignCategoryFrame(
  IN Action VARCHAR(20), IN AssignFrameId INT, IN FrameId INT, IN SchoolId VARCHAR(20), IN BranchId VARCHAR(20), IN Title VARCHAR(200),
  IN SectionImage VARCHAR(500), IN ThanksCategoryId INT, IN FrameCategoryId VARCHAR(20), IN CategoryId VARCHAR(20), IN IsActive VARCHAR(10),
  IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (superadmin.ToId(BranchId) IS NULL OR NOT EXISTS (SELECT 1 FROM dbo.CategoryFrame fr WHERE fr.FrameId = FrameId)) THEN
    SET Rcode = 0, Rmessage = 'Branch and frame are required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.AssignCategoryFrame (FrameId, SchoolId, BranchId, Title, SectionImage, ThanksCategoryId, FrameCategoryId, CategoryId, IsActive, CreatedBy, IpAddress)
    VALUES (FrameId, IFNULL(superadmin.ToId(SchoolId), 0), superadmin.ToId(BranchId), Title, SectionImage, ThanksCategoryId,
            superadmin.ToId(FrameCategoryId), superadmin.ToId(CategoryId), IFNULL(superadmin.Flag(IsActive), 1), CreatedBy, ipAddress);
    SET Rmessage = 'Frame assigned successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.AssignCategoryFrame a SET a.FrameId = FrameId, a.SchoolId = IFNULL(superadmin.ToId(SchoolId), 0), a.BranchId = superadmin.ToId(BranchId),
           a.Title = Title, a.SectionImage = SectionImage, a.ThanksCategoryId = ThanksCategoryId, a.FrameCategoryId = superadmin.ToId(FrameCategoryId),
           a.CategoryId = superadmin.ToId(CategoryId), a.IsActive = IFNULL(superadmin.Flag(IsActive), a.IsActive)
     WHERE a.AssignFrameId = AssignFrameId;
    IF NOT EXISTS (SELECT 1 FROM dbo.AssignCategoryFrame a WHERE a.AssignFrameId = AssignFrameId) THEN
      SET Rcode = 0, Rmessage = 'Assignment not found';
    ELSE
      SET Rmessage = 'Assignment updated successfully';
    END IF;
  ELSEIF Action = 'REMOVE' THEN
    UPDATE dbo.AssignCategoryFrame a SET a.IsActive = 0 WHERE a.AssignFrameId = AssignFrameId AND a.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Assignment not found'; ELSE SET Rmessage = 'Frame removed successfully'; END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL greeting.AssignFrameRows(0, IF(Action IN ('SAVE', 'UPDATE'), superadmin.ToId(BranchId), 0));
END //

-- Action: SAVE keeps image ImagePath that user CreatedBy framed with assigned frame
-- AssignFrameId, CHANGESTATUS sets the state of image Id, GET lists the active images of the
-- user (0: all) in the branch, of frames of category CategoryId (0: all).
CREATE OR REPLACE PROCEDURE examptc.AddGetFramedImageHistory(
  IN Action VARCHAR(20), IN Id INT, IN CategoryId INT, IN AssignFrameId INT, IN ImagePath VARCHAR(500), IN IsActive INT, IN CreatedBy INT,
  IN SchoolId INT, IN BranchId INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.AssignCategoryFrame a WHERE a.AssignFrameId = AssignFrameId) OR IFNULL(TRIM(ImagePath), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Frame and image are required';
    ELSE
      INSERT INTO examptc.FramedImageHistory (AssignFrameId, ImagePath, SchoolId, BranchId, IsActive, CreatedBy, IpAddress)
      VALUES (AssignFrameId, TRIM(ImagePath), IFNULL(SchoolId, 0), BranchId, IFNULL(IsActive, 1), IFNULL(CreatedBy, 0), IpAddress);
      SET Rmessage = 'Framed image saved successfully';
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE examptc.FramedImageHistory h SET h.IsActive = IFNULL(IsActive, 0) WHERE h.Id = Id;
    IF NOT EXISTS (SELECT 1 FROM examptc.FramedImageHistory h WHERE h.Id = Id) THEN
      SET Rcode = 0, Rmessage = 'Framed image not found';
    ELSE
      SET Rmessage = 'Status changed successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT h.Id, h.AssignFrameId, a.Title, h.ImagePath, h.IsActive, h.SchoolId, h.BranchId, h.CreatedBy, h.CreatedOn
    FROM examptc.FramedImageHistory h JOIN dbo.AssignCategoryFrame a ON a.AssignFrameId = h.AssignFrameId
   WHERE h.IsActive = 1 AND h.BranchId = IFNULL(BranchId, 0) AND (IFNULL(CreatedBy, 0) = 0 OR h.CreatedBy = CreatedBy)
     AND (IFNULL(CategoryId, 0) = 0 OR a.CategoryId = CategoryId OR a.FrameCategoryId = CategoryId)
   ORDER BY h.Id DESC;
END //

-- ===== Greeting app: the categories a branch shows as trending thoughts / on its dashboard =====
-- Action: SAVE makes the categories of ThoughtCategoryList ([{itemNo, CategoryId, OrderNo}]) the
-- trending categories of branch BranchId in that order (UPDATE does the same with a list, and
-- without one drops assignment AssignCategoryId), GET lists the branch's categories; then the
-- active images of those categories.
CREATE OR REPLACE PROCEDURE dbo.AssignTrendingThoughtCategory(
  IN Action VARCHAR(20), IN ThoughtCategoryList LONGTEXT, IN AssignCategoryId INT, IN BranchId VARCHAR(20), IN CategoryId VARCHAR(20),
  IN OrderNo INT, IN IsActive INT, IN CreatedBy VARCHAR(50), IN CreatedOn INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT DEFAULT superadmin.ToId(BranchId);
  DECLARE vCount INT DEFAULT JSON_LENGTH(IFNULL(ThoughtCategoryList, '[]'));
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND vBranchId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Branch is required';
  ELSEIF Action = 'UPDATE' AND vCount = 0 THEN
    UPDATE dbo.AssignTrendingThoughtCategory a SET a.IsActive = 0 WHERE a.AssignCategoryId = AssignCategoryId AND a.BranchId = vBranchId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Assignment not found'; ELSE SET Rmessage = 'Category removed successfully'; END IF;
  ELSEIF Action IN ('SAVE', 'UPDATE') THEN
    UPDATE dbo.AssignTrendingThoughtCategory a SET a.IsActive = 0 WHERE a.BranchId = vBranchId AND a.IsActive = 1;
    INSERT INTO dbo.AssignTrendingThoughtCategory (BranchId, CategoryId, OrderNo, CreatedBy, IpAddress)
    SELECT vBranchId, c.CategoryId, IFNULL(superadmin.ToId(t.OrderNo), 0), CreatedBy, IpAddress
      FROM JSON_TABLE(ThoughtCategoryList, '$[*]' COLUMNS (CatId VARCHAR(20) PATH '$.CategoryId', OrderNo VARCHAR(20) PATH '$.OrderNo')) t
      JOIN dbo.ThoughtCategory c ON c.CategoryId = superadmin.ToId(t.CatId);
    SET Rmessage = 'Trending categories saved successfully';
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.AssignCategoryId, a.CategoryId, c.CategoryName, c.CategoryLogo, a.BranchId, a.OrderNo, a.IsActive, a.CreatedBy, a.IpAddress, a.CreatedOn
    FROM dbo.AssignTrendingThoughtCategory a JOIN dbo.ThoughtCategory c ON c.CategoryId = a.CategoryId
   WHERE a.BranchId = vBranchId AND a.IsActive = 1 ORDER BY a.OrderNo, a.AssignCategoryId;
  SELECT i.Id, i.ImgLanguage, i.CategoryId, i.FestivalImage, i.FileType, IFNULL(i.CreatedBy, 0) AS CreatedBy
    FROM dbo.FestivalImage i
   WHERE i.IsActive = 1 AND i.CategoryId IN (SELECT a.CategoryId FROM dbo.AssignTrendingThoughtCategory a WHERE a.BranchId = vBranchId AND a.IsActive = 1)
   ORDER BY i.Id;
END //

-- Action: SAVE / UPDATE make the categories of ThoughtCategoryList the dashboard trending
-- categories of branch BranchId (shown when IsShow is 1), DEACTIVATE drops assignment
-- AssignTrendingCategoryId, GET lists the branch's categories; then their active images.
CREATE OR REPLACE PROCEDURE dbo.AssignDashboardTrendingThoughtCategory(
  IN Action VARCHAR(20), IN ThoughtCategoryList LONGTEXT, IN AssignTrendingCategoryId INT, IN BranchId VARCHAR(20), IN CategoryId VARCHAR(20),
  IN OrderNo INT, IN IsActive VARCHAR(10), IN IsShow VARCHAR(10), IN CreatedBy VARCHAR(50), IN CreatedOn INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT DEFAULT superadmin.ToId(BranchId);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND vBranchId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Branch is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') THEN
    UPDATE dbo.AssignDashboardTrendingCategory a SET a.IsActive = 0 WHERE a.BranchId = vBranchId AND a.IsActive = 1;
    INSERT INTO dbo.AssignDashboardTrendingCategory (BranchId, CategoryId, OrderNo, IsShow, CreatedBy, IpAddress)
    SELECT vBranchId, c.CategoryId, IFNULL(superadmin.ToId(t.OrderNo), 0), IFNULL(superadmin.Flag(IsShow), 1), CreatedBy, IpAddress
      FROM JSON_TABLE(IFNULL(ThoughtCategoryList, '[]'), '$[*]' COLUMNS (CatId VARCHAR(20) PATH '$.CategoryId', OrderNo VARCHAR(20) PATH '$.OrderNo')) t
      JOIN dbo.ThoughtCategory c ON c.CategoryId = superadmin.ToId(t.CatId);
    SET Rmessage = 'Dashboard trending categories saved successfully';
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE dbo.AssignDashboardTrendingCategory a SET a.IsActive = 0
     WHERE a.AssignTrendingCategoryId = AssignTrendingCategoryId AND a.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Assignment not found'; ELSE SET Rmessage = 'Category deactivated successfully'; END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.AssignTrendingCategoryId, a.CategoryId, c.CategoryName, c.CategoryLogo, a.BranchId, a.OrderNo, a.IsShow, a.IsActive,
         a.CreatedBy, a.IpAddress, a.CreatedOn
    FROM dbo.AssignDashboardTrendingCategory a JOIN dbo.ThoughtCategory c ON c.CategoryId = a.CategoryId
   WHERE a.BranchId = IFNULL(vBranchId, 0) AND a.IsActive = 1 ORDER BY a.OrderNo, a.AssignTrendingCategoryId;
  SELECT i.Id, i.ImgLanguage, i.CategoryId, i.FestivalImage, i.FileType, IFNULL(i.CreatedBy, 0) AS CreatedBy
    FROM dbo.FestivalImage i
   WHERE i.IsActive = 1 AND i.CategoryId IN (SELECT a.CategoryId FROM dbo.AssignDashboardTrendingCategory a WHERE a.BranchId = IFNULL(vBranchId, 0) AND a.IsActive = 1)
   ORDER BY i.Id;
END //

-- ===== Greeting app: custom cards, their designs, condolence cards =====
-- Action: SAVE adds a card (name required), UPDATE changes card CustomCardId, DELETE
-- deactivates it, GET lists the active cards (CustomCardId: that one) with their design counts.
CREATE OR REPLACE PROCEDURE greeting.GreetingsCustomCard(
  IN Action VARCHAR(20), IN CustomCardId INT, IN BranchId INT, IN SchoolId INT, IN CustomCardName VARCHAR(200), IN CustomCardImage VARCHAR(500),
  IN IsActive INT, IN CreatedOn VARCHAR(30), IN CreatedBy VARCHAR(50), IN UpdatedOn VARCHAR(30), IN UpdatedBy VARCHAR(50), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(CustomCardId, 0);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(CustomCardName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Card name is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO greeting.CustomCard (BranchId, SchoolId, CustomCardName, CustomCardImage, IsActive, CreatedBy, IpAddress)
    VALUES (IFNULL(BranchId, 0), IFNULL(SchoolId, 0), TRIM(CustomCardName), CustomCardImage, IFNULL(IsActive, 1), CreatedBy, IpAddress);
    SET vId = 0, Rmessage = 'Custom card saved successfully';
  ELSEIF Action IN ('UPDATE', 'DELETE') THEN
    IF NOT EXISTS (SELECT 1 FROM greeting.CustomCard c WHERE c.CustomCardId = vId AND c.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Custom card not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE greeting.CustomCard c SET c.BranchId = IFNULL(BranchId, c.BranchId), c.SchoolId = IFNULL(SchoolId, c.SchoolId),
             c.CustomCardName = TRIM(CustomCardName), c.CustomCardImage = CustomCardImage, c.IsActive = IFNULL(IsActive, c.IsActive),
             c.UpdatedBy = UpdatedBy, c.UpdatedOn = NOW()
       WHERE c.CustomCardId = vId;
      SET Rmessage = 'Custom card updated successfully';
    ELSE
      UPDATE greeting.CustomCard c SET c.IsActive = 0, c.UpdatedOn = NOW() WHERE c.CustomCardId = vId;
      SET Rmessage = 'Custom card deleted successfully';
    END IF;
    SET vId = 0;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT c.CustomCardId, c.BranchId, c.SchoolId, c.CustomCardName, c.CustomCardImage, c.IsActive, c.CreatedOn, c.CreatedBy, c.UpdatedOn,
         c.UpdatedBy, c.IpAddress, (SELECT COUNT(*) FROM greeting.CustomCardImage d WHERE d.CustomCardId = c.CustomCardId AND d.IsActive = 1) AS DesignCount
    FROM greeting.CustomCard c
   WHERE c.IsActive = 1 AND (vId = 0 OR c.CustomCardId = vId)
   ORDER BY c.CustomCardName, c.CustomCardId;
END //

-- Action: SAVE adds the designs DesignImages ('a.png,b.png') to card CustomCardId (the card must
-- exist), UPDATE changes design DesignId, DELETE deactivates it, GET lists the card's active
-- designs (every card's when 0).
CREATE OR REPLACE PROCEDURE greeting.SaveUpdateGetCustomCardImage(
  IN Action VARCHAR(20), IN DesignId INT, IN SchoolId INT, IN BranchId INT, IN CustomCardId INT, IN DesignImage INT, IN DesignImages VARCHAR(4000),
  IN BackgroundDesignImage VARCHAR(500), IN CardDesignLanguge VARCHAR(50), IN FormIndex VARCHAR(20), IN IsActive INT, IN CreatedBy VARCHAR(50),
  IN CreatedOn VARCHAR(30), IN UpdatedBy VARCHAR(50), IN UpdatedOn VARCHAR(30), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM greeting.CustomCard c WHERE c.CustomCardId = CustomCardId AND c.IsActive = 1) OR IFNULL(TRIM(DesignImages), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Custom card and design image are required';
    ELSE
      INSERT INTO greeting.CustomCardImage (CustomCardId, SchoolId, BranchId, DesignImage, BackgroundDesignImage, CardDesignLanguge, FormIndex, CreatedBy, IpAddress)
      SELECT CustomCardId, IFNULL(SchoolId, 0), IFNULL(BranchId, 0), TRIM(t.Img), BackgroundDesignImage, CardDesignLanguge, FormIndex, CreatedBy, ipAddress
        FROM JSON_TABLE(CONCAT('["', REPLACE(REPLACE(TRIM(DesignImages), '"', ''), ',', '","'), '"]'), '$[*]' COLUMNS (Img VARCHAR(500) PATH '$')) t
       WHERE TRIM(t.Img) <> '';
      SET Rmessage = CONCAT(ROW_COUNT(), ' design(s) saved');
    END IF;
  ELSEIF Action IN ('UPDATE', 'DELETE') THEN
    IF NOT EXISTS (SELECT 1 FROM greeting.CustomCardImage d WHERE d.DesignId = DesignId AND d.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Design not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE greeting.CustomCardImage d SET d.DesignImage = IFNULL(NULLIF(TRIM(SUBSTRING_INDEX(DesignImages, ',', 1)), ''), d.DesignImage),
             d.BackgroundDesignImage = BackgroundDesignImage, d.CardDesignLanguge = CardDesignLanguge, d.FormIndex = FormIndex,
             d.CustomCardId = IFNULL(NULLIF(CustomCardId, 0), d.CustomCardId), d.UpdatedBy = UpdatedBy, d.UpdatedOn = NOW()
       WHERE d.DesignId = DesignId;
      SET Rmessage = 'Design updated successfully';
    ELSE
      UPDATE greeting.CustomCardImage d SET d.IsActive = 0, d.UpdatedOn = NOW() WHERE d.DesignId = DesignId;
      SET Rmessage = 'Design deleted successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT d.DesignId, d.SchoolId, d.BranchId, d.CustomCardId, d.DesignImage, c.CustomCardImage, c.CustomCardName, d.BackgroundDesignImage,
         d.CardDesignLanguge, d.FormIndex, d.IsActive, d.CreatedOn, d.IpAddress, d.UpdatedOn, d.UpdatedBy, d.CreatedBy
    FROM greeting.CustomCardImage d JOIN greeting.CustomCard c ON c.CustomCardId = d.CustomCardId
   WHERE d.IsActive = 1 AND (IFNULL(CustomCardId, 0) = 0 OR d.CustomCardId = CustomCardId)
   ORDER BY d.DesignId;
END //

-- Action: SAVE makes a condolence card of design DesignId (which must be a design of card
-- CustomCardId) for user CreatedBy, UPDATE changes card CondolenceId, DELETE deactivates it,
-- GET (and every action) lists the user's active condolence cards.
CREATE OR REPLACE PROCEDURE dbo.Sp_CondolenceFrameCategory(
  IN Action VARCHAR(20), IN CondolenceId INT, IN CustomCardId INT, IN DesignId INT, IN PersonName VARCHAR(200), IN PersonImage VARCHAR(500),
  IN DateOfBirth VARCHAR(30), IN DateOfDeath VARCHAR(30), IN CondolenceMessage VARCHAR(2000), IN FormIndex VARCHAR(20), IN DateOfCeremony VARCHAR(30),
  IN PrashadTime VARCHAR(30), IN PrayerTimeFrom VARCHAR(30), IN PrayerTimeTo VARCHAR(30), IN Place VARCHAR(300), IN Member1 VARCHAR(200),
  IN Member2 VARCHAR(200), IN Member3 VARCHAR(200), IN Member4 VARCHAR(200), IN Family1 VARCHAR(200), IN Family2 VARCHAR(200),
  IN Family3 VARCHAR(200), IN Family4 VARCHAR(200), IN Message VARCHAR(2000), IN Relation VARCHAR(100), IN IsActive INT, IN CreatedOn VARCHAR(30),
  IN CreatedBy VARCHAR(50), IN UpdatedOn VARCHAR(30), IN UpdatedBy VARCHAR(50), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vUser VARCHAR(50) DEFAULT CreatedBy;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(PersonName), '') = ''
       OR NOT EXISTS (SELECT 1 FROM greeting.CustomCardImage d WHERE d.DesignId = DesignId AND d.CustomCardId = CustomCardId)) THEN
    SET Rcode = 0, Rmessage = 'Person name and a design of the card are required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.CondolenceCategory (CustomCardId, DesignId, FormIndex, PersonName, PersonImage, DateOfBirth, DateOfDeath, CondolenceMessage,
           DateOfCeremony, PrashadTime, PrayerTimeFrom, PrayerTimeTo, Place, Member1, Member2, Member3, Member4, Family1, Family2, Family3,
           Family4, Message, Relation, CreatedBy, IpAddress)
    VALUES (CustomCardId, DesignId, FormIndex, TRIM(PersonName), PersonImage, DateOfBirth, DateOfDeath, CondolenceMessage, DateOfCeremony,
           PrashadTime, PrayerTimeFrom, PrayerTimeTo, Place, Member1, Member2, Member3, Member4, Family1, Family2, Family3, Family4, Message,
           Relation, CreatedBy, ipAddress);
    SET Rmessage = 'Condolence saved successfully';
  ELSEIF Action IN ('UPDATE', 'DELETE') THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.CondolenceCategory k WHERE k.CondolenceId = CondolenceId AND k.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Condolence not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE dbo.CondolenceCategory k SET k.CustomCardId = CustomCardId, k.DesignId = DesignId, k.FormIndex = FormIndex, k.PersonName = TRIM(PersonName),
             k.PersonImage = PersonImage, k.DateOfBirth = DateOfBirth, k.DateOfDeath = DateOfDeath, k.CondolenceMessage = CondolenceMessage,
             k.DateOfCeremony = DateOfCeremony, k.PrashadTime = PrashadTime, k.PrayerTimeFrom = PrayerTimeFrom, k.PrayerTimeTo = PrayerTimeTo,
             k.Place = Place, k.Member1 = Member1, k.Member2 = Member2, k.Member3 = Member3, k.Member4 = Member4, k.Family1 = Family1,
             k.Family2 = Family2, k.Family3 = Family3, k.Family4 = Family4, k.Message = Message, k.Relation = Relation,
             k.UpdatedBy = UpdatedBy, k.UpdatedOn = NOW()
       WHERE k.CondolenceId = CondolenceId;
      SET Rmessage = 'Condolence updated successfully';
    ELSE
      UPDATE dbo.CondolenceCategory k SET k.IsActive = 0, k.UpdatedOn = NOW() WHERE k.CondolenceId = CondolenceId;
      SET Rmessage = 'Condolence deleted successfully';
    END IF;
    SET vUser = IFNULL(vUser, (SELECT k.CreatedBy FROM dbo.CondolenceCategory k WHERE k.CondolenceId = CondolenceId));
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT k.CondolenceId, k.CustomCardId, k.DesignId, d.BackgroundDesignImage, d.CardDesignLanguge, d.DesignImage, k.FormIndex, k.PersonName,
         k.PersonImage, k.DateOfBirth, k.DateOfDeath, k.CondolenceMessage, k.DateOfCeremony, k.PrashadTime, k.PrayerTimeFrom, k.PrayerTimeTo,
         k.Place, k.Member1, k.Member2, k.Member3, k.Member4, k.Family1, k.Family2, k.Family3, k.Family4, k.Message, k.Relation, k.IsActive,
         k.CreatedOn, k.CreatedBy, k.IpAddress, k.UpdatedOn, k.UpdatedBy
    FROM dbo.CondolenceCategory k LEFT JOIN greeting.CustomCardImage d ON d.DesignId = k.DesignId
   WHERE k.IsActive = 1 AND (IFNULL(vUser, '') = '' OR k.CreatedBy = vUser)
   ORDER BY k.CondolenceId DESC;
END //

-- ===== Wishes groups and their members =====
-- Action: SAVE adds a group to branch BranchId (name required, unique in the branch), UPDATE
-- changes group GroupId, CHANGESTATUS sets its state, GET lists the branch's groups (active and
-- inactive) with their member and category counts.
CREATE OR REPLACE PROCEDURE examptc.AddUpdateGetWishesGroup(
  IN Action VARCHAR(20), IN BranchId INT, IN SchoolId INT, IN GroupId INT, IN GroupName VARCHAR(200), IN GroupImage VARCHAR(500),
  IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(GroupName), '') = '' OR IFNULL(BranchId, 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'Group name and branch are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM examptc.WishesGroup g WHERE g.BranchId = BranchId AND g.GroupName = TRIM(GroupName)
          AND g.GroupId <> IFNULL(GroupId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Group already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO examptc.WishesGroup (BranchId, SchoolId, GroupName, GroupImage, IsActive, CreatedBy, IPAddress)
    VALUES (BranchId, IFNULL(SchoolId, 0), TRIM(GroupName), GroupImage, IFNULL(IsActive, 1), IFNULL(CreatedBy, 0), IPAddress);
    SET Rmessage = 'Group saved successfully';
  ELSEIF Action IN ('UPDATE', 'CHANGESTATUS') THEN
    IF NOT EXISTS (SELECT 1 FROM examptc.WishesGroup g WHERE g.GroupId = GroupId AND g.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Group not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE examptc.WishesGroup g SET g.GroupName = TRIM(GroupName), g.GroupImage = GroupImage WHERE g.GroupId = GroupId;
      SET Rmessage = 'Group updated successfully';
    ELSE
      UPDATE examptc.WishesGroup g SET g.IsActive = IFNULL(IsActive, 0) WHERE g.GroupId = GroupId;
      SET Rmessage = 'Status changed successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT g.BranchId, g.SchoolId, g.GroupId, g.GroupName, g.GroupImage,
         (SELECT COUNT(DISTINCT m.CategoryId) FROM examptc.WishesMember m WHERE m.GroupId = g.GroupId AND m.IsActive = 1) AS TotalCategory,
         (SELECT COUNT(*) FROM examptc.WishesMember m WHERE m.GroupId = g.GroupId AND m.IsActive = 1) AS TotalMember,
         g.IsActive, g.CreatedOn, g.CreatedBy
    FROM examptc.WishesGroup g
   WHERE g.BranchId = IFNULL(BranchId, 0) AND (IFNULL(SchoolId, 0) = 0 OR g.SchoolId = SchoolId)
   ORDER BY g.GroupName, g.GroupId;
END //

-- Action: ADD / SAVE add the members of MemberList ([{SrNo, MemberName, MemberDate, MemberImage,
-- FramedImage}]) to group GroupId under category CategoryId, UPDATE replaces the group's members
-- of that category with the list, GET counts them.
CREATE OR REPLACE PROCEDURE examptc.AddUpdateGetWishesMembersMulti(
  IN Action VARCHAR(20), IN BranchId INT, IN SchoolId INT, IN GroupId INT, IN CategoryId INT, IN MemberList LONGTEXT, IN IsActive INT,
  IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM examptc.WishesGroup g WHERE g.GroupId = GroupId AND g.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Group not found';
  ELSEIF Action IN ('ADD', 'SAVE', 'UPDATE') THEN
    IF Action = 'UPDATE' THEN
      UPDATE examptc.WishesMember m SET m.IsActive = 0
       WHERE m.GroupId = GroupId AND IFNULL(m.CategoryId, 0) = IFNULL(CategoryId, 0) AND m.IsActive = 1;
    END IF;
    INSERT INTO examptc.WishesMember (GroupId, CategoryId, BranchId, SchoolId, SrNo, MemberName, MemberDate, MemberImage, FramedImage, IsActive, CreatedBy, IPAddress)
    SELECT GroupId, CategoryId, IFNULL(BranchId, 0), IFNULL(SchoolId, 0), IFNULL(superadmin.ToId(t.SrNo), 0), TRIM(t.MemberName), t.MemberDate,
           t.MemberImage, t.FramedImage, IFNULL(IsActive, 1), CreatedBy, IPAddress
      FROM JSON_TABLE(IFNULL(MemberList, '[]'), '$[*]' COLUMNS (SrNo VARCHAR(20) PATH '$.SrNo', MemberName VARCHAR(200) PATH '$.MemberName',
           MemberDate VARCHAR(30) PATH '$.MemberDate', MemberImage VARCHAR(500) PATH '$.MemberImage', FramedImage VARCHAR(500) PATH '$.FramedImage')) t
     WHERE IFNULL(TRIM(t.MemberName), '') <> '';
    SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' member(s) saved');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = CONCAT((SELECT COUNT(*) FROM examptc.WishesMember m WHERE m.GroupId = GroupId AND m.IsActive = 1
                                       AND (IFNULL(CategoryId, 0) = 0 OR m.CategoryId = CategoryId)), ' member(s)');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- ===== Greeting referral codes (greeting.TbReffer) =====
CREATE OR REPLACE PROCEDURE greeting.RefferRows(IN pBranchId INT, IN pCreatedBy VARCHAR(50), IN pRefferCode VARCHAR(50))
BEGIN
  SELECT r.RefferId, r.SchoolId, r.RefferBranchId, b.BranchName, r.RefferCode, r.HashTag, r.IsActive, r.CreatedBy, r.CreatedOn, r.UpdatedBy, r.UpdatedOn
    FROM greeting.TbReffer r LEFT JOIN dbo.BranchMaster b ON b.BranchId = r.RefferBranchId
   WHERE r.IsActive = 1 AND (IFNULL(pBranchId, 0) = 0 OR r.RefferBranchId = pBranchId)
     AND (IFNULL(pCreatedBy, '') = '' OR r.CreatedBy = pCreatedBy)
     AND (IFNULL(pRefferCode, '') = '' OR r.RefferCode = pRefferCode)
   ORDER BY r.RefferId;
END //

-- Action GET: the active referral codes of branch RefferBranchId (RefferCode given: the branch
-- of that code).
CREATE OR REPLACE PROCEDURE greeting.GreetingsTbReffer(
  IN Action VARCHAR(20), IN SchoolId INT, IN RefferBranchId INT, IN RefferId INT, IN RefferCode VARCHAR(50), IN HashTag VARCHAR(200),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
    CALL greeting.RefferRows(IF(IFNULL(RefferCode, '') = '', IFNULL(RefferBranchId, -1), 0), NULL, RefferCode);
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
    CALL greeting.RefferRows(-1, NULL, NULL);
  END IF;
END //

-- Action: SAVE adds a referral code to branch RefferBranchId (code required, unique), UPDATE
-- changes code RefferId, DELETE deactivates it, GET lists the branch's codes, GETBYUSER those
-- that user CreatedBy made.
CREATE OR REPLACE PROCEDURE greeting.GreetingsTbReffer_V1(
  IN Action VARCHAR(20), IN RefferId INT, IN RefferBranchId INT, IN SchoolId INT, IN RefferCode VARCHAR(50), IN HashTag VARCHAR(200),
  IN IsActive INT, IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(RefferCode), '') = '' OR IFNULL(RefferBranchId, 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'Referral code and branch are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM greeting.TbReffer r WHERE r.RefferCode = TRIM(RefferCode) AND r.IsActive = 1
          AND r.RefferId <> IFNULL(RefferId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Referral code already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO greeting.TbReffer (SchoolId, RefferBranchId, RefferCode, HashTag, IsActive, CreatedBy, IpAddress)
    VALUES (IFNULL(SchoolId, 0), RefferBranchId, TRIM(RefferCode), HashTag, IFNULL(IsActive, 1), CreatedBy, IpAddress);
    SET Rmessage = 'Referral code saved successfully';
  ELSEIF Action IN ('UPDATE', 'DELETE') THEN
    IF NOT EXISTS (SELECT 1 FROM greeting.TbReffer r WHERE r.RefferId = RefferId AND r.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Referral code not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE greeting.TbReffer r SET r.RefferBranchId = RefferBranchId, r.SchoolId = IFNULL(SchoolId, r.SchoolId), r.RefferCode = TRIM(RefferCode),
             r.HashTag = HashTag, r.IsActive = IFNULL(IsActive, r.IsActive), r.UpdatedBy = CreatedBy, r.UpdatedOn = NOW()
       WHERE r.RefferId = RefferId;
      SET Rmessage = 'Referral code updated successfully';
    ELSE
      UPDATE greeting.TbReffer r SET r.IsActive = 0, r.UpdatedOn = NOW() WHERE r.RefferId = RefferId;
      SET Rmessage = 'Referral code deleted successfully';
    END IF;
  ELSEIF Action NOT IN ('GET', 'GETBYUSER') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL greeting.RefferRows(IFNULL(RefferBranchId, -1), IF(Action = 'GETBYUSER', IFNULL(CreatedBy, ''), NULL), NULL);
END //

-- ===== Greeting app dashboard =====
-- The first pSets of: thought images in random order, the categories with their sub-category
-- counts, the festivals from today on, their images, the images of sub-categories, the images
-- of the "Ram Ram" categories, the images of the dashboard trending categories of the user's
-- branch; images carry the profile of user pAppAccessId.
CREATE OR REPLACE PROCEDURE greeting.DashboardSets(IN pSets INT, IN pAppAccessId VARCHAR(50))
BEGIN
  DECLARE vProfileId INT DEFAULT greeting.ProfileOf(pAppAccessId);
  DECLARE vBranchId INT DEFAULT (SELECT a.BrId FROM dbo.AppAccess a WHERE a.AppAccessId = superadmin.ToId(pAppAccessId));
  SELECT t.ThoughtId, t.ThoughtImage, t.FileType, t.IsActive, IFNULL(t.CreatedBy, 0) AS CreatedBy, IFNULL(p.ProfileId, 0) AS ProfileId,
         pAppAccessId AS AppAccessId, p.Name, p.Designation, p.Institution, p.Photo, t.ImgLanguage
    FROM dbo.ThoughtImage t LEFT JOIN examptc.ProfileTable p ON p.ProfileId = vProfileId
   WHERE t.IsActive = 1 ORDER BY RAND();
  SELECT c.CategoryId, c.CategoryName, c.CategoryLogo, c.AppAccessId, c.IsActive, IFNULL(c.CreatedBy, 0) AS CreatedBy, c.IpAddress, c.CreatedOn,
         (SELECT COUNT(*) FROM dbo.SubCategoryMaster sc WHERE sc.CategoryId = c.CategoryId AND sc.IsActive = 1) AS SubCategoryCount
    FROM dbo.ThoughtCategory c WHERE c.IsActive = 1 ORDER BY c.CategoryName;
  SELECT f.FestivalId, f.FestivalName, DATE_FORMAT(f.FestivalDate, '%d-%m-%Y') AS FestivalDate, f.IsActive,
         IFNULL(f.MonthName, MONTHNAME(f.FestivalDate)) AS MName
    FROM dbo.FestivalMaster f WHERE f.IsActive = 1 AND f.FestivalDate >= CURDATE() ORDER BY f.FestivalDate, f.FestivalId;
  SELECT i.Id, i.FestivalId, i.FestivalImage, i.FileType, IFNULL(i.CreatedBy, 0) AS CreatedBy, IFNULL(p.ProfileId, 0) AS ProfileId,
         pAppAccessId AS AppAccessId, p.Name, p.Designation, p.Institution, p.Photo
    FROM dbo.FestivalImage i JOIN dbo.FestivalMaster f ON f.FestivalId = i.FestivalId
    LEFT JOIN examptc.ProfileTable p ON p.ProfileId = vProfileId
   WHERE i.IsActive = 1 AND f.IsActive = 1 AND f.FestivalDate >= CURDATE() ORDER BY i.FestivalId, i.Id;
  IF pSets >= 5 THEN
    SELECT i.CategoryId, c.CategoryName, c.CategoryLogo, i.SubCategoryId, sc.SubCategoryName, i.Id, i.FestivalImage, i.FileType, i.ImgLanguage, i.UploadType
      FROM dbo.FestivalImage i JOIN dbo.SubCategoryMaster sc ON sc.SubCategoryId = i.SubCategoryId AND sc.IsActive = 1
      JOIN dbo.ThoughtCategory c ON c.CategoryId = sc.CategoryId
     WHERE i.IsActive = 1 ORDER BY sc.SubCategoryName, i.Id;
  END IF;
  IF pSets >= 6 THEN
    SELECT i.CategoryId, c.CategoryName, c.CategoryLogo, i.Id, i.FestivalImage, i.FileType, i.ImgLanguage, i.UploadType
      FROM dbo.FestivalImage i JOIN dbo.ThoughtCategory c ON c.CategoryId = i.CategoryId AND c.IsActive = 1
     WHERE i.IsActive = 1 AND REPLACE(c.CategoryName, ' ', '') LIKE 'RamRam%' ORDER BY i.Id;
  END IF;
  IF pSets >= 7 THEN
    SELECT i.CategoryId, c.CategoryName, c.CategoryLogo, i.Id, i.FestivalImage, i.FileType, i.ImgLanguage
      FROM dbo.AssignDashboardTrendingCategory a
      JOIN dbo.ThoughtCategory c ON c.CategoryId = a.CategoryId
      JOIN dbo.FestivalImage i ON i.CategoryId = a.CategoryId AND i.IsActive = 1
     WHERE a.BranchId = IFNULL(vBranchId, 0) AND a.IsActive = 1 AND a.IsShow = '1'
     ORDER BY a.OrderNo, i.Id;
  END IF;
END //

-- Action GET: the dashboard of user AppAccessId, all seven lists.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetGreetingAppDashBoard(
  IN Action VARCHAR(20), IN CreatedBy INT, IN AppAccessId VARCHAR(50), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN SET Rcode = 1, Rmessage = 'Success'; ELSE SET Rcode = 0, Rmessage = 'Unknown action'; END IF;
  CALL greeting.DashboardSets(7, AppAccessId);
END //

-- Action GET: the dashboard of user AppAccessId, the first four lists.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetGreetingAppDashBoard_V3(
  IN Action VARCHAR(20), IN CreatedBy INT, IN AppAccessId VARCHAR(50), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN SET Rcode = 1, Rmessage = 'Success'; ELSE SET Rcode = 0, Rmessage = 'Unknown action'; END IF;
  CALL greeting.DashboardSets(4, AppAccessId);
END //

-- Action GET: the dashboard of user AppAccessId, the first five lists.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetGreetingAppDashBoard_V4(
  IN Action VARCHAR(20), IN CreatedBy INT, IN AppAccessId VARCHAR(50), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN SET Rcode = 1, Rmessage = 'Success'; ELSE SET Rcode = 0, Rmessage = 'Unknown action'; END IF;
  CALL greeting.DashboardSets(5, AppAccessId);
END //

-- Action GET: the dashboard of user AppAccessId, the first five lists.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetGreetingAppDashBoard_V5(
  IN Action VARCHAR(20), IN CreatedBy INT, IN AppAccessId VARCHAR(50), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN SET Rcode = 1, Rmessage = 'Success'; ELSE SET Rcode = 0, Rmessage = 'Unknown action'; END IF;
  CALL greeting.DashboardSets(5, AppAccessId);
END //

-- Action GET: the dashboard of user AppAccessId, the first six lists.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetGreetingAppDashBoard_V6(
  IN Action VARCHAR(20), IN CreatedBy INT, IN AppAccessId VARCHAR(50), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN SET Rcode = 1, Rmessage = 'Success'; ELSE SET Rcode = 0, Rmessage = 'Unknown action'; END IF;
  CALL greeting.DashboardSets(6, AppAccessId);
END //

-- ===== Prizes (examptc.PriceTbl) =====
-- Action: SAVE adds a prize for pFor (name and type required), UPDATE changes prize PrizeId,
-- DEACTIVATE deactivates it, GET lists; each returns the active prizes of type PrizeType (all
-- when empty), and PrizeNote tells how many there are of which types.
CREATE OR REPLACE PROCEDURE examptc.PrizeTable(
  IN pFor VARCHAR(10), IN Action VARCHAR(20), IN PrizeId INT, IN ItemId INT, IN ReferCount INT, IN PrizeName VARCHAR(200), IN PrizeType VARCHAR(100),
  IN PrizePhoto VARCHAR(500), IN PrizeDate VARCHAR(30), IN PrizePosition VARCHAR(50), IN PrizeDescription VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500), OUT PrizeNote VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(PrizeName), '') = '' OR IFNULL(TRIM(PrizeType), '') = '') THEN
    SET Rcode = 0, Rmessage = 'Prize name and type are required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO examptc.PriceTbl (PrizeFor, ItemId, ReferCount, PrizeName, PrizeType, PrizePhoto, PrizeDate, PrizePosition, PrizeDescription)
    VALUES (pFor, ItemId, IFNULL(ReferCount, 0), TRIM(PrizeName), TRIM(PrizeType), PrizePhoto, superadmin.ToDate(PrizeDate), PrizePosition, PrizeDescription);
    SET Rmessage = 'Prize saved successfully';
  ELSEIF Action IN ('UPDATE', 'DEACTIVATE') THEN
    IF NOT EXISTS (SELECT 1 FROM examptc.PriceTbl t WHERE t.PrizeId = PrizeId AND t.PrizeFor = pFor AND t.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Prize not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE examptc.PriceTbl t SET t.ItemId = IFNULL(ItemId, t.ItemId), t.ReferCount = IFNULL(ReferCount, t.ReferCount), t.PrizeName = TRIM(PrizeName),
             t.PrizeType = TRIM(PrizeType), t.PrizePhoto = PrizePhoto, t.PrizeDate = superadmin.ToDate(PrizeDate), t.PrizePosition = PrizePosition,
             t.PrizeDescription = PrizeDescription
       WHERE t.PrizeId = PrizeId;
      SET Rmessage = 'Prize updated successfully';
    ELSE
      UPDATE examptc.PriceTbl t SET t.IsActive = 0 WHERE t.PrizeId = PrizeId;
      SET Rmessage = 'Prize deactivated successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT CONCAT(COUNT(*), ' prize(s): ', IFNULL(GROUP_CONCAT(DISTINCT t.PrizeType ORDER BY t.PrizeType SEPARATOR ', '), '')) INTO PrizeNote
    FROM examptc.PriceTbl t WHERE t.PrizeFor = pFor AND t.IsActive = 1 AND (IFNULL(PrizeType, '') = '' OR t.PrizeType = PrizeType);
  SELECT t.PrizeId, t.PrizeName, t.PrizeType, t.PrizePhoto, IFNULL(t.ItemId, 0) AS ItemId, it.ItemName, t.ReferCount,
         IFNULL(DATE_FORMAT(t.PrizeDate, '%Y-%m-%d'), '') AS PrizeDate, t.PrizePosition, t.PrizeDescription
    FROM examptc.PriceTbl t LEFT JOIN quiz.PrizeItem it ON it.ItemId = t.ItemId
   WHERE t.PrizeFor = pFor AND t.IsActive = 1 AND (IFNULL(PrizeType, '') = '' OR Action <> 'GET' OR t.PrizeType = PrizeType)
   ORDER BY t.PrizeType, t.PrizePosition, t.PrizeId;
END //

-- Quiz prizes (see examptc.PrizeTable). Action: SAVE, UPDATE, DEACTIVATE, GET.
CREATE OR REPLACE PROCEDURE examptc.GetPriceTblDetails(
  IN Action VARCHAR(20), IN PrizeId INT, IN PrizeName VARCHAR(200), IN PrizeType VARCHAR(100), IN PrizePhoto VARCHAR(500), IN PrizeDate VARCHAR(30),
  IN PrizePosition VARCHAR(50), IN PrizeDescription VARCHAR(1000), OUT Rcode INT, OUT Rmessage VARCHAR(500), OUT PrizeNote VARCHAR(500))
BEGIN
  CALL examptc.PrizeTable('Quiz', Action, PrizeId, NULL, NULL, PrizeName, PrizeType, PrizePhoto, PrizeDate, PrizePosition, PrizeDescription, Rcode, Rmessage, PrizeNote);
END //

-- Quiz prizes with their prize item ItemId (see examptc.PrizeTable). Action: SAVE, UPDATE, DEACTIVATE, GET.
CREATE OR REPLACE PROCEDURE examptc.GetPriceTblDetails_v2(
  IN Action VARCHAR(20), IN PrizeId INT, IN ItemId INT, IN PrizeName VARCHAR(200), IN PrizeType VARCHAR(100), IN PrizePhoto VARCHAR(500),
  IN PrizeDate VARCHAR(30), IN PrizePosition VARCHAR(50), IN PrizeDescription VARCHAR(1000), OUT Rcode INT, OUT Rmessage VARCHAR(500), OUT PrizeNote VARCHAR(500))
BEGIN
  CALL examptc.PrizeTable('Quiz', Action, PrizeId, ItemId, NULL, PrizeName, PrizeType, PrizePhoto, PrizeDate, PrizePosition, PrizeDescription, Rcode, Rmessage, PrizeNote);
END //

-- Refer prizes (see examptc.PrizeTable). Action: GET (SAVE, UPDATE, DEACTIVATE as well).
CREATE OR REPLACE PROCEDURE refer.GetReferPrizeDetails_V1(
  IN Action VARCHAR(20), IN PrizeId INT, IN PrizeName VARCHAR(200), IN PrizeType VARCHAR(100), IN PrizePhoto VARCHAR(500), IN PrizePosition VARCHAR(50),
  IN PrizeDescription VARCHAR(1000), OUT Rcode INT, OUT Rmessage VARCHAR(500), OUT PrizeNote VARCHAR(500))
BEGIN
  CALL examptc.PrizeTable('Refer', Action, PrizeId, NULL, NULL, PrizeName, PrizeType, PrizePhoto, NULL, PrizePosition, PrizeDescription, Rcode, Rmessage, PrizeNote);
END //

-- Refer prizes with their item and the number of referrals they need (see examptc.PrizeTable).
-- Action: SAVE, GET (UPDATE, DEACTIVATE as well).
CREATE OR REPLACE PROCEDURE refer.GetReferPrizeDetails_V2(
  IN Action VARCHAR(20), IN PrizeId INT, IN ItemId INT, IN ReferCount INT, IN PrizeName VARCHAR(200), IN PrizeType VARCHAR(100), IN PrizePhoto VARCHAR(500),
  IN PrizePosition VARCHAR(50), IN PrizeDescription VARCHAR(1000), OUT Rcode INT, OUT Rmessage VARCHAR(500), OUT PrizeNote VARCHAR(500))
BEGIN
  CALL examptc.PrizeTable('Refer', Action, PrizeId, ItemId, ReferCount, PrizeName, PrizeType, PrizePhoto, NULL, PrizePosition, PrizeDescription, Rcode, Rmessage, PrizeNote);
END //

-- ===== Quiz prize hand-over (quiz.PrizeDistribution) =====
-- The prizes given to distributors, filtered by: assignment, student, distributor user (and
-- the student's branch), hand-over state (0 pending, 1 taken), OTP and a date range (the
-- distribution date while pending, the hand-over date once taken).
CREATE OR REPLACE PROCEDURE quiz.PrizeRows(IN pAssignId INT, IN pStudentId INT, IN pAppAccessId INT, IN pBranchId INT, IN pTaken INT,
  IN pOTP INT, IN pFrom VARCHAR(30), IN pTo VARCHAR(30))
BEGIN
  SELECT d.AssignId, d.DistributorId, s.StudentName AS studentName, d.StudentId, s.MobileNo1 AS mobileno1, s.FatherName AS fatherName,
         s.MotherName AS motherName, c.ClassName AS className, IFNULL(s.ClassId, 0) AS classId, se.SectionName AS sectionName,
         IFNULL(s.SectionId, 0) AS sectionId, r.Position AS position, IFNULL(d.PrizeOTP, 0) AS prizeOTP, e.ExamName AS examName,
         DATE_FORMAT(e.ExamStartDate, '%d-%m-%Y') AS examDate, it.ItemName AS prizeName, it.PrizePhoto AS prizePhoto, ds.Name AS name,
         ds.ContactPerson AS contactPerson, ds.ContactNo AS contactNo, ds.Address AS address, ds.Location AS location,
         DATE_FORMAT(d.DistributionDate, '%d-%m-%Y') AS prizeDistributionDate, d.PrizeTakenStatus AS prizeTakenStatus,
         DATE_FORMAT(d.P_Taken_Date, '%d-%m-%Y') AS P_Taken_Date, TIME_FORMAT(d.P_Taken_Time, '%H:%i') AS P_Taken_Time,
         b.DisplayBranchName AS displaybranchname, d.P_TakenPhoto, d.Remarks
    FROM quiz.PrizeDistribution d
    JOIN dbo.StudentMaster s ON s.StudentMasterId = d.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN quiz.QuizResult r ON r.ResultId = d.ResultId
    LEFT JOIN dbo.ExamMaster e ON e.ExamId = r.ExamId
    LEFT JOIN quiz.PrizeItem it ON it.ItemId = d.ItemId
    LEFT JOIN quiz.PrizeDistributor ds ON ds.Id = d.DistributorId
   WHERE (pAssignId IS NULL OR d.AssignId = pAssignId)
     AND (pStudentId IS NULL OR d.StudentId = pStudentId)
     AND (pAppAccessId IS NULL OR ds.AppAccessId = pAppAccessId)
     AND (IFNULL(pBranchId, 0) = 0 OR s.BranchId = pBranchId)
     AND (pTaken IS NULL OR (d.PrizeTakenStatus = 'Taken') = (pTaken = 1))
     AND (pOTP IS NULL OR d.PrizeOTP = pOTP)
     AND (superadmin.ToDate(pFrom) IS NULL OR IF(d.PrizeTakenStatus = 'Taken', d.P_Taken_Date, d.DistributionDate) >= superadmin.ToDate(pFrom))
     AND (superadmin.ToDate(pTo) IS NULL OR IF(d.PrizeTakenStatus = 'Taken', d.P_Taken_Date, d.DistributionDate) <= superadmin.ToDate(pTo))
   ORDER BY d.AssignId;
END //

-- The pending prize whose winner showed OTP to distributor user AppAccessId.
CREATE OR REPLACE PROCEDURE quiz.GetDetailsAfterResultOTPVerify(
  IN OTP INT, IN SchoolId INT, IN BranchId INT, IN AppAccessId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF EXISTS (SELECT 1 FROM quiz.PrizeDistribution d JOIN quiz.PrizeDistributor ds ON ds.Id = d.DistributorId
              WHERE d.PrizeOTP = OTP AND ds.AppAccessId = AppAccessId AND d.PrizeTakenStatus <> 'Taken') THEN
    SET Rcode = 1, Rmessage = 'OTP verified';
    CALL quiz.PrizeRows(NULL, NULL, AppAccessId, BranchId, 0, OTP, NULL, NULL);
  ELSE
    SET Rcode = 0, Rmessage = 'Invalid OTP';
    CALL quiz.PrizeRows(-1, NULL, NULL, NULL, NULL, NULL, NULL, NULL);
  END IF;
END //

-- Distributor user AppAccessId hands over prize AssignId (photo Photo): it is marked taken now.
CREATE OR REPLACE PROCEDURE quiz.FinalPrizeDistributionStatus(IN AssignId INT, IN Photo VARCHAR(500), IN AppAccessId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE quiz.PrizeDistribution d JOIN quiz.PrizeDistributor ds ON ds.Id = d.DistributorId
     SET d.PrizeTakenStatus = 'Taken', d.P_Taken_Date = CURDATE(), d.P_Taken_Time = CURTIME(), d.P_TakenPhoto = Photo
   WHERE d.AssignId = AssignId AND ds.AppAccessId = AppAccessId AND d.PrizeTakenStatus <> 'Taken';
  IF ROW_COUNT() = 0 THEN
    SET Rcode = 0, Rmessage = 'Prize not found or already taken';
  ELSE
    SET Rcode = 1, Rmessage = 'Prize distributed successfully';
  END IF;
  CALL quiz.PrizeRows(IF(Rcode = 1, AssignId, -1), NULL, NULL, NULL, NULL, NULL, NULL, NULL);
END //

-- The prizes of student StudentId; each pending prize gets the OTP the student shows.
CREATE OR REPLACE PROCEDURE quiz.GetPrizeDetailsforPrize(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE quiz.PrizeDistribution d SET d.PrizeOTP = FLOOR(100000 + RAND() * 900000)
   WHERE d.StudentId = StudentId AND d.PrizeOTP IS NULL AND d.PrizeTakenStatus <> 'Taken';
  SET Rcode = 1, Rmessage = 'Success';
  CALL quiz.PrizeRows(NULL, StudentId, NULL, NULL, NULL, NULL, NULL, NULL);
END //

-- The prizes distributor user AppAccessId handed over between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE quiz.PrizeDistributionHistory(
  IN BranchId INT, IN AppAccessId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL quiz.PrizeRows(NULL, NULL, AppAccessId, BranchId, 1, NULL, FromDate, ToDate);
END //

-- The prizes distributor user AppAccessId still has to hand over (distribution date between
-- FromDate and ToDate).
CREATE OR REPLACE PROCEDURE quiz.GetListForPrizeDistribution(
  IN BranchId INT, IN AppAccessId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL quiz.PrizeRows(NULL, NULL, AppAccessId, BranchId, 0, NULL, FromDate, ToDate);
END //

-- ===== Refer prize hand-over (refer.ReferPrizeDistribution of refer.ReferWinner) =====
CREATE OR REPLACE PROCEDURE refer.ReferPrizeRows(IN pAssignId INT, IN pStudentId INT, IN pAppAccessId INT, IN pBranchId INT, IN pTaken INT,
  IN pFrom VARCHAR(30), IN pTo VARCHAR(30))
BEGIN
  SELECT d.AssignId, d.DistributorId, s.StudentName AS studentName, d.StudentId, s.MobileNo1 AS mobileno1, s.FatherName AS fatherName,
         s.MotherName AS motherName, c.ClassName AS className, IFNULL(s.ClassId, 0) AS classId, se.SectionName AS sectionName,
         IFNULL(s.SectionId, 0) AS sectionId, w.Position AS position, IFNULL(d.PrizeOTP, 0) AS prizeOTP, w.ExamName AS examName,
         DATE_FORMAT(w.ExamDate, '%d-%m-%Y') AS examDate, w.PrizeName AS prizeName, w.PrizePhoto AS prizePhoto, ds.Name AS name,
         ds.ContactPerson AS contactPerson, ds.ContactNo AS contactNo, ds.Address AS address, ds.Location AS location,
         DATE_FORMAT(d.DistributionDate, '%d-%m-%Y') AS prizeDistributionDate, d.PrizeTakenStatus AS prizeTakenStatus,
         DATE_FORMAT(d.P_Taken_Date, '%d-%m-%Y') AS P_Taken_Date, TIME_FORMAT(d.P_Taken_Time, '%H:%i') AS P_Taken_Time,
         b.DisplayBranchName AS displaybranchname, d.P_TakenPhoto, d.Remarks
    FROM refer.ReferPrizeDistribution d
    JOIN refer.ReferWinner w ON w.ReferWinnerId = d.ResultId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = d.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN refer.ReferPrizeDistributor ds ON ds.Id = d.DistributorId
   WHERE (pAssignId IS NULL OR d.AssignId = pAssignId)
     AND (pStudentId IS NULL OR d.StudentId = pStudentId)
     AND (pAppAccessId IS NULL OR ds.AppAccessId = pAppAccessId)
     AND (IFNULL(pBranchId, 0) = 0 OR s.BranchId = pBranchId)
     AND (pTaken IS NULL OR (d.PrizeTakenStatus = 'Taken') = (pTaken = 1))
     AND (superadmin.ToDate(pFrom) IS NULL OR IF(d.PrizeTakenStatus = 'Taken', d.P_Taken_Date, d.DistributionDate) >= superadmin.ToDate(pFrom))
     AND (superadmin.ToDate(pTo) IS NULL OR IF(d.PrizeTakenStatus = 'Taken', d.P_Taken_Date, d.DistributionDate) <= superadmin.ToDate(pTo))
   ORDER BY d.AssignId;
END //

-- The refer prizes distributor user AppAccessId still has to hand over.
CREATE OR REPLACE PROCEDURE refer.GetListForReferPrizeDistribution(
  IN BranchId INT, IN AppAccessId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL refer.ReferPrizeRows(NULL, NULL, AppAccessId, BranchId, 0, FromDate, ToDate);
END //

-- Distributor user AppAccessId hands over refer prize AssignId (photos Photo and WinnerImage);
-- the winner's prize is marked distributed.
CREATE OR REPLACE PROCEDURE refer.FinalReferPrizeDistributionStatus(
  IN AssignId INT, IN Photo VARCHAR(500), IN WinnerImage VARCHAR(500), IN AppAccessId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE refer.ReferPrizeDistribution d JOIN refer.ReferPrizeDistributor ds ON ds.Id = d.DistributorId
     SET d.PrizeTakenStatus = 'Taken', d.P_Taken_Date = CURDATE(), d.P_Taken_Time = CURTIME(), d.P_TakenPhoto = Photo, d.WinnerImage = WinnerImage
   WHERE d.AssignId = AssignId AND ds.AppAccessId = AppAccessId AND d.PrizeTakenStatus <> 'Taken';
  IF ROW_COUNT() = 0 THEN
    SET Rcode = 0, Rmessage = 'Prize not found or already taken';
  ELSE
    UPDATE refer.ReferWinner w JOIN refer.ReferPrizeDistribution d ON d.ResultId = w.ReferWinnerId
       SET w.PrizeDistributed = 1 WHERE d.AssignId = AssignId;
    SET Rcode = 1, Rmessage = 'Prize distributed successfully';
  END IF;
  CALL refer.ReferPrizeRows(IF(Rcode = 1, AssignId, -1), NULL, NULL, NULL, NULL, NULL, NULL);
END //

-- The refer prizes distributor user AppAccessId handed over between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE refer.ReferPrizeDistributionHistory(
  IN BranchId INT, IN AppAccessId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL refer.ReferPrizeRows(NULL, NULL, AppAccessId, BranchId, 1, FromDate, ToDate);
END //

-- The refer prizes of student StudentId; each pending prize gets the OTP the student shows.
CREATE OR REPLACE PROCEDURE refer.GetReferPrizeDetailsforPrize(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE refer.ReferPrizeDistribution d SET d.PrizeOTP = FLOOR(100000 + RAND() * 900000)
   WHERE d.StudentId = StudentId AND d.PrizeOTP IS NULL AND d.PrizeTakenStatus <> 'Taken';
  SET Rcode = 1, Rmessage = 'Success';
  CALL refer.ReferPrizeRows(NULL, StudentId, NULL, NULL, NULL, NULL, NULL);
END //

DELIMITER ;
