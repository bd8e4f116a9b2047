-- Bizz: shops, offer categories, offers, advertisements and their click counts; the quiz app's
-- menus, prize distributors and prize distribution (quiz/refer schemas).

-- A parent (the app user's family); the app logins (AppAccessId) of the parents' app are
-- dbo.AppAccess (Common.sql).
CREATE TABLE IF NOT EXISTS dbo.ParentMaster (
  ParentId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NULL,
  FatherName VARCHAR(200) NULL,
  MotherName VARCHAR(200) NULL,
  AddressLine1 VARCHAR(300) NULL,
  AddressLine2 VARCHAR(300) NULL,
  MobileNo1 VARCHAR(20) NULL,
  MobileNo2 VARCHAR(20) NULL,
  CityId INT NULL
);

CREATE TABLE IF NOT EXISTS bizz.Category (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY,
  CategoryName VARCHAR(200) NOT NULL,
  Image VARCHAR(500) NULL,
  `Rank` INT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy BIGINT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL,
  UpdatedOn DATETIME NULL
);

CREATE TABLE IF NOT EXISTS bizz.Shop (
  ShopId INT AUTO_INCREMENT PRIMARY KEY,
  ShopName VARCHAR(200) NOT NULL,
  ShopImage VARCHAR(500) NULL,
  Address VARCHAR(500) NULL,
  CityId INT NULL,
  Website VARCHAR(300) NULL,
  MobileNo1 VARCHAR(20) NULL,
  MobileNo2 VARCHAR(20) NULL,
  Email VARCHAR(200) NULL,
  LocationLink VARCHAR(500) NULL,
  IpAddress VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy BIGINT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL,
  UpdatedOn DATETIME NULL
);

CREATE TABLE IF NOT EXISTS bizz.Offer (
  OfferId INT AUTO_INCREMENT PRIMARY KEY,
  CategoryId INT NOT NULL,
  ShopId INT NOT NULL,
  Title VARCHAR(300) NOT NULL,
  Description TEXT NULL,
  Image VARCHAR(500) NULL,
  OfferLink VARCHAR(500) NULL,
  StartDate DATE NULL,
  EndDate DATE NULL,
  `Rank` INT NOT NULL DEFAULT 0,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy BIGINT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL,
  UpdatedOn DATETIME NULL
);

CREATE TABLE IF NOT EXISTS bizz.OfferClick (
  ClickId INT AUTO_INCREMENT PRIMARY KEY,
  OfferId INT NOT NULL,
  AppAccessId INT NULL,
  AppId INT NULL,
  IpAddress VARCHAR(50) NULL,
  ClickOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS bizz.Advertisement (
  AdvId INT AUTO_INCREMENT PRIMARY KEY,
  ShopId INT NOT NULL,
  AdvTitle VARCHAR(300) NULL,
  ImagePath VARCHAR(500) NULL,
  Link VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy BIGINT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL,
  UpdatedOn DATETIME NULL
);

-- An advertisement shown on a page of a branch's app. AfterQuestionCount > 0: a full-screen
-- (pop-up) advertisement shown after that many quiz questions; otherwise a corner one.
CREATE TABLE IF NOT EXISTS bizz.AssignedAdvertisement (
  AssignId INT AUTO_INCREMENT PRIMARY KEY,
  AdvId INT NOT NULL,
  BranchId INT NOT NULL,
  PageName VARCHAR(200) NULL,
  Position INT NOT NULL DEFAULT 0,
  StartDate DATE NULL,
  EndDate DATE NULL,
  AfterQuestionCount INT NOT NULL DEFAULT 0,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy BIGINT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL,
  UpdatedOn DATETIME NULL
);

CREATE TABLE IF NOT EXISTS bizz.AdvertiseClick (
  ClickId INT AUTO_INCREMENT PRIMARY KEY,
  AssignAdvId INT NOT NULL,
  AppAccessId INT NULL,
  AppId INT NULL,
  IpAddress VARCHAR(50) NULL,
  ClickOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS quiz.QuizMenu (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MenuName VARCHAR(200) NOT NULL,
  MenuIcon VARCHAR(500) NULL,
  MenuUrl VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS quiz.AssignQuizMenu (
  AssignId INT AUTO_INCREMENT PRIMARY KEY,
  MenuId INT NOT NULL,
  SchoolId INT NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy BIGINT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL,
  UpdatedOn DATETIME NULL
);

CREATE TABLE IF NOT EXISTS quiz.PrizeDistributor (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  AppAccessId INT NULL,
  Name VARCHAR(200) NOT NULL,
  ContactNo VARCHAR(20) NULL,
  ContactPerson VARCHAR(200) NULL,
  Address VARCHAR(500) NULL,
  Location VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS refer.ReferPrizeDistributor (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  AppAccessId INT NULL,
  Name VARCHAR(200) NOT NULL,
  ContactNo VARCHAR(20) NULL,
  ContactPerson VARCHAR(200) NULL,
  Address VARCHAR(500) NULL,
  Location VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Prize items; the quiz exams (dbo.ExamMaster) and the students' results (quiz.QuizResult, a prize
-- won at a position) are in Common.sql.
CREATE TABLE IF NOT EXISTS quiz.PrizeItem (
  ItemId INT AUTO_INCREMENT PRIMARY KEY,
  ItemName VARCHAR(200) NOT NULL,
  PrizePhoto VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS quiz.PrizeDistribution (
  AssignId INT AUTO_INCREMENT PRIMARY KEY,
  ResultId INT NOT NULL,
  StudentId INT NOT NULL,
  PrizeId INT NOT NULL,
  ItemId INT NOT NULL,
  DistributorId INT NOT NULL,
  DistributionDate DATE NULL,
  Remarks VARCHAR(500) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //
-- Offers with their category, shop, city and state, as the offer lists read them.
CREATE OR REPLACE VIEW bizz.OfferDetail AS
  SELECT o.OfferId, o.CategoryId, c.CategoryName AS Category, o.Title, o.Description, o.Image, o.OfferLink,
         DATE_FORMAT(o.StartDate, '%d-%m-%Y') AS StartDate, DATE_FORMAT(o.EndDate, '%d-%m-%Y') AS EndDate,
         o.StartDate AS StartOn, o.EndDate AS EndOn, o.`Rank`, o.ShopId, s.ShopName, s.ShopImage,
         s.MobileNo1, s.MobileNo2, s.Email, s.LocationLink, s.Address, IFNULL(s.CityId, 0) AS CityId,
         ci.CityName AS City, IFNULL(ci.StateMasterId, 0) AS StateId, st.StateName, s.Website, o.IsActive
    FROM bizz.Offer o
    JOIN bizz.Category c ON c.CategoryId = o.CategoryId
    JOIN bizz.Shop s ON s.ShopId = o.ShopId
    LEFT JOIN dbo.CityMaster ci ON ci.CityId = s.CityId
    LEFT JOIN dbo.StateMaster st ON st.StateMasterId = ci.StateMasterId //

-- Action: SAVE adds an offer, UPDATE changes OfferId, DEACTIVATE switches OfferId off, GET lists
-- the active offers (of CategoryId when given; with AppId, the app's view: only those running today).
CREATE OR REPLACE PROCEDURE bizz.AddGetUpdateOffers(
  IN Action VARCHAR(20), IN OfferId INT, IN AppId INT, IN CategoryId INT, IN Title VARCHAR(300),
  IN Description TEXT, IN Image VARCHAR(500), IN OfferLink VARCHAR(500), IN ShopId INT,
  IN StartDate DATE, IN EndDate DATE, IN CreatedBy BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT OfferId;
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(Title, '') = ''
      OR NOT EXISTS (SELECT 1 FROM bizz.Category c WHERE c.CategoryId = CategoryId AND c.IsActive = 1)
      OR NOT EXISTS (SELECT 1 FROM bizz.Shop s WHERE s.ShopId = ShopId AND s.IsActive = 1)) THEN
    SET Rcode = 0, Rmessage = 'Title, an active category and an active shop are required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO bizz.Offer (CategoryId, ShopId, Title, Description, Image, OfferLink, StartDate, EndDate, `Rank`, CreatedBy)
    VALUES (CategoryId, ShopId, Title, Description, Image, OfferLink, StartDate, EndDate,
            (SELECT COUNT(*) + 1 FROM bizz.Offer o WHERE o.CategoryId = CategoryId), CreatedBy);
    SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Offer saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE bizz.Offer o
       SET o.CategoryId = CategoryId, o.ShopId = ShopId, o.Title = Title, o.Description = Description,
           o.Image = IFNULL(Image, o.Image), o.OfferLink = OfferLink, o.StartDate = StartDate, o.EndDate = EndDate,
           o.UpdatedBy = CreatedBy, o.UpdatedOn = NOW()
     WHERE o.OfferId = vId AND o.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Offer updated successfully', 'Offer not found');
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE bizz.Offer o SET o.IsActive = 0, o.UpdatedBy = CreatedBy, o.UpdatedOn = NOW()
     WHERE o.OfferId = vId AND o.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Offer deactivated successfully', 'Offer not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT d.OfferId, d.CategoryId, d.Category, d.Title, d.Description, d.Image, d.OfferLink, d.StartDate, d.EndDate,
         d.`Rank`, d.ShopId, d.ShopName, d.ShopImage, d.MobileNo1, d.MobileNo2, d.Email, d.LocationLink, d.Address,
         d.CityId, d.City, d.StateId, d.StateName, d.Website
    FROM bizz.OfferDetail d
   WHERE d.IsActive = 1
     AND ((Action = 'GET' AND (IFNULL(CategoryId, 0) = 0 OR d.CategoryId = CategoryId)
           AND (IFNULL(AppId, 0) = 0 OR CURDATE() BETWEEN IFNULL(d.StartOn, CURDATE()) AND IFNULL(d.EndOn, CURDATE())))
          OR (Action IN ('SAVE', 'UPDATE') AND d.OfferId = vId))
   ORDER BY d.CategoryId, d.`Rank`, d.OfferId;
END //

-- Action: SAVE adds a category (name in CategoryName), UPDATE changes CategoryId, DEACTIVATE
-- switches it off, GET lists the active categories with the count of their active offers.
CREATE OR REPLACE PROCEDURE bizz.AddGetUpdateBizzCategory(
  IN Action VARCHAR(20), IN CategoryId INT, IN CategoryName VARCHAR(200), IN Image VARCHAR(500),
  IN CreatedBy BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT CategoryId;
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(CategoryName, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Category name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM bizz.Category c WHERE c.CategoryName = CategoryName
          AND c.IsActive = 1 AND c.CategoryId <> IFNULL(vId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Category already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO bizz.Category (CategoryName, Image, `Rank`, CreatedBy)
    VALUES (CategoryName, Image, (SELECT COUNT(*) + 1 FROM bizz.Category c), CreatedBy);
    SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Category saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE bizz.Category c SET c.CategoryName = CategoryName, c.Image = IFNULL(Image, c.Image),
           c.UpdatedBy = CreatedBy, c.UpdatedOn = NOW()
     WHERE c.CategoryId = vId AND c.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Category updated successfully', 'Category not found');
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE bizz.Category c SET c.IsActive = 0, c.UpdatedBy = CreatedBy, c.UpdatedOn = NOW()
     WHERE c.CategoryId = vId AND c.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Category deactivated successfully', 'Category not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT c.CategoryId, c.CategoryName, c.Image AS CategoryImage, c.`Rank`,
         (SELECT COUNT(*) FROM bizz.Offer o WHERE o.CategoryId = c.CategoryId AND o.IsActive = 1) AS OfferCount
    FROM bizz.Category c
   WHERE c.IsActive = 1 AND (Action = 'GET' OR (Action IN ('SAVE', 'UPDATE') AND c.CategoryId = vId))
   ORDER BY c.`Rank`, c.CategoryId;
END //

-- Action: SAVE records a click of OfferId by the app user AppAccessId.
CREATE OR REPLACE PROCEDURE bizz.AddOfferClickCount(
  IN Action VARCHAR(20), IN OfferId INT, IN AppAccessId INT, IN AppId INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF NOT EXISTS (SELECT 1 FROM bizz.Offer o WHERE o.OfferId = OfferId AND o.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Offer not found';
  ELSE
    INSERT INTO bizz.OfferClick (OfferId, AppAccessId, AppId, IpAddress) VALUES (OfferId, AppAccessId, AppId, IpAddress);
    SET Rcode = 1, Rmessage = 'Click saved successfully';
  END IF;
END //

-- Action: SAVE adds a shop, UPDATE changes ShopId, DEACTIVATE switches it off, GET lists the
-- active shops with the count of their active offers.
CREATE OR REPLACE PROCEDURE bizz.AddGetUpdateShops(
  IN Action VARCHAR(20), IN ShopId INT, IN ShopName VARCHAR(200), IN ShopImage VARCHAR(500),
  IN Address VARCHAR(500), IN CityId BIGINT, IN Website VARCHAR(300), IN MobileNo1 VARCHAR(20),
  IN MobileNo2 VARCHAR(20), IN Email VARCHAR(200), IN LocationLink VARCHAR(500), IN IpAddress VARCHAR(50),
  IN CreatedBy BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT ShopId;
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(ShopName, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Shop name is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO bizz.Shop (ShopName, ShopImage, Address, CityId, Website, MobileNo1, MobileNo2, Email, LocationLink, IpAddress, CreatedBy)
    VALUES (ShopName, ShopImage, Address, CityId, Website, MobileNo1, MobileNo2, Email, LocationLink, IpAddress, CreatedBy);
    SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Shop saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE bizz.Shop s
       SET s.ShopName = ShopName, s.ShopImage = IFNULL(ShopImage, s.ShopImage), s.Address = Address, s.CityId = CityId,
           s.Website = Website, s.MobileNo1 = MobileNo1, s.MobileNo2 = MobileNo2, s.Email = Email,
           s.LocationLink = LocationLink, s.IpAddress = IpAddress, s.UpdatedBy = CreatedBy, s.UpdatedOn = NOW()
     WHERE s.ShopId = vId AND s.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Shop updated successfully', 'Shop not found');
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE bizz.Shop s SET s.IsActive = 0, s.UpdatedBy = CreatedBy, s.UpdatedOn = NOW() WHERE s.ShopId = vId AND s.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Shop deactivated successfully', 'Shop not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT s.ShopId, s.ShopName, s.ShopImage, s.Address, s.Website, s.MobileNo1, s.MobileNo2,
         IFNULL(s.CityId, 0) AS CityId, ci.CityName AS City, IFNULL(ci.StateMasterId, 0) AS StateId, st.StateName,
         s.Email AS email, s.LocationLink,
         (SELECT COUNT(*) FROM bizz.Offer o WHERE o.ShopId = s.ShopId AND o.IsActive = 1) AS OfferCount
    FROM bizz.Shop s
    LEFT JOIN dbo.CityMaster ci ON ci.CityId = s.CityId
    LEFT JOIN dbo.StateMaster st ON st.StateMasterId = ci.StateMasterId
   WHERE s.IsActive = 1 AND (Action = 'GET' OR (Action IN ('SAVE', 'UPDATE') AND s.ShopId = vId))
   ORDER BY s.ShopId;
END //

-- Action: SAVE adds an advertisement of ShopId, UPDATE changes AdvId, DEACTIVATE switches it
-- off, GET lists the active advertisements (of ShopId when given).
CREATE OR REPLACE PROCEDURE bizz.AddGetUpdateAdvertisement(
  IN Action VARCHAR(20), IN ShopId INT, IN AdvId INT, IN AdvTitle VARCHAR(300), IN Link VARCHAR(500),
  IN ImagePath VARCHAR(500), IN CreatedBy BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT AdvId;
  IF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM bizz.Shop s WHERE s.ShopId = ShopId AND s.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Shop not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO bizz.Advertisement (ShopId, AdvTitle, ImagePath, Link, CreatedBy) VALUES (ShopId, AdvTitle, ImagePath, Link, CreatedBy);
    SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Advertisement saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE bizz.Advertisement a
       SET a.ShopId = ShopId, a.AdvTitle = AdvTitle, a.ImagePath = IFNULL(ImagePath, a.ImagePath), a.Link = Link,
           a.UpdatedBy = CreatedBy, a.UpdatedOn = NOW()
     WHERE a.AdvId = vId AND a.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Advertisement updated successfully', 'Advertisement not found');
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE bizz.Advertisement a SET a.IsActive = 0, a.UpdatedBy = CreatedBy, a.UpdatedOn = NOW() WHERE a.AdvId = vId AND a.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Advertisement deactivated successfully', 'Advertisement not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT a.AdvId, a.AdvTitle, a.ShopId, s.ShopName, s.ShopImage, a.ImagePath AS imagepath, a.Link AS link
    FROM bizz.Advertisement a JOIN bizz.Shop s ON s.ShopId = a.ShopId
   WHERE a.IsActive = 1
     AND ((Action = 'GET' AND (IFNULL(ShopId, 0) = 0 OR a.ShopId = ShopId))
          OR (Action IN ('SAVE', 'UPDATE') AND a.AdvId = vId))
   ORDER BY a.AdvId;
END //

-- The assigned advertisements with what the lists read.
CREATE OR REPLACE VIEW bizz.AssignedAdvertisementDetail AS
  SELECT aa.AssignId, aa.AdvId, aa.PageName, DATE_FORMAT(aa.StartDate, '%d-%m-%Y') AS StartDate,
         DATE_FORMAT(aa.EndDate, '%d-%m-%Y') AS EndDate, aa.StartDate AS StartOn, aa.EndDate AS EndOn, aa.BranchId,
         SUBSTRING_INDEX(a.ImagePath, '/', -1) AS FileName,
         IF(LOCATE('.', a.ImagePath) > 0, SUBSTRING_INDEX(a.ImagePath, '.', -1), '') AS FileExtension,
         a.Link, a.ImagePath, aa.Position, a.ShopId, aa.AfterQuestionCount, aa.IsActive
    FROM bizz.AssignedAdvertisement aa JOIN bizz.Advertisement a ON a.AdvId = aa.AdvId //

-- Action: SAVE assigns the advertisements in tvp ([{AdvId, Position}]) to PageName of BranchId
-- from StartDate to EndDate, UPDATE changes AssignId (page, dates, position; AdvId from tvp),
-- DEACTIVATE switches AssignId off, GET lists BranchId's (and PageName's) assignments; with AppId,
-- the app's view, only those running today. Tables: corner ones, then full-screen ones.
CREATE OR REPLACE PROCEDURE bizz.AddGetUpdateAssignedAdvertisement(
  IN Action VARCHAR(20), IN AssignId INT, IN AppId INT, IN BranchId INT, IN PageName VARCHAR(200),
  IN Position INT, IN StartDate DATE, IN EndDate DATE, IN CreatedBy BIGINT, IN tvp JSON,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    INSERT INTO bizz.AssignedAdvertisement (AdvId, BranchId, PageName, Position, StartDate, EndDate, CreatedBy)
    SELECT t.AdvId, BranchId, PageName, IFNULL(t.Position, IFNULL(Position, 0)), StartDate, EndDate, CreatedBy
      FROM JSON_TABLE(IFNULL(tvp, '[]'), '$[*]' COLUMNS (AdvId INT PATH '$.AdvId', Position INT PATH '$.Position')) t
      JOIN bizz.Advertisement a ON a.AdvId = t.AdvId AND a.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Advertisement assigned successfully', 'No advertisement to assign');
  ELSEIF Action = 'UPDATE' THEN
    UPDATE bizz.AssignedAdvertisement aa
       SET aa.AdvId = IFNULL((SELECT t.AdvId FROM JSON_TABLE(IFNULL(tvp, '[]'), '$[*]' COLUMNS (AdvId INT PATH '$.AdvId')) t LIMIT 1), aa.AdvId),
           aa.PageName = IFNULL(PageName, aa.PageName), aa.Position = IFNULL(Position, aa.Position),
           aa.StartDate = StartDate, aa.EndDate = EndDate, aa.UpdatedBy = CreatedBy, aa.UpdatedOn = NOW()
     WHERE aa.AssignId = AssignId AND aa.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Assignment updated successfully', 'Assignment not found');
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE bizz.AssignedAdvertisement aa SET aa.IsActive = 0, aa.UpdatedOn = NOW() WHERE aa.AssignId = AssignId AND aa.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Assignment deactivated successfully', 'Assignment not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT d.AssignId, d.AdvId, d.PageName, d.StartDate, d.EndDate, d.BranchId, d.FileName, d.FileExtension, d.Link,
         d.ImagePath, d.Position, d.ShopId
    FROM bizz.AssignedAdvertisementDetail d
   WHERE d.IsActive = 1 AND d.AfterQuestionCount = 0 AND d.BranchId = BranchId
     AND (IFNULL(PageName, '') = '' OR d.PageName = PageName)
     AND (IFNULL(AppId, 0) = 0 OR CURDATE() BETWEEN IFNULL(d.StartOn, CURDATE()) AND IFNULL(d.EndOn, CURDATE()))
   ORDER BY d.Position, d.AssignId;
  SELECT d.AssignId, d.AdvId, d.PageName, d.StartDate, d.EndDate, d.BranchId, d.FileName, d.FileExtension, d.Link,
         d.ImagePath, d.Position, d.ShopId, d.AfterQuestionCount
    FROM bizz.AssignedAdvertisementDetail d
   WHERE d.IsActive = 1 AND d.AfterQuestionCount > 0 AND d.BranchId = BranchId
     AND (IFNULL(PageName, '') = '' OR d.PageName = PageName)
     AND (IFNULL(AppId, 0) = 0 OR CURDATE() BETWEEN IFNULL(d.StartOn, CURDATE()) AND IFNULL(d.EndOn, CURDATE()))
   ORDER BY d.Position, d.AssignId;
END //

-- Action: SAVE assigns AdvId as a full-screen advertisement after AfterQuestion questions to each
-- branch of BranchId (a comma-separated list), UPDATE changes AssignId, DEACTIVATE switches it
-- off, GET lists the full-screen assignments (of the listed branches, AdvId and PageName when given).
CREATE OR REPLACE PROCEDURE bizz.AllAssignAdvertisement(
  IN Action VARCHAR(20), IN AssignId INT, IN BranchId VARCHAR(1000), IN AdvId INT, IN Position INT,
  IN PageName VARCHAR(200), IN StartDate DATE, IN EndDate DATE, IN CreatedBy BIGINT, IN AfterQuestion INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT AssignId;
  DECLARE vList VARCHAR(1000) DEFAULT REPLACE(IFNULL(BranchId, ''), ' ', '');
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(AfterQuestion, 0) <= 0
      OR NOT EXISTS (SELECT 1 FROM bizz.Advertisement a WHERE a.AdvId = AdvId AND a.IsActive = 1)) THEN
    SET Rcode = 0, Rmessage = 'An active advertisement and a question count above 0 are required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO bizz.AssignedAdvertisement (AdvId, BranchId, PageName, Position, StartDate, EndDate, AfterQuestionCount, CreatedBy)
    SELECT AdvId, b.BranchId, PageName, IFNULL(Position, 0), StartDate, EndDate, AfterQuestion, CreatedBy
      FROM dbo.BranchMaster b WHERE FIND_IN_SET(b.BranchId, vList) > 0;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Advertisement assigned successfully', 'No branch to assign');
  ELSEIF Action = 'UPDATE' THEN
    UPDATE bizz.AssignedAdvertisement aa
       SET aa.AdvId = AdvId, aa.PageName = IFNULL(PageName, aa.PageName), aa.Position = IFNULL(Position, aa.Position),
           aa.StartDate = StartDate, aa.EndDate = EndDate, aa.AfterQuestionCount = AfterQuestion,
           aa.UpdatedBy = CreatedBy, aa.UpdatedOn = NOW()
     WHERE aa.AssignId = vId AND aa.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Assignment updated successfully', 'Assignment not found');
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE bizz.AssignedAdvertisement aa SET aa.IsActive = 0, aa.UpdatedOn = NOW() WHERE aa.AssignId = vId AND aa.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Assignment deactivated successfully', 'Assignment not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT d.AssignId, d.AdvId, d.PageName, d.StartDate, d.EndDate, d.BranchId, d.FileName, d.FileExtension, d.Link,
         d.ImagePath, d.Position, d.ShopId, d.AfterQuestionCount
    FROM bizz.AssignedAdvertisementDetail d
   WHERE d.IsActive = 1 AND d.AfterQuestionCount > 0
     AND (vList = '' OR FIND_IN_SET(d.BranchId, vList) > 0)
     AND (IFNULL(AdvId, 0) = 0 OR d.AdvId = AdvId)
     AND (IFNULL(PageName, '') = '' OR d.PageName = PageName)
   ORDER BY d.AssignId;
END //

-- Action: SAVE records a click of the assigned advertisement AssignAdvId by AppAccessId.
CREATE OR REPLACE PROCEDURE bizz.AddAdvertiseClickCount(
  IN Action VARCHAR(20), IN AssignAdvId INT, IN AppAccessId INT, IN AppId INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF NOT EXISTS (SELECT 1 FROM bizz.AssignedAdvertisement aa WHERE aa.AssignId = AssignAdvId AND aa.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Advertisement not found';
  ELSE
    INSERT INTO bizz.AdvertiseClick (AssignAdvId, AppAccessId, AppId, IpAddress) VALUES (AssignAdvId, AppAccessId, AppId, IpAddress);
    SET Rcode = 1, Rmessage = 'Click saved successfully';
  END IF;
END //

-- Action: ALL counts the clicks of each offer (of ShopId when given) between FromDate and ToDate;
-- DATEWISE counts OfferId's clicks day by day, then gives the offer; SELECTEDDATE counts OfferId's
-- clicks on Date by app user.
CREATE OR REPLACE PROCEDURE bizz.GetOfferClicksCountReport(
  IN Action VARCHAR(20), IN FromDate DATE, IN ToDate DATE, IN OfferId INT, IN ShopId INT, IN Date DATE,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'ALL' THEN
    SELECT o.OfferId, COUNT(*) AS ClickCount, o.Title AS OfferTitle, o.Description AS OfferDescription,
           o.Image AS OfferImage, o.OfferLink, o.ShopId, s.ShopName, s.ShopImage
      FROM bizz.OfferClick k JOIN bizz.Offer o ON o.OfferId = k.OfferId JOIN bizz.Shop s ON s.ShopId = o.ShopId
     WHERE (IFNULL(ShopId, 0) = 0 OR o.ShopId = ShopId)
       AND (FromDate IS NULL OR DATE(k.ClickOn) >= FromDate) AND (ToDate IS NULL OR DATE(k.ClickOn) <= ToDate)
     GROUP BY o.OfferId, o.Title, o.Description, o.Image, o.OfferLink, o.ShopId, s.ShopName, s.ShopImage
     ORDER BY ClickCount DESC, o.OfferId;
  ELSEIF Action = 'DATEWISE' THEN
    SELECT k.OfferId, DATE_FORMAT(DATE(k.ClickOn), '%d-%m-%Y') AS Date, COUNT(*) AS ClickCount
      FROM bizz.OfferClick k
     WHERE k.OfferId = OfferId
       AND (FromDate IS NULL OR DATE(k.ClickOn) >= FromDate) AND (ToDate IS NULL OR DATE(k.ClickOn) <= ToDate)
     GROUP BY k.OfferId, DATE(k.ClickOn) ORDER BY DATE(k.ClickOn);
    SELECT d.OfferId, d.CategoryId, d.Category, d.Title, d.Description, d.Image, d.OfferLink, d.StartDate, d.EndDate,
           d.`Rank`, d.ShopId, d.ShopName, d.ShopImage, d.MobileNo1, d.MobileNo2, d.Email, d.LocationLink, d.Address,
           d.CityId, d.City, d.StateId, d.StateName, d.Website
      FROM bizz.OfferDetail d WHERE d.OfferId = OfferId;
  ELSEIF Action = 'SELECTEDDATE' THEN
    SELECT DATE_FORMAT(Date, '%d-%m-%Y') AS Date, ap.AppAccessDisplayName, k.AppAccessId, COUNT(*) AS ClickCount,
           IFNULL(ap.ParentId, 0) AS ParentId,
           (SELECT COUNT(*) FROM dbo.StudentMaster sm WHERE sm.ParentId = ap.ParentId) AS Children,
           p.FatherName, p.MotherName
      FROM bizz.OfferClick k
      LEFT JOIN dbo.AppAccess ap ON ap.AppAccessId = k.AppAccessId
      LEFT JOIN dbo.ParentMaster p ON p.ParentId = ap.ParentId
     WHERE k.OfferId = OfferId AND DATE(k.ClickOn) = Date
     GROUP BY k.AppAccessId, ap.AppAccessDisplayName, ap.ParentId, p.FatherName, p.MotherName
     ORDER BY k.AppAccessId;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
    SELECT NULL AS OfferId FROM DUAL WHERE FALSE;
  END IF;
END //

-- Action: ADV_WISE counts the clicks of each advertisement (of ShopId when given) by branch
-- between FromDate and ToDate; APPACCESSID_WISE counts AdvId's clicks by app user; DATEWISE
-- counts AdvId's clicks by AppaccessId day by day.
CREATE OR REPLACE PROCEDURE bizz.GetAdvertisementsClickCountReport(
  IN Action VARCHAR(20), IN FromDate DATE, IN ToDate DATE, IN AdvId INT, IN ShopId INT, IN AppaccessId BIGINT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'ADV_WISE' THEN
    SELECT aa.BranchId, COUNT(*) AS ClickCount, a.AdvId, a.ImagePath AS AdvImage, a.Link, a.ShopId, s.ShopName,
           s.MobileNo1, s.MobileNo2, s.Email, s.Website
      FROM bizz.AdvertiseClick k
      JOIN bizz.AssignedAdvertisement aa ON aa.AssignId = k.AssignAdvId
      JOIN bizz.Advertisement a ON a.AdvId = aa.AdvId JOIN bizz.Shop s ON s.ShopId = a.ShopId
     WHERE (IFNULL(ShopId, 0) = 0 OR a.ShopId = ShopId)
       AND (FromDate IS NULL OR DATE(k.ClickOn) >= FromDate) AND (ToDate IS NULL OR DATE(k.ClickOn) <= ToDate)
     GROUP BY aa.BranchId, a.AdvId, a.ImagePath, a.Link, a.ShopId, s.ShopName, s.MobileNo1, s.MobileNo2, s.Email, s.Website
     ORDER BY a.AdvId, aa.BranchId;
  ELSEIF Action = 'APPACCESSID_WISE' THEN
    SELECT a.ShopId, a.AdvId, k.AppAccessId AS AppaccessId, IFNULL(ap.ParentId, 0) AS ParentId, COUNT(*) AS ClickCount,
           p.FatherName, p.MotherName, (SELECT COUNT(*) FROM dbo.StudentMaster sm WHERE sm.ParentId = ap.ParentId) AS Children,
           p.AddressLine1, p.AddressLine2, p.MobileNo1, p.MobileNo2, IFNULL(p.CityId, 0) AS CityId, ci.CityName AS City,
           IFNULL(ci.StateMasterId, 0) AS StateId, st.StateName AS State
      FROM bizz.AdvertiseClick k
      JOIN bizz.AssignedAdvertisement aa ON aa.AssignId = k.AssignAdvId
      JOIN bizz.Advertisement a ON a.AdvId = aa.AdvId
      LEFT JOIN dbo.AppAccess ap ON ap.AppAccessId = k.AppAccessId
      LEFT JOIN dbo.ParentMaster p ON p.ParentId = ap.ParentId
      LEFT JOIN dbo.CityMaster ci ON ci.CityId = p.CityId
      LEFT JOIN dbo.StateMaster st ON st.StateMasterId = ci.StateMasterId
     WHERE a.AdvId = AdvId
       AND (FromDate IS NULL OR DATE(k.ClickOn) >= FromDate) AND (ToDate IS NULL OR DATE(k.ClickOn) <= ToDate)
     GROUP BY a.ShopId, a.AdvId, k.AppAccessId, ap.ParentId, p.FatherName, p.MotherName, p.AddressLine1, p.AddressLine2,
              p.MobileNo1, p.MobileNo2, p.CityId, ci.CityName, ci.StateMasterId, st.StateName
     ORDER BY k.AppAccessId;
  ELSEIF Action = 'DATEWISE' THEN
    SELECT DATE_FORMAT(DATE(k.ClickOn), '%d-%m-%Y') AS Date, k.AppAccessId, COUNT(*) AS ClickCount,
           IFNULL(ap.ParentId, 0) AS ParentId, aa.AdvId
      FROM bizz.AdvertiseClick k
      JOIN bizz.AssignedAdvertisement aa ON aa.AssignId = k.AssignAdvId
      LEFT JOIN dbo.AppAccess ap ON ap.AppAccessId = k.AppAccessId
     WHERE aa.AdvId = AdvId AND k.AppAccessId = AppaccessId
       AND (FromDate IS NULL OR DATE(k.ClickOn) >= FromDate) AND (ToDate IS NULL OR DATE(k.ClickOn) <= ToDate)
     GROUP BY DATE(k.ClickOn), k.AppAccessId, ap.ParentId, aa.AdvId
     ORDER BY DATE(k.ClickOn);
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
    SELECT NULL AS AdvId FROM DUAL WHERE FALSE;
  END IF;
END //

-- Action: any (the caller sends its own); counts the clicks of each active advertisement (of
-- ShopId when given) between FromDate and ToDate, advertisements without clicks with 0.
CREATE OR REPLACE PROCEDURE bizz.GetAdvertisementClickCount(
  IN Action VARCHAR(20), IN FromDate DATE, IN ToDate DATE, IN ShopId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT a.AdvId, a.AdvTitle, a.ImagePath, a.Link, a.ShopId, s.ShopName, s.ShopImage,
         (SELECT COUNT(*) FROM bizz.AdvertiseClick k JOIN bizz.AssignedAdvertisement aa ON aa.AssignId = k.AssignAdvId
           WHERE aa.AdvId = a.AdvId
             AND (FromDate IS NULL OR DATE(k.ClickOn) >= FromDate) AND (ToDate IS NULL OR DATE(k.ClickOn) <= ToDate)) AS ClickCount
    FROM bizz.Advertisement a JOIN bizz.Shop s ON s.ShopId = a.ShopId
   WHERE a.IsActive = 1 AND (IFNULL(ShopId, 0) = 0 OR a.ShopId = ShopId)
   ORDER BY ClickCount DESC, a.AdvId;
END //

-- Action: SAVE assigns the menus in MenuTvp ([{MenuId, SchoolId}]) to the schools (branches),
-- DEACTIVATE switches off the assignments AssignIds (comma-separated), GET lists the active
-- assignments (of SchoolId when given).
CREATE OR REPLACE PROCEDURE quiz.sp_AssignQuizMenus(
  IN Action VARCHAR(20), IN AssignIds VARCHAR(1000), IN SchoolId INT, IN MenuTvp JSON, IN CreatedBy BIGINT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    INSERT INTO quiz.AssignQuizMenu (MenuId, SchoolId, CreatedBy)
    SELECT DISTINCT t.MenuId, t.SchoolId, CreatedBy
      FROM JSON_TABLE(IFNULL(MenuTvp, '[]'), '$[*]' COLUMNS (MenuId INT PATH '$.MenuId', SchoolId INT PATH '$.SchoolId')) t
      JOIN quiz.QuizMenu m ON m.Id = t.MenuId AND m.IsActive = 1
     WHERE NOT EXISTS (SELECT 1 FROM quiz.AssignQuizMenu q WHERE q.MenuId = t.MenuId AND q.SchoolId = t.SchoolId AND q.IsActive = 1);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Menu assigned successfully', 'Menu already assigned');
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE quiz.AssignQuizMenu q SET q.IsActive = 0, q.UpdatedBy = CreatedBy, q.UpdatedOn = NOW()
     WHERE FIND_IN_SET(q.AssignId, REPLACE(IFNULL(AssignIds, ''), ' ', '')) > 0 AND q.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Menu deactivated successfully', 'Assignment not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT q.AssignId, q.MenuId, m.MenuName, m.MenuIcon, m.MenuUrl, b.BranchName AS School
    FROM quiz.AssignQuizMenu q JOIN quiz.QuizMenu m ON m.Id = q.MenuId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = q.SchoolId
   WHERE q.IsActive = 1 AND (IFNULL(SchoolId, 0) = 0 OR q.SchoolId = SchoolId)
   ORDER BY q.SchoolId, q.AssignId;
END //

-- Action: any (the caller sends its own); lists the active quiz menus.
CREATE OR REPLACE PROCEDURE quiz.sp_GetQuizMenus(IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT m.Id, m.MenuName, m.MenuIcon, m.MenuUrl FROM quiz.QuizMenu m WHERE m.IsActive = 1 ORDER BY m.Id;
END //

-- Action: SAVE adds a prize distributor of BranchId, UPDATE changes Id, DEACTIVATE switches it
-- off, GET lists the active distributors (of BranchId when given).
CREATE OR REPLACE PROCEDURE quiz.Sp_PrizeDistributor(
  IN Action VARCHAR(20), IN Id INT, IN AppaccessId INT, IN BranchId INT, IN Name VARCHAR(200),
  IN ContactNo VARCHAR(20), IN ContactPerson VARCHAR(200), IN Address VARCHAR(500), IN Location VARCHAR(500),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT Id;
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(Name, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Name is required';
  ELSEIF Action = 'SAVE' AND NOT EXISTS (SELECT 1 FROM dbo.BranchMaster b WHERE b.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Branch not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO quiz.PrizeDistributor (BranchId, AppAccessId, Name, ContactNo, ContactPerson, Address, Location)
    VALUES (BranchId, AppaccessId, Name, ContactNo, ContactPerson, Address, Location);
    SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Distributor saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE quiz.PrizeDistributor d
       SET d.AppAccessId = AppaccessId, d.Name = Name, d.ContactNo = ContactNo, d.ContactPerson = ContactPerson,
           d.Address = Address, d.Location = Location
     WHERE d.Id = vId AND d.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Distributor updated successfully', 'Distributor not found');
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE quiz.PrizeDistributor d SET d.IsActive = 0 WHERE d.Id = vId AND d.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Distributor deactivated successfully', 'Distributor not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT d.Id, d.Name, d.ContactNo, d.ContactPerson, d.Address, d.Location, d.IsActive, b.BranchName, d.BranchId, d.AppAccessId
    FROM quiz.PrizeDistributor d LEFT JOIN dbo.BranchMaster b ON b.BranchId = d.BranchId
   WHERE d.IsActive = 1
     AND ((Action = 'GET' AND (IFNULL(BranchId, 0) = 0 OR d.BranchId = BranchId))
          OR (Action IN ('SAVE', 'UPDATE') AND d.Id = vId))
   ORDER BY d.Id;
END //

-- Action: SAVE adds a refer prize distributor of BranchId, UPDATE changes Id, DEACTIVATE
-- switches it off, GET lists the active distributors (of BranchId when given).
CREATE OR REPLACE PROCEDURE refer.Sp_ReferPrizeDistributor(
  IN Action VARCHAR(20), IN Id INT, IN AppaccessId INT, IN BranchId INT, IN Name VARCHAR(200),
  IN ContactNo VARCHAR(20), IN ContactPerson VARCHAR(200), IN Address VARCHAR(500), IN Location VARCHAR(500),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT Id;
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(Name, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Name is required';
  ELSEIF Action = 'SAVE' AND NOT EXISTS (SELECT 1 FROM dbo.BranchMaster b WHERE b.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Branch not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO refer.ReferPrizeDistributor (BranchId, AppAccessId, Name, ContactNo, ContactPerson, Address, Location)
    VALUES (BranchId, AppaccessId, Name, ContactNo, ContactPerson, Address, Location);
    SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Distributor saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE refer.ReferPrizeDistributor d
       SET d.AppAccessId = AppaccessId, d.Name = Name, d.ContactNo = ContactNo, d.ContactPerson = ContactPerson,
           d.Address = Address, d.Location = Location
     WHERE d.Id = vId AND d.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Distributor updated successfully', 'Distributor not found');
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE refer.ReferPrizeDistributor d SET d.IsActive = 0 WHERE d.Id = vId AND d.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Distributor deactivated successfully', 'Distributor not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT d.Id, d.Name, d.ContactNo, d.ContactPerson, d.Address, d.Location, d.IsActive, b.BranchName, d.BranchId, d.AppAccessId
    FROM refer.ReferPrizeDistributor d LEFT JOIN dbo.BranchMaster b ON b.BranchId = d.BranchId
   WHERE d.IsActive = 1
     AND ((Action = 'GET' AND (IFNULL(BranchId, 0) = 0 OR d.BranchId = BranchId))
          OR (Action IN ('SAVE', 'UPDATE') AND d.Id = vId))
   ORDER BY d.Id;
END //

-- The quiz results that won a prize, with the exam, student, class, branch, item and the
-- parent's mobile number.
CREATE OR REPLACE VIEW quiz.PrizeResult AS
  SELECT r.ResultId AS resultId, r.ExamId AS examId, r.Position AS position, r.StudentId AS studentId,
         r.PrizeId AS prizeId, r.ItemId AS itemId, e.ExamName AS examName, e.ResultDate AS resultDate,
         e.ExamStartDate AS examStartDate, e.PassPercentage AS passPercentage, s.StudentName AS studentName,
         c.ClassName AS className, se.SectionName AS sectionName, b.BranchName AS branchName, s.BranchId,
         i.ItemName AS itemName, i.PrizePhoto AS prizePhoto, p.MobileNo1 AS Contact
    FROM quiz.QuizResult r
    JOIN dbo.ExamMaster e ON e.ExamId = r.ExamId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN quiz.PrizeItem i ON i.ItemId = r.ItemId
    LEFT JOIN dbo.ParentMaster p ON p.ParentId = s.ParentId
   WHERE r.PrizeId > 0 //

-- Action: any (the caller sends its own); lists the prize winners whose prize has not been
-- given to a distributor yet.
CREATE OR REPLACE PROCEDURE quiz.GetStudentForPrizeDistribution(IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT pr.resultId, pr.examId, pr.position, pr.studentId, pr.prizeId, pr.itemId, pr.examName, pr.resultDate,
         pr.examStartDate, pr.passPercentage, pr.studentName, pr.className, pr.sectionName, pr.branchName,
         pr.itemName, pr.prizePhoto, pr.Contact
    FROM quiz.PrizeResult pr
   WHERE NOT EXISTS (SELECT 1 FROM quiz.PrizeDistribution d WHERE d.ResultId = pr.resultId)
   ORDER BY pr.resultId;
END //

-- Action: SAVE gives the prizes in tvp ([{PrizeId, ResultId, StudentId, ItemId}]) to the
-- distributor DistributorId on DistributionDate, then lists that distributor's prizes;
-- GETASSIGNED lists the given prizes (of DistributionDate when given).
CREATE OR REPLACE PROCEDURE quiz.AssignPrizeDistributortoStudent(
  IN Action VARCHAR(20), IN DistributionDate DATE, IN DistributorId VARCHAR(20), IN Remarks VARCHAR(500), IN tvp JSON,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM quiz.PrizeDistributor pd WHERE pd.Id = DistributorId AND pd.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Distributor not found';
    ELSE
      INSERT INTO quiz.PrizeDistribution (ResultId, StudentId, PrizeId, ItemId, DistributorId, DistributionDate, Remarks)
      SELECT t.ResultId, t.StudentId, t.PrizeId, t.ItemId, DistributorId, DistributionDate, Remarks
        FROM JSON_TABLE(IFNULL(tvp, '[]'), '$[*]' COLUMNS (PrizeId INT PATH '$.PrizeId', ResultId INT PATH '$.ResultId',
             StudentId INT PATH '$.StudentId', ItemId INT PATH '$.ItemId')) t
       WHERE NOT EXISTS (SELECT 1 FROM quiz.PrizeDistribution d WHERE d.ResultId = t.ResultId);
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Prize assigned successfully', 'Prize already assigned');
    END IF;
  ELSEIF Action = 'GETASSIGNED' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT DATE_FORMAT(d.DistributionDate, '%d-%m-%Y') AS DistributionDate, pd.ContactPerson, pd.Name, pd.ContactNo,
         pd.Location, pd.BranchId, b.BranchName, d.Remarks, d.AssignId, pr.resultId, pr.examId, pr.position,
         pr.studentId, pr.prizeId, pr.itemId, pr.examName, pr.resultDate, pr.examStartDate, pr.passPercentage,
         pr.studentName, pr.className, pr.sectionName, pd.Address AS pd_Address, pr.itemName, pr.prizePhoto,
         pr.Contact AS contact
    FROM quiz.PrizeDistribution d
    JOIN quiz.PrizeResult pr ON pr.resultId = d.ResultId
    JOIN quiz.PrizeDistributor pd ON pd.Id = d.DistributorId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = pd.BranchId
   WHERE (Action = 'GETASSIGNED' AND (DistributionDate IS NULL OR d.DistributionDate = DistributionDate))
      OR (Action = 'SAVE' AND d.DistributorId = DistributorId)
   ORDER BY d.AssignId;
END //

-- Action: any (the caller sends its own, e.g. DELETE); takes the prize distribution Id back.
CREATE OR REPLACE PROCEDURE quiz.DeleteAssignedDistributorToStudents(IN Action VARCHAR(20), IN Id INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DELETE d FROM quiz.PrizeDistribution d WHERE d.AssignId = Id;
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Assignment deleted successfully', 'Assignment not found');
END //
DELIMITER ;
