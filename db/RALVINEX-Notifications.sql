-- RALVINEX-Notifications: students' app / SMS settings, SMS gateway credentials and app push
-- settings, notification device keys, birthday and parents' anniversary wishes, app credential
-- SMS, fee balance notifications, OTPs, greeting-app and quiz notifications, bus-at-terminal
-- notifications, and the class / section look-ups of CommonBO.
--
-- Flags of a student (UsedApp, UsedSMS, PTCSMS, TransportSMS) are kept as 'Yes' / 'No', the words
-- of the settings screens; the send lists hand them on as 'Y' / 'N', the letter that
-- CommonSMSFunction tests.
ALTER TABLE dbo.StudentMaster
  ADD COLUMN IF NOT EXISTS UsedApp VARCHAR(10) NULL,
  ADD COLUMN IF NOT EXISTS UsedSMS VARCHAR(10) NULL,
  ADD COLUMN IF NOT EXISTS PTCSMS VARCHAR(10) NULL,
  ADD COLUMN IF NOT EXISTS TransportSMS VARCHAR(10) NULL;
-- The app logins are dbo.AppAccess (Common.sql).

-- The bus-at-terminal notifications are rows of dbo.TransportNotificationLog, with the vehicle,
-- route and terminal they were sent for; the terminals' positions are transport.TerminalMaster's
-- (db/Transport.sql).

-- The app / SMS settings of a hostel student (the hostel's own, apart from the school's).
CREATE TABLE IF NOT EXISTS ptcsms.HostelAppSMSSetting (
  StudentId INT PRIMARY KEY,
  UsedApp VARCHAR(10) NULL,
  UsedSMS VARCHAR(10) NULL,
  PTCSMS VARCHAR(10) NULL,
  TransportSMS VARCHAR(10) NULL,
  UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- SMS gateway credentials of a branch: superadmin.SMSAPICredential (SuperAdmin-2's SMS credential
-- screen keeps them).

-- Pages (PageName) on which SMS goes to every student, whatever the student's own PTCSMS flag.
CREATE TABLE IF NOT EXISTS ptcsms.PageWiseSMSSetting (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  PageName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1
);

-- The push keys of the devices of an app login (userId: dbo.AppAccess.AppAccessId; UserNo: the
-- student, staff member or parent of that login). UserStatus '' for a new user, 'O' once the app
-- has shown its first-run screens.
CREATE TABLE IF NOT EXISTS ralvinex.NotificationDeviceKey (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  userId INT NOT NULL,
  UserNo INT NOT NULL DEFAULT 0,
  NotificationKey VARCHAR(1000) NOT NULL,
  DeviceKey VARCHAR(500) NULL,
  DeviceType VARCHAR(50) NULL,
  UserStatus VARCHAR(10) NOT NULL DEFAULT '',
  IsActive INT NOT NULL DEFAULT 1,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);

-- Birthday greeting templates of a branch ({name} stands for the student's name).
CREATE TABLE IF NOT EXISTS ptcsms.BirthdayTemplate (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Template TEXT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Birthday wishes sent to students, and anniversary wishes sent to parents.
CREATE TABLE IF NOT EXISTS ptcsms.BirthdayHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NULL,
  StudentId INT NOT NULL,
  Title VARCHAR(500) NULL,
  Message TEXT NULL,
  SentMessageTemplate TEXT NULL,
  SMSResponse TEXT NULL,
  SentSMS VARCHAR(20) NULL,
  SentNotification VARCHAR(20) NULL,
  NotificationResponse TEXT NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS ptcsms.ParentAnniversaryHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NULL,
  ParentId INT NOT NULL,
  Title VARCHAR(500) NULL,
  Message TEXT NULL,
  SentMessageTemplate TEXT NULL,
  SMSResponse TEXT NULL,
  SentSMS VARCHAR(20) NULL,
  SentNotification VARCHAR(20) NULL,
  NotificationResponse TEXT NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- App login credentials sent to parents by SMS.
CREATE TABLE IF NOT EXISTS ptcsms.AppCredentialSMSReport (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NULL,
  ParentId INT NOT NULL,
  SMSTemplate TEXT NULL,
  SentSMSStatus TEXT NULL,
  MobileNo VARCHAR(20) NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- One-time codes sent by SMS (IsUsed once a code has been checked).
CREATE TABLE IF NOT EXISTS dbo.OTPHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserName VARCHAR(200) NULL,
  SchoolCode VARCHAR(50) NULL,
  OTP VARCHAR(10) NOT NULL,
  MobileNo VARCHAR(20) NULL,
  BRID VARCHAR(20) NULL,
  SMSStatus INT NOT NULL DEFAULT 0,
  SMSResponse TEXT NULL,
  IsUsed INT NOT NULL DEFAULT 0,
  SendDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Notifications sent to parents through the parents' app (birthdays and app notices).
CREATE TABLE IF NOT EXISTS ptcsms.ParentAppNotification (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NULL,
  Action VARCHAR(50) NULL,
  StudentId INT NOT NULL,
  ParentId INT NULL,
  PageUrl VARCHAR(500) NULL,
  Title VARCHAR(500) NULL,
  Message TEXT NULL,
  SentNotification VARCHAR(20) NULL,
  NotificationResponse TEXT NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The people a greeting-app user (CreatedBy: a staff member) wishes on their day (MemberDate) are
-- examptc.WishesMember (db/SuperAdmin-1.sql).

-- Each automatic quiz notification run.
CREATE TABLE IF NOT EXISTS quiz.AutomaticNotificationLog (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Title VARCHAR(500) NULL,
  Message TEXT NULL,
  PageUrl VARCHAR(500) NULL,
  ApiCallTime VARCHAR(30) NULL,
  ApiCallEndTime VARCHAR(30) NULL,
  RecordCount INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The push keys of a student: of the student's own login and of the parent's login.
CREATE OR REPLACE VIEW ralvinex.vStudentDeviceKey AS
SELECT s.StudentMasterId AS StudentId, s.StudentName, s.BranchId, k.NotificationKey, k.DeviceType
  FROM dbo.StudentMaster s
  JOIN dbo.AppAccess a ON a.IsActive = 1 AND (a.StudentId = s.StudentMasterId OR (s.ParentId > 0 AND a.ParentId = s.ParentId))
  JOIN ralvinex.NotificationDeviceKey k ON k.userId = a.AppAccessId AND k.IsActive = 1
 WHERE s.IsActive = 1;

-- The push keys of a staff member's logins, and of a parent's logins.
CREATE OR REPLACE VIEW ralvinex.vStaffDeviceKey AS
SELECT a.StaffId, k.NotificationKey, k.DeviceType
  FROM dbo.AppAccess a JOIN ralvinex.NotificationDeviceKey k ON k.userId = a.AppAccessId AND k.IsActive = 1
 WHERE a.IsActive = 1 AND a.StaffId > 0;

CREATE OR REPLACE VIEW ralvinex.vParentDeviceKey AS
SELECT a.ParentId, k.NotificationKey, k.DeviceType
  FROM dbo.AppAccess a JOIN ralvinex.NotificationDeviceKey k ON k.userId = a.AppAccessId AND k.IsActive = 1
 WHERE a.IsActive = 1 AND a.ParentId > 0;

-- A student's flags as the settings screens show them, and as the send lists hand them on.
CREATE OR REPLACE FUNCTION ptcsms.YesNo(v VARCHAR(10)) RETURNS VARCHAR(3) DETERMINISTIC
  RETURN IF(LOWER(LEFT(IFNULL(v, ''), 1)) IN ('y', 't', '1'), 'Yes', 'No');
CREATE OR REPLACE FUNCTION ptcsms.YN(v VARCHAR(10)) RETURNS VARCHAR(1) DETERMINISTIC
  RETURN IF(LOWER(LEFT(IFNULL(v, ''), 1)) = 'y', 'Y', 'N');

-- The day of this year (of the year of pFrom) on which a date of birth / anniversary falls.
CREATE OR REPLACE FUNCTION ptcsms.DayIn(d DATE, pYear INT) RETURNS DATE DETERMINISTIC
  RETURN IF(d IS NULL, NULL, DATE_ADD(d, INTERVAL (pYear - YEAR(d)) YEAR));
-- The next day (today or later) on which it falls.
CREATE OR REPLACE FUNCTION ptcsms.NextDay(d DATE) RETURNS DATE DETERMINISTIC
  RETURN IF(ptcsms.DayIn(d, YEAR(CURDATE())) < CURDATE(), ptcsms.DayIn(d, YEAR(CURDATE()) + 1), ptcsms.DayIn(d, YEAR(CURDATE())));
-- Whether it falls between pFrom and pTo (a range of up to a year).
CREATE OR REPLACE FUNCTION ptcsms.FallsBetween(d DATE, pFrom DATE, pTo DATE) RETURNS INT DETERMINISTIC
  RETURN d IS NOT NULL AND pFrom IS NOT NULL AND pTo IS NOT NULL
     AND (ptcsms.DayIn(d, YEAR(pFrom)) BETWEEN pFrom AND pTo OR ptcsms.DayIn(d, YEAR(pFrom) + 1) BETWEEN pFrom AND pTo);

-- The birthday greeting of a student: the branch's latest template with {name} filled in.
CREATE OR REPLACE FUNCTION ptcsms.BirthdayText(pBranchId INT, pName VARCHAR(200)) RETURNS TEXT
  RETURN REPLACE(IFNULL((SELECT t.Template FROM ptcsms.BirthdayTemplate t WHERE t.BranchId = pBranchId AND t.IsActive = 1
                          ORDER BY t.Id DESC LIMIT 1), 'Dear {name}, wish you a very happy birthday.'), '{name}', IFNULL(pName, ''));

DELIMITER //

-- ===================== App and SMS settings (AppandSMSSetting, AppAndSMSSettingHostel) ==========

-- Action: get lists the students of BranchId / ClassId / SectionId with their flags; any other
-- value (update) first sets the flags of the students of AppandSMSSetting (JSON rows of StudentId,
-- usedApp, UsedSMS, PTCSMS, TransportSMS: "True"/"False") that are in that branch, then lists.
CREATE OR REPLACE PROCEDURE ptcsms.UpdateAppandSMSSetting(
  IN ClassId INT, IN SectionId INT, IN BranchId INT, IN Action VARCHAR(20), IN AppandSMSSetting LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF LOWER(IFNULL(Action, '')) <> 'get' THEN
    UPDATE dbo.StudentMaster s
      JOIN JSON_TABLE(IFNULL(AppandSMSSetting, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId',
             usedApp VARCHAR(10) PATH '$.usedApp', UsedSMS VARCHAR(10) PATH '$.UsedSMS', PTCSMS VARCHAR(10) PATH '$.PTCSMS',
             TransportSMS VARCHAR(10) PATH '$.TransportSMS')) j ON s.StudentMasterId = ralvinex.ToInt(j.StudentId)
       SET s.UsedApp = ptcsms.YesNo(j.usedApp), s.UsedSMS = ptcsms.YesNo(j.UsedSMS), s.PTCSMS = ptcsms.YesNo(j.PTCSMS),
           s.TransportSMS = ptcsms.YesNo(j.TransportSMS), s.UpdatedOn = NOW()
     WHERE s.BranchId = BranchId;
    SET Rmessage = 'Setting updated successfully';
  END IF;
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MotherName,
         CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' ELSE '' END AS Gender,
         s.ClassId AS classId, c.ClassName, s.SectionId, sec.SectionName, s.MobileNo1, s.MobileNo2, s.RollNo,
         s.AdmissionNumber, s.ImagePath, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB,
         ptcsms.YesNo(s.UsedApp) AS UsedApp, ptcsms.YesNo(s.UsedSMS) AS UsedSMS, ptcsms.YesNo(s.PTCSMS) AS PTCSMS,
         ptcsms.YesNo(s.TransportSMS) AS TransportSMS, '' AS BatchId
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
   ORDER BY c.ClassName, sec.SectionName, s.StudentName;
END //

-- As UpdateAppandSMSSetting, for the students of the class / section who have a hostel bed, with
-- the hostel's own flags (AppAndSMSSettingHostel: JSON rows as above).
CREATE OR REPLACE PROCEDURE ptcsms.UpdateAppandSMSHostelSetting(
  IN ClassId INT, IN SectionId INT, IN BranchId INT, IN Action VARCHAR(20), IN AppAndSMSSettingHostel LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF LOWER(IFNULL(Action, '')) <> 'get' THEN
    INSERT INTO ptcsms.HostelAppSMSSetting (StudentId, UsedApp, UsedSMS, PTCSMS, TransportSMS)
    SELECT s.StudentMasterId, ptcsms.YesNo(j.usedApp), ptcsms.YesNo(j.UsedSMS), ptcsms.YesNo(j.PTCSMS), ptcsms.YesNo(j.TransportSMS)
      FROM JSON_TABLE(IFNULL(AppAndSMSSettingHostel, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId',
             usedApp VARCHAR(10) PATH '$.usedApp', UsedSMS VARCHAR(10) PATH '$.UsedSMS', PTCSMS VARCHAR(10) PATH '$.PTCSMS',
             TransportSMS VARCHAR(10) PATH '$.TransportSMS')) j
      JOIN dbo.StudentMaster s ON s.StudentMasterId = ralvinex.ToInt(j.StudentId) AND s.BranchId = BranchId
    ON DUPLICATE KEY UPDATE UsedApp = VALUES(UsedApp), UsedSMS = VALUES(UsedSMS), PTCSMS = VALUES(PTCSMS),
                            TransportSMS = VALUES(TransportSMS), UpdatedOn = NOW();
    SET Rmessage = 'Setting updated successfully';
  END IF;
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MotherName,
         CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' ELSE '' END AS Gender,
         s.ClassId AS classId, c.ClassName, s.SectionId, sec.SectionName, s.MobileNo1, s.MobileNo2, s.RollNo,
         s.AdmissionNumber, s.ImagePath, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB,
         ptcsms.YesNo(h.UsedApp) AS UsedApp, ptcsms.YesNo(h.UsedSMS) AS UsedSMS, ptcsms.YesNo(h.PTCSMS) AS PTCSMS,
         ptcsms.YesNo(h.TransportSMS) AS TransportSMS, '' AS BatchId
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN ptcsms.HostelAppSMSSetting h ON h.StudentId = s.StudentMasterId
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND EXISTS (SELECT 1 FROM hostel.AssignBed b WHERE b.StudentId = s.StudentMasterId AND b.IsActive = 1)
   ORDER BY c.ClassName, sec.SectionName, s.StudentName;
END //

-- The user name of the login(s) AppaccessId (one id or a comma list) and its branch; only the
-- logins of BranchId when BranchId > 0. Rcode 0: none.
CREATE OR REPLACE PROCEDURE dbo.GetUserNameByAppAccessid(
  IN AppaccessId VARCHAR(500), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.UserName, a.BrId AS BranchId
    FROM dbo.AppAccess a
   WHERE FIND_IN_SET(a.AppAccessId, REPLACE(IFNULL(AppaccessId, ''), ' ', '')) > 0 AND a.IsActive = 1
     AND (IFNULL(BranchId, 0) = 0 OR a.BrId = BranchId)
   ORDER BY a.AppAccessId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Record not found');
END //

-- As GetUserNameByAppAccessid, for the hostel: the login's user name with the branch of each of
-- its students (its own student, or the children of its parent) who has a hostel bed.
CREATE OR REPLACE PROCEDURE dbo.GetUserNameByAppAccessid_Hostel(
  IN AppaccessId VARCHAR(500), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DISTINCT a.UserName, s.BranchId
    FROM dbo.AppAccess a
    JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId OR (a.ParentId > 0 AND s.ParentId = a.ParentId)
    JOIN hostel.AssignBed b ON b.StudentId = s.StudentMasterId AND b.IsActive = 1
   WHERE FIND_IN_SET(a.AppAccessId, REPLACE(IFNULL(AppaccessId, ''), ' ', '')) > 0 AND a.IsActive = 1
     AND (IFNULL(BranchId, 0) = 0 OR s.BranchId = BranchId);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Record not found');
END //

-- ===================== CommonBO look-ups =====================================================

CREATE OR REPLACE PROCEDURE ralvinex.GetBranchNameandBranchId()
BEGIN
  SELECT b.BranchId, b.BranchName FROM dbo.BranchMaster b ORDER BY b.BranchName, b.BranchId;
END //

-- The active classes of BranchId.
CREATE OR REPLACE PROCEDURE ralvinex.GetAllClassbyBranchId(IN BranchId INT)
BEGIN
  SELECT c.ClassId AS classId, c.ClassName AS className
    FROM dbo.ClassMaster c WHERE c.BranchId = BranchId AND c.IsActive = 1 ORDER BY c.ClassId;
END //

-- The active classes of every branch of BranchId's school (of BranchId alone when it has none).
CREATE OR REPLACE PROCEDURE ralvinex.GetAllClassbySchoolId(IN BranchId INT)
BEGIN
  SELECT c.ClassId AS classId, c.ClassName AS className
    FROM dbo.BranchMaster b
    JOIN dbo.BranchMaster b2 ON b2.BranchId = b.BranchId OR (b.SchoolId IS NOT NULL AND b2.SchoolId = b.SchoolId)
    JOIN dbo.ClassMaster c ON c.BranchId = b2.BranchId AND c.IsActive = 1
   WHERE b.BranchId = BranchId
   ORDER BY b2.BranchId, c.ClassId;
END //

-- The active classes of BranchId that have active students.
CREATE OR REPLACE PROCEDURE ralvinex.GetAllClassJalritor(IN BranchId INT)
BEGIN
  SELECT c.ClassId AS classId, c.ClassName AS className
    FROM dbo.ClassMaster c
   WHERE c.BranchId = BranchId AND c.IsActive = 1
     AND EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.ClassId = c.ClassId AND s.IsActive = 1)
   ORDER BY c.ClassId;
END //

CREATE OR REPLACE PROCEDURE ralvinex.prGetSectionByClassIdCommon(IN ClassId INT)
BEGIN
  SELECT sec.SectionId, sec.SectionName
    FROM dbo.SectionMaster sec WHERE sec.ClassId = ClassId AND sec.IsActive = 1 ORDER BY sec.SectionName, sec.SectionId;
END //

-- ===================== SMS gateway and app push settings (CommonSMSFunction) ===================

-- The active SMS gateway credentials of BranchId.
CREATE OR REPLACE PROCEDURE ptcsms.prGetSMSApiCredential(IN BranchId INT)
BEGIN
  SELECT c.Id, c.tokenKey, c.senderId, c.userName, c.Password
    FROM superadmin.SMSAPICredential c WHERE c.BranchId = BranchId AND c.IsActive = 1 ORDER BY c.Id DESC LIMIT 1;
END //

-- The SMS sender id of BranchId. Rcode 0 when the branch has no active credentials.
CREATE OR REPLACE PROCEDURE ptcsms.GetSMSSenderId(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT c.senderId AS SenderId, c.BranchId
    FROM superadmin.SMSAPICredential c WHERE c.BranchId = BranchId AND c.IsActive = 1 ORDER BY c.Id DESC LIMIT 1;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'SMS sender id not found');
END //

-- The number of active page-wise settings of pageName (> 0: SMS goes to every student of that page).
CREATE OR REPLACE PROCEDURE ptcsms.prGetpagewiseSMSSetting(IN pageName VARCHAR(200))
BEGIN
  SELECT COUNT(*) AS Allowed FROM ptcsms.PageWiseSMSSetting p WHERE p.PageName = pageName AND p.IsActive = 1;
END //

-- The push settings of an app (dbo.AppSetting), by app: the parents' app (ParentApp), the
-- greeting app (GreetingApp), the school app pro (SchoolAppPro), the parents' app pro
-- (ParentAppPro), the quiz app (QuizApp), or the AppName given.
CREATE OR REPLACE PROCEDURE ptcsms.AppSettingOf(IN pAppName VARCHAR(200))
BEGIN
  SELECT a.Id, a.AppName, a.AppSenderId, a.AppSenderAuthKey
    FROM dbo.AppSetting a WHERE a.AppName = pAppName AND a.IsActive = 1 ORDER BY a.Id DESC LIMIT 1;
END //
CREATE OR REPLACE PROCEDURE ptcsms.getAppSetting() BEGIN CALL ptcsms.AppSettingOf('ParentApp'); END //
CREATE OR REPLACE PROCEDURE ptcsms.getAppSettingWithName() BEGIN CALL ptcsms.AppSettingOf('GreetingApp'); END //
CREATE OR REPLACE PROCEDURE ptcsms.getSchoolAppProSetting() BEGIN CALL ptcsms.AppSettingOf('SchoolAppPro'); END //
CREATE OR REPLACE PROCEDURE ptcsms.getParentAppProSettingWithName() BEGIN CALL ptcsms.AppSettingOf('ParentAppPro'); END //
CREATE OR REPLACE PROCEDURE quiz.getAppSettingWithNameForQuiz() BEGIN CALL ptcsms.AppSettingOf('QuizApp'); END //
CREATE OR REPLACE PROCEDURE ptcsms.getAppSettingWithAppName(IN AppName VARCHAR(200)) BEGIN CALL ptcsms.AppSettingOf(AppName); END //

-- ----- Push keys of the ids of a list (studentIdTable / SIdTable: JSON rows of sid) -----
-- Students: StudentId; staff: EnrollmentNo and StudentId (the staff id); parents: EnrollmentNo (the parent id);
-- the "with app name" list: UserId (the student id); the quiz list: StudentMasterId.
CREATE OR REPLACE PROCEDURE ptcsms.GetStudentNotificationDeviceKeyByStudentIdList(IN studentIdTable LONGTEXT)
BEGIN
  SELECT DISTINCT k.StudentId, k.NotificationKey, k.DeviceType
    FROM JSON_TABLE(IFNULL(studentIdTable, '[]'), '$[*]' COLUMNS (sid VARCHAR(20) PATH '$.sid')) j
    JOIN ralvinex.vStudentDeviceKey k ON k.StudentId = ralvinex.ToInt(j.sid);
END //

CREATE OR REPLACE PROCEDURE examptc.GetNotificationDeviceKeyByAppAccessIdListWithAppName(IN SIdTable LONGTEXT)
BEGIN
  SELECT DISTINCT k.StudentId AS UserId, k.NotificationKey, k.DeviceType
    FROM JSON_TABLE(IFNULL(SIdTable, '[]'), '$[*]' COLUMNS (sid VARCHAR(20) PATH '$.sid')) j
    JOIN ralvinex.vStudentDeviceKey k ON k.StudentId = ralvinex.ToInt(j.sid);
END //

CREATE OR REPLACE PROCEDURE examptc.GetStaffNotificationDeviceKeyByAppAccessIdListForQuiz(IN studentIdTable LONGTEXT)
BEGIN
  SELECT DISTINCT k.StudentId AS StudentMasterId, k.NotificationKey, k.DeviceType
    FROM JSON_TABLE(IFNULL(studentIdTable, '[]'), '$[*]' COLUMNS (sid VARCHAR(20) PATH '$.sid')) j
    JOIN ralvinex.vStudentDeviceKey k ON k.StudentId = ralvinex.ToInt(j.sid);
END //

CREATE OR REPLACE PROCEDURE ralvinex.StaffDeviceKeys(IN pList LONGTEXT)
BEGIN
  SELECT DISTINCT k.StaffId AS EnrollmentNo, k.StaffId AS StudentId, k.NotificationKey, k.DeviceType
    FROM JSON_TABLE(IFNULL(pList, '[]'), '$[*]' COLUMNS (sid VARCHAR(20) PATH '$.sid')) j
    JOIN ralvinex.vStaffDeviceKey k ON k.StaffId = ralvinex.ToInt(j.sid);
END //
CREATE OR REPLACE PROCEDURE dbo.GetStaffNotificationDeviceKeyByAppAccessIdList(IN studentIdTable LONGTEXT)
BEGIN CALL ralvinex.StaffDeviceKeys(studentIdTable); END //
CREATE OR REPLACE PROCEDURE dbo.GetStaffNotificationDeviceKeyByAppAccessIdListForGreetingApp(IN studentIdTable LONGTEXT)
BEGIN CALL ralvinex.StaffDeviceKeys(studentIdTable); END //
CREATE OR REPLACE PROCEDURE dbo.GetStaffNotificationDeviceKeyByAppAccessIdListForSchoolAppPro(IN studentIdTable LONGTEXT)
BEGIN CALL ralvinex.StaffDeviceKeys(studentIdTable); END //

CREATE OR REPLACE PROCEDURE examptc.GetStaffNotificationDeviceKeyByAppAccessIdListForParentAppPro(IN studentIdTable LONGTEXT)
BEGIN
  SELECT DISTINCT k.ParentId AS EnrollmentNo, k.NotificationKey, k.DeviceType
    FROM JSON_TABLE(IFNULL(studentIdTable, '[]'), '$[*]' COLUMNS (sid VARCHAR(20) PATH '$.sid')) j
    JOIN ralvinex.vParentDeviceKey k ON k.ParentId = ralvinex.ToInt(j.sid);
END //

-- ===================== Device keys (NotificationSetting) =====================================

-- The device rows of login userId (of DeviceKey too when given), as the callers read them.
CREATE OR REPLACE PROCEDURE ralvinex.DeviceRows(IN pUserId INT, IN pDeviceKey VARCHAR(500), IN pWithStatus INT)
BEGIN
  IF pWithStatus = 1 THEN
    SELECT k.UserStatus AS User_Status, k.userId, k.UserNo, k.DeviceKey, k.DeviceType, k.NotificationKey, k.Id, k.IsActive
      FROM ralvinex.NotificationDeviceKey k
     WHERE k.userId = pUserId AND k.IsActive = 1 AND (IFNULL(pDeviceKey, '') = '' OR k.DeviceKey = pDeviceKey)
     ORDER BY k.Id;
  ELSE
    SELECT k.userId, k.UserNo, k.NotificationKey, k.DeviceKey, k.DeviceType, k.Id, k.IsActive
      FROM ralvinex.NotificationDeviceKey k
     WHERE k.userId = pUserId AND k.IsActive = 1 AND (IFNULL(pDeviceKey, '') = '' OR k.DeviceKey = pDeviceKey)
     ORDER BY k.Id;
  END IF;
END //

-- Saves the push key NotificationKey of device DeviceKey of login userId (a new device is added,
-- a known one gets the new key) and lists the login's devices. Rcode 0: no such login, or no key.
CREATE OR REPLACE PROCEDURE ralvinex.proc_AddNotificationDeviceKey(
  IN userId INT, IN NotificationKey VARCHAR(1000), IN DeviceType VARCHAR(50), IN DeviceKey VARCHAR(500), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vUserNo INT;
  SELECT IFNULL(NULLIF(a.StudentId, 0), IFNULL(NULLIF(a.StaffId, 0), IFNULL(a.ParentId, 0))) INTO vUserNo
    FROM dbo.AppAccess a WHERE a.AppAccessId = userId;
  IF vUserNo IS NULL THEN
    SET Rcode = 0, Rmessage = 'User not found';
  ELSEIF IFNULL(TRIM(NotificationKey), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Notification key is required';
  ELSE
    UPDATE ralvinex.NotificationDeviceKey k
       SET k.NotificationKey = NotificationKey, k.DeviceType = DeviceType, k.UserNo = vUserNo, k.IsActive = 1,
           k.IpAddress = IpAddress, k.UpdatedOn = NOW()
     WHERE k.userId = userId AND k.DeviceKey <=> DeviceKey;
    IF ROW_COUNT() = 0 THEN
      INSERT INTO ralvinex.NotificationDeviceKey (userId, UserNo, NotificationKey, DeviceKey, DeviceType, IpAddress)
      VALUES (userId, vUserNo, NotificationKey, DeviceKey, DeviceType, IpAddress);
    END IF;
    SET Rcode = 1, Rmessage = 'Notification details saved successfully';
  END IF;
  CALL ralvinex.DeviceRows(userId, NULL, 0);
END //

-- Removes device DeviceKey of login userId (only its rows of userNo when userNo > 0).
-- Rcode 0: no such device.
CREATE OR REPLACE PROCEDURE ralvinex.proc_deleteNotificationDeviceKey(
  IN userId INT, IN DeviceKey VARCHAR(500), IN userNo INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DELETE k FROM ralvinex.NotificationDeviceKey k
   WHERE k.userId = userId AND k.DeviceKey <=> DeviceKey AND (IFNULL(userNo, 0) = 0 OR k.UserNo = userNo);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Notification details deleted successfully', 'Device not found');
END //

-- The status of device DeviceKey of login userId (User_Status '' for a new user, 'O' after
-- UpdateLoginuserOldorNewStatus). NotificationKey, when given, must be the device's key.
CREATE OR REPLACE PROCEDURE ralvinex.GetLoginuserOldorNewStatus(
  IN userId INT, IN DeviceKey VARCHAR(500), IN NotificationKey VARCHAR(1000), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT k.UserStatus AS User_Status, k.userId, k.UserNo, k.DeviceKey, k.DeviceType, k.NotificationKey
    FROM ralvinex.NotificationDeviceKey k
   WHERE k.userId = userId AND k.IsActive = 1 AND (IFNULL(DeviceKey, '') = '' OR k.DeviceKey = DeviceKey)
     AND (IFNULL(NotificationKey, '') = '' OR k.NotificationKey = NotificationKey)
   ORDER BY k.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Device not found');
END //

-- The same for the greeting app (its logins register their devices in the same table).
CREATE OR REPLACE PROCEDURE ralvinex.GetLoginuserOldorNewStatusForGreetingApp(
  IN userId INT, IN DeviceKey VARCHAR(500), IN NotificationKey VARCHAR(1000), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL ralvinex.GetLoginuserOldorNewStatus(userId, DeviceKey, NotificationKey, Rcode, Rmessage);
END //

-- Marks device DeviceKey of login userId (each device of it when DeviceKey is empty) as an old user.
CREATE OR REPLACE PROCEDURE ralvinex.UpdateLoginuserOldorNewStatus(
  IN userId INT, IN DeviceKey VARCHAR(500), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE ralvinex.NotificationDeviceKey k SET k.UserStatus = 'O', k.UpdatedOn = NOW()
   WHERE k.userId = userId AND k.IsActive = 1 AND (IFNULL(DeviceKey, '') = '' OR k.DeviceKey = DeviceKey);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'User status updated successfully', 'Device not found');
END //

DELIMITER ;

DELIMITER //
-- ===================== Birthdays (BirthDaySMS) ================================================

-- The branch's birthday templates.
CREATE OR REPLACE PROCEDURE dbo.getBirthdaytemplate(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.Id, t.BranchId, t.Template FROM ptcsms.BirthdayTemplate t WHERE t.BranchId = BranchId AND t.IsActive = 1 ORDER BY t.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Template not found');
END //

-- The students of BranchId whose birthday is today and who have not been wished today, with the
-- greeting to send.
CREATE OR REPLACE PROCEDURE dbo.GetTodayBirthdayStudentList(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, c.ClassName, sec.SectionName, s.MobileNo1, s.MobileNo2,
         ptcsms.YN(s.UsedApp) AS UsedApp, ptcsms.YN(s.PTCSMS) AS PTCSMS,
         ptcsms.BirthdayText(s.BranchId, s.StudentName) AS Message, ptcsms.BirthdayText(s.BranchId, s.StudentName) AS SentMessageTemplate,
         'Happy Birthday' AS Title
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND ptcsms.DayIn(s.DOB, YEAR(CURDATE())) = CURDATE()
     AND NOT EXISTS (SELECT 1 FROM ptcsms.BirthdayHistory h WHERE h.StudentId = s.StudentMasterId AND DATE(h.UploadDate) = CURDATE())
   ORDER BY s.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No birthday today');
END //

-- ActionResult (each returns one list of students, as BirthDayRecord reads them):
--   get: today's birthdays of BranchId, each with the wish sent on it (Status Sent / Pending);
--   upcoming: the birthdays of the next seven days;
--   post: records the wishes of studentHistory (JSON rows of StudentId, Title, message,
--         SentMessageTemplate, SMSResponse, SentSMS, SentNotification, NotificationResponse),
--         then lists today's birthdays (Rcode 0 when no row is of a student of the branch);
--   betweendate: the birthdays that fall between fromDate and toDate;
--   birthdayreport: the wishes sent between fromDate and toDate (every wish when not given);
--   studentbirthdayreport: the students born between fromDate and toDate.
CREATE OR REPLACE PROCEDURE ptcsms.AddBirthdayHistory(
  IN ActionResult VARCHAR(50), IN BranchId INT, IN createBy INT, IN ipAddress VARCHAR(50), IN fromDate VARCHAR(30),
  IN toDate VARCHAR(30), IN studentHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vAction VARCHAR(50) DEFAULT LOWER(IFNULL(ActionResult, ''));
  DECLARE vFrom DATE DEFAULT ralvinex.ToDate(fromDate);
  DECLARE vTo DATE DEFAULT ralvinex.ToDate(toDate);
  SET Rcode = 1, Rmessage = 'Success';
  IF vAction = 'post' THEN
    INSERT INTO ptcsms.BirthdayHistory (BranchId, StudentId, Title, Message, SentMessageTemplate, SMSResponse, SentSMS,
                                        SentNotification, NotificationResponse, CreatedBy, IpAddress)
    SELECT s.BranchId, s.StudentMasterId, j.Title, j.message, j.SentMessageTemplate, j.SMSResponse, j.SentSMS,
           j.SentNotification, j.NotificationResponse, createBy, ipAddress
      FROM JSON_TABLE(IFNULL(studentHistory, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId',
             Title VARCHAR(500) PATH '$.Title', message TEXT PATH '$.message', SentMessageTemplate TEXT PATH '$.SentMessageTemplate',
             SMSResponse TEXT PATH '$.SMSResponse', SentSMS VARCHAR(20) PATH '$.SentSMS',
             SentNotification VARCHAR(20) PATH '$.SentNotification', NotificationResponse TEXT PATH '$.NotificationResponse')) j
      JOIN dbo.StudentMaster s ON s.StudentMasterId = ralvinex.ToInt(j.StudentId) AND s.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Birthday wishes sent successfully', 'No student to wish');
  ELSEIF vAction NOT IN ('get', 'upcoming', 'betweendate', 'birthdayreport', 'studentbirthdayreport') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  IF vAction = 'birthdayreport' THEN
    SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ImagePath, s.FatherName, c.ClassName, sec.SectionName,
           ralvinex.ToInt(s.RollNo) AS RollNo, s.EnrollmentNo, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, s.MobileNo1, s.MobileNo2,
           h.Message, h.SentMessageTemplate, h.SMSResponse AS SMSResponce, h.SentSMS, h.SentNotification, h.NotificationResponse,
           DATE_FORMAT(h.UploadDate, '%d-%m-%Y %H:%i') AS uploadDate, h.Title, ptcsms.YN(s.UsedApp) AS usedApp,
           ptcsms.YN(s.UsedSMS) AS UsedSMS, ptcsms.YN(s.PTCSMS) AS PTCSMS, 'Sent' AS Status
      FROM ptcsms.BirthdayHistory h
      JOIN dbo.StudentMaster s ON s.StudentMasterId = h.StudentId
      JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
      JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
     WHERE s.BranchId = BranchId AND (vFrom IS NULL OR DATE(h.UploadDate) >= vFrom) AND (vTo IS NULL OR DATE(h.UploadDate) <= vTo)
     ORDER BY h.UploadDate DESC, h.Id DESC;
  ELSE
    SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ImagePath, s.FatherName, c.ClassName, sec.SectionName,
           ralvinex.ToInt(s.RollNo) AS RollNo, s.EnrollmentNo, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, s.MobileNo1, s.MobileNo2,
           IFNULL(h.Message, ptcsms.BirthdayText(s.BranchId, s.StudentName)) AS Message,
           IFNULL(h.SentMessageTemplate, ptcsms.BirthdayText(s.BranchId, s.StudentName)) AS SentMessageTemplate,
           h.SMSResponse AS SMSResponce, h.SentSMS, h.SentNotification, h.NotificationResponse,
           DATE_FORMAT(h.UploadDate, '%d-%m-%Y %H:%i') AS uploadDate, IFNULL(h.Title, 'Happy Birthday') AS Title,
           ptcsms.YN(s.UsedApp) AS usedApp, ptcsms.YN(s.UsedSMS) AS UsedSMS, ptcsms.YN(s.PTCSMS) AS PTCSMS,
           IF(h.Id IS NULL, 'Pending', 'Sent') AS Status
      FROM dbo.StudentMaster s
      JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
      JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
      LEFT JOIN ptcsms.BirthdayHistory h ON h.Id = (SELECT MAX(h2.Id) FROM ptcsms.BirthdayHistory h2
                                                    WHERE h2.StudentId = s.StudentMasterId AND DATE(h2.UploadDate) = ptcsms.NextDay(s.DOB))
     WHERE s.BranchId = BranchId AND s.IsActive = 1 AND s.DOB IS NOT NULL
       AND CASE vAction
             WHEN 'upcoming' THEN DATEDIFF(ptcsms.NextDay(s.DOB), CURDATE()) BETWEEN 1 AND 7
             WHEN 'betweendate' THEN ptcsms.FallsBetween(s.DOB, vFrom, vTo)
             WHEN 'studentbirthdayreport' THEN (vFrom IS NULL OR s.DOB >= vFrom) AND (vTo IS NULL OR s.DOB <= vTo)
             WHEN 'get' THEN ptcsms.NextDay(s.DOB) = CURDATE()
             WHEN 'post' THEN ptcsms.NextDay(s.DOB) = CURDATE()
             ELSE FALSE END
     ORDER BY ptcsms.NextDay(s.DOB), s.StudentName;
  END IF;
END //

-- ===================== Parents' anniversaries (ParentAnniversary) ============================

-- ActionResult, for the parents (dbo.StudentMaster.ParentId) of the students of BranchId (every
-- branch when BranchId is 0); the anniversary is the AnniversaryDate of their children:
--   get: today's anniversaries with the wish sent today (Status Sent / Pending);
--   upcoming: those of the next seven days;
--   post: records the wishes of ParentHistory (JSON rows of ParentId, Title, message,
--         SentMessageTemplate, SMSResponse, SentSMS, SentNotification, NotificationResponse), then
--         lists today's (Rcode 0 when no row is of a known parent);
--   betweendate: the anniversaries that fall between fromDate and toDate;
--   parentanniversaryreport: every wish sent (between fromDate and toDate when given).
CREATE OR REPLACE PROCEDURE ptcsms.AddParentAnniversaryHistory(
  IN ActionResult VARCHAR(50), IN BranchId INT, IN createBy INT, IN ipAddress VARCHAR(50), IN fromDate VARCHAR(30),
  IN toDate VARCHAR(30), IN ParentHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vAction VARCHAR(50) DEFAULT LOWER(IFNULL(ActionResult, ''));
  DECLARE vFrom DATE DEFAULT ralvinex.ToDate(fromDate);
  DECLARE vTo DATE DEFAULT ralvinex.ToDate(toDate);
  SET Rcode = 1, Rmessage = 'Success';
  DROP TEMPORARY TABLE IF EXISTS tmpParent;
  CREATE TEMPORARY TABLE tmpParent AS
    SELECT s.ParentId, MIN(s.StudentMasterId) AS StudentId, COUNT(*) AS totalStudent, MAX(s.AnniversaryDate) AS AnniversaryDate,
           MIN(s.BranchId) AS BranchId
      FROM dbo.StudentMaster s
     WHERE s.ParentId > 0 AND s.IsActive = 1 AND (IFNULL(BranchId, 0) = 0 OR s.BranchId = BranchId)
     GROUP BY s.ParentId;
  IF vAction = 'post' THEN
    INSERT INTO ptcsms.ParentAnniversaryHistory (BranchId, ParentId, Title, Message, SentMessageTemplate, SMSResponse, SentSMS,
                                                 SentNotification, NotificationResponse, CreatedBy, IpAddress)
    SELECT p.BranchId, p.ParentId, j.Title, j.message, j.SentMessageTemplate, j.SMSResponse, j.SentSMS,
           j.SentNotification, j.NotificationResponse, createBy, ipAddress
      FROM JSON_TABLE(IFNULL(ParentHistory, '[]'), '$[*]' COLUMNS (ParentId VARCHAR(20) PATH '$.ParentId',
             Title VARCHAR(500) PATH '$.Title', message TEXT PATH '$.message', SentMessageTemplate TEXT PATH '$.SentMessageTemplate',
             SMSResponse TEXT PATH '$.SMSResponse', SentSMS VARCHAR(20) PATH '$.SentSMS',
             SentNotification VARCHAR(20) PATH '$.SentNotification', NotificationResponse TEXT PATH '$.NotificationResponse')) j
      JOIN tmpParent p ON p.ParentId = ralvinex.ToInt(j.ParentId);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Anniversary wishes sent successfully', 'No parent to wish');
  ELSEIF vAction NOT IN ('get', 'upcoming', 'betweendate', 'parentanniversaryreport') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  IF vAction = 'parentanniversaryreport' THEN
    SELECT p.ParentId AS parentId, p.StudentId, p.totalStudent, IFNULL(pm.FatherName, s.FatherName) AS FatherName,
           DATE_FORMAT(p.AnniversaryDate, '%d-%m-%Y') AS anniversaryDate, IFNULL(pm.MobileNo1, s.MobileNo1) AS MobileNo1,
           IFNULL(pm.MobileNo2, s.MobileNo2) AS MobileNo2, h.Message, h.SentMessageTemplate, h.SMSResponse AS SMSResponce,
           h.SentSMS, h.SentNotification, h.NotificationResponse, DATE_FORMAT(h.UploadDate, '%d-%m-%Y %H:%i') AS uploadDate,
           h.Title, ptcsms.YN(s.UsedApp) AS usedApp, ptcsms.YN(s.UsedSMS) AS UsedSMS, ptcsms.YN(s.PTCSMS) AS PTCSMS, 'Sent' AS Status
      FROM ptcsms.ParentAnniversaryHistory h
      JOIN tmpParent p ON p.ParentId = h.ParentId
      JOIN dbo.StudentMaster s ON s.StudentMasterId = p.StudentId
      LEFT JOIN dbo.ParentMaster pm ON pm.ParentId = p.ParentId
     WHERE (vFrom IS NULL OR DATE(h.UploadDate) >= vFrom) AND (vTo IS NULL OR DATE(h.UploadDate) <= vTo)
     ORDER BY h.UploadDate DESC, h.Id DESC;
  ELSE
    SELECT p.ParentId AS parentId, p.StudentId, p.totalStudent, IFNULL(pm.FatherName, s.FatherName) AS FatherName,
           DATE_FORMAT(p.AnniversaryDate, '%d-%m-%Y') AS anniversaryDate, IFNULL(pm.MobileNo1, s.MobileNo1) AS MobileNo1,
           IFNULL(pm.MobileNo2, s.MobileNo2) AS MobileNo2,
           IFNULL(h.Message, CONCAT('Dear ', IFNULL(pm.FatherName, s.FatherName), ', wish you a very happy anniversary.')) AS Message,
           IFNULL(h.SentMessageTemplate, CONCAT('Dear ', IFNULL(pm.FatherName, s.FatherName), ', wish you a very happy anniversary.')) AS SentMessageTemplate,
           h.SMSResponse AS SMSResponce, h.SentSMS, h.SentNotification, h.NotificationResponse,
           DATE_FORMAT(h.UploadDate, '%d-%m-%Y %H:%i') AS uploadDate, IFNULL(h.Title, 'Happy Anniversary') AS Title,
           ptcsms.YN(s.UsedApp) AS usedApp, ptcsms.YN(s.UsedSMS) AS UsedSMS, ptcsms.YN(s.PTCSMS) AS PTCSMS,
           IF(h.Id IS NULL, 'Pending', 'Sent') AS Status
      FROM tmpParent p
      JOIN dbo.StudentMaster s ON s.StudentMasterId = p.StudentId
      LEFT JOIN dbo.ParentMaster pm ON pm.ParentId = p.ParentId
      LEFT JOIN ptcsms.ParentAnniversaryHistory h ON h.Id = (SELECT MAX(h2.Id) FROM ptcsms.ParentAnniversaryHistory h2
                                                   WHERE h2.ParentId = p.ParentId AND DATE(h2.UploadDate) = ptcsms.NextDay(p.AnniversaryDate))
     WHERE p.AnniversaryDate IS NOT NULL
       AND CASE vAction
             WHEN 'upcoming' THEN DATEDIFF(ptcsms.NextDay(p.AnniversaryDate), CURDATE()) BETWEEN 1 AND 7
             WHEN 'betweendate' THEN ptcsms.FallsBetween(p.AnniversaryDate, vFrom, vTo)
             WHEN 'get' THEN ptcsms.NextDay(p.AnniversaryDate) = CURDATE()
             WHEN 'post' THEN ptcsms.NextDay(p.AnniversaryDate) = CURDATE()
             ELSE FALSE END
     ORDER BY ptcsms.NextDay(p.AnniversaryDate), FatherName;
  END IF;
  DROP TEMPORARY TABLE IF EXISTS tmpParent;
END //

-- ===================== App credentials by SMS (SendAppCredential) ============================

-- The parents of the students of BranchId (Action branch), of ClassId (class), or of ClassId and
-- SectionId (any other value), of AdmissionStatus when given, one row a parent with the login
-- of the parents' app (AppAccessId 0 when the parent has none).
CREATE OR REPLACE PROCEDURE ptcsms.GetParentCredential(
  IN ClassId INT, IN SectionId INT, IN AdmissionStatus VARCHAR(50), IN BranchId INT, IN Action VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT IFNULL((SELECT MIN(a.AppAccessId) FROM dbo.AppAccess a WHERE a.ParentId = p.ParentId AND a.IsActive = 1), 0) AS AppAccessId,
         p.ParentId, s.StudentMasterId AS StudentId, s.StudentName, IFNULL(pm.FatherName, s.FatherName) AS FatherName,
         c.ClassName, sec.SectionName, p.TotalStudent, IFNULL(pm.MobileNo1, s.MobileNo1) AS MobileNo1,
         IFNULL(pm.MobileNo2, s.MobileNo2) AS MobileNo2, ptcsms.YN(s.UsedApp) AS UsedApp, ptcsms.YN(s.UsedSMS) AS UsedSMS,
         ptcsms.YN(s.PTCSMS) AS PTCSMS,
         (SELECT a.UserName FROM dbo.AppAccess a WHERE a.ParentId = p.ParentId AND a.IsActive = 1 ORDER BY a.AppAccessId LIMIT 1) AS UserName,
         (SELECT a.Password FROM dbo.AppAccess a WHERE a.ParentId = p.ParentId AND a.IsActive = 1 ORDER BY a.AppAccessId LIMIT 1) AS Password,
         b.CompanyCode, s.AdmissionNumber AS AdmissionNo, IFNULL(s.ACID, 0) AS ACID
    FROM (SELECT s1.ParentId, MIN(s1.StudentMasterId) AS StudentId, COUNT(*) AS TotalStudent
            FROM dbo.StudentMaster s1
           WHERE s1.BranchId = BranchId AND s1.IsActive = 1 AND s1.ParentId > 0
             AND (LOWER(IFNULL(Action, '')) = 'branch' OR s1.ClassId = ClassId)
             AND (LOWER(IFNULL(Action, '')) IN ('branch', 'class') OR s1.SectionId = SectionId)
             AND (IFNULL(AdmissionStatus, '') = '' OR s1.AdmissionStatus = AdmissionStatus)
           GROUP BY s1.ParentId) p
    JOIN dbo.StudentMaster s ON s.StudentMasterId = p.StudentId
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN dbo.ParentMaster pm ON pm.ParentId = p.ParentId
   ORDER BY c.ClassName, sec.SectionName, s.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Student record not exist');
END //

-- Action save records the credential SMS of Report (JSON rows of ParentId, SMSTemplate,
-- SentSMSStatus, MobileNo) in the branch of each parent (branchId when given) and returns the
-- rows saved; any other value saves nothing and returns none.
CREATE OR REPLACE PROCEDURE ptcsms.SaveAppCredentialSMSReport(
  IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN ClassId INT, IN SectionId INT, IN branchId INT,
  IN CreatedBy INT, IN ipAddress VARCHAR(50), IN Report LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFirst INT DEFAULT 0;
  DECLARE vCount INT DEFAULT 0;
  IF LOWER(IFNULL(Action, '')) = 'save' THEN
    INSERT INTO ptcsms.AppCredentialSMSReport (BranchId, ParentId, SMSTemplate, SentSMSStatus, MobileNo, CreatedBy, IpAddress)
    SELECT IFNULL(branchId, (SELECT MIN(s.BranchId) FROM dbo.StudentMaster s WHERE s.ParentId = ralvinex.ToInt(j.ParentId))),
           ralvinex.ToInt(j.ParentId), j.SMSTemplate, j.SentSMSStatus, j.MobileNo, CreatedBy, ipAddress
      FROM JSON_TABLE(IFNULL(Report, '[]'), '$[*]' COLUMNS (ParentId VARCHAR(20) PATH '$.ParentId', SMSTemplate TEXT PATH '$.SMSTemplate',
             SentSMSStatus TEXT PATH '$.SentSMSStatus', MobileNo VARCHAR(20) PATH '$.MobileNo')) j
     WHERE ralvinex.ToInt(j.ParentId) > 0;
    SET vCount = ROW_COUNT();
    SET vFirst = IF(vCount > 0, LAST_INSERT_ID(), 0);
    SET Rcode = IF(vCount > 0, 1, 0), Rmessage = IF(vCount > 0, 'App credential sent successfully', 'No parent to send to');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT r.Id, r.BranchId, r.ParentId, r.SMSTemplate, r.SentSMSStatus, r.MobileNo, r.UploadDate
    FROM ptcsms.AppCredentialSMSReport r
   WHERE vCount > 0 AND r.Id BETWEEN vFirst AND vFirst + vCount - 1
   ORDER BY r.Id;
END //

-- The credential SMS sent in BranchId: every one, or (Action date) those sent between FromDate
-- and ToDate; each with the parent's first child.
CREATE OR REPLACE PROCEDURE ptcsms.GetAppCredentialReport(
  IN Action VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN BranchId VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vFrom DATE DEFAULT ralvinex.ToDate(FromDate);
  DECLARE vTo DATE DEFAULT ralvinex.ToDate(ToDate);
  SELECT r.ParentId, s.StudentMasterId AS StudentId, ralvinex.ToInt(s.RollNo) AS RollNo, s.StudentName,
         IFNULL(pm.FatherName, s.FatherName) AS FatherName, IFNULL(r.MobileNo, s.MobileNo1) AS MobileNo1, c.ClassName,
         sec.SectionName, r.SMSTemplate, r.SentSMSStatus, DATE_FORMAT(r.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate
    FROM ptcsms.AppCredentialSMSReport r
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = (SELECT MIN(s2.StudentMasterId) FROM dbo.StudentMaster s2 WHERE s2.ParentId = r.ParentId)
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN dbo.ParentMaster pm ON pm.ParentId = r.ParentId
   WHERE r.BranchId = ralvinex.ToInt(BranchId)
     AND (LOWER(IFNULL(Action, '')) <> 'date' OR (DATE(r.UploadDate) >= vFrom AND DATE(r.UploadDate) <= vTo))
   ORDER BY r.UploadDate DESC, r.Id DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Record not found');
END //

-- ===================== Fee balance notifications and OTPs (NotificationMessage) ===============

-- The students of BranchId (of every branch of SchoolId when BranchId is 0), of ClassId and SecId
-- when > 0, whose fee due for the months MonthOrderFrom..MonthOrderTo (fee.AssignFeeStructure of
-- their class, fee group and admission status) is more than what they have paid (fee.FeeReceipt).
CREATE OR REPLACE PROCEDURE dbo.GetFeeBalanceStudentToSendNotification(
  IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN SecId INT, IN MonthOrderFrom INT, IN MonthOrderTo INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT x.StudentId, x.StudentName, x.FatherName, x.Class, x.Section, x.MobileNo1, x.UsedApp, x.BalanceAmt,
         CONCAT('Dear parent, the fee balance of ', x.StudentName, ' is Rs. ', x.BalanceAmt, '. Kindly pay it at the earliest.') AS Message,
         CONCAT('Dear parent, the fee balance of ', x.StudentName, ' is Rs. ', x.BalanceAmt, '. Kindly pay it at the earliest.') AS SentMessageTemplate,
         'Fee Reminder' AS Title
    FROM (SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, c.ClassName AS Class, sec.SectionName AS Section,
                 s.MobileNo1, ptcsms.YN(s.UsedApp) AS UsedApp,
                 CAST(IFNULL((SELECT SUM(f.FeeAmount) FROM fee.AssignFeeStructure f
                               JOIN fee.FeeMonthMaster m ON m.BranchId = f.BranchId AND m.MonthValue = f.MonthValue
                              WHERE f.BranchId = s.BranchId AND f.ClassId = s.ClassId AND f.IsActive = 1
                                AND (f.FeeGroupId = 0 OR f.FeeGroupId = IFNULL(s.FeeGroupId, 0))
                                AND (IFNULL(f.AdmissionStatus, '') = '' OR f.AdmissionStatus = s.AdmissionStatus)
                                AND m.MonthOrder BETWEEN IFNULL(MonthOrderFrom, 1) AND IFNULL(MonthOrderTo, 12)), 0)
                    - IFNULL((SELECT SUM(r.Amount) FROM fee.FeeReceipt r WHERE r.StudentId = s.StudentMasterId AND r.IsActive = 1), 0)
                   AS DECIMAL(12,0)) AS BalanceAmt
            FROM dbo.StudentMaster s
            JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
            JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
            JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
           WHERE s.IsActive = 1
             AND ((IFNULL(BranchId, 0) > 0 AND s.BranchId = BranchId) OR (IFNULL(BranchId, 0) = 0 AND b.SchoolId = SchoolId))
             AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SecId, 0) = 0 OR s.SectionId = SecId)) x
   WHERE x.BalanceAmt > 0
   ORDER BY x.Class, x.Section, x.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No fee balance');
END //

-- Records the notifications of studentHistory (JSON rows of StudentId, Title, message,
-- SentMessageTemplate, SMSResponse, SentSMS, SentNotification, NotificationResponse) of the
-- students of BranchId in the fee SMS report (Category Fee: the balance reminders).
CREATE OR REPLACE PROCEDURE dbo.AddNotificationMessageHistory(
  IN Category VARCHAR(50), IN BranchId INT, IN createBy INT, IN ipAddress VARCHAR(50), IN studentHistory LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO examptc.FeeSMSReport (ReportType, BranchId, StudentId, MobileNo, Message, SentMessageTemplate, Title,
                                    SMSResponse, SentSMS, SentNotification, NotificationResponse)
  SELECT IF(Category = 'Fee', 'Balance', Category), s.BranchId, s.StudentMasterId, s.MobileNo1, j.message, j.SentMessageTemplate,
         j.Title, j.SMSResponse, j.SentSMS, j.SentNotification, j.NotificationResponse
    FROM JSON_TABLE(IFNULL(studentHistory, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId',
           Title VARCHAR(500) PATH '$.Title', message TEXT PATH '$.message', SentMessageTemplate TEXT PATH '$.SentMessageTemplate',
           SMSResponse TEXT PATH '$.SMSResponse', SentSMS VARCHAR(20) PATH '$.SentSMS',
           SentNotification VARCHAR(20) PATH '$.SentNotification', NotificationResponse TEXT PATH '$.NotificationResponse')) j
    JOIN dbo.StudentMaster s ON s.StudentMasterId = ralvinex.ToInt(j.StudentId) AND s.BranchId = BranchId;
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Notification sent successfully', 'No student to notify');
END //

-- The active login of UserName in the school / branch of SchoolCode (as dbo.FindLogin matches a
-- code), of user type Usertype (an AppAccessTypeId or its name) when given, and of MobileNo1 when
-- given; with the mobile number to send the code to.
CREATE OR REPLACE PROCEDURE dbo.OtpLogin(IN pUser VARCHAR(200), IN pMobile VARCHAR(20), IN pCode VARCHAR(50), IN pType VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.UserName AS username, IFNULL(NULLIF(a.MobileNo, ''), IFNULL(st.MobileNo1, IFNULL(sf.MobileNo1, pm.MobileNo1))) AS MobileNo1,
         IFNULL(a.BrId, 0) AS BRID, a.AppAccessId
    FROM dbo.AppAccess a
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = a.BrId
    LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = b.SchoolId
    LEFT JOIN dbo.AppAccessTypeMaster t ON t.AppAccessTypeId = a.AppAccessTypeId
    LEFT JOIN dbo.StudentMaster st ON st.StudentMasterId = a.StudentId
    LEFT JOIN dbo.StaffMaster sf ON sf.StaffMasterId = a.StaffId
    LEFT JOIN dbo.ParentMaster pm ON pm.ParentId = a.ParentId
   WHERE a.UserName = pUser AND a.IsActive = 1
     AND (IFNULL(pCode, '') = '' OR b.CompanyCode = pCode OR b.BranchCode = pCode OR b.SchoolCode = pCode OR sc.SchoolCode = pCode)
     AND (IFNULL(pType, '') = '' OR CAST(a.AppAccessTypeId AS CHAR) = pType OR t.UserType = pType)
     AND (IFNULL(pMobile, '') = '' OR pMobile IN (a.MobileNo, st.MobileNo1, sf.MobileNo1, pm.MobileNo1))
   ORDER BY a.AppAccessId LIMIT 1;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'User not found');
END //
CREATE OR REPLACE PROCEDURE dbo.GetMobileNoToSendOTPby20may(
  IN Username VARCHAR(200), IN MobileNo1 VARCHAR(20), IN SchoolCode VARCHAR(50), IN Usertype VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN CALL dbo.OtpLogin(Username, MobileNo1, SchoolCode, Usertype, Rcode, Rmessage); END //
CREATE OR REPLACE PROCEDURE dbo.GetMobileNoToSendGreetingAppOTP(
  IN Username VARCHAR(200), IN MobileNo1 VARCHAR(20), IN SchoolCode VARCHAR(50), IN Usertype VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN CALL dbo.OtpLogin(Username, MobileNo1, SchoolCode, Usertype, Rcode, Rmessage); END //

-- Records a code sent and returns it with the login it is for (by UserName in SchoolCode, else by
-- the mobile number).
CREATE OR REPLACE PROCEDURE dbo.SaveOTP(
  IN Username VARCHAR(200), IN SchoolCode VARCHAR(50), IN OTP VARCHAR(10), IN MobileNo VARCHAR(20), IN BRID VARCHAR(20),
  IN SMSStatus INT, IN SMSResponse TEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO dbo.OTPHistory (UserName, SchoolCode, OTP, MobileNo, BRID, SMSStatus, SMSResponse)
  VALUES (Username, SchoolCode, OTP, MobileNo, BRID, IFNULL(SMSStatus, 0), SMSResponse);
  SET Rcode = 1, Rmessage = 'OTP saved successfully';
  CALL dbo.OtpRow(LAST_INSERT_ID());
END //

-- A code row as the callers read it, with the login of its user name (or mobile number).
CREATE OR REPLACE PROCEDURE dbo.OtpRow(IN pId INT)
BEGIN
  SELECT o.Id, o.MobileNo AS MobileNO, o.UserName, o.SchoolCode, o.OTP, o.BRID, DATE_FORMAT(o.SendDate, '%d-%m-%Y %H:%i:%s') AS SendDate,
         IFNULL((SELECT a.AppAccessId FROM dbo.AppAccess a
                  WHERE a.IsActive = 1 AND ((IFNULL(o.UserName, '') <> '' AND a.UserName = o.UserName AND (IFNULL(o.BRID, '') IN ('', '0') OR a.BrId = o.BRID))
                                          OR (IFNULL(o.UserName, '') = '' AND a.MobileNo = o.MobileNo))
                  ORDER BY a.AppAccessId LIMIT 1), 0) AS AppAccessId
    FROM dbo.OTPHistory o WHERE o.Id = pId;
END //

-- Checks OTP against the latest unused code (of the last 15 minutes) sent to Username in
-- SchoolCode (to MobileNo1 too when given); a right code is used up. Rcode 0: wrong or expired.
CREATE OR REPLACE PROCEDURE dbo.IsOTPValid(
  IN Username VARCHAR(200), IN SchoolCode VARCHAR(50), IN OTP VARCHAR(10), OUT Rcode INT, OUT Rmessage VARCHAR(500), IN MobileNo1 VARCHAR(20))
BEGIN
  DECLARE vId INT;
  SELECT o.Id INTO vId FROM dbo.OTPHistory o
   WHERE o.UserName = Username AND IFNULL(o.SchoolCode, '') = IFNULL(SchoolCode, '') AND o.IsUsed = 0
     AND (IFNULL(MobileNo1, '') = '' OR o.MobileNo = MobileNo1) AND o.SendDate >= NOW() - INTERVAL 15 MINUTE
   ORDER BY o.Id DESC LIMIT 1;
  IF vId IS NOT NULL AND (SELECT o.OTP FROM dbo.OTPHistory o WHERE o.Id = vId) = OTP THEN
    UPDATE dbo.OTPHistory o SET o.IsUsed = 1 WHERE o.Id = vId;
    SET Rcode = 1, Rmessage = 'OTP verified successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Invalid OTP', vId = NULL;
  END IF;
  CALL dbo.OtpRow(vId);
END //

-- The same for the gate pass: the latest unused code sent to MobileNo1 in SchoolCode.
CREATE OR REPLACE PROCEDURE dbo.IsOTPValidGatePass(
  IN MobileNo1 VARCHAR(20), IN SchoolCode VARCHAR(50), IN OTP VARCHAR(10), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT;
  SELECT o.Id INTO vId FROM dbo.OTPHistory o
   WHERE o.MobileNo = MobileNo1 AND IFNULL(o.SchoolCode, '') = IFNULL(SchoolCode, '') AND o.IsUsed = 0
     AND o.SendDate >= NOW() - INTERVAL 15 MINUTE
   ORDER BY o.Id DESC LIMIT 1;
  IF vId IS NOT NULL AND (SELECT o.OTP FROM dbo.OTPHistory o WHERE o.Id = vId) = OTP THEN
    UPDATE dbo.OTPHistory o SET o.IsUsed = 1 WHERE o.Id = vId;
    SET Rcode = 1, Rmessage = 'OTP verified successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Invalid OTP', vId = NULL;
  END IF;
  CALL dbo.OtpRow(vId);
END //

-- ===================== Greeting app, parents' app and quiz notifications =====================

-- Action: today (or any value but upcoming) lists, for each active greeting-app member of BranchId
-- whose day (MemberDate) is today, the staff member who wishes them; upcoming: those of the next
-- seven days. Columns: StaffId, StaffName, MemberId, MemberName.
CREATE OR REPLACE PROCEDURE dbo.GetGreetingAppGroupMembers(IN Action VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, w.MemberId, w.MemberName
    FROM examptc.WishesMember w
    JOIN dbo.StaffMaster s ON s.StaffMasterId = w.CreatedBy AND s.IsActive = 1
   WHERE w.BranchId = BranchId AND w.IsActive = 1 AND superadmin.ToDate(w.MemberDate) IS NOT NULL
     AND IF(LOWER(IFNULL(Action, '')) = 'upcoming', DATEDIFF(ptcsms.NextDay(superadmin.ToDate(w.MemberDate)), CURDATE()) BETWEEN 1 AND 7,
            ptcsms.NextDay(superadmin.ToDate(w.MemberDate)) = CURDATE())
   ORDER BY s.StaffName, w.MemberName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No member to wish');
END //

-- Records the greeting-app notifications of ResponseList (JSON rows of StaffId, StaffName,
-- UsedApp, SentNotification, NotificationResponse, message, Title) sent to BranchId's staff.
CREATE OR REPLACE PROCEDURE dbo.SaveNotificationsForGreetingApp(
  IN CreatedBy INT, IN BranchId INT, IN PageUrl VARCHAR(500), IN ResponseList LONGTEXT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO dbo.StaffNotification (BranchId, StaffId, AppName, PageUrl, Title, Message, NotificationResponse)
  SELECT BranchId, s.StaffMasterId, 'GreetingApp', PageUrl, j.Title, j.message, j.NotificationResponse
    FROM JSON_TABLE(IFNULL(ResponseList, '[]'), '$[*]' COLUMNS (StaffId VARCHAR(20) PATH '$.StaffId', message TEXT PATH '$.message',
           NotificationResponse TEXT PATH '$.NotificationResponse', Title VARCHAR(500) PATH '$.Title')) j
    JOIN dbo.StaffMaster s ON s.StaffMasterId = ralvinex.ToInt(j.StaffId) AND s.BranchId = BranchId;
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Notification sent successfully', 'No staff to notify');
END //

-- Action: today (or any value but upcoming) lists the students of BranchId whose birthday is
-- today; upcoming: those of the next seven days. Columns: StudentId, StudentName, ParentId.
CREATE OR REPLACE PROCEDURE dbo.GetAllStudentBirthdayByBranch(IN Action VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, IFNULL(s.ParentId, 0) AS ParentId
    FROM dbo.StudentMaster s
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND s.DOB IS NOT NULL
     AND IF(LOWER(IFNULL(Action, '')) = 'upcoming', DATEDIFF(ptcsms.NextDay(s.DOB), CURDATE()) BETWEEN 1 AND 7,
            ptcsms.NextDay(s.DOB) = CURDATE())
   ORDER BY s.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No birthday');
END //

-- Records the parents' app notifications of ResponseList (JSON rows of StudentId, StudentName,
-- PageUrl, SentNotification, NotificationResponse, message, Title, ParentId) under Action.
CREATE OR REPLACE PROCEDURE dbo.SaveNotificationsForParentsAppBirthday(
  IN Action VARCHAR(50), IN CreatedBy INT, IN BranchId INT, IN PageUrl VARCHAR(500), IN ResponseList LONGTEXT,
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO ptcsms.ParentAppNotification (BranchId, Action, StudentId, ParentId, PageUrl, Title, Message, SentNotification,
                                            NotificationResponse, CreatedBy, IpAddress)
  SELECT s.BranchId, Action, s.StudentMasterId, s.ParentId, IFNULL(NULLIF(j.PageUrl, ''), PageUrl), j.Title, j.message,
         j.SentNotification, j.NotificationResponse, CreatedBy, ipAddress
    FROM JSON_TABLE(IFNULL(ResponseList, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', PageUrl VARCHAR(500) PATH '$.PageUrl',
           SentNotification VARCHAR(20) PATH '$.SentNotification', NotificationResponse TEXT PATH '$.NotificationResponse',
           message TEXT PATH '$.message', Title VARCHAR(500) PATH '$.Title')) j
    JOIN dbo.StudentMaster s ON s.StudentMasterId = ralvinex.ToInt(j.StudentId) AND (IFNULL(BranchId, 0) = 0 OR s.BranchId = BranchId);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Notification sent successfully', 'No student to notify');
END //

-- The push keys of the students the quiz app may notify: Action accepted, those who accepted the
-- quiz terms; any other value, every active student. One row a key.
CREATE OR REPLACE PROCEDURE quiz.QuizStudentKeys(IN pAction VARCHAR(20))
BEGIN
  SELECT DISTINCT k.StudentId, k.StudentName, k.BranchId, k.NotificationKey, k.DeviceType
    FROM ralvinex.vStudentDeviceKey k
   WHERE LOWER(IFNULL(pAction, '')) <> 'accepted'
      OR EXISTS (SELECT 1 FROM quiz.TermsAccepted t WHERE t.StudentId = k.StudentId AND t.IsAccepted = 1)
   ORDER BY k.StudentId;
END //
CREATE OR REPLACE PROCEDURE quiz.GetAllSchoolStudentsForQuiz(IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL quiz.QuizStudentKeys(Action);
  SET Rcode = 1, Rmessage = 'Success';
END //
-- The same students, then the parents' app pro push settings that sending them needs.
CREATE OR REPLACE PROCEDURE quiz.GetAllSchoolStudentsForQuizAutomatic(IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL quiz.QuizStudentKeys(Action);
  CALL ptcsms.AppSettingOf('ParentAppPro');
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The push keys of the students who took quiz ExamId (Action winners: only those placed or given
-- a prize).
CREATE OR REPLACE PROCEDURE quiz.GetParticipatedStudentsOfQuiz(IN Action VARCHAR(20), IN ExamId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DISTINCT k.StudentId, k.StudentName, k.NotificationKey, k.DeviceType
    FROM quiz.QuizResult r
    JOIN ralvinex.vStudentDeviceKey k ON k.StudentId = r.StudentId
   WHERE r.ExamId = ExamId
     AND (LOWER(IFNULL(Action, '')) <> 'winners' OR IFNULL(r.Position, '') <> '' OR r.PrizeId > 0)
   ORDER BY k.StudentId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No student to notify');
END //

CREATE OR REPLACE PROCEDURE quiz.SaveAutomaticNotificationsForQuiz(
  IN Title VARCHAR(500), IN Message TEXT, IN PageUrl VARCHAR(500), IN ApiCallTime VARCHAR(30), IN ApiCallEndTime VARCHAR(30),
  IN RecordCount VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO quiz.AutomaticNotificationLog (Title, Message, PageUrl, ApiCallTime, ApiCallEndTime, RecordCount)
  VALUES (Title, Message, PageUrl, ApiCallTime, ApiCallEndTime, ralvinex.ToInt(RecordCount));
  SET Rcode = 1, Rmessage = 'Notification saved successfully';
END //

-- ===================== Bus at a terminal (TransportSMS) ======================================

-- The students of round TRSRoundId who board at the round's terminal nearest to the bus
-- (Latitude, Longitude), when the bus is within 500 m of it, and who have not yet been told today
-- that the bus reached it. Read by position: 0 StudentId .. 12 UsedSMS, 13 BranchId,
-- 14 TransportId, 15 TransportName, 16 RouteName, 17 TerminalId, 18 TerminalName, 19 RouteId,
-- 20 Title. Rcode 0: no terminal near.
CREATE OR REPLACE PROCEDURE transport.BusStudentDetailsForSMS(
  IN TRSRoundId INT, IN Latitude VARCHAR(50), IN Longitude VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vTerminal INT;
  SELECT t.TerminalId INTO vTerminal
    FROM transport.TerminalMaster t
   WHERE t.TerminalId IN (SELECT r.TerminalId FROM transport.TransportShiftRouteStudentRelation r
                           WHERE r.TransportShiftRouteRelationId = TRSRoundId AND r.IsActive = 1)
     AND IFNULL(t.Latitude, '') <> '' AND IFNULL(t.LongLatitude, '') <> ''
     AND ST_Distance_Sphere(POINT(CAST(t.LongLatitude AS DOUBLE), CAST(t.Latitude AS DOUBLE)),
                            POINT(CAST(Longitude AS DOUBLE), CAST(Latitude AS DOUBLE))) <= 500
   ORDER BY ST_Distance_Sphere(POINT(CAST(t.LongLatitude AS DOUBLE), CAST(t.Latitude AS DOUBLE)),
                               POINT(CAST(Longitude AS DOUBLE), CAST(Latitude AS DOUBLE)))
   LIMIT 1;
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.RollNo AS RoleNo, s.EnrollmentNo, c.ClassName,
         s.ClassId AS classId, sec.SectionName AS sectionName, s.SectionId AS sectionId, s.MobileNo1, s.MobileNo2,
         ptcsms.YN(s.UsedApp) AS usedApp, ptcsms.YN(s.UsedSMS) AS UsedSMS, s.BranchId, rs.TransportId, tm.TransportName,
         rm.RouteName, t.TerminalId, t.TerminalName, rs.RouteId, CONCAT('Bus reached ', t.TerminalName) AS Title
    FROM transport.TransportShiftRouteStudentRelation r
    JOIN transport.TransportRouteShiftRelation rs ON rs.Id = r.TransportShiftRouteRelationId
    JOIN transport.TransportMaster tm ON tm.TransportId = rs.TransportId
    JOIN transport.RouteMaster rm ON rm.RouteId = rs.RouteId
    JOIN transport.TerminalMaster t ON t.TerminalId = r.TerminalId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId AND s.IsActive = 1
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE r.TransportShiftRouteRelationId = TRSRoundId AND r.IsActive = 1 AND r.TerminalId = vTerminal
     AND NOT EXISTS (SELECT 1 FROM dbo.TransportNotificationLog n WHERE n.StudentId = s.StudentMasterId
                        AND n.TerminalId = vTerminal AND DATE(n.CreatedOn) = CURDATE())
   ORDER BY s.StudentName;
  SET Rcode = IF(vTerminal IS NULL, 0, 1), Rmessage = IF(vTerminal IS NULL, 'No terminal near the bus', 'Bus reached terminal');
END //

-- Records the bus-at-terminal notifications of tvp (JSON rows of TransportId, BranchId, StudentId,
-- RouteId, TerminalId, Message, Title, SentNotification, NotificationResponse, IsRead).
CREATE OR REPLACE PROCEDURE transport.SaveTerminalNotificationtoStudent(IN tvp LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO dbo.TransportNotificationLog (BranchId, StudentId, StudentName, Title, Message, SentNotification, NotificationResponse,
                                            TransportId, RouteId, TerminalId, IsRead)
  SELECT ralvinex.ToInt(j.BranchId), s.StudentMasterId, s.StudentName, j.Title, j.Message, ralvinex.ToInt(j.SentNotification), j.NotificationResponse,
         ralvinex.ToInt(j.TransportId), ralvinex.ToInt(j.RouteId), ralvinex.ToInt(j.TerminalId), ralvinex.ToInt(j.IsRead)
    FROM JSON_TABLE(IFNULL(tvp, '[]'), '$[*]' COLUMNS (TransportId VARCHAR(20) PATH '$.TransportId', BranchId VARCHAR(20) PATH '$.BranchId',
           StudentId VARCHAR(20) PATH '$.StudentId', RouteId VARCHAR(20) PATH '$.RouteId', TerminalId VARCHAR(20) PATH '$.TerminalId',
           Message TEXT PATH '$.Message', Title VARCHAR(500) PATH '$.Title', SentNotification VARCHAR(20) PATH '$.SentNotification',
           NotificationResponse TEXT PATH '$.NotificationResponse', IsRead VARCHAR(20) PATH '$.IsRead')) j
    JOIN dbo.StudentMaster s ON s.StudentMasterId = ralvinex.ToInt(j.StudentId);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Notification saved successfully', 'No notification to save');
END //

DELIMITER ;
