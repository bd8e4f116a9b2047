-- Small-modules / EnquiryBot: questions of the enquiry bot, school categories and sub-categories,
-- facility images, social media, "refer our school" pages, referrals, batch timings and the
-- admission form.

CREATE TABLE IF NOT EXISTS enquirybot.QuestionMaster (
  QuestionId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Question VARCHAR(1000) NOT NULL,
  Answer TEXT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Which question a question follows (0: a first question).
CREATE TABLE IF NOT EXISTS enquirybot.QuestionRelation (
  RelationId INT AUTO_INCREMENT PRIMARY KEY,
  ParentQuestionId INT NOT NULL DEFAULT 0,
  ChildQuestionId INT NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.SchoolRefer (
  SchoolReferId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Tittle VARCHAR(300) NULL,
  Brochure VARCHAR(500) NULL,
  Description TEXT NULL,
  Photo VARCHAR(500) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.SchoolCategory (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  CategoryName VARCHAR(200) NOT NULL,
  CategoryImage VARCHAR(500) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.SchoolSubCategory (
  SubCategoryId INT AUTO_INCREMENT PRIMARY KEY,
  CategoryId INT NOT NULL,
  BranchId INT NOT NULL,
  SubCategoryName VARCHAR(200) NOT NULL,
  SubCategoryImage VARCHAR(500) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.SchoolFacilityImage (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Image VARCHAR(500) NULL,
  Tittle VARCHAR(300) NULL,
  Description TEXT NULL,
  CategoryId INT NOT NULL DEFAULT 0,
  SubCategoryId INT NOT NULL DEFAULT 0,
  FileType VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.SchoolReferance (
  ReferId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Name VARCHAR(200) NOT NULL,
  MobileNo VARCHAR(20) NULL,
  Address VARCHAR(500) NULL,
  CurrentSchool VARCHAR(300) NULL,
  AppAccessId INT NOT NULL DEFAULT 0,
  ReferStatus VARCHAR(50) NULL,
  Remarks VARCHAR(1000) NULL,
  OfferApplicable VARCHAR(50) NULL,
  ReferDate DATE NULL,
  AdmissionDate DATE NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.SocialMediaDetail (
  DetailId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Name VARCHAR(200) NOT NULL,
  MediaIcon VARCHAR(500) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.SocialMediaPageLink (
  UrlId INT AUTO_INCREMENT PRIMARY KEY,
  DetailId INT NOT NULL,
  BranchId INT NOT NULL,
  PageUrl VARCHAR(1000) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.BatchTiming (
  BatchTimingId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  SubjectName VARCHAR(200) NOT NULL,
  BatchTime VARCHAR(100) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.BhatiaClassesAdmissionForm (
  StudentId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentName VARCHAR(200) NOT NULL,
  FatherName VARCHAR(200) NULL,
  MotherName VARCHAR(200) NULL,
  CurrentSchool VARCHAR(300) NULL,
  GenderId INT NOT NULL DEFAULT 0,
  MobileNo1 VARCHAR(20) NULL,
  MobileNo2 VARCHAR(20) NULL,
  EducationalBackground VARCHAR(500) NULL,
  LandlineNo VARCHAR(20) NULL,
  AddressLine1 VARCHAR(500) NULL,
  AddressLine2 VARCHAR(500) NULL,
  DOB DATE NULL,
  Guardian1Name VARCHAR(200) NULL,
  InsertedUserID INT NOT NULL DEFAULT 0,
  EmailId VARCHAR(200) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL
);

-- The batches that an admission form chose.
CREATE TABLE IF NOT EXISTS dbo.AdmissionFormBatch (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  BatchTimingId INT NOT NULL
);

DELIMITER //
-- Action: SAVE adds a question (under ParentQuestionId, 0 for a first question), UPDATE changes
-- QuestionId's text, answer and parent, GETBYPARENTQUESTIONID lists the active questions that
-- follow ParentQuestionId, GET lists the active questions (of BranchId when it is given).
-- SAVE and UPDATE return the question saved.
CREATE OR REPLACE PROCEDURE enquirybot.SaveQuestionforEnquiryBot(
  IN Action VARCHAR(50), IN QuestionId INT, IN BranchId INT, IN Question VARCHAR(1000), IN Answer TEXT,
  IN ParentQuestionId VARCHAR(20), IN IsActive VARCHAR(10), IN CreatedBy INT, IN CreatedOn VARCHAR(30),
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT QuestionId;
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(Question), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Question is required';
    ELSE
      INSERT INTO enquirybot.QuestionMaster (BranchId, Question, Answer, CreatedBy, IpAddress)
      VALUES (BranchId, Question, Answer, IFNULL(CreatedBy, 0), ipAddress);
      SET vId = LAST_INSERT_ID();
      INSERT INTO enquirybot.QuestionRelation (ParentQuestionId, ChildQuestionId) VALUES (IFNULL(ParentQuestionId, 0), vId);
      SET Rcode = 1, Rmessage = 'Question saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE enquirybot.QuestionMaster q
       SET q.Question = IFNULL(Question, q.Question), q.Answer = IFNULL(Answer, q.Answer), q.IpAddress = ipAddress
     WHERE q.QuestionId = vId;
    IF ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM enquirybot.QuestionMaster q WHERE q.QuestionId = vId) THEN
      UPDATE enquirybot.QuestionRelation r SET r.ParentQuestionId = IFNULL(ParentQuestionId, r.ParentQuestionId)
       WHERE r.ChildQuestionId = vId;
      SET Rcode = 1, Rmessage = 'Question updated successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Question not found';
    END IF;
  ELSEIF Action IN ('GET', 'GETBYPARENTQUESTIONID') THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT q.QuestionId, q.BranchId, b.BranchName, q.Question, IFNULL(p.Question, '') AS ParentQuestion, q.Answer,
         u.UserName, IFNULL(r.RelationId, 0) AS RelationId, IFNULL(r.ParentQuestionId, 0) AS ParentQuestionId,
         q.QuestionId AS ChildQuestionId, q.IsActive, q.CreatedBy, q.CreatedOn, q.IpAddress
    FROM enquirybot.QuestionMaster q
    LEFT JOIN enquirybot.QuestionRelation r ON r.ChildQuestionId = q.QuestionId
    LEFT JOIN enquirybot.QuestionMaster p ON p.QuestionId = r.ParentQuestionId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = q.BranchId
    LEFT JOIN dbo.UserMaster u ON u.UserId = q.CreatedBy
   WHERE (Action IN ('SAVE', 'UPDATE') AND Rcode = 1 AND q.QuestionId = vId)
      OR (Action = 'GETBYPARENTQUESTIONID' AND q.IsActive = 1 AND IFNULL(r.ParentQuestionId, 0) = IFNULL(ParentQuestionId, 0))
      OR (Action = 'GET' AND q.IsActive = 1 AND (BranchId IS NULL OR q.BranchId = BranchId))
   ORDER BY q.QuestionId;
END //

-- Action: SAVE adds a page, UPDATE changes SchoolReferId's page, DELETE sets its IsActive (0 when
-- not given), GET lists the active pages of BranchId. SAVE, UPDATE and DELETE return the page.
CREATE OR REPLACE PROCEDURE dbo.AddUpdategetSchoolRefer(
  IN Action VARCHAR(50), IN SchoolReferId INT, IN BranchId INT, IN Tittle VARCHAR(300), IN Brochure VARCHAR(500),
  IN Description TEXT, IN Photo VARCHAR(500), IN IsActive INT, IN CreatedBy INT, IN CreatedOn VARCHAR(30),
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT SchoolReferId;
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(Tittle), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Tittle is required';
    ELSE
      INSERT INTO dbo.SchoolRefer (BranchId, Tittle, Brochure, Description, Photo, CreatedBy, IpAddress)
      VALUES (BranchId, Tittle, Brochure, Description, Photo, IFNULL(CreatedBy, 0), ipAddress);
      SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.SchoolRefer s
       SET s.Tittle = IFNULL(Tittle, s.Tittle), s.Brochure = IFNULL(Brochure, s.Brochure),
           s.Description = IFNULL(Description, s.Description), s.Photo = IFNULL(Photo, s.Photo), s.IpAddress = ipAddress
     WHERE s.SchoolReferId = vId;
    SET Rcode = IF(ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM dbo.SchoolRefer s WHERE s.SchoolReferId = vId), 1, 0);
    SET Rmessage = IF(Rcode = 1, 'Updated successfully', 'Record not found');
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.SchoolRefer s SET s.IsActive = IFNULL(IsActive, 0), s.IpAddress = ipAddress WHERE s.SchoolReferId = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Deleted successfully', 'Record not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT s.SchoolReferId, s.BranchId, b.BranchName, s.Tittle, s.Description, s.Photo, b.WebsiteUrl, b.EmailId,
         b.MobileNo1, s.Brochure, s.IsActive, s.CreatedBy, s.CreatedOn, s.IpAddress
    FROM dbo.SchoolRefer s
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
   WHERE (Action IN ('SAVE', 'UPDATE', 'DELETE') AND Rcode = 1 AND s.SchoolReferId = vId)
      OR (Action = 'GET' AND s.BranchId = BranchId AND s.IsActive = 1)
   ORDER BY s.SchoolReferId;
END //

-- Action: SAVE adds a category, UPDATE renames CategoryId or changes its image, DELETE sets its
-- IsActive (0 when not given), GET lists the active categories of BranchId with the number of
-- their active sub-categories. SAVE, UPDATE and DELETE return the category.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetSchoolCategory(
  IN Action VARCHAR(50), IN CategoryId INT, IN BranchId INT, IN CategoryName VARCHAR(200), IN CategoryImage VARCHAR(500),
  IN IsActive INT, IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30), IN UpdatedBy VARCHAR(50), IN UpdatedOn VARCHAR(30),
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT CategoryId;
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(CategoryName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Category name is required';
    ELSEIF EXISTS (SELECT 1 FROM dbo.SchoolCategory c WHERE c.BranchId = BranchId AND c.CategoryName = CategoryName AND c.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Category already exists';
    ELSE
      INSERT INTO dbo.SchoolCategory (BranchId, CategoryName, CategoryImage, CreatedBy, IpAddress)
      VALUES (BranchId, CategoryName, CategoryImage, CreatedBy, ipAddress);
      SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Category saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.SchoolCategory c
       SET c.CategoryName = IFNULL(CategoryName, c.CategoryName), c.CategoryImage = IFNULL(CategoryImage, c.CategoryImage),
           c.UpdatedBy = UpdatedBy, c.UpdatedOn = NOW(), c.IpAddress = ipAddress
     WHERE c.CategoryId = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Category updated successfully', 'Category not found');
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.SchoolCategory c SET c.IsActive = IFNULL(IsActive, 0), c.UpdatedOn = NOW(), c.IpAddress = ipAddress
     WHERE c.CategoryId = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Category deleted successfully', 'Category not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT c.CategoryId, c.BranchId, b.BranchName, c.CategoryName, c.CategoryImage, c.IsActive, c.CreatedBy, c.CreatedOn,
         c.UpdatedBy, c.UpdatedOn, c.IpAddress,
         (SELECT COUNT(*) FROM dbo.SchoolSubCategory s WHERE s.CategoryId = c.CategoryId AND s.IsActive = 1) AS SubCategoryCount
    FROM dbo.SchoolCategory c
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = c.BranchId
   WHERE (Action IN ('SAVE', 'UPDATE', 'DELETE') AND Rcode = 1 AND c.CategoryId = vId)
      OR (Action = 'GET' AND c.BranchId = BranchId AND c.IsActive = 1)
   ORDER BY c.CategoryId;
END //

-- Action: SAVE adds a sub-category to CategoryId, UPDATE changes SubCategoryId, DELETE sets its
-- IsActive (0 when not given), GET lists the active sub-categories of BranchId, of CategoryId
-- when it is not 0. SAVE, UPDATE and DELETE return the sub-category.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetSchoolSubCategory(
  IN Action VARCHAR(50), IN SubCategoryId INT, IN SubCategoryName VARCHAR(200), IN SubCategoryImage VARCHAR(500),
  IN CategoryId INT, IN BranchId INT, IN IsActive INT, IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30),
  IN UpdatedBy VARCHAR(50), IN UpdatedOn VARCHAR(30), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT SubCategoryId;
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(SubCategoryName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Sub category name is required';
    ELSEIF NOT EXISTS (SELECT 1 FROM dbo.SchoolCategory c WHERE c.CategoryId = CategoryId AND c.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Category not found';
    ELSE
      INSERT INTO dbo.SchoolSubCategory (CategoryId, BranchId, SubCategoryName, SubCategoryImage, IsActive, CreatedBy, IpAddress)
      VALUES (CategoryId, BranchId, SubCategoryName, SubCategoryImage, IFNULL(IsActive, 1), CreatedBy, IpAddress);
      SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Sub category saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.SchoolSubCategory s
       SET s.SubCategoryName = IFNULL(SubCategoryName, s.SubCategoryName), s.SubCategoryImage = IFNULL(SubCategoryImage, s.SubCategoryImage),
           s.CategoryId = IFNULL(NULLIF(CategoryId, 0), s.CategoryId), s.IsActive = IFNULL(IsActive, s.IsActive),
           s.UpdatedBy = UpdatedBy, s.UpdatedOn = NOW(), s.IpAddress = IpAddress
     WHERE s.SubCategoryId = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Sub category updated successfully', 'Sub category not found');
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.SchoolSubCategory s SET s.IsActive = IFNULL(IsActive, 0), s.UpdatedOn = NOW(), s.IpAddress = IpAddress
     WHERE s.SubCategoryId = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Sub category deleted successfully', 'Sub category not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT s.SubCategoryId, s.SubCategoryName, s.SubCategoryImage, s.CategoryId, s.BranchId, b.BranchName, c.CategoryName,
         s.IsActive, s.CreatedBy, s.CreatedOn, s.UpdatedBy, s.UpdatedOn, s.IpAddress
    FROM dbo.SchoolSubCategory s
    LEFT JOIN dbo.SchoolCategory c ON c.CategoryId = s.CategoryId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
   WHERE (Action IN ('SAVE', 'UPDATE', 'DELETE') AND Rcode = 1 AND s.SubCategoryId = vId)
      OR (Action = 'GET' AND s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(CategoryId, 0) = 0 OR s.CategoryId = CategoryId))
   ORDER BY s.SubCategoryId;
END //

-- Action: SAVE adds an image, UPDATE changes Id, DELETE sets its IsActive (0 when not given),
-- GET lists the active images of BranchId, narrowed to CategoryId and SubCategoryId when they are
-- not 0. SAVE, UPDATE and DELETE return the image.
CREATE OR REPLACE PROCEDURE dbo.SchoolFacilitiesImage(
  IN Action VARCHAR(50), IN Id INT, IN BranchId INT, IN Image VARCHAR(500), IN Tittle VARCHAR(300), IN Description TEXT,
  IN CategoryId INT, IN SubCategoryId INT, IN FileType VARCHAR(50), IN IsActive INT, IN CreatedBy VARCHAR(50),
  IN CreatedOn VARCHAR(30), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT Id;
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(Image), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Image is required';
    ELSE
      INSERT INTO dbo.SchoolFacilityImage (BranchId, Image, Tittle, Description, CategoryId, SubCategoryId, FileType, CreatedBy, IpAddress)
      VALUES (BranchId, Image, Tittle, Description, IFNULL(CategoryId, 0), IFNULL(SubCategoryId, 0), FileType, CreatedBy, ipAddress);
      SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Image saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.SchoolFacilityImage f
       SET f.Image = IFNULL(Image, f.Image), f.Tittle = IFNULL(Tittle, f.Tittle), f.Description = IFNULL(Description, f.Description),
           f.CategoryId = IFNULL(CategoryId, f.CategoryId), f.SubCategoryId = IFNULL(SubCategoryId, f.SubCategoryId),
           f.FileType = IFNULL(FileType, f.FileType), f.IpAddress = ipAddress
     WHERE f.Id = vId;
    SET Rcode = IF(ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM dbo.SchoolFacilityImage f WHERE f.Id = vId), 1, 0);
    SET Rmessage = IF(Rcode = 1, 'Image updated successfully', 'Image not found');
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.SchoolFacilityImage f SET f.IsActive = IFNULL(IsActive, 0), f.IpAddress = ipAddress WHERE f.Id = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Image deleted successfully', 'Image not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT f.Id, f.BranchId, b.BranchName, f.Image, f.Tittle, f.Description, f.FileType, f.CategoryId, c.CategoryName,
         f.SubCategoryId, s.SubCategoryName, f.IsActive, f.CreatedBy, f.CreatedOn, f.IpAddress
    FROM dbo.SchoolFacilityImage f
    LEFT JOIN dbo.SchoolCategory c ON c.CategoryId = f.CategoryId
    LEFT JOIN dbo.SchoolSubCategory s ON s.SubCategoryId = f.SubCategoryId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = f.BranchId
   WHERE (Action IN ('SAVE', 'UPDATE', 'DELETE') AND Rcode = 1 AND f.Id = vId)
      OR (Action = 'GET' AND f.BranchId = BranchId AND f.IsActive = 1
          AND (IFNULL(CategoryId, 0) = 0 OR f.CategoryId = CategoryId)
          AND (IFNULL(SubCategoryId, 0) = 0 OR f.SubCategoryId = SubCategoryId))
   ORDER BY f.Id;
END //

-- Action: SAVE records a referral (ReferDate today when not given, ReferStatus 'Pending' when
-- not given), UPDATE changes ReferId's details and status (a status of 'Admitted' sets
-- AdmissionDate), DELETE sets its IsActive (0 when not given), GETBYBRANCHID lists the active
-- referrals of BranchId, GET those that AppAccessId made. SAVE, UPDATE and DELETE return it.
CREATE OR REPLACE PROCEDURE dbo.SaveSchooolRefrance(
  IN Action VARCHAR(50), IN ReferId INT, IN Remarks VARCHAR(1000), IN ReferDate VARCHAR(30), IN AdmissionDate VARCHAR(30),
  IN BranchId INT, IN Name VARCHAR(200), IN MobileNo VARCHAR(20), IN Address VARCHAR(500), IN CurrentSchool VARCHAR(300),
  IN AppAccessId INT, IN ReferStatus VARCHAR(50), IN OfferApplicable VARCHAR(50), IN IsActive VARCHAR(10),
  IN CreatedBy INT, IN CreatedOn VARCHAR(30), IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT ReferId;
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(Name), '') = '' OR IFNULL(TRIM(MobileNo), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Name and mobile number are required';
    ELSE
      INSERT INTO dbo.SchoolReferance (BranchId, Name, MobileNo, Address, CurrentSchool, AppAccessId, ReferStatus, Remarks,
                                       OfferApplicable, ReferDate, CreatedBy, IpAddress)
      VALUES (BranchId, Name, MobileNo, Address, CurrentSchool, IFNULL(AppAccessId, 0), IFNULL(ReferStatus, 'Pending'), Remarks,
              OfferApplicable, IFNULL(ReferDate, CURDATE()), IFNULL(CreatedBy, 0), ipAddress);
      SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Referral saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.SchoolReferance r
       SET r.Name = IFNULL(Name, r.Name), r.MobileNo = IFNULL(MobileNo, r.MobileNo), r.Address = IFNULL(Address, r.Address),
           r.CurrentSchool = IFNULL(CurrentSchool, r.CurrentSchool), r.ReferStatus = IFNULL(ReferStatus, r.ReferStatus),
           r.OfferApplicable = IFNULL(OfferApplicable, r.OfferApplicable), r.Remarks = IFNULL(Remarks, r.Remarks),
           r.AdmissionDate = IFNULL(AdmissionDate, IF(ReferStatus = 'Admitted', IFNULL(r.AdmissionDate, CURDATE()), r.AdmissionDate)),
           r.UpdatedBy = CreatedBy, r.UpdatedOn = NOW(), r.IpAddress = ipAddress
     WHERE r.ReferId = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Referral updated successfully', 'Referral not found');
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.SchoolReferance r SET r.IsActive = IFNULL(IsActive, 0), r.UpdatedOn = NOW(), r.IpAddress = ipAddress WHERE r.ReferId = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Referral deleted successfully', 'Referral not found');
  ELSEIF Action IN ('GET', 'GETBYBRANCHID') THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT r.ReferId, r.BranchId, b.BranchName, r.Name, r.MobileNo, r.Address, r.CurrentSchool, r.AppAccessId, r.Remarks,
         r.ReferStatus, r.OfferApplicable, r.ReferDate, r.AdmissionDate, r.IsActive, r.CreatedBy, r.CreatedOn, r.UpdatedBy,
         r.UpdatedOn, r.IpAddress
    FROM dbo.SchoolReferance r
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = r.BranchId
   WHERE (Action IN ('SAVE', 'UPDATE', 'DELETE') AND Rcode = 1 AND r.ReferId = vId)
      OR (Action = 'GETBYBRANCHID' AND r.BranchId = BranchId AND r.IsActive = 1)
      OR (Action = 'GET' AND r.AppAccessId = AppAccessId AND r.IsActive = 1)
   ORDER BY r.ReferId;
END //

-- Action: SAVE adds a social media (name and icon), UPDATE changes DetailId, DELETE sets its
-- IsActive (0 when not given), GET lists the active ones of BranchId. SAVE, UPDATE and DELETE
-- return the one saved.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetSocialMediaDetail(
  IN Action VARCHAR(50), IN DetailId INT, IN BranchId INT, IN Name VARCHAR(200), IN MediaIcon VARCHAR(500), IN IsActive INT,
  IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30), IN UpdatedBy VARCHAR(50), IN UpdatedOn VARCHAR(30),
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT DetailId;
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(Name), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Name is required';
    ELSE
      INSERT INTO dbo.SocialMediaDetail (BranchId, Name, MediaIcon, CreatedBy, IpAddress)
      VALUES (BranchId, Name, MediaIcon, CreatedBy, ipAddress);
      SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.SocialMediaDetail d
       SET d.Name = IFNULL(Name, d.Name), d.MediaIcon = IFNULL(MediaIcon, d.MediaIcon), d.UpdatedBy = UpdatedBy,
           d.UpdatedOn = NOW(), d.IpAddress = ipAddress
     WHERE d.DetailId = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Updated successfully', 'Record not found');
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.SocialMediaDetail d SET d.IsActive = IFNULL(IsActive, 0), d.UpdatedOn = NOW(), d.IpAddress = ipAddress
     WHERE d.DetailId = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Deleted successfully', 'Record not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT d.DetailId, d.BranchId, b.BranchName, d.Name, d.MediaIcon, d.IsActive, d.CreatedBy, d.CreatedOn, d.UpdatedBy,
         d.UpdatedOn, d.IpAddress
    FROM dbo.SocialMediaDetail d
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = d.BranchId
   WHERE (Action IN ('SAVE', 'UPDATE', 'DELETE') AND Rcode = 1 AND d.DetailId = vId)
      OR (Action = 'GET' AND d.BranchId = BranchId AND d.IsActive = 1)
   ORDER BY d.DetailId;
END //

-- Action: SAVE adds a page link to a social media (DetailId), UPDATE changes UrlId, DELETE
-- deactivates it, GETBYDETAILID lists the active links of DetailId, GET lists the active links
-- of BranchId (only UrlId when it is not 0). SAVE, UPDATE and DELETE return the link.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetSocialMediaPageLink(
  IN Action VARCHAR(50), IN UrlId INT, IN DetailId INT, IN BranchId INT, IN PageUrl VARCHAR(1000), IN IsActive INT,
  IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30), IN UpdatedOn VARCHAR(30), IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT UrlId;
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(PageUrl), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Page url is required';
    ELSEIF NOT EXISTS (SELECT 1 FROM dbo.SocialMediaDetail d WHERE d.DetailId = DetailId AND d.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Social media not found';
    ELSE
      INSERT INTO dbo.SocialMediaPageLink (DetailId, BranchId, PageUrl, CreatedBy, IpAddress)
      VALUES (DetailId, BranchId, PageUrl, CreatedBy, ipAddress);
      SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.SocialMediaPageLink l
       SET l.PageUrl = IFNULL(PageUrl, l.PageUrl), l.DetailId = IFNULL(NULLIF(DetailId, 0), l.DetailId),
           l.UpdatedBy = CreatedBy, l.UpdatedOn = NOW(), l.IpAddress = ipAddress
     WHERE l.UrlId = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Updated successfully', 'Record not found');
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.SocialMediaPageLink l SET l.IsActive = 0, l.UpdatedOn = NOW(), l.IpAddress = ipAddress WHERE l.UrlId = vId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Deleted successfully', 'Record not found');
  ELSEIF Action IN ('GET', 'GETBYDETAILID') THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT l.UrlId, l.DetailId, l.BranchId, l.PageUrl, b.BranchName, d.Name, d.MediaIcon, l.IsActive, l.CreatedBy, l.CreatedOn,
         l.UpdatedBy, l.UpdatedOn, l.IpAddress
    FROM dbo.SocialMediaPageLink l
    LEFT JOIN dbo.SocialMediaDetail d ON d.DetailId = l.DetailId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = l.BranchId
   WHERE (Action IN ('SAVE', 'UPDATE', 'DELETE') AND Rcode = 1 AND l.UrlId = vId)
      OR (Action = 'GETBYDETAILID' AND l.DetailId = DetailId AND l.IsActive = 1)
      OR (Action = 'GET' AND l.BranchId = BranchId AND l.IsActive = 1 AND (IFNULL(UrlId, 0) = 0 OR l.UrlId = UrlId))
   ORDER BY l.UrlId;
END //

-- Action: GET lists the active batch timings of BranchId; isSelected is 1 for the batches that
-- the admission form StudentId chose.
CREATE OR REPLACE PROCEDURE dbo.GetBatchTiming(
  IN Action VARCHAR(50), IN BranchId INT, IN StudentId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Action, 'GET') = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT t.BatchTimingId, t.BranchId, t.SubjectName, t.BatchTime,
         IF(EXISTS (SELECT 1 FROM dbo.AdmissionFormBatch a WHERE a.BatchTimingId = t.BatchTimingId AND a.StudentId = StudentId), 1, 0) AS isSelected
    FROM dbo.BatchTiming t
   WHERE Rcode = 1 AND t.BranchId = BranchId AND t.IsActive = 1
   ORDER BY t.BatchTimingId;
END //

-- Saves an admission form: a new form when StudentId is 0 (or unknown), else changes StudentId's
-- form; the chosen batches (BatchTimingIds, "1,2,3") replace the form's batches. Returns the form.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateGetBhatiaclassesAdmissionForm(
  IN BatchTimingIds VARCHAR(1000), IN StudentId INT, IN BranchId INT, IN StudentName VARCHAR(200), IN FatherName VARCHAR(200),
  IN MotherName VARCHAR(200), IN CurrentSchool VARCHAR(300), IN GenderId INT, IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20),
  IN EducationalBackground VARCHAR(500), IN LandlineNo VARCHAR(20), IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500),
  IN DOB VARCHAR(30), IN Guardian1Name VARCHAR(200), IN InsertedUserID INT, IN EmailId VARCHAR(200), IN IsActive INT,
  IN CreatedBy VARCHAR(50), IN CreatedOn VARCHAR(30), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT StudentId;
  IF IFNULL(TRIM(StudentName), '') = '' OR IFNULL(TRIM(MobileNo1), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Student name and mobile number are required';
  ELSEIF EXISTS (SELECT 1 FROM dbo.BhatiaClassesAdmissionForm f WHERE f.StudentId = vId) THEN
    UPDATE dbo.BhatiaClassesAdmissionForm f
       SET f.StudentName = StudentName, f.FatherName = FatherName, f.MotherName = MotherName, f.CurrentSchool = CurrentSchool,
           f.GenderId = IFNULL(GenderId, 0), f.MobileNo1 = MobileNo1, f.MobileNo2 = MobileNo2,
           f.EducationalBackground = EducationalBackground, f.LandlineNo = LandlineNo, f.AddressLine1 = AddressLine1,
           f.AddressLine2 = AddressLine2, f.DOB = DOB, f.Guardian1Name = Guardian1Name, f.EmailId = EmailId,
           f.IsActive = IFNULL(IsActive, f.IsActive), f.IPAddress = IPAddress
     WHERE f.StudentId = vId;
    SET Rcode = 1, Rmessage = 'Admission form updated successfully';
  ELSE
    INSERT INTO dbo.BhatiaClassesAdmissionForm (BranchId, StudentName, FatherName, MotherName, CurrentSchool, GenderId, MobileNo1,
        MobileNo2, EducationalBackground, LandlineNo, AddressLine1, AddressLine2, DOB, Guardian1Name, InsertedUserID, EmailId,
        IsActive, CreatedBy, IPAddress)
    VALUES (BranchId, StudentName, FatherName, MotherName, CurrentSchool, IFNULL(GenderId, 0), MobileNo1, MobileNo2,
        EducationalBackground, LandlineNo, AddressLine1, AddressLine2, DOB, Guardian1Name, IFNULL(InsertedUserID, 0), EmailId,
        IFNULL(IsActive, 1), CreatedBy, IPAddress);
    SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Admission form saved successfully';
  END IF;
  IF Rcode = 1 THEN
    DELETE a FROM dbo.AdmissionFormBatch a WHERE a.StudentId = vId;
    INSERT INTO dbo.AdmissionFormBatch (StudentId, BatchTimingId)
    SELECT vId, j.BatchTimingId
      FROM JSON_TABLE(CONCAT('[', IFNULL(NULLIF(TRIM(BatchTimingIds), ''), ''), ']'), '$[*]' COLUMNS (BatchTimingId INT PATH '$')) j
      JOIN dbo.BatchTiming t ON t.BatchTimingId = j.BatchTimingId;
  END IF;
  SELECT f.StudentId, f.BranchId, f.StudentName, f.MobileNo1,
         (SELECT GROUP_CONCAT(a.BatchTimingId ORDER BY a.BatchTimingId) FROM dbo.AdmissionFormBatch a WHERE a.StudentId = f.StudentId) AS BatchTimingIds
    FROM dbo.BhatiaClassesAdmissionForm f
   WHERE Rcode = 1 AND f.StudentId = vId;
END //
DELIMITER ;
