-- VALRIVEX staff: staff master and its lookups, app logins, periods, class/subject/section
-- assignment, staff attendance (manual, QR, biometric in/out, hostel), season timings,
-- ACR, appraisal forms, TDS declaration, appointment letters.
-- The staff row itself is dbo.StaffMaster of Common.sql; so are its categories, designations,
-- the periods, the subjects of a class, the staff attendance and the student marks
-- (ralvinex.StudentAttendance) that the biometric reports read.

-- A school (the branches' owner) with what the super admin keeps of it (SuperAdmin: its details,
-- admin login and state; CompanyMasterId / CompanyName / CompanyCode there).
CREATE TABLE IF NOT EXISTS dbo.SchoolMaster (
  SchoolId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolName VARCHAR(200) NOT NULL,
  SchoolCode VARCHAR(50) NULL,
  MobileNo VARCHAR(20) NULL,
  AdminImage VARCHAR(500) NULL,
  CompanyLogo VARCHAR(500) NULL,
  SchoolImg VARCHAR(500) NULL,
  Description TEXT NULL,
  Location VARCHAR(500) NULL,
  PermanentAddress VARCHAR(500) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  UserName VARCHAR(200) NULL,
  Password VARCHAR(200) NULL,
  LoginStatus INT NOT NULL DEFAULT 1,
  AppAccessDisplayName VARCHAR(200) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.GenderMaster (
  GenderId INT AUTO_INCREMENT PRIMARY KEY,
  Gender VARCHAR(50) NOT NULL
);
INSERT IGNORE INTO dbo.GenderMaster (GenderId, Gender) VALUES (1, 'Male'), (2, 'Female');

-- The branches a staff member works in.
CREATE TABLE IF NOT EXISTS dbo.StaffBranch (
  StaffBranchId INT AUTO_INCREMENT PRIMARY KEY,
  StaffId INT NOT NULL,
  BranchId INT NOT NULL
);

-- App access types (staff, parent, ...) and the dashboard page each opens on (SuperAdmin-1).
CREATE TABLE IF NOT EXISTS dbo.AppAccessTypeMaster (
  AppAccessTypeId INT AUTO_INCREMENT PRIMARY KEY,
  UserType VARCHAR(100) NOT NULL,
  DashboardURL VARCHAR(200) NULL
);

-- A staff member's app login (one row a branch and access type).
CREATE TABLE IF NOT EXISTS dbo.StaffAppAccess (
  AppAccessID INT AUTO_INCREMENT PRIMARY KEY,
  StaffMasterId INT NOT NULL,
  BrId INT NULL,
  AppAccessTypeId INT NULL,
  StaffCode VARCHAR(50) NULL,
  SchoolCode VARCHAR(50) NULL,
  UserName VARCHAR(200) NULL,
  Password VARCHAR(200) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IPAddress VARCHAR(50) NULL
);

-- A staff member's period: class section and class subject, on the days of TeacherTimeTableDay.
CREATE TABLE IF NOT EXISTS dbo.TeacherTimeTable (
  TeacherTimeTableId INT AUTO_INCREMENT PRIMARY KEY,
  StaffId INT NOT NULL,
  PeriodId INT NOT NULL,
  ClassSubjectId INT NOT NULL,
  ClassSectionId INT NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.TeacherTimeTableDay (
  TeacherTimeTableDayId INT AUTO_INCREMENT PRIMARY KEY,
  TeacherTimeTableId INT NOT NULL,
  DayCode INT NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.StaffClassSubjectAssignment (
  StaffClassSubjectAssignmentId INT AUTO_INCREMENT PRIMARY KEY,
  StaffId INT NOT NULL,
  ClassId INT NOT NULL,
  SubjectId INT NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.StaffSectionAssign (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StaffId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.StaffAttendanceQRCode (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  QRCode VARCHAR(200) NOT NULL,
  ValidDate DATE NOT NULL
);

-- School in/out times of a staff category between two dates.
CREATE TABLE IF NOT EXISTS dbo.SeasonMaster (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffcategoryId INT NOT NULL,
  SeasonName VARCHAR(100) NOT NULL,
  StartDate DATE NOT NULL,
  EndDate DATE NOT NULL,
  SchoolInTime VARCHAR(20) NULL,
  SchoolOutTime VARCHAR(20) NULL,
  LateIntime INT NOT NULL DEFAULT 0,
  EarlyOutTime INT NOT NULL DEFAULT 0,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  Uploaddate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.AnnualConfidentialReport (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StaffId INT NOT NULL, BranchId INT NOT NULL, Session VARCHAR(20) NOT NULL, noticerecieved VARCHAR(500) NULL,
  `6` TEXT NULL, `7` TEXT NULL, `8` TEXT NULL, `11` TEXT NULL, `12` TEXT NULL, `14_b` TEXT NULL, `15` TEXT NULL,
  `16` TEXT NULL, `17` TEXT NULL, `18` TEXT NULL, `19` TEXT NULL, `20` TEXT NULL, `21` TEXT NULL, `23` TEXT NULL,
  `24` TEXT NULL, `25` TEXT NULL, `26` TEXT NULL, `27` TEXT NULL, `28` TEXT NULL, `29` TEXT NULL, `30` TEXT NULL,
  `31` TEXT NULL, `32_a_1` TEXT NULL, `32_a_2` TEXT NULL, `32_b_3` TEXT NULL, `32_b_4` TEXT NULL, `32_b_5` TEXT NULL,
  `32_c_6` TEXT NULL, `32_c_7` TEXT NULL, `32_c_8` TEXT NULL, `33` TEXT NULL,
  CreatedBy INT NULL, Inserted DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.AnnualConfidentialReport13 (
  Id INT AUTO_INCREMENT PRIMARY KEY, StaffId INT NOT NULL, BranchId INT NOT NULL, Session VARCHAR(20) NOT NULL,
  Class VARCHAR(100) NULL, Subject VARCHAR(100) NULL, Periods_Per_Week VARCHAR(20) NULL
);

CREATE TABLE IF NOT EXISTS dbo.AnnualConfidentialReport22 (
  Id INT AUTO_INCREMENT PRIMARY KEY, StaffId INT NOT NULL, BranchId INT NOT NULL, Session VARCHAR(20) NOT NULL,
  Book_ArticalName VARCHAR(500) NULL, Author VARCHAR(200) NULL, Remarks VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS dbo.ACRQuestion14a (
  Id INT AUTO_INCREMENT PRIMARY KEY, StaffId INT NOT NULL, BranchId INT NOT NULL, ReportSession VARCHAR(20) NOT NULL,
  Session VARCHAR(20) NULL, Description VARCHAR(1000) NULL
);

CREATE TABLE IF NOT EXISTS dbo.AppraisalForm (
  Id INT AUTO_INCREMENT PRIMARY KEY, StaffId INT NOT NULL, BranchId INT NOT NULL, Session VARCHAR(20) NULL,
  FromMonth VARCHAR(20) NULL, ClassSubTaught VARCHAR(500) NULL, Punctuality VARCHAR(100) NULL, Planning VARCHAR(100) NULL,
  Effectiveness VARCHAR(100) NULL, Interest VARCHAR(100) NULL, HomeWork VARCHAR(100) NULL, ClassControl VARCHAR(100) NULL,
  RelationWithStudent VARCHAR(100) NULL, RelationWithStaff VARCHAR(100) NULL, RelationWithHead VARCHAR(100) NULL,
  Learning VARCHAR(100) NULL, AnyAdditionalDuty VARCHAR(100) NULL, IfYes VARCHAR(500) NULL, Webinar VARCHAR(500) NULL,
  Frequently VARCHAR(100) NULL, AnyOtherInfo VARCHAR(1000) NULL,
  CreatedBy INT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS examptc.AppraisalForm2023 (
  Id INT AUTO_INCREMENT PRIMARY KEY, StaffId INT NOT NULL, BranchId INT NOT NULL, FromMonth VARCHAR(20) NULL,
  Punctuality INT NULL, Confidence INT NULL, BodyLanguage INT NULL, AcademicResponsibility INT NULL, ExecutionofDuty INT NULL,
  CommunicationSkill INT NULL, Prepration INT NULL, ImplementationofLesson INT NULL, ClassRoomManagement INT NULL,
  StudentFeedback INT NULL, intrectionStudents INT NULL, interactionStaffMember INT NULL, InvolvementinSchool INT NULL,
  EvaluationWork INT NULL, AssigmentPrepration INT NULL, LibraryVist INT NULL,
  AdditionalDuty VARCHAR(500) NULL, SeminarAttended VARCHAR(500) NULL, ContributioninProject VARCHAR(500) NULL,
  OtherInfo VARCHAR(1000) NULL, ClassSubjectTaught VARCHAR(500) NULL,
  CreatedBy INT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS examptc.AppraisalForm2024 (
  Id INT AUTO_INCREMENT PRIMARY KEY, StaffId INT NOT NULL, BranchId INT NOT NULL, FromMonth VARCHAR(20) NULL,
  Punctuality VARCHAR(100) NULL, PlanningAndPreparation VARCHAR(100) NULL, Effectiveness VARCHAR(100) NULL,
  WorkInterest VARCHAR(100) NULL, HomeworkChecking VARCHAR(100) NULL, AnySpecialTask VARCHAR(500) NULL,
  SpecialAchievements VARCHAR(500) NULL, CoCurricularActivities VARCHAR(500) NULL, AdviceFromPrincipal VARCHAR(500) NULL,
  CheckedByPrincipal VARCHAR(100) NULL, ParentsComplaint VARCHAR(500) NULL, WorkshopsAndWebinars VARCHAR(500) NULL,
  ClassDiscipline VARCHAR(100) NULL, RelationWithStudents VARCHAR(100) NULL, RelationWithColleagues VARCHAR(100) NULL,
  LearningHabit VARCHAR(100) NULL, SpecifiedDutyAssigned VARCHAR(500) NULL, Results VARCHAR(500) NULL,
  CreatedBy INT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.StaffTDSDetails (
  TDSID INT AUTO_INCREMENT PRIMARY KEY, StaffId INT NOT NULL, BranchId INT NOT NULL, StaffName VARCHAR(200) NULL,
  Designation VARCHAR(100) NULL, DateOfJoining DATE NULL, C80 VARCHAR(50) NULL, D80 VARCHAR(50) NULL,
  E80 VARCHAR(50) NULL, TTA80 VARCHAR(50) NULL, Tentative VARCHAR(50) NULL, Declaration VARCHAR(500) NULL,
  Date DATE NULL, OldNewValue INT NULL, IpAddress VARCHAR(50) NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.StaffAppointmentLtr (
  Id INT AUTO_INCREMENT PRIMARY KEY, StaffId INT NOT NULL, BranchId INT NOT NULL, StaffName VARCHAR(200) NULL,
  Salary INT NULL, CurrentDate DATE NULL, FromDate DATE NULL, ToDate DATE NULL, ReportDate DATE NULL,
  CreatedBy INT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, IPAddress VARCHAR(50) NULL
);

-- A staff row with its lookups, as the staff lists read it.
CREATE OR REPLACE VIEW dbo.StaffDetail AS
SELECT s.StaffMasterId, s.BranchId, s.StaffName, s.IsActive, s.StaffCode, s.EmpId, s.StaffType, s.StaffCategoryId, s.DesignationId,
       s.GenderId, s.CityId, s.StateId, s.JoiningDate, s.ConfirmationDate, s.RelieveDate, s.DOB, s.FatherName, s.MotherName,
       s.HusbandName, s.FamilyId, s.Qualification, s.BloodGroup, s.MobileNo1, s.MobileNo2, s.EmergencyMobileNo, s.EmailId,
       s.AddressLine1, s.AddressLine2, s.ImagePath, s.AadharNo, s.AadharId, s.AadharPath, s.PanNo, s.PanId, s.PanPath,
       s.OtherDocument, s.OtherDocId, s.OtherDocPath, s.BankDetail, s.OtherDetails, s.AgreeTermConditions, s.RefferCode,
       s.DeleteAccountForGreetingApp, s.CreatedBy, s.CreatedOn, s.UpdatedBy, s.UpdatedOn, s.IPAddress, g.Gender, ct.CityName, st.StateMasterId, st.StateName, co.CountryMasterId, co.CountryName,
       c.StaffCategory, d.DesignationName,
       (SELECT COUNT(*) FROM dbo.StaffAppAccess a WHERE a.StaffMasterId = s.StaffMasterId AND a.IsActive = 1) AS HaveAppacces,
       (SELECT GROUP_CONCAT(DISTINCT cm.ClassName ORDER BY cm.ClassName) FROM dbo.StaffSectionAssign sa
          JOIN dbo.ClassMaster cm ON cm.ClassId = sa.ClassId WHERE sa.StaffId = s.StaffMasterId AND sa.IsActive = 1) AS AssigndClass,
       (SELECT GROUP_CONCAT(CONCAT(cm.ClassName, '-', sm.SectionName) ORDER BY cm.ClassName, sm.SectionName) FROM dbo.StaffSectionAssign sa
          JOIN dbo.ClassMaster cm ON cm.ClassId = sa.ClassId JOIN dbo.SectionMaster sm ON sm.SectionId = sa.SectionId
         WHERE sa.StaffId = s.StaffMasterId AND sa.IsActive = 1) AS AssigndSection,
       (SELECT GROUP_CONCAT(t.UserType ORDER BY t.UserType) FROM dbo.StaffAppAccess a
          JOIN dbo.AppAccessTypeMaster t ON t.AppAccessTypeId = a.AppAccessTypeId
         WHERE a.StaffMasterId = s.StaffMasterId AND a.IsActive = 1) AS AppAccessType
  FROM dbo.StaffMaster s
  LEFT JOIN dbo.GenderMaster g ON g.GenderId = s.GenderId
  LEFT JOIN dbo.CityMaster ct ON ct.CityId = s.CityId
  LEFT JOIN dbo.StateMaster st ON st.StateMasterId = IFNULL(s.StateId, ct.StateMasterId)
  LEFT JOIN dbo.CountryMaster co ON co.CountryMasterId = st.CountryMasterId
  LEFT JOIN dbo.StaffCategoryMaster c ON c.StaffCategoryId = s.StaffCategoryId
  LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = s.DesignationId;

DELIMITER //

-- Saves the branch links (BranchList: [{BranchId}]) and the app logins (AppAccessList:
-- [{BrId, AppAccessType, StaffCode, SchoolCode}]) of a staff member; a login that exists is kept.
CREATE OR REPLACE PROCEDURE dbo.SaveStaffBranchesAndLogins(IN vStaffId INT, IN BranchList LONGTEXT, IN AppAccessList LONGTEXT,
  IN vPassword VARCHAR(200), IN vCreatedBy INT, IN vIPAddress VARCHAR(50))
BEGIN
  IF BranchList IS NOT NULL AND JSON_LENGTH(BranchList) > 0 THEN
    DELETE FROM dbo.StaffBranch WHERE StaffId = vStaffId;
    INSERT INTO dbo.StaffBranch (StaffId, BranchId)
    SELECT DISTINCT vStaffId, b.BranchId FROM JSON_TABLE(BranchList, '$[*]' COLUMNS (BranchId INT PATH '$.BranchId')) b;
  END IF;
  IF AppAccessList IS NOT NULL THEN
    INSERT INTO dbo.StaffAppAccess (StaffMasterId, BrId, AppAccessTypeId, StaffCode, SchoolCode, UserName, Password, CreatedBy, IPAddress)
    SELECT vStaffId, l.BrId, l.AppAccessType, l.StaffCode, l.SchoolCode, CONCAT(IFNULL(l.SchoolCode, ''), IFNULL(l.StaffCode, '')),
           IFNULL(vPassword, (SELECT s.MobileNo1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = vStaffId)), vCreatedBy, vIPAddress
      FROM JSON_TABLE(AppAccessList, '$[*]' COLUMNS (BrId INT PATH '$.BrId', AppAccessType INT PATH '$.AppAccessType',
             StaffCode VARCHAR(50) PATH '$.StaffCode', SchoolCode VARCHAR(50) PATH '$.SchoolCode')) l
     WHERE NOT EXISTS (SELECT 1 FROM dbo.StaffAppAccess a WHERE a.StaffMasterId = vStaffId AND a.BrId <=> l.BrId
                         AND a.AppAccessTypeId <=> l.AppAccessType AND a.IsActive = 1);
  END IF;
END //

-- Adds (StaffId 0) or updates a staff member. A name and a branch are required; a staff code
-- is unique in the branch. StaffId returns the id.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStaff(
  IN BranchList LONGTEXT, IN AppAccessList LONGTEXT, INOUT StaffId INT, IN StaffName VARCHAR(200), IN StaffCode VARCHAR(50),
  IN GenderId INT, IN CityId INT, IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20), IN AddressLine1 VARCHAR(500),
  IN AddressLine2 VARCHAR(500), IN ProfilePic VARCHAR(500), IN AadharNo VARCHAR(20), IN PanNo VARCHAR(20), IN AadharId VARCHAR(20),
  IN PanId VARCHAR(20), IN OtherId VARCHAR(20), IN AadharPath VARCHAR(500), IN PanPath VARCHAR(500), IN OtherDocPath VARCHAR(500),
  IN OtherDocumentName VARCHAR(200), IN ConfirmationDate VARCHAR(20), IN JoiningDate VARCHAR(20), IN DOB VARCHAR(20),
  IN BankDetail VARCHAR(500), IN EmergencyMobileNo VARCHAR(20), IN StaffCategoryId INT, IN DesignationId INT, IN StaffType VARCHAR(50),
  IN InsertedUserID INT, IN FatherName VARCHAR(200), IN MotherName VARCHAR(200), IN HusbandName VARCHAR(200), IN FamilyId VARCHAR(50),
  IN Qualification VARCHAR(200), IN EmailId VARCHAR(200), IN OtherDetails VARCHAR(1000), IN BloodGroup VARCHAR(20),
  IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SaveStaff(BranchList, AppAccessList, StaffId, NULL, StaffName, StaffCode, GenderId, CityId, NULL, MobileNo1, MobileNo2,
    AddressLine1, AddressLine2, ProfilePic, AadharNo, PanNo, AadharId, PanId, OtherId, AadharPath, PanPath, OtherDocPath,
    OtherDocumentName, ConfirmationDate, JoiningDate, DOB, BankDetail, EmergencyMobileNo, StaffCategoryId, DesignationId, StaffType,
    InsertedUserID, FatherName, MotherName, HusbandName, FamilyId, Qualification, EmailId, OtherDetails, BloodGroup, NULL, NULL,
    IPAddress, Rcode, Rmessage);
END //

-- As SP_AddUpdateStaff, with the login password, state, consent and referral code; AppAccessID
-- returns the staff member's first login.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStaffForGreetingApp(
  IN BranchList LONGTEXT, IN AppAccessList LONGTEXT, INOUT StaffId INT, IN Password VARCHAR(200), IN StaffName VARCHAR(200),
  IN StaffCode VARCHAR(50), IN GenderId INT, IN CityId INT, IN StateId INT, IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20),
  IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500), IN ProfilePic VARCHAR(500), IN AadharNo VARCHAR(20),
  INOUT AppAccessID INT, IN AgreeTermConditions INT, IN PanNo VARCHAR(20), IN AadharId VARCHAR(20), IN PanId VARCHAR(20),
  IN OtherId VARCHAR(20), IN AadharPath VARCHAR(500), IN PanPath VARCHAR(500), IN OtherDocPath VARCHAR(500),
  IN OtherDocumentName VARCHAR(200), IN ConfirmationDate VARCHAR(20), IN JoiningDate VARCHAR(20), IN DOB VARCHAR(20),
  IN BankDetail VARCHAR(500), IN EmergencyMobileNo VARCHAR(20), IN StaffCategoryId INT, IN DesignationId INT, IN StaffType VARCHAR(50),
  IN InsertedUserID INT, IN FatherName VARCHAR(200), IN MotherName VARCHAR(200), IN HusbandName VARCHAR(200), IN FamilyId VARCHAR(50),
  IN Qualification VARCHAR(200), IN EmailId VARCHAR(200), IN OtherDetails VARCHAR(1000), IN BloodGroup VARCHAR(20),
  IN IPAddress VARCHAR(50), IN RefferCode VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SaveStaff(BranchList, AppAccessList, StaffId, Password, StaffName, StaffCode, GenderId, CityId, StateId, MobileNo1, MobileNo2,
    AddressLine1, AddressLine2, ProfilePic, AadharNo, PanNo, AadharId, PanId, OtherId, AadharPath, PanPath, OtherDocPath,
    OtherDocumentName, ConfirmationDate, JoiningDate, DOB, BankDetail, EmergencyMobileNo, StaffCategoryId, DesignationId, StaffType,
    InsertedUserID, FatherName, MotherName, HusbandName, FamilyId, Qualification, EmailId, OtherDetails, BloodGroup,
    AgreeTermConditions, RefferCode, IPAddress, Rcode, Rmessage);
  SET AppAccessID = IF(Rcode = 1, IFNULL((SELECT MIN(a.AppAccessID) FROM dbo.StaffAppAccess a
                        WHERE a.StaffMasterId = StaffId AND a.IsActive = 1), 0), 0);
END //

CREATE OR REPLACE PROCEDURE dbo.SaveStaff(
  IN BranchList LONGTEXT, IN AppAccessList LONGTEXT, INOUT vStaffId INT, IN vPassword VARCHAR(200), IN vStaffName VARCHAR(200),
  IN vStaffCode VARCHAR(50), IN vGenderId INT, IN vCityId INT, IN vStateId INT, IN vMobileNo1 VARCHAR(20), IN vMobileNo2 VARCHAR(20),
  IN vAddressLine1 VARCHAR(500), IN vAddressLine2 VARCHAR(500), IN vProfilePic VARCHAR(500), IN vAadharNo VARCHAR(20),
  IN vPanNo VARCHAR(20), IN vAadharId VARCHAR(20), IN vPanId VARCHAR(20), IN vOtherId VARCHAR(20), IN vAadharPath VARCHAR(500),
  IN vPanPath VARCHAR(500), IN vOtherDocPath VARCHAR(500), IN vOtherDocumentName VARCHAR(200), IN vConfirmationDate VARCHAR(20),
  IN vJoiningDate VARCHAR(20), IN vDOB VARCHAR(20), IN vBankDetail VARCHAR(500), IN vEmergencyMobileNo VARCHAR(20),
  IN vStaffCategoryId INT, IN vDesignationId INT, IN vStaffType VARCHAR(50), IN vInsertedUserID INT, IN vFatherName VARCHAR(200),
  IN vMotherName VARCHAR(200), IN vHusbandName VARCHAR(200), IN vFamilyId VARCHAR(50), IN vQualification VARCHAR(200),
  IN vEmailId VARCHAR(200), IN vOtherDetails VARCHAR(1000), IN vBloodGroup VARCHAR(20), IN vAgreeTermConditions INT,
  IN vRefferCode VARCHAR(50), IN vIPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT DEFAULT NULL;
  IF BranchList IS NOT NULL THEN
    SELECT MIN(b.BranchId) INTO vBranchId FROM JSON_TABLE(BranchList, '$[*]' COLUMNS (BranchId INT PATH '$.BranchId')) b;
  END IF;
  SET vStaffId = IFNULL(vStaffId, 0);
  IF IFNULL(TRIM(vStaffName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Staff name is required';
  ELSEIF vStaffId = 0 AND vBranchId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Select a branch for the staff';
  ELSEIF vStaffId > 0 AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = vStaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF IFNULL(vStaffCode, '') <> '' AND EXISTS (SELECT 1 FROM dbo.StaffMaster s
          WHERE s.StaffCode = vStaffCode AND s.StaffMasterId <> vStaffId AND s.IsActive = 1
            AND s.BranchId = IFNULL(vBranchId, (SELECT x.BranchId FROM dbo.StaffMaster x WHERE x.StaffMasterId = vStaffId))) THEN
    SET Rcode = 0, Rmessage = 'Staff code already exists';
  ELSE
    IF vStaffId = 0 THEN
      INSERT INTO dbo.StaffMaster (BranchId, StaffName, StaffCode, CreatedBy, IPAddress) VALUES (vBranchId, vStaffName, vStaffCode, vInsertedUserID, vIPAddress);
      SET vStaffId = LAST_INSERT_ID(), Rmessage = 'Staff saved successfully';
    ELSE
      SET Rmessage = 'Staff updated successfully';
    END IF;
    UPDATE dbo.StaffMaster s
       SET s.BranchId = IFNULL(vBranchId, s.BranchId), s.StaffName = vStaffName, s.StaffCode = vStaffCode, s.GenderId = vGenderId,
           s.CityId = vCityId, s.StateId = IFNULL(vStateId, s.StateId), s.MobileNo1 = vMobileNo1, s.MobileNo2 = vMobileNo2,
           s.AddressLine1 = vAddressLine1, s.AddressLine2 = vAddressLine2, s.ImagePath = IFNULL(vProfilePic, s.ImagePath),
           s.AadharNo = vAadharNo, s.PanNo = vPanNo, s.AadharId = NULLIF(vAadharId, ''), s.PanId = NULLIF(vPanId, ''),
           s.OtherDocId = NULLIF(vOtherId, ''), s.AadharPath = IFNULL(vAadharPath, s.AadharPath), s.PanPath = IFNULL(vPanPath, s.PanPath),
           s.OtherDocPath = IFNULL(vOtherDocPath, s.OtherDocPath), s.OtherDocument = vOtherDocumentName,
           s.ConfirmationDate = vConfirmationDate, s.JoiningDate = vJoiningDate, s.DOB = vDOB, s.BankDetail = vBankDetail,
           s.EmergencyMobileNo = vEmergencyMobileNo, s.StaffCategoryId = vStaffCategoryId, s.DesignationId = vDesignationId,
           s.StaffType = vStaffType, s.FatherName = vFatherName, s.MotherName = vMotherName, s.HusbandName = vHusbandName,
           s.FamilyId = vFamilyId, s.Qualification = vQualification, s.EmailId = vEmailId, s.OtherDetails = vOtherDetails,
           s.BloodGroup = vBloodGroup, s.AgreeTermConditions = IFNULL(vAgreeTermConditions, s.AgreeTermConditions),
           s.RefferCode = IFNULL(vRefferCode, s.RefferCode), s.UpdatedBy = vInsertedUserID, s.UpdatedOn = NOW(), s.IPAddress = vIPAddress
     WHERE s.StaffMasterId = vStaffId;
    CALL dbo.SaveStaffBranchesAndLogins(vStaffId, BranchList, AppAccessList, vPassword, vInsertedUserID, vIPAddress);
    SET Rcode = 1;
  END IF;
END //

-- Action: GET lists the staff of BranchId (of the given IsActive state when one is sent; one
-- staff member with StaffId, one code with StaffCode); DELETE deactivates StaffId, ACTIVE
-- (or any other value with IsActive) sets StaffId's state to IsActive. Then the list as GET.
-- Result sets: staff rows, their branches, their app logins.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelStaffList(IN Action VARCHAR(20), IN StaffId INT, IN IsActive VARCHAR(10), IN SchoolId INT,
  IN BranchId INT, IN StaffCode VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vIsActive VARCHAR(10) DEFAULT NULLIF(IsActive, '');
  DECLARE vStaffId INT DEFAULT IFNULL(StaffId, 0);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action <> 'GET' THEN
    UPDATE dbo.StaffMaster s SET s.IsActive = IF(Action = 'DELETE', 0, IFNULL(vIsActive, s.IsActive)), s.UpdatedOn = NOW()
     WHERE s.StaffMasterId = vStaffId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = vStaffId) THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSE
      SET Rmessage = IF(Action = 'DELETE', 'Staff deleted successfully', 'Staff updated successfully');
    END IF;
    SET vIsActive = NULL, vStaffId = IF(Action = 'DELETE', 0, vStaffId);
  END IF;

  CREATE OR REPLACE TEMPORARY TABLE tStaffIds AS
    SELECT s.StaffMasterId FROM dbo.StaffMaster s
     WHERE (s.BranchId = BranchId OR EXISTS (SELECT 1 FROM dbo.StaffBranch b WHERE b.StaffId = s.StaffMasterId AND b.BranchId = BranchId))
       AND (vIsActive IS NULL OR s.IsActive = vIsActive)
       AND (vStaffId = 0 OR s.StaffMasterId = vStaffId)
       AND (IFNULL(StaffCode, '') = '' OR s.StaffCode = StaffCode);

  SELECT s.StaffMasterId, s.StaffName, s.StaffCode, IFNULL(s.JoiningDate, DATE(s.CreatedOn)) AS JoiningDate,
         s.ConfirmationDate AS confirmationdate, s.ImagePath, s.AadharPath AS AAdharPath, s.OtherDocPath, s.PanPath, s.AadharId,
         s.PanId, s.OtherDocId, s.IsActive, s.MobileNo1, s.MobileNo2, s.AddressLine1, s.AddressLine2, s.AadharNo, s.PanNo,
         s.OtherDocument, s.GenderId, s.Gender, s.CountryMasterId, s.CountryName, s.StateMasterId, s.StateName, s.CityId, s.CityName,
         s.HaveAppacces, s.EmergencyMobileNo, IFNULL(s.StaffCategoryId, 0) AS StaffCategoryId, s.StaffCategory,
         IFNULL(s.DesignationId, 0) AS DesignationId, s.DesignationName, s.DOB, s.RelieveDate, s.BankDetail, s.FatherName, s.MotherName,
         s.HusbandName, s.FamilyId, s.Qualification, s.EmailId, s.OtherDetails, s.StaffType, s.BloodGroup, s.EmpId,
         s.AssigndClass, s.AssigndSection, s.AppAccessType
    FROM dbo.StaffDetail s JOIN tStaffIds t ON t.StaffMasterId = s.StaffMasterId
   ORDER BY s.StaffName, s.StaffMasterId;
  SELECT sb.StaffId, b.BranchId, b.BranchName, IFNULL(b.SchoolId, 0) AS SchoolId, sc.SchoolName
    FROM dbo.StaffBranch sb JOIN tStaffIds t ON t.StaffMasterId = sb.StaffId
    JOIN dbo.BranchMaster b ON b.BranchId = sb.BranchId LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = b.SchoolId
   ORDER BY sb.StaffId, b.BranchName;
  SELECT a.StaffMasterId, IFNULL(a.AppAccessTypeId, 0) AS AppAccessTypeId, ut.UserType, a.AppAccessID
    FROM dbo.StaffAppAccess a JOIN tStaffIds t ON t.StaffMasterId = a.StaffMasterId
    LEFT JOIN dbo.AppAccessTypeMaster ut ON ut.AppAccessTypeId = a.AppAccessTypeId
   WHERE a.IsActive = 1 ORDER BY a.AppAccessID;
  DROP TEMPORARY TABLE tStaffIds;
END //

-- The staff lists that the library reads: LibraryGetParticularStaffList (Action GET: StaffId,
-- or all staff of BranchId when StaffId is 0) with the same three result sets.
CREATE OR REPLACE PROCEDURE dbo.LibraryGetParticularStaffList(IN Action VARCHAR(20), IN StaffId INT, IN SchoolId INT, IN BranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SP_GETDelStaffList('GET', StaffId, '1', SchoolId, BranchId, NULL, Rcode, Rmessage);
END //

-- Action GET: active staff of BranchId whose name contains StaffName.
CREATE OR REPLACE PROCEDURE dbo.LibraryGetAutoCompleteParticularStaffList(IN Action VARCHAR(20), IN StaffName VARCHAR(200), IN SchoolId INT,
  IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StaffMasterId, s.StaffName FROM dbo.StaffMaster s
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND s.StaffName LIKE CONCAT('%', IFNULL(StaffName, ''), '%')
   ORDER BY s.StaffName;
  SELECT b.BranchId, b.BranchName FROM dbo.BranchMaster b WHERE b.BranchId = BranchId;
  SELECT ut.AppAccessTypeId, ut.UserType FROM dbo.AppAccessTypeMaster ut WHERE 1 = 0;
END //

-- Action delete_account: with the password of one of StaffId's logins, deactivates the staff
-- member and the logins and records the reason.
CREATE OR REPLACE PROCEDURE dbo.SP_DeleteStaffForGreetingApp(IN Action VARCHAR(30), IN StaffId INT, IN Password VARCHAR(200),
  IN DeleteAccountForGreetingApp VARCHAR(500), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'delete_account' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StaffAppAccess a WHERE a.StaffMasterId = StaffId AND a.Password = Password AND a.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Wrong password';
  ELSE
    UPDATE dbo.StaffMaster s SET s.IsActive = 0, s.DeleteAccountForGreetingApp = DeleteAccountForGreetingApp, s.UpdatedOn = NOW(),
           s.IPAddress = IPAddress WHERE s.StaffMasterId = StaffId;
    UPDATE dbo.StaffAppAccess a SET a.IsActive = 0, a.UpdatedOn = NOW() WHERE a.StaffMasterId = StaffId;
    SET Rcode = 1, Rmessage = 'Account deleted successfully';
  END IF;
END //

-- The active app logins of StaffId.
CREATE OR REPLACE PROCEDURE dbo.SP_GetStaffAppAccessType(IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.Password, a.UserName, ut.UserType AS AppAccess, a.AppAccessID
    FROM dbo.StaffAppAccess a LEFT JOIN dbo.AppAccessTypeMaster ut ON ut.AppAccessTypeId = a.AppAccessTypeId
   WHERE a.StaffMasterId = StaffId AND a.IsActive = 1 ORDER BY a.AppAccessID;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No login found');
END //

-- Sets the password of the login AppaccessId.
CREATE OR REPLACE PROCEDURE dbo.SP_Resetpassword(INOUT AppaccessId INT, IN Password VARCHAR(200), IN InsertedUserID INT,
  IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Password, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Password is required';
  ELSE
    UPDATE dbo.StaffAppAccess a SET a.Password = Password, a.UpdatedBy = InsertedUserID, a.UpdatedOn = NOW(), a.IPAddress = IPAddress
     WHERE a.AppAccessID = AppaccessId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Password reset successfully', 'Login not found');
  END IF;
END //

-- The staff categories (all when CategoryId is 0).
CREATE OR REPLACE PROCEDURE dbo.SP_GETStaffCategoryList(IN CategoryId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.StaffCategoryId, c.StaffCategory FROM dbo.StaffCategoryMaster c
   WHERE c.IsActive = 1 AND (IFNULL(CategoryId, 0) = 0 OR c.StaffCategoryId = CategoryId) ORDER BY c.StaffCategory;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The designations of the branches in BranchList ([{BranchId}]), of StaffCategoryId when given.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStaffDesignationList(IN BranchList LONGTEXT, IN StaffCategoryId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DISTINCT d.DesignationId, d.DesignationName FROM dbo.DesignationMaster d
    JOIN JSON_TABLE(BranchList, '$[*]' COLUMNS (BranchId INT PATH '$.BranchId')) b ON b.BranchId = d.BranchId
   WHERE d.IsActive = 1 AND (IFNULL(StaffCategoryId, 0) = 0 OR d.StaffCategoryId = StaffCategoryId) ORDER BY d.DesignationName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Imports StaffList rows into BranchId; gender, city, category and designation are matched by
-- name, dates are dd-MM-yyyy. Each row comes back with its Message (imported or why not).
CREATE OR REPLACE PROCEDURE dbo.Sp_ImportStaff(IN StaffList LONGTEXT, IN BranchId INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tImport AS
  SELECT j.*, CAST(NULL AS CHAR(200)) AS Message
    FROM JSON_TABLE(StaffList, '$[*]' COLUMNS (IndexNo INT PATH '$.IndexNo', StaffCode VARCHAR(50) PATH '$.StaffCode',
      StaffName VARCHAR(200) PATH '$.StaffName', JoiningDate VARCHAR(20) PATH '$.JoiningDate', Gender VARCHAR(50) PATH '$.Gender',
      City VARCHAR(100) PATH '$.City', MobileNo1 VARCHAR(20) PATH '$.MobileNo1', MobileNo2 VARCHAR(20) PATH '$.MobileNo2',
      AddressLine1 VARCHAR(500) PATH '$.AddressLine1', AddressLine2 VARCHAR(500) PATH '$.AddressLine2',
      AadharNo VARCHAR(20) PATH '$.AadharNo', PanNo VARCHAR(20) PATH '$.PanNo', StaffCategory VARCHAR(100) PATH '$.StaffCategory',
      EmergencyMobileNo VARCHAR(20) PATH '$.EmergencyMobileNo', Designation VARCHAR(100) PATH '$.Designation',
      DOB VARCHAR(20) PATH '$.DOB', BankDetail VARCHAR(500) PATH '$.BankDetail', FatherName VARCHAR(200) PATH '$.FatherName',
      MotherName VARCHAR(200) PATH '$.MotherName', HusbandName VARCHAR(200) PATH '$.HusbandName', FamilyId VARCHAR(50) PATH '$.FamilyId',
      OtherDetails VARCHAR(1000) PATH '$.OtherDetails', Qualification VARCHAR(200) PATH '$.Qualification', EmailId VARCHAR(200) PATH '$.EmailId')) j;
  UPDATE tImport t SET t.Message = 'Staff name is required' WHERE IFNULL(TRIM(t.StaffName), '') = '';
  UPDATE tImport t SET t.Message = 'Staff code already exists'
   WHERE t.Message IS NULL AND IFNULL(t.StaffCode, '') <> ''
     AND (EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.BranchId = BranchId AND s.StaffCode = t.StaffCode AND s.IsActive = 1)
          OR (SELECT COUNT(*) FROM JSON_TABLE(StaffList, '$[*]' COLUMNS (StaffCode VARCHAR(50) PATH '$.StaffCode')) o WHERE o.StaffCode = t.StaffCode) > 1);
  INSERT INTO dbo.StaffMaster (BranchId, StaffName, StaffCode, JoiningDate, GenderId, CityId, MobileNo1, MobileNo2, AddressLine1,
         AddressLine2, AadharNo, PanNo, StaffCategoryId, EmergencyMobileNo, DesignationId, DOB, BankDetail, FatherName, MotherName,
         HusbandName, FamilyId, OtherDetails, Qualification, EmailId, CreatedBy, IPAddress)
  SELECT BranchId, t.StaffName, t.StaffCode, STR_TO_DATE(NULLIF(t.JoiningDate, ''), '%d-%m-%Y'),
         (SELECT g.GenderId FROM dbo.GenderMaster g WHERE g.Gender = t.Gender LIMIT 1),
         (SELECT c.CityId FROM dbo.CityMaster c WHERE c.CityName = t.City LIMIT 1), t.MobileNo1, t.MobileNo2, t.AddressLine1,
         t.AddressLine2, t.AadharNo, t.PanNo,
         (SELECT c.StaffCategoryId FROM dbo.StaffCategoryMaster c WHERE c.StaffCategory = t.StaffCategory LIMIT 1), t.EmergencyMobileNo,
         (SELECT d.DesignationId FROM dbo.DesignationMaster d WHERE d.BranchId = BranchId AND d.DesignationName = t.Designation LIMIT 1),
         STR_TO_DATE(NULLIF(t.DOB, ''), '%d-%m-%Y'), t.BankDetail, t.FatherName, t.MotherName, t.HusbandName, t.FamilyId,
         t.OtherDetails, t.Qualification, t.EmailId, CreatedBy, IPAddress
    FROM tImport t WHERE t.Message IS NULL ORDER BY t.IndexNo;
  UPDATE tImport t SET t.Message = 'Imported' WHERE t.Message IS NULL;
  SELECT COUNT(*) INTO Rcode FROM tImport t WHERE t.Message = 'Imported';
  SET Rmessage = CONCAT(Rcode, ' staff imported'), Rcode = IF(Rcode > 0, 1, 0);
  SELECT t.StaffCode, t.StaffName, t.JoiningDate, t.Gender, t.City, t.MobileNo1, t.MobileNo2, t.AddressLine1, t.AddressLine2,
         t.AadharNo, t.PanNo, t.StaffCategory, t.EmergencyMobileNo, t.Designation, t.DOB, t.BankDetail, t.FatherName,
         t.MotherName, t.HusbandName, t.FamilyId, t.OtherDetails, t.Message
    FROM tImport t ORDER BY t.IndexNo;
  DROP TEMPORARY TABLE tImport;
END //

-- The app logins of BranchId's staff (of SchoolCode when given).
CREATE OR REPLACE PROCEDURE dbo.SP_GetStaffLoginDetail(IN BranchId INT, IN SchoolCode VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.MobileNo1, a.SchoolCode, a.UserName, a.Password, s.StaffCode, s.DesignationName
    FROM dbo.StaffDetail s JOIN dbo.StaffAppAccess a ON a.StaffMasterId = s.StaffMasterId AND a.IsActive = 1
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(SchoolCode, '') = '' OR a.SchoolCode = SchoolCode)
   ORDER BY s.StaffName, a.AppAccessID;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active staff of BranchId with no app login, with their salary figures (their latest row of
-- the model salary sheet, salary.ModelStaffSalary).
CREATE OR REPLACE PROCEDURE dbo.SP_GetStaffWithOutLogin(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.StaffCode, IFNULL(s.JoiningDate, DATE(s.CreatedOn)) AS JoiningDate,
         s.DesignationName, IFNULL(p.ProvidentFund, 0) AS PF, p.UAN, s.BranchId, IFNULL(p.PAN, s.PanNo) AS PAN, s.EmpId,
         IFNULL(p.Rate, 0) AS Rate, IFNULL(p.Period, 0) AS Period, IFNULL(p.BasicPay, 0) AS BasicConsolePay,
         IFNULL(p.GradePay, 0) AS GradePay, IFNULL(p.DA, 0) AS DA, IFNULL(p.HRA, 0) AS HRA, IFNULL(p.MedicalAll, 0) AS MedicalAll,
         IFNULL(p.TotalDeduction, 0) AS Total, IFNULL(p.IncomeTax, 0) AS IncomeTax, IFNULL(p.GrossSalary, 0) AS GrossSalary,
         IFNULL(p.ESI, 0) AS ESI, IFNULL(p.CoronaFund, 0) AS ContToCoronaFund, IFNULL(p.NetSalary, 0) AS NetSalary,
         p.PFNo, IFNULL(p.Advance, 0) AS adv
    FROM dbo.StaffDetail s
    LEFT JOIN salary.ModelStaffSalary p ON p.Id = (SELECT MAX(x.Id) FROM salary.ModelStaffSalary x WHERE x.StaffId = s.StaffMasterId)
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND NOT EXISTS (SELECT 1 FROM dbo.StaffAppAccess a WHERE a.StaffMasterId = s.StaffMasterId AND a.IsActive = 1)
   ORDER BY s.StaffName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Creates a login for each row of tpStaffCreateStaffLogin ([{IndexNo, StaffId, StaffName,
-- StaffCode, SchoolCode, AppAccessType, JoiningDate}]) that has none of that type yet; user name
-- school code + staff code, password the staff member's mobile number.
CREATE OR REPLACE PROCEDURE dbo.SP_CreateStaffLoginNew(IN CreatedBy INT, IN IpAddress VARCHAR(50), IN tpStaffCreateStaffLogin LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO dbo.StaffAppAccess (StaffMasterId, BrId, AppAccessTypeId, StaffCode, SchoolCode, UserName, Password, CreatedBy, IPAddress)
  SELECT s.StaffMasterId, s.BranchId, l.AppAccessType, IFNULL(NULLIF(l.StaffCode, ''), s.StaffCode), l.SchoolCode,
         CONCAT(IFNULL(l.SchoolCode, ''), IFNULL(NULLIF(l.StaffCode, ''), s.StaffCode)), IFNULL(s.MobileNo1, s.StaffCode), CreatedBy, IpAddress
    FROM JSON_TABLE(tpStaffCreateStaffLogin, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId', StaffCode VARCHAR(50) PATH '$.StaffCode',
           SchoolCode VARCHAR(50) PATH '$.SchoolCode', AppAccessType INT PATH '$.AppAccessType')) l
    JOIN dbo.StaffMaster s ON s.StaffMasterId = l.StaffId
   WHERE NOT EXISTS (SELECT 1 FROM dbo.StaffAppAccess a WHERE a.StaffMasterId = l.StaffId AND a.AppAccessTypeId <=> l.AppAccessType AND a.IsActive = 1);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Login created successfully', 'No new login to create');
END //

-- StaffId's profile with the classes and subjects assigned to the staff member.
CREATE OR REPLACE PROCEDURE dbo.SP_GetTeacherProfile(IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.StaffCode, IFNULL(s.JoiningDate, DATE(s.CreatedOn)) AS JoiningDate, s.ImagePath,
         s.MobileNo1, s.MobileNo2, s.AddressLine1, s.AddressLine2, s.DOB, s.DesignationName, s.FatherName, s.MotherName, s.HusbandName,
         (SELECT GROUP_CONCAT(DISTINCT c.ClassName ORDER BY c.ClassName) FROM dbo.StaffClassSubjectAssignment a
            JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId WHERE a.StaffId = s.StaffMasterId AND a.IsActive = 1) AS Class,
         (SELECT GROUP_CONCAT(DISTINCT sub.SubjectName ORDER BY sub.SubjectName) FROM dbo.StaffClassSubjectAssignment a
            JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId WHERE a.StaffId = s.StaffMasterId AND a.IsActive = 1) AS Subject,
         s.BloodGroup, s.AadharNo
    FROM dbo.StaffDetail s WHERE s.StaffMasterId = StaffId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Staff not found');
END //

-- Active staff of BranchId of StaffType.
CREATE OR REPLACE PROCEDURE dbo.GetStaff_StaffTypeWise(IN StaffType VARCHAR(50), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId, s.StaffName FROM dbo.StaffMaster s
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND s.StaffType = StaffType ORDER BY s.StaffName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Staff of BranchId in the given state, of StaffType and categoryId when given.
CREATE OR REPLACE PROCEDURE dbo.GetStaffByBranchSessionStaffTypeandCategory(IN StaffType VARCHAR(50), IN categoryId INT, IN BranchId INT,
  IN IsActive INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId, s.StaffName, s.FatherName, s.BranchId, s.StaffType, s.DesignationName, s.MobileNo1, s.AddressLine1,
         DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, s.ImagePath
    FROM dbo.StaffDetail s
   WHERE s.BranchId = BranchId AND s.IsActive = IFNULL(IsActive, 1)
     AND (IFNULL(StaffType, '') IN ('', '0') OR s.StaffType = StaffType)
     AND (IFNULL(categoryId, 0) = 0 OR s.StaffCategoryId = categoryId)
   ORDER BY s.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

DELIMITER ;

DELIMITER //

-- A whole number in words (Indian system: thousand, lakh, crore), for the appointment letter.
CREATE OR REPLACE FUNCTION dbo.NumberInWords(n BIGINT) RETURNS VARCHAR(500) DETERMINISTIC
BEGIN
  DECLARE ones VARCHAR(300) DEFAULT 'One,Two,Three,Four,Five,Six,Seven,Eight,Nine,Ten,Eleven,Twelve,Thirteen,Fourteen,Fifteen,Sixteen,Seventeen,Eighteen,Nineteen';
  DECLARE tens VARCHAR(100) DEFAULT 'Ten,Twenty,Thirty,Forty,Fifty,Sixty,Seventy,Eighty,Ninety';
  DECLARE words VARCHAR(500) DEFAULT '';
  DECLARE part INT;
  DECLARE unit VARCHAR(20);
  DECLARE i INT DEFAULT 0;
  IF n IS NULL THEN RETURN NULL; END IF;
  IF n = 0 THEN RETURN 'Zero'; END IF;
  WHILE n > 0 DO
    IF i = 0 THEN SET part = n % 1000, n = n DIV 1000, unit = '';
    ELSE SET part = n % 100, n = n DIV 100, unit = ELT(i, ' Thousand', ' Lakh', ' Crore', ' Hundred Crore');
    END IF;
    IF part > 0 THEN
      SET words = CONCAT(TRIM(CONCAT(
            IF(part >= 100, CONCAT(SUBSTRING_INDEX(SUBSTRING_INDEX(ones, ',', part DIV 100), ',', -1), ' Hundred '), ''),
            IF(part % 100 = 0, '', IF(part % 100 < 20, SUBSTRING_INDEX(SUBSTRING_INDEX(ones, ',', part % 100), ',', -1),
               CONCAT(SUBSTRING_INDEX(SUBSTRING_INDEX(tens, ',', (part % 100) DIV 10), ',', -1),
                      IF(part % 10 = 0, '', CONCAT(' ', SUBSTRING_INDEX(SUBSTRING_INDEX(ones, ',', part % 10), ',', -1)))))))),
            unit, IF(words = '', '', ' '), words);
    END IF;
    SET i = i + 1;
  END WHILE;
  RETURN words;
END //

-- The periods of StaffMasterId's branch, each with the staff member's assignment in it (0 where
-- none), and the days of those assignments.
CREATE OR REPLACE PROCEDURE dbo.SP_GetPeriodListForAssign(IN StaffMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT IFNULL(t.TeacherTimeTableId, 0) AS TeacherTimeTableId, s.StaffName, p.PeriodId, p.PeriodName,
         IFNULL(c.ClassId, 0) AS ClassId, c.ClassName, IFNULL(t.ClassSectionId, 0) AS ClassSectionId, sec.SectionName,
         IFNULL(t.ClassSubjectId, 0) AS ClassSubjectId, sub.SubjectName, b.BranchId AS BranchMasterId, b.BranchName
    FROM dbo.StaffMaster s
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    JOIN dbo.PeriodMaster p ON p.BranchId = s.BranchId AND p.IsActive = 1
    LEFT JOIN dbo.TeacherTimeTable t ON t.StaffId = s.StaffMasterId AND t.PeriodId = p.PeriodId AND t.IsActive = 1
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = t.ClassSectionId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = sec.ClassId
    LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = t.ClassSubjectId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
   WHERE s.StaffMasterId = StaffMasterId
   ORDER BY p.PeriodId, t.TeacherTimeTableId;
  SELECT d.DayCode, ELT(d.DayCode, 'Monday', 'Tuesday', 'Wednesday', 'Thursday', 'Friday', 'Saturday', 'Sunday') AS DayName,
         d.TeacherTimeTableId
    FROM dbo.TeacherTimeTableDay d JOIN dbo.TeacherTimeTable t ON t.TeacherTimeTableId = d.TeacherTimeTableId AND t.IsActive = 1
   WHERE t.StaffId = StaffMasterId ORDER BY d.TeacherTimeTableId, d.DayCode;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: CLASS lists the classes of BranchId, SECTION the sections of ClassId (CommonId),
-- SUBJECT the subjects taught in ClassId (SubjectId is the class subject's id, which
-- AssignPeriodToStaff takes as ClassSubjectId).
CREATE OR REPLACE PROCEDURE dbo.SP_GetClassSectionSubjectToAssignPeriod(IN Action VARCHAR(20), IN CommonId INT, IN ClassId INT,
  IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'CLASS' THEN
    SELECT c.ClassId, c.ClassName FROM dbo.ClassMaster c WHERE c.BranchId = BranchId ORDER BY c.ClassId;
  ELSEIF Action = 'SECTION' THEN
    SELECT s.SectionId AS ClassSectionId, s.SectionName FROM dbo.SectionMaster s WHERE s.ClassId = ClassId ORDER BY s.SectionName;
  ELSEIF Action = 'SUBJECT' THEN
    SELECT cs.ClassSubjectId AS SubjectId, sub.SubjectName FROM dbo.ClassSubjectMaster cs
      JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId WHERE cs.ClassId = ClassId AND cs.IsActive = 1 ORDER BY sub.SubjectName;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Saves one period of StaffId (new when TeacherTimeTableId is 0) with its days
-- (TeacherDayIdList: [{DayCode, TeacherTimeTableId}]). A class section and subject already taught
-- in that period (by any timetable row) is refused with Rcode 0. A caller that sends only the list
-- (TimetableSave: rows of StaffId, ClassSectionId, ClassSubjectId, PeriodId, DayCode) has the
-- staff, period, class section and subject taken from its first row.
CREATE OR REPLACE PROCEDURE dbo.SP_AssignPeriodToStaff(INOUT TeacherTimeTableId INT, IN TeacherDayIdList LONGTEXT, IN PeriodId INT,
  IN ClassSubjectId INT, IN ClassSectionId INT, IN StaffId INT, IN InsertedUserID INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(TeacherTimeTableId, 0);
  SET StaffId = IFNULL(StaffId, JSON_VALUE(TeacherDayIdList, '$[0].StaffId')),
      PeriodId = IFNULL(PeriodId, JSON_VALUE(TeacherDayIdList, '$[0].PeriodId')),
      ClassSubjectId = IFNULL(ClassSubjectId, JSON_VALUE(TeacherDayIdList, '$[0].ClassSubjectId')),
      ClassSectionId = IFNULL(ClassSectionId, JSON_VALUE(TeacherDayIdList, '$[0].ClassSectionId'));
  IF EXISTS (SELECT 1 FROM dbo.TeacherTimeTable t WHERE t.PeriodId = PeriodId AND t.ClassSectionId = ClassSectionId
               AND t.ClassSubjectId = ClassSubjectId AND t.IsActive = 1 AND t.TeacherTimeTableId <> vId) THEN
    SET Rcode = 0, Rmessage = 'Same class, section and subject already assigned in this period';
  ELSE
    IF vId = 0 THEN
      INSERT INTO dbo.TeacherTimeTable (StaffId, PeriodId, ClassSubjectId, ClassSectionId, CreatedBy, IPAddress)
      VALUES (StaffId, PeriodId, ClassSubjectId, ClassSectionId, InsertedUserID, IPAddress);
      SET vId = LAST_INSERT_ID();
    ELSE
      UPDATE dbo.TeacherTimeTable t SET t.PeriodId = PeriodId, t.ClassSubjectId = ClassSubjectId, t.ClassSectionId = ClassSectionId,
             t.IPAddress = IPAddress WHERE t.TeacherTimeTableId = vId;
    END IF;
    DELETE FROM dbo.TeacherTimeTableDay WHERE TeacherTimeTableDay.TeacherTimeTableId = vId;
    INSERT INTO dbo.TeacherTimeTableDay (TeacherTimeTableId, DayCode)
    SELECT DISTINCT vId, d.DayCode FROM JSON_TABLE(IFNULL(TeacherDayIdList, '[]'), '$[*]' COLUMNS (DayCode INT PATH '$.DayCode')) d
     WHERE d.DayCode IS NOT NULL;
    SET TeacherTimeTableId = vId, Rcode = 1, Rmessage = 'Period assigned successfully';
  END IF;
END //

-- The periods taught in ClassId of BranchId.
CREATE OR REPLACE PROCEDURE dbo.SP_GetClasswisePeriodList(IN BranchId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffName, p.PeriodName, sec.SectionName, sub.SubjectName, CONCAT_WS(' - ', p.FromTime, p.ToTime) AS PeriodTime
    FROM dbo.TeacherTimeTable t
    JOIN dbo.PeriodMaster p ON p.PeriodId = t.PeriodId
    JOIN dbo.StaffMaster s ON s.StaffMasterId = t.StaffId
    JOIN dbo.SectionMaster sec ON sec.SectionId = t.ClassSectionId
    JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = t.ClassSubjectId
    JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
   WHERE t.IsActive = 1 AND p.BranchId = BranchId AND sec.ClassId = ClassId
   ORDER BY p.PeriodId, sec.SectionName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The periods StaffId teaches.
CREATE OR REPLACE PROCEDURE dbo.SP_GetStaffwisePeriodList(IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT p.PeriodId, p.PeriodName, c.ClassName, sec.SectionName, t.ClassSubjectId, sub.SubjectName,
         CONCAT_WS(' - ', p.FromTime, p.ToTime) AS StaffPeriodTime
    FROM dbo.TeacherTimeTable t
    JOIN dbo.PeriodMaster p ON p.PeriodId = t.PeriodId
    JOIN dbo.SectionMaster sec ON sec.SectionId = t.ClassSectionId
    JOIN dbo.ClassMaster c ON c.ClassId = sec.ClassId
    JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = t.ClassSubjectId
    JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
   WHERE t.IsActive = 1 AND t.StaffId = StaffId
   ORDER BY p.PeriodId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action GET: the class subjects assigned to StaffId (all staff of BranchId when StaffId is 0).
CREATE OR REPLACE PROCEDURE dbo.SP_GETStaffwiseSubjectClassList(IN Action VARCHAR(20), IN StaffId INT, IN BranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.StaffClassSubjectAssignmentId, s.StaffName, c.ClassName AS ClassMasterName, sub.SubjectName
    FROM dbo.StaffClassSubjectAssignment a
    JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId
    JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
    JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
   WHERE a.IsActive = 1 AND (IFNULL(StaffId, 0) = 0 OR a.StaffId = StaffId) AND (IFNULL(BranchId, 0) = 0 OR s.BranchId = BranchId)
   ORDER BY s.StaffName, c.ClassName, sub.SubjectName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: ASSIGN gives StaffId the subjects of SubjectIdList (comma-separated subject ids) in
-- ClassId (one already assigned stays once); UNASSIGN removes StaffClassSubjectAssignmentId.
CREATE OR REPLACE PROCEDURE dbo.SP_AssignClassSubjectToStaff(IN Action VARCHAR(20), IN ClassId INT, IN StaffId INT,
  IN SubjectIdList VARCHAR(4000), IN StaffClassSubjectAssignmentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'ASSIGN' THEN
    IF IFNULL(SubjectIdList, '') = '' THEN
      SET Rcode = 0, Rmessage = 'Select a subject';
    ELSE
      INSERT INTO dbo.StaffClassSubjectAssignment (StaffId, ClassId, SubjectId)
      SELECT DISTINCT StaffId, ClassId, j.SubjectId
        FROM JSON_TABLE(CONCAT('[', SubjectIdList, ']'), '$[*]' COLUMNS (SubjectId INT PATH '$')) j
       WHERE NOT EXISTS (SELECT 1 FROM dbo.StaffClassSubjectAssignment a WHERE a.StaffId = StaffId AND a.ClassId = ClassId
                           AND a.SubjectId = j.SubjectId AND a.IsActive = 1);
      SET Rcode = 1, Rmessage = 'Subject assigned successfully';
    END IF;
  ELSEIF Action = 'UNASSIGN' THEN
    UPDATE dbo.StaffClassSubjectAssignment a SET a.IsActive = 0
     WHERE a.StaffClassSubjectAssignmentId = StaffClassSubjectAssignmentId AND a.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Subject unassigned successfully', 'Assignment not found');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Every section of BranchId's classes, with Status 1 where it is assigned to StaffId.
CREATE OR REPLACE PROCEDURE examptc.GetSataffSectionAssignList(IN StaffId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT IFNULL(a.Id, 0) AS Id, c.ClassId, c.ClassName AS Classname, s.SectionId, s.SectionName, IFNULL(a.IsActive, 0) AS Status
    FROM dbo.ClassMaster c JOIN dbo.SectionMaster s ON s.ClassId = c.ClassId
    LEFT JOIN dbo.StaffSectionAssign a ON a.StaffId = StaffId AND a.SectionId = s.SectionId AND a.IsActive = 1
   WHERE c.BranchId = BranchId ORDER BY c.ClassId, s.SectionName;
END //

-- The sections of StaffId become those of lstStaffSectionList ([{StaffId, ClassId, SectionId}]).
CREATE OR REPLACE PROCEDURE dbo.SP_AssignSectionToStaff(IN StaffId INT, IN lstStaffSectionList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSE
    UPDATE dbo.StaffSectionAssign a SET a.IsActive = 0 WHERE a.StaffId = StaffId;
    INSERT INTO dbo.StaffSectionAssign (StaffId, ClassId, SectionId)
    SELECT DISTINCT StaffId, j.ClassId, j.SectionId
      FROM JSON_TABLE(IFNULL(lstStaffSectionList, '[]'), '$[*]' COLUMNS (ClassId INT PATH '$.ClassId', SectionId INT PATH '$.SectionId')) j;
    SET Rcode = 1, Rmessage = 'Section assigned successfully';
  END IF;
END //

-- Saves the TDS declaration of StaffId in BranchId (one a staff member and branch; saving again replaces it).
CREATE OR REPLACE PROCEDURE dbo.SaveDTSDetailsofStaff(IN StaffId INT, IN BranchId INT, IN StaffName VARCHAR(200), IN Designation VARCHAR(100),
  IN C80 VARCHAR(50), IN D80 VARCHAR(50), IN E80 VARCHAR(50), IN TTA80 VARCHAR(50), IN DateOfJoining VARCHAR(20), IN `Date` VARCHAR(20),
  IN IpAddress VARCHAR(50), IN Tentative VARCHAR(50), IN Declaration VARCHAR(500), IN Radiobtn INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSE
    DELETE FROM dbo.StaffTDSDetails WHERE StaffTDSDetails.StaffId = StaffId AND StaffTDSDetails.BranchId = BranchId;
    INSERT INTO dbo.StaffTDSDetails (StaffId, BranchId, StaffName, Designation, DateOfJoining, C80, D80, E80, TTA80, Tentative,
           Declaration, Date, OldNewValue, IpAddress)
    VALUES (StaffId, BranchId, StaffName, Designation, DateOfJoining, C80, D80, E80, TTA80, Tentative, Declaration, `Date`, Radiobtn, IpAddress);
    SET Rcode = 1, Rmessage = 'TDS details saved successfully';
  END IF;
END //

-- The TDS declaration of StaffId in BranchId with the branch's letterhead.
CREATE OR REPLACE PROCEDURE dbo.GetStaffTDSDetailsWithBranchDetails(IN StaffId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.TDSID, t.StaffId, t.StaffName, t.Designation, t.DateOfJoining, t.C80, t.D80, t.E80, t.TTA80, t.Tentative, t.Declaration,
         t.Date, b.BranchLogo, b.BranchName, b.AddressLine1, b.MobileNo1, b.EmailId, b.AffiliationNo, IFNULL(t.OldNewValue, 0) AS OldNewValue
    FROM dbo.StaffTDSDetails t JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
   WHERE t.StaffId = StaffId AND t.BranchId = BranchId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No TDS details found');
END //

-- The name, joining date and designation that the TDS form starts from.
CREATE OR REPLACE PROCEDURE dbo.SP_GetStaffForTDS(IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffName, IFNULL(s.JoiningDate, DATE(s.CreatedOn)) AS JoiningDate, s.DesignationName
    FROM dbo.StaffDetail s WHERE s.StaffMasterId = StaffId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Staff not found');
END //

-- Action: SAVE adds an appointment letter, UPDATE changes letter Id, GET lists BranchId's letters.
-- Save and update (of a known staff member) return the letter.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetStaffAppointmentLtr(IN Action VARCHAR(20), IN Id INT, IN StaffId INT, IN StaffName VARCHAR(200),
  IN BranchId INT, IN Salary INT, IN CreatedBy INT, IN CurrentDate VARCHAR(20), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  IN ReportDate VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(Id, 0);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found', Action = 'NONE';
  END IF;
  IF Action = 'SAVE' THEN
    INSERT INTO dbo.StaffAppointmentLtr (StaffId, BranchId, StaffName, Salary, CurrentDate, FromDate, ToDate, ReportDate, CreatedBy, IPAddress)
    VALUES (StaffId, BranchId, StaffName, Salary, CurrentDate, FromDate, ToDate, ReportDate, CreatedBy, IPAddress);
    SET vId = LAST_INSERT_ID();
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.StaffAppointmentLtr l SET l.StaffId = StaffId, l.StaffName = StaffName, l.Salary = Salary, l.CurrentDate = CurrentDate,
           l.FromDate = FromDate, l.ToDate = ToDate, l.ReportDate = ReportDate, l.IPAddress = IPAddress
     WHERE l.Id = vId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.StaffAppointmentLtr x WHERE x.Id = vId) THEN
      SET Rcode = 0, Rmessage = 'Letter not found';
    END IF;
  END IF;
  SELECT l.Id, DATE_FORMAT(l.CurrentDate, '%Y-%m-%d') AS CurrentDate, DATE_FORMAT(l.FromDate, '%Y-%m-%d') AS FromDate,
         DATE_FORMAT(l.ToDate, '%Y-%m-%d') AS ToDate, DATE_FORMAT(l.ReportDate, '%Y-%m-%d') AS ReportDate,
         DATE_FORMAT(l.CurrentDate, '%d-%m-%Y') AS DisplayCurrentDate, DATE_FORMAT(l.FromDate, '%d-%m-%Y') AS DisplayFromDate,
         DATE_FORMAT(l.ToDate, '%d-%m-%Y') AS DisplayToDate, DATE_FORMAT(l.ReportDate, '%d-%m-%Y') AS DisplayReportDate,
         s.DesignationName, IFNULL(l.StaffName, s.StaffName) AS StaffName, IFNULL(l.Salary, 0) AS salary, s.MobileNo1 AS mobile,
         l.StaffId AS staffId, b.BranchName, CONCAT_WS(', ', s.AddressLine1, s.AddressLine2) AS address,
         dbo.NumberInWords(l.Salary) AS SalaryWord
    FROM dbo.StaffAppointmentLtr l
    LEFT JOIN dbo.StaffDetail s ON s.StaffMasterId = l.StaffId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = l.BranchId
   WHERE (Action = 'GET' AND l.BranchId = BranchId) OR (Action <> 'GET' AND l.Id = vId)
   ORDER BY l.Id;
END //

DELIMITER ;

-- A date sent as dd-MM-yyyy or yyyy-MM-dd.
CREATE OR REPLACE FUNCTION dbo.ParseDate(s VARCHAR(30)) RETURNS DATE DETERMINISTIC
  RETURN IF(IFNULL(TRIM(s), '') = '', NULL,
            IF(s REGEXP '^[0-9]{4}-', STR_TO_DATE(LEFT(s, 10), '%Y-%m-%d'), STR_TO_DATE(LEFT(s, 10), '%d-%m-%Y')));

-- The season (school in/out times) of a branch and staff category on a date.
CREATE OR REPLACE FUNCTION dbo.StaffSeasonId(vBranchId INT, vCategoryId INT, vDate DATE) RETURNS INT
  RETURN (SELECT x.Id FROM dbo.SeasonMaster x WHERE x.BranchId = vBranchId AND x.StaffcategoryId = vCategoryId AND x.IsActive = 1
             AND vDate BETWEEN x.StartDate AND x.EndDate ORDER BY x.Id DESC LIMIT 1);

-- An attendance row with its staff member, the season's school times and what they make of the in/out times.
CREATE OR REPLACE VIEW dbo.StaffAttendanceDetail AS
SELECT a.StaffAttendanceId, a.BranchId, a.StaffId, a.AttendanceDate, a.IsHostel, a.Present, a.Absent, a.Holiday, a.`Leave`, a.LeaveResion,
       a.GameLeave, a.SummerVacation, a.Pending, a.OneThird, a.ThreeFourth, a.OneFourth, a.HalfDay, a.OnDuty, a.InTime AS Intime,
       a.InTimeRemarks, a.OutTime, a.OutTimeRemarks, a.InTimeCreateOn, a.InAttendanceMode, a.IsBiometricStatus, a.LeaveDayType,
       a.CreatedOn, a.IpAddress, s.StaffName, s.FatherName, s.ImagePath, s.MobileNo1, s.MobileNo2, IFNULL(s.DesignationId, 0) AS DesignationId,
       s.DesignationName, IFNULL(s.StaffCategoryId, 0) AS StaffCategoryId, s.StaffCategory, IFNULL(s.GenderId, 0) AS GenderId, s.Gender,
       sm.SchoolInTime AS InSchoolTime, sm.SchoolOutTime AS OutSchoolTime, IFNULL(sm.LateIntime, 0) AS LateInTime,
       IFNULL(sm.EarlyOutTime, 0) AS EarlyOutTime,
       (TIME_TO_SEC(NULLIF(a.InTime, '')) - TIME_TO_SEC(sm.SchoolInTime)) DIV 60 AS InTimeDiff,
       (TIME_TO_SEC(sm.SchoolOutTime) - TIME_TO_SEC(NULLIF(a.OutTime, ''))) DIV 60 AS OutTimeDiff,
       CASE WHEN IFNULL(a.InTime, '') = '' OR sm.Id IS NULL THEN ''
            WHEN (TIME_TO_SEC(a.InTime) - TIME_TO_SEC(sm.SchoolInTime)) DIV 60 > sm.LateIntime THEN 'Late' ELSE 'On Time' END AS InTimeStatus,
       CASE WHEN IFNULL(a.OutTime, '') = '' OR sm.Id IS NULL THEN ''
            WHEN (TIME_TO_SEC(sm.SchoolOutTime) - TIME_TO_SEC(a.OutTime)) DIV 60 > sm.EarlyOutTime THEN 'Early' ELSE 'On Time' END AS OutTimeStatus,
       CASE WHEN a.Present = 1 THEN 'Present' WHEN a.Absent = 1 THEN 'Absent' WHEN a.Holiday = 1 THEN 'Holiday'
            WHEN a.`Leave` = 1 THEN 'Leave' WHEN a.GameLeave = 1 THEN 'GameLeave' WHEN a.SummerVacation = 1 THEN 'SummerVacation'
            WHEN a.HalfDay = 1 THEN 'HalfDay' WHEN a.OnDuty = 1 THEN 'OnDuty' WHEN a.OneThird = 1 THEN 'OneThird'
            WHEN a.ThreeFourth = 1 THEN 'ThreeFourth' WHEN a.OneFourth = 1 THEN 'OneFourth' ELSE 'Pending' END AS Attendance,
       DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS Calenderdate, DATE_FORMAT(a.CreatedOn, '%d-%m-%Y %H:%i') AS UploadDate
  FROM dbo.StaffAttendance a
  JOIN dbo.StaffDetail s ON s.StaffMasterId = a.StaffId
  LEFT JOIN dbo.SeasonMaster sm ON sm.Id = dbo.StaffSeasonId(a.BranchId, s.StaffCategoryId, a.AttendanceDate);

-- A student's daily attendance mark (ralvinex.StudentAttendance, kind Class) with the student.
CREATE OR REPLACE VIEW dbo.StudentAttendanceDetail AS
SELECT a.AttendanceId AS StudentAttendanceId, a.BranchId, a.StudentId AS Studentmasterid, a.AttendanceDate,
       CASE WHEN a.Persent = 1 THEN 'Present' WHEN a.Absent = 1 THEN 'Absent' WHEN a.Holiday = 1 THEN 'Holiday'
            WHEN a.`Leave` = 1 THEN 'Leave' WHEN a.GameLeave = 1 THEN 'GameLeave' WHEN a.SummerVacation = 1 THEN 'SummerVacation'
            ELSE 'Pending' END AS Attendance,
       a.LeaveResion AS Reason, a.AttendanceTime AS InTime, a.OutTime,
       a.IsBioMetricAttendance, DATE_FORMAT(a.CreatedOn, '%d-%m-%Y %H:%i') AS CreateOn, DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS Calenderdate,
       s.StudentName, c.ClassName, sec.SectionName, s.FatherName, s.MobileNo1, s.MobileNo2, s.ImagePath
  FROM ralvinex.StudentAttendance a
  JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId AND a.AttendanceType = 'Class'
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId;

DELIMITER //

-- Every active staff member of vBranchId (of vCategoryId when not 0) with the attendance of
-- vDate (school or hostel register); a staff member not marked yet is Pending.
CREATE OR REPLACE PROCEDURE dbo.StaffDayAttendance(IN vBranchId INT, IN vDate DATE, IN vCategoryId INT, IN vIsHostel INT)
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.FatherName, IFNULL(s.GenderId, 0) AS GenderId, s.Gender, s.ImagePath, s.MobileNo1,
         s.MobileNo2, IFNULL(s.DesignationId, 0) AS DesignationId, s.DesignationName, IFNULL(s.StaffCategoryId, 0) AS StaffCategoryId,
         s.StaffCategory, IFNULL(a.Present, 0) AS Present, IFNULL(a.Absent, 0) AS Absent, IFNULL(a.Holiday, 0) AS Holiday,
         IFNULL(a.`Leave`, 0) AS `Leave`, a.LeaveResion, IFNULL(a.GameLeave, 0) AS GameLeave, IFNULL(a.SummerVacation, 0) AS SummerVacation,
         IFNULL(a.Pending, 1) AS Pending, IFNULL(a.OneThird, 0) AS OneThird, IFNULL(a.ThreeFourth, 0) AS ThreeFourth,
         IFNULL(a.OneFourth, 0) AS OneFourth, IFNULL(a.HalfDay, 0) AS HalfDay, IFNULL(a.OnDuty, 0) AS OnDuty,
         a.Intime, a.InTimeRemarks, IFNULL(a.InTimeStatus, '') AS InTimeStatus, a.OutTime, a.OutTimeRemarks,
         IFNULL(a.OutTimeStatus, '') AS OutTimeStatus, sm.SchoolInTime AS InSchoolTime, sm.SchoolOutTime AS OutSchoolTime,
         IFNULL(sm.LateIntime, 0) AS LateInTime, IFNULL(sm.EarlyOutTime, 0) AS EarlyOutTime, a.InTimeDiff, a.OutTimeDiff,
         a.InTimeCreateOn, a.InAttendanceMode, a.UploadDate, IFNULL(a.IsBiometricStatus, 0) AS BiometricStatus, a.IpAddress,
         DATE_FORMAT(vDate, '%d-%m-%Y') AS Calenderdate, IFNULL(a.Attendance, 'Pending') AS Attendance, a.LeaveDayType,
         a.LeaveResion AS Reason
    FROM dbo.StaffDetail s
    LEFT JOIN dbo.StaffAttendanceDetail a ON a.StaffId = s.StaffMasterId AND a.AttendanceDate = vDate AND a.IsHostel = vIsHostel
    LEFT JOIN dbo.SeasonMaster sm ON sm.Id = dbo.StaffSeasonId(vBranchId, s.StaffCategoryId, vDate)
   WHERE s.BranchId = vBranchId AND s.IsActive = 1 AND (IFNULL(vCategoryId, 0) = 0 OR s.StaffCategoryId = vCategoryId)
   ORDER BY s.StaffName, s.StaffMasterId;
END //

-- The marked attendance rows of vBranchId between two dates (school register), of one staff
-- member, category or status (Attendance text, Late, Early; ALL or empty for every row) when given.
CREATE OR REPLACE PROCEDURE dbo.StaffRangeAttendance(IN vBranchId INT, IN vFrom DATE, IN vTo DATE, IN vStaffId INT, IN vCategoryId INT,
  IN vStatus VARCHAR(30))
BEGIN
  SELECT a.StaffId, a.StaffName, a.FatherName, a.GenderId, a.Gender, a.ImagePath, a.MobileNo1, a.MobileNo2, a.DesignationId, a.DesignationName,
         a.StaffCategoryId, a.StaffCategory, a.Present, a.Absent, a.Holiday, a.`Leave`, a.LeaveResion, a.GameLeave, a.SummerVacation,
         a.Pending, a.OneThird, a.ThreeFourth, a.OneFourth, a.HalfDay, a.OnDuty, a.Intime, a.InTimeRemarks, a.InTimeStatus, a.OutTime,
         a.OutTimeRemarks, a.OutTimeStatus, a.InSchoolTime, a.OutSchoolTime, a.LateInTime, a.EarlyOutTime, a.InTimeDiff, a.OutTimeDiff,
         a.InTimeCreateOn, a.InAttendanceMode, a.UploadDate, a.IsBiometricStatus AS BiometricStatus, a.Calenderdate, a.Attendance,
         a.LeaveDayType, a.LeaveResion AS Reason
    FROM dbo.StaffAttendanceDetail a
   WHERE a.BranchId = vBranchId AND a.IsHostel = 0 AND a.AttendanceDate BETWEEN IFNULL(vFrom, '1900-01-01') AND IFNULL(vTo, CURDATE())
     AND (IFNULL(vStaffId, 0) = 0 OR a.StaffId = vStaffId) AND (IFNULL(vCategoryId, 0) = 0 OR a.StaffCategoryId = vCategoryId)
     AND (IFNULL(vStatus, '') IN ('', 'ALL') OR a.Attendance = vStatus OR a.InTimeStatus = vStatus OR a.OutTimeStatus = vStatus)
   ORDER BY a.AttendanceDate, a.StaffName;
END //

-- Marks the rows of tp ([{StaffId, Present, Absent, Holiday, GameLeave, SummerVacation, Pending,
-- Leave, LeaveResion, OneThird, ThreeFourth, OneFourth, HalfDay, OnDuty}]) on vDate; a staff
-- member already marked that day is updated.
CREATE OR REPLACE PROCEDURE dbo.MarkStaffAttendance(IN vBranchId INT, IN vDate DATE, IN vIsHostel INT, IN tp LONGTEXT, IN vCreatedBy INT,
  IN vIpAddress VARCHAR(50), IN vMode VARCHAR(20))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tMark AS
  SELECT j.* FROM JSON_TABLE(tp, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId', Present INT PATH '$.Present', Absent INT PATH '$.Absent',
      Holiday INT PATH '$.Holiday', GameLeave INT PATH '$.GameLeave', SummerVacation INT PATH '$.SummerVacation', Pending INT PATH '$.Pending',
      `Leave` INT PATH '$.Leave', LeaveResion VARCHAR(500) PATH '$.LeaveResion', OneThird INT PATH '$.OneThird',
      ThreeFourth INT PATH '$.ThreeFourth', OneFourth INT PATH '$.OneFourth', HalfDay INT PATH '$.HalfDay', OnDuty INT PATH '$.OnDuty')) j
   WHERE j.StaffId IS NOT NULL;
  DELETE a FROM dbo.StaffAttendance a JOIN tMark t ON t.StaffId = a.StaffId WHERE a.AttendanceDate = vDate AND a.IsHostel = vIsHostel;
  INSERT INTO dbo.StaffAttendance (BranchId, StaffId, AttendanceDate, IsHostel, Present, Absent, Holiday, `Leave`, LeaveResion, GameLeave,
         SummerVacation, Pending, OneThird, ThreeFourth, OneFourth, HalfDay, OnDuty, InAttendanceMode, CreatedBy, IpAddress)
  SELECT vBranchId, t.StaffId, vDate, vIsHostel, IFNULL(t.Present, 0), IFNULL(t.Absent, 0), IFNULL(t.Holiday, 0), IFNULL(t.`Leave`, 0),
         t.LeaveResion, IFNULL(t.GameLeave, 0), IFNULL(t.SummerVacation, 0), IFNULL(t.Pending, 0), IFNULL(t.OneThird, 0),
         IFNULL(t.ThreeFourth, 0), IFNULL(t.OneFourth, 0), IFNULL(t.HalfDay, 0), IFNULL(t.OnDuty, 0), vMode, vCreatedBy, vIpAddress
    FROM tMark t JOIN dbo.StaffMaster s ON s.StaffMasterId = t.StaffId;
  DROP TEMPORARY TABLE tMark;
END //

-- Today's attendance of BranchId's staff (of staff category Category when not 0).
CREATE OR REPLACE PROCEDURE dbo.SP_GETStaffAttendanceList(IN SchoolId INT, IN BranchId INT, IN Category INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffDayAttendance(BranchId, CURDATE(), Category, 0);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: save marks today's attendance of tpStaffMarkAttendanceHistory and lists today's;
-- get lists today's; date lists the marked rows between FromDate and ToDate (of staff category
-- Category when not 0).
CREATE OR REPLACE PROCEDURE dbo.SP_AddStaffAttendance(IN Action VARCHAR(20), IN BranchId INT, IN CreatedBy INT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), IN Category VARCHAR(20), IN IpAddress VARCHAR(50), IN tpStaffMarkAttendanceHistory LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'save' THEN
    IF IFNULL(JSON_LENGTH(tpStaffMarkAttendanceHistory), 0) = 0 THEN
      SET Rcode = 0, Rmessage = 'No attendance to save';
    ELSE
      CALL dbo.MarkStaffAttendance(BranchId, CURDATE(), 0, tpStaffMarkAttendanceHistory, CreatedBy, IpAddress, 'Manual');
      SET Rmessage = 'Attendance saved successfully';
    END IF;
  END IF;
  IF Action = 'date' THEN
    CALL dbo.StaffRangeAttendance(BranchId, dbo.ParseDate(FromDate), dbo.ParseDate(ToDate), 0, NULLIF(Category, ''), NULL);
  ELSEIF Action IN ('save', 'get') THEN
    CALL dbo.StaffDayAttendance(BranchId, CURDATE(), 0, 0);
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Action save: marks today's attendance of tpStaffMarkAttendanceHistory when QRCode is the
-- branch's code of today (dbo.StaffAttendanceQRCode), and lists today's attendance.
CREATE OR REPLACE PROCEDURE examptc.SP_AddStaffAttendanceByQRCode(IN Action VARCHAR(20), IN BranchId INT, IN QRCode VARCHAR(200),
  IN CreatedBy INT, IN IpAddress VARCHAR(50), IN tpStaffMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'save' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StaffAttendanceQRCode q WHERE q.BranchId = BranchId AND q.QRCode = QRCode AND q.ValidDate = CURDATE()) THEN
    SET Rcode = 0, Rmessage = 'Invalid QR code';
  ELSE
    CALL dbo.MarkStaffAttendance(BranchId, CURDATE(), 0, tpStaffMarkAttendanceHistory, CreatedBy, IpAddress, 'QRCode');
    SET Rcode = 1, Rmessage = 'Attendance saved successfully';
  END IF;
  CALL dbo.StaffDayAttendance(BranchId, CURDATE(), 0, 0);
END //

-- Day by day between FromDate and ToDate: how many staff of BranchId were marked each way.
CREATE OR REPLACE PROCEDURE dbo.GetStaffAttendanceTotalCountreport(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS UploadDate, SUM(a.Present) AS Present, SUM(a.Absent) AS Absent,
         SUM(a.Holiday) AS Holiday, SUM(a.`Leave`) AS `Leave`, SUM(a.GameLeave) AS GameLeave, SUM(a.SummerVacation) AS SummerVacation,
         SUM(a.Pending) AS Pending, COUNT(*) AS TotalStaff
    FROM dbo.StaffAttendance a
   WHERE a.BranchId = BranchId AND a.IsHostel = 0
     AND a.AttendanceDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
   GROUP BY a.AttendanceDate ORDER BY a.AttendanceDate;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No attendance found');
END //

-- Action: the attendance status (Present, Absent, Leave, ..., Late, Early; ALL) of BranchId's
-- staff on AttendanceDate.
CREATE OR REPLACE PROCEDURE dbo.GetStaffAttendanceByAttendanceStatus(IN BranchId INT, IN AttendanceDate VARCHAR(30), IN Action VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT IFNULL(dbo.ParseDate(AttendanceDate), CURDATE());
  CALL dbo.StaffRangeAttendance(BranchId, vDate, vDate, 0, 0, Action);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The marked days of BranchId's staff between FromDate and ToDate (of staffId, CategoryId when given).
CREATE OR REPLACE PROCEDURE dbo.StaffAttendanceSheet(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN staffId INT,
  IN CategoryId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffRangeAttendance(BranchId, dbo.ParseDate(FromDate), dbo.ParseDate(ToDate), staffId, CategoryId, NULL);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The marked days of staffId (every staff member of BranchId when 0) between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE dbo.GetAttendanceListbyStaffIdandBetweendate(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN staffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffRangeAttendance(BranchId, dbo.ParseDate(FromDate), dbo.ParseDate(ToDate), staffId, 0, NULL);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: the attendance status (as GetStaffAttendanceByAttendanceStatus) of StaffId between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE dbo.GetStaffAttendanceByAttendanceStatusByStaffId(IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN BranchId INT,
  IN StaffId INT, IN Action VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffRangeAttendance(BranchId, dbo.ParseDate(FromDate), dbo.ParseDate(ToDate), StaffId, 0, Action);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Per staff member of BranchId between FromDate and ToDate: days marked and how.
CREATE OR REPLACE PROCEDURE dbo.GetStaffWiseTotalCount(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.StaffId, s.StaffName, COUNT(*) AS Totalday, SUM(a.Present) AS Present, SUM(a.Absent) AS Absent, SUM(a.Holiday) AS Holiday,
         SUM(a.`Leave`) AS `Leave`, SUM(a.GameLeave) AS GameLeave, SUM(a.SummerVacation) AS SummerVacation, SUM(a.Pending) AS Pending
    FROM dbo.StaffAttendance a JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId
   WHERE a.BranchId = BranchId AND a.IsHostel = 0
     AND a.AttendanceDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
   GROUP BY a.StaffId, s.StaffName ORDER BY s.StaffName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The staff of BranchId with the most days present (first result) and absent (second) between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE dbo.GetHighestAbsentPresentStaff(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tCount AS
  SELECT a.StaffId, a.StaffName, a.FatherName, a.ImagePath, a.MobileNo1, a.MobileNo2, a.DesignationId, a.DesignationName,
         SUM(a.Present) AS Present, SUM(a.Absent) AS Absent
    FROM dbo.StaffAttendanceDetail a
   WHERE a.BranchId = BranchId AND a.IsHostel = 0
     AND a.AttendanceDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
   GROUP BY a.StaffId;
  SELECT t.* FROM tCount t WHERE t.Present > 0 ORDER BY t.Present DESC, t.StaffName LIMIT 10;
  SELECT t.* FROM tCount t WHERE t.Absent > 0 ORDER BY t.Absent DESC, t.StaffName LIMIT 10;
  DROP TEMPORARY TABLE tCount;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Studentmasterid's attendance days between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE dbo.GetAttendanceListbyStudentIdandBetweendate(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN Studentmasterid INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.Studentmasterid, a.Calenderdate, a.StudentName, a.ClassName, a.SectionName, a.InTime AS InSchoolTime, a.OutTime AS OutSchoolTime,
         a.Attendance
    FROM dbo.StudentAttendanceDetail a
   WHERE a.BranchId = BranchId AND a.Studentmasterid = Studentmasterid
     AND a.AttendanceDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
   ORDER BY a.AttendanceDate;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Per student of BranchId between FromDate and ToDate: days marked and how.
CREATE OR REPLACE PROCEDURE dbo.GetStudentWiseTotalCount(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.Studentmasterid, a.StudentName, a.ClassName, a.SectionName, COUNT(*) AS Totalday,
         SUM(a.Attendance = 'Present') AS Present, SUM(a.Attendance = 'Absent') AS Absent, SUM(a.Attendance = 'Holiday') AS Holiday,
         SUM(a.Attendance = 'Leave') AS `Leave`, SUM(a.Attendance = 'GameLeave') AS GameLeave,
         SUM(a.Attendance = 'SummerVacation') AS SummerVacation, SUM(a.Attendance = 'Pending') AS Pending
    FROM dbo.StudentAttendanceDetail a
   WHERE a.BranchId = BranchId
     AND a.AttendanceDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
   GROUP BY a.Studentmasterid ORDER BY a.ClassName, a.SectionName, a.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: the attendance (Present, Absent, ...; ALL) of Studentmasterid between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE dbo.GetStudentAttendanceByAttendanceStatusByStudentId(IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN BranchId INT, IN Studentmasterid INT, IN Action VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.Studentmasterid, a.Calenderdate, a.StudentName, a.ClassName, a.SectionName, a.FatherName, a.MobileNo1, a.Reason, a.Attendance,
         a.IsBioMetricAttendance, a.CreateOn
    FROM dbo.StudentAttendanceDetail a
   WHERE a.BranchId = BranchId AND a.Studentmasterid = Studentmasterid
     AND a.AttendanceDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
     AND (IFNULL(Action, '') IN ('', 'ALL') OR a.Attendance = Action)
   ORDER BY a.AttendanceDate;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The students of BranchId with the most days present, absent and on leave between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE dbo.GetHighestAbsentPresentStudent(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tCount AS
  SELECT a.Studentmasterid, a.StudentName, a.ClassName, a.SectionName, a.FatherName, a.ImagePath, a.MobileNo1, a.MobileNo2,
         SUM(a.Attendance = 'Present') AS Present, SUM(a.Attendance = 'Absent') AS Absent, SUM(a.Attendance = 'Leave') AS `Leave`
    FROM dbo.StudentAttendanceDetail a
   WHERE a.BranchId = BranchId
     AND a.AttendanceDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
   GROUP BY a.Studentmasterid;
  SELECT t.* FROM tCount t WHERE t.Present > 0 ORDER BY t.Present DESC, t.StudentName LIMIT 10;
  SELECT t.* FROM tCount t WHERE t.Absent > 0 ORDER BY t.Absent DESC, t.StudentName LIMIT 10;
  SELECT t.* FROM tCount t WHERE t.`Leave` > 0 ORDER BY t.`Leave` DESC, t.StudentName LIMIT 10;
  DROP TEMPORARY TABLE tCount;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Today's hostel register of BranchId's staff.
CREATE OR REPLACE PROCEDURE dbo.SP_GetStaffAttendancehostelList(IN SchoolId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffDayAttendance(BranchId, CURDATE(), 0, 1);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- As SP_AddStaffAttendance, on the hostel register.
CREATE OR REPLACE PROCEDURE dbo.SP_AddHostelStaffAttendance(IN Action VARCHAR(20), IN BranchId INT, IN CreatedBy INT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), IN IpAddress VARCHAR(50), IN tpStaffMarkAttendanceHistory LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'save' THEN
    IF IFNULL(JSON_LENGTH(tpStaffMarkAttendanceHistory), 0) = 0 THEN
      SET Rcode = 0, Rmessage = 'No attendance to save';
    ELSE
      CALL dbo.MarkStaffAttendance(BranchId, CURDATE(), 1, tpStaffMarkAttendanceHistory, CreatedBy, IpAddress, 'Manual');
      SET Rmessage = 'Attendance saved successfully';
    END IF;
  END IF;
  IF Action = 'date' THEN
    SELECT a.StaffId, a.StaffName, a.GenderId, a.Gender, a.ImagePath, a.MobileNo1, a.MobileNo2, a.DesignationId, a.DesignationName,
           a.Present, a.Absent, a.Holiday, a.`Leave`, a.LeaveResion, a.GameLeave, a.SummerVacation, a.Pending, a.UploadDate,
           a.ThreeFourth, a.OneFourth, a.HalfDay, a.OnDuty, a.IpAddress
      FROM dbo.StaffAttendanceDetail a
     WHERE a.BranchId = BranchId AND a.IsHostel = 1
       AND a.AttendanceDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
     ORDER BY a.AttendanceDate, a.StaffName;
  ELSEIF Action IN ('save', 'get') THEN
    CALL dbo.StaffDayAttendance(BranchId, CURDATE(), 0, 1);
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- The staff of the branches of school SchoolId.
CREATE OR REPLACE PROCEDURE hostel.GetSchoolWiseStaff(IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId, s.StaffName, b.SchoolId FROM dbo.StaffMaster s JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
   WHERE b.SchoolId = SchoolId AND s.IsActive = 1 ORDER BY s.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

-- Without a season (SeasonName empty) lists BranchId's seasons. With one: adds it (Id 0) or
-- updates season Id; the dates of a category's seasons may not overlap. Then the list.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetSeasonMaster(IN BranchId INT, IN StaffcategoryId INT, IN Id INT, IN SeasonName VARCHAR(100),
  IN StartDate VARCHAR(30), IN EndDate VARCHAR(30), IN SchoolInTime VARCHAR(20), IN SchoolOutTime VARCHAR(20), IN LateIntime INT,
  IN EarlyOutTime VARCHAR(20), IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vStart DATE DEFAULT dbo.ParseDate(StartDate);
  DECLARE vEnd DATE DEFAULT dbo.ParseDate(EndDate);
  SET Rcode = 1, Rmessage = 'Success';
  IF IFNULL(SeasonName, '') <> '' THEN
    IF vStart IS NULL OR vEnd IS NULL OR vEnd < vStart THEN
      SET Rcode = 0, Rmessage = 'Enter a valid start and end date';
    ELSEIF EXISTS (SELECT 1 FROM dbo.SeasonMaster x WHERE x.BranchId = BranchId AND x.StaffcategoryId = StaffcategoryId AND x.IsActive = 1
                     AND x.Id <> IFNULL(Id, 0) AND x.StartDate <= vEnd AND x.EndDate >= vStart) THEN
      SET Rcode = 0, Rmessage = 'A season of this category already covers these dates';
    ELSEIF IFNULL(Id, 0) = 0 THEN
      INSERT INTO dbo.SeasonMaster (BranchId, StaffcategoryId, SeasonName, StartDate, EndDate, SchoolInTime, SchoolOutTime, LateIntime,
             EarlyOutTime, CreatedBy, IpAddress)
      VALUES (BranchId, StaffcategoryId, SeasonName, vStart, vEnd, SchoolInTime, SchoolOutTime, IFNULL(LateIntime, 0),
             IFNULL(EarlyOutTime, 0), CreatedBy, IpAddress);
      SET Rmessage = 'Season saved successfully';
    ELSE
      UPDATE dbo.SeasonMaster x SET x.StaffcategoryId = StaffcategoryId, x.SeasonName = SeasonName, x.StartDate = vStart, x.EndDate = vEnd,
             x.SchoolInTime = SchoolInTime, x.SchoolOutTime = SchoolOutTime, x.LateIntime = IFNULL(LateIntime, 0),
             x.EarlyOutTime = IFNULL(EarlyOutTime, 0), x.IpAddress = IpAddress
       WHERE x.Id = Id AND x.BranchId = BranchId;
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Season updated successfully', 'Season not found');
    END IF;
  END IF;
  SELECT x.Id, x.StaffcategoryId, c.StaffCategory, x.SeasonName, DATE_FORMAT(x.StartDate, '%d-%m-%Y') AS StartDate,
         DATE_FORMAT(x.EndDate, '%d-%m-%Y') AS EndDate, x.SchoolInTime, x.SchoolOutTime, x.LateIntime, x.EarlyOutTime, x.IsActive,
         DATE_FORMAT(x.Uploaddate, '%d-%m-%Y') AS Uploaddate
    FROM dbo.SeasonMaster x LEFT JOIN dbo.StaffCategoryMaster c ON c.StaffCategoryId = x.StaffcategoryId
   WHERE x.BranchId = BranchId ORDER BY x.StartDate;
END //

-- The day's attendance with in/out times of BranchId's staff (of StaffcategoryId when not 0).
CREATE OR REPLACE PROCEDURE dbo.SP_GetStaffAttendanceInOutTimeList(IN StaffcategoryId INT, IN BranchId INT, IN AttendanceDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffDayAttendance(BranchId, IFNULL(dbo.ParseDate(AttendanceDate), CURDATE()), StaffcategoryId, 0);
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE dbo.GetStaffBiometricAttendanceList(IN StaffcategoryId INT, IN BranchId INT, IN AttendanceDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffDayAttendance(BranchId, IFNULL(dbo.ParseDate(AttendanceDate), CURDATE()), StaffcategoryId, 0);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Marks the rows of StaffAttendanceList ([{RowNo, StaffId, Present, ..., AttendanceDate, inTime,
-- InTimeRemarks, OutTime, OutTimeRemarks, IsBiometricStatus}]) on their dates with in/out times.
CREATE OR REPLACE PROCEDURE dbo.MarkStaffInOutAttendance(IN vBranchId INT, IN tp LONGTEXT, IN vCreatedBy INT, IN vIpAddress VARCHAR(50),
  IN vMode VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tMark AS
  SELECT j.*, dbo.ParseDate(j.AttendanceDate) AS vDate
    FROM JSON_TABLE(tp, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId', Present INT PATH '$.Present', Absent INT PATH '$.Absent',
      Holiday INT PATH '$.Holiday', GameLeave INT PATH '$.GameLeave', SummerVacation INT PATH '$.SummerVacation', Pending INT PATH '$.Pending',
      `Leave` INT PATH '$.Leave', LeaveResion VARCHAR(500) PATH '$.LeaveResion', AttendanceDate VARCHAR(30) PATH '$.AttendanceDate',
      InTime VARCHAR(20) PATH '$.inTime', InTimeRemarks VARCHAR(500) PATH '$.InTimeRemarks', OutTime VARCHAR(20) PATH '$.OutTime',
      OutTimeRemarks VARCHAR(500) PATH '$.OutTimeRemarks', IsBiometricStatus INT PATH '$.IsBiometricStatus')) j
   WHERE j.StaffId IS NOT NULL;
  IF NOT EXISTS (SELECT 1 FROM tMark) THEN
    SET Rcode = 0, Rmessage = 'No attendance to save';
  ELSEIF EXISTS (SELECT 1 FROM tMark t WHERE t.vDate IS NULL) THEN
    SET Rcode = 0, Rmessage = 'Attendance date is required';
  ELSE
    DELETE a FROM dbo.StaffAttendance a JOIN tMark t ON t.StaffId = a.StaffId AND t.vDate = a.AttendanceDate WHERE a.IsHostel = 0;
    INSERT INTO dbo.StaffAttendance (BranchId, StaffId, AttendanceDate, Present, Absent, Holiday, `Leave`, LeaveResion, GameLeave,
           SummerVacation, Pending, InTime, InTimeRemarks, OutTime, OutTimeRemarks, InTimeCreateOn, InAttendanceMode, IsBiometricStatus,
           CreatedBy, IpAddress)
    SELECT vBranchId, t.StaffId, t.vDate, IFNULL(t.Present, 0), IFNULL(t.Absent, 0), IFNULL(t.Holiday, 0), IFNULL(t.`Leave`, 0), t.LeaveResion,
           IFNULL(t.GameLeave, 0), IFNULL(t.SummerVacation, 0), IFNULL(t.Pending, 0), NULLIF(t.InTime, ''), t.InTimeRemarks,
           NULLIF(t.OutTime, ''), t.OutTimeRemarks, IF(IFNULL(t.InTime, '') = '', NULL, NOW()), vMode, IFNULL(t.IsBiometricStatus, 0),
           vCreatedBy, vIpAddress
      FROM tMark t JOIN dbo.StaffMaster s ON s.StaffMasterId = t.StaffId;
    SET Rcode = 1, Rmessage = 'Attendance saved successfully';
  END IF;
  DROP TEMPORARY TABLE tMark;
END //

CREATE OR REPLACE PROCEDURE dbo.SaveStaffAttendanceInOutTimeMannualorBioMetric(IN BranchId INT, IN StaffAttendanceList LONGTEXT,
  IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.MarkStaffInOutAttendance(BranchId, StaffAttendanceList, CreatedBy, IpAddress, 'Manual', Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.SaveStaffAttendanceInOutTimeMannualorBioMetric2(IN BranchId INT, IN StaffAttendanceList LONGTEXT,
  IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.MarkStaffInOutAttendance(BranchId, StaffAttendanceList, CreatedBy, IpAddress, 'Biometric', Rcode, Rmessage);
END //

DELIMITER ;

DELIMITER //

-- The ACR rows (main report, classes taught, publications, session notes) of the staff in
-- tStaffIds, of BranchId, of Session when given.
CREATE OR REPLACE PROCEDURE dbo.SelectAnnualConfidentialReport(IN vBranchId INT, IN vSession VARCHAR(20))
BEGIN
  SELECT r.StaffId, r.BranchId AS Branchid, r.Session, s.StaffName, s.FatherName, DATE_FORMAT(s.JoiningDate, '%d-%m-%Y') AS JoiningDate,
         DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, s.AddressLine1, s.AddressLine2, s.Qualification, s.DesignationName, r.`6`, r.`7`, r.`8`, r.`11`, r.`12`, r.`14_b`, r.`15`, r.`16`, r.`17`, r.`18`, r.`19`, r.`20`, r.`21`, r.`23`, r.`24`, r.`25`, r.`26`, r.`27`, r.`28`, r.`29`, r.`30`, r.`31`, r.`32_a_1`, r.`32_a_2`, r.`32_b_3`, r.`32_b_4`, r.`32_b_5`, r.`32_c_6`, r.`32_c_7`, r.`32_c_8`, r.`33`,
         DATE_FORMAT(r.Inserted, '%d-%m-%Y') AS Inserted, r.noticerecieved
    FROM dbo.AnnualConfidentialReport r JOIN tStaffIds t ON t.StaffId = r.StaffId JOIN dbo.StaffDetail s ON s.StaffMasterId = r.StaffId
   WHERE r.BranchId = vBranchId AND (IFNULL(vSession, '') = '' OR r.Session = vSession) ORDER BY s.StaffName, r.Session;
  SELECT r.StaffId, r.BranchId, r.Session, r.Class, r.Subject, r.Periods_Per_Week
    FROM dbo.AnnualConfidentialReport13 r JOIN tStaffIds t ON t.StaffId = r.StaffId
   WHERE r.BranchId = vBranchId AND (IFNULL(vSession, '') = '' OR r.Session = vSession) ORDER BY r.Id;
  SELECT r.StaffId, r.BranchId, r.Session, r.Book_ArticalName, r.Author, r.Remarks
    FROM dbo.AnnualConfidentialReport22 r JOIN tStaffIds t ON t.StaffId = r.StaffId
   WHERE r.BranchId = vBranchId AND (IFNULL(vSession, '') = '' OR r.Session = vSession) ORDER BY r.Id;
  SELECT r.StaffId, r.BranchId, r.Session, r.Description
    FROM dbo.ACRQuestion14a r JOIN tStaffIds t ON t.StaffId = r.StaffId
   WHERE r.BranchId = vBranchId AND (IFNULL(vSession, '') = '' OR r.ReportSession = vSession) ORDER BY r.Id;
END //

-- Action: SAVE stores StaffId's annual confidential report of Session in BranchId (the answers,
-- tpAnnualConfidentialReport13 [{Class, Subject, Periods_Per_Week}], tpAnnualConfidentialReport22
-- [{Book_ArticalName, Author, Remarks}], tpACRQuestion_14_a [{Session, Description}]); saving
-- again replaces it. GET returns it. Both return the four result sets.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetAnnualConfidentialReport(IN tpAnnualConfidentialReport13 LONGTEXT,
  IN tpAnnualConfidentialReport22 LONGTEXT, IN tpACRQuestion_14_a LONGTEXT, IN Action VARCHAR(20), IN Session VARCHAR(20), IN CreatedBy INT,
  IN StaffId INT, IN BranchId INT, IN ipAddress VARCHAR(50), IN noticerecieved VARCHAR(500), IN `6` TEXT, IN `7` TEXT, IN `8` TEXT, IN `11` TEXT, IN `12` TEXT, IN `14_b` TEXT, IN `15` TEXT, IN `16` TEXT, IN `17` TEXT, IN `18` TEXT, IN `19` TEXT, IN `20` TEXT, IN `21` TEXT, IN `23` TEXT, IN `24` TEXT, IN `25` TEXT, IN `26` TEXT, IN `27` TEXT, IN `28` TEXT, IN `29` TEXT, IN `30` TEXT, IN `31` TEXT, IN `32_a_1` TEXT, IN `32_a_2` TEXT, IN `32_b_3` TEXT, IN `32_b_4` TEXT, IN `32_b_5` TEXT, IN `32_c_6` TEXT, IN `32_c_7` TEXT, IN `32_c_8` TEXT, IN `33` TEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(Session, '') = '' THEN
      SET Rcode = 0, Rmessage = 'Session is required';
    ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSE
      DELETE FROM dbo.AnnualConfidentialReport WHERE AnnualConfidentialReport.StaffId = StaffId AND AnnualConfidentialReport.BranchId = BranchId
         AND AnnualConfidentialReport.Session = Session;
      DELETE FROM dbo.AnnualConfidentialReport13 WHERE AnnualConfidentialReport13.StaffId = StaffId
         AND AnnualConfidentialReport13.BranchId = BranchId AND AnnualConfidentialReport13.Session = Session;
      DELETE FROM dbo.AnnualConfidentialReport22 WHERE AnnualConfidentialReport22.StaffId = StaffId
         AND AnnualConfidentialReport22.BranchId = BranchId AND AnnualConfidentialReport22.Session = Session;
      DELETE FROM dbo.ACRQuestion14a WHERE ACRQuestion14a.StaffId = StaffId AND ACRQuestion14a.BranchId = BranchId
         AND ACRQuestion14a.ReportSession = Session;
      INSERT INTO dbo.AnnualConfidentialReport (StaffId, BranchId, Session, noticerecieved, `6`, `7`, `8`, `11`, `12`, `14_b`, `15`, `16`, `17`, `18`, `19`, `20`, `21`, `23`, `24`, `25`, `26`, `27`, `28`, `29`, `30`, `31`, `32_a_1`, `32_a_2`, `32_b_3`, `32_b_4`, `32_b_5`, `32_c_6`, `32_c_7`, `32_c_8`, `33`, CreatedBy, IpAddress)
      VALUES (StaffId, BranchId, Session, noticerecieved, `6`, `7`, `8`, `11`, `12`, `14_b`, `15`, `16`, `17`, `18`, `19`, `20`, `21`, `23`, `24`, `25`, `26`, `27`, `28`, `29`, `30`, `31`, `32_a_1`, `32_a_2`, `32_b_3`, `32_b_4`, `32_b_5`, `32_c_6`, `32_c_7`, `32_c_8`, `33`, CreatedBy, ipAddress);
      INSERT INTO dbo.AnnualConfidentialReport13 (StaffId, BranchId, Session, Class, Subject, Periods_Per_Week)
      SELECT StaffId, BranchId, Session, j.Class, j.Subject, j.Periods_Per_Week
        FROM JSON_TABLE(IFNULL(tpAnnualConfidentialReport13, '[]'), '$[*]' COLUMNS (Class VARCHAR(100) PATH '$.Class',
             Subject VARCHAR(100) PATH '$.Subject', Periods_Per_Week VARCHAR(20) PATH '$.Periods_Per_Week')) j;
      INSERT INTO dbo.AnnualConfidentialReport22 (StaffId, BranchId, Session, Book_ArticalName, Author, Remarks)
      SELECT StaffId, BranchId, Session, j.Book_ArticalName, j.Author, j.Remarks
        FROM JSON_TABLE(IFNULL(tpAnnualConfidentialReport22, '[]'), '$[*]' COLUMNS (Book_ArticalName VARCHAR(500) PATH '$.Book_ArticalName',
             Author VARCHAR(200) PATH '$.Author', Remarks VARCHAR(500) PATH '$.Remarks')) j;
      INSERT INTO dbo.ACRQuestion14a (StaffId, BranchId, ReportSession, Session, Description)
      SELECT StaffId, BranchId, Session, j.Session, j.Description
        FROM JSON_TABLE(IFNULL(tpACRQuestion_14_a, '[]'), '$[*]' COLUMNS (Session VARCHAR(20) PATH '$.Session',
             Description VARCHAR(1000) PATH '$.Description')) j;
      SET Rmessage = 'Report saved successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CREATE OR REPLACE TEMPORARY TABLE tStaffIds AS SELECT StaffId AS StaffId;
  CALL dbo.SelectAnnualConfidentialReport(BranchId, Session);
  DROP TEMPORARY TABLE tStaffIds;
END //

-- The annual confidential reports (every session) of the staff in StaffId ([{StaffId}]) in BranchId.
CREATE OR REPLACE PROCEDURE dbo.GetAnnualConfidentialReport(IN StaffId LONGTEXT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tStaffIds AS
    SELECT DISTINCT j.StaffId FROM JSON_TABLE(IFNULL(StaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) j;
  CALL dbo.SelectAnnualConfidentialReport(BranchId, NULL);
  DROP TEMPORARY TABLE tStaffIds;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The staff of BranchId (of StaffCategoryId, EmployeeType when given; IsActive = EmployeeStatus)
-- with whether a report is in: ACR of SessionNew, TDS form, or appraisal of FromMonth (vKind).
-- Action: SUBMITTED keeps those with one, NOTSUBMITTED those without, anything else (ALL) every one.
CREATE OR REPLACE PROCEDURE dbo.StaffSubmissionReport(IN vKind VARCHAR(20), IN Action VARCHAR(20), IN StaffCategoryId INT, IN BranchId INT,
  IN vKey VARCHAR(20), IN EmployeeStatus INT, IN EmployeeType VARCHAR(50))
BEGIN
  SELECT x.* FROM (
    SELECT s.StaffMasterId AS StaffId, s.StaffName, s.FatherName, s.MobileNo1 AS MobileNo, IF(s.IsActive = 1, 'Active', 'Inactive') AS Status,
           IF(CASE vKind
                WHEN 'ACR' THEN EXISTS (SELECT 1 FROM dbo.AnnualConfidentialReport r WHERE r.StaffId = s.StaffMasterId AND r.BranchId = BranchId
                                          AND (IFNULL(vKey, '') = '' OR r.Session = vKey))
                WHEN 'TDS' THEN EXISTS (SELECT 1 FROM dbo.StaffTDSDetails r WHERE r.StaffId = s.StaffMasterId AND r.BranchId = BranchId)
                ELSE EXISTS (SELECT 1 FROM dbo.AppraisalForm r WHERE r.StaffId = s.StaffMasterId AND r.BranchId = BranchId
                               AND (IFNULL(vKey, '') = '' OR r.FromMonth = vKey)) END, 'Submitted', 'Not Submitted') AS ACRStatus,
           s.DesignationName
      FROM dbo.StaffDetail s
     WHERE s.BranchId = BranchId AND s.IsActive = IFNULL(EmployeeStatus, 1)
       AND (IFNULL(StaffCategoryId, 0) = 0 OR s.StaffCategoryId = StaffCategoryId)
       AND (IFNULL(EmployeeType, '') IN ('', '0') OR s.StaffType = EmployeeType)) x
   WHERE (Action = 'SUBMITTED' AND x.ACRStatus = 'Submitted') OR (Action = 'NOTSUBMITTED' AND x.ACRStatus = 'Not Submitted')
      OR IFNULL(Action, '') NOT IN ('SUBMITTED', 'NOTSUBMITTED')
   ORDER BY x.StaffName;
END //

CREATE OR REPLACE PROCEDURE dbo.GetStaffRecordWithACRSubmitted(IN Action VARCHAR(20), IN StaffCategoryId INT, IN BranchId INT,
  IN SessionNew VARCHAR(20), IN EmployeeStatus INT, IN EmployeeType VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffSubmissionReport('ACR', Action, StaffCategoryId, BranchId, SessionNew, EmployeeStatus, EmployeeType);
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE dbo.GetStaffRecordfromtdsform(IN Action VARCHAR(20), IN StaffCategoryId INT, IN BranchId INT,
  IN EmployeeStatus INT, IN EmployeeType VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffSubmissionReport('TDS', Action, StaffCategoryId, BranchId, NULL, EmployeeStatus, EmployeeType);
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE dbo.GetStaffRecordWithAppraisalSubmitted(IN Action VARCHAR(20), IN StaffCategoryId INT, IN BranchId INT,
  IN EmployeeStatus INT, IN FromMonth VARCHAR(20), IN EmployeeType VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffSubmissionReport('APPRAISAL', Action, StaffCategoryId, BranchId, FromMonth, EmployeeStatus, EmployeeType);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The appraisal forms of the staff in tStaffIds in vBranchId (of vFromMonth when given).
CREATE OR REPLACE PROCEDURE dbo.SelectAppraisalForm(IN vBranchId INT, IN vFromMonth VARCHAR(20))
BEGIN
  SELECT a.StaffId, a.BranchId, a.ClassSubTaught, a.Punctuality, a.Planning, a.Effectiveness, a.Interest, a.HomeWork, a.ClassControl,
         a.RelationWithStudent, a.RelationWithStaff, a.RelationWithHead, a.Learning, a.AnyAdditionalDuty, a.IfYes, a.Webinar, a.Frequently,
         a.AnyOtherInfo, DATE_FORMAT(s.JoiningDate, '%d-%m-%Y') AS JoiningDate, s.StaffName, s.EmergencyMobileNo, s.DesignationName,
         s.FatherName, a.FromMonth
    FROM dbo.AppraisalForm a JOIN tStaffIds t ON t.StaffId = a.StaffId JOIN dbo.StaffDetail s ON s.StaffMasterId = a.StaffId
   WHERE a.BranchId = vBranchId AND (IFNULL(vFromMonth, '') = '' OR a.FromMonth = vFromMonth)
   ORDER BY s.StaffName, a.FromMonth;
END //

-- Action: SAVE adds StaffId's appraisal of FromMonth (one a month), UPDATE changes it, GET returns
-- StaffId's appraisals (of FromMonth when given). Each returns the rows.
CREATE OR REPLACE PROCEDURE dbo.AppraisalForm(IN BranchId INT, IN Action VARCHAR(20), IN StaffId INT, IN Session VARCHAR(20),
  IN ClassSubTaught VARCHAR(500), IN Punctuality VARCHAR(100), IN Planning VARCHAR(100), IN Effectiveness VARCHAR(100), IN Interest VARCHAR(100),
  IN HomeWork VARCHAR(100), IN ClassControl VARCHAR(100), IN RelationWithStudent VARCHAR(100), IN RelationWithStaff VARCHAR(100),
  IN RelationWithHead VARCHAR(100), IN Learning VARCHAR(100), IN AnyAdditionalDuty VARCHAR(100), IN IfYes VARCHAR(500), IN Webinar VARCHAR(500),
  IN Frequently VARCHAR(100), IN AnyOtherInfo VARCHAR(1000), IN FromMonth VARCHAR(20), IN IpAddress VARCHAR(50), IN CreatedBy INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vExists INT DEFAULT (SELECT COUNT(*) FROM dbo.AppraisalForm a WHERE a.StaffId = StaffId AND a.BranchId = BranchId
                                  AND a.FromMonth <=> FromMonth);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSEIF vExists > 0 THEN
      SET Rcode = 0, Rmessage = 'Appraisal form already submitted for this month';
    ELSE
      INSERT INTO dbo.AppraisalForm (StaffId, BranchId, Session, FromMonth, ClassSubTaught, Punctuality, Planning, Effectiveness, Interest,
             HomeWork, ClassControl, RelationWithStudent, RelationWithStaff, RelationWithHead, Learning, AnyAdditionalDuty, IfYes, Webinar,
             Frequently, AnyOtherInfo, CreatedBy, IpAddress)
      VALUES (StaffId, BranchId, Session, FromMonth, ClassSubTaught, Punctuality, Planning, Effectiveness, Interest, HomeWork, ClassControl,
             RelationWithStudent, RelationWithStaff, RelationWithHead, Learning, AnyAdditionalDuty, IfYes, Webinar, Frequently, AnyOtherInfo,
             CreatedBy, IpAddress);
      SET Rmessage = 'Appraisal form saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.AppraisalForm a SET a.Session = Session, a.ClassSubTaught = ClassSubTaught, a.Punctuality = Punctuality, a.Planning = Planning,
           a.Effectiveness = Effectiveness, a.Interest = Interest, a.HomeWork = HomeWork, a.ClassControl = ClassControl,
           a.RelationWithStudent = RelationWithStudent, a.RelationWithStaff = RelationWithStaff, a.RelationWithHead = RelationWithHead,
           a.Learning = Learning, a.AnyAdditionalDuty = AnyAdditionalDuty, a.IfYes = IfYes, a.Webinar = Webinar, a.Frequently = Frequently,
           a.AnyOtherInfo = AnyOtherInfo, a.IpAddress = IpAddress
     WHERE a.StaffId = StaffId AND a.BranchId = BranchId AND a.FromMonth <=> FromMonth;
    SET Rcode = IF(vExists > 0, 1, 0), Rmessage = IF(vExists > 0, 'Appraisal form updated successfully', 'Appraisal form not found');
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CREATE OR REPLACE TEMPORARY TABLE tStaffIds AS SELECT StaffId AS StaffId;
  CALL dbo.SelectAppraisalForm(BranchId, FromMonth);
  DROP TEMPORARY TABLE tStaffIds;
END //

-- The appraisal forms of FromMonth of the staff in StaffId ([{StaffId}]) in BranchId.
CREATE OR REPLACE PROCEDURE dbo.GetAppraisalForm(IN BranchId INT, IN FromMonth VARCHAR(20), IN StaffId LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tStaffIds AS
    SELECT DISTINCT j.StaffId FROM JSON_TABLE(IFNULL(StaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) j;
  CALL dbo.SelectAppraisalForm(BranchId, FromMonth);
  DROP TEMPORARY TABLE tStaffIds;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: SAVE stores StaffId's 2023 appraisal of FromMonth (saving again replaces it), GET lists
-- BranchId's (StaffId's when not 0; of FromMonth when given).
CREATE OR REPLACE PROCEDURE examptc.AppraisalForm2023(IN Action VARCHAR(20), IN BranchId INT, IN FromMonth VARCHAR(20), IN StaffId INT,
  IN Punctuality INT, IN Confidence INT, IN BodyLanguage INT, IN AcademicResponsibility INT, IN ExecutionofDuty INT, IN CommunicationSkill INT,
  IN Prepration INT, IN ImplementationofLesson INT, IN ClassRoomManagement INT, IN StudentFeedback INT, IN intrectionStudents INT,
  IN interactionStaffMember INT, IN InvolvementinSchool INT, IN EvaluationWork INT, IN AssigmentPrepration INT, IN LibraryVist INT,
  IN CreatedBy INT, IN AdditionalDuty VARCHAR(500), IN SeminarAttended VARCHAR(500), IN ContributioninProject VARCHAR(500),
  IN OtherInfo VARCHAR(1000), IN ClassSubjectTaught VARCHAR(500), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSE
      DELETE FROM examptc.AppraisalForm2023 WHERE AppraisalForm2023.StaffId = StaffId AND AppraisalForm2023.BranchId = BranchId
         AND AppraisalForm2023.FromMonth <=> FromMonth;
      INSERT INTO examptc.AppraisalForm2023 (StaffId, BranchId, FromMonth, Punctuality, Confidence, BodyLanguage, AcademicResponsibility,
             ExecutionofDuty, CommunicationSkill, Prepration, ImplementationofLesson, ClassRoomManagement, StudentFeedback, intrectionStudents,
             interactionStaffMember, InvolvementinSchool, EvaluationWork, AssigmentPrepration, LibraryVist, AdditionalDuty, SeminarAttended,
             ContributioninProject, OtherInfo, ClassSubjectTaught, CreatedBy)
      VALUES (StaffId, BranchId, FromMonth, Punctuality, Confidence, BodyLanguage, AcademicResponsibility, ExecutionofDuty, CommunicationSkill,
             Prepration, ImplementationofLesson, ClassRoomManagement, StudentFeedback, intrectionStudents, interactionStaffMember,
             InvolvementinSchool, EvaluationWork, AssigmentPrepration, LibraryVist, AdditionalDuty, SeminarAttended, ContributioninProject,
             OtherInfo, ClassSubjectTaught, CreatedBy);
      SET Rmessage = 'Appraisal form saved successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.StaffId, a.BranchId, IFNULL(a.Punctuality, 0) AS Punctuality, IFNULL(a.Confidence, 0) AS Confidence,
         IFNULL(a.BodyLanguage, 0) AS BodyLanguage, IFNULL(a.AcademicResponsibility, 0) AS AcademicResponsibility,
         IFNULL(a.ExecutionofDuty, 0) AS ExecutionofDuty, IFNULL(a.CommunicationSkill, 0) AS CommunicationSkill,
         IFNULL(a.Prepration, 0) AS Prepration, IFNULL(a.ImplementationofLesson, 0) AS ImplementationofLesson,
         IFNULL(a.ClassRoomManagement, 0) AS ClassRoomManagement, IFNULL(a.StudentFeedback, 0) AS StudentFeedback,
         IFNULL(a.intrectionStudents, 0) AS intrectionStudents, IFNULL(a.interactionStaffMember, 0) AS interactionStaffMember,
         IFNULL(a.InvolvementinSchool, 0) AS InvolvementinSchool, IFNULL(a.EvaluationWork, 0) AS EvaluationWork,
         IFNULL(a.AssigmentPrepration, 0) AS AssigmentPrepration, IFNULL(a.LibraryVist, 0) AS LibraryVist, a.AdditionalDuty,
         a.SeminarAttended, a.ContributioninProject, a.OtherInfo, a.ClassSubjectTaught, a.FromMonth
    FROM examptc.AppraisalForm2023 a
   WHERE a.BranchId = BranchId AND (IFNULL(StaffId, 0) = 0 OR a.StaffId = StaffId) AND (IFNULL(FromMonth, '') = '' OR a.FromMonth = FromMonth)
   ORDER BY a.StaffId, a.FromMonth;
END //

-- Action: SAVE stores StaffId's 2024 appraisal of FromMonth (saving again replaces it), GET lists
-- BranchId's (StaffId's when not 0; of FromMonth when given), with the classes and subjects the staff member teaches.
CREATE OR REPLACE PROCEDURE examptc.AppraisalForm2024Model(IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT, IN CreatedBy INT,
  IN Punctuality VARCHAR(100), IN PlanningAndPreparation VARCHAR(100), IN Effectiveness VARCHAR(100), IN WorkInterest VARCHAR(100),
  IN HomeworkChecking VARCHAR(100), IN AnySpecialTask VARCHAR(500), IN SpecialAchievements VARCHAR(500), IN CoCurricularActivities VARCHAR(500),
  IN AdviceFromPrincipal VARCHAR(500), IN CheckedByPrincipal VARCHAR(100), IN ParentsComplaint VARCHAR(500), IN WorkshopsAndWebinars VARCHAR(500),
  IN ClassDiscipline VARCHAR(100), IN RelationWithStudents VARCHAR(100), IN RelationWithColleagues VARCHAR(100), IN LearningHabit VARCHAR(100),
  IN SpecifiedDutyAssigned VARCHAR(500), IN Results VARCHAR(500), IN FromMonth VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSE
      DELETE FROM examptc.AppraisalForm2024 WHERE AppraisalForm2024.StaffId = StaffId AND AppraisalForm2024.BranchId = BranchId
         AND AppraisalForm2024.FromMonth <=> FromMonth;
      INSERT INTO examptc.AppraisalForm2024 (StaffId, BranchId, FromMonth, Punctuality, PlanningAndPreparation, Effectiveness, WorkInterest,
             HomeworkChecking, AnySpecialTask, SpecialAchievements, CoCurricularActivities, AdviceFromPrincipal, CheckedByPrincipal,
             ParentsComplaint, WorkshopsAndWebinars, ClassDiscipline, RelationWithStudents, RelationWithColleagues, LearningHabit,
             SpecifiedDutyAssigned, Results, CreatedBy)
      VALUES (StaffId, BranchId, FromMonth, Punctuality, PlanningAndPreparation, Effectiveness, WorkInterest, HomeworkChecking, AnySpecialTask,
             SpecialAchievements, CoCurricularActivities, AdviceFromPrincipal, CheckedByPrincipal, ParentsComplaint, WorkshopsAndWebinars,
             ClassDiscipline, RelationWithStudents, RelationWithColleagues, LearningHabit, SpecifiedDutyAssigned, Results, CreatedBy);
      SET Rmessage = 'Appraisal form saved successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.StaffId, a.BranchId, s.StaffName, s.DesignationName, a.Punctuality, a.PlanningAndPreparation, a.Effectiveness, a.WorkInterest,
         a.HomeworkChecking, a.AnySpecialTask, a.SpecialAchievements, a.CoCurricularActivities, a.AdviceFromPrincipal, a.CheckedByPrincipal,
         a.ParentsComplaint, a.WorkshopsAndWebinars, a.ClassDiscipline, a.RelationWithStudents, a.RelationWithColleagues, a.LearningHabit,
         a.SpecifiedDutyAssigned, a.Results, a.FromMonth,
         (SELECT GROUP_CONCAT(DISTINCT c.ClassName ORDER BY c.ClassName) FROM dbo.StaffClassSubjectAssignment x
            JOIN dbo.ClassMaster c ON c.ClassId = x.ClassId WHERE x.StaffId = a.StaffId AND x.IsActive = 1) AS ClassMasterName,
         (SELECT GROUP_CONCAT(DISTINCT sub.SubjectName ORDER BY sub.SubjectName) FROM dbo.StaffClassSubjectAssignment x
            JOIN dbo.SubjectMaster sub ON sub.SubjectId = x.SubjectId WHERE x.StaffId = a.StaffId AND x.IsActive = 1) AS SubjectName
    FROM examptc.AppraisalForm2024 a JOIN dbo.StaffDetail s ON s.StaffMasterId = a.StaffId
   WHERE a.BranchId = BranchId AND (IFNULL(StaffId, 0) = 0 OR a.StaffId = StaffId) AND (IFNULL(FromMonth, '') = '' OR a.FromMonth = FromMonth)
   ORDER BY s.StaffName, a.FromMonth;
END //

DELIMITER ;
