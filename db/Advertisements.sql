-- Advertisements (AdMaster): the school app's own advertisements and their clicks, hashtags,
-- the parent app's menu, refer-a-friend (codes, prizes, winners, distribution), profile columns,
-- and a few app screens that read other parts' tables.

-- An advertisement of the app (no shop: bizz.Advertisement is a shop's).
CREATE TABLE IF NOT EXISTS adver.Advertisement (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Title VARCHAR(300) NULL,
  ImagePath VARCHAR(500) NULL,
  Url VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy BIGINT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- An advertisement shown in a branch between two dates.
CREATE TABLE IF NOT EXISTS adver.AssignedAd (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AdvId INT NOT NULL,
  BranchId INT NOT NULL,
  StartDate DATE NOT NULL,
  EndDate DATE NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- A click on an assigned advertisement (ClickType AD) or on its link (URL), by app user CreatedBy.
CREATE TABLE IF NOT EXISTS adver.AdClick (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AssignAdvId INT NOT NULL,
  ClickType VARCHAR(10) NOT NULL,
  AppId INT NULL,
  AppAccessId INT NULL,
  IpAddress VARCHAR(50) NULL,
  ClickOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.ParentHashTag (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NULL,
  BranchId INT NOT NULL,
  AppType VARCHAR(50) NULL,
  HashTag VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  AppAccessId VARCHAR(50) NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The student profile fields (StudentMaster columns) a school shows on the app, in order.
CREATE TABLE IF NOT EXISTS dbo.StudentProfileColumn (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL,
  FieldId INT NOT NULL,
  FieldName VARCHAR(100) NOT NULL,
  Priority INT NOT NULL DEFAULT 0,
  AppAccessId BIGINT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Refer-a-friend offer of a branch.
CREATE TABLE IF NOT EXISTS refer.Refer (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Title VARCHAR(300) NULL,
  Descriptions TEXT NULL,
  Terms TEXT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  AppAccessId INT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A user's own referral code (and whether the user agreed to the terms).
CREATE TABLE IF NOT EXISTS refer.UserReferalCode (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  UserId INT NOT NULL,
  UserType VARCHAR(20) NOT NULL,
  ReferalCode VARCHAR(20) NOT NULL,
  IsAgree INT NOT NULL DEFAULT 0,
  AppAccessId INT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A user (UserId of BranchId) who joined with someone's referral code.
CREATE TABLE IF NOT EXISTS refer.ReferalCodeUsed (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ReferalCode VARCHAR(20) NOT NULL,
  BranchId INT NOT NULL,
  UserId INT NOT NULL,
  AppAccessId INT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS refer.ReferPrize (
  PrizeId INT AUTO_INCREMENT PRIMARY KEY,
  PrizeName VARCHAR(200) NULL,
  PrizeType VARCHAR(50) NULL,
  PrizePhoto VARCHAR(500) NULL,
  PrizeDate DATE NULL,
  PrizePosition VARCHAR(20) NULL,
  PrizeDescription TEXT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- A refer contest: the referral codes used FromDate-ToDate count; PrizeType is its kind
-- (Weekly, Monthly, ...). Its winners are refer.ReferWinner rows (ExamName, ExamDate = ToDate).
CREATE TABLE IF NOT EXISTS refer.ReferExam (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ExamName VARCHAR(200) NOT NULL,
  PrizeType VARCHAR(50) NULL,
  FromDate DATE NOT NULL,
  ToDate DATE NOT NULL,
  IsResultDeclared INT NOT NULL DEFAULT 0
);

-- A refer winner's prize (ResultId: refer.ReferWinner.ReferWinnerId, db/VALRIVEX-Exam.sql) handed to
-- a distributor (refer.ReferPrizeDistributor) to give, and its hand-over (SuperAdmin-1: the OTP the
-- winner shows, PrizeTakenStatus 'Pending' / 'Taken', when, the photos).
CREATE TABLE IF NOT EXISTS refer.ReferPrizeDistribution (
  AssignId INT AUTO_INCREMENT PRIMARY KEY,
  ResultId INT NOT NULL,
  StudentId INT NOT NULL,
  PrizeId INT NULL,
  ItemId INT NULL,
  DistributorId INT NOT NULL,
  DistributionDate DATE NULL,
  Remarks VARCHAR(500) NULL,
  PrizeOTP INT NULL,
  PrizeTakenStatus VARCHAR(20) NOT NULL DEFAULT 'Pending',
  P_Taken_Date DATE NULL,
  P_Taken_Time TIME NULL,
  P_TakenPhoto VARCHAR(500) NULL,
  WinnerImage VARCHAR(500) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The former text of a teacher's file changed by UpdateHomeworkAndSaveBackup.
CREATE TABLE IF NOT EXISTS ptcsms.MultipleFileBackup (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  FileId INT NOT NULL,
  FileTitle VARCHAR(500) NULL,
  FileDescription TEXT NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //
-- ---------------------------------------------------------------- advertisements
-- Action: GET lists the active ads; SAVE adds one; UPDATE changes Id; DEACTIVATE switches Id off.
-- Each returns the active ads.
CREATE OR REPLACE PROCEDURE adver.GetSaveUpdateAd(IN Action VARCHAR(20), IN Id INT, IN Title VARCHAR(300), IN Url VARCHAR(500),
  IN ImagePath VARCHAR(500), IN CreatedBy BIGINT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NULLIF(TRIM(Title), '') IS NULL OR NULLIF(TRIM(ImagePath), '') IS NULL THEN
      SET Rcode = 0, Rmessage = 'Title and image are required';
    ELSE
      INSERT INTO adver.Advertisement (Title, ImagePath, Url, CreatedBy, IpAddress) VALUES (Title, ImagePath, Url, CreatedBy, IpAddress);
      SET Rmessage = 'Advertisement saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE adver.Advertisement a SET a.Title = Title, a.Url = Url, a.ImagePath = IFNULL(NULLIF(ImagePath, ''), a.ImagePath),
           a.UpdatedBy = CreatedBy, a.UpdatedOn = NOW()
     WHERE a.Id = Id AND a.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Advertisement not found'; ELSE SET Rmessage = 'Advertisement updated successfully'; END IF;
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE adver.Advertisement a SET a.IsActive = 0, a.UpdatedBy = CreatedBy, a.UpdatedOn = NOW() WHERE a.Id = Id AND a.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Advertisement not found'; ELSE SET Rmessage = 'Advertisement deactivated'; END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.Id, a.Title, a.ImagePath AS imagepath, a.Url FROM adver.Advertisement a WHERE a.IsActive = 1 ORDER BY a.Id DESC;
END //

-- Action: GET lists the branches AdvId is shown in; SAVE shows AdvId in each branch of BranchId
-- (comma list) StartDate-EndDate; UPDATE changes the dates of assignment Id; DELETE removes Id.
-- Each returns the assignments of the advertisement.
CREATE OR REPLACE PROCEDURE adver.GetAssignedAd(IN Action VARCHAR(20), IN AdvId INT, IN Id INT, IN BranchId VARCHAR(1000),
  IN CreatedBy INT, IN StartDate VARCHAR(20), IN EndDate VARCHAR(20), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vAdv INT DEFAULT IFNULL(AdvId, (SELECT x.AdvId FROM adver.AssignedAd x WHERE x.Id = Id));
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM adver.Advertisement a WHERE a.Id = AdvId AND a.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Advertisement not found';
    ELSEIF DATE(EndDate) < DATE(StartDate) THEN
      SET Rcode = 0, Rmessage = 'End date is before start date';
    ELSE
      INSERT INTO adver.AssignedAd (AdvId, BranchId, StartDate, EndDate, CreatedBy, IpAddress)
      SELECT AdvId, b.BranchId, DATE(StartDate), DATE(EndDate), CreatedBy, IpAddress
        FROM dbo.BranchMaster b WHERE FIND_IN_SET(b.BranchId, REPLACE(BranchId, ' ', '')) > 0;
      SET Rmessage = CONCAT('Advertisement assigned to ', ROW_COUNT(), ' branch(es)');
      IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'No branch found'; END IF;
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE adver.AssignedAd x SET x.StartDate = DATE(StartDate), x.EndDate = DATE(EndDate) WHERE x.Id = Id AND x.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Assignment not found'; ELSE SET Rmessage = 'Assignment updated successfully'; END IF;
  ELSEIF Action = 'DELETE' THEN
    UPDATE adver.AssignedAd x SET x.IsActive = 0 WHERE x.Id = Id AND x.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Assignment not found'; ELSE SET Rmessage = 'Assignment deleted successfully'; END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT x.Id, x.BranchId AS BranchMasterId, b.BranchName, DATE_FORMAT(x.StartDate, '%d-%m-%Y') AS StartDate,
         DATE_FORMAT(x.EndDate, '%d-%m-%Y') AS EndDate,
         IF(CURDATE() BETWEEN x.StartDate AND x.EndDate, 'Running', IF(CURDATE() < x.StartDate, 'Upcoming', 'Expired')) AS Status
    FROM adver.AssignedAd x JOIN dbo.BranchMaster b ON b.BranchId = x.BranchId
   WHERE x.AdvId = vAdv AND x.IsActive = 1 ORDER BY b.BranchName;
END //

-- Action: AD (a click on the advertisement) or URL (on its link) of assignment AssignAdvId.
CREATE OR REPLACE PROCEDURE adver.SaveClickCountOfAdandUrl(IN Action VARCHAR(20), IN AssignAdvId INT, IN AppId INT, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Action, '') NOT IN ('AD', 'URL') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF NOT EXISTS (SELECT 1 FROM adver.AssignedAd x WHERE x.Id = AssignAdvId AND x.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Advertisement not found';
  ELSE
    INSERT INTO adver.AdClick (AssignAdvId, ClickType, AppId, AppAccessId, IpAddress) VALUES (AssignAdvId, UPPER(Action), AppId, CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Click saved';
  END IF;
END //

-- The click counts of each assignment (of BranchId, of AdId when given), then the counts of each
-- app user per assignment (Id = the assignment).
CREATE OR REPLACE PROCEDURE adver.GetClickCountOfAd(IN Action VARCHAR(20), IN BranchId INT, IN AdId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT x.Id, x.BranchId, b.BranchName, a.Title, a.ImagePath, DATE_FORMAT(x.StartDate, '%d-%m-%Y') AS StartDate,
         DATE_FORMAT(x.EndDate, '%d-%m-%Y') AS EndDate,
         (SELECT COUNT(*) FROM adver.AdClick k WHERE k.AssignAdvId = x.Id AND k.ClickType = 'AD') AS AdClickCount,
         (SELECT COUNT(*) FROM adver.AdClick k WHERE k.AssignAdvId = x.Id AND k.ClickType = 'URL') AS UrlClickCount
    FROM adver.AssignedAd x JOIN adver.Advertisement a ON a.Id = x.AdvId JOIN dbo.BranchMaster b ON b.BranchId = x.BranchId
   WHERE (IFNULL(BranchId, 0) = 0 OR x.BranchId = BranchId) AND (IFNULL(AdId, 0) = 0 OR x.AdvId = AdId)
   ORDER BY x.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
  SELECT x.Id, a.Title, a.ImagePath, DATE_FORMAT(x.StartDate, '%d-%m-%Y') AS StartDate, DATE_FORMAT(x.EndDate, '%d-%m-%Y') AS EndDate,
         SUM(k.ClickType = 'AD') AS AdClickCount, SUM(k.ClickType = 'URL') AS UrlClickCount, IFNULL(k.AppAccessId, 0) AS AppAccessId,
         IFNULL(MAX(ap.AppAccessDisplayName), '') AS UserName
    FROM adver.AdClick k JOIN adver.AssignedAd x ON x.Id = k.AssignAdvId JOIN adver.Advertisement a ON a.Id = x.AdvId
    LEFT JOIN dbo.AppAccess ap ON ap.AppAccessId = k.AppAccessId
   WHERE (IFNULL(BranchId, 0) = 0 OR x.BranchId = BranchId) AND (IFNULL(AdId, 0) = 0 OR x.AdvId = AdId)
   GROUP BY x.Id, a.Title, a.ImagePath, x.StartDate, x.EndDate, k.AppAccessId
   ORDER BY x.Id, k.AppAccessId;
END //

-- ---------------------------------------------------------------- mess attendance
-- Action: SAVESTUDENT / SAVESTAFF marks UserAttendance ([{UserId, Present, Absent}]) for MessId's
-- slot on AttendanceDate: a present user gets a row in mess.MessAttendance, an absent one loses it.
CREATE OR REPLACE PROCEDURE mess.AddCommonMessAttendance(IN Action VARCHAR(20), IN MessId INT, IN MessSlotId INT, IN UserAttendance LONGTEXT,
  IN AttendanceDate VARCHAR(20), IN CreatedBy BIGINT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vType VARCHAR(20) DEFAULT CASE Action WHEN 'SAVESTUDENT' THEN 'Student' WHEN 'SAVESTAFF' THEN 'Staff' END;
  DECLARE vBranch INT DEFAULT (SELECT m.BranchId FROM mess.MessMaster m WHERE m.MessId = MessId);
  IF vType IS NULL THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF vBranch IS NULL THEN
    SET Rcode = 0, Rmessage = 'Mess not found';
  ELSE
    DELETE a FROM mess.MessAttendance a
      JOIN JSON_TABLE(UserAttendance, '$[*]' COLUMNS (UserId INT PATH '$.UserId')) j ON j.UserId = a.UserId
     WHERE a.UserType = vType AND a.MessId = MessId AND a.MessSlotId = MessSlotId AND a.AttendanceDate = DATE(AttendanceDate);
    INSERT INTO mess.MessAttendance (BranchId, MessId, MessSlotId, UserType, UserId, AttendanceDate)
    SELECT vBranch, MessId, MessSlotId, vType, j.UserId, DATE(AttendanceDate)
      FROM JSON_TABLE(UserAttendance, '$[*]' COLUMNS (UserId INT PATH '$.UserId', Present VARCHAR(10) PATH '$.Present')) j
     WHERE j.Present IN ('1', 'true', 'True', 'P');
    SET Rcode = 1, Rmessage = 'Attendance saved successfully';
  END IF;
END //

-- ---------------------------------------------------------------- quiz winners
-- The winners of the quizzes whose result was declared in the last 7 days, in the student's branch.
CREATE OR REPLACE PROCEDURE quiz.GetQuizWinnerPopUp(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.ResultId AS WinnerId, r.StudentId, w.StudentName AS WinnerName, IFNULL(r.PrizeTakenPhoto, w.ImagePath) AS WinnerImage,
         w.ImagePath AS DefaultImage, IFNULL(i.PrizePhoto, '') AS FrameImage, e.ExamName AS Title,
         CONCAT(w.StudentName, ' won position ', r.Position, ' in ', e.ExamName) AS PopUpMessage,
         IF(NULLIF(r.PrizeTakenPhoto, '') IS NULL, 1, 0) AS IsDefault
    FROM dbo.StudentMaster me
    JOIN dbo.StudentMaster w ON w.BranchId = me.BranchId
    JOIN quiz.QuizResult r ON r.StudentId = w.StudentMasterId
    JOIN dbo.ExamMaster e ON e.ExamId = r.ExamId
    LEFT JOIN quiz.PrizeItem i ON i.ItemId = r.ItemId
   WHERE me.StudentMasterId = StudentId AND r.Position > 0 AND e.ResultDate BETWEEN CURDATE() - INTERVAL 7 DAY AND CURDATE()
   ORDER BY e.ResultDate DESC, r.Position;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- ---------------------------------------------------------------- hashtags
-- Action: GET lists BranchId's hashtags (of AppType when given); SAVE adds HashTag; UPDATE renames
-- Id; CHANGESTATUS sets IsActive of Id; DELETE removes Id. Each returns the list.
CREATE OR REPLACE PROCEDURE dbo.GetHashTagForParentHashtag(IN Action VARCHAR(20), IN Id INT, IN SchoolId INT, IN BranchId INT,
  IN AppType VARCHAR(50), IN HashTag VARCHAR(200), IN IsActive INT, IN AppAccessId VARCHAR(50), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND NULLIF(TRIM(HashTag), '') IS NULL THEN
    SET Rcode = 0, Rmessage = 'Hashtag is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM dbo.ParentHashTag h WHERE h.BranchId = BranchId AND h.AppType <=> AppType
                                                 AND h.HashTag = HashTag AND NOT h.Id <=> Id) THEN
    SET Rcode = 0, Rmessage = 'Hashtag already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.ParentHashTag (SchoolId, BranchId, AppType, HashTag, AppAccessId, IpAddress)
    VALUES (SchoolId, BranchId, AppType, TRIM(HashTag), AppAccessId, IpAddress);
    SET Rmessage = 'Hashtag saved successfully';
  ELSEIF Action IN ('UPDATE', 'CHANGESTATUS', 'DELETE') THEN
    IF Action = 'UPDATE' THEN
      UPDATE dbo.ParentHashTag h SET h.HashTag = TRIM(HashTag) WHERE h.Id = Id AND h.BranchId = BranchId;
    ELSEIF Action = 'CHANGESTATUS' THEN
      UPDATE dbo.ParentHashTag h SET h.IsActive = IFNULL(IsActive, 1 - h.IsActive) WHERE h.Id = Id AND h.BranchId = BranchId;
    ELSE
      DELETE h FROM dbo.ParentHashTag h WHERE h.Id = Id AND h.BranchId = BranchId;
    END IF;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Hashtag not found'; END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT h.Id, IFNULL(h.SchoolId, 0) AS SchoolId, h.BranchId, b.BranchName, h.HashTag, h.AppType AS AppName, h.IsActive
    FROM dbo.ParentHashTag h JOIN dbo.BranchMaster b ON b.BranchId = h.BranchId
   WHERE h.BranchId = BranchId AND (IFNULL(AppType, '') = '' OR h.AppType = AppType)
   ORDER BY h.HashTag;
END //

-- ---------------------------------------------------------------- parent app menu
-- The menus given to AppAccessTypeId in SchoolId (dbo.MenuAssign).
CREATE OR REPLACE PROCEDURE superadmin.GetActiveMenuOfParentsAppPro(IN AppAccessTypeId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DISTINCT m.MenuId, m.MenuUrl AS URL, m.MenuName, m.CategoryId, m.MenuIcon, m.AppURL, m.MenuAppIcon, m.Priority
    FROM dbo.MenuAssign a JOIN dbo.MenuMaster m ON m.MenuId = a.MenuId
   WHERE a.SchoolId = SchoolId AND a.AppAccessTypeID = AppAccessTypeId AND a.IsActive = 1 AND m.IsActive = 1
   ORDER BY m.Priority, m.MenuName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- ---------------------------------------------------------------- refer a friend
CREATE OR REPLACE PROCEDURE refer.ReferList(IN pBranchId INT, IN pId INT)
BEGIN
  SELECT r.Id, r.BranchId, b.BranchName, r.Title, r.Descriptions, r.Terms, DATE_FORMAT(r.CreatedOn, '%d-%m-%Y') AS CreatedOn, r.IsActive
    FROM refer.Refer r JOIN dbo.BranchMaster b ON b.BranchId = r.BranchId
   WHERE (IFNULL(pBranchId, 0) = 0 OR r.BranchId = pBranchId) AND (pId IS NULL OR r.Id = pId)
   ORDER BY r.Id DESC;
END //

CREATE OR REPLACE PROCEDURE refer.GetRefer(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL refer.ReferList(BranchId, NULL);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Saves a branch's offer (an active one replaces the branch's active one) and returns it.
CREATE OR REPLACE PROCEDURE refer.SaveRefer(IN BranchId INT, IN Title VARCHAR(300), IN Descriptions TEXT, IN Terms TEXT, IN IsActive TINYINT,
  IN AppAccessId INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NULLIF(TRIM(Title), '') IS NULL THEN
    SET Rcode = 0, Rmessage = 'Title is required';
    SELECT NULL AS Id FROM DUAL WHERE FALSE;
  ELSE
    IF IFNULL(IsActive, 1) = 1 THEN
      UPDATE refer.Refer r SET r.IsActive = 0 WHERE r.BranchId = BranchId;
    END IF;
    INSERT INTO refer.Refer (BranchId, Title, Descriptions, Terms, IsActive, AppAccessId, IpAddress)
    VALUES (BranchId, Title, Descriptions, Terms, IFNULL(IsActive, 1), AppAccessId, IpAddress);
    CALL refer.ReferList(NULL, LAST_INSERT_ID());
    SET Rcode = 1, Rmessage = 'Refer saved successfully';
  END IF;
END //

CREATE OR REPLACE PROCEDURE refer.UpdateRefer(IN Id INT, IN BranchId INT, IN Title VARCHAR(300), IN Descriptions TEXT, IN Terms TEXT,
  IN IsActive TINYINT, IN AppAccessId INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM refer.Refer r WHERE r.Id = Id AND r.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Refer not found';
  ELSE
    IF IFNULL(IsActive, 1) = 1 THEN
      UPDATE refer.Refer r SET r.IsActive = 0 WHERE r.BranchId = BranchId AND r.Id <> Id;
    END IF;
    UPDATE refer.Refer r SET r.Title = Title, r.Descriptions = Descriptions, r.Terms = Terms, r.IsActive = IFNULL(IsActive, 1),
           r.AppAccessId = AppAccessId, r.IpAddress = IpAddress
     WHERE r.Id = Id;
    SET Rcode = 1, Rmessage = 'Refer updated successfully';
  END IF;
  CALL refer.ReferList(NULL, Id);
END //

-- Action: GET returns the user's referral code (made on first call) with the branch's active
-- offer; UPDATE records IsAgree and returns the same.
CREATE OR REPLACE PROCEDURE refer.SaveUserReferalCode(IN Action VARCHAR(20), IN BranchId INT, IN UserId INT, IN UserType VARCHAR(20),
  IN AppAccessId INT, IN IsAgree INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'GET' THEN
    IF NOT EXISTS (SELECT 1 FROM refer.UserReferalCode c WHERE c.BranchId = BranchId AND c.UserId = UserId) THEN
      INSERT INTO refer.UserReferalCode (BranchId, UserId, UserType, ReferalCode, AppAccessId, IpAddress)
      VALUES (BranchId, UserId, IFNULL(UserType, 'Student'), CONCAT('R', BranchId, 'U', UserId), AppAccessId, IpAddress);
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE refer.UserReferalCode c SET c.IsAgree = IFNULL(IsAgree, 0) WHERE c.BranchId = BranchId AND c.UserId = UserId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM refer.UserReferalCode c WHERE c.BranchId = BranchId AND c.UserId = UserId) THEN
      SET Rcode = 0, Rmessage = 'Referral code not found';
    END IF;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT c.IsAgree, c.BranchId, c.UserId, c.UserType, c.ReferalCode, r.Title, r.Descriptions, r.Terms,
         DATE_FORMAT(c.CreatedOn, '%d-%m-%Y') AS CreatedOn
    FROM refer.UserReferalCode c
    LEFT JOIN refer.Refer r ON r.BranchId = c.BranchId AND r.IsActive = 1
   WHERE c.BranchId = BranchId AND c.UserId = UserId;
END //

-- UserId of BranchId joined with ReferalCode (a code that exists, not the user's own, once).
CREATE OR REPLACE PROCEDURE refer.SaveUserUsedByReferalCode(IN BranchId INT, IN ReferalCode VARCHAR(20), IN UserId INT, IN AppAccessId INT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM refer.UserReferalCode c WHERE c.ReferalCode = ReferalCode) THEN
    SET Rcode = 0, Rmessage = 'Invalid referral code';
  ELSEIF EXISTS (SELECT 1 FROM refer.UserReferalCode c WHERE c.ReferalCode = ReferalCode AND c.BranchId = BranchId AND c.UserId = UserId) THEN
    SET Rcode = 0, Rmessage = 'Own referral code can not be used';
  ELSEIF EXISTS (SELECT 1 FROM refer.ReferalCodeUsed u WHERE u.BranchId = BranchId AND u.UserId = UserId) THEN
    SET Rcode = 0, Rmessage = 'A referral code is already used';
  ELSE
    INSERT INTO refer.ReferalCodeUsed (ReferalCode, BranchId, UserId, AppAccessId, IpAddress) VALUES (ReferalCode, BranchId, UserId, AppAccessId, IpAddress);
    SET Rcode = 1, Rmessage = 'Referral code applied';
  END IF;
END //

-- The users who joined with the referral code of UserId of BranchId.
CREATE OR REPLACE PROCEDURE refer.GetUserUsedByReferalCode(IN BranchId INT, IN UserId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT u.UserId, u.BranchId, b.BranchName, IFNULL(s.StudentName, '') AS UserName, DATE_FORMAT(u.CreatedOn, '%d-%m-%Y') AS CreatedOn
    FROM refer.UserReferalCode c
    JOIN refer.ReferalCodeUsed u ON u.ReferalCode = c.ReferalCode
    JOIN dbo.BranchMaster b ON b.BranchId = u.BranchId
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = u.UserId
   WHERE c.BranchId = BranchId AND c.UserId = UserId
   ORDER BY u.CreatedOn DESC, u.Id DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action: SAVE adds a prize; UPDATE changes PrizeId; DEACTIVATE switches PrizeId off; GET lists
-- the active prizes (of PrizeType when given). Each returns the list of PrizeType.
CREATE OR REPLACE PROCEDURE refer.GetReferPrizeDetails(IN Action VARCHAR(20), IN PrizeId INT, IN PrizeName VARCHAR(200), IN PrizeType VARCHAR(50),
  IN PrizePhoto VARCHAR(500), IN PrizeDate VARCHAR(20), IN PrizePosition VARCHAR(20), IN PrizeDescription TEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500), OUT PrizeNote VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success', PrizeNote = '';
  IF Action = 'SAVE' THEN
    IF NULLIF(TRIM(PrizeName), '') IS NULL THEN
      SET Rcode = 0, Rmessage = 'Prize name is required';
    ELSE
      INSERT INTO refer.ReferPrize (PrizeName, PrizeType, PrizePhoto, PrizeDate, PrizePosition, PrizeDescription)
      VALUES (PrizeName, PrizeType, PrizePhoto, DATE(PrizeDate), PrizePosition, PrizeDescription);
      SET Rmessage = 'Prize saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE refer.ReferPrize p SET p.PrizeName = PrizeName, p.PrizeType = PrizeType, p.PrizePhoto = IFNULL(NULLIF(PrizePhoto, ''), p.PrizePhoto),
           p.PrizeDate = DATE(PrizeDate), p.PrizePosition = PrizePosition, p.PrizeDescription = PrizeDescription
     WHERE p.PrizeId = PrizeId AND p.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Prize not found'; ELSE SET Rmessage = 'Prize updated successfully'; END IF;
  ELSEIF Action = 'DEACTIVATE' THEN
    UPDATE refer.ReferPrize p SET p.IsActive = 0 WHERE p.PrizeId = PrizeId AND p.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Prize not found'; ELSE SET Rmessage = 'Prize deactivated'; END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT p.PrizeId, p.PrizeName, p.PrizeType, p.PrizePhoto, IFNULL(DATE_FORMAT(p.PrizeDate, '%Y-%m-%d'), '') AS PrizeDate,
         p.PrizePosition, p.PrizeDescription
    FROM refer.ReferPrize p
   WHERE p.IsActive = 1 AND (IFNULL(PrizeType, '') = '' OR p.PrizeType = PrizeType)
   ORDER BY p.PrizePosition, p.PrizeId;
  SET PrizeNote = CONCAT(FOUND_ROWS(), ' prize(s)');
END //

-- The student's classmates, and whether each has joined with a referral code.
CREATE OR REPLACE PROCEDURE refer.GetClassmatesListForShareCode(IN StudentId INT, IN AppAccessId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.StudentId AS StudentMasterId, d.StudentName, d.ImagePath, d.FatherName, d.ClassName AS ClassMasterName, d.SectionName,
         IF(EXISTS (SELECT 1 FROM refer.ReferalCodeUsed u WHERE u.BranchId = d.BranchId AND u.UserId = d.StudentId), 1, 0) AS IsUsed
    FROM dbo.StudentMaster me
    JOIN parent.StudentDetail d ON d.SectionId = me.SectionId AND d.IsActive = 1 AND d.StudentId <> me.StudentMasterId
   WHERE me.StudentMasterId = StudentId
   ORDER BY d.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The notification to each of StudentIds (comma list): StudentId's referral code to share.
CREATE OR REPLACE PROCEDURE refer.GetNotificationTemplateForShareCode(IN StudentId INT, IN StudentIds VARCHAR(4000), IN AppAccessId BIGINT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCode VARCHAR(20) DEFAULT (SELECT c.ReferalCode FROM refer.UserReferalCode c JOIN dbo.StudentMaster s ON s.BranchId = c.BranchId
                                     WHERE s.StudentMasterId = StudentId AND c.UserId = StudentId LIMIT 1);
  IF vCode IS NULL THEN
    SET Rcode = 0, Rmessage = 'Student has no referral code';
    SELECT NULL AS StudentId FROM DUAL WHERE FALSE;
  ELSE
    SELECT s.StudentMasterId AS StudentId, s.StudentName, IFNULL(s.ParentId, 0) AS ParentId, s.BranchId,
           CONCAT(me.StudentName, ' invites you to join. Use referral code ', vCode) AS Message,
           'ReferCode' AS PageName, 'refer' AS PageUrl, 'ParentApp' AS AppName, 'Referral code' AS Title
      FROM dbo.StudentMaster me
      JOIN dbo.StudentMaster s ON s.BranchId = me.BranchId AND FIND_IN_SET(s.StudentMasterId, REPLACE(StudentIds, ' ', '')) > 0
     WHERE me.StudentMasterId = StudentId;
    SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No student found');
  END IF;
END //

-- Refer contests of Year (of PrizeType when given).
CREATE OR REPLACE PROCEDURE refer.GetReferExam(IN Year INT, IN PrizeType VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.Id, e.IsResultDeclared, e.ExamName, DATE_FORMAT(e.FromDate, '%d-%m-%Y') AS FromDate, DATE_FORMAT(e.ToDate, '%d-%m-%Y') AS ToDate
    FROM refer.ReferExam e
   WHERE (IFNULL(Year, 0) = 0 OR YEAR(e.FromDate) = Year) AND (IFNULL(PrizeType, '') = '' OR e.PrizeType = PrizeType)
   ORDER BY e.FromDate;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The users whose referral code was used during contest ExamId, with the count, most first.
CREATE OR REPLACE PROCEDURE refer.GetUserDetailForReferPrize(IN ExamId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.UserId, c.BranchId, b.BranchName, c.ReferalCode, d.StudentName AS UserName, c.UserType, d.ClassName AS Class,
         d.SectionName AS Section, d.FatherName, IFNULL(sm.FatherJobName, '') AS FatherJob, d.MotherName,
         IFNULL(sm.MotherJobName, '') AS MotherJob, e.PrizeType, COUNT(u.Id) AS ReferUsed, e.IsResultDeclared,
         IF(EXISTS (SELECT 1 FROM refer.ReferWinner w WHERE w.StudentId = c.UserId AND w.ExamName = e.ExamName AND w.ExamDate = e.ToDate), 1, 0) AS IsWinner,
         IF(EXISTS (SELECT 1 FROM refer.ReferWinner w WHERE w.StudentId = c.UserId AND w.ExamDate < e.FromDate), 1, 0) AS IsPreviousWinner
    FROM refer.ReferExam e
    JOIN refer.ReferalCodeUsed u ON DATE(u.CreatedOn) BETWEEN e.FromDate AND e.ToDate
    JOIN refer.UserReferalCode c ON c.ReferalCode = u.ReferalCode
    JOIN dbo.BranchMaster b ON b.BranchId = c.BranchId
    LEFT JOIN parent.StudentDetail d ON d.StudentId = c.UserId
    LEFT JOIN dbo.StudentMaster sm ON sm.StudentMasterId = c.UserId
   WHERE e.Id = ExamId
   GROUP BY c.UserId, c.BranchId, b.BranchName, c.ReferalCode, d.StudentName, c.UserType, d.ClassName, d.SectionName, d.FatherName,
            sm.FatherJobName, d.MotherName, sm.MotherJobName, e.PrizeType, e.IsResultDeclared, e.ExamName, e.ToDate, e.FromDate
   ORDER BY ReferUsed DESC, d.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Declares the winners of contest ExamId (TVP: [{StudentId, Position, PassPercentage (the refer
-- count)}]) as refer.ReferWinner rows, with the prize of each position; replaces earlier ones.
CREATE OR REPLACE PROCEDURE refer.SaveReferWinnerList(IN TVP LONGTEXT, IN ExamId INT, IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vName VARCHAR(200);
  DECLARE vType VARCHAR(50);
  DECLARE vDate DATE;
  SELECT e.ExamName, e.PrizeType, e.ToDate INTO vName, vType, vDate FROM refer.ReferExam e WHERE e.Id = ExamId;
  IF vName IS NULL THEN
    SET Rcode = 0, Rmessage = 'Refer exam not found';
  ELSEIF JSON_LENGTH(IFNULL(TVP, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No winner given';
  ELSE
    DELETE w FROM refer.ReferWinner w WHERE w.ExamName = vName AND w.ExamDate = vDate;
    INSERT INTO refer.ReferWinner (BranchId, StudentId, ExamName, ExamType, ExamDate, Position, PrizeName, PrizePhoto)
    SELECT s.BranchId, j.StudentId, vName, IFNULL(vType, ''), vDate, j.Position,
           (SELECT p.PrizeName FROM refer.ReferPrize p WHERE p.IsActive = 1 AND p.PrizePosition = j.Position AND p.PrizeType <=> vType LIMIT 1),
           (SELECT p.PrizePhoto FROM refer.ReferPrize p WHERE p.IsActive = 1 AND p.PrizePosition = j.Position AND p.PrizeType <=> vType LIMIT 1)
      FROM JSON_TABLE(TVP, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', Position VARCHAR(20) PATH '$.Position')) j
      JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId;
    UPDATE refer.ReferExam e SET e.IsResultDeclared = 1 WHERE e.Id = ExamId;
    SET Rcode = 1, Rmessage = 'Winners saved successfully';
  END IF;
END //

-- The winners (refer.ReferWinner with their contest) and their prizes, as refer.tmpWinner.
CREATE OR REPLACE PROCEDURE refer.WinnerTable()
BEGIN
  DROP TEMPORARY TABLE IF EXISTS refer.tmpWinner;
  CREATE TEMPORARY TABLE refer.tmpWinner AS
  SELECT w.ReferWinnerId AS resultId, e.Id AS examId, w.Position AS position, w.StudentId AS UserId,
         (SELECT p.PrizeId FROM refer.ReferPrize p WHERE p.IsActive = 1 AND p.PrizePosition = w.Position AND p.PrizeType <=> e.PrizeType LIMIT 1) AS prizeId,
         0 AS itemId, w.ExamName AS examName, w.ExamType, YEAR(w.ExamDate) AS ExamYear, w.ExamDate AS resultDate,
         e.FromDate, e.ToDate,
         (SELECT COUNT(*) FROM refer.UserReferalCode c JOIN refer.ReferalCodeUsed u ON u.ReferalCode = c.ReferalCode
           WHERE c.UserId = w.StudentId AND c.BranchId = w.BranchId AND DATE(u.CreatedOn) BETWEEN e.FromDate AND e.ToDate) AS ReferCount,
         s.StudentName AS studentName, c.ClassName AS className, se.SectionName AS sectionName, b.BranchName AS branchName, w.BranchId,
         w.PrizeName AS itemName, w.PrizePhoto AS prizePhoto, s.MobileNo1 AS Contact
    FROM refer.ReferWinner w
    JOIN refer.ReferExam e ON e.ExamName = w.ExamName AND e.ToDate = w.ExamDate
    JOIN dbo.StudentMaster s ON s.StudentMasterId = w.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = w.BranchId;
END //

-- Action: PENDING lists the winners without a distributor; ASSIGNED those with one; any other
-- value lists all.
CREATE OR REPLACE PROCEDURE refer.GetReferWinnersForPrizeDistribution(IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL refer.WinnerTable();
  SELECT v.resultId, v.examId, v.position, v.UserId, v.prizeId, v.itemId, v.examName, v.ExamType, v.ExamYear, v.resultDate, v.FromDate,
         v.ToDate, v.ReferCount, v.studentName, v.className, v.sectionName, v.branchName, v.itemName, v.prizePhoto, v.Contact,
         IF(EXISTS (SELECT 1 FROM refer.ReferPrizeDistribution x WHERE x.ResultId = v.resultId), 1, 0) AS IsDistributorAssign
    FROM refer.tmpWinner v
   WHERE IFNULL(Action, '') NOT IN ('PENDING', 'ASSIGNED')
      OR (Action = 'PENDING') = (NOT EXISTS (SELECT 1 FROM refer.ReferPrizeDistribution x WHERE x.ResultId = v.resultId))
   ORDER BY v.resultDate DESC, v.position;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action: getassigned lists the prizes handed to distributors; SAVE (any other value) hands the
-- prizes of tvp ([{PrizeId, ResultId, StudentId, ItemId}]) to DistributorId on DistributionDate
-- and returns the list.
CREATE OR REPLACE PROCEDURE refer.AssignReferPrizeDistributortoUser(IN Action VARCHAR(20), IN DistributionDate VARCHAR(20),
  IN DistributorId VARCHAR(20), IN Remarks VARCHAR(500), IN tvp LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action <> 'getassigned' THEN
    IF NOT EXISTS (SELECT 1 FROM refer.ReferPrizeDistributor d WHERE d.Id = DistributorId AND d.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Distributor not found';
    ELSE
      DELETE x FROM refer.ReferPrizeDistribution x
        JOIN JSON_TABLE(tvp, '$[*]' COLUMNS (ResultId INT PATH '$.ResultId')) j ON j.ResultId = x.ResultId;
      INSERT INTO refer.ReferPrizeDistribution (ResultId, StudentId, PrizeId, ItemId, DistributorId, DistributionDate, Remarks)
      SELECT j.ResultId, j.StudentId, j.PrizeId, j.ItemId, DistributorId, DATE(DistributionDate), Remarks
        FROM JSON_TABLE(tvp, '$[*]' COLUMNS (PrizeId INT PATH '$.PrizeId', ResultId INT PATH '$.ResultId',
                                             StudentId INT PATH '$.StudentId', ItemId INT PATH '$.ItemId')) j;
      SET Rmessage = 'Distributor assigned successfully';
    END IF;
  END IF;
  CALL refer.WinnerTable();
  SELECT DATE_FORMAT(x.DistributionDate, '%d-%m-%Y') AS DistributionDate, d.ContactPerson, d.Name, d.ContactNo, d.Location,
         d.BranchId, b.BranchName, x.Remarks, x.AssignId, v.resultId, v.examId, v.position, v.UserId, v.prizeId, v.itemId, v.examName,
         v.ExamType, v.ExamYear, v.resultDate, v.FromDate, v.ToDate, v.ReferCount, v.studentName, v.className, v.sectionName,
         d.Address AS pd_Address, v.itemName, v.prizePhoto, v.Contact
    FROM refer.ReferPrizeDistribution x
    JOIN refer.tmpWinner v ON v.resultId = x.ResultId
    JOIN refer.ReferPrizeDistributor d ON d.Id = x.DistributorId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = d.BranchId
   ORDER BY x.AssignId DESC;
END //

-- Action: DELETE removes the prize hand-over Id (AssignId).
CREATE OR REPLACE PROCEDURE refer.DeleteAssignedPrizeDistributorToUsers(IN Action VARCHAR(20), IN Id VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Action, 'DELETE') <> 'DELETE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSE
    DELETE x FROM refer.ReferPrizeDistribution x WHERE x.AssignId = Id;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Assignment not found'; ELSE SET Rcode = 1, Rmessage = 'Deleted successfully'; END IF;
  END IF;
END //

-- ---------------------------------------------------------------- student documents, profile
CREATE OR REPLACE PROCEDURE dbo.GetDocListForStudent(IN StudentId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.StudentId, d.DocumentTypeId, s.BranchId, IFNULL(t.DocumentName, '') AS DocumentName, d.DocumentPath
    FROM dbo.StudentDocument d
    JOIN dbo.StudentMaster s ON s.StudentMasterId = d.StudentId
    LEFT JOIN dbo.DocumentTypeMaster t ON t.DocumentTypeId = d.DocumentTypeId
   WHERE d.StudentId = StudentId AND d.IsActive = 1 AND (IFNULL(BranchId, 0) = 0 OR s.BranchId = BranchId)
   ORDER BY t.DocumentName, d.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The fields a school may show: the columns of dbo.StudentMaster (Id = the column's position),
-- each with whether SchoolId shows it.
CREATE OR REPLACE PROCEDURE dbo.GetAssignedStudentProfileColumns(IN Action VARCHAR(20), IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.ORDINAL_POSITION AS Id, c.COLUMN_NAME AS FieldName,
         IF(EXISTS (SELECT 1 FROM dbo.StudentProfileColumn p WHERE p.SchoolId = SchoolId AND p.FieldName = c.COLUMN_NAME), 1, 0) AS IsAssign
    FROM information_schema.COLUMNS c
   WHERE c.TABLE_SCHEMA = 'dbo' AND c.TABLE_NAME = 'StudentMaster'
   ORDER BY c.ORDINAL_POSITION;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The fields SchoolId shows become FieldList ([{FieldId, FieldName, Priority}]): only names of
-- dbo.StudentMaster columns are kept.
CREATE OR REPLACE PROCEDURE dbo.AssignStudentProfileColumns(IN SchoolId INT, IN FieldList LONGTEXT, IN AppAccessId BIGINT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DELETE p FROM dbo.StudentProfileColumn p WHERE p.SchoolId = SchoolId;
  INSERT INTO dbo.StudentProfileColumn (SchoolId, FieldId, FieldName, Priority, AppAccessId, IpAddress)
  SELECT SchoolId, c.ORDINAL_POSITION, c.COLUMN_NAME, IFNULL(j.Priority, 0), AppAccessId, IpAddress
    FROM JSON_TABLE(FieldList, '$[*]' COLUMNS (FieldName VARCHAR(100) PATH '$.FieldName', Priority INT PATH '$.Priority')) j
    JOIN information_schema.COLUMNS c ON c.TABLE_SCHEMA = 'dbo' AND c.TABLE_NAME = 'StudentMaster' AND c.COLUMN_NAME = j.FieldName;
  SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' field(s) assigned');
END //

-- The fields SchoolId shows (in order) with the student's value of each, then the student.
-- The column names come from dbo.StudentProfileColumn, kept to StudentMaster's own columns.
CREATE OR REPLACE PROCEDURE dbo.GetStudentProfileColumns(IN Action VARCHAR(20), IN StudentId VARCHAR(20), IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDone INT DEFAULT 0;
  DECLARE vId INT;
  DECLARE vName VARCHAR(100);
  DECLARE vValue TEXT;
  DECLARE cur CURSOR FOR
    SELECT p.Id, c.COLUMN_NAME FROM dbo.StudentProfileColumn p
      JOIN information_schema.COLUMNS c ON c.TABLE_SCHEMA = 'dbo' AND c.TABLE_NAME = 'StudentMaster' AND c.COLUMN_NAME = p.FieldName
     WHERE p.SchoolId = SchoolId ORDER BY p.Priority, p.Id;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET vDone = 1;
  DROP TEMPORARY TABLE IF EXISTS dbo.tmpProfile;
  CREATE TEMPORARY TABLE dbo.tmpProfile (Seq INT AUTO_INCREMENT PRIMARY KEY, Id INT, Attribute VARCHAR(100), value TEXT);
  SET @pStudentId = StudentId;
  OPEN cur;
  fetch_loop: LOOP
    FETCH cur INTO vId, vName;
    IF vDone = 1 THEN LEAVE fetch_loop; END IF;
    SET @sql = CONCAT('SELECT CAST(s.`', vName, '` AS CHAR) INTO @pValue FROM dbo.StudentMaster s WHERE s.StudentMasterId = ?');
    SET @pValue = NULL;
    PREPARE stmt FROM @sql;
    EXECUTE stmt USING @pStudentId;
    DEALLOCATE PREPARE stmt;
    INSERT INTO dbo.tmpProfile (Id, Attribute, value) VALUES (vId, vName, IFNULL(@pValue, ''));
  END LOOP;
  CLOSE cur;
  SELECT t.Id, t.Attribute, t.value FROM dbo.tmpProfile t ORDER BY t.Seq;
  SELECT SchoolId AS SchoolId, s.StudentMasterId AS StudentId, s.StudentName, s.ImagePath,
         IFNULL(b.PermissionStudentImage, 0) AS ChangeStudentImage
    FROM dbo.StudentMaster s JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
   WHERE s.StudentMasterId = StudentId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Student not found');
  DROP TEMPORARY TABLE IF EXISTS dbo.tmpProfile;
END //

-- ---------------------------------------------------------------- other app screens
-- Totals of the staff member's attendance FromDate-ToDate (this month when not given), then the days.
CREATE OR REPLACE PROCEDURE dbo.GetStaffAttendanceNewByStaffIdForApp(IN Action VARCHAR(20), IN StaffId INT, IN BranchId INT,
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT IFNULL(DATE(NULLIF(FromDate, '')), DATE_FORMAT(CURDATE(), '%Y-%m-01'));
  DECLARE vTo DATE DEFAULT IFNULL(DATE(NULLIF(ToDate, '')), CURDATE());
  SELECT IFNULL(SUM(a.Present), 0) AS TotalPresent, IFNULL(SUM(a.Absent), 0) AS TotalAbsent, IFNULL(SUM(a.`Leave`), 0) AS TotalLeave
    FROM dbo.StaffAttendance a
   WHERE a.StaffId = StaffId AND a.BranchId = BranchId AND a.AttendanceDate BETWEEN vFrom AND vTo;
  SELECT a.StaffId,
         CASE WHEN a.Present = 1 THEN 'Present' WHEN a.Absent = 1 THEN 'Absent' WHEN a.`Leave` = 1 THEN 'Leave'
              WHEN a.HalfDay = 1 THEN 'Half Day' WHEN a.Holiday = 1 THEN 'Holiday' ELSE 'Pending' END AS AttendanceStatus,
         CASE WHEN a.Present = 1 THEN 'P' WHEN a.Absent = 1 THEN 'A' WHEN a.`Leave` = 1 THEN 'L' WHEN a.HalfDay = 1 THEN 'HD'
              WHEN a.Holiday = 1 THEN 'H' ELSE '-' END AS Attendance,
         DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS UploadDate
    FROM dbo.StaffAttendance a
   WHERE a.StaffId = StaffId AND a.BranchId = BranchId AND a.AttendanceDate BETWEEN vFrom AND vTo
   ORDER BY a.AttendanceDate DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE dbo.GetBranchSession(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.SessionName AS Session FROM dbo.SessionMaster s WHERE s.BranchId = BranchId AND IFNULL(s.IsActive, 1) = 1 ORDER BY s.SessionName DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The students owing more than Amount (months MonthOrderFrom-MonthOrderTo), from the fee
-- lines GALMEVIO's reports read (fee.RptStudent, fee.RptFeeLine).
CREATE OR REPLACE PROCEDURE fee.FeeBalanceClassWiseForApp(IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN SecId INT, IN Status INT,
  IN StaffId INT, IN MonthOrderFrom INT, IN MonthOrderTo INT, IN Action VARCHAR(50), IN Amount INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, p.FatherName, p.ClassName AS Class, p.SectionName AS Section, p.MobileNo1,
         CAST(SUM(l.Balance) AS SIGNED) AS BalanceAmt
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE fee.RptInBranch(p.BranchId, p.SchoolId, BranchId, SchoolId) AND p.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SecId, 0) = 0 OR p.SectionId = SecId)
     AND (IFNULL(MonthOrderFrom, 0) = 0 OR l.MonthOrder >= MonthOrderFrom) AND (IFNULL(MonthOrderTo, 0) = 0 OR l.MonthOrder <= MonthOrderTo)
   GROUP BY p.StudentId, p.AdmissionNumber, p.StudentName, p.FatherName, p.ClassName, p.SectionName, p.MobileNo1
  HAVING SUM(l.Balance) > IFNULL(Amount, 0)
   ORDER BY p.ClassName, p.SectionName, p.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The agenda points assigned to StaffId (examptc.AssignedAgenda) with the last work reported.
CREATE OR REPLACE PROCEDURE examptc.Sp_GetAgendaDetailByStaffIdForApp(IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT a.AgendaId, m.MeetingMasterId, mm.MeetingPurpose, IFNULL(m.Agenda, a.Agenda) AS Agenda, m.AgendaDescription,
         IFNULL(f.Status, m.Status) AS Status, f.WorkingDone, DATE_FORMAT(f.FolowUpDate, '%d-%m-%Y') AS FollowUpDate
    FROM examptc.AssignedAgenda a
    LEFT JOIN dbo.MeetingAgenda m ON m.Id = a.AgendaId
    LEFT JOIN dbo.MeetingMaster mm ON mm.MeetingMasterId = m.MeetingMasterId
    LEFT JOIN dbo.AgendaFollowUp f ON f.Id = (SELECT MAX(x.Id) FROM dbo.AgendaFollowUp x WHERE x.AgendaId = a.AgendaId AND x.StaffId = StaffId)
   WHERE a.BranchId = BranchId AND a.AssignTo = CAST(StaffId AS CHAR)
   ORDER BY a.CreatedOn DESC, a.Id DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The work StaffId reported on agenda point AgendaId.
CREATE OR REPLACE PROCEDURE examptc.AgendaWorkOf(IN pAgendaId INT, IN pStaffId INT)
BEGIN
  SELECT f.Id, f.AgendaId, IFNULL(m.Agenda, '') AS Agenda, f.Status, f.WorkingDone, DATE_FORMAT(f.FolowUpDate, '%d-%m-%Y') AS FollowUpDate,
         f.BranchId, f.StaffId, s.StaffName
    FROM dbo.AgendaFollowUp f
    LEFT JOIN dbo.MeetingAgenda m ON m.Id = f.AgendaId
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = f.StaffId
   WHERE f.AgendaId = pAgendaId AND (IFNULL(pStaffId, 0) = 0 OR f.StaffId = pStaffId)
   ORDER BY f.FolowUpDate DESC, f.Id DESC;
END //

CREATE OR REPLACE PROCEDURE examptc.Sp_GetAgendaDetailByAgendaIdForApp(IN Action VARCHAR(20), IN AgendaId INT, IN StaffId INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL examptc.AgendaWorkOf(AgendaId, StaffId);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action: SAVE reports work on AgendaId; UPDATE changes report Id. Both return StaffId's reports.
CREATE OR REPLACE PROCEDURE examptc.SaveUpdateAgendaWorkByStaff(IN Action VARCHAR(20), IN Id INT, IN AgendaId INT, IN StaffId INT, IN BranchId INT,
  IN WorkingDone VARCHAR(2000), IN Status VARCHAR(50), IN FollowUpDate VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1;
  IF Action = 'SAVE' THEN
    INSERT INTO dbo.AgendaFollowUp (BranchId, AgendaId, StaffId, FolowUpDate, WorkingDone, Status)
    VALUES (BranchId, AgendaId, StaffId, DATE(FollowUpDate), WorkingDone, Status);
    SET Rmessage = 'Work saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.AgendaFollowUp f SET f.FolowUpDate = DATE(FollowUpDate), f.WorkingDone = WorkingDone, f.Status = Status
     WHERE f.Id = Id AND f.StaffId = StaffId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Work not found'; ELSE SET Rmessage = 'Work updated successfully'; END IF;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL examptc.AgendaWorkOf(AgendaId, StaffId);
END //

-- Changes the title and text of teacher's file Id (ralvinex.FileMaster) within 24 hours of sending
-- it, keeping the former text in ptcsms.MultipleFileBackup.
CREATE OR REPLACE PROCEDURE ptcsms.UpdateHomeworkAndSaveBackup(IN Id INT, IN BranchId INT, IN FileTitle VARCHAR(500), IN FileDescription TEXT,
  IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vSent DATETIME DEFAULT (SELECT f.UploadDate FROM ralvinex.FileMaster f WHERE f.FileId = Id AND f.BranchId = BranchId);
  IF vSent IS NULL THEN
    SET Rcode = 0, Rmessage = 'Homework not found';
  ELSEIF vSent < NOW() - INTERVAL 24 HOUR THEN
    SET Rcode = 0, Rmessage = 'Homework can be changed only within 24 hours';
  ELSE
    INSERT INTO ptcsms.MultipleFileBackup (FileId, FileTitle, FileDescription, CreatedBy, IpAddress)
    SELECT f.FileId, f.FileTitle, f.FileDescription, CreatedBy, IpAddress FROM ralvinex.FileMaster f WHERE f.FileId = Id;
    UPDATE ralvinex.FileMaster f SET f.FileTitle = FileTitle, f.FileDescription = FileDescription WHERE f.FileId = Id;
    SET Rcode = 1, Rmessage = 'Homework updated successfully';
  END IF;
END //

-- The receipts of BranchId that carry a concession.
CREATE OR REPLACE PROCEDURE dbo.GetConcessionDetailWithReceipt(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT r.ReceiptNo, r.BranchId, d.AdmissionNumber AS AdmissionNo, r.StudentId, r.Concession AS ConcessionAmt, d.StudentName,
         d.ClassName AS Class, d.SectionName AS Section
    FROM fee.FeeReceipt r JOIN parent.StudentDetail d ON d.StudentId = r.StudentId
   WHERE r.BranchId = BranchId AND r.IsActive = 1 AND IFNULL(r.Concession, 0) > 0
   ORDER BY r.ReceiptDate DESC, r.ReceiptId DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The QR code staff scan for attendance in BranchId on AttendanceDate (one a day; a new one replaces it).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateQRCodeOfAttendance(IN BranchId INT, IN QRContent VARCHAR(500), IN AttendanceDate VARCHAR(20),
  IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NULLIF(TRIM(QRContent), '') IS NULL THEN
    SET Rcode = 0, Rmessage = 'QR content is required';
  ELSE
    UPDATE dbo.StaffAttendanceQRCode q SET q.QRCode = QRContent WHERE q.BranchId = BranchId AND q.ValidDate = DATE(AttendanceDate);
    IF NOT EXISTS (SELECT 1 FROM dbo.StaffAttendanceQRCode q WHERE q.BranchId = BranchId AND q.ValidDate = DATE(AttendanceDate)) THEN
      INSERT INTO dbo.StaffAttendanceQRCode (BranchId, QRCode, ValidDate) VALUES (BranchId, QRContent, DATE(AttendanceDate));
    END IF;
    SET Rcode = 1, Rmessage = 'QR code saved successfully';
  END IF;
END //
DELIMITER ;
