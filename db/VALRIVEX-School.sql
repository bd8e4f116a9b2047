-- VALRIVEX-School: classes, sections, subjects, chapters, topics, places and common values,
-- branch details, app settings, logins (sign up, validate, 2FA/OTP, passwords, auto login),
-- packages and exam modules, dashboards and menus, student and staff I-cards.

-- What these jobs read of the shared tables (Common.sql) beyond the columns Common.sql gives them.
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS LandlineNo VARCHAR(20) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS CityId INT NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS Pincode VARCHAR(10) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS SocityName VARCHAR(200) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS AffilatedBy VARCHAR(200) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS WebURL VARCHAR(200) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS RegistrationNumber VARCHAR(100) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS SchoolImg VARCHAR(500) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS Description VARCHAR(1000) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS TeacherSignaturePath VARCHAR(500) NULL;
ALTER TABLE dbo.ClassMaster ADD COLUMN IF NOT EXISTS ClassCode VARCHAR(50) NULL;
ALTER TABLE dbo.ClassMaster ADD COLUMN IF NOT EXISTS IsActive TINYINT NOT NULL DEFAULT 1;
ALTER TABLE dbo.ClassMaster ADD COLUMN IF NOT EXISTS InsertedUserID INT NULL;
ALTER TABLE dbo.ClassMaster ADD COLUMN IF NOT EXISTS IPAddress VARCHAR(50) NULL;
ALTER TABLE dbo.SectionMaster ADD COLUMN IF NOT EXISTS SectionCode VARCHAR(50) NULL;
ALTER TABLE dbo.SectionMaster ADD COLUMN IF NOT EXISTS IsActive TINYINT NOT NULL DEFAULT 1;
ALTER TABLE dbo.SubjectMaster ADD COLUMN IF NOT EXISTS SubjectCode VARCHAR(50) NULL;
ALTER TABLE dbo.CityMaster ADD COLUMN IF NOT EXISTS PinCode VARCHAR(10) NULL;
ALTER TABLE dbo.StudentMaster ADD COLUMN IF NOT EXISTS Village VARCHAR(200) NULL;
-- A user who signs up in the app (SP_UserSignUp).
ALTER TABLE dbo.UserMaster ADD COLUMN IF NOT EXISTS MachineId VARCHAR(100) NULL;
ALTER TABLE dbo.UserMaster ADD COLUMN IF NOT EXISTS GenderId INT NULL;
ALTER TABLE dbo.UserMaster ADD COLUMN IF NOT EXISTS CityId INT NULL;
ALTER TABLE dbo.UserMaster ADD COLUMN IF NOT EXISTS MobileNo1 VARCHAR(20) NULL;
ALTER TABLE dbo.UserMaster ADD COLUMN IF NOT EXISTS EmailId VARCHAR(200) NULL;
ALTER TABLE dbo.UserMaster ADD COLUMN IF NOT EXISTS AddressLine1 VARCHAR(500) NULL;
ALTER TABLE dbo.UserMaster ADD COLUMN IF NOT EXISTS AddressLine2 VARCHAR(500) NULL;
ALTER TABLE dbo.UserMaster ADD COLUMN IF NOT EXISTS DOB DATE NULL;
ALTER TABLE dbo.UserMaster ADD COLUMN IF NOT EXISTS Pincode VARCHAR(10) NULL;
ALTER TABLE dbo.UserMaster ADD COLUMN IF NOT EXISTS InsertedUserID INT NULL;
ALTER TABLE dbo.UserMaster ADD COLUMN IF NOT EXISTS IPAddress VARCHAR(50) NULL;

-- How the subjects of a class (dbo.ClassSubjectMaster, Common.sql) are taken.
ALTER TABLE dbo.ClassSubjectMaster ADD COLUMN IF NOT EXISTS IsMandatory TINYINT NOT NULL DEFAULT 0;
ALTER TABLE dbo.ClassSubjectMaster ADD COLUMN IF NOT EXISTS IsReportCard TINYINT NOT NULL DEFAULT 1;
ALTER TABLE dbo.ClassSubjectMaster ADD COLUMN IF NOT EXISTS InsertedUserID INT NULL;
ALTER TABLE dbo.ClassSubjectMaster ADD COLUMN IF NOT EXISTS IPAddress VARCHAR(50) NULL;

-- The logins are dbo.AppAccess (Common.sql).

-- Each login attempt of UserValidate_2FA.
CREATE TABLE IF NOT EXISTS dbo.LoginHistory (
  LoginHistoryId INT AUTO_INCREMENT PRIMARY KEY,
  AppAccessId INT NULL,
  UserName VARCHAR(200) NULL,
  IpAddress VARCHAR(50) NULL,
  DeviceDetails VARCHAR(500) NULL,
  IsSuccess TINYINT NOT NULL DEFAULT 0,
  LoginOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Chapters of a class subject, and topics of a chapter (dbo.ChapterMaster, dbo.TopicMaster of
-- VALRIVEX-Exam.sql), with who saved them.
ALTER TABLE dbo.ChapterMaster ADD COLUMN IF NOT EXISTS InsertedUserID INT NULL;
ALTER TABLE dbo.ChapterMaster ADD COLUMN IF NOT EXISTS IPAddress VARCHAR(50) NULL;
ALTER TABLE dbo.TopicMaster ADD COLUMN IF NOT EXISTS InsertedUserID INT NULL;
ALTER TABLE dbo.TopicMaster ADD COLUMN IF NOT EXISTS IPAddress VARCHAR(50) NULL;

-- Code/name values of a group (CommonMasterCode: e.g. RELIGION, BLOODGROUP) for a branch are
-- dbo.CommonMasterValue (Common.sql).

-- Apps and their release notes. BranchId / SchoolId: the branch and school an app is for (SuperAdmin-1;
-- a branch's own version and update flags are superadmin.AppSettingBranch).
CREATE TABLE IF NOT EXISTS dbo.AppSetting (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AppName VARCHAR(200) NOT NULL,
  BranchId INT NULL,
  SchoolId INT NULL,
  AppSenderId VARCHAR(200) NULL,
  AppSenderAuthKey VARCHAR(500) NULL,
  AppVersion VARCHAR(50) NULL,
  PlayStoreURL VARCHAR(500) NULL,
  NormalUpdate VARCHAR(50) NULL,
  NormalUpdateCode VARCHAR(50) NULL,
  WebLink VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.AppUpdateDescription (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AppSettingId INT NOT NULL,
  AppVersion VARCHAR(50) NULL,
  AppUpdateDescription VARCHAR(2000) NULL,
  ReleaseDate DATE NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //

-- ===== Classes =====
-- Action: GET lists the classes of BranchId (all branches of SchoolId when BranchId is 0;
-- one class when ClassId is given), DELETE deactivates ClassId, RESTORE activates it again.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelClassList(
  IN Action VARCHAR(20), IN ClassId INT, IN BranchId INT, IN SchoolId INT, IN InsertedUserID INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('DELETE', 'RESTORE') THEN
    UPDATE dbo.ClassMaster c SET c.IsActive = IF(Action = 'DELETE', 0, 1), c.InsertedUserID = InsertedUserID
     WHERE c.ClassId = ClassId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0);
    SET Rmessage = IF(Rcode = 1, IF(Action = 'DELETE', 'Class deleted successfully', 'Class restored successfully'), 'Class not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT c.ClassId AS ClassMasterId, c.ClassName AS ClassMasterName, c.ClassCode AS ClassMasterCode,
         c.BranchId AS BranchMasterId, b.BranchName, IFNULL(b.SchoolId, 0) AS SchoolId, sc.SchoolName, c.IsActive
    FROM dbo.ClassMaster c
    JOIN dbo.BranchMaster b ON b.BranchId = c.BranchId
    LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = b.SchoolId
   WHERE Action = 'GET'
     AND (IFNULL(ClassId, 0) = 0 OR c.ClassId = ClassId)
     AND ((IFNULL(BranchId, 0) > 0 AND c.BranchId = BranchId) OR (IFNULL(BranchId, 0) = 0 AND b.SchoolId = SchoolId))
   ORDER BY c.ClassId;
END //

-- Adds (ClassId 0) or updates a class. A name and a branch are required; a name is unique in
-- its branch. ClassId returns the id.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateClass(
  INOUT ClassId INT, IN ClassName VARCHAR(100), IN ClassCode VARCHAR(50), IN BranchId INT,
  IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(ClassName), '') = '' OR IFNULL(BranchId, 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'Class name and branch are required';
  ELSEIF EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.BranchId = BranchId AND c.ClassName = ClassName
                  AND c.ClassId <> IFNULL(ClassId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Class already exists';
  ELSEIF IFNULL(ClassId, 0) = 0 THEN
    INSERT INTO dbo.ClassMaster (BranchId, ClassName, ClassCode, InsertedUserID, IPAddress)
    VALUES (BranchId, ClassName, ClassCode, NULLIF(InsertedUserID, ''), IPAddress);
    SET ClassId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Class saved successfully';
  ELSE
    UPDATE dbo.ClassMaster c SET c.ClassName = ClassName, c.ClassCode = ClassCode, c.BranchId = BranchId,
           c.InsertedUserID = NULLIF(InsertedUserID, ''), c.IPAddress = IPAddress
     WHERE c.ClassId = ClassId;
    SET Rcode = IF(ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.ClassId = ClassId), 1, 0);
    SET Rmessage = IF(Rcode = 1, 'Class updated successfully', 'Class not found');
  END IF;
END //

-- Imports the classes of lstExcel ([{ClassMasterCode, ClassMasterName, Branch}]) into branch
-- Branch; a name that the branch has already is skipped. Rcode is the number of classes added.
CREATE OR REPLACE PROCEDURE dbo.sp_ImportClass(
  IN lstExcel LONGTEXT, IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO dbo.ClassMaster (BranchId, ClassName, ClassCode, InsertedUserID, IPAddress)
  SELECT DISTINCT x.Branch, x.ClassMasterName, x.ClassMasterCode, NULLIF(InsertedUserID, ''), IPAddress
    FROM JSON_TABLE(lstExcel, '$[*]' COLUMNS (ClassMasterCode VARCHAR(50) PATH '$.ClassMasterCode',
         ClassMasterName VARCHAR(100) PATH '$.ClassMasterName', Branch INT PATH '$.Branch')) x
   WHERE IFNULL(TRIM(x.ClassMasterName), '') <> '' AND IFNULL(x.Branch, 0) > 0
     AND NOT EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.BranchId = x.Branch AND c.ClassName = x.ClassMasterName);
  SET Rcode = ROW_COUNT();
  SET Rmessage = IF(Rcode > 0, CONCAT(Rcode, ' classes imported'), 'No new class to import');
END //

-- ===== Sections =====
-- A section of a class is a dbo.SectionMaster row (ClassId); it is assigned while active.
-- Action: BOTH returns the sections assigned to classId, then the section names used in the
-- branch's other classes that classId lacks (unassigned); ASSIGNED/GET returns only the
-- assigned ones (only those of StaffId, from dbo.StaffSectionAssign, when StaffId is given).
CREATE OR REPLACE PROCEDURE dbo.SP_GETAssingUssignSectionList(
  IN Action VARCHAR(20), IN StaffId INT, IN classId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.SectionId AS SectionMasterId, s.SectionCode, s.SectionName, s.IsActive
    FROM dbo.SectionMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
   WHERE s.ClassId = classId AND s.IsActive = 1 AND (IFNULL(BranchId, 0) = 0 OR c.BranchId = BranchId)
     AND (IFNULL(StaffId, 0) = 0 OR EXISTS (SELECT 1 FROM dbo.StaffSectionAssign a
          WHERE a.StaffId = StaffId AND a.SectionId = s.SectionId AND a.IsActive = 1))
   ORDER BY s.SectionName;
  IF Action = 'BOTH' THEN
    SELECT MIN(s.SectionId) AS SectionMasterId, MIN(s.SectionCode) AS SectionCode, s.SectionName, 0 AS IsActive
      FROM dbo.SectionMaster s
      JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
     WHERE c.BranchId = (SELECT c2.BranchId FROM dbo.ClassMaster c2 WHERE c2.ClassId = classId)
       AND NOT EXISTS (SELECT 1 FROM dbo.SectionMaster a WHERE a.ClassId = classId AND a.SectionName = s.SectionName AND a.IsActive = 1)
     GROUP BY s.SectionName
     ORDER BY s.SectionName;
  END IF;
END //

-- Action: ASSIGN gives ClassId the sections of SectionIdList (comma separated ids of any class's
-- section rows; the class gets a section of that name, or its old one back), UNASSIGN
-- deactivates ClassId's sections in SectionIdList.
CREATE OR REPLACE PROCEDURE dbo.SP_AssignUnassignSectionToClass(
  IN Action VARCHAR(20), IN SectionIdList VARCHAR(2000), IN ClassId INT, IN InsertedUserID INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vList VARCHAR(2000) DEFAULT REPLACE(IFNULL(SectionIdList, ''), ' ', '');
  IF vList = '' OR NOT EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.ClassId = ClassId) THEN
    SET Rcode = 0, Rmessage = 'Choose a class and at least one section';
  ELSEIF Action = 'ASSIGN' THEN
    UPDATE dbo.SectionMaster a
      JOIN (SELECT DISTINCT s.SectionName FROM dbo.SectionMaster s WHERE FIND_IN_SET(s.SectionId, vList)) n ON n.SectionName = a.SectionName
       SET a.IsActive = 1
     WHERE a.ClassId = ClassId;
    INSERT INTO dbo.SectionMaster (ClassId, SectionName, SectionCode)
    SELECT ClassId, s.SectionName, MIN(s.SectionCode) FROM dbo.SectionMaster s
     WHERE FIND_IN_SET(s.SectionId, vList)
       AND NOT EXISTS (SELECT 1 FROM dbo.SectionMaster a WHERE a.ClassId = ClassId AND a.SectionName = s.SectionName)
     GROUP BY s.SectionName;
    SET Rcode = 1, Rmessage = 'Sections assigned successfully';
  ELSEIF Action = 'UNASSIGN' THEN
    UPDATE dbo.SectionMaster s SET s.IsActive = 0 WHERE s.ClassId = ClassId AND FIND_IN_SET(s.SectionId, vList);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0);
    SET Rmessage = IF(Rcode = 1, 'Sections unassigned successfully', 'No such section in the class');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- The staff in charge (dbo.StaffInchargeAssign) with the staff they look after, for appraisals.
CREATE OR REPLACE PROCEDURE dbo.GetStaffInchargeforAppraisal()
BEGIN
  SELECT i.*, s.StaffName
    FROM dbo.StaffInchargeAssign i
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = i.StaffId
   ORDER BY 1;
END //

-- The classes, sections and subjects of BranchId that a staff member teaches.
CREATE OR REPLACE PROCEDURE dbo.GetClassSectionSubjectAssigned(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT c.ClassId, c.ClassName, se.SectionId, se.SectionName, sm.SubjectId, sm.SubjectName,
         st.StaffMasterId AS StaffId, st.StaffName
    FROM dbo.StaffClassSubjectAssignment a
    JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
    JOIN dbo.SubjectMaster sm ON sm.SubjectId = a.SubjectId
    JOIN dbo.StaffMaster st ON st.StaffMasterId = a.StaffId
    LEFT JOIN dbo.StaffSectionAssign ss ON ss.StaffId = a.StaffId AND ss.ClassId = a.ClassId AND ss.IsActive = 1
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = ss.SectionId
   WHERE c.BranchId = BranchId AND a.IsActive = 1
   ORDER BY c.ClassName, se.SectionName, sm.SubjectName;
END //

-- The class, section and subject pairs of BranchId that no staff member teaches yet.
CREATE OR REPLACE PROCEDURE dbo.GetunAssignDetailClassSectionSubjectToStaff(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT c.ClassId, c.ClassName, se.SectionId, se.SectionName, sm.SubjectId, sm.SubjectName
    FROM dbo.ClassSubjectMaster cs
    JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId
    JOIN dbo.SubjectMaster sm ON sm.SubjectId = cs.SubjectId
    JOIN dbo.SectionMaster se ON se.ClassId = c.ClassId AND se.IsActive = 1
   WHERE c.BranchId = BranchId AND cs.IsActive = 1
     AND NOT EXISTS (SELECT 1 FROM dbo.StaffClassSubjectAssignment a JOIN dbo.StaffSectionAssign ss
                      ON ss.StaffId = a.StaffId AND ss.ClassId = a.ClassId AND ss.IsActive = 1
                     WHERE a.ClassId = cs.ClassId AND a.SubjectId = cs.SubjectId AND ss.SectionId = se.SectionId AND a.IsActive = 1)
   ORDER BY c.ClassName, se.SectionName, sm.SubjectName;
END //

-- The active sections of each class of BranchId.
CREATE OR REPLACE PROCEDURE dbo.GetClassSectionAssigmentList(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT c.ClassId, c.ClassName, se.SectionId AS ClassSectionId, se.SectionId, se.SectionName
    FROM dbo.ClassMaster c
    JOIN dbo.SectionMaster se ON se.ClassId = c.ClassId AND se.IsActive = 1
   WHERE c.BranchId = BranchId AND c.IsActive = 1
   ORDER BY c.ClassName, se.SectionName;
END //

-- ===== Subjects =====
-- Action: GET lists the subjects of BranchId (of every branch of SchoolId when BranchId is 0;
-- one when SubjectId is given), DELETE deactivates SubjectId, RESTORE activates it again.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelSubjectList(
  IN Action VARCHAR(20), IN SubjectId INT, IN BranchId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('DELETE', 'RESTORE') THEN
    UPDATE dbo.SubjectMaster s SET s.IsActive = IF(Action = 'DELETE', 0, 1) WHERE s.SubjectId = SubjectId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0);
    SET Rmessage = IF(Rcode = 1, IF(Action = 'DELETE', 'Subject deleted successfully', 'Subject restored successfully'), 'Subject not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT s.SubjectId AS SubjectMasterID, s.SubjectName, s.SubjectCode, s.BranchId, b.BranchName,
         IFNULL(b.SchoolId, 0) AS SchoolId, sc.SchoolName, s.IsActive
    FROM dbo.SubjectMaster s
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = b.SchoolId
   WHERE Action = 'GET'
     AND (IFNULL(SubjectId, 0) = 0 OR s.SubjectId = SubjectId)
     AND ((IFNULL(BranchId, 0) > 0 AND s.BranchId = BranchId) OR (IFNULL(BranchId, 0) = 0 AND b.SchoolId = SchoolId))
   ORDER BY s.SubjectId;
END //

-- Adds (SubjectMasterId 0) or updates a subject; a name and a branch are required, and a name
-- is unique in its branch. SubjectMasterId returns the id.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateSubject(
  INOUT SubjectMasterId INT, IN BranchId INT, IN SubjectName VARCHAR(200), IN SubjectCode VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(SubjectName), '') = '' OR IFNULL(BranchId, 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'Subject name and branch are required';
  ELSEIF EXISTS (SELECT 1 FROM dbo.SubjectMaster s WHERE s.BranchId = BranchId AND s.SubjectName = SubjectName
                  AND s.SubjectId <> IFNULL(SubjectMasterId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Subject already exists';
  ELSEIF IFNULL(SubjectMasterId, 0) = 0 THEN
    INSERT INTO dbo.SubjectMaster (BranchId, SubjectName, SubjectCode) VALUES (BranchId, SubjectName, SubjectCode);
    SET SubjectMasterId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Subject saved successfully';
  ELSEIF EXISTS (SELECT 1 FROM dbo.SubjectMaster s WHERE s.SubjectId = SubjectMasterId) THEN
    UPDATE dbo.SubjectMaster s SET s.SubjectName = SubjectName, s.SubjectCode = SubjectCode, s.BranchId = BranchId
     WHERE s.SubjectId = SubjectMasterId;
    SET Rcode = 1, Rmessage = 'Subject updated successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Subject not found';
  END IF;
END //

-- Action: ASSIGNED (or GET) lists the active subjects of ClassId (only those that StaffId teaches,
-- from dbo.StaffClassSubjectAssignment, when StaffId is given); UNASSIGNED lists the branch's
-- active subjects that ClassId does not have.
CREATE OR REPLACE PROCEDURE dbo.SP_GETClasswiseSubjectList(
  IN Action VARCHAR(20), IN ClassId INT, IN BranchId INT, IN StaffId INT, IN InsertedUserID INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'UNASSIGNED' THEN
    SELECT 0 AS ClassSubjectAssignmentId, s.SubjectId AS SubjectMasterID, s.SubjectName, s.SubjectCode, s.IsActive,
           0 AS IsMandatory, 0 AS IsReportCard
      FROM dbo.SubjectMaster s
     WHERE s.BranchId = IFNULL(NULLIF(BranchId, 0), (SELECT c.BranchId FROM dbo.ClassMaster c WHERE c.ClassId = ClassId))
       AND s.IsActive = 1
       AND NOT EXISTS (SELECT 1 FROM dbo.ClassSubjectMaster cs WHERE cs.ClassId = ClassId AND cs.SubjectId = s.SubjectId AND cs.IsActive = 1)
     ORDER BY s.SubjectName;
  ELSE
    SELECT cs.ClassSubjectId AS ClassSubjectAssignmentId, s.SubjectId AS SubjectMasterID, s.SubjectName, s.SubjectCode,
           cs.IsActive, cs.IsMandatory, cs.IsReportCard
      FROM dbo.ClassSubjectMaster cs
      JOIN dbo.SubjectMaster s ON s.SubjectId = cs.SubjectId
     WHERE cs.ClassId = ClassId AND cs.IsActive = 1
       AND (IFNULL(StaffId, 0) = 0 OR EXISTS (SELECT 1 FROM dbo.StaffClassSubjectAssignment a
            WHERE a.StaffId = StaffId AND a.ClassId = cs.ClassId AND a.SubjectId = cs.SubjectId AND a.IsActive = 1))
     ORDER BY s.SubjectName;
  END IF;
END //

-- The subjects of the class of SectionId (ClassId when no section is given), only those that
-- StaffId teaches in that section when StaffId is given. Action as SP_GETClasswiseSubjectList.
CREATE OR REPLACE PROCEDURE dbo.SP_GetSectionwiseSubjectList(
  IN Action VARCHAR(20), IN ClassId INT, IN BranchId INT, IN SectionId INT, IN StaffId INT, IN InsertedUserID INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vClassId INT DEFAULT IFNULL((SELECT se.ClassId FROM dbo.SectionMaster se WHERE se.SectionId = SectionId), ClassId);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT cs.ClassSubjectId AS ClassSubjectAssignmentId, s.SubjectId AS SubjectMasterID, s.SubjectName, s.SubjectCode,
         cs.IsActive, cs.IsMandatory, cs.IsReportCard
    FROM dbo.ClassSubjectMaster cs
    JOIN dbo.SubjectMaster s ON s.SubjectId = cs.SubjectId
   WHERE cs.ClassId = vClassId AND cs.IsActive = 1
     AND (IFNULL(StaffId, 0) = 0 OR (EXISTS (SELECT 1 FROM dbo.StaffClassSubjectAssignment a
          WHERE a.StaffId = StaffId AND a.ClassId = cs.ClassId AND a.SubjectId = cs.SubjectId AND a.IsActive = 1)
          AND (IFNULL(SectionId, 0) = 0 OR EXISTS (SELECT 1 FROM dbo.StaffSectionAssign ss
          WHERE ss.StaffId = StaffId AND ss.SectionId = SectionId AND ss.IsActive = 1))))
   ORDER BY s.SubjectName;
END //

-- Action: ASSIGN gives ClassId the subjects of SubjectIdList (comma separated subject ids), those
-- in IsmandatorySubjectIdList as mandatory; UNASSIGN removes ClassSubjectAssignmentId (or the
-- subjects of SubjectIdList) from the class.
CREATE OR REPLACE PROCEDURE dbo.SP_AssignUnassignSubjectToClass(
  IN Action VARCHAR(20), IN SubjectIdList VARCHAR(2000), IN IsmandatorySubjectIdList VARCHAR(2000), IN ClassId INT,
  IN ClassSubjectAssignmentId INT, IN InsertedUserID INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vList VARCHAR(2000) DEFAULT REPLACE(IFNULL(SubjectIdList, ''), ' ', '');
  DECLARE vMandatory VARCHAR(2000) DEFAULT REPLACE(IFNULL(IsmandatorySubjectIdList, ''), ' ', '');
  DECLARE vBranchId INT DEFAULT (SELECT c.BranchId FROM dbo.ClassMaster c WHERE c.ClassId = ClassId);
  IF Action = 'ASSIGN' THEN
    IF vBranchId IS NULL OR vList = '' THEN
      SET Rcode = 0, Rmessage = 'Choose a class and at least one subject';
    ELSE
      UPDATE dbo.ClassSubjectMaster cs SET cs.IsActive = 1, cs.IsMandatory = IF(FIND_IN_SET(cs.SubjectId, vMandatory), 1, 0),
             cs.InsertedUserID = InsertedUserID, cs.IPAddress = IPAddress
       WHERE cs.ClassId = ClassId AND FIND_IN_SET(cs.SubjectId, vList);
      INSERT INTO dbo.ClassSubjectMaster (ClassId, SubjectId, IsMandatory, InsertedUserID, IPAddress)
      SELECT ClassId, s.SubjectId, IF(FIND_IN_SET(s.SubjectId, vMandatory), 1, 0), InsertedUserID, IPAddress
        FROM dbo.SubjectMaster s
       WHERE FIND_IN_SET(s.SubjectId, vList)
         AND NOT EXISTS (SELECT 1 FROM dbo.ClassSubjectMaster cs WHERE cs.ClassId = ClassId AND cs.SubjectId = s.SubjectId);
      SET Rcode = 1, Rmessage = 'Subjects assigned successfully';
    END IF;
  ELSEIF Action = 'UNASSIGN' THEN
    UPDATE dbo.ClassSubjectMaster cs SET cs.IsActive = 0, cs.InsertedUserID = InsertedUserID, cs.IPAddress = IPAddress
     WHERE cs.IsActive = 1 AND (cs.ClassSubjectId = ClassSubjectAssignmentId OR (cs.ClassId = ClassId AND FIND_IN_SET(cs.SubjectId, vList)));
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0);
    SET Rmessage = IF(Rcode = 1, 'Subjects unassigned successfully', 'No such subject in the class');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- ===== Chapters and topics =====
-- Action: GET lists the chapters of ClassSubjectId (or ChapterMasterId), DELETE deactivates
-- ChapterMasterId, RESTORE activates it again.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelChapterList(
  IN Action VARCHAR(20), IN ChapterMasterId INT, IN ClassSubjectId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('DELETE', 'RESTORE') THEN
    UPDATE dbo.ChapterMaster ch SET ch.IsActive = IF(Action = 'DELETE', 0, 1) WHERE ch.ChapterMasterId = ChapterMasterId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0);
    SET Rmessage = IF(Rcode = 1, IF(Action = 'DELETE', 'Chapter deleted successfully', 'Chapter restored successfully'), 'Chapter not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT ch.ChapterMasterId, ch.ChapterName, ch.ChapterDescription, IFNULL(ch.ChapterCode, 0) AS ChapterCode, ch.IsActive, c.ClassName,
         s.SubjectName, c.ClassId AS ClassMasterId, ch.ClassSubjectId AS ClassSubjectAssignmentId
    FROM dbo.ChapterMaster ch
    JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = ch.ClassSubjectId
    JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId
    JOIN dbo.SubjectMaster s ON s.SubjectId = cs.SubjectId
   WHERE Action = 'GET'
     AND (IFNULL(ChapterMasterId, 0) = 0 OR ch.ChapterMasterId = ChapterMasterId)
     AND (IFNULL(ClassSubjectId, 0) = 0 OR ch.ClassSubjectId = ClassSubjectId)
   ORDER BY ch.ChapterMasterId;
END //

-- Adds (ChapterId 0) or updates a chapter of a class subject. ChapterId returns the id.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateChapter(
  INOUT ChapterId INT, IN ClassSubjectId VARCHAR(20), IN ChapterName VARCHAR(200), IN ChapterCode VARCHAR(20),
  IN ChapterDescription VARCHAR(1000), IN IPAddress VARCHAR(50), IN InsertedUserID VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(ChapterName), '') = '' OR NOT EXISTS (SELECT 1 FROM dbo.ClassSubjectMaster cs WHERE cs.ClassSubjectId = ClassSubjectId) THEN
    SET Rcode = 0, Rmessage = 'Chapter name and class subject are required';
  ELSEIF IFNULL(ChapterId, 0) = 0 THEN
    INSERT INTO dbo.ChapterMaster (ClassSubjectId, ChapterName, ChapterCode, ChapterDescription, InsertedUserID, IPAddress)
    VALUES (ClassSubjectId, ChapterName, IFNULL(NULLIF(ChapterCode, ''), 0), ChapterDescription, NULLIF(InsertedUserID, ''), IPAddress);
    SET ChapterId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Chapter saved successfully';
  ELSEIF EXISTS (SELECT 1 FROM dbo.ChapterMaster ch WHERE ch.ChapterMasterId = ChapterId) THEN
    UPDATE dbo.ChapterMaster ch SET ch.ClassSubjectId = ClassSubjectId, ch.ChapterName = ChapterName,
           ch.ChapterCode = IFNULL(NULLIF(ChapterCode, ''), 0), ch.ChapterDescription = ChapterDescription,
           ch.InsertedUserID = NULLIF(InsertedUserID, ''), ch.IPAddress = IPAddress
     WHERE ch.ChapterMasterId = ChapterId;
    SET Rcode = 1, Rmessage = 'Chapter updated successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Chapter not found';
  END IF;
END //

-- Action: GET lists the topics of ChapterMasterId (or TopicMasterId), DELETE deactivates
-- TopicMasterId, RESTORE activates it again.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelTopicList(
  IN Action VARCHAR(20), IN ChapterMasterId INT, IN TopicMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('DELETE', 'RESTORE') THEN
    UPDATE dbo.TopicMaster t SET t.IsActive = IF(Action = 'DELETE', 0, 1) WHERE t.TopicMasterId = TopicMasterId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0);
    SET Rmessage = IF(Rcode = 1, IF(Action = 'DELETE', 'Topic deleted successfully', 'Topic restored successfully'), 'Topic not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT t.TopicMasterId, t.TopicName, t.TopicDescription, IFNULL(t.TopicCode, 0) AS TopicCode, t.IsActive, ch.ChapterMasterId, ch.ChapterName,
         s.SubjectId AS SubjectMasterID, s.SubjectName, c.ClassId AS ClassMasterId, c.ClassName AS ClassMasterName,
         ch.ClassSubjectId AS ClassSubjectId
    FROM dbo.TopicMaster t
    JOIN dbo.ChapterMaster ch ON ch.ChapterMasterId = t.ChapterMasterId
    JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = ch.ClassSubjectId
    JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId
    JOIN dbo.SubjectMaster s ON s.SubjectId = cs.SubjectId
   WHERE Action = 'GET'
     AND (IFNULL(TopicMasterId, 0) = 0 OR t.TopicMasterId = TopicMasterId)
     AND (IFNULL(ChapterMasterId, 0) = 0 OR t.ChapterMasterId = ChapterMasterId)
   ORDER BY t.TopicMasterId;
END //

-- Adds (TopicId 0) or updates a topic of a chapter. TopicId returns the id.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateTopic(
  INOUT TopicId INT, IN ChapterId VARCHAR(20), IN TopicName VARCHAR(200), IN TopicCode VARCHAR(20),
  IN TopicDescription VARCHAR(1000), IN IPAddress VARCHAR(50), IN InsertedUserID VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(TopicName), '') = '' OR NOT EXISTS (SELECT 1 FROM dbo.ChapterMaster ch WHERE ch.ChapterMasterId = ChapterId) THEN
    SET Rcode = 0, Rmessage = 'Topic name and chapter are required';
  ELSEIF IFNULL(TopicId, 0) = 0 THEN
    INSERT INTO dbo.TopicMaster (ChapterMasterId, TopicName, TopicCode, TopicDescription, InsertedUserID, IPAddress)
    VALUES (ChapterId, TopicName, IFNULL(NULLIF(TopicCode, ''), 0), TopicDescription, NULLIF(InsertedUserID, ''), IPAddress);
    SET TopicId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Topic saved successfully';
  ELSEIF EXISTS (SELECT 1 FROM dbo.TopicMaster t WHERE t.TopicMasterId = TopicId) THEN
    UPDATE dbo.TopicMaster t SET t.ChapterMasterId = ChapterId, t.TopicName = TopicName,
           t.TopicCode = IFNULL(NULLIF(TopicCode, ''), 0), t.TopicDescription = TopicDescription,
           t.InsertedUserID = NULLIF(InsertedUserID, ''), t.IPAddress = IPAddress
     WHERE t.TopicMasterId = TopicId;
    SET Rcode = 1, Rmessage = 'Topic updated successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Topic not found';
  END IF;
END //

-- ===== Places, common values, images =====
-- dbo.SP_GETCountryList, SP_GETStateList, SP_GETCityList, SP_GETCommonDataList and SP_UpdateImage
-- (STUDENT, STAFF, BRANCH) are created by GATEPASS.sql.

-- The active values of group CommonMasterCode for the branches of BranchList ([{BranchId}]),
-- each value once.
CREATE OR REPLACE PROCEDURE dbo.SP_GETCommonDataListByBranch(IN BranchList LONGTEXT, IN CommonMasterCode VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT v.CommonMasterValueCode, MIN(v.CommonMasterValueName) AS CommonMasterValueName FROM dbo.CommonMasterValue v
    JOIN JSON_TABLE(BranchList, '$[*]' COLUMNS (BranchId INT PATH '$.BranchId')) b ON b.BranchId = v.BranchId
   WHERE v.CommonMasterCode = CommonMasterCode AND v.IsActive = 1
   GROUP BY v.CommonMasterValueCode
   ORDER BY MIN(v.CommonMasterValueId);
END //

-- ===== Branch details =====
CREATE OR REPLACE PROCEDURE dbo.GetBranchDetail(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT b.BranchName, b.BranchCode, b.MobileNo1, b.MobileNo2, ci.CityName, b.Pincode, b.AddressLine1, b.AddressLine2,
         b.SocityName, b.AffilatedBy, b.EmailId, b.WebsiteUrl, b.RegistrationNumber, b.WebURL, b.BranchLogo, b.LandlineNo,
         b.SchoolImg, b.Description
    FROM dbo.BranchMaster b LEFT JOIN dbo.CityMaster ci ON ci.CityId = b.CityId
   WHERE b.BranchId = BranchId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Branch not found');
END //

-- Each branch with its strength and how much of each module it uses. Counts come from the
-- module tables that exist here (students, library, logins, homework, fee receipts); modules
-- without a table here count 0.
CREATE OR REPLACE PROCEDURE dbo.BranchReportForSuperAdmin(OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT b.BranchId AS BranchMasterId, b.BranchName,
         (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.BranchId = b.BranchId AND s.IsActive = 1) AS Strength,
         0 AS UseReportCard,
         (SELECT COUNT(*) FROM library.Book k WHERE k.BranchId = b.BranchId) AS LibraryBoks,
         0 AS InventoryStock, 0 AS IncomeExpense,
         (SELECT COUNT(*) FROM dbo.AppAccess a WHERE a.BrId = b.BranchId) AS Downloads,
         (SELECT COUNT(DISTINCT a.DeviceId) FROM dbo.AppAccess a WHERE a.BrId = b.BranchId) AS UniqueDonload,
         0 AS OnlineClassCount, NULL AS OnlineLastUse, 0 AS MultiMediaCount, NULL AS MultiLatUse,
         0 AS CircularCount, NULL AS CircularLast,
         (SELECT COUNT(*) FROM ralvinex.Homework h WHERE h.BranchId = b.BranchId) AS HomeworkCount,
         (SELECT DATE_FORMAT(MAX(h.CreatedOn), '%d-%m-%Y') FROM ralvinex.Homework h WHERE h.BranchId = b.BranchId) AS HomeworkLast,
         (SELECT COUNT(*) FROM fee.FeeReceipt r JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId WHERE s.BranchId = b.BranchId) AS FeeReceipt,
         NULL AS FeeLastUse
    FROM dbo.BranchMaster b
   ORDER BY b.BranchId;
END //

-- ===== App settings =====
-- Action: SAVE adds app AppName (or updates the app of that name), GET lists the apps.
CREATE OR REPLACE PROCEDURE dbo.SaveGetAppSetting(
  IN AppName VARCHAR(200), IN AppSenderId VARCHAR(200), IN AppSenderAuthKey VARCHAR(500), IN AppVersion VARCHAR(50),
  IN PlayStoreURL VARCHAR(500), IN Action VARCHAR(20), IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(AppName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'App name is required';
    ELSEIF EXISTS (SELECT 1 FROM dbo.AppSetting a WHERE a.AppName = AppName) THEN
      UPDATE dbo.AppSetting a SET a.AppSenderId = AppSenderId, a.AppSenderAuthKey = AppSenderAuthKey, a.AppVersion = AppVersion,
             a.PlayStoreURL = PlayStoreURL, a.CreatedBy = CreatedBy, a.IPAddress = IPAddress
       WHERE a.AppName = AppName;
      SET Rcode = 1, Rmessage = 'App setting updated successfully';
    ELSE
      INSERT INTO dbo.AppSetting (AppName, AppSenderId, AppSenderAuthKey, AppVersion, PlayStoreURL, CreatedBy, IPAddress)
      VALUES (AppName, AppSenderId, AppSenderAuthKey, AppVersion, PlayStoreURL, CreatedBy, IPAddress);
      SET Rcode = 1, Rmessage = 'App setting saved successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.Id, a.AppName, a.AppSenderId, a.IsActive, a.AppSenderAuthKey, a.AppVersion, a.PlayStoreURL, a.NormalUpdate,
         a.NormalUpdateCode, a.WebLink
    FROM dbo.AppSetting a ORDER BY a.Id;
END //

-- Action: SAVE adds a release note to app AppSettingId, UPDATE changes note Id, GET lists the
-- notes of app AppSettingId (of every app when it is 0).
CREATE OR REPLACE PROCEDURE dbo.SaveGetAppUpdateDescription(
  IN AppUpdateDescription VARCHAR(2000), IN AppSettingId INT, IN AppVersion VARCHAR(50), IN Id INT, IN ReleaseDate VARCHAR(30),
  IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vAppSettingId INT DEFAULT AppSettingId;
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.AppSetting a WHERE a.Id = AppSettingId) THEN
      SET Rcode = 0, Rmessage = 'App not found';
    ELSE
      INSERT INTO dbo.AppUpdateDescription (AppSettingId, AppVersion, AppUpdateDescription, ReleaseDate)
      VALUES (AppSettingId, AppVersion, AppUpdateDescription, NULLIF(ReleaseDate, ''));
      SET Rcode = 1, Rmessage = 'Description saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.AppUpdateDescription d SET d.AppUpdateDescription = AppUpdateDescription, d.AppVersion = AppVersion,
           d.ReleaseDate = NULLIF(ReleaseDate, ''), d.AppSettingId = IFNULL(NULLIF(AppSettingId, 0), d.AppSettingId)
     WHERE d.Id = Id;
    SET Rcode = IF(ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM dbo.AppUpdateDescription d WHERE d.Id = Id), 1, 0);
    SET Rmessage = IF(Rcode = 1, 'Description updated successfully', 'Description not found');
    SET vAppSettingId = (SELECT d.AppSettingId FROM dbo.AppUpdateDescription d WHERE d.Id = Id);
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT d.Id, d.AppSettingId, a.AppName, d.AppUpdateDescription, d.AppVersion, d.UploadDate, d.ReleaseDate
    FROM dbo.AppUpdateDescription d JOIN dbo.AppSetting a ON a.Id = d.AppSettingId
   WHERE IFNULL(vAppSettingId, 0) = 0 OR d.AppSettingId = vAppSettingId
   ORDER BY d.Id DESC;
END //

DELIMITER ;

-- ===== Exams (read here; the exam part fills them), modules, packages =====
-- Exams are dbo.ExamMaster (Common.sql; ExamStatus Pending/Finalized); their modules and the
-- students' attempts and answers dbo.ModuleMaster, dbo.StudentModuleAttempt and dbo.StudentAnswer
-- (VALRIVEX-Exam.sql). TimeType as Module.cs reads it: 2 question-wise time, else module-wise
-- time; ModuleType 1 objective, 2 subjective.
CREATE TABLE IF NOT EXISTS dbo.PackageMaster (
  PackageMasterId INT AUTO_INCREMENT PRIMARY KEY,
  PackageName VARCHAR(200) NOT NULL,
  PackageCode VARCHAR(50) NULL,
  ValidityInDays INT NOT NULL DEFAULT 0,
  Cost DECIMAL(12,2) NOT NULL DEFAULT 0,
  NoOfExam INT NOT NULL DEFAULT 0,
  NoOfClass INT NOT NULL DEFAULT 0,
  Description VARCHAR(1000) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  IsFinalize TINYINT NOT NULL DEFAULT 0,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL
);

-- The classes (DetailTypeId 1) and exams (DetailTypeId 2) of a package.
CREATE TABLE IF NOT EXISTS dbo.PackageDetail (
  PackageDetailId INT AUTO_INCREMENT PRIMARY KEY,
  PackageId INT NOT NULL,
  DetailTypeId INT NOT NULL,
  ClassId INT NULL,
  ExamId INT NULL,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL
);

-- Packages a user has bought; dropped ones are inactive.
CREATE TABLE IF NOT EXISTS dbo.UserPackage (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserId INT NOT NULL,
  PackageId INT NOT NULL,
  StartDate DATE NOT NULL,
  ExpireDate DATE NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL
);

DELIMITER //

-- Action: GET lists the active modules of ExamId (or ModuleId), DELETE deactivates ModuleId.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelExamwiseModuleListNew(
  IN Action VARCHAR(20), IN ModuleId INT, IN ExamId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'DELETE' THEN
    UPDATE dbo.ModuleMaster m SET m.IsActive = 0 WHERE m.ModuleId = ModuleId AND m.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Module deleted successfully', 'Module not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT m.ModuleId AS ModuleID, m.ModuleTitle, m.TimeType, m.NoOfQuestion, m.QuestionWiseTime, m.ModuleWiseTime, m.IsNegativeMarking,
         m.NegativeMarkingPercentage, e.ExamName, m.ModuleType, IF(m.ModuleType = 2, 'Subjective', 'Objective') AS ModuleTypeName,
         m.QuestionMark
    FROM dbo.ModuleMaster m JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
   WHERE Action = 'GET' AND m.IsActive = 1
     AND (IFNULL(ModuleId, 0) = 0 OR m.ModuleId = ModuleId) AND (IFNULL(ExamId, 0) = 0 OR m.ExamId = ExamId)
   ORDER BY m.ModuleId;
END //

-- Adds (ModuleId 0) or updates a module of exam ExamID. TimeType is 2 (or 'Question Wise Time')
-- for question-wise time, else module-wise time. A title and a known exam are required.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateModuleNew(
  IN ModuleId INT, IN ModuleTitle VARCHAR(200), IN ExamID INT, IN NoOfQuestion INT, IN QuestionMark INT, IN TimeType VARCHAR(50),
  IN QuestionWiseTime INT, IN ModuleWiseTime INT, IN IsNegativeMarking INT, IN NegativeMarkingPercentage INT, IN ModuleType INT,
  IN InsertedUserID INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vTimeType INT DEFAULT IF(TimeType IN ('2', 'Question Wise Time'), 2, 1);
  IF IFNULL(TRIM(ModuleTitle), '') = '' OR NOT EXISTS (SELECT 1 FROM dbo.ExamMaster e WHERE e.ExamId = ExamID) THEN
    SET Rcode = 0, Rmessage = 'Module title and exam are required';
  ELSEIF IFNULL(ModuleId, 0) = 0 THEN
    INSERT INTO dbo.ModuleMaster (ExamId, ModuleTitle, NoOfQuestion, QuestionMark, TimeType, QuestionWiseTime, ModuleWiseTime,
                                  IsNegativeMarking, NegativeMarkingPercentage, ModuleType, InsertedUserID, IPAddress)
    VALUES (ExamID, ModuleTitle, IFNULL(NoOfQuestion, 0), IFNULL(QuestionMark, 0), vTimeType, IFNULL(QuestionWiseTime, 0),
            IFNULL(ModuleWiseTime, 0), IFNULL(IsNegativeMarking, 0), IFNULL(NegativeMarkingPercentage, 0), IFNULL(NULLIF(ModuleType, 0), 1),
            InsertedUserID, IPAddress);
    SET Rcode = 1, Rmessage = 'Module saved successfully';
  ELSEIF EXISTS (SELECT 1 FROM dbo.ModuleMaster m WHERE m.ModuleId = ModuleId) THEN
    UPDATE dbo.ModuleMaster m SET m.ExamId = ExamID, m.ModuleTitle = ModuleTitle, m.NoOfQuestion = IFNULL(NoOfQuestion, 0),
           m.QuestionMark = IFNULL(QuestionMark, 0), m.TimeType = vTimeType, m.QuestionWiseTime = IFNULL(QuestionWiseTime, 0),
           m.ModuleWiseTime = IFNULL(ModuleWiseTime, 0), m.IsNegativeMarking = IFNULL(IsNegativeMarking, 0),
           m.NegativeMarkingPercentage = IFNULL(NegativeMarkingPercentage, 0), m.ModuleType = IFNULL(NULLIF(ModuleType, 0), 1),
           m.InsertedUserID = InsertedUserID, m.IPAddress = IPAddress
     WHERE m.ModuleId = ModuleId;
    SET Rcode = 1, Rmessage = 'Module updated successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Module not found';
  END IF;
END //

-- Action: GET lists the active packages (one when PackageMasterId is given), DELETE deactivates
-- PackageMasterId, FINALIZE marks it final (it can then be bought).
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelPackageList(IN Action VARCHAR(20), IN PackageMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('DELETE', 'FINALIZE') THEN
    UPDATE dbo.PackageMaster p SET p.IsActive = IF(Action = 'DELETE', 0, p.IsActive), p.IsFinalize = IF(Action = 'FINALIZE', 1, p.IsFinalize)
     WHERE p.PackageMasterId = PackageMasterId AND p.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0);
    SET Rmessage = IF(Rcode = 1, IF(Action = 'DELETE', 'Package deleted successfully', 'Package finalized successfully'), 'Package not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT p.PackageMasterId AS PackageMasterID, p.PackageName, p.PackageCode, p.ValidityInDays, p.Cost, p.NoOfExam, p.NoOfClass,
         p.Description, p.IsActive, p.IsFinalize
    FROM dbo.PackageMaster p
   WHERE Action = 'GET' AND p.IsActive = 1 AND (IFNULL(PackageMasterId, 0) = 0 OR p.PackageMasterId = PackageMasterId)
   ORDER BY p.PackageMasterId;
END //

-- Adds (PackageMasterId 0) or updates a package; a name is required and unique.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdatePackage(
  INOUT PackageMasterId INT, IN PackageName VARCHAR(200), IN PackageCode VARCHAR(50), IN ValidityInDays INT, IN PackageCost DECIMAL(12,2),
  IN Description VARCHAR(1000), IN NoOfClass DECIMAL(12,2), IN NoOfExam DECIMAL(12,2), IN InsertedUserID INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(PackageName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Package name is required';
  ELSEIF EXISTS (SELECT 1 FROM dbo.PackageMaster p WHERE p.PackageName = PackageName AND p.IsActive = 1
                  AND p.PackageMasterId <> IFNULL(PackageMasterId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Package already exists';
  ELSEIF IFNULL(PackageMasterId, 0) = 0 THEN
    INSERT INTO dbo.PackageMaster (PackageName, PackageCode, ValidityInDays, Cost, Description, NoOfClass, NoOfExam, InsertedUserID, IPAddress)
    VALUES (PackageName, PackageCode, IFNULL(ValidityInDays, 0), IFNULL(PackageCost, 0), Description, IFNULL(NoOfClass, 0),
            IFNULL(NoOfExam, 0), InsertedUserID, IPAddress);
    SET PackageMasterId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Package saved successfully';
  ELSEIF EXISTS (SELECT 1 FROM dbo.PackageMaster p WHERE p.PackageMasterId = PackageMasterId) THEN
    UPDATE dbo.PackageMaster p SET p.PackageName = PackageName, p.PackageCode = PackageCode, p.ValidityInDays = IFNULL(ValidityInDays, 0),
           p.Cost = IFNULL(PackageCost, 0), p.Description = Description, p.NoOfClass = IFNULL(NoOfClass, 0), p.NoOfExam = IFNULL(NoOfExam, 0),
           p.InsertedUserID = InsertedUserID, p.IPAddress = IPAddress
     WHERE p.PackageMasterId = PackageMasterId;
    SET Rcode = 1, Rmessage = 'Package updated successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Package not found';
  END IF;
END //

-- Action: ASSIGN adds the classes (DetailType 1) or exams (DetailType 2) of ClassOrExamIdList
-- (comma separated ids) to PackageId, up to the package's NoOfClass/NoOfExam; UNASSIGN removes them.
CREATE OR REPLACE PROCEDURE dbo.SP_AssignUnAssignPackageDetail(
  IN Action VARCHAR(20), IN PackageId INT, IN DetailType INT, IN ClassOrExamIdList VARCHAR(2000), IN InsertedUserID INT,
  IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vList VARCHAR(2000) DEFAULT REPLACE(IFNULL(ClassOrExamIdList, ''), ' ', '');
  DECLARE vLimit INT DEFAULT (SELECT IF(DetailType = 1, p.NoOfClass, p.NoOfExam) FROM dbo.PackageMaster p
                               WHERE p.PackageMasterId = PackageId AND p.IsActive = 1);
  DECLARE vHave INT DEFAULT (SELECT COUNT(*) FROM dbo.PackageDetail d WHERE d.PackageId = PackageId AND d.DetailTypeId = DetailType);
  DECLARE vNew INT DEFAULT 0;
  IF vLimit IS NULL OR DetailType NOT IN (1, 2) OR vList = '' THEN
    SET Rcode = 0, Rmessage = 'Choose a package, a detail type and at least one class or exam';
  ELSEIF Action = 'ASSIGN' THEN
    IF DetailType = 1 THEN
      SET vNew = (SELECT COUNT(*) FROM dbo.ClassMaster c WHERE FIND_IN_SET(c.ClassId, vList)
                   AND NOT EXISTS (SELECT 1 FROM dbo.PackageDetail d WHERE d.PackageId = PackageId AND d.DetailTypeId = 1 AND d.ClassId = c.ClassId));
    ELSE
      SET vNew = (SELECT COUNT(*) FROM dbo.ExamMaster e WHERE FIND_IN_SET(e.ExamId, vList)
                   AND NOT EXISTS (SELECT 1 FROM dbo.PackageDetail d WHERE d.PackageId = PackageId AND d.DetailTypeId = 2 AND d.ExamId = e.ExamId));
    END IF;
    IF vLimit > 0 AND vHave + vNew > vLimit THEN
      SET Rcode = 0, Rmessage = CONCAT('The package takes at most ', vLimit, IF(DetailType = 1, ' classes', ' exams'));
    ELSE
      IF DetailType = 1 THEN
        INSERT INTO dbo.PackageDetail (PackageId, DetailTypeId, ClassId, InsertedUserID, IPAddress)
        SELECT PackageId, 1, c.ClassId, InsertedUserID, IPAddress FROM dbo.ClassMaster c WHERE FIND_IN_SET(c.ClassId, vList)
           AND NOT EXISTS (SELECT 1 FROM dbo.PackageDetail d WHERE d.PackageId = PackageId AND d.DetailTypeId = 1 AND d.ClassId = c.ClassId);
      ELSE
        INSERT INTO dbo.PackageDetail (PackageId, DetailTypeId, ExamId, InsertedUserID, IPAddress)
        SELECT PackageId, 2, e.ExamId, InsertedUserID, IPAddress FROM dbo.ExamMaster e WHERE FIND_IN_SET(e.ExamId, vList)
           AND NOT EXISTS (SELECT 1 FROM dbo.PackageDetail d WHERE d.PackageId = PackageId AND d.DetailTypeId = 2 AND d.ExamId = e.ExamId);
      END IF;
      SET Rcode = 1, Rmessage = 'Assigned successfully';
    END IF;
  ELSEIF Action = 'UNASSIGN' THEN
    DELETE d FROM dbo.PackageDetail d
     WHERE d.PackageId = PackageId AND d.DetailTypeId = DetailType AND FIND_IN_SET(IF(DetailType = 1, d.ClassId, d.ExamId), vList);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Unassigned successfully', 'Nothing to unassign');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Action: GET lists the active exams that PackageMasterId does not have yet; ASSIGNED lists
-- those it has.
CREATE OR REPLACE PROCEDURE dbo.SP_GetExamForPackage(IN Action VARCHAR(20), IN PackageMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT e.ExamId, e.ExamName FROM dbo.ExamMaster e
   WHERE e.IsActive = 1
     AND (EXISTS (SELECT 1 FROM dbo.PackageDetail d WHERE d.PackageId = PackageMasterId AND d.DetailTypeId = 2 AND d.ExamId = e.ExamId))
         = (Action = 'ASSIGNED')
   ORDER BY e.ExamName;
END //

-- Action: GET lists the classes and exams of PackageMasterId, DELETE removes PackageDetailId.
CREATE OR REPLACE PROCEDURE dbo.SP_GetDelPackageDetail(
  IN Action VARCHAR(20), IN PackageMasterId INT, IN PackageDetailId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'DELETE' THEN
    DELETE d FROM dbo.PackageDetail d WHERE d.PackageDetailId = PackageDetailId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Deleted successfully', 'Package detail not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT d.PackageDetailId, d.DetailTypeId, IF(d.DetailTypeId = 1, 'Class', 'Exam') AS DetailType, e.ExamName,
         IFNULL(d.ExamId, 0) AS ExamId, c.ClassName, IFNULL(d.ClassId, 0) AS ClassId, d.PackageId
    FROM dbo.PackageDetail d
    LEFT JOIN dbo.ExamMaster e ON e.ExamId = d.ExamId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = d.ClassId
   WHERE Action = 'GET' AND d.PackageId = PackageMasterId
   ORDER BY d.DetailTypeId, d.PackageDetailId;
END //

-- Action: GET lists the final, active packages that UserId has not bought (one when
-- PackageMasterId is given) with their classes and exams; DELETE drops UserId's PackageMasterId.
CREATE OR REPLACE PROCEDURE dbo.SP_GETAssignDelPackageListForUser(
  IN Action VARCHAR(20), IN UserId INT, IN PackageMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'DELETE' THEN
    UPDATE dbo.UserPackage u SET u.IsActive = 0 WHERE u.UserId = UserId AND u.PackageId = PackageMasterId AND u.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Package removed successfully', 'Package not assigned');
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT p.PackageMasterId, p.PackageName, p.PackageCode, p.ValidityInDays, p.Cost, p.Description,
         (SELECT GROUP_CONCAT(c.ClassName ORDER BY c.ClassName SEPARATOR ', ') FROM dbo.PackageDetail d JOIN dbo.ClassMaster c ON c.ClassId = d.ClassId
           WHERE d.PackageId = p.PackageMasterId AND d.DetailTypeId = 1) AS ClassListName,
         (SELECT GROUP_CONCAT(e.ExamName ORDER BY e.ExamName SEPARATOR ', ') FROM dbo.PackageDetail d JOIN dbo.ExamMaster e ON e.ExamId = d.ExamId
           WHERE d.PackageId = p.PackageMasterId AND d.DetailTypeId = 2) AS ExamListName
    FROM dbo.PackageMaster p
   WHERE p.IsActive = 1 AND p.IsFinalize = 1 AND (IFNULL(PackageMasterId, 0) = 0 OR Action = 'DELETE' OR p.PackageMasterId = PackageMasterId)
     AND NOT EXISTS (SELECT 1 FROM dbo.UserPackage u WHERE u.UserId = UserId AND u.PackageId = p.PackageMasterId AND u.IsActive = 1)
   ORDER BY p.PackageMasterId;
END //

-- The packages UserId holds (one when PackageMasterId is given), with start and expiry dates.
CREATE OR REPLACE PROCEDURE dbo.SP_GETAssignedPackageListForUser(
  IN Action VARCHAR(20), IN UserId INT, IN PackageMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT p.PackageMasterId, p.PackageName, p.PackageCode, u.StartDate, u.ExpireDate, p.ValidityInDays, p.Cost, p.Description,
         (SELECT GROUP_CONCAT(c.ClassName ORDER BY c.ClassName SEPARATOR ', ') FROM dbo.PackageDetail d JOIN dbo.ClassMaster c ON c.ClassId = d.ClassId
           WHERE d.PackageId = p.PackageMasterId AND d.DetailTypeId = 1) AS ClassListName,
         (SELECT GROUP_CONCAT(e.ExamName ORDER BY e.ExamName SEPARATOR ', ') FROM dbo.PackageDetail d JOIN dbo.ExamMaster e ON e.ExamId = d.ExamId
           WHERE d.PackageId = p.PackageMasterId AND d.DetailTypeId = 2) AS ExamListName
    FROM dbo.UserPackage u JOIN dbo.PackageMaster p ON p.PackageMasterId = u.PackageId
   WHERE u.UserId = UserId AND u.IsActive = 1 AND (IFNULL(PackageMasterId, 0) = 0 OR p.PackageMasterId = PackageMasterId)
   ORDER BY u.Id;
END //

-- Action: PURCHASE gives UserId final package PackageId from today for its ValidityInDays,
-- DROP takes it away.
CREATE OR REPLACE PROCEDURE dbo.SP_PurchaseDropPackageByUser(
  IN Action VARCHAR(20), IN PackageId INT, IN UserId INT, IN InsertedUserID INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'PURCHASE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.PackageMaster p WHERE p.PackageMasterId = PackageId AND p.IsActive = 1 AND p.IsFinalize = 1) THEN
      SET Rcode = 0, Rmessage = 'Package not available';
    ELSEIF EXISTS (SELECT 1 FROM dbo.UserPackage u WHERE u.UserId = UserId AND u.PackageId = PackageId AND u.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Package already purchased';
    ELSE
      INSERT INTO dbo.UserPackage (UserId, PackageId, StartDate, ExpireDate, InsertedUserID, IPAddress)
      SELECT UserId, p.PackageMasterId, CURDATE(), CURDATE() + INTERVAL p.ValidityInDays DAY, InsertedUserID, IPAddress
        FROM dbo.PackageMaster p WHERE p.PackageMasterId = PackageId;
      SET Rcode = 1, Rmessage = 'Package purchased successfully';
    END IF;
  ELSEIF Action = 'DROP' THEN
    UPDATE dbo.UserPackage u SET u.IsActive = 0 WHERE u.UserId = UserId AND u.PackageId = PackageId AND u.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Package dropped successfully', 'Package not purchased');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

DELIMITER ;

-- ===== Logins =====
-- AppAccessTypeId of the logins made here: 3 a student (SP_StudentSignUp), 6 an app user
-- (SP_UserSignUp); the other types come with the staff and parent logins.
DELIMITER //

-- The three result sets of a login (used by UserValidate, UserValidateForGreetingApp,
-- UserValidate_2FA): the login, the branches of its school, the access types of its user name.
CREATE OR REPLACE PROCEDURE dbo.LoginResult(IN vAppAccessId INT)
BEGIN
  SELECT a.AppAccessId, a.AppAccessDisplayName, IFNULL(a.AppAccessTypeId, 0) AS AppAccessType, IFNULL(a.BrId, 0) AS BRID,
         a.LoginImage, a.HaveStudy, a.DashboardURL, IFNULL(b.SchoolId, 0) AS SchoolId, IFNULL(a.BrId, 0) AS BranchId,
         sc.SchoolName, IFNULL(a.StudentId, 0) AS StudentId, a.IsSmsOTP, a.Is2FA
    FROM dbo.AppAccess a
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = a.BrId
    LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = b.SchoolId
   WHERE a.AppAccessId = vAppAccessId;
  SELECT b2.BranchId, b2.BranchName
    FROM dbo.AppAccess a
    JOIN dbo.BranchMaster b ON b.BranchId = a.BrId
    JOIN dbo.BranchMaster b2 ON b2.BranchId = b.BranchId OR (b.SchoolId IS NOT NULL AND b2.SchoolId = b.SchoolId)
   WHERE a.AppAccessId = vAppAccessId
   ORDER BY b2.BranchId;
  SELECT DISTINCT a2.AppAccessTypeId AS AppAccessType
    FROM dbo.AppAccess a JOIN dbo.AppAccess a2 ON a2.UserName = a.UserName AND a2.IsActive = 1 AND a2.BrId <=> a.BrId
   WHERE a.AppAccessId = vAppAccessId AND a2.AppAccessTypeId IS NOT NULL
   ORDER BY 1;
END //

-- The active login of UserName/Password in the school or branch of CompanyCode (a login without
-- a branch when CompanyCode is empty); NULL when there is none.
CREATE OR REPLACE FUNCTION dbo.FindLogin(CompanyCode VARCHAR(50), UserName VARCHAR(200), Password VARCHAR(200)) RETURNS INT
  RETURN (SELECT a.AppAccessId FROM dbo.AppAccess a
            LEFT JOIN dbo.BranchMaster b ON b.BranchId = a.BrId
            LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = b.SchoolId
           WHERE a.UserName = UserName AND a.Password = Password AND a.IsActive = 1
             AND ((IFNULL(CompanyCode, '') = '' AND a.BrId IS NULL) OR b.CompanyCode = CompanyCode OR b.BranchCode = CompanyCode
                  OR sc.SchoolCode = CompanyCode)
           ORDER BY a.AppAccessId LIMIT 1) //

CREATE OR REPLACE PROCEDURE dbo.UserValidate(
  IN CompanyCode VARCHAR(50), IN UserName VARCHAR(200), IN Password VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT dbo.FindLogin(CompanyCode, UserName, Password);
  SET Rcode = IF(vId IS NULL, 0, 1), Rmessage = IF(vId IS NULL, 'Invalid user name or password', 'Login successful');
  CALL dbo.LoginResult(vId);
END //

-- As UserValidate, for the greeting app: staff and admin logins only (no student or app user).
CREATE OR REPLACE PROCEDURE dbo.UserValidateForGreetingApp(
  IN CompanyCode VARCHAR(50), IN UserName VARCHAR(200), IN Password VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT dbo.FindLogin(CompanyCode, UserName, Password);
  IF vId IS NOT NULL AND (SELECT a.AppAccessTypeId FROM dbo.AppAccess a WHERE a.AppAccessId = vId) IN (3, 6) THEN
    SET vId = NULL;
  END IF;
  SET Rcode = IF(vId IS NULL, 0, 1), Rmessage = IF(vId IS NULL, 'Invalid user name or password', 'Login successful');
  CALL dbo.LoginResult(vId);
END //

-- As UserValidate, and records the attempt (IpAddress, DeviceDetails) in dbo.LoginHistory; the
-- device is kept on the login for auto login. A login with Is2FA gets a new six-digit LoginOTP
-- that VerifyOTP checks.
CREATE OR REPLACE PROCEDURE dbo.UserValidate_2FA(
  IN CompanyCode VARCHAR(50), IN UserName VARCHAR(200), IN Password VARCHAR(200), IN IpAddress VARCHAR(50),
  IN DeviceDetails VARCHAR(500), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT dbo.FindLogin(CompanyCode, UserName, Password);
  INSERT INTO dbo.LoginHistory (AppAccessId, UserName, IpAddress, DeviceDetails, IsSuccess)
  VALUES (vId, UserName, IpAddress, DeviceDetails, vId IS NOT NULL);
  IF vId IS NOT NULL THEN
    UPDATE dbo.AppAccess a
       SET a.DeviceId = IFNULL(NULLIF(DeviceDetails, ''), a.DeviceId),
           a.LoginOTP = IF(a.Is2FA = 1, LPAD(FLOOR(RAND() * 1000000), 6, '0'), a.LoginOTP),
           a.OTPDateTime = IF(a.Is2FA = 1, NOW(), a.OTPDateTime)
     WHERE a.AppAccessId = vId;
  END IF;
  SET Rcode = IF(vId IS NULL, 0, 1), Rmessage = IF(vId IS NULL, 'Invalid user name or password', 'Login successful');
  CALL dbo.LoginResult(vId);
END //

-- Rcode 1 when OTP is the login's current OTP (given in the last 10 minutes); it is then used up.
CREATE OR REPLACE PROCEDURE dbo.VerifyOTP(IN OTP VARCHAR(10), IN AppaccessId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.AppAccess a SET a.LoginOTP = NULL
   WHERE a.AppAccessId = AppaccessId AND a.LoginOTP = OTP AND IFNULL(OTP, '') <> '' AND a.OTPDateTime >= NOW() - INTERVAL 10 MINUTE;
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'OTP verified', 'Invalid or expired OTP');
END //

-- Action: GET lists the staff logins of SchoolId's branches that hold an unused OTP, newest first.
CREATE OR REPLACE PROCEDURE examptc.GetLoginOTPforStaff(IN Action VARCHAR(20), IN SchoolId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = IF(Action = 'GET', 1, 0), Rmessage = IF(Action = 'GET', 'Success', 'Unknown action');
  SELECT DATE_FORMAT(a.OTPDateTime, '%d-%m-%Y %H:%i') AS DateTime, a.UserName, s.StaffName, s.StaffMasterId AS StaffId,
         s.MobileNo1, s.ImagePath, a.LoginOTP AS OTP
    FROM dbo.AppAccess a
    JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId
    JOIN dbo.BranchMaster b ON b.BranchId = a.BrId
   WHERE Action = 'GET' AND b.SchoolId = SchoolId AND a.LoginOTP IS NOT NULL
   ORDER BY a.OTPDateTime DESC;
END //

CREATE OR REPLACE PROCEDURE dbo.SP_ChangePassword(
  IN AppAccessId VARCHAR(20), IN OldPassword VARCHAR(200), IN NewPassword VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(NewPassword, '') = '' THEN
    SET Rcode = 0, Rmessage = 'New password is required';
  ELSE
    UPDATE dbo.AppAccess a SET a.Password = NewPassword WHERE a.AppAccessId = AppAccessId AND a.Password = OldPassword;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Password changed successfully', 'Old password is wrong');
  END IF;
END //

-- Sets the password of AppAccessId (after the OTP check of the app).
CREATE OR REPLACE PROCEDURE dbo.SP_ChangePasswordByOTP(
  IN AppAccessId VARCHAR(20), IN NewPassword VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(NewPassword, '') = '' THEN
    SET Rcode = 0, Rmessage = 'New password is required';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.AppAccess a WHERE a.AppAccessId = AppAccessId AND a.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Login not found';
  ELSE
    UPDATE dbo.AppAccess a SET a.Password = NewPassword WHERE a.AppAccessId = AppAccessId;
    SET Rcode = 1, Rmessage = 'Password changed successfully';
  END IF;
END //

-- Rcode 1 when an active login has Email.
CREATE OR REPLACE PROCEDURE dbo.SP_IsValidEmail(IN Email VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = IF(IFNULL(Email, '') <> '' AND EXISTS (SELECT 1 FROM dbo.AppAccess a WHERE a.EmailId = Email AND a.IsActive = 1), 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Valid email', 'Email not registered');
END //

-- The active logins of UserName; MobileNo returns the mobile number of the first.
CREATE OR REPLACE PROCEDURE dbo.SP_CheckUserName(
  IN UserName VARCHAR(200), INOUT MobileNo VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET MobileNo = (SELECT a.MobileNo FROM dbo.AppAccess a WHERE a.UserName = UserName AND a.IsActive = 1 ORDER BY a.AppAccessId LIMIT 1);
  SET Rcode = IF(EXISTS (SELECT 1 FROM dbo.AppAccess a WHERE a.UserName = UserName AND a.IsActive = 1), 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Valid user name', 'User name not found');
  SELECT a.AppAccessId, a.UserName, a.MobileNo FROM dbo.AppAccess a WHERE a.UserName = UserName AND a.IsActive = 1 ORDER BY a.AppAccessId;
END //

-- Makes the login of the student with EnrollmentNo (user name EnrollmentNo) once.
CREATE OR REPLACE PROCEDURE dbo.SP_StudentSignUp(
  IN MachineId VARCHAR(100), IN EnrollmentNo VARCHAR(50), IN Password VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vStudentId INT DEFAULT (SELECT s.StudentMasterId FROM dbo.StudentMaster s
                                   WHERE s.EnrollmentNo = EnrollmentNo AND s.IsActive = 1 ORDER BY s.StudentMasterId LIMIT 1);
  IF IFNULL(EnrollmentNo, '') = '' OR vStudentId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Enrollment number not found';
  ELSEIF IFNULL(Password, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Password is required';
  ELSEIF EXISTS (SELECT 1 FROM dbo.AppAccess a WHERE a.StudentId = vStudentId AND a.AppAccessTypeId = 3 AND a.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Student already signed up';
  ELSE
    INSERT INTO dbo.AppAccess (AppAccessDisplayName, UserName, Password, AppAccessTypeId, BrId, StudentId, MobileNo, EmailId, MachineId)
    SELECT s.StudentName, EnrollmentNo, Password, 3, s.BranchId, s.StudentMasterId, s.MobileNo1, s.EmailId, MachineId
      FROM dbo.StudentMaster s WHERE s.StudentMasterId = vStudentId;
    SET Rcode = 1, Rmessage = 'Signed up successfully';
  END IF;
END //

-- Adds (UserId 0) an app user with a login (user name MobileNo1, which must be new) or updates
-- user UserId and its login; returns the login.
CREATE OR REPLACE PROCEDURE dbo.SP_UserSignUp(
  IN MachineId VARCHAR(100), INOUT UserId INT, IN Name VARCHAR(200), IN Password VARCHAR(200), IN GenderId VARCHAR(10),
  IN CityId VARCHAR(10), IN MobileNo1 VARCHAR(20), IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500), IN DOB VARCHAR(30),
  IN Pincode VARCHAR(10), IN EmailId VARCHAR(200), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(Name), '') = '' OR IFNULL(MobileNo1, '') = '' OR IFNULL(Password, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Name, mobile number and password are required';
  ELSEIF EXISTS (SELECT 1 FROM dbo.AppAccess a WHERE a.UserName = MobileNo1 AND a.IsActive = 1 AND (IFNULL(UserId, 0) = 0 OR NOT (a.UserId <=> UserId))) THEN
    SET Rcode = 0, Rmessage = 'Mobile number already registered';
  ELSEIF IFNULL(UserId, 0) = 0 THEN
    INSERT INTO dbo.UserMaster (BranchId, UserName, MachineId, GenderId, CityId, MobileNo1, EmailId, AddressLine1, AddressLine2, DOB,
                                Pincode, InsertedUserID, IPAddress)
    VALUES (0, Name, MachineId, NULLIF(GenderId, ''), NULLIF(CityId, ''), MobileNo1, EmailId, AddressLine1, AddressLine2, NULLIF(DOB, ''),
            Pincode, NULLIF(InsertedUserID, ''), IPAddress);
    SET UserId = LAST_INSERT_ID();
    INSERT INTO dbo.AppAccess (AppAccessDisplayName, UserName, Password, AppAccessTypeId, UserId, MobileNo, EmailId, MachineId)
    VALUES (Name, MobileNo1, Password, 6, UserId, MobileNo1, EmailId, MachineId);
    SET Rcode = 1, Rmessage = 'Signed up successfully';
  ELSEIF EXISTS (SELECT 1 FROM dbo.UserMaster u WHERE u.UserId = UserId) THEN
    UPDATE dbo.UserMaster u SET u.UserName = Name, u.MachineId = MachineId, u.GenderId = NULLIF(GenderId, ''), u.CityId = NULLIF(CityId, ''),
           u.MobileNo1 = MobileNo1, u.EmailId = EmailId, u.AddressLine1 = AddressLine1, u.AddressLine2 = AddressLine2,
           u.DOB = NULLIF(DOB, ''), u.Pincode = Pincode, u.IPAddress = IPAddress
     WHERE u.UserId = UserId;
    UPDATE dbo.AppAccess a SET a.AppAccessDisplayName = Name, a.UserName = MobileNo1, a.Password = Password, a.MobileNo = MobileNo1,
           a.EmailId = EmailId, a.MachineId = MachineId
     WHERE a.UserId = UserId AND a.AppAccessTypeId = 6;
    SET Rcode = 1, Rmessage = 'Profile updated successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'User not found';
  END IF;
  SELECT a.AppAccessId, a.AppAccessDisplayName, a.AppAccessTypeId AS AppAccessType, IFNULL(a.BrId, 0) AS BRID, a.LoginImage, a.HaveStudy
    FROM dbo.AppAccess a WHERE Rcode = 1 AND a.UserId = UserId AND a.AppAccessTypeId = 6 AND a.IsActive = 1;
END //

-- The login last used on DeviceId (that login only when AccessId is given), to log in again.
CREATE OR REPLACE PROCEDURE dbo.sp_GetAutoLoginDetails(IN DeviceId VARCHAR(200), IN AccessId VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT a.DeviceId, a.AppAccessId AS AccessId, IFNULL(b.CompanyCode, IFNULL(sc.SchoolCode, b.BranchCode)) AS CompanyCode, a.UserName, a.Password
    FROM dbo.AppAccess a
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = a.BrId
    LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = b.SchoolId
   WHERE IFNULL(DeviceId, '') <> '' AND a.DeviceId = DeviceId AND a.IsActive = 1
     AND (IFNULL(AccessId, '') IN ('', '0') OR a.AppAccessId = AccessId);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No login on this device');
END //

DELIMITER ;

-- ===== Dashboards and menus =====
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS PermissionStudentImage TINYINT NOT NULL DEFAULT 0;

-- Menu categories (modules): the branch a module was made for (0: every branch), its place and state.
CREATE TABLE IF NOT EXISTS dbo.MenuCategory (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY,
  CategoryName VARCHAR(200) NOT NULL,
  CategoryIcon VARCHAR(200) NULL,
  BranchId INT NOT NULL DEFAULT 0,
  Priority INT NOT NULL DEFAULT 0,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- The menus, with their category, icons, app link and place, are dbo.MenuMaster (VALRIVEX-Staff-2.sql).

-- A menu given to an access type of a school, or to one staff member (StaffId).
CREATE TABLE IF NOT EXISTS dbo.MenuAssign (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MenuId INT NOT NULL,
  SchoolId INT NOT NULL DEFAULT 0,
  AppAccessTypeID INT NULL,
  StaffId INT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- School news shown on the dashboard of a branch (one current message a branch).
CREATE TABLE IF NOT EXISTS dbo.SchoolNews (
  NewsId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Message VARCHAR(2000) NOT NULL,
  CreatedBy INT NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdateDate DATETIME NULL
);

-- Messages shown on every dashboard.
CREATE TABLE IF NOT EXISTS dbo.DashboardMessage (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Message VARCHAR(2000) NOT NULL,
  isActive TINYINT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //

-- The branches a dashboard covers: BranchId, or every branch of SchoolId when BranchId is 0.
CREATE OR REPLACE FUNCTION dbo.InDashboard(vBranchId INT, vSchoolId INT, vRowBranchId INT) RETURNS TINYINT
  RETURN IF(IFNULL(vBranchId, 0) > 0, vRowBranchId = vBranchId,
            vRowBranchId IN (SELECT b.BranchId FROM dbo.BranchMaster b WHERE b.SchoolId = vSchoolId)) //

-- Exam counts, exams waiting for approval (not Finalized) and expired exams (ended before today)
-- of the branches covered; vStaffId narrows them to the exams that staff member made.
CREATE OR REPLACE PROCEDURE dbo.ExamDashboard(IN vSchoolId INT, IN vBranchId INT, IN vStaffId INT)
BEGIN
  SELECT (SELECT COUNT(*) FROM dbo.ExamMaster e WHERE e.IsActive = 1 AND dbo.InDashboard(vBranchId, vSchoolId, e.BranchId)
            AND (IFNULL(vStaffId, 0) = 0 OR e.CreatedBy = vStaffId)) AS ExamCount,
         (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.IsActive = 1 AND dbo.InDashboard(vBranchId, vSchoolId, s.BranchId)) AS StudentCount;
  SELECT e.ExamId, e.ExamName, e.ExamCode, e.ExamStatus, c.ClassName AS ClassMasterName,
         sm.SubjectName, e.IsActive, e.ExamStartDate, e.ExamEndDate, e.ExamStartTime, e.ExamEndTime, e.Description,
         e.FinalizeReason AS FinalizeRemarks
    FROM dbo.ExamMaster e
    LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = e.ClassSubjectId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId LEFT JOIN dbo.SubjectMaster sm ON sm.SubjectId = cs.SubjectId
   WHERE e.IsActive = 1 AND e.ExamStatus <> 'Finalized' AND dbo.InDashboard(vBranchId, vSchoolId, e.BranchId)
     AND (IFNULL(vStaffId, 0) = 0 OR e.CreatedBy = vStaffId)
   ORDER BY e.ExamStartDate;
  SELECT e.ExamId, e.ExamName, e.ExamCode, e.ExamStatus, c.ClassName AS ClassMasterName,
         sm.SubjectName, e.IsActive, e.ExamStartDate, e.ExamEndDate, e.ExamStartTime, e.ExamEndTime, e.Description
    FROM dbo.ExamMaster e
    LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = e.ClassSubjectId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId LEFT JOIN dbo.SubjectMaster sm ON sm.SubjectId = cs.SubjectId
   WHERE e.IsActive = 1 AND e.ExamEndDate < CURDATE() AND dbo.InDashboard(vBranchId, vSchoolId, e.BranchId)
     AND (IFNULL(vStaffId, 0) = 0 OR e.CreatedBy = vStaffId)
   ORDER BY e.ExamEndDate DESC;
END //

CREATE OR REPLACE PROCEDURE dbo.SP_BindAdminDashboard(IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL dbo.ExamDashboard(SchoolId, 0, 0);
END //

CREATE OR REPLACE PROCEDURE dbo.SP_BindBranchAdminDashboard(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = IF(EXISTS (SELECT 1 FROM dbo.BranchMaster b WHERE b.BranchId = BranchId), 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Success', 'Branch not found');
  CALL dbo.ExamDashboard(0, IFNULL(BranchId, -1), 0);
END //

-- The exams of the HOD StaffId, in the staff member's branch.
CREATE OR REPLACE PROCEDURE dbo.SP_BindHODDashboard(IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT DEFAULT (SELECT s.BranchId FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId);
  SET Rcode = IF(vBranchId IS NULL, 0, 1), Rmessage = IF(vBranchId IS NULL, 'Staff not found', 'Success');
  CALL dbo.ExamDashboard(0, IFNULL(vBranchId, -1), StaffId);
END //

-- A student's modules of the exams starting between fromdate and todate (all when empty):
-- questions, attempted (answered), skipped (answers left empty), status (Completed once the
-- module is submitted, Started while it is being taken, else Not Attempted).
CREATE OR REPLACE PROCEDURE dbo.usp_BindModuleStatus(
  IN StudentID INT, IN fromdate VARCHAR(20), IN todate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT e.ExamName, m.ModuleTitle, m.NoOfQuestion AS TotalCount,
         (SELECT COUNT(*) FROM dbo.StudentAnswer x WHERE x.ModuleId = m.ModuleId AND x.StudentId = s.StudentMasterId
             AND IFNULL(x.SelectedAnswer, '') <> '') AS TotalAttempted,
         (SELECT COUNT(*) FROM dbo.StudentAnswer x WHERE x.ModuleId = m.ModuleId AND x.StudentId = s.StudentMasterId
             AND IFNULL(x.SelectedAnswer, '') = '') AS Skipped,
         CASE WHEN a.IsCompleted = 1 THEN 'Completed' WHEN a.AutoId IS NOT NULL THEN 'Started' ELSE 'Not Attempted' END AS ModuleStatus,
         DATE_FORMAT(e.ExamStartDate, '%d-%m-%Y') AS ExamStartDate, e.ExamStartTime, sm.SubjectName
    FROM dbo.StudentMaster s
    JOIN dbo.ExamMaster e ON e.BranchId = s.BranchId AND e.IsActive = 1
    LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = e.ClassSubjectId
    JOIN dbo.ModuleMaster m ON m.ExamId = e.ExamId AND m.IsActive = 1
    LEFT JOIN dbo.SubjectMaster sm ON sm.SubjectId = cs.SubjectId
    LEFT JOIN dbo.StudentModuleAttempt a ON a.StudentId = s.StudentMasterId AND a.ModuleId = m.ModuleId
   WHERE s.StudentMasterId = StudentID AND (cs.ClassId IS NULL OR cs.ClassId = s.ClassId)
     AND (IFNULL(fromdate, '') = '' OR e.ExamStartDate >= fromdate) AND (IFNULL(todate, '') = '' OR e.ExamStartDate <= todate)
   ORDER BY e.ExamStartDate, m.ModuleId;
END //

-- Menus: the active menus assigned to access type vType of school vSchoolId (or to staff vStaffId),
-- their categories, the top menus among them.
CREATE OR REPLACE PROCEDURE dbo.MenuResult(IN vType INT, IN vSchoolId INT, IN vStaffId INT, IN vTop TINYINT)
BEGIN
  SELECT m.MenuId, m.MenuUrl AS URL, m.MenuName, m.CategoryId, m.MenuIcon, m.AppURL, m.MenuAppIcon, 0 AS Count
    FROM dbo.MenuMaster m
   WHERE m.IsActive = 1 AND EXISTS (SELECT 1 FROM dbo.MenuAssign a WHERE a.MenuId = m.MenuId AND a.IsActive = 1
         AND ((IFNULL(vStaffId, 0) > 0 AND a.StaffId = vStaffId) OR (IFNULL(vStaffId, 0) = 0 AND a.AppAccessTypeID = vType AND a.SchoolId = IFNULL(vSchoolId, 0))))
   ORDER BY m.CategoryId, m.Priority, m.MenuId;
  SELECT DISTINCT c.CategoryId, c.CategoryName, c.CategoryIcon
    FROM dbo.MenuCategory c JOIN dbo.MenuMaster m ON m.CategoryId = c.CategoryId AND m.IsActive = 1
    JOIN dbo.MenuAssign a ON a.MenuId = m.MenuId AND a.IsActive = 1
   WHERE (IFNULL(vStaffId, 0) > 0 AND a.StaffId = vStaffId) OR (IFNULL(vStaffId, 0) = 0 AND a.AppAccessTypeID = vType AND a.SchoolId = IFNULL(vSchoolId, 0))
   ORDER BY c.CategoryId;
  IF vTop = 1 THEN
    SELECT m.MenuId, m.MenuUrl AS URL, m.MenuName, m.CategoryId, m.MenuIcon, m.AppURL, m.MenuAppIcon
      FROM dbo.MenuMaster m
     WHERE m.IsActive = 1 AND m.IsTopMenu = 1 AND EXISTS (SELECT 1 FROM dbo.MenuAssign a WHERE a.MenuId = m.MenuId AND a.IsActive = 1
           AND a.AppAccessTypeID = vType AND a.SchoolId = IFNULL(vSchoolId, 0))
     ORDER BY m.Priority, m.MenuId;
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.usp_BindMenu(IN AppAccessTypeID INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL dbo.MenuResult(AppAccessTypeID, SchoolId, 0, 1);
END //

CREATE OR REPLACE PROCEDURE dbo.usp_BindMenuV2(
  IN AppAccessTypeID INT, IN SchoolId INT, IN BranchId INT, IN StaffId INT, IN AppAccessId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL dbo.MenuResult(AppAccessTypeID, SchoolId, 0, 0);
END //

-- Only the menu list of access type AppAccessTypeID of SchoolId.
CREATE OR REPLACE PROCEDURE dbo.BindOnlyAssignedMenus(IN AppAccessTypeID INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT m.MenuId, m.MenuUrl AS URL, m.MenuName, m.CategoryId, m.MenuIcon, m.AppURL, m.MenuAppIcon
    FROM dbo.MenuMaster m
   WHERE m.IsActive = 1 AND EXISTS (SELECT 1 FROM dbo.MenuAssign a WHERE a.MenuId = m.MenuId AND a.IsActive = 1
         AND a.AppAccessTypeID = AppAccessTypeID AND a.SchoolId = IFNULL(SchoolId, 0))
   ORDER BY m.CategoryId, m.Priority, m.MenuId;
END //

-- Action: GET lists the menus given to StaffId, UNASSIGNED the school's active menus not given to
-- StaffId; each with the categories of its menus.
CREATE OR REPLACE PROCEDURE dbo.usp_BindMenuStaffWise(IN StaffId INT, IN Action VARCHAR(20), IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'UNASSIGNED' THEN
    SELECT m.MenuUrl AS URL, m.MenuId, m.MenuName, m.CategoryId, m.MenuIcon, m.AppURL, m.MenuAppIcon
      FROM dbo.MenuMaster m
     WHERE m.IsActive = 1 AND NOT EXISTS (SELECT 1 FROM dbo.MenuAssign a WHERE a.MenuId = m.MenuId AND a.StaffId = StaffId AND a.IsActive = 1)
     ORDER BY m.CategoryId, m.Priority, m.MenuId;
    SELECT DISTINCT c.CategoryId, c.CategoryName, c.CategoryIcon FROM dbo.MenuCategory c
      JOIN dbo.MenuMaster m ON m.CategoryId = c.CategoryId AND m.IsActive = 1
     WHERE NOT EXISTS (SELECT 1 FROM dbo.MenuAssign a WHERE a.MenuId = m.MenuId AND a.StaffId = StaffId AND a.IsActive = 1)
     ORDER BY c.CategoryId;
  ELSE
    CALL dbo.MenuResult(0, SchoolId, IFNULL(NULLIF(StaffId, 0), -1), 0);
  END IF;
END //

-- The parents' app: the menus of AppAccessTypeID of SchoolId, categories, top menus, the
-- advertisements running today for BranchId, and whether parents may change the student image.
CREATE OR REPLACE PROCEDURE dbo.BindMenuUserWiseOfParentsApp(
  IN AppAccessTypeID INT, IN SchoolId INT, IN BranchId INT, IN AppAccessId INT, IN ParentId INT, IN StudentId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL dbo.MenuResult(AppAccessTypeID, SchoolId, 0, 1);
  SELECT aa.AssignId AS Id, ad.ImagePath, ad.Link AS Url, aa.BranchId
    FROM bizz.AssignedAdvertisement aa JOIN bizz.Advertisement ad ON ad.AdvId = aa.AdvId AND ad.IsActive = 1
   WHERE aa.BranchId = BranchId AND aa.IsActive = 1
     AND (aa.StartDate IS NULL OR aa.StartDate <= CURDATE()) AND (aa.EndDate IS NULL OR aa.EndDate >= CURDATE())
   ORDER BY aa.Position, aa.AssignId;
  SELECT IFNULL((SELECT b.PermissionStudentImage FROM dbo.BranchMaster b WHERE b.BranchId = BranchId), 0) AS permissionStudentImage;
END //

CREATE OR REPLACE PROCEDURE dbo.BindMenuUserWiseOfCalmelia(
  IN AppAccessTypeID INT, IN SchoolId INT, IN BranchId INT, IN AppAccessId INT, IN ParentId INT, IN StudentId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.BindMenuUserWiseOfParentsApp(AppAccessTypeID, SchoolId, BranchId, AppAccessId, ParentId, StudentId, Rcode, Rmessage);
END //

-- Month-wise fee collected (fee.FeeReceipt) in the branches covered, of ClassId's students when
-- ClassId is given, for the last twelve months.
CREATE OR REPLACE PROCEDURE dbo.FeeCollectionChart2(IN SchoolId INT, IN BranchId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT DATE_FORMAT(r.ReceiptDate, '%b-%Y') AS Month, CAST(SUM(r.Amount) AS SIGNED) AS Fee
    FROM fee.FeeReceipt r JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
   WHERE r.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, r.BranchId) AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
     AND r.ReceiptDate >= DATE_FORMAT(CURDATE() - INTERVAL 11 MONTH, '%Y-%m-01')
   GROUP BY DATE_FORMAT(r.ReceiptDate, '%Y-%m'), DATE_FORMAT(r.ReceiptDate, '%b-%Y')
   ORDER BY DATE_FORMAT(r.ReceiptDate, '%Y-%m');
END //

-- The counters of the branch (or school) dashboard for today, the dashboard messages, the fee
-- chart and the receipt counts. The day's fee is split by the receipts' PaymentMode (Cheque and
-- DD, Cash, Online: any other mode); enquiries are those dated today, buses the active vehicles,
-- concessions the students holding one (TodayConcession: given today), visitors today's visits
-- (complete: the visitor is out). Figures with no table here (meals, transport fee, balance,
-- expenses, other income, drivers, complaints, updated receipts) count 0.
CREATE OR REPLACE PROCEDURE dbo.DeshboardShowRecord(IN SchoolId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS TotalStudent,
    (SELECT IFNULL(SUM(a.Absent), 0) FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS TotalAbsent,
    (SELECT IFNULL(SUM(a.Persent), 0) FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS TotalPresent,
    (SELECT IFNULL(SUM(a.`Leave`), 0) FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS TotalLeave,
    (SELECT IFNULL(SUM(a.GameLeave), 0) FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS GameLeave,
    (SELECT IFNULL(SUM(a.SummerVacation), 0) FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS SummerVacation,
    (SELECT IFNULL(SUM(a.Holiday), 0) FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS Holiday,
    (SELECT COUNT(*) FROM dbo.StaffMaster s WHERE s.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS TotalTeacher,
    (SELECT IFNULL(SUM(a.Absent), 0) FROM dbo.StaffAttendance a WHERE a.IsHostel = 0 AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS StaffTotalAbsent,
    (SELECT IFNULL(SUM(a.Present), 0) FROM dbo.StaffAttendance a WHERE a.IsHostel = 0 AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS StaffTotalPresent,
    (SELECT IFNULL(SUM(a.`Leave`), 0) FROM dbo.StaffAttendance a WHERE a.IsHostel = 0 AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS StaffTotalLeave,
    (SELECT IFNULL(SUM(a.GameLeave), 0) FROM dbo.StaffAttendance a WHERE a.IsHostel = 0 AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS StaffGameLeave,
    (SELECT IFNULL(SUM(a.SummerVacation), 0) FROM dbo.StaffAttendance a WHERE a.IsHostel = 0 AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS StaffSummerVacation,
    (SELECT IFNULL(SUM(a.Holiday), 0) FROM dbo.StaffAttendance a WHERE a.IsHostel = 0 AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS StaffHoliday,
    (SELECT COUNT(*) FROM dbo.ClassMaster c WHERE c.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, c.BranchId)) AS TotalClass,
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.IsActive = 1 AND s.TransportId > 0 AND dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS TotalTransport,
    (SELECT COUNT(*) FROM dbo.StudentEnquiryMaster q WHERE q.IsActive = 1 AND q.EnquiryDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, q.BranchId)) AS TodayEnquiries,
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE dbo.InDashboard(BranchId, SchoolId, s.BranchId) AND DATE(s.InsertedOn) = CURDATE()) AS TodayRegistration,
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE dbo.InDashboard(BranchId, SchoolId, s.BranchId) AND s.AdmissionDate = CURDATE()) AS TodayAdmission,
    (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND r.PaymentMode IN ('Cheque', 'DD') AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS Cheque, (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND r.PaymentMode = 'Cash' AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS Cash, (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND IFNULL(r.PaymentMode, '') NOT IN ('Cash', 'Cheque', 'DD') AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS Online,
    (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS TotalFee,
    0 AS Meal, 0 AS Transport, 0 AS Balance,
    (SELECT COUNT(*) FROM fee.StudentConcession c WHERE c.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, c.BranchId)) AS Concession,
    0 AS ExpenseCheque, 0 AS ExpenseCash, 0 AS ExpenseOnline, 0 AS ExpenseTotal,
    (SELECT COUNT(*) FROM transport.TransportMaster t WHERE t.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, t.BranchId)) AS TotalBus,
    0 AS TotalDriver, 0 AS TotalComplain,
    (SELECT COUNT(*) FROM hostel.BuildingMaster x WHERE dbo.InDashboard(BranchId, SchoolId, x.BranchId)) AS TotalBuilding,
    (SELECT COUNT(*) FROM hostel.BlockMaster x WHERE dbo.InDashboard(BranchId, SchoolId, x.BranchId)) AS TotalBlock,
    (SELECT COUNT(*) FROM hostel.FloorMaster x WHERE dbo.InDashboard(BranchId, SchoolId, x.BranchId)) AS TotalFloor,
    (SELECT COUNT(*) FROM hostel.RoomMaster x WHERE dbo.InDashboard(BranchId, SchoolId, x.BranchId)) AS TotalRoom,
    (SELECT COUNT(*) FROM hostel.BedMaster x WHERE x.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, x.BranchId)) AS TotalBed,
    (SELECT COUNT(*) FROM hostel.BedMaster x WHERE x.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, x.BranchId)
        AND NOT EXISTS (SELECT 1 FROM hostel.AssignBed ab WHERE ab.BedId = x.BedId AND ab.IsActive = 1)) AS TotalUnAssignBed,
    (SELECT COUNT(*) FROM hostel.AssignBed ab WHERE ab.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, ab.BranchId)) AS TotalAssignBed,
    (SELECT COUNT(DISTINCT ab.StudentId) FROM hostel.AssignBed ab WHERE ab.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, ab.BranchId)) AS TotalHostelStudent,
    (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND r.PaymentMode IN ('Cheque', 'DD') AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS NetCheque, (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND r.PaymentMode = 'Cash' AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS NetCash, (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND IFNULL(r.PaymentMode, '') NOT IN ('Cash', 'Cheque', 'DD') AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS NetOnline,
    (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS TotalNetCashOnline,
    0 AS OtherIncomeCheque, 0 AS OtherIncomeCash, 0 AS OtherIncomeOnline, 0 AS OtherIncomeTotal,
    (SELECT COUNT(*) FROM gatepass.tblAppointment v WHERE v.IsActive = 1 AND DATE(v.AppointmentDate) = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, v.BranchId)) AS DailyVisitorTotal,
    (SELECT COUNT(*) FROM gatepass.tblAppointment v WHERE v.IsActive = 1 AND DATE(v.AppointmentDate) = CURDATE() AND v.OutTime IS NOT NULL AND dbo.InDashboard(BranchId, SchoolId, v.BranchId)) AS DailyVisitorComplete,
    (SELECT COUNT(*) FROM gatepass.tblAppointment v WHERE v.IsActive = 1 AND DATE(v.AppointmentDate) = CURDATE() AND v.OutTime IS NULL AND dbo.InDashboard(BranchId, SchoolId, v.BranchId)) AS DailyVisitorIncomplete,
    (SELECT COUNT(*) FROM fee.StudentConcession c WHERE c.IsActive = 1 AND DATE(c.CreatedOn) = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, c.BranchId)) AS TodayConcession,
    (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() - INTERVAL 1 DAY AND r.PaymentMode IN ('Cheque', 'DD') AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS YesterdayCheque, (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() - INTERVAL 1 DAY AND r.PaymentMode = 'Cash' AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS YesterdayCash, (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() - INTERVAL 1 DAY AND IFNULL(r.PaymentMode, '') NOT IN ('Cash', 'Cheque', 'DD') AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS YesterdayOnline,
    (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() - INTERVAL 1 DAY AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS TotalYesterdayCashOnline;
  SELECT IF(m.isActive = 1, 'Active', 'Inactive') AS Status, 'Admin' AS AppAccessDisplayName, m.Message,
         DATE_FORMAT(m.CreatedOn, '%d-%m-%Y') AS sendDate
    FROM dbo.DashboardMessage m WHERE m.isActive = 1 ORDER BY m.Id DESC;
  SELECT DATE_FORMAT(r.ReceiptDate, '%b-%Y') AS Month, CAST(SUM(r.Amount) AS SIGNED) AS Fee
    FROM fee.FeeReceipt r
   WHERE r.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, r.BranchId) AND r.ReceiptDate >= DATE_FORMAT(CURDATE() - INTERVAL 11 MONTH, '%Y-%m-01')
   GROUP BY DATE_FORMAT(r.ReceiptDate, '%Y-%m'), DATE_FORMAT(r.ReceiptDate, '%b-%Y')
   ORDER BY DATE_FORMAT(r.ReceiptDate, '%Y-%m');
  SELECT COUNT(*) AS TotalCount, SUM(r.IsActive = 1 AND r.ReceiptDate = CURDATE()) AS SameDateReceipts,
         SUM(r.IsActive = 1 AND r.ReceiptDate > CURDATE()) AS AdvanceDateReceipt, SUM(r.IsActive = 0) AS CanceledReceipt,
         SUM(r.IsActive = 1 AND r.ReceiptDate < CURDATE()) AS BackDateReceipt, 0 AS UpdatedReceipt
    FROM fee.FeeReceipt r WHERE dbo.InDashboard(BranchId, SchoolId, r.BranchId);
END //

-- The director's counters (students by state, attendance today, staff, enquiries and admissions,
-- fee by payment mode, concessions, as on the branch dashboard), the fee chart and the dashboard
-- messages.
CREATE OR REPLACE PROCEDURE dbo.BindDirectorDeshboardRecord(IN SchoolId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS TotalStudent,
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS ActiveStudent,
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.IsActive = 0 AND dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS DeActiveStudent,
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.IsActive = 0 AND s.DeActiveStatus = 'SLC' AND dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS SLC,
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.IsActive = 0 AND s.DeActiveStatus = 'DropOut' AND dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS DropOut,
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.IsActive = 0 AND s.DeActiveStatus = 'DeRegistred' AND dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS DeRegistred,
    (SELECT IFNULL(SUM(a.Absent), 0) FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS TotalAbsent,
    (SELECT IFNULL(SUM(a.Persent), 0) FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS TotalPresent,
    (SELECT IFNULL(SUM(a.`Leave`), 0) FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS TotalLeave,
    (SELECT IFNULL(SUM(a.GameLeave), 0) FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS GameLeave,
    (SELECT IFNULL(SUM(a.SummerVacation), 0) FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS SummerVacation,
    (SELECT COUNT(*) FROM dbo.StaffMaster s WHERE dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS TotalTeacher,
    (SELECT COUNT(*) FROM dbo.StaffMaster s WHERE s.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS TotalStaffActive,
    (SELECT COUNT(*) FROM dbo.StaffMaster s WHERE s.IsActive = 0 AND dbo.InDashboard(BranchId, SchoolId, s.BranchId)) AS TotalStaffDeActive,
    (SELECT IFNULL(SUM(a.Absent), 0) FROM dbo.StaffAttendance a WHERE a.IsHostel = 0 AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS StaffTotalAbsent,
    (SELECT IFNULL(SUM(a.Present), 0) FROM dbo.StaffAttendance a WHERE a.IsHostel = 0 AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS StaffTotalPresent,
    (SELECT IFNULL(SUM(a.`Leave`), 0) FROM dbo.StaffAttendance a WHERE a.IsHostel = 0 AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS StaffTotalLeave,
    (SELECT IFNULL(SUM(a.GameLeave), 0) FROM dbo.StaffAttendance a WHERE a.IsHostel = 0 AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS StaffGameLeave,
    (SELECT IFNULL(SUM(a.SummerVacation), 0) FROM dbo.StaffAttendance a WHERE a.IsHostel = 0 AND a.AttendanceDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, a.BranchId)) AS StaffSummerVacation,
    (SELECT COUNT(*) FROM dbo.StudentEnquiryMaster q WHERE q.IsActive = 1 AND q.EnquiryDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, q.BranchId)) AS TodayEnquiries,
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE dbo.InDashboard(BranchId, SchoolId, s.BranchId) AND DATE(s.InsertedOn) = CURDATE()) AS TodayRegistration,
    (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE dbo.InDashboard(BranchId, SchoolId, s.BranchId) AND s.AdmissionDate = CURDATE()) AS TodayAdmission,
    (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND r.PaymentMode IN ('Cheque', 'DD') AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS Cheque, (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND r.PaymentMode = 'Cash' AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS Cash, (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND IFNULL(r.PaymentMode, '') NOT IN ('Cash', 'Cheque', 'DD') AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS Online,
    (SELECT IFNULL(SUM(r.Amount), 0) FROM fee.FeeReceipt r WHERE r.IsActive = 1 AND r.ReceiptDate = CURDATE() AND dbo.InDashboard(BranchId, SchoolId, r.BranchId)) AS TotalFee,
    0 AS Meal, 0 AS Transport, 0 AS Balance,
    (SELECT COUNT(*) FROM fee.StudentConcession c WHERE c.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, c.BranchId)) AS Concession;
  SELECT DATE_FORMAT(r.ReceiptDate, '%b-%Y') AS Month, CAST(SUM(r.Amount) AS SIGNED) AS Fee
    FROM fee.FeeReceipt r
   WHERE r.IsActive = 1 AND dbo.InDashboard(BranchId, SchoolId, r.BranchId) AND r.ReceiptDate >= DATE_FORMAT(CURDATE() - INTERVAL 11 MONTH, '%Y-%m-01')
   GROUP BY DATE_FORMAT(r.ReceiptDate, '%Y-%m'), DATE_FORMAT(r.ReceiptDate, '%b-%Y')
   ORDER BY DATE_FORMAT(r.ReceiptDate, '%Y-%m');
  SELECT IF(m.isActive = 1, 'Active', 'Inactive') AS Status, 'Admin' AS AppAccessDisplayName, m.Message,
         DATE_FORMAT(m.CreatedOn, '%d-%m-%Y') AS sendDate
    FROM dbo.DashboardMessage m WHERE m.isActive = 1 ORDER BY m.Id DESC;
END //

-- The operator's day in BranchId: class attendance marked or not per section, homework given
-- or not per section, today's student birthdays, today's staff birthdays.
CREATE OR REPLACE PROCEDURE dbo.SP_GetOperatorDashBord(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT IF(EXISTS (SELECT 1 FROM ralvinex.StudentAttendance a WHERE a.AttendanceType = 'Class' AND a.SectionId = se.SectionId
            AND a.AttendanceDate = CURDATE()), 'Marked', 'Not Marked') AS Status, c.ClassName, se.SectionName AS Section
    FROM dbo.ClassMaster c JOIN dbo.SectionMaster se ON se.ClassId = c.ClassId AND se.IsActive = 1
   WHERE c.BranchId = BranchId AND c.IsActive = 1
   ORDER BY c.ClassName, se.SectionName;
  SELECT IF(EXISTS (SELECT 1 FROM ralvinex.Homework h WHERE h.SectionId = se.SectionId AND DATE(h.CreatedOn) = CURDATE()),
            'Given', 'Not Given') AS Status, c.ClassName, se.SectionName AS Section
    FROM dbo.ClassMaster c JOIN dbo.SectionMaster se ON se.ClassId = c.ClassId AND se.IsActive = 1
   WHERE c.BranchId = BranchId AND c.IsActive = 1
   ORDER BY c.ClassName, se.SectionName;
  SELECT s.StudentName, s.FatherName, s.ImagePath, c.ClassName AS Class, se.SectionName, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB,
         s.AddressLine1, s.MotherJobName AS MotherJob, g.Gender, NULL AS FrameImage
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN dbo.GenderMaster g ON g.GenderId = s.GenderId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND MONTH(s.DOB) = MONTH(CURDATE()) AND DAY(s.DOB) = DAY(CURDATE())
   ORDER BY s.StudentName;
  SELECT s.StaffName, d.DesignationName, s.ImagePath, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, NULL AS FrameImage
    FROM dbo.StaffMaster s LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = s.DesignationId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND MONTH(s.DOB) = MONTH(CURDATE()) AND DAY(s.DOB) = DAY(CURDATE())
   ORDER BY s.StaffName;
END //

CREATE OR REPLACE PROCEDURE dbo.SP_GetOperatorDashBordV2(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SP_GetOperatorDashBord(BranchId, Rcode, Rmessage);
END //

-- With a Message, makes it the news of each branch of tpSchoolNews ([{BranchId}]) (replacing
-- the branch's earlier news); without one, only lists. Returns the news of those branches.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateNewsDashboard(IN CreatedBy INT, IN tpSchoolNews LONGTEXT, IN Message VARCHAR(2000), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Message IS NOT NULL THEN
    UPDATE dbo.SchoolNews n JOIN JSON_TABLE(tpSchoolNews, '$[*]' COLUMNS (BranchId INT PATH '$.BranchId')) t ON t.BranchId = n.BranchId
       SET n.Message = Message, n.CreatedBy = CreatedBy, n.UpdateDate = NOW();
    INSERT INTO dbo.SchoolNews (BranchId, Message, CreatedBy)
    SELECT DISTINCT t.BranchId, Message, CreatedBy FROM JSON_TABLE(tpSchoolNews, '$[*]' COLUMNS (BranchId INT PATH '$.BranchId')) t
     WHERE t.BranchId IS NOT NULL AND NOT EXISTS (SELECT 1 FROM dbo.SchoolNews n WHERE n.BranchId = t.BranchId);
    SET Rcode = 1, Rmessage = 'News saved successfully';
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT n.NewsId, n.Message, n.BranchId, DATE_FORMAT(n.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate,
         DATE_FORMAT(n.UpdateDate, '%d-%m-%Y %H:%i') AS UpdateDate
    FROM dbo.SchoolNews n JOIN JSON_TABLE(tpSchoolNews, '$[*]' COLUMNS (BranchId INT PATH '$.BranchId')) t ON t.BranchId = n.BranchId
   ORDER BY n.BranchId;
END //

-- Action: save adds Message, get lists the messages (newest first).
CREATE OR REPLACE PROCEDURE dbo.DashboardMessage(IN Action VARCHAR(20), IN Id VARCHAR(20), IN isActive VARCHAR(10), IN Message VARCHAR(2000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'save' THEN
    IF IFNULL(TRIM(Message), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Message is required';
    ELSE
      INSERT INTO dbo.DashboardMessage (Message, isActive) VALUES (Message, IFNULL(NULLIF(isActive, ''), 1));
      SET Rcode = 1, Rmessage = 'Message saved successfully';
    END IF;
  ELSEIF Action = 'get' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT m.Id, m.Message, m.isActive, DATE_FORMAT(m.CreatedOn, '%d-%m-%Y %H:%i') AS CreatedOn
    FROM dbo.DashboardMessage m ORDER BY m.Id DESC;
END //

DELIMITER ;

-- ===== I-cards =====
DELIMITER //

-- The branch part of an I-card (BranchId), with its current session.
CREATE OR REPLACE PROCEDURE icard.IcardBranch(IN vBranchId INT)
BEGIN
  SELECT b.BranchName, b.BranchCode, b.MobileNo1, b.MobileNo2, b.Pincode, b.AddressLine1, b.AddressLine2, b.SocityName,
         b.AffilatedBy, b.EmailId, b.WebsiteUrl, b.RegistrationNumber, b.WebURL, b.BranchLogo, b.LandlineNo,
         b.TeacherSignaturePath, b.AffiliationNo,
         (SELECT se.SessionName FROM dbo.SessionMaster se WHERE se.BranchId = b.BranchId AND se.IsActive = 1
           ORDER BY se.SessionId DESC LIMIT 1) AS Session
    FROM dbo.BranchMaster b WHERE b.BranchId = vBranchId;
END //

-- The student part of I-cards: the active students of vBranchId in vClassId/vSectionId (0: all),
-- or only vStudentId, or only the ids of the JSON list vIds ([{RowNo, StudentId}]) in its order.
CREATE OR REPLACE PROCEDURE icard.IcardStudents(IN vBranchId INT, IN vClassId INT, IN vSectionId INT, IN vStudentId INT, IN vIds LONGTEXT)
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MotherName, s.MobileNo1, s.MobileNo2, s.AddressLine1,
         s.AddressLine2, s.AdmissionNumber, s.ImagePath, s.RollNo, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, c.ClassName, se.SectionName,
         s.AadharNumber, s.BloodGroup, s.FatherImage, s.MotherImage, s.GuardianImage1, s.GuardianImage2, s.Guardian1Name,
         s.Guardian1Mobile, s.Guardian1Relation, s.Guardian2Name, s.Guardian2Mobile, s.Guardian2Relation, g.Gender, s.Village,
         r.RouteName AS Route, s.TransportId
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN dbo.GenderMaster g ON g.GenderId = s.GenderId
    LEFT JOIN transport.RouteMaster r ON r.RouteId = s.RouteId
    LEFT JOIN JSON_TABLE(IFNULL(vIds, '[]'), '$[*]' COLUMNS (RowNo INT PATH '$.RowNo', StudentId INT PATH '$.StudentId')) l ON l.StudentId = s.StudentMasterId
   WHERE s.BranchId = vBranchId AND s.IsActive = 1
     AND (IFNULL(vClassId, 0) = 0 OR s.ClassId = vClassId) AND (IFNULL(vSectionId, 0) = 0 OR s.SectionId = vSectionId)
     AND (IFNULL(vStudentId, 0) = 0 OR s.StudentMasterId = vStudentId)
     AND (vIds IS NULL OR l.StudentId IS NOT NULL)
   ORDER BY l.RowNo, c.ClassName, se.SectionName, s.StudentName;
END //

-- The staff part of I-cards: the active staff of vBranchId (only vStaffId, or staff category
-- vCategoryId, when given).
CREATE OR REPLACE PROCEDURE icard.IcardStaff(IN vBranchId INT, IN vStaffId INT, IN vCategoryId INT)
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, d.DesignationName, s.HusbandName, DATE_FORMAT(s.JoiningDate, '%d-%m-%Y') AS JoiningDate,
         s.FatherName, s.MotherName, s.MobileNo1, s.MobileNo2, s.AddressLine1, s.AddressLine2, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB,
         s.ImagePath, s.AadharNo, s.BloodGroup, s.StaffCode
    FROM dbo.StaffMaster s LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = s.DesignationId
   WHERE s.BranchId = vBranchId AND s.IsActive = 1
     AND (IFNULL(vStaffId, 0) = 0 OR s.StaffMasterId = vStaffId) AND (IFNULL(vCategoryId, 0) = 0 OR s.StaffCategoryId = vCategoryId)
   ORDER BY s.StaffName;
END //

CREATE OR REPLACE PROCEDURE usdormeno1.GetStudentIcardRecordCommon(IN SectionId INT, IN BranchId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL icard.IcardBranch(BranchId);
  CALL icard.IcardStudents(BranchId, ClassId, SectionId, 0, NULL);
END //

CREATE OR REPLACE PROCEDURE usdormeno1.GetStudentIcardRecordCommonDBC(IN SectionId INT, IN BranchId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL icard.IcardBranch(BranchId);
  CALL icard.IcardStudents(BranchId, ClassId, SectionId, 0, NULL);
END //

CREATE OR REPLACE PROCEDURE usdormeno1.GetSingleStudentIcardRecordCommon(
  IN SectionId INT, IN BranchId INT, IN ClassId INT, IN studentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = IF(EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = studentId AND s.BranchId = BranchId), 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Success', 'Student not found');
  CALL icard.IcardBranch(BranchId);
  CALL icard.IcardStudents(BranchId, 0, 0, IFNULL(NULLIF(studentId, 0), -1), NULL);
END //

CREATE OR REPLACE PROCEDURE usdormeno1.GetStudentIcardRecordCommonByStudentId(
  IN SectionId INT, IN BranchId INT, IN ClassId INT, IN studentId LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL icard.IcardBranch(BranchId);
  CALL icard.IcardStudents(BranchId, 0, 0, 0, IFNULL(studentId, '[]'));
END //

CREATE OR REPLACE PROCEDURE icard.GetStaffIcardRecordCommon(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL icard.IcardBranch(BranchId);
  CALL icard.IcardStaff(BranchId, 0, 0);
END //

CREATE OR REPLACE PROCEDURE icard.GetParticularStaffIcardRecordCommon(IN BranchId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = IF(EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId), 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Success', 'Staff not found');
  CALL icard.IcardBranch(BranchId);
  CALL icard.IcardStaff(BranchId, IFNULL(NULLIF(StaffId, 0), -1), 0);
END //

CREATE OR REPLACE PROCEDURE icard.GetStaffIcardRecordWithStaffID(IN BranchId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL icard.GetParticularStaffIcardRecordCommon(BranchId, StaffId, Rcode, Rmessage);
END //

-- The staff of StaffCategoryId (all when 0) of BranchId.
CREATE OR REPLACE PROCEDURE icard.GetStaffIcardRecordCommon_Gardatix2024(IN BranchId INT, IN StaffCategoryId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL icard.IcardBranch(BranchId);
  CALL icard.IcardStaff(BranchId, 0, StaffCategoryId);
END //

DELIMITER ;
