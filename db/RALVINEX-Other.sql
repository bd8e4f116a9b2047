-- RALVINEX-Other: doubts and complaints, events and event categories, file categories and their
-- schedule times, image/video gallery, online class links and staff meetings, and the multi-type
-- file uploads (homework, notices, ... sent to students) with their listings.

-- Doubts a student asks a teacher, their replies and the people a doubt is shared with.
CREATE TABLE IF NOT EXISTS dbo.DoutesMaster (
  DoutesMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  TeacherId INT NOT NULL DEFAULT 0,
  Title VARCHAR(500) NULL,
  Description TEXT NULL,
  FilePath VARCHAR(500) NULL,
  ActionFrom VARCHAR(50) NULL,
  CreateBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.DoutesReply (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DoutesMasterId INT NOT NULL,
  TeacherId INT NOT NULL DEFAULT 0,
  StudentId INT NOT NULL DEFAULT 0,
  Description TEXT NULL,
  FilePath VARCHAR(500) NULL,
  FileType VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.DoutesShare (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DoutesMasterId INT NOT NULL,
  StudentId INT NOT NULL DEFAULT 0,
  TeacherId INT NOT NULL DEFAULT 0,
  BranchId INT NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Complaints a student makes to a staff member, and their replies.
CREATE TABLE IF NOT EXISTS dbo.ComplaintMaster (
  ComplaintMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  TeacherId INT NOT NULL DEFAULT 0,
  Title VARCHAR(500) NULL,
  Description TEXT NULL,
  FilePath VARCHAR(500) NULL,
  ActionFrom VARCHAR(50) NULL,
  CreateBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.ComplaintReply (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ComplaintMasterId INT NOT NULL,
  TeacherId INT NOT NULL DEFAULT 0,
  StudentId INT NOT NULL DEFAULT 0,
  Description TEXT NULL,
  FilePath VARCHAR(500) NULL,
  FileType VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Events: categories, the event, its files, classes, houses and the students it is sent to
-- (with the send results and the results the students got).
CREATE TABLE IF NOT EXISTS dbo.EventCategory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  CategoryName VARCHAR(200) NOT NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.EventMaster (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  EventCategoryId INT NULL,
  EventName VARCHAR(300) NOT NULL,
  Description TEXT NULL,
  SentTo VARCHAR(50) NULL,
  FromDate DATE NULL,
  ToDate DATE NULL,
  StartTime VARCHAR(20) NULL,
  EndTime VARCHAR(20) NULL,
  Location VARCHAR(300) NULL,
  CommonMasterValueCode INT NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.EventFile (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  EventMasterId INT NOT NULL,
  FilePath VARCHAR(500) NULL,
  FileType VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.EventClass (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  EventMasterId INT NOT NULL,
  ClassId INT NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.EventHouse (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  EventMasterId INT NOT NULL,
  IndexNo INT NULL,
  HouseName VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.EventStudent (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  EventMasterId INT NOT NULL,
  StudentId INT NOT NULL,
  SentSMS VARCHAR(20) NULL,
  SMSResponse VARCHAR(500) NULL,
  SentNotification VARCHAR(20) NULL,
  NotificationResponse VARCHAR(500) NULL,
  StudentResult VARCHAR(200) NULL,
  OverAllResult VARCHAR(200) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- File categories and the categories each branch uses are superadmin.FileCategory and
-- ptcsms.FileCategoryBranch (db/SuperAdmin-1.sql); the time of day a branch's category is sent:
CREATE TABLE IF NOT EXISTS ralvinex.FileCategoryScheduleTime (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  SchoolId INT NULL,
  FileCategoryCode VARCHAR(20) NOT NULL,
  ActivationTime VARCHAR(20) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Image and video gallery items (GalleryType Image / Video) and the students each was sent to.
CREATE TABLE IF NOT EXISTS ralvinex.Gallery (
  GalleryId INT AUTO_INCREMENT PRIMARY KEY,
  GalleryType VARCHAR(10) NOT NULL,
  Path VARCHAR(500) NULL,
  ThumbPath VARCHAR(500) NULL,
  Title VARCHAR(500) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ipAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS ralvinex.GalleryStudent (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  GalleryId INT NOT NULL,
  StudentId INT NOT NULL,
  SentMessageTemplate VARCHAR(1000) NULL,
  SentSMS VARCHAR(20) NULL,
  SMSResponse VARCHAR(500) NULL,
  SentNotification VARCHAR(20) NULL,
  NotificationResponse VARCHAR(500) NULL
);

-- Online class links for a class section (and the students each is for, with their read mark),
-- and online staff meetings with the staff invited.
CREATE TABLE IF NOT EXISTS dbo.OnlineClassLink (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  SubjectId INT NULL,
  Link VARCHAR(1000) NOT NULL,
  OnlineDate DATE NULL,
  OnlineTime VARCHAR(20) NULL,
  EndTime VARCHAR(20) NULL,
  Details TEXT NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.OnlineClassLinkStudent (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  OnlineClassLinkId INT NOT NULL,
  StudentId INT NOT NULL,
  IsRead TINYINT NOT NULL DEFAULT 0,
  ReadDate DATETIME NULL
);

CREATE TABLE IF NOT EXISTS dbo.StaffMeeting (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Subject VARCHAR(500) NULL,
  Link VARCHAR(1000) NOT NULL,
  OnlineDate DATE NULL,
  OnlineTime VARCHAR(20) NULL,
  EndTime VARCHAR(20) NULL,
  Details TEXT NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.StaffMeetingStaff (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StaffMeetingId INT NOT NULL,
  StaffId INT NOT NULL
);

-- Multi-type file uploads: one FileMaster row a file of an upload (BatchId = the upload's first
-- FileId; an upload with no file gets one row without a path), one StudentFileHistory row a
-- file and student it was sent to, with the send results and the student's read mark.
CREATE TABLE IF NOT EXISTS ralvinex.FileMaster (
  FileId INT AUTO_INCREMENT PRIMARY KEY,
  BatchId INT NULL,
  BranchId INT NULL,
  ClassId INT NULL,
  SectionId INT NULL,
  SubjectId INT NULL,
  FileCategoryCode VARCHAR(20) NULL,
  FileTitle VARCHAR(500) NULL,
  FileDescription TEXT NULL,
  FileType VARCHAR(100) NULL,
  ItemNo INT NULL,
  FilePath VARCHAR(1000) NULL,
  FileThumbPath VARCHAR(1000) NULL,
  MagazinePath VARCHAR(1000) NULL,
  UploadDate DATETIME NOT NULL,
  SentTo VARCHAR(50) NULL,
  ActionResult VARCHAR(50) NULL,
  StartDate VARCHAR(30) NULL,
  StartTime VARCHAR(20) NULL,
  EndDate VARCHAR(30) NULL,
  EndTime VARCHAR(20) NULL,
  ScheduleTime DATETIME NULL,
  IsScheduleWise TINYINT NOT NULL DEFAULT 0,
  IsScheduleSent TINYINT NOT NULL DEFAULT 0,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ipAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS ralvinex.StudentFileHistory (
  studentFileHistoryId INT AUTO_INCREMENT PRIMARY KEY,
  FileId INT NOT NULL,
  StudentId INT NOT NULL,
  SentSMS VARCHAR(20) NULL,
  SMSResponse VARCHAR(500) NULL,
  SentNotification VARCHAR(20) NULL,
  NotificationResponse VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  IsRead TINYINT NOT NULL DEFAULT 0,
  ReadDate DATETIME NULL
);

-- Minutes after an upload during which homework may still be edited, a branch.
CREATE TABLE IF NOT EXISTS ptcsms.HomeworkEditableTime (
  BranchId INT PRIMARY KEY,
  EditTime INT NOT NULL DEFAULT 0
);

-- A date and time sent as yyyy-MM-dd[ HH:mm[:ss]], MM/dd/yyyy[ HH:mm:ss] (as the code writes
-- upload dates) or dd-MM-yyyy; NULL when empty.
CREATE OR REPLACE FUNCTION ralvinex.FileDate(v VARCHAR(40)) RETURNS DATETIME DETERMINISTIC
  RETURN CASE WHEN v IS NULL OR TRIM(v) = '' THEN NULL
              WHEN v REGEXP '^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}' THEN CAST(LEFT(REPLACE(v, 'T', ' '), 19) AS DATETIME)
              WHEN v REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4} [0-9]{1,2}:[0-9]{2}:[0-9]{2} [AP]M' THEN STR_TO_DATE(v, '%m/%d/%Y %h:%i:%s %p')
              WHEN v REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4} [0-9]{1,2}:[0-9]{2}:[0-9]{2}' THEN STR_TO_DATE(v, '%m/%d/%Y %H:%i:%s')
              WHEN v REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}$' THEN STR_TO_DATE(v, '%m/%d/%Y')
              WHEN v REGEXP '^[0-9]{1,2}-[0-9]{1,2}-[0-9]{4}$' THEN STR_TO_DATE(v, '%d-%m-%Y')
              ELSE NULL END;

-- The name of a file category code.
CREATE OR REPLACE FUNCTION ralvinex.FileCategoryName(pCode VARCHAR(20)) RETURNS VARCHAR(200)
  RETURN IFNULL((SELECT c.CategoryName FROM superadmin.FileCategory c WHERE c.FileCategoryCode = pCode ORDER BY c.Id LIMIT 1), pCode);

DELIMITER //

-- ===================================================================== doubts and complaints

-- Saves a doubt StudentId asks TeacherId (Rcode 0 when the student is unknown or Title empty).
CREATE OR REPLACE PROCEDURE dbo.AddDoutes(
  IN FilePath VARCHAR(500), IN Title VARCHAR(500), IN TeacherId INT, IN ActionFrom VARCHAR(50), IN StudentId INT,
  IN Description TEXT, IN BranchId INT, IN CreateBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) OR IFNULL(TRIM(Title), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Student and title are required';
  ELSE
    INSERT INTO dbo.DoutesMaster (BranchId, StudentId, TeacherId, Title, Description, FilePath, ActionFrom, CreateBy, IpAddress)
    VALUES (IFNULL(BranchId, (SELECT s.BranchId FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId)),
            StudentId, IFNULL(TeacherId, 0), Title, Description, FilePath, ActionFrom, CreateBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Doubt saved successfully';
  END IF;
END //

-- The doubts of BranchId, of TeacherId (asked to or shared with the teacher) and of StudentId
-- when > 0, uploaded between FromDate and ToDate when given; newest first.
CREATE OR REPLACE PROCEDURE dbo.GetDoutes(
  IN TeacherId INT, IN StudentId INT, IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.DoutesMasterId, d.Title, d.Description, d.FilePath, d.BranchId, s.StudentName AS SentBy, s.ImagePath AS StudentImage,
         t.StaffName AS SentTo, DATE_FORMAT(d.CreatedOn, '%d-%m-%Y %H:%i') AS UploadDate
    FROM dbo.DoutesMaster d
    JOIN dbo.StudentMaster s ON s.StudentMasterId = d.StudentId
    LEFT JOIN dbo.StaffMaster t ON t.StaffMasterId = d.TeacherId
   WHERE d.IsActive = 1 AND (IFNULL(BranchId, 0) = 0 OR d.BranchId = BranchId)
     AND (IFNULL(StudentId, 0) = 0 OR d.StudentId = StudentId)
     AND (IFNULL(TeacherId, 0) = 0 OR d.TeacherId = TeacherId
          OR EXISTS (SELECT 1 FROM dbo.DoutesShare sh WHERE sh.DoutesMasterId = d.DoutesMasterId AND sh.TeacherId = TeacherId))
     AND (ralvinex.ToDate(FromDate) IS NULL OR DATE(d.CreatedOn) >= ralvinex.ToDate(FromDate))
     AND (ralvinex.ToDate(ToDate) IS NULL OR DATE(d.CreatedOn) <= ralvinex.ToDate(ToDate))
   ORDER BY d.DoutesMasterId DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action: teacher (the doubts asked to or shared with TeacherId), student (the doubts StudentId
-- asked, with those shared with the student), any other value: every doubt of BranchId.
CREATE OR REPLACE PROCEDURE dbo.GetDoutes_New(
  IN Action VARCHAR(20), IN TeacherId INT, IN StudentId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.DoutesMasterId, d.Title, d.Description, d.FilePath, d.BranchId, s.StudentName AS SentBy, s.ImagePath AS StudentImage,
         t.StaffName AS SentTo, DATE_FORMAT(d.CreatedOn, '%d-%m-%Y %H:%i') AS UploadDate
    FROM dbo.DoutesMaster d
    JOIN dbo.StudentMaster s ON s.StudentMasterId = d.StudentId
    LEFT JOIN dbo.StaffMaster t ON t.StaffMasterId = d.TeacherId
   WHERE d.IsActive = 1
     AND CASE LOWER(IFNULL(Action, ''))
           WHEN 'teacher' THEN d.TeacherId = TeacherId
                OR EXISTS (SELECT 1 FROM dbo.DoutesShare sh WHERE sh.DoutesMasterId = d.DoutesMasterId AND sh.TeacherId = TeacherId)
           WHEN 'student' THEN d.StudentId = StudentId
                OR EXISTS (SELECT 1 FROM dbo.DoutesShare sh WHERE sh.DoutesMasterId = d.DoutesMasterId AND sh.StudentId = StudentId)
           ELSE d.BranchId = BranchId END
   ORDER BY d.DoutesMasterId DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The teachers of the student's class section (dbo.StaffSectionAssign) and its class teachers.
CREATE OR REPLACE PROCEDURE dbo.GetTeacherList_StudentIdWise(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DISTINCT t.StaffMasterId AS StaffId, t.StaffName
    FROM dbo.StudentMaster s
    JOIN dbo.StaffMaster t ON t.IsActive = 1 AND t.BranchId = s.BranchId
   WHERE s.StudentMasterId = StudentId
     AND (EXISTS (SELECT 1 FROM dbo.StaffSectionAssign a WHERE a.StaffId = t.StaffMasterId AND a.ClassId = s.ClassId AND a.SectionId = s.SectionId AND a.IsActive = 1)
          OR EXISTS (SELECT 1 FROM dbo.ClassTeacherAssign c WHERE c.StaffId = t.StaffMasterId AND c.ClassId = s.ClassId AND c.SectionId = s.SectionId AND c.IsActive = 1))
   ORDER BY t.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No teacher found');
END //

-- The class teachers of the student's class section.
CREATE OR REPLACE PROCEDURE dbo.GetClassTeacherList_StudentIdWise(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DISTINCT t.StaffMasterId AS StaffId, t.StaffName
    FROM dbo.StudentMaster s
    JOIN dbo.ClassTeacherAssign c ON c.ClassId = s.ClassId AND c.SectionId = s.SectionId AND c.IsActive = 1
    JOIN dbo.StaffMaster t ON t.StaffMasterId = c.StaffId AND t.IsActive = 1
   WHERE s.StudentMasterId = StudentId
   ORDER BY t.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No class teacher found');
END //

-- The active staff of the student's branch, with their designations.
CREATE OR REPLACE PROCEDURE dbo.GetStaffListForComplaint(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.StaffMasterId, t.StaffName, d.DesignationName
    FROM dbo.StudentMaster s
    JOIN dbo.StaffMaster t ON t.BranchId = s.BranchId AND t.IsActive = 1
    LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = t.DesignationId
   WHERE s.StudentMasterId = StudentId
   ORDER BY t.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

-- The active staff of BranchId, with their designations.
CREATE OR REPLACE PROCEDURE dbo.GetBranchStaffForComplaint(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.StaffMasterId AS StaffId, t.StaffName, d.DesignationName
    FROM dbo.StaffMaster t
    LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = t.DesignationId
   WHERE t.BranchId = BranchId AND t.IsActive = 1
   ORDER BY t.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

-- The teachers of BranchId who have been asked doubts.
CREATE OR REPLACE PROCEDURE dbo.GetDouteTeacherList(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.StaffMasterId AS StaffId, t.StaffName, d.DesignationName
    FROM dbo.StaffMaster t
    LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = t.DesignationId
   WHERE EXISTS (SELECT 1 FROM dbo.DoutesMaster m WHERE m.TeacherId = t.StaffMasterId AND m.BranchId = BranchId AND m.IsActive = 1)
   ORDER BY t.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No teacher found');
END //

-- Saves a complaint StudentId makes to TeacherId (Rcode 0 when the student is unknown or Title empty).
CREATE OR REPLACE PROCEDURE dbo.AddComplaints(
  IN FilePath VARCHAR(500), IN Title VARCHAR(500), IN TeacherId INT, IN ActionFrom VARCHAR(50), IN StudentId INT,
  IN Description TEXT, IN BranchId INT, IN CreateBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) OR IFNULL(TRIM(Title), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Student and title are required';
  ELSE
    INSERT INTO dbo.ComplaintMaster (BranchId, StudentId, TeacherId, Title, Description, FilePath, ActionFrom, CreateBy, IpAddress)
    VALUES (IFNULL(BranchId, (SELECT s.BranchId FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId)),
            StudentId, IFNULL(TeacherId, 0), Title, Description, FilePath, ActionFrom, CreateBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Complaint saved successfully';
  END IF;
END //

-- The complaints of BranchId, of TeacherId and StudentId when > 0, between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.GetComplaintsList(
  IN TeacherId INT, IN StudentId INT, IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.ComplaintMasterId AS DoutesMasterId, c.Title, c.Description, c.FilePath, c.BranchId, s.StudentName AS SentBy,
         s.ImagePath AS StudentImage, t.StaffName AS SentTo, DATE_FORMAT(c.CreatedOn, '%d-%m-%Y %H:%i') AS UploadDate
    FROM dbo.ComplaintMaster c
    JOIN dbo.StudentMaster s ON s.StudentMasterId = c.StudentId
    LEFT JOIN dbo.StaffMaster t ON t.StaffMasterId = c.TeacherId
   WHERE c.IsActive = 1 AND (IFNULL(BranchId, 0) = 0 OR c.BranchId = BranchId)
     AND (IFNULL(StudentId, 0) = 0 OR c.StudentId = StudentId)
     AND (IFNULL(TeacherId, 0) = 0 OR c.TeacherId = TeacherId)
     AND (ralvinex.ToDate(FromDate) IS NULL OR DATE(c.CreatedOn) >= ralvinex.ToDate(FromDate))
     AND (ralvinex.ToDate(ToDate) IS NULL OR DATE(c.CreatedOn) <= ralvinex.ToDate(ToDate))
   ORDER BY c.ComplaintMasterId DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Saves a reply (from TeacherId, or a further question from StudentId when > 0) to a complaint:
-- one row a file of FilePathList ([{Description, FilePath, FileType}]), or one row of Description.
-- Returns the complaint's student (StudentId, StudentName, ParentId). Rcode 0 for an unknown complaint.
CREATE OR REPLACE PROCEDURE dbo.SaveComplaintsReply(
  IN ComplaintMasterId INT, IN FilePathList JSON, IN TeacherId INT, IN StudentId INT, IN Description TEXT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.ComplaintMaster c WHERE c.ComplaintMasterId = ComplaintMasterId) THEN
    SET Rcode = 0, Rmessage = 'Complaint not found';
  ELSE
    INSERT INTO dbo.ComplaintReply (ComplaintMasterId, TeacherId, StudentId, Description, FilePath, FileType, IpAddress)
    SELECT ComplaintMasterId, IFNULL(TeacherId, 0), IFNULL(StudentId, 0), IFNULL(NULLIF(f.Description, ''), Description), f.FilePath, f.FileType, IpAddress
      FROM JSON_TABLE(IFNULL(FilePathList, '[]'), '$[*]' COLUMNS (Description TEXT PATH '$.Description',
           FilePath VARCHAR(500) PATH '$.FilePath', FileType VARCHAR(50) PATH '$.FileType')) f;
    IF ROW_COUNT() <= 0 THEN
      INSERT INTO dbo.ComplaintReply (ComplaintMasterId, TeacherId, StudentId, Description, IpAddress)
      VALUES (ComplaintMasterId, IFNULL(TeacherId, 0), IFNULL(StudentId, 0), Description, IpAddress);
    END IF;
    SET Rcode = 1, Rmessage = 'Reply saved successfully';
  END IF;
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ParentId
    FROM dbo.ComplaintMaster c JOIN dbo.StudentMaster s ON s.StudentMasterId = c.StudentId
   WHERE c.ComplaintMasterId = ComplaintMasterId;
END //

-- The replies of a complaint, oldest first (AskOrReply: Ask from the student, Reply from staff).
CREATE OR REPLACE PROCEDURE dbo.GetComplaintsReplyByComplaintId(IN ComplaintMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.Id, r.ComplaintMasterId, r.Description, r.FilePath, r.FileType,
         IF(r.StudentId > 0, s.StudentName, t.StaffName) AS ReplyBy, IF(r.StudentId > 0, s.ImagePath, t.ImagePath) AS replyerImage,
         DATE_FORMAT(r.CreatedOn, '%d-%m-%Y %H:%i') AS UploadDate, IF(r.StudentId > 0, 'Ask', 'Reply') AS AskOrReply
    FROM dbo.ComplaintReply r
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
    LEFT JOIN dbo.StaffMaster t ON t.StaffMasterId = r.TeacherId
   WHERE r.ComplaintMasterId = ComplaintMasterId
   ORDER BY r.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No reply found');
END //

-- Saves a reply to a doubt as SaveComplaintsReply does; returns the doubt's student.
CREATE OR REPLACE PROCEDURE dbo.SaveDoutesReply(
  IN DoutesMasterId INT, IN FilePathList JSON, IN TeacherId INT, IN StudentId INT, IN Description TEXT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.DoutesMaster d WHERE d.DoutesMasterId = DoutesMasterId) THEN
    SET Rcode = 0, Rmessage = 'Doubt not found';
  ELSE
    INSERT INTO dbo.DoutesReply (DoutesMasterId, TeacherId, StudentId, Description, FilePath, FileType, IpAddress)
    SELECT DoutesMasterId, IFNULL(TeacherId, 0), IFNULL(StudentId, 0), IFNULL(NULLIF(f.Description, ''), Description), f.FilePath, f.FileType, IpAddress
      FROM JSON_TABLE(IFNULL(FilePathList, '[]'), '$[*]' COLUMNS (Description TEXT PATH '$.Description',
           FilePath VARCHAR(500) PATH '$.FilePath', FileType VARCHAR(50) PATH '$.FileType')) f;
    IF ROW_COUNT() <= 0 THEN
      INSERT INTO dbo.DoutesReply (DoutesMasterId, TeacherId, StudentId, Description, IpAddress)
      VALUES (DoutesMasterId, IFNULL(TeacherId, 0), IFNULL(StudentId, 0), Description, IpAddress);
    END IF;
    SET Rcode = 1, Rmessage = 'Reply saved successfully';
  END IF;
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ParentId
    FROM dbo.DoutesMaster d JOIN dbo.StudentMaster s ON s.StudentMasterId = d.StudentId
   WHERE d.DoutesMasterId = DoutesMasterId;
END //

-- The replies of a doubt, oldest first.
CREATE OR REPLACE PROCEDURE dbo.GetDoutesReplyByDoutesId(IN DoutesMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.Id, r.DoutesMasterId, r.Description, r.FilePath, r.FileType,
         IF(r.StudentId > 0, s.StudentName, t.StaffName) AS ReplyBy, IF(r.StudentId > 0, s.ImagePath, t.ImagePath) AS replyerImage,
         DATE_FORMAT(r.CreatedOn, '%d-%m-%Y %H:%i') AS UploadDate, IF(r.StudentId > 0, 'Ask', 'Reply') AS AskOrReply
    FROM dbo.DoutesReply r
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
    LEFT JOIN dbo.StaffMaster t ON t.StaffMasterId = r.TeacherId
   WHERE r.DoutesMasterId = DoutesMasterId
   ORDER BY r.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No reply found');
END //

-- Action: SAVE shares the doubt with the students and teachers of DouteShareList
-- ([{StudentId, TeacherId}], each once), GET lists the people it is shared with.
CREATE OR REPLACE PROCEDURE dbo.SaveGetShareDoutes(
  IN Action VARCHAR(20), IN DoutesMasterId INT, IN DouteShareList JSON, IN BranchId INT, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.DoutesMaster d WHERE d.DoutesMasterId = DoutesMasterId) THEN
    SET Rcode = 0, Rmessage = 'Doubt not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.DoutesShare (DoutesMasterId, StudentId, TeacherId, BranchId, CreatedBy, IpAddress)
    SELECT DISTINCT DoutesMasterId, ralvinex.ToInt(l.StudentId), ralvinex.ToInt(l.TeacherId), BranchId, CreatedBy, IpAddress
      FROM JSON_TABLE(IFNULL(DouteShareList, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', TeacherId VARCHAR(20) PATH '$.TeacherId')) l
     WHERE ralvinex.ToInt(l.StudentId) + ralvinex.ToInt(l.TeacherId) > 0
       AND NOT EXISTS (SELECT 1 FROM dbo.DoutesShare x WHERE x.DoutesMasterId = DoutesMasterId
                         AND x.StudentId = ralvinex.ToInt(l.StudentId) AND x.TeacherId = ralvinex.ToInt(l.TeacherId));
    SET Rcode = 1, Rmessage = 'Doubt shared successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT sh.Id, IF(sh.StudentId > 0, sh.StudentId, sh.TeacherId) AS SharedPersonId,
         IF(sh.StudentId > 0, s.StudentName, t.StaffName) AS SharedPersonName, IF(sh.StudentId > 0, s.FatherName, t.FatherName) AS FatherName,
         s.AdmissionNumber, s.RollNo, IF(sh.StudentId > 0, s.MobileNo1, t.MobileNo1) AS MobileNo1,
         IF(sh.StudentId > 0, s.ImagePath, t.ImagePath) AS ImagePath, c.ClassName, se.SectionName,
         IF(sh.StudentId > 0, 'Student', 'Teacher') AS UserType, DATE_FORMAT(sh.CreatedOn, '%d-%m-%Y %H:%i') AS UploadDate
    FROM dbo.DoutesShare sh
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = sh.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN dbo.StaffMaster t ON t.StaffMasterId = sh.TeacherId
   WHERE sh.DoutesMasterId = DoutesMasterId AND Rcode = 1
   ORDER BY sh.Id;
END //

-- ===================================================================== events

-- Saves an event category of BranchId (updates Id when > 0); Rcode 0 when the name is empty,
-- already used in the branch, or Id is unknown.
CREATE OR REPLACE PROCEDURE dbo.SaveEventCategory(
  IN BranchId INT, IN Id INT, IN CreatedBy INT, IN CategoryName VARCHAR(200), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(CategoryName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Category name is required';
  ELSEIF EXISTS (SELECT 1 FROM dbo.EventCategory c WHERE c.BranchId = BranchId AND c.CategoryName = TRIM(CategoryName)
                    AND c.IsActive = 1 AND c.Id <> IFNULL(Id, 0)) THEN
    SET Rcode = 0, Rmessage = 'Category already exists';
  ELSEIF IFNULL(Id, 0) > 0 THEN
    UPDATE dbo.EventCategory c SET c.CategoryName = TRIM(CategoryName), c.IpAddress = IpAddress WHERE c.Id = Id AND c.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Category updated successfully', 'Category not found');
  ELSE
    INSERT INTO dbo.EventCategory (BranchId, CategoryName, CreatedBy, IpAddress) VALUES (BranchId, TRIM(CategoryName), CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Category saved successfully';
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.GetEventCategory(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.Id, c.BranchId, c.CategoryName, DATE_FORMAT(c.CreatedOn, '%d-%m-%Y') AS UploadDate
    FROM dbo.EventCategory c WHERE c.BranchId = BranchId AND c.IsActive = 1 ORDER BY c.CategoryName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Records Results and OverAllResult for the event's students listed in StaffIdListEvent
-- ([{StaffId}], the students' ids); Rcode 0 when none of them got the event.
CREATE OR REPLACE PROCEDURE dbo.SaveEventResults(
  IN EventId INT, IN Results VARCHAR(200), IN OverAllResult VARCHAR(200), IN StaffIdListEvent JSON,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.EventStudent es
    JOIN JSON_TABLE(IFNULL(StaffIdListEvent, '[]'), '$[*]' COLUMNS (StaffId VARCHAR(20) PATH '$.StaffId')) l
      ON es.StudentId = ralvinex.ToInt(l.StaffId)
     SET es.StudentResult = Results, es.OverAllResult = OverAllResult
   WHERE es.EventMasterId = EventId;
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Result saved successfully', 'No student of the event found');
END //

-- The students an event is for: those of StudentIdList, of the classes of ClassIdList and of
-- the houses of HouseNameList (shared by SaveUpdateDeleteEventMaster).
CREATE OR REPLACE PROCEDURE dbo.EventAddStudents(IN pEventId INT, IN pBranchId INT)
BEGIN
  INSERT INTO dbo.EventStudent (EventMasterId, StudentId)
  SELECT pEventId, s.StudentMasterId FROM dbo.StudentMaster s
   WHERE s.BranchId = pBranchId AND s.IsActive = 1
     AND (s.ClassId IN (SELECT ec.ClassId FROM dbo.EventClass ec WHERE ec.EventMasterId = pEventId)
          OR s.HouseName IN (SELECT eh.HouseName FROM dbo.EventHouse eh WHERE eh.EventMasterId = pEventId)
          OR s.StudentMasterId IN (SELECT ex.StudentId FROM dbo.EventStudent ex WHERE ex.EventMasterId = -pEventId))
     AND NOT EXISTS (SELECT 1 FROM dbo.EventStudent x WHERE x.EventMasterId = pEventId AND x.StudentId = s.StudentMasterId);
  DELETE FROM dbo.EventStudent WHERE EventMasterId = -pEventId;
END //

-- Action: SAVE adds an event with its files, classes, houses and students, UPDATE changes event
-- Id (its files, classes, houses and students are replaced by the lists when these are not
-- empty), DELETE removes event Id. SAVE and UPDATE return the event's students to notify.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateDeleteEventMaster(
  IN Action VARCHAR(20), IN EventFilePath JSON, IN ClassIdList JSON, IN StudentIdList JSON, IN HouseNameList JSON,
  IN Location VARCHAR(300), IN Id INT, IN BranchId INT, IN CreatedBy INT, IN EventCategoryId INT, IN EventName VARCHAR(300),
  IN Description TEXT, IN SentTo VARCHAR(50), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN StartTime VARCHAR(20),
  IN EndTime VARCHAR(20), IN CommonMasterValueCode VARCHAR(20), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT Id;
  DECLARE vBranch INT DEFAULT BranchId;
  IF Action = 'SAVE' AND IFNULL(TRIM(EventName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Event name is required';
  ELSEIF Action IN ('UPDATE', 'DELETE') AND NOT EXISTS (SELECT 1 FROM dbo.EventMaster e WHERE e.Id = vId AND e.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Event not found';
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.EventMaster e SET e.IsActive = 0, e.UpdatedOn = NOW(), e.IpAddress = IpAddress WHERE e.Id = vId;
    SET Rcode = 1, Rmessage = 'Event deleted successfully';
  ELSEIF Action IN ('SAVE', 'UPDATE') THEN
    IF Action = 'SAVE' THEN
      INSERT INTO dbo.EventMaster (BranchId, EventCategoryId, EventName, Description, SentTo, FromDate, ToDate, StartTime, EndTime,
                                   Location, CommonMasterValueCode, CreatedBy, IpAddress)
      VALUES (BranchId, EventCategoryId, EventName, Description, SentTo, ralvinex.ToDate(FromDate), ralvinex.ToDate(ToDate),
              StartTime, EndTime, Location, ralvinex.ToInt(CommonMasterValueCode), CreatedBy, IpAddress);
      SET vId = LAST_INSERT_ID();
      SET Rmessage = 'Event saved successfully';
    ELSE
      UPDATE dbo.EventMaster e
         SET e.EventCategoryId = EventCategoryId, e.EventName = EventName, e.Description = Description, e.SentTo = SentTo,
             e.FromDate = ralvinex.ToDate(FromDate), e.ToDate = ralvinex.ToDate(ToDate), e.StartTime = StartTime, e.EndTime = EndTime,
             e.Location = Location, e.CommonMasterValueCode = ralvinex.ToInt(CommonMasterValueCode), e.UpdatedBy = CreatedBy,
             e.UpdatedOn = NOW(), e.IpAddress = IpAddress
       WHERE e.Id = vId;
      SELECT e.BranchId INTO vBranch FROM dbo.EventMaster e WHERE e.Id = vId;
      IF JSON_LENGTH(IFNULL(EventFilePath, '[]')) > 0 THEN DELETE FROM dbo.EventFile WHERE EventMasterId = vId; END IF;
      IF JSON_LENGTH(IFNULL(ClassIdList, '[]')) + JSON_LENGTH(IFNULL(HouseNameList, '[]')) + JSON_LENGTH(IFNULL(StudentIdList, '[]')) > 0 THEN
        DELETE FROM dbo.EventClass WHERE EventMasterId = vId;
        DELETE FROM dbo.EventHouse WHERE EventMasterId = vId;
        DELETE FROM dbo.EventStudent WHERE EventMasterId = vId;
      END IF;
      SET Rmessage = 'Event updated successfully';
    END IF;
    INSERT INTO dbo.EventFile (EventMasterId, FilePath, FileType)
    SELECT vId, f.FilePath, f.FileType FROM JSON_TABLE(IFNULL(EventFilePath, '[]'), '$[*]' COLUMNS (
           FilePath VARCHAR(500) PATH '$.FilePath', FileType VARCHAR(50) PATH '$.FileType')) f;
    INSERT INTO dbo.EventClass (EventMasterId, ClassId)
    SELECT vId, ralvinex.ToInt(c.ClassId) FROM JSON_TABLE(IFNULL(ClassIdList, '[]'), '$[*]' COLUMNS (ClassId VARCHAR(20) PATH '$.ClassId')) c
     WHERE ralvinex.ToInt(c.ClassId) > 0;
    INSERT INTO dbo.EventHouse (EventMasterId, IndexNo, HouseName)
    SELECT vId, ralvinex.ToInt(h.IndexNo), h.HouseName FROM JSON_TABLE(IFNULL(HouseNameList, '[]'), '$[*]' COLUMNS (
           IndexNo VARCHAR(20) PATH '$.IndexNo', HouseName VARCHAR(100) PATH '$.HouseName')) h
     WHERE IFNULL(h.HouseName, '') <> '';
    -- the chosen students wait under the negative id until EventAddStudents takes them
    INSERT INTO dbo.EventStudent (EventMasterId, StudentId)
    SELECT -vId, ralvinex.ToInt(s.StudentId) FROM JSON_TABLE(IFNULL(StudentIdList, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId')) s
     WHERE ralvinex.ToInt(s.StudentId) > 0;
    CALL dbo.EventAddStudents(vId, vBranch);
    SET Rcode = 1;
    SELECT es.EventMasterId AS EventId, es.StudentId, s.MobileNo1, e.EventName AS SentMessageTemplate, 'Event' AS Title,
           s.UsedApp, s.UsedSMS, 'N' AS RALVINEX, es.SentSMS, es.SMSResponse, es.SentNotification, es.NotificationResponse
      FROM dbo.EventStudent es
      JOIN dbo.EventMaster e ON e.Id = es.EventMasterId
      JOIN dbo.StudentMaster s ON s.StudentMasterId = es.StudentId
     WHERE es.EventMasterId = vId
     ORDER BY es.Id;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Action: UPDATE changes the name, dates, times, place, description and category of event Id.
CREATE OR REPLACE PROCEDURE dbo.UpdateEventMaster(
  IN Action VARCHAR(20), IN Id INT, IN EventName VARCHAR(300), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN Location VARCHAR(300), IN StartTime VARCHAR(20), IN EndTime VARCHAR(20), IN Description TEXT, IN BranchId INT,
  IN UpdatedBy INT, IN EventCategoryId INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'UPDATE' THEN
    UPDATE dbo.EventMaster e
       SET e.EventName = IFNULL(EventName, e.EventName), e.FromDate = IFNULL(ralvinex.ToDate(FromDate), e.FromDate),
           e.ToDate = IFNULL(ralvinex.ToDate(ToDate), e.ToDate), e.Location = IFNULL(Location, e.Location),
           e.StartTime = IFNULL(StartTime, e.StartTime), e.EndTime = IFNULL(EndTime, e.EndTime),
           e.Description = IFNULL(Description, e.Description), e.EventCategoryId = IFNULL(NULLIF(EventCategoryId, 0), e.EventCategoryId),
           e.UpdatedBy = UpdatedBy, e.UpdatedOn = NOW(), e.IpAddress = IpAddress
     WHERE e.Id = Id AND e.IsActive = 1 AND (IFNULL(BranchId, 0) = 0 OR e.BranchId = BranchId);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Event updated successfully', 'Event not found');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- The events of BranchId (of EventCategoryId when > 0, overlapping FromDate..ToDate when given).
-- Action: GET (any value lists). EventType: Upcoming, Ongoing or Completed by today's date.
CREATE OR REPLACE PROCEDURE dbo.GetEventMaster(
  IN BranchId INT, IN EventCategoryId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN Action VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.Id, e.BranchId, c.CategoryName, DATE_FORMAT(e.CreatedOn, '%d-%m-%Y') AS UploadDate, IFNULL(e.EventCategoryId, 0) AS EventCategoryId,
         e.EventName, e.Description, DATE_FORMAT(e.FromDate, '%d-%m-%Y') AS FromDate, DATE_FORMAT(e.ToDate, '%d-%m-%Y') AS ToDate,
         e.StartTime, e.EndTime, e.SentTo,
         (SELECT COUNT(*) FROM dbo.EventFile f WHERE f.EventMasterId = e.Id) AS FileCount,
         (SELECT COUNT(*) FROM dbo.EventStudent s WHERE s.EventMasterId = e.Id) AS StudentCount,
         IFNULL(e.CommonMasterValueCode, 0) AS CommonMasterValueCode,
         CASE WHEN e.FromDate > CURDATE() THEN 'Upcoming' WHEN IFNULL(e.ToDate, e.FromDate) < CURDATE() THEN 'Completed' ELSE 'Ongoing' END AS EventType,
         e.Location AS EventLocation
    FROM dbo.EventMaster e
    LEFT JOIN dbo.EventCategory c ON c.Id = e.EventCategoryId
   WHERE e.BranchId = BranchId AND e.IsActive = 1
     AND (IFNULL(EventCategoryId, 0) = 0 OR e.EventCategoryId = EventCategoryId)
     AND (ralvinex.ToDate(ToDate) IS NULL OR e.FromDate <= ralvinex.ToDate(ToDate))
     AND (ralvinex.ToDate(FromDate) IS NULL OR IFNULL(e.ToDate, e.FromDate) >= ralvinex.ToDate(FromDate))
   ORDER BY e.FromDate DESC, e.Id DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Records the send results of the event's students ([{studentFileHistoryId (the event id),
-- StudentId, SMSResponse, SentSMS, SentNotification, NotificationResponse}]).
CREATE OR REPLACE PROCEDURE dbo.SaveEventSentToStudentNotification(IN EventStudentList JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.EventStudent es
    JOIN JSON_TABLE(IFNULL(EventStudentList, '[]'), '$[*]' COLUMNS (EventId VARCHAR(20) PATH '$.studentFileHistoryId',
         StudentId VARCHAR(20) PATH '$.StudentId', SMSResponse VARCHAR(500) PATH '$.SMSResponse', SentSMS VARCHAR(20) PATH '$.SentSMS',
         SentNotification VARCHAR(20) PATH '$.SentNotification', NotificationResponse VARCHAR(500) PATH '$.NotificationResponse')) l
      ON es.EventMasterId = ralvinex.ToInt(l.EventId) AND es.StudentId = ralvinex.ToInt(l.StudentId)
     SET es.SMSResponse = l.SMSResponse, es.SentSMS = l.SentSMS, es.SentNotification = l.SentNotification,
         es.NotificationResponse = l.NotificationResponse;
  SET Rcode = IF(ROW_COUNT() >= 0, 1, 0), Rmessage = 'Notification status saved';
END //

CREATE OR REPLACE PROCEDURE dbo.GetEventFileByEventId(IN EventId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT f.Id, f.EventMasterId, f.FilePath, f.FileType FROM dbo.EventFile f WHERE f.EventMasterId = EventId ORDER BY f.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No file found');
END //

-- The students an event was sent to, with their results: of EventId when > 0, else of every
-- event of BranchId.
CREATE OR REPLACE PROCEDURE dbo.GetStudentRecordSentEvent(IN EventId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT es.Id, es.StudentId, s.StudentName, s.FatherName, s.AdmissionNumber, s.RollNo, s.MobileNo1, c.ClassName, se.SectionName,
         s.HouseName, es.StudentResult, es.OverAllResult, e.EventName, DATE_FORMAT(e.FromDate, '%d-%m-%Y') AS Date
    FROM dbo.EventStudent es
    JOIN dbo.EventMaster e ON e.Id = es.EventMasterId AND e.IsActive = 1
    JOIN dbo.StudentMaster s ON s.StudentMasterId = es.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
   WHERE (IFNULL(EventId, 0) > 0 AND es.EventMasterId = EventId) OR (IFNULL(EventId, 0) = 0 AND e.BranchId = BranchId)
   ORDER BY e.Id, c.ClassName, se.SectionName, s.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The events StudentId of BranchId was sent, with the send result and the student's result.
-- Action: GET (any value lists).
CREATE OR REPLACE PROCEDURE examptc.ViewEventsforStudentId(IN BranchId INT, IN StudentId INT, IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.Id, e.BranchId, c.CategoryName, e.EventCategoryId, e.EventName, e.Description,
         DATE_FORMAT(e.FromDate, '%d-%m-%Y') AS FromDate, DATE_FORMAT(e.ToDate, '%d-%m-%Y') AS ToDate, e.StartTime, e.EndTime,
         e.Location AS EventLocation, e.SentTo, es.StudentId, s.StudentName, e.EventName AS Title, e.Description AS MessageDetail,
         es.SentSMS, es.SMSResponse, es.StudentResult, es.OverAllResult
    FROM dbo.EventStudent es
    JOIN dbo.EventMaster e ON e.Id = es.EventMasterId AND e.IsActive = 1
    JOIN dbo.StudentMaster s ON s.StudentMasterId = es.StudentId
    LEFT JOIN dbo.EventCategory c ON c.Id = e.EventCategoryId
   WHERE es.StudentId = StudentId AND (IFNULL(BranchId, 0) = 0 OR e.BranchId = BranchId)
   ORDER BY e.FromDate DESC, e.Id DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

DELIMITER ;

DELIMITER //

-- ===================================================================== file categories

-- The active file categories assigned to BranchId.
CREATE OR REPLACE PROCEDURE ralvinex.Proc_GetFileCategory(IN BranchId INT)
BEGIN
  SELECT c.Id, c.FileCategoryCode, c.CategoryName
    FROM superadmin.FileCategory c
   WHERE c.IsActive = 1
     AND EXISTS (SELECT 1 FROM ptcsms.FileCategoryBranch a
                  WHERE a.FileCategoryCode = c.FileCategoryCode AND a.BranchId = BranchId AND a.IsActive = 1)
   ORDER BY c.FileCategoryCode;
END //

-- The schedule times of BranchId (of FileCategoryCode when given) (shared by the three below).
CREATE OR REPLACE PROCEDURE ralvinex.ScheduleTimeList(IN pBranchId INT, IN pCode VARCHAR(20))
BEGIN
  SELECT t.Id, t.FileCategoryCode, ralvinex.FileCategoryName(t.FileCategoryCode) AS CategoryName, t.ActivationTime
    FROM ralvinex.FileCategoryScheduleTime t
   WHERE t.BranchId = pBranchId AND (IFNULL(pCode, '') = '' OR t.FileCategoryCode = pCode)
   ORDER BY t.FileCategoryCode;
END //

-- Action: Save sets the time of each category of TimeList ([{CategoryId (the category code),
-- ScheduleTime}]) for BranchId, then lists the branch's times. Rcode 0 when TimeList is empty.
CREATE OR REPLACE PROCEDURE ralvinex.SaveScheduleTime(
  IN TimeList JSON, IN Action VARCHAR(20), IN BranchId INT, IN SchoolId INT, IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action <> 'Save' OR JSON_LENGTH(IFNULL(TimeList, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No schedule time given';
  ELSE
    DELETE t FROM ralvinex.FileCategoryScheduleTime t
      JOIN JSON_TABLE(TimeList, '$[*]' COLUMNS (Code VARCHAR(20) PATH '$.CategoryId')) l ON t.FileCategoryCode = l.Code
     WHERE t.BranchId = BranchId;
    INSERT INTO ralvinex.FileCategoryScheduleTime (BranchId, SchoolId, FileCategoryCode, ActivationTime, CreatedBy, IpAddress)
    SELECT BranchId, SchoolId, l.Code, l.ScheduleTime, CreatedBy, IpAddress
      FROM JSON_TABLE(TimeList, '$[*]' COLUMNS (Code VARCHAR(20) PATH '$.CategoryId', ScheduleTime VARCHAR(20) PATH '$.ScheduleTime')) l
     WHERE IFNULL(l.Code, '') <> '';
    SET Rcode = 1, Rmessage = 'Schedule time saved successfully';
  END IF;
  CALL ralvinex.ScheduleTimeList(BranchId, NULL);
END //

-- Action: Delete removes the time of FileCategoryCode for BranchId, then lists the branch's
-- times. Rcode 0 when the category has no time.
CREATE OR REPLACE PROCEDURE ralvinex.DeleteScheduleTime(
  IN Action VARCHAR(20), IN BranchId INT, IN SchoolId INT, IN FileCategoryCode VARCHAR(20), IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action = 'Delete' THEN
    DELETE t FROM ralvinex.FileCategoryScheduleTime t WHERE t.BranchId = BranchId AND t.FileCategoryCode = FileCategoryCode;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Schedule time deleted successfully', 'Schedule time not found');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL ralvinex.ScheduleTimeList(BranchId, NULL);
END //

-- Action: Get lists the times of BranchId (of FileCategoryCode when given); Rcode 0 when none.
CREATE OR REPLACE PROCEDURE ralvinex.GetScheduleTime(
  IN Action VARCHAR(20), IN BranchId INT, IN SchoolId INT, IN FileCategoryCode VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL ralvinex.ScheduleTimeList(BranchId, FileCategoryCode);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- ===================================================================== gallery

-- The active students of BranchId (of ClassId and SectionId when given) to send a message to.
CREATE OR REPLACE PROCEDURE ralvinex.getStudentlistForCircular(
  IN ClassId INT, IN SectionId INT, IN BranchId INT, IN ActionResult VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.MobileNo1, IFNULL(s.UsedApp, 'Y') AS UsedApp, IFNULL(s.UsedSMS, 'N') AS UsedSMS,
         'N' AS RALVINEX, c.ClassName, se.SectionName
    FROM dbo.StudentMaster s
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
   ORDER BY s.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No student found');
END //

-- Saves a gallery item (pType Image / Video) sent to the students of StudentHistory
-- ([{StudentId, SMSResponse, SentSMS, SentNotification, NotificationResponse, SentMessageTemplate}])
-- and returns them; Rcode 0 when no student is given (shared by AddImageGallery, AddVideoGallery).
CREATE OR REPLACE PROCEDURE ralvinex.AddGallery(
  IN pType VARCHAR(10), IN pPath VARCHAR(500), IN pThumb VARCHAR(500), IN pTitle VARCHAR(500), IN pCreatedBy INT,
  IN pIp VARCHAR(50), IN pStudents JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT 0;
  IF JSON_LENGTH(IFNULL(pStudents, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No student given';
  ELSE
    INSERT INTO ralvinex.Gallery (GalleryType, Path, ThumbPath, Title, CreatedBy, ipAddress) VALUES (pType, pPath, pThumb, pTitle, pCreatedBy, pIp);
    SET vId = LAST_INSERT_ID();
    INSERT INTO ralvinex.GalleryStudent (GalleryId, StudentId, SentMessageTemplate, SentSMS, SMSResponse, SentNotification, NotificationResponse)
    SELECT vId, ralvinex.ToInt(l.StudentId), l.SentMessageTemplate, l.SentSMS, l.SMSResponse, l.SentNotification, l.NotificationResponse
      FROM JSON_TABLE(pStudents, '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', SMSResponse VARCHAR(500) PATH '$.SMSResponse',
           SentSMS VARCHAR(20) PATH '$.SentSMS', SentNotification VARCHAR(20) PATH '$.SentNotification',
           NotificationResponse VARCHAR(500) PATH '$.NotificationResponse', SentMessageTemplate VARCHAR(1000) PATH '$.SentMessageTemplate')) l
     WHERE ralvinex.ToInt(l.StudentId) > 0;
    SET Rcode = 1, Rmessage = CONCAT(pType, ' saved successfully');
  END IF;
  SELECT g.GalleryId AS ImageId, gs.StudentId, IFNULL(ralvinex.ToInt(s.RollNo), 0) AS RollNo, s.StudentName, s.FatherName, s.MobileNo1,
         s.EnrollmentNo, s.ImagePath, c.ClassName, se.SectionName, g.Path AS GalleryImagePath, g.ThumbPath AS ImageThumbPath,
         g.Path AS VideoPath, g.ThumbPath AS VideoThumbPath, g.Title, gs.SentSMS, gs.SMSResponse, gs.SentNotification, gs.NotificationResponse
    FROM ralvinex.GalleryStudent gs
    JOIN ralvinex.Gallery g ON g.GalleryId = gs.GalleryId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = gs.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
   WHERE gs.GalleryId = vId
   ORDER BY s.StudentName;
END //

CREATE OR REPLACE PROCEDURE ralvinex.AddImageGallery(
  IN ImagePath VARCHAR(500), IN ImageThumbPath VARCHAR(500), IN Title VARCHAR(500), IN CreatedBy INT, IN ipAddress VARCHAR(50),
  IN StudentHistory JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.AddGallery('Image', ImagePath, ImageThumbPath, Title, CreatedBy, ipAddress, StudentHistory, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ralvinex.AddVideoGallery(
  IN VideoPath VARCHAR(500), IN VideoThumbPath VARCHAR(500), IN Title VARCHAR(500), IN CreatedBy INT, IN ipAddress VARCHAR(50),
  IN StudentHistory JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.AddGallery('Video', VideoPath, VideoThumbPath, Title, CreatedBy, ipAddress, StudentHistory, Rcode, Rmessage);
END //

-- ===================================================================== online class links

-- The active links of a selection, newest first (shared by the procedures below):
-- pMode branch (BranchId, CreatedBy when > 0, ClassId/SectionId when > 0), class (ClassId and
-- SectionId), student (the links StudentId is one of the students of).
CREATE OR REPLACE PROCEDURE dbo.OnlineClassLinkList(IN pMode VARCHAR(10), IN pBranchId INT, IN pClassId INT, IN pSectionId INT,
  IN pCreatedBy INT, IN pStudentId INT)
BEGIN
  SELECT l.Id, l.BranchId, l.ClassId, l.SectionId, IFNULL(l.SubjectId, 0) AS SubjectId, c.ClassName, se.SectionName, sb.SubjectName,
         l.Link, l.OnlineDate, l.OnlineTime, l.EndTime, l.Details,
         CASE WHEN l.OnlineDate > CURDATE() THEN 'Upcoming' WHEN l.OnlineDate < CURDATE() THEN 'Expired' ELSE 'Today' END AS LinkStatus,
         t.StaffName AS SentBy
    FROM dbo.OnlineClassLink l
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = l.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = l.SectionId
    LEFT JOIN dbo.SubjectMaster sb ON sb.SubjectId = l.SubjectId
    LEFT JOIN dbo.StaffMaster t ON t.StaffMasterId = l.CreatedBy
   WHERE l.IsActive = 1
     AND CASE pMode
           WHEN 'branch' THEN l.BranchId = pBranchId AND (IFNULL(pCreatedBy, 0) = 0 OR l.CreatedBy = pCreatedBy)
                AND (IFNULL(pClassId, 0) = 0 OR l.ClassId = pClassId) AND (IFNULL(pSectionId, 0) = 0 OR l.SectionId = pSectionId)
           WHEN 'class' THEN l.ClassId = pClassId AND l.SectionId = pSectionId
           ELSE EXISTS (SELECT 1 FROM dbo.OnlineClassLinkStudent ls WHERE ls.OnlineClassLinkId = l.Id AND ls.StudentId = pStudentId) END
   ORDER BY l.OnlineDate DESC, l.Id DESC;
END //

-- Action: save (a link for ClassId/SectionId, for the students of StudentIdList ([{StudentId}])
-- or else every student of the section; lists the branch's links of that section), get (the
-- links CreatedBy sent to ClassId/SectionId), pageload (the links CreatedBy sent in BranchId),
-- studentdetail (the students of link Id with their read mark), searchbyclasssection (the
-- links of ClassId/SectionId), delete (removes link Id; lists the section's links), parentapp
-- (the links of StudentId).
CREATE OR REPLACE PROCEDURE dbo.Sp_SaveGetOnlineClassLinkMaster2(
  IN StudentId INT, IN Id INT, IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN Link VARCHAR(1000), IN OnlineDate VARCHAR(30),
  IN OnlineTime VARCHAR(20), IN EndTime VARCHAR(20), IN Details TEXT, IN CreatedBy INT, IN BranchId INT, IN StudentIdList JSON,
  IN Action VARCHAR(30), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT 0;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'save' THEN
    IF IFNULL(TRIM(Link), '') = '' OR IFNULL(ClassId, 0) = 0 THEN
      SET Rcode = 0, Rmessage = 'Link and class are required';
    ELSE
      INSERT INTO dbo.OnlineClassLink (BranchId, ClassId, SectionId, SubjectId, Link, OnlineDate, OnlineTime, EndTime, Details, CreatedBy, IpAddress)
      VALUES (BranchId, ClassId, IFNULL(SectionId, 0), SubjectId, Link, ralvinex.ToDate(OnlineDate), OnlineTime, EndTime, Details, CreatedBy, IpAddress);
      SET vId = LAST_INSERT_ID();
      INSERT INTO dbo.OnlineClassLinkStudent (OnlineClassLinkId, StudentId)
      SELECT vId, ralvinex.ToInt(j.StudentId) FROM JSON_TABLE(IFNULL(StudentIdList, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId')) j
       WHERE ralvinex.ToInt(j.StudentId) > 0;
      IF ROW_COUNT() <= 0 THEN
        INSERT INTO dbo.OnlineClassLinkStudent (OnlineClassLinkId, StudentId)
        SELECT vId, s.StudentMasterId FROM dbo.StudentMaster s
         WHERE s.BranchId = BranchId AND s.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId) AND s.IsActive = 1;
      END IF;
      SET Rmessage = 'Link saved successfully';
    END IF;
    CALL dbo.OnlineClassLinkList('branch', BranchId, ClassId, SectionId, NULL, NULL);
  ELSEIF Action = 'get' THEN
    CALL dbo.OnlineClassLinkList('branch', BranchId, ClassId, SectionId, CreatedBy, NULL);
  ELSEIF Action = 'pageload' THEN
    CALL dbo.OnlineClassLinkList('branch', BranchId, NULL, NULL, CreatedBy, NULL);
  ELSEIF Action = 'searchbyclasssection' THEN
    CALL dbo.OnlineClassLinkList('class', NULL, ClassId, SectionId, NULL, NULL);
  ELSEIF Action = 'parentapp' THEN
    CALL dbo.OnlineClassLinkList('student', NULL, NULL, NULL, NULL, StudentId);
  ELSEIF Action = 'delete' THEN
    UPDATE dbo.OnlineClassLink l SET l.IsActive = 0 WHERE l.Id = Id AND l.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Link deleted successfully', 'Link not found');
    CALL dbo.OnlineClassLinkList('branch', BranchId, ClassId, SectionId, NULL, NULL);
  ELSEIF Action = 'studentdetail' THEN
    SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, c.ClassName AS Class, se.SectionName AS Section, s.RollNo, s.MobileNo1,
           ls.IsRead
      FROM dbo.OnlineClassLinkStudent ls
      JOIN dbo.StudentMaster s ON s.StudentMasterId = ls.StudentId
      LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
      LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
     WHERE ls.OnlineClassLinkId = Id
     ORDER BY s.StudentName;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Action: studentdetail (the students of link Id), as Sp_SaveGetOnlineClassLinkMaster2 has it.
CREATE OR REPLACE PROCEDURE dbo.Sp_SaveGetOnlineClassLinkMaster1(
  IN StudentId INT, IN Id INT, IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN Link VARCHAR(1000), IN OnlineDate VARCHAR(30),
  IN OnlineTime VARCHAR(20), IN EndTime VARCHAR(20), IN Details TEXT, IN CreatedBy INT, IN BranchId INT,
  IN Action VARCHAR(30), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.Sp_SaveGetOnlineClassLinkMaster2(StudentId, Id, ClassId, SectionId, SubjectId, Link, OnlineDate, OnlineTime, EndTime,
       Details, CreatedBy, BranchId, NULL, Action, IpAddress, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.SP_GetOnlineClassLinkbyClassandSectionId(IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.OnlineClassLinkList('class', NULL, ClassId, SectionId, NULL, NULL);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE dbo.SP_GetOnlineClassLinkbyStudentId(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.OnlineClassLinkList('student', NULL, NULL, NULL, NULL, StudentId);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Marks link OnlineClassLinkId read (IsRead 1) or unread for StudentId; Rcode 0 when the link
-- is not the student's.
CREATE OR REPLACE PROCEDURE dbo.SP_UpdateOnlineClassLinkStudentReadStatus(
  IN OnlineClassLinkId INT, IN StudentId INT, IN IsRead INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.OnlineClassLinkStudent ls WHERE ls.OnlineClassLinkId = OnlineClassLinkId AND ls.StudentId = StudentId) THEN
    SET Rcode = 0, Rmessage = 'Link not found for the student';
  ELSE
    UPDATE dbo.OnlineClassLinkStudent ls SET ls.IsRead = IsRead, ls.ReadDate = IF(IsRead = 1, NOW(), NULL)
     WHERE ls.OnlineClassLinkId = OnlineClassLinkId AND ls.StudentId = StudentId;
    SET Rcode = 1, Rmessage = 'Read status updated';
  END IF;
END //

-- Each student of ClassId/SectionId with the links of the section dated FromDate..ToDate that
-- were for the student (TotalClass), those read (Persent) and those not (Absent).
CREATE OR REPLACE PROCEDURE dbo.SP_GetOnlineLinkByFilter(
  IN ClassId INT, IN SectionId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT x.StudentId, x.StudentName, x.FatherName, x.RollNo, x.AdmissionNumber, x.MobileNo1, x.TotalClass, x.Persent,
         x.TotalClass - x.Persent AS Absent
    FROM (SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.RollNo, s.AdmissionNumber, s.MobileNo1,
                 (SELECT COUNT(*) FROM dbo.OnlineClassLinkStudent ls JOIN dbo.OnlineClassLink l ON l.Id = ls.OnlineClassLinkId
                   WHERE ls.StudentId = s.StudentMasterId AND l.IsActive = 1 AND l.ClassId = ClassId AND l.SectionId = SectionId
                     AND l.OnlineDate BETWEEN ralvinex.ToDate(FromDate) AND ralvinex.ToDate(ToDate)) AS TotalClass,
                 (SELECT COUNT(*) FROM dbo.OnlineClassLinkStudent ls JOIN dbo.OnlineClassLink l ON l.Id = ls.OnlineClassLinkId
                   WHERE ls.StudentId = s.StudentMasterId AND ls.IsRead = 1 AND l.IsActive = 1 AND l.ClassId = ClassId AND l.SectionId = SectionId
                     AND l.OnlineDate BETWEEN ralvinex.ToDate(FromDate) AND ralvinex.ToDate(ToDate)) AS Persent
            FROM dbo.StudentMaster s
           WHERE s.ClassId = ClassId AND s.SectionId = SectionId AND s.IsActive = 1) x
   ORDER BY x.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No student found');
END //

-- The staff of BranchId who have sent online class links.
CREATE OR REPLACE PROCEDURE dbo.getStaffinOnlineClassLinkbyBranchId(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.StaffMasterId AS CreatedBy, t.StaffMasterId AS StaffId, t.StaffName, d.DesignationName
    FROM dbo.StaffMaster t
    LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = t.DesignationId
   WHERE EXISTS (SELECT 1 FROM dbo.OnlineClassLink l WHERE l.CreatedBy = t.StaffMasterId AND l.BranchId = BranchId AND l.IsActive = 1)
   ORDER BY t.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action: save (a meeting of BranchId for the staff of StaffIdList ([{StaffId}]); lists the
-- branch's meetings), get / pageload (the meetings of BranchId, by CreatedBy when > 0),
-- staffdetail (meeting Id, a row an invited staff member), adminapp (the meetings StaffId is
-- invited to), delete (removes meeting Id; lists the branch's meetings).
CREATE OR REPLACE PROCEDURE dbo.Sp_SaveGetStaffMeetingMaster(
  IN Id INT, IN StaffId INT, IN BranchId INT, IN Subject VARCHAR(500), IN Link VARCHAR(1000), IN OnlineDate VARCHAR(30),
  IN OnlineTime VARCHAR(20), IN EndTime VARCHAR(20), IN Details TEXT, IN CreatedBy INT, IN StaffIdList JSON,
  IN Action VARCHAR(30), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT 0;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'save' THEN
    IF IFNULL(TRIM(Link), '') = '' OR JSON_LENGTH(IFNULL(StaffIdList, '[]')) = 0 THEN
      SET Rcode = 0, Rmessage = 'Link and staff are required';
    ELSE
      INSERT INTO dbo.StaffMeeting (BranchId, Subject, Link, OnlineDate, OnlineTime, EndTime, Details, CreatedBy, IpAddress)
      VALUES (BranchId, Subject, Link, ralvinex.ToDate(OnlineDate), OnlineTime, EndTime, Details, CreatedBy, IpAddress);
      SET vId = LAST_INSERT_ID();
      INSERT INTO dbo.StaffMeetingStaff (StaffMeetingId, StaffId)
      SELECT vId, ralvinex.ToInt(j.StaffId) FROM JSON_TABLE(StaffIdList, '$[*]' COLUMNS (StaffId VARCHAR(20) PATH '$.StaffId')) j
       WHERE ralvinex.ToInt(j.StaffId) > 0;
      SET Rmessage = 'Meeting saved successfully';
    END IF;
  ELSEIF Action = 'delete' THEN
    UPDATE dbo.StaffMeeting m SET m.IsActive = 0 WHERE m.Id = Id AND m.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Meeting deleted successfully', 'Meeting not found');
  ELSEIF Action NOT IN ('get', 'pageload', 'staffdetail', 'adminapp') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  IF Action = 'staffdetail' THEN
    SELECT m.Id, m.BranchId, m.Subject, m.Link, m.Details, t.StaffName, m.OnlineDate, m.OnlineTime, m.EndTime
      FROM dbo.StaffMeeting m
      JOIN dbo.StaffMeetingStaff ms ON ms.StaffMeetingId = m.Id
      JOIN dbo.StaffMaster t ON t.StaffMasterId = ms.StaffId
     WHERE m.Id = Id
     ORDER BY t.StaffName;
  ELSEIF Action IN ('save', 'delete', 'get', 'pageload', 'adminapp') THEN
    SELECT m.Id, m.BranchId, m.Subject, m.Link, m.Details, t.StaffName, m.OnlineDate, m.OnlineTime, m.EndTime
      FROM dbo.StaffMeeting m
      LEFT JOIN dbo.StaffMaster t ON t.StaffMasterId = m.CreatedBy
     WHERE m.IsActive = 1 AND m.BranchId = BranchId
       AND (Action <> 'adminapp' OR EXISTS (SELECT 1 FROM dbo.StaffMeetingStaff ms WHERE ms.StaffMeetingId = m.Id AND ms.StaffId = StaffId))
       AND (Action NOT IN ('get', 'pageload') OR IFNULL(CreatedBy, 0) = 0 OR m.CreatedBy = CreatedBy)
     ORDER BY m.OnlineDate DESC, m.Id DESC;
  END IF;
END //

DELIMITER ;

DELIMITER //

-- ===================================================================== multi-type files

-- The student rows of an upload (pBatch > 0), of the history ids of pIds (JSON [{Id}]) or of a
-- file (pFileId), with the student, the file and the send results (shared by the procedures below).
CREATE OR REPLACE PROCEDURE ralvinex.FileStudentRows(IN pBatch INT, IN pIds JSON, IN pFileId INT)
BEGIN
  SELECT h.studentFileHistoryId, f.FileId, h.StudentId, s.StudentName, s.FatherName, s.MobileNo1, s.EnrollmentNo, s.ImagePath,
         IFNULL(ralvinex.ToInt(s.RollNo), 0) AS RollNo, c.ClassName, se.SectionName, IFNULL(s.UsedApp, 'Y') AS UsedApp,
         IFNULL(s.UsedSMS, 'N') AS UsedSMS, 'N' AS RALVINEX, 'N' AS PTCSMS, f.FileCategoryCode AS fileCategoryCode,
         ralvinex.FileCategoryName(f.FileCategoryCode) AS CategoryName, f.FileTitle, f.FileTitle AS SentMessageTemplate,
         ralvinex.FileCategoryName(f.FileCategoryCode) AS Title, f.FilePath, f.FileType, f.FileDescription, f.UploadDate AS uploadDate,
         f.MagazinePath, sb.SubjectName AS subjectname, f.BranchId, h.SentSMS, h.SMSResponse, h.SentNotification, h.NotificationResponse,
         IF(h.IsActive = 1, 'Active', 'Inactive') AS StudentFileStatus, h.IsRead, h.ReadDate
    FROM ralvinex.StudentFileHistory h
    JOIN ralvinex.FileMaster f ON f.FileId = h.FileId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = h.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN dbo.SubjectMaster sb ON sb.SubjectId = f.SubjectId
   WHERE (IFNULL(pBatch, 0) > 0 AND f.BatchId = pBatch)
      OR (pIds IS NOT NULL AND h.studentFileHistoryId IN (SELECT ralvinex.ToInt(j.Id) FROM JSON_TABLE(pIds, '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.Id')) j))
      OR (IFNULL(pFileId, 0) > 0 AND h.FileId = pFileId)
   ORDER BY f.FileId, c.ClassName, se.SectionName, s.StudentName;
END //

-- Saves an upload: one FileMaster row a file of pFiles ([{itemNo, FilePath, FileType, FileThumbPath}];
-- one row without a path when empty) and one StudentFileHistory row a file and student chosen by
-- pAction: all school (every active student), branch (of pBranchId), classlist (of the classes of
-- pClasses [{ClassId}]), class (pClassId), section (pClassId, pSectionId), any other value (the
-- students of pStudents [{StudentId}]); when given, only students of pAdmissionStatus and of
-- pFeeGroupId. Returns the student rows (Rcode 1), or saves nothing when no student is chosen
-- (Rcode 0). A schedule-wise upload (pScheduleWise 1) waits for CheckScheduleWisePending.
CREATE OR REPLACE PROCEDURE ralvinex.AddFileUpload(
  IN pClasses JSON, IN pStudents JSON, IN pFiles JSON, IN pAction VARCHAR(50), IN pTitle VARCHAR(500), IN pFileType VARCHAR(100),
  IN pDescription TEXT, IN pMagazinePath VARCHAR(1000), IN pUploadDate VARCHAR(40), IN pCategory VARCHAR(20), IN pCreatedBy INT,
  IN pIp VARCHAR(50), IN pSentTo VARCHAR(50), IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pSubjectId VARCHAR(20),
  IN pAdmissionStatus VARCHAR(50), IN pFeeGroupId INT, IN pStartDate VARCHAR(30), IN pStartTime VARCHAR(20), IN pEndDate VARCHAR(30),
  IN pEndTime VARCHAR(20), IN pScheduleTime VARCHAR(40), IN pScheduleWise INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBatch INT DEFAULT 0;
  DECLARE vAction VARCHAR(50) DEFAULT LOWER(TRIM(IFNULL(pAction, '')));
  DECLARE vDate DATETIME DEFAULT IFNULL(ralvinex.FileDate(pUploadDate), NOW());
  INSERT INTO ralvinex.FileMaster (BranchId, ClassId, SectionId, SubjectId, FileCategoryCode, FileTitle, FileDescription, FileType, ItemNo,
         FilePath, FileThumbPath, MagazinePath, UploadDate, SentTo, ActionResult, StartDate, StartTime, EndDate, EndTime, ScheduleTime,
         IsScheduleWise, CreatedBy, ipAddress)
  SELECT pBranchId, NULLIF(pClassId, 0), NULLIF(pSectionId, 0), NULLIF(ralvinex.ToInt(pSubjectId), 0), pCategory, pTitle, pDescription,
         IFNULL(NULLIF(pFileType, ''), f.FileType), ralvinex.ToInt(f.itemNo), NULLIF(f.FilePath, ''), NULLIF(f.FileThumbPath, ''),
         pMagazinePath, vDate, pSentTo, vAction, pStartDate, pStartTime, pEndDate, pEndTime, ralvinex.FileDate(pScheduleTime),
         IFNULL(pScheduleWise, 0), pCreatedBy, pIp
    FROM JSON_TABLE(IF(JSON_LENGTH(IFNULL(pFiles, '[]')) = 0, '[{}]', pFiles), '$[*]' COLUMNS (itemNo VARCHAR(20) PATH '$.itemNo',
         FilePath VARCHAR(1000) PATH '$.FilePath', FileType VARCHAR(100) PATH '$.FileType', FileThumbPath VARCHAR(1000) PATH '$.FileThumbPath')) f
   WHERE IFNULL(f.FilePath, '') <> '' OR JSON_LENGTH(IFNULL(pFiles, '[]')) = 0;
  SET vBatch = LAST_INSERT_ID();
  UPDATE ralvinex.FileMaster f SET f.BatchId = vBatch WHERE f.FileId >= vBatch AND f.BatchId IS NULL AND f.CreatedBy <=> pCreatedBy;
  INSERT INTO ralvinex.StudentFileHistory (FileId, StudentId)
  SELECT f.FileId, s.StudentMasterId
    FROM ralvinex.FileMaster f
    JOIN dbo.StudentMaster s ON s.IsActive = 1
   WHERE f.BatchId = vBatch
     AND CASE vAction
           WHEN 'all school' THEN 1
           WHEN 'branch' THEN s.BranchId = pBranchId
           WHEN 'classlist' THEN s.BranchId = pBranchId AND s.ClassId IN
                (SELECT ralvinex.ToInt(j.ClassId) FROM JSON_TABLE(IFNULL(pClasses, '[]'), '$[*]' COLUMNS (ClassId VARCHAR(20) PATH '$.ClassId')) j)
           WHEN 'class' THEN s.BranchId = pBranchId AND s.ClassId = pClassId
           WHEN 'section' THEN s.BranchId = pBranchId AND s.ClassId = pClassId AND s.SectionId = pSectionId
           ELSE s.StudentMasterId IN
                (SELECT ralvinex.ToInt(j.StudentId) FROM JSON_TABLE(IFNULL(pStudents, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId')) j)
         END
     AND (IFNULL(pAdmissionStatus, '') = '' OR s.AdmissionStatus = pAdmissionStatus)
     AND (IFNULL(pFeeGroupId, 0) = 0 OR s.FeeGroupId = pFeeGroupId);
  IF ROW_COUNT() <= 0 THEN
    DELETE FROM ralvinex.FileMaster WHERE BatchId = vBatch;
    SET Rcode = 0, Rmessage = 'No student found to send the file to';
  ELSE
    SET Rcode = 1, Rmessage = IF(IFNULL(pScheduleWise, 0) = 1, 'File scheduled successfully', 'File sent successfully');
    CALL ralvinex.FileStudentRows(vBatch, NULL, NULL);
  END IF;
END //

CREATE OR REPLACE PROCEDURE ralvinex.AddmultipleFileDetailsNew1(
  IN ClassIdList JSON, IN StudentIdList JSON, IN FileList JSON, IN Action VARCHAR(50), IN FileTitle VARCHAR(500), IN FileType VARCHAR(100),
  IN FileDescription TEXT, IN MagazinePath VARCHAR(1000), IN UploadDate VARCHAR(40), IN FileCategoryCode VARCHAR(20), IN CreatedBy INT,
  IN ipAddress VARCHAR(50), IN SentTo VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN SubjectId VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.AddFileUpload(ClassIdList, StudentIdList, FileList, Action, FileTitle, FileType, FileDescription, MagazinePath, UploadDate,
       FileCategoryCode, CreatedBy, ipAddress, SentTo, BranchId, ClassId, SectionId, SubjectId, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ptcsms.AddmultipleFileDetailsNew1(
  IN ClassIdList JSON, IN StudentIdList JSON, IN FileList JSON, IN Action VARCHAR(50), IN FileTitle VARCHAR(500), IN FileType VARCHAR(100),
  IN FileDescription TEXT, IN MagazinePath VARCHAR(1000), IN UploadDate VARCHAR(40), IN FileCategoryCode VARCHAR(20), IN CreatedBy INT,
  IN ipAddress VARCHAR(50), IN SentTo VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN SubjectId VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.AddFileUpload(ClassIdList, StudentIdList, FileList, Action, FileTitle, FileType, FileDescription, MagazinePath, UploadDate,
       FileCategoryCode, CreatedBy, ipAddress, SentTo, BranchId, ClassId, SectionId, SubjectId, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ptcsms.AddmultipleFileDetailsNew1working(
  IN ClassIdList JSON, IN StudentIdList JSON, IN FileList JSON, IN Action VARCHAR(50), IN FileTitle VARCHAR(500), IN FileType VARCHAR(100),
  IN FileDescription TEXT, IN MagazinePath VARCHAR(1000), IN UploadDate VARCHAR(40), IN FileCategoryCode VARCHAR(20), IN CreatedBy INT,
  IN ipAddress VARCHAR(50), IN SentTo VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN SubjectId VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.AddFileUpload(ClassIdList, StudentIdList, FileList, Action, FileTitle, FileType, FileDescription, MagazinePath, UploadDate,
       FileCategoryCode, CreatedBy, ipAddress, SentTo, BranchId, ClassId, SectionId, SubjectId, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ralvinex.AddmultipleFileDetailsScheduleWise(
  IN ClassIdList JSON, IN StudentIdList JSON, IN FileList JSON, IN Action VARCHAR(50), IN FileTitle VARCHAR(500), IN FileType VARCHAR(100),
  IN FileDescription TEXT, IN MagazinePath VARCHAR(1000), IN FeeGroupId INT, IN UploadDate VARCHAR(40), IN FileCategoryCode VARCHAR(20),
  IN CreatedBy INT, IN ipAddress VARCHAR(50), IN SentTo VARCHAR(50), IN ScheduleTime VARCHAR(40), IN IsScheduleWise TINYINT,
  IN BranchId INT, IN ClassId INT, IN SectionId INT, IN SubjectId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.AddFileUpload(ClassIdList, StudentIdList, FileList, Action, FileTitle, FileType, FileDescription, MagazinePath, UploadDate,
       FileCategoryCode, CreatedBy, ipAddress, SentTo, BranchId, ClassId, SectionId, SubjectId, NULL, FeeGroupId, NULL, NULL, NULL, NULL,
       ScheduleTime, IsScheduleWise, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ralvinex.AddmultipleFileDetailsNew2(
  IN ClassIdList JSON, IN StudentIdList JSON, IN FileList JSON, IN AdmissionStatus VARCHAR(50), IN Action VARCHAR(50), IN FileTitle VARCHAR(500),
  IN FileType VARCHAR(100), IN FileDescription TEXT, IN UploadDate VARCHAR(40), IN FileCategoryCode VARCHAR(20), IN CreatedBy INT,
  IN ipAddress VARCHAR(50), IN SentTo VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.AddFileUpload(ClassIdList, StudentIdList, FileList, Action, FileTitle, FileType, FileDescription, NULL, UploadDate,
       FileCategoryCode, CreatedBy, ipAddress, SentTo, BranchId, ClassId, SectionId, NULL, AdmissionStatus, NULL, NULL, NULL, NULL, NULL, NULL, 0, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ralvinex.AddmultipleFileDetailsNew(
  IN ClassIdList JSON, IN StudentIdList JSON, IN FileList JSON, IN Action VARCHAR(50), IN FileTitle VARCHAR(500), IN FileType VARCHAR(100),
  IN FileDescription TEXT, IN StartDate VARCHAR(30), IN StartTime VARCHAR(20), IN EndDate VARCHAR(30), IN EndTime VARCHAR(20),
  IN UploadDate VARCHAR(40), IN FileCategoryCode VARCHAR(20), IN CreatedBy INT, IN ipAddress VARCHAR(50), IN SentTo VARCHAR(50),
  IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.AddFileUpload(ClassIdList, StudentIdList, FileList, Action, FileTitle, FileType, FileDescription, NULL, UploadDate,
       FileCategoryCode, CreatedBy, ipAddress, SentTo, BranchId, ClassId, SectionId, NULL, NULL, NULL, StartDate, StartTime, EndDate, EndTime, NULL, 0, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ptcsms.AddmultipleFileDetails1(
  IN ClassIdList JSON, IN StudentIdList JSON, IN FileList JSON, IN Action VARCHAR(50), IN FileTitle VARCHAR(500), IN FileType VARCHAR(100),
  IN FileDescription TEXT, IN UploadDate VARCHAR(40), IN FileCategoryCode VARCHAR(20), IN CreatedBy INT, IN ipAddress VARCHAR(50),
  IN StartDate VARCHAR(30), IN EndDate VARCHAR(30), IN StartTime VARCHAR(20), IN EndTime VARCHAR(20), IN SentTo VARCHAR(50),
  IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.AddFileUpload(ClassIdList, StudentIdList, FileList, Action, FileTitle, FileType, FileDescription, NULL, UploadDate,
       FileCategoryCode, CreatedBy, ipAddress, SentTo, BranchId, ClassId, SectionId, NULL, NULL, NULL, StartDate, StartTime, EndDate, EndTime, NULL, 0, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ptcsms.AddmultipleFileDetails(
  IN ClassIdList JSON, IN StudentIdList JSON, IN FileList JSON, IN Action VARCHAR(50), IN FileTitle VARCHAR(500), IN FileType VARCHAR(100),
  IN FileDescription TEXT, IN UploadDate VARCHAR(40), IN FileCategoryCode VARCHAR(20), IN CreatedBy INT, IN ipAddress VARCHAR(50),
  IN SentTo VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.AddFileUpload(ClassIdList, StudentIdList, FileList, Action, FileTitle, FileType, FileDescription, NULL, UploadDate,
       FileCategoryCode, CreatedBy, ipAddress, SentTo, BranchId, ClassId, SectionId, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, Rcode, Rmessage);
END //

-- Records the send results of NotificationSentHistory ([{studentFileHistoryId, SMSResponse, SentSMS,
-- SentNotification, NotificationResponse}]) and returns those student rows; pSent 1 also marks
-- their scheduled files sent.
CREATE OR REPLACE PROCEDURE ralvinex.FileSendResults(IN pRows JSON, IN pSent INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vIds JSON;
  SELECT JSON_ARRAYAGG(JSON_OBJECT('Id', j.Id)) INTO vIds
    FROM JSON_TABLE(IFNULL(pRows, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.studentFileHistoryId')) j;
  UPDATE ralvinex.StudentFileHistory h
    JOIN JSON_TABLE(IFNULL(pRows, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.studentFileHistoryId', SMSResponse VARCHAR(500) PATH '$.SMSResponse',
         SentSMS VARCHAR(20) PATH '$.SentSMS', SentNotification VARCHAR(20) PATH '$.SentNotification',
         NotificationResponse VARCHAR(500) PATH '$.NotificationResponse')) j ON h.studentFileHistoryId = ralvinex.ToInt(j.Id)
     SET h.SMSResponse = j.SMSResponse, h.SentSMS = j.SentSMS, h.SentNotification = j.SentNotification, h.NotificationResponse = j.NotificationResponse;
  IF pSent = 1 THEN
    UPDATE ralvinex.FileMaster f SET f.IsScheduleSent = 1
     WHERE f.FileId IN (SELECT h.FileId FROM ralvinex.StudentFileHistory h WHERE h.studentFileHistoryId IN
                        (SELECT ralvinex.ToInt(j.Id) FROM JSON_TABLE(vIds, '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.Id')) j));
  END IF;
  IF EXISTS (SELECT 1 FROM ralvinex.StudentFileHistory h WHERE h.studentFileHistoryId IN
             (SELECT ralvinex.ToInt(j.Id) FROM JSON_TABLE(IFNULL(vIds, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.Id')) j)) THEN
    SET Rcode = 1, Rmessage = 'File sent successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'No sent record found';
  END IF;
  CALL ralvinex.FileStudentRows(NULL, IFNULL(vIds, '[]'), NULL);
END //

CREATE OR REPLACE PROCEDURE ralvinex.UpdateresponseofMultipleFileUpload(IN NotificationSentHistory JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileSendResults(NotificationSentHistory, 0, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ptcsms.UpdateresponseofMultipleFileUpload(IN NotificationSentHistory JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileSendResults(NotificationSentHistory, 0, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE ralvinex.UpdateResponseOfScheduledMessage(IN NotificationSentHistory JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileSendResults(NotificationSentHistory, 1, Rcode, Rmessage);
END //

-- The student rows of the schedule-wise uploads whose time has come and that are not sent yet.
CREATE OR REPLACE PROCEDURE ralvinex.CheckScheduleWisePending(OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT h.studentFileHistoryId, h.StudentId, s.StudentName, s.MobileNo1, c.ClassName, se.SectionName, IFNULL(s.UsedApp, 'Y') AS UsedApp,
         IFNULL(s.UsedSMS, 'N') AS UsedSMS, 'N' AS RALVINEX, f.FileCategoryCode AS fileCategoryCode,
         ralvinex.FileCategoryName(f.FileCategoryCode) AS CategoryName, f.FileTitle AS Title, IFNULL(f.BranchId, s.BranchId) AS BranchId
    FROM ralvinex.FileMaster f
    JOIN ralvinex.StudentFileHistory h ON h.FileId = f.FileId AND h.IsActive = 1
    JOIN dbo.StudentMaster s ON s.StudentMasterId = h.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
   WHERE f.IsScheduleWise = 1 AND f.IsScheduleSent = 0 AND f.IsActive = 1 AND f.ScheduleTime <= NOW()
   ORDER BY f.FileId, h.studentFileHistoryId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No pending schedule');
END //

-- Sets IsActive of the history rows of StudentFileHistoryIdList ([{StudentId}], which holds
-- history ids) of FileId, then lists the file's students.
CREATE OR REPLACE PROCEDURE ptcsms.proc_UpdateStudentFIleHistoryStatus(
  IN FileId VARCHAR(20), IN IsActive VARCHAR(10), IN StudentFileHistoryIdList JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE ralvinex.StudentFileHistory h
    JOIN JSON_TABLE(IFNULL(StudentFileHistoryIdList, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.StudentId')) j
      ON h.studentFileHistoryId = ralvinex.ToInt(j.Id)
     SET h.IsActive = ralvinex.ToInt(IsActive)
   WHERE h.FileId = ralvinex.ToInt(FileId);
  SET Rcode = IF(ROW_COUNT() >= 0 AND EXISTS (SELECT 1 FROM ralvinex.StudentFileHistory x WHERE x.FileId = ralvinex.ToInt(FileId)), 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Status updated successfully', 'File not found');
  CALL ralvinex.FileStudentRows(NULL, NULL, ralvinex.ToInt(FileId));
END //

-- Minutes after an upload during which BranchId's homework can be edited (0 when not set).
CREATE OR REPLACE PROCEDURE ptcsms.GetHomeworkEditableTime(IN BranchId INT, OUT EditTime INT)
BEGIN
  SET EditTime = IFNULL((SELECT t.EditTime FROM ptcsms.HomeworkEditableTime t WHERE t.BranchId = BranchId), 0);
END //

-- The uploads of a branch, one row a group (files of one category, title and upload time), with
-- its file count, students, read (StudentReply) and unread (StudentNotReply) counts; newest
-- first (shared by the listing procedures below). Filters, each when given: pBranchId,
-- pCategory (> 0), pClassId / pSectionId (> 0: the group reaches students of the class /
-- section), pSubjectId (> 0), pFromDate..pToDate (upload day), pCreateBy (> 0).
CREATE OR REPLACE PROCEDURE ralvinex.FileGroupList(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pCategory INT,
  IN pSubjectId VARCHAR(20), IN pFromDate VARCHAR(30), IN pToDate VARCHAR(30), IN pCreateBy INT)
BEGIN
  SELECT COUNT(DISTINCT f.FileId) AS FileCount, ralvinex.FileCategoryName(f.FileCategoryCode) AS CategoryName,
         (SELECT COUNT(DISTINCT h.StudentId) FROM ralvinex.StudentFileHistory h JOIN ralvinex.FileMaster g ON g.FileId = h.FileId
           WHERE g.BranchId <=> f.BranchId AND g.FileCategoryCode <=> f.FileCategoryCode AND g.FileTitle <=> f.FileTitle
             AND g.UploadDate = f.UploadDate AND g.IsActive = 1 AND h.IsActive = 1) AS totlaStudent,
         (SELECT COUNT(DISTINCT h.StudentId) FROM ralvinex.StudentFileHistory h JOIN ralvinex.FileMaster g ON g.FileId = h.FileId
           WHERE g.BranchId <=> f.BranchId AND g.FileCategoryCode <=> f.FileCategoryCode AND g.FileTitle <=> f.FileTitle
             AND g.UploadDate = f.UploadDate AND g.IsActive = 1 AND h.IsActive = 1 AND h.IsRead = 1) AS StudentReply,
         (SELECT COUNT(DISTINCT h.StudentId) FROM ralvinex.StudentFileHistory h JOIN ralvinex.FileMaster g ON g.FileId = h.FileId
           WHERE g.BranchId <=> f.BranchId AND g.FileCategoryCode <=> f.FileCategoryCode AND g.FileTitle <=> f.FileTitle
             AND g.UploadDate = f.UploadDate AND g.IsActive = 1 AND h.IsActive = 1 AND h.IsRead = 0) AS StudentNotReply,
         f.FileCategoryCode AS fileCategoryCode, MIN(f.FilePath) AS FilePath, f.FileTitle, MIN(f.FileDescription) AS FileDescription,
         f.UploadDate AS uploadDate, MIN(f.FileId) AS FileId, MIN(f.FileId) AS fileId, MIN(t.StaffName) AS SentBy, MIN(t.StaffName) AS SenderName,
         MIN(c.ClassName) AS ClassName, MIN(se.SectionName) AS SectionName, MIN(sb.SubjectName) AS SubjectName, MIN(f.MagazinePath) AS MagazinePath
    FROM ralvinex.FileMaster f
    LEFT JOIN dbo.StaffMaster t ON t.StaffMasterId = f.CreatedBy
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = f.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = f.SectionId
    LEFT JOIN dbo.SubjectMaster sb ON sb.SubjectId = f.SubjectId
   WHERE f.IsActive = 1 AND (f.IsScheduleWise = 0 OR f.IsScheduleSent = 1)
     AND (pBranchId IS NULL OR f.BranchId = pBranchId)
     AND (IFNULL(pCategory, 0) = 0 OR f.FileCategoryCode = pCategory)
     AND (IFNULL(pClassId, 0) = 0 OR EXISTS (SELECT 1 FROM ralvinex.StudentFileHistory h JOIN dbo.StudentMaster s ON s.StudentMasterId = h.StudentId
          WHERE h.FileId = f.FileId AND s.ClassId = pClassId AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)))
     AND (ralvinex.ToInt(pSubjectId) = 0 OR f.SubjectId = ralvinex.ToInt(pSubjectId))
     AND (ralvinex.ToDate(pFromDate) IS NULL OR DATE(f.UploadDate) >= ralvinex.ToDate(pFromDate))
     AND (ralvinex.ToDate(pToDate) IS NULL OR DATE(f.UploadDate) <= ralvinex.ToDate(pToDate))
     AND (IFNULL(pCreateBy, 0) = 0 OR f.CreatedBy = pCreateBy)
   GROUP BY f.BranchId, f.FileCategoryCode, f.FileTitle, f.UploadDate
   ORDER BY f.UploadDate DESC, MIN(f.FileId) DESC;
END //

-- The listing procedures. Action (the filters are the parameters the callers send for it):
-- betweendate, branch, class, section, subject, byuser, branchwithsubject, classwithsubject;
-- GetMultimediaFileInGroup: admindatewise, adminget, teacherdatewise, teacherget.
CREATE OR REPLACE PROCEDURE ptcsms.proc_GetUploadedFileDetails(IN Action VARCHAR(30), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN CategoryCode INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileGroupList(BranchId, ClassId, SectionId, CategoryCode, NULL, FromDate, ToDate, NULL);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE ralvinex.proc_GetUploadedFileDetails(IN Action VARCHAR(30), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN CategoryCode INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN SubjectId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileGroupList(BranchId, ClassId, SectionId, CategoryCode, SubjectId, FromDate, ToDate, NULL);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE ralvinex.proc_GetUploadedFileDetails1(IN Action VARCHAR(30), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN CategoryCode INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileGroupList(BranchId, ClassId, SectionId, CategoryCode, NULL, FromDate, ToDate, NULL);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE ralvinex.proc_GetUploadedFileDetails2(IN Action VARCHAR(30), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN CategoryCode INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN CreateBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileGroupList(BranchId, ClassId, SectionId, CategoryCode, NULL, FromDate, ToDate, CreateBy);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE ralvinex.proc_GetUploadedFileDetails2Working6june2023(IN Action VARCHAR(30), IN BranchId INT, IN ClassId INT,
  IN SectionId INT, IN CategoryCode INT, IN SubjectId VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN CreateBy INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileGroupList(BranchId, ClassId, SectionId, CategoryCode, SubjectId, FromDate, ToDate, CreateBy);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE ralvinex.proc_GetUploadedFileDetailsbackup31may2023(IN Action VARCHAR(30), IN BranchId INT, IN ClassId INT,
  IN SectionId INT, IN CategoryCode INT, IN SubjectId VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileGroupList(BranchId, ClassId, SectionId, CategoryCode, SubjectId, FromDate, ToDate, NULL);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE dbo.GetMultimediaFileInGroup(IN Action VARCHAR(30), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN CategoryCode INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN CreateBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileGroupList(BranchId, ClassId, SectionId, CategoryCode, NULL, FromDate, ToDate, CreateBy);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The files of a group (BranchId, CategoryCode, FileTitle, upload day Uploaddate; of FileId
-- only when > 0), active or not (FileStatus) (shared by the three below).
CREATE OR REPLACE PROCEDURE ralvinex.FileGroupFiles(IN pTitle VARCHAR(500), IN pCategory INT, IN pUploadDate VARCHAR(40), IN pBranchId INT, IN pFileId INT)
BEGIN
  SELECT f.FileId, IF(f.IsActive = 1, 'Active', 'Inactive') AS FileStatus, ralvinex.FileCategoryName(f.FileCategoryCode) AS CategoryName,
         (SELECT COUNT(*) FROM ralvinex.StudentFileHistory h WHERE h.FileId = f.FileId AND h.IsActive = 1) AS totlaStudent,
         f.FileCategoryCode AS fileCategoryCode, f.FilePath, f.FileTitle, f.FileDescription, f.UploadDate AS uploadDate, f.FileType,
         f.MagazinePath, f.StartDate, f.StartTime, f.EndDate, f.EndTime
    FROM ralvinex.FileMaster f
   WHERE f.BranchId = pBranchId AND f.FileCategoryCode = pCategory AND f.FileTitle = pTitle
     AND DATE(f.UploadDate) = DATE(IFNULL(ralvinex.FileDate(pUploadDate), f.UploadDate))
     AND (IFNULL(pFileId, 0) = 0 OR f.FileId = pFileId)
   ORDER BY f.FileId;
END //

CREATE OR REPLACE PROCEDURE ralvinex.proc_GetAllGroupFileDetails(IN FileTitle VARCHAR(500), IN CategoryCode INT, IN Uploaddate VARCHAR(40),
  IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileGroupFiles(FileTitle, CategoryCode, Uploaddate, BranchId, NULL);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE ralvinex.proc_GetAllGroupFileDetails1(IN FileTitle VARCHAR(500), IN CategoryCode INT, IN Uploaddate VARCHAR(40),
  IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileGroupFiles(FileTitle, CategoryCode, Uploaddate, BranchId, NULL);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE ralvinex.proc_GetAllGroupFileDetailsNew1(IN FileTitle VARCHAR(500), IN CategoryCode INT, IN Uploaddate VARCHAR(40),
  IN BranchId INT, IN FileId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileGroupFiles(FileTitle, CategoryCode, Uploaddate, BranchId, FileId);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Sets IsActive (1 / 0) of the files of FileIdList ([{FileId}]), then lists the files of their
-- group; Rcode 0 when no file is listed.
CREATE OR REPLACE PROCEDURE ralvinex.UpdateActiveStatusofFile(IN FileTitle VARCHAR(500), IN CategoryCode INT, IN Uploaddate VARCHAR(40),
  IN IsActive VARCHAR(10), IN FileIdList JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFile INT DEFAULT 0;
  DECLARE vBranch INT;
  DECLARE vDate VARCHAR(40);
  SELECT MIN(ralvinex.ToInt(j.FileId)) INTO vFile FROM JSON_TABLE(IFNULL(FileIdList, '[]'), '$[*]' COLUMNS (FileId VARCHAR(20) PATH '$.FileId')) j
   WHERE ralvinex.ToInt(j.FileId) > 0;
  SELECT f.BranchId, DATE_FORMAT(f.UploadDate, '%Y-%m-%d %H:%i:%s') INTO vBranch, vDate FROM ralvinex.FileMaster f WHERE f.FileId = vFile;
  IF vBranch IS NULL THEN
    SET Rcode = 0, Rmessage = 'File not found';
  ELSE
    UPDATE ralvinex.FileMaster f
      JOIN JSON_TABLE(FileIdList, '$[*]' COLUMNS (FileId VARCHAR(20) PATH '$.FileId')) j ON f.FileId = ralvinex.ToInt(j.FileId)
       SET f.IsActive = ralvinex.ToInt(IsActive);
    SET Rcode = 1, Rmessage = 'File status updated successfully';
    CALL ralvinex.FileGroupFiles(FileTitle, CategoryCode, vDate, vBranch, NULL);
  END IF;
END //

-- The students of FileId with their send results and read marks.
CREATE OR REPLACE PROCEDURE ralvinex.proc_GetAllStudentFileDetailsByFIleId(IN FileId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.FileStudentRows(NULL, NULL, ralvinex.ToInt(FileId));
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Each staff member who sent homework (category 101) to students of ClassId/SectionId of
-- BranchId between FromDate and ToDate: the uploads sent, the days on which and the last one.
CREATE OR REPLACE PROCEDURE ralvinex.StaffHomeworkStatus(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.StaffMasterId AS StaffId, t.StaffName, COUNT(DISTINCT f.BatchId) AS HomeworkSent,
         COUNT(DISTINCT DATE(f.UploadDate)) AS DaysSent, DATE_FORMAT(MAX(f.UploadDate), '%d-%m-%Y %H:%i') AS LastSentOn
    FROM ralvinex.FileMaster f
    JOIN dbo.StaffMaster t ON t.StaffMasterId = f.CreatedBy
   WHERE f.BranchId = BranchId AND f.FileCategoryCode = '101' AND f.IsActive = 1
     AND DATE(f.UploadDate) BETWEEN ralvinex.ToDate(FromDate) AND ralvinex.ToDate(ToDate)
     AND EXISTS (SELECT 1 FROM ralvinex.StudentFileHistory h JOIN dbo.StudentMaster s ON s.StudentMasterId = h.StudentId
                  WHERE h.FileId = f.FileId AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId))
   GROUP BY t.StaffMasterId, t.StaffName
   ORDER BY t.StaffName;
  SET Rcode = 1, Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No homework sent');
END //

DELIMITER ;
