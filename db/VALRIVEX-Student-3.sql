-- VALRIVEX-Student-3: the student procedures of the Student.*.cs pieces SchoolListsAndLabels,
-- SchoolWideLists, ZENRATIAListAndSave, AppDownloadsLabelsAndWebSave, DatewiseListsAndLetterNumbers,
-- CommonSalaryAndLastNumbers, CharacterCertificate (lists, labels,
-- strengths, app downloads, letter numbers, bus numbers, notification templates, staff salary
-- entries); StudentMigration, StudentProfile, StudentQuestionPaper, StudentRegistration and
-- StudentRegistrationCount. The student row is dbo.StudentMaster (Common.sql) read through the
-- dbo.StudentDetail view of VALRIVEX-Student-1.sql.
-- Houses are dbo.HouseMaster (VALRIVEX-Student-2.sql); the student row holds the house by name.

-- The running letter number of a branch for each kind of letter ('' plain, 'TuitionFee', 'CharacterCertificate').
CREATE TABLE IF NOT EXISTS dbo.BranchLetterNo (
  BranchId INT NOT NULL,
  LetterType VARCHAR(50) NOT NULL,
  LetterNo INT NOT NULL DEFAULT 0,
  UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (BranchId, LetterType)
);

-- Notification message templates.
CREATE TABLE IF NOT EXISTS dbo.NotificationTemplate (
  TemplateId INT AUTO_INCREMENT PRIMARY KEY,
  TemplateName VARCHAR(200) NOT NULL,
  TemplateMessage TEXT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);

-- A month's salary of a staff member as entered on the common salary screen.
CREATE TABLE IF NOT EXISTS salary.StaffSalaryCommon (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  MonthId INT NOT NULL,
  StaffId INT NOT NULL,
  LWOP VARCHAR(50) NULL, BasicConsolePay VARCHAR(50) NULL, EffSalary VARCHAR(50) NULL, EPfSalary VARCHAR(50) NULL,
  EPFMain VARCHAR(50) NULL, FPF VARCHAR(50) NULL, EPF VARCHAR(50) NULL, HMAll VARCHAR(50) NULL, Effec VARCHAR(50) NULL,
  BoardingAll VARCHAR(50) NULL, spcBoardingAll VARCHAR(50) NULL, TDSRecove VARCHAR(50) NULL, TDS VARCHAR(50) NULL,
  NETDeb VARCHAR(50) NULL, SigCLEncashment VARCHAR(50) NULL, SecurityPerMonth VARCHAR(50) NULL, NetSalary VARCHAR(50) NULL,
  OverTime VARCHAR(50) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY (BranchId, MonthId, StaffId)
);

-- A student moving from one branch to another (Status: Pending, Approved, Cancelled).
CREATE TABLE IF NOT EXISTS dbo.StudentMigration (
  MigrationID INT AUTO_INCREMENT PRIMARY KEY,
  FromBranchID INT NOT NULL,
  ToBranchID INT NOT NULL,
  FromStudentMasterId INT NOT NULL DEFAULT 0,
  ToStudentMasterId INT NOT NULL DEFAULT 0,
  FromOnlineWebId INT NOT NULL DEFAULT 0,
  FromAdmissionNumber VARCHAR(50) NULL,
  ToAdmissionNumber VARCHAR(50) NULL,
  StudentName VARCHAR(200) NULL,
  Class VARCHAR(100) NULL,
  Section VARCHAR(100) NULL,
  RollNo VARCHAR(20) NULL,
  FatherName VARCHAR(200) NULL,
  MotherName VARCHAR(200) NULL,
  MigrationFee VARCHAR(50) NULL,
  ReasonShift VARCHAR(500) NULL,
  Status VARCHAR(50) NULL,
  MigtrationDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  MigrationVerifiedDate DATETIME NULL
);

-- The hostel room and building (hostel name) of each student with an active bed.
CREATE OR REPLACE VIEW dbo.StudentHostelRoom AS
SELECT ab.StudentId, r.RoomId, r.RoomNo, bm.BuildingId, bm.BuildingName AS HostelName
FROM hostel.AssignBed ab
JOIN hostel.BedMaster bd ON bd.BedId = ab.BedId
JOIN hostel.RoomMaster r ON r.RoomId = bd.RoomId
JOIN hostel.BuildingMaster bm ON bm.BuildingId = r.BuildingId
WHERE ab.IsActive = 1;

-- A registration with the names its lists read.
CREATE OR REPLACE VIEW dbo.StudentRegistrationDetail AS
SELECT e.*, b.BranchName, CASE e.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' WHEN 3 THEN 'Other' END AS Gender,
  c.ClassName AS ClassEnquiryFor, e.CategoryId AS CategoryCode, cat.CategoryName,
  ci.CityName, IFNULL(ci.StateMasterId, 0) AS StateMasterId, st.StateName, IFNULL(st.CountryMasterId, 0) AS CountryMasterId, co.CountryName,
  e.SpecialProblem AS ProblemName, CASE e.TransactionType WHEN 'Cash' THEN 1 WHEN 'Cheque' THEN 2 WHEN 'Online' THEN 3 ELSE 0 END AS TransactionTypeId,
  e.FeeGroupId AS FeeGroup, fg.FeeGroup AS FeeGroupName
FROM dbo.StudentEnquiryMaster e
LEFT JOIN dbo.BranchMaster b ON b.BranchId = e.BranchId
LEFT JOIN dbo.ClassMaster c ON c.ClassId = e.ClassIdEnquiryFor
LEFT JOIN dbo.CategoryMaster cat ON cat.CategoryId = e.CategoryId
LEFT JOIN dbo.CityMaster ci ON ci.CityId = e.CityId
LEFT JOIN dbo.StateMaster st ON st.StateMasterId = ci.StateMasterId
LEFT JOIN dbo.CountryMaster co ON co.CountryMasterId = st.CountryMasterId
LEFT JOIN fee.FeeGroup fg ON fg.FeeGroupId = e.FeeGroupId;

DELIMITER //

-- ===================== Student.SchoolListsAndLabels.cs =====================

-- Action: GET (any value lists). Students whose IsActive is StudentStatus, admitted between FromDate and
-- ToDate when given, with their concession (Cid), house (HouseId) and hostel room (RoomId, RoomNo).
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter3DateWiseSOLROTIA(
  IN Action VARCHAR(50), IN SchoolId INT, IN ClassId INT, IN SectionId INT, IN BranchId INT,
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), IN StudentId INT, IN StudentStatus INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.*,
    IFNULL((SELECT sc.Cid FROM fee.StudentConcession sc WHERE sc.StudentId = v.StudentId AND sc.IsActive = 1 ORDER BY sc.Caid DESC LIMIT 1), 0) AS Cid,
    IFNULL((SELECT h.HouseId FROM dbo.HouseMaster h WHERE h.BranchId = v.BranchId AND h.HouseName = v.HouseName LIMIT 1), 0) AS HouseId,
    IFNULL(hr.RoomId, 0) AS RoomId, hr.RoomNo
  FROM dbo.StudentDetail v
  LEFT JOIN dbo.StudentHostelRoom hr ON hr.StudentId = v.StudentId
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = IFNULL(StudentStatus, 1)
    AND (FromDate IS NULL OR v.AdmissionDate >= FromDate) AND (ToDate IS NULL OR v.AdmissionDate <= ToDate)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The hostels (buildings) of BranchId.
CREATE OR REPLACE PROCEDURE dbo.GetHostelNamesOfGalbelia(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT bm.BuildingId AS HostelId, bm.BuildingName AS HostelName, bm.BranchId
  FROM hostel.BuildingMaster bm WHERE bm.BranchId = BranchId AND bm.IsActive = 1 ORDER BY bm.BuildingName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students of the branch / class / section (0 = all), of house HouseName and hostel HostelName when given.
CREATE OR REPLACE PROCEDURE examptc.GetStudentListReportForGalbelia(
  IN BranchId INT, IN ClassId INT, IN SectionId INT, IN HouseName VARCHAR(100), IN HostelName VARCHAR(200),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.MotherName, v.MobileNo1, v.ClassName, v.SectionName,
    v.RollNo, v.HouseName, hr.HostelName, hr.RoomNo
  FROM dbo.StudentDetail v
  LEFT JOIN dbo.StudentHostelRoom hr ON hr.StudentId = v.StudentId
  WHERE v.BranchId = BranchId AND v.IsActive = 1
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(HouseName, '') = '' OR v.HouseName = HouseName)
    AND (IFNULL(HostelName, '') = '' OR hr.HostelName = HostelName)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Label data of the active students of a branch, narrowed by class, section, gender (GenderId),
-- house, fee group, hostel (building id), admission number and admission status when given.
CREATE OR REPLACE PROCEDURE dbo.GetStudentDataForLables(
  IN BranchId INT, IN ClassId INT, IN SectionId INT, IN Gender VARCHAR(20), IN HouseName VARCHAR(100),
  IN FeeGroupId VARCHAR(20), IN HostelId VARCHAR(20), IN AdmissionNum VARCHAR(50), IN AdmissionStatus VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.MotherName, v.MobileNo1, v.AddressLine1,
    v.AddressLine2, v.ClassName, v.SectionName, v.RollNo, v.Gender, v.HouseName, v.FeeGroupId, hr.HostelName, hr.RoomNo,
    v.AdmissionStatus, v.BranchName
  FROM dbo.StudentDetail v
  LEFT JOIN dbo.StudentHostelRoom hr ON hr.StudentId = v.StudentId
  WHERE v.BranchId = BranchId AND v.IsActive = 1
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(Gender, '') IN ('', '0') OR v.GenderId = Gender)
    AND (IFNULL(HouseName, '') = '' OR v.HouseName = HouseName)
    AND (IFNULL(FeeGroupId, '') IN ('', '0') OR v.FeeGroupId = FeeGroupId)
    AND (IFNULL(HostelId, '') IN ('', '0') OR hr.BuildingId = HostelId)
    AND (IFNULL(AdmissionNum, '') = '' OR v.AdmissionNumber = AdmissionNum)
    AND (IFNULL(AdmissionStatus, '') = '' OR v.AdmissionStatus = AdmissionStatus)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Label data of the open registrations (not yet admitted) of BranchId.
CREATE OR REPLACE PROCEDURE dbo.GetRegStudentDataForLables(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.StudentEnquiryMasterId, r.RegistrationNo, r.StudentName, r.FatherName, r.MotherName, r.MobileNo1,
    r.AddressLine1, r.AddressLine2, r.ClassEnquiryFor, r.BranchName
  FROM dbo.StudentRegistrationDetail r
  WHERE r.BranchId = BranchId AND r.IsRegistration = 1 AND r.IsActive = 1 AND r.IsAdmission = 0
  ORDER BY r.StudentEnquiryMasterId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== Student.SchoolWideLists.cs =====================

-- Action: GET (any value lists). Deactivated students of BranchId (0: every branch of SchoolId),
-- deactivated between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.SP_GetDeActiveStudentListWithSchoolId(
  IN Action VARCHAR(50), IN ClassId INT, IN SectionId INT, IN BranchId INT, IN StudentId INT, IN SchoolId INT,
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND (v.BranchId = BranchId OR (IFNULL(BranchId, 0) = 0 AND v.BranchId IN (SELECT b.BranchId FROM dbo.BranchMaster b WHERE b.SchoolId = SchoolId)))
    AND v.IsActive = 0
    AND (FromDate IS NULL OR DATE(v.DeactivatedDateTime) >= FromDate) AND (ToDate IS NULL OR DATE(v.DeactivatedDateTime) <= ToDate)
  ORDER BY v.BranchId, v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). Active students of BranchId (0: every branch of SchoolId), class, section, student (0 = all).
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilterWithSchoolID2(
  IN Action VARCHAR(50), IN ClassId INT, IN SectionId INT, IN BranchId INT, IN StudentId INT, IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND (v.BranchId = BranchId OR (IFNULL(BranchId, 0) = 0 AND v.BranchId IN (SELECT b.BranchId FROM dbo.BranchMaster b WHERE b.SchoolId = SchoolId)))
    AND v.IsActive = 1
  ORDER BY v.BranchId, v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: FEEPAID lists the active students of BranchId (0: every branch of SchoolId) and class /
-- section (0 = all) who have a fee receipt, FEENOTPAID those who have none; PaidAmount sums their receipts.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilterFeePaidFeeNotPaidwithSchoolId(
  IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.MobileNo1, v.BranchName, v.ClassName, v.SectionName, v.RollNo,
    IFNULL((SELECT SUM(r.Amount) FROM fee.FeeReceipt r WHERE r.StudentId = v.StudentId AND r.IsActive = 1), 0) AS PaidAmount
  FROM dbo.StudentDetail v
  WHERE v.IsActive = 1
    AND (v.BranchId = BranchId OR (IFNULL(BranchId, 0) = 0 AND v.BranchId IN (SELECT b.BranchId FROM dbo.BranchMaster b WHERE b.SchoolId = SchoolId)))
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (EXISTS (SELECT 1 FROM fee.FeeReceipt r WHERE r.StudentId = v.StudentId AND r.IsActive = 1)) = (Action = 'FEEPAID')
  ORDER BY v.BranchId, v.ClassId, v.SectionId, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Identity-card fields of the active students of the branch / class / section (0 = all).
CREATE OR REPLACE PROCEDURE dbo.ICardReport(IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.MotherName, v.DOB, v.BloodGroup, v.MobileNo1,
    v.AddressLine1, v.ClassName, v.SectionName, v.RollNo, v.ImagePath, v.BranchName, v.BranchAddress, v.BranchPhoneNo,
    v.BranchLogo, v.Session, v.BusNo, v.HouseName
  FROM dbo.StudentDetail v
  WHERE v.BranchId = BranchId AND v.IsActive = 1
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). Basic details of the active students of BranchId / class / section / student (0 = all).
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentBasicDetailsList(
  IN Action VARCHAR(50), IN SchoolId INT, IN ClassId INT, IN SectionId INT, IN BranchId INT, IN StudentId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = 1
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== Student.ZENRATIAListAndSave.cs =====================

-- Action: GET (any value lists). Students whose IsActive is StudentStatus, admitted between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter3DateWiseZENRATIA(
  IN Action VARCHAR(50), IN SchoolId INT, IN ClassId INT, IN SectionId INT, IN BranchId INT,
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), IN StudentId INT, IN StudentStatus INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = IFNULL(StudentStatus, 1)
    AND (FromDate IS NULL OR v.AdmissionDate >= FromDate) AND (ToDate IS NULL OR v.AdmissionDate <= ToDate)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Saves a student as SP_AddUpdateStudentNew-16-Sep-2024 does (StudentId 0 adds, another id updates;
-- Rcode 0 when the name is empty, the admission number is taken or the student does not exist).
-- The fields this form does not send keep their stored values.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStudentNewZENRATIA(
  IN ShiftRemarks VARCHAR(1000), INOUT StudentId INT, IN StudentName VARCHAR(1000), IN EnrollmentNo VARCHAR(1000),
  IN FatherName VARCHAR(1000), IN MotherName VARCHAR(1000), IN GenderId INT, IN CityId INT, IN AddressLine1 VARCHAR(1000),
  IN AddressLine2 VARCHAR(1000), IN Pincode VARCHAR(1000), IN SubjectList VARCHAR(1000), IN SubjectIdList VARCHAR(1000),
  IN ClassId INT, IN SectionId INT, IN RollNo VARCHAR(1000), IN MobileNo1 VARCHAR(1000), IN MobileNo2 VARCHAR(1000),
  IN LandlineNo VARCHAR(1000), IN AdmissionNo VARCHAR(1000), IN CategoryId INT, IN BankAccountNo VARCHAR(1000),
  IN TransportId INT, IN TerminalId INT, IN FatherJob VARCHAR(1000), IN FatherMaxQualification VARCHAR(1000),
  IN MotherJob VARCHAR(1000), IN MotherMaxQualification VARCHAR(1000), IN AadharNumber VARCHAR(1000),
  IN RegistrationType VARCHAR(1000), IN StudentType VARCHAR(1000), IN InsertedType VARCHAR(1000), IN StudentStatus VARCHAR(1000),
  IN AdmissionDate VARCHAR(20), IN AnniversaryDate VARCHAR(20), IN DOB VARCHAR(20), IN BranchId INT, IN SchoolId INT,
  IN HaveStudy INT, IN InsertedUserID INT, IN IPAddess VARCHAR(1000), IN AdmissionStatus VARCHAR(1000), IN FeeGroupId VARCHAR(20),
  IN FatherAadharNo VARCHAR(1000), IN MotherAadharNo VARCHAR(1000), IN FamilyIdNo VARCHAR(1000), IN ACID INT,
  IN HouseName VARCHAR(1000), IN SubCategory VARCHAR(1000), IN SRNNo VARCHAR(1000), IN ImagePath VARCHAR(1000),
  IN UseTransport VARCHAR(1000), IN UseCafeteria VARCHAR(1000), IN BusNo VARCHAR(1000), IN SiblingName VARCHAR(1000),
  IN SiblingClass VARCHAR(1000), IN FatherImage VARCHAR(1000), IN MotherImage VARCHAR(1000), IN GuardianImage1 VARCHAR(1000),
  IN GuardianImage2 VARCHAR(1000), IN EmailId VARCHAR(1000), IN AnnualIncome VARCHAR(1000), IN HostelNo VARCHAR(1000),
  IN RegistrationNoix VARCHAR(1000), IN RegistrationNox VARCHAR(1000), IN Remarks VARCHAR(1000), IN CBSERollNoX VARCHAR(1000),
  IN CBSERollNoXII VARCHAR(1000), IN PermanentEducationNum BIGINT, IN CheckBirthCertificate TINYINT, IN CheckFamilyId TINYINT,
  IN CheckTC TINYINT, IN CheckStudentImage TINYINT, IN CheckResult TINYINT, IN CheckAadharCard TINYINT, IN CheckPENNo TINYINT,
  IN CheckSRNNo TINYINT, IN FeeId INT, IN Amount INT, IN Apaarid VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vAWDate VARCHAR(20);
  DECLARE vSpecial, vBpl, vMinority TINYINT DEFAULT 0;
  DECLARE vRelegion, vAchivement VARCHAR(1000);
  SELECT s.AWDate, s.ChildWithSpecialNeed, s.BplHolder, s.Minority, s.Relegion, s.Achivement
    INTO vAWDate, vSpecial, vBpl, vMinority, vRelegion, vAchivement
  FROM dbo.StudentMaster s WHERE s.StudentMasterId = IFNULL(StudentId, 0);
  CALL dbo.`SP_AddUpdateStudentNew-16-Sep-2024`(StudentId, ShiftRemarks, StudentName, EnrollmentNo, FatherName, MotherName,
    GenderId, CityId, AddressLine1, AddressLine2, Pincode, SubjectList, SubjectIdList, ClassId, SectionId, RollNo, MobileNo1,
    MobileNo2, LandlineNo, AdmissionNo, CategoryId, BankAccountNo, TransportId, TerminalId, FatherJob, FatherMaxQualification,
    MotherJob, MotherMaxQualification, AadharNumber, RegistrationType, StudentType, InsertedType, StudentStatus, AdmissionDate,
    AnniversaryDate, DOB, vAWDate, BranchId, SchoolId, HaveStudy, InsertedUserID, IPAddess, AdmissionStatus, FeeGroupId,
    FatherAadharNo, MotherAadharNo, FamilyIdNo, ACID, HouseName, SubCategory, SRNNo, ImagePath, UseTransport, UseCafeteria,
    BusNo, SiblingName, SiblingClass, FatherImage, MotherImage, GuardianImage1, GuardianImage2, EmailId, AnnualIncome, HostelNo,
    RegistrationNoix, RegistrationNox, Remarks, CBSERollNoX, CBSERollNoXII, PermanentEducationNum, CheckBirthCertificate,
    CheckFamilyId, CheckTC, CheckStudentImage, CheckResult, CheckAadharCard, CheckPENNo, CheckSRNNo, vSpecial, vBpl, vMinority,
    vRelegion, vAchivement, FeeId, Amount, Apaarid, Rcode, Rmessage);
END //

-- The siblings of StudentId (both directions of dbo.StudentSibling).
CREATE OR REPLACE PROCEDURE examptc.GetCurrentSibling(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.ClassName, v.SectionName, v.FatherName, v.ImagePath
  FROM dbo.StudentSibling sb
  JOIN dbo.StudentDetail v ON v.StudentId = IF(sb.StudentId = StudentId, sb.PartnerId, sb.StudentId)
  WHERE sb.StudentId = StudentId OR sb.PartnerId = StudentId
  ORDER BY v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: HOUSE counts the active students of BranchId house by house, HOSTEL hostel by hostel
-- (Male, Female, Total). Rcode 0 for another action.
CREATE OR REPLACE PROCEDURE dbo.StrengthGalbelia(IN Action VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'HOUSE' THEN
    SELECT IFNULL(NULLIF(v.HouseName, ''), 'No House') AS HouseName, SUM(v.GenderId = 1) AS Male, SUM(v.GenderId = 2) AS Female, COUNT(*) AS Total
    FROM dbo.StudentDetail v WHERE v.BranchId = BranchId AND v.IsActive = 1
    GROUP BY IFNULL(NULLIF(v.HouseName, ''), 'No House') ORDER BY HouseName;
    SET Rcode = 1, Rmessage = 'Success';
  ELSEIF Action = 'HOSTEL' THEN
    SELECT hr.HostelName, SUM(v.GenderId = 1) AS Male, SUM(v.GenderId = 2) AS Female, COUNT(*) AS Total
    FROM dbo.StudentDetail v JOIN dbo.StudentHostelRoom hr ON hr.StudentId = v.StudentId
    WHERE v.BranchId = BranchId AND v.IsActive = 1
    GROUP BY hr.HostelName ORDER BY hr.HostelName;
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SELECT NULL AS HouseName FROM DUAL WHERE 1 = 0;
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- ===================== Student.AppDownloadsLabelsAndWebSave.cs =====================

-- Active students of each branch in BranchIdSelected (comma-separated ids), class by class.
CREATE OR REPLACE PROCEDURE fee.StudentClassWiseStrength(IN BranchIdSelected VARCHAR(1000), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.BranchId, v.BranchName, v.ClassId, v.ClassName, SUM(v.GenderId = 1) AS Male, SUM(v.GenderId = 2) AS Female, COUNT(*) AS Strength
  FROM dbo.StudentDetail v
  WHERE v.IsActive = 1 AND FIND_IN_SET(v.BranchId, REPLACE(IFNULL(BranchIdSelected, ''), ' ', '')) > 0
  GROUP BY v.BranchId, v.BranchName, v.ClassId, v.ClassName ORDER BY v.BranchId, v.ClassId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- App downloads of the active students of BranchId who have app access (HaveAppacces = 1, "pro"):
-- the counts, then those who have not downloaded the app (AppDownload not 'Yes').
CREATE OR REPLACE PROCEDURE dbo.ProAppNotDownloadedList(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT COUNT(*) AS TotalProStudent, SUM(IFNULL(v.AppDownload, '') = 'Yes') AS Downloaded, SUM(IFNULL(v.AppDownload, '') <> 'Yes') AS NotDownloaded
  FROM dbo.StudentDetail v WHERE v.BranchId = BranchId AND v.IsActive = 1 AND v.HaveAppacces = 1;
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.MobileNo1, v.ClassName, v.SectionName
  FROM dbo.StudentDetail v WHERE v.BranchId = BranchId AND v.IsActive = 1 AND v.HaveAppacces = 1 AND IFNULL(v.AppDownload, '') <> 'Yes'
  ORDER BY v.ClassId, v.SectionId, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Label data of the students of BranchId whose ids are listed in StudentId (comma-separated).
CREATE OR REPLACE PROCEDURE dbo.GetDataForLables(IN BranchId INT, IN StudentId VARCHAR(4000), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.MotherName, v.MobileNo1, v.AddressLine1, v.AddressLine2,
    v.ClassName, v.SectionName, v.RollNo, v.BranchName
  FROM dbo.StudentDetail v
  WHERE v.BranchId = BranchId AND FIND_IN_SET(v.StudentId, REPLACE(IFNULL(StudentId, ''), ' ', '')) > 0
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Label data of the registrations of BranchId whose ids are listed in StudentId (comma-separated).
CREATE OR REPLACE PROCEDURE dbo.GetDataForRegLables(IN BranchId INT, IN StudentId VARCHAR(4000), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.StudentEnquiryMasterId, r.RegistrationNo, r.StudentName, r.FatherName, r.MotherName, r.MobileNo1,
    r.AddressLine1, r.AddressLine2, r.ClassEnquiryFor, r.BranchName
  FROM dbo.StudentRegistrationDetail r
  WHERE r.BranchId = BranchId AND FIND_IN_SET(r.StudentEnquiryMasterId, REPLACE(IFNULL(StudentId, ''), ' ', '')) > 0
  ORDER BY r.StudentEnquiryMasterId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- App downloads of the active students of BranchId: the counts, then the students who have app
-- access (pro) and downloaded, without access and downloaded, pro and not downloaded, without access
-- and not downloaded, all who have not downloaded, and all.
CREATE OR REPLACE PROCEDURE dbo.AppDownloadORnotDownloadList(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS AppStudent;
  CREATE TEMPORARY TABLE AppStudent AS
    SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.MobileNo1, v.ClassName, v.SectionName, v.ClassId, v.SectionId,
      v.HaveAppacces = 1 AS IsPro, IFNULL(v.AppDownload, '') = 'Yes' AS IsDownloaded
    FROM dbo.StudentDetail v WHERE v.BranchId = BranchId AND v.IsActive = 1;
  SELECT COUNT(*) AS TotalStudent, SUM(a.IsPro AND a.IsDownloaded) AS ProDownload, SUM(NOT a.IsPro AND a.IsDownloaded) AS NonProDownload,
    SUM(a.IsPro AND NOT a.IsDownloaded) AS ProNotDownload, SUM(NOT a.IsPro AND NOT a.IsDownloaded) AS NonProNotDownload,
    SUM(NOT a.IsDownloaded) AS NotDownload
  FROM AppStudent a;
  SELECT a.* FROM AppStudent a WHERE a.IsPro AND a.IsDownloaded ORDER BY a.ClassId, a.SectionId, a.StudentName;
  SELECT a.* FROM AppStudent a WHERE NOT a.IsPro AND a.IsDownloaded ORDER BY a.ClassId, a.SectionId, a.StudentName;
  SELECT a.* FROM AppStudent a WHERE a.IsPro AND NOT a.IsDownloaded ORDER BY a.ClassId, a.SectionId, a.StudentName;
  SELECT a.* FROM AppStudent a WHERE NOT a.IsPro AND NOT a.IsDownloaded ORDER BY a.ClassId, a.SectionId, a.StudentName;
  SELECT a.* FROM AppStudent a WHERE NOT a.IsDownloaded ORDER BY a.ClassId, a.SectionId, a.StudentName;
  SELECT a.* FROM AppStudent a ORDER BY a.ClassId, a.SectionId, a.StudentName;
  DROP TEMPORARY TABLE AppStudent;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The documents of the active students of the branch / class / section (0 = all), of admission
-- number AdmissionNum and of the document types listed in DocsIds (comma-separated) when given.
CREATE OR REPLACE PROCEDURE dbo.GetStudentDocumentList(
  IN BranchId INT, IN ClassId INT, IN SectionId INT, IN AdmissionNum VARCHAR(50), IN DocsIds VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.ClassName, v.SectionName, d.Id, d.DocumentTypeId, t.DocumentName,
    d.DocumentPath, DATE_FORMAT(d.UploadDate, '%d-%m-%Y') AS UploadDate
  FROM dbo.StudentDocument d
  JOIN dbo.StudentDetail v ON v.StudentId = d.StudentId
  LEFT JOIN dbo.DocumentTypeMaster t ON t.DocumentTypeId = d.DocumentTypeId
  WHERE d.IsActive = 1 AND v.BranchId = BranchId AND v.IsActive = 1
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(AdmissionNum, '') = '' OR v.AdmissionNumber = AdmissionNum)
    AND (IFNULL(DocsIds, '') IN ('', '0') OR FIND_IN_SET(d.DocumentTypeId, REPLACE(DocsIds, ' ', '')) > 0)
  ORDER BY v.ClassId, v.SectionId, v.StudentName, d.DocumentTypeId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Saves a student from the website form, as SP_AddUpdateStudentNewZENRATIA does (no APAAR id: the stored one stays).
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStudentNewWeb(
  IN ShiftRemarks VARCHAR(1000), INOUT StudentId INT, IN StudentName VARCHAR(1000), IN EnrollmentNo VARCHAR(1000),
  IN FatherName VARCHAR(1000), IN MotherName VARCHAR(1000), IN GenderId INT, IN CityId INT, IN AddressLine1 VARCHAR(1000),
  IN AddressLine2 VARCHAR(1000), IN Pincode VARCHAR(1000), IN SubjectList VARCHAR(1000), IN SubjectIdList VARCHAR(1000),
  IN ClassId INT, IN SectionId INT, IN RollNo VARCHAR(1000), IN MobileNo1 VARCHAR(1000), IN MobileNo2 VARCHAR(1000),
  IN LandlineNo VARCHAR(1000), IN AdmissionNo VARCHAR(1000), IN CategoryId INT, IN BankAccountNo VARCHAR(1000),
  IN TransportId INT, IN TerminalId INT, IN FatherJob VARCHAR(1000), IN FatherMaxQualification VARCHAR(1000),
  IN MotherJob VARCHAR(1000), IN MotherMaxQualification VARCHAR(1000), IN AadharNumber VARCHAR(1000),
  IN RegistrationType VARCHAR(1000), IN StudentType VARCHAR(1000), IN InsertedType VARCHAR(1000), IN StudentStatus VARCHAR(1000),
  IN AdmissionDate VARCHAR(20), IN AnniversaryDate VARCHAR(20), IN DOB VARCHAR(20), IN BranchId INT, IN SchoolId INT,
  IN HaveStudy INT, IN InsertedUserID INT, IN IPAddess VARCHAR(1000), IN AdmissionStatus VARCHAR(1000), IN FeeGroupId VARCHAR(20),
  IN FatherAadharNo VARCHAR(1000), IN MotherAadharNo VARCHAR(1000), IN FamilyIdNo VARCHAR(1000), IN ACID INT,
  IN HouseName VARCHAR(1000), IN SubCategory VARCHAR(1000), IN SRNNo VARCHAR(1000), IN ImagePath VARCHAR(1000),
  IN UseTransport VARCHAR(1000), IN UseCafeteria VARCHAR(1000), IN BusNo VARCHAR(1000), IN SiblingName VARCHAR(1000),
  IN SiblingClass VARCHAR(1000), IN FatherImage VARCHAR(1000), IN MotherImage VARCHAR(1000), IN GuardianImage1 VARCHAR(1000),
  IN GuardianImage2 VARCHAR(1000), IN EmailId VARCHAR(1000), IN AnnualIncome VARCHAR(1000), IN HostelNo VARCHAR(1000),
  IN RegistrationNoix VARCHAR(1000), IN RegistrationNox VARCHAR(1000), IN Remarks VARCHAR(1000), IN CBSERollNoX VARCHAR(1000),
  IN CBSERollNoXII VARCHAR(1000), IN PermanentEducationNum BIGINT, IN CheckBirthCertificate TINYINT, IN CheckFamilyId TINYINT,
  IN CheckTC TINYINT, IN CheckStudentImage TINYINT, IN CheckResult TINYINT, IN CheckAadharCard TINYINT, IN CheckPENNo TINYINT,
  IN CheckSRNNo TINYINT, IN FeeId INT, IN Amount INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vApaarId VARCHAR(1000);
  SELECT s.ApaarId INTO vApaarId FROM dbo.StudentMaster s WHERE s.StudentMasterId = IFNULL(StudentId, 0);
  CALL dbo.SP_AddUpdateStudentNewZENRATIA(ShiftRemarks, StudentId, StudentName, EnrollmentNo, FatherName, MotherName, GenderId,
    CityId, AddressLine1, AddressLine2, Pincode, SubjectList, SubjectIdList, ClassId, SectionId, RollNo, MobileNo1, MobileNo2,
    LandlineNo, AdmissionNo, CategoryId, BankAccountNo, TransportId, TerminalId, FatherJob, FatherMaxQualification, MotherJob,
    MotherMaxQualification, AadharNumber, RegistrationType, StudentType, InsertedType, StudentStatus, AdmissionDate,
    AnniversaryDate, DOB, BranchId, SchoolId, HaveStudy, InsertedUserID, IPAddess, AdmissionStatus, FeeGroupId, FatherAadharNo,
    MotherAadharNo, FamilyIdNo, ACID, HouseName, SubCategory, SRNNo, ImagePath, UseTransport, UseCafeteria, BusNo, SiblingName,
    SiblingClass, FatherImage, MotherImage, GuardianImage1, GuardianImage2, EmailId, AnnualIncome, HostelNo, RegistrationNoix,
    RegistrationNox, Remarks, CBSERollNoX, CBSERollNoXII, PermanentEducationNum, CheckBirthCertificate, CheckFamilyId, CheckTC,
    CheckStudentImage, CheckResult, CheckAadharCard, CheckPENNo, CheckSRNNo, FeeId, Amount, vApaarId, Rcode, Rmessage);
END //

-- ===================== Student.DatewiseListsAndLetterNumbers.cs =====================

-- Action: FEEPAID lists the active students of the class / section (0 = all) who have a fee receipt
-- dated between FromDate and ToDate (when given), FEENOTPAID those who have none; PaidAmount sums those receipts.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilterFeePaidFeeNotPaid_8june2024(
  IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom VARCHAR(20) DEFAULT NULLIF(FromDate, '');
  DECLARE vTo VARCHAR(20) DEFAULT NULLIF(ToDate, '');
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.MobileNo1, v.ClassName, v.SectionName, v.RollNo,
    IFNULL((SELECT SUM(r.Amount) FROM fee.FeeReceipt r WHERE r.StudentId = v.StudentId AND r.IsActive = 1
      AND (vFrom IS NULL OR r.ReceiptDate >= vFrom) AND (vTo IS NULL OR r.ReceiptDate <= vTo)), 0) AS PaidAmount
  FROM dbo.StudentDetail v
  WHERE v.IsActive = 1 AND v.BranchId = BranchId
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (EXISTS (SELECT 1 FROM fee.FeeReceipt r WHERE r.StudentId = v.StudentId AND r.IsActive = 1
      AND (vFrom IS NULL OR r.ReceiptDate >= vFrom) AND (vTo IS NULL OR r.ReceiptDate <= vTo))) = (Action = 'FEEPAID')
  ORDER BY v.ClassId, v.SectionId, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). Active students of the branch / class / section / student (0 = all), admitted between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter_7June2024(
  IN Action VARCHAR(50), IN ClassId INT, IN SectionId INT, IN BranchId INT, IN StudentId INT,
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = 1
    AND (IFNULL(FromDate, '') = '' OR v.AdmissionDate >= FromDate) AND (IFNULL(ToDate, '') = '' OR v.AdmissionDate <= ToDate)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). Active students of the class / section (0 = all) whose AdmissionStatus
-- is 'New', admitted between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilterNewAdmissionListTwoDatewise(
  IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.AdmissionDate, v.FatherName, v.MobileNo1, v.ClassName, v.SectionName, v.RollNo
  FROM dbo.StudentDetail v
  WHERE v.IsActive = 1 AND v.BranchId = BranchId AND v.AdmissionStatus = 'New'
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(FromDate, '') = '' OR v.AdmissionDate >= FromDate) AND (IFNULL(ToDate, '') = '' OR v.AdmissionDate <= ToDate)
  ORDER BY v.AdmissionDate, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The students of BranchId (active or not) whose admission number starts with AdmNo.
CREATE OR REPLACE PROCEDURE dbo.SeachStudentAdmWise(IN AdmNo VARCHAR(50), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.MobileNo1, v.ClassId, v.ClassName, v.SectionId,
    v.SectionName, v.RollNo, v.IsActive
  FROM dbo.StudentDetail v
  WHERE v.BranchId = BranchId AND IFNULL(AdmNo, '') <> '' AND v.AdmissionNumber LIKE CONCAT(AdmNo, '%')
  ORDER BY v.AdmissionNumber;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The active common master values of Schoolid (of its branches, and those for every branch).
CREATE OR REPLACE PROCEDURE dbo.GetCommonMasterValueName(IN Schoolid INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.CommonMasterValueCode, c.CommonMasterCode AS CommonMasterName, c.CommonMasterValueName
  FROM dbo.CommonMasterValue c
  WHERE c.IsActive = 1 AND (c.BranchId IS NULL OR c.BranchId IN (SELECT b.BranchId FROM dbo.BranchMaster b WHERE b.SchoolId = Schoolid))
  ORDER BY c.CommonMasterCode, c.CommonMasterValueName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: Get lists the active templates; Deactivate deactivates TemplateId; Update changes its name
-- and message; any other value (Add) adds one. Each returns the active templates. Rcode 0 when the
-- name is empty on Add / Update, or the template does not exist.
CREATE OR REPLACE PROCEDURE dbo.AddGetNotificationTemplate(
  IN Action VARCHAR(20), IN TemplateId INT, IN TemplateName VARCHAR(200), IN TemplateMessage TEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'Get' THEN
    SET Rcode = 1;
  ELSEIF Action = 'Deactivate' THEN
    UPDATE dbo.NotificationTemplate t SET t.IsActive = 0, t.UpdatedOn = NOW() WHERE t.TemplateId = TemplateId AND t.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Template not found';
    ELSE SET Rmessage = 'Template deactivated successfully'; END IF;
  ELSEIF IFNULL(TRIM(TemplateName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Template name is required';
  ELSEIF Action = 'Update' THEN
    UPDATE dbo.NotificationTemplate t SET t.TemplateName = TemplateName, t.TemplateMessage = TemplateMessage, t.UpdatedOn = NOW()
    WHERE t.TemplateId = TemplateId AND t.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Template not found';
    ELSE SET Rmessage = 'Template updated successfully'; END IF;
  ELSE
    INSERT INTO dbo.NotificationTemplate (TemplateName, TemplateMessage) VALUES (TemplateName, TemplateMessage);
    SET Rmessage = 'Template saved successfully';
  END IF;
  SELECT t.TemplateId, t.TemplateName, t.TemplateMessage FROM dbo.NotificationTemplate t WHERE t.IsActive = 1 ORDER BY t.TemplateId;
END //

-- Sets the bus number BusNo2 on the students of BranchId listed in StudentList (JSON rows of
-- StudentId). Rcode is the number of students changed; 0 when none of them is a student of the branch.
CREATE OR REPLACE PROCEDURE dbo.AddUpdateStudentBusNo(
  IN StudentList LONGTEXT, IN BusNo2 VARCHAR(50), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.StudentMaster s
  JOIN JSON_TABLE(IFNULL(StudentList, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) x ON x.StudentId = s.StudentMasterId
  SET s.BusNo = BusNo2, s.UpdatedOn = NOW()
  WHERE s.BranchId = BranchId;
  SET Rcode = ROW_COUNT();
  SET Rmessage = IF(Rcode = 0, 'No student found', 'Bus number updated successfully');
END //

-- The running letter number of BranchId for LetterType: LetterNo > 0 stores it, 0 only reads it.
CREATE OR REPLACE PROCEDURE dbo.BranchLetterNoGetSave(
  IN LetterType VARCHAR(50), IN BranchId INT, IN LetterNo INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(LetterNo, 0) > 0 THEN
    INSERT INTO dbo.BranchLetterNo (BranchId, LetterType, LetterNo) VALUES (BranchId, LetterType, LetterNo)
    ON DUPLICATE KEY UPDATE LetterNo = VALUES(LetterNo), UpdatedOn = NOW();
    SET Rmessage = 'Letter number saved successfully';
  ELSE
    SET Rmessage = 'Success';
  END IF;
  SET Rcode = 1;
  SELECT l.BranchId, l.LetterNo FROM dbo.BranchLetterNo l WHERE l.BranchId = BranchId AND l.LetterType = LetterType;
END //

-- The plain letter number of BranchId: LetterNo > 0 stores it; returns BranchId, LetterNo.
CREATE OR REPLACE PROCEDURE dbo.GetSaveLetterNo(IN BranchId INT, IN LetterNo INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.BranchLetterNoGetSave('', BranchId, LetterNo, Rcode, Rmessage);
END //

-- Id, name and branch of the active students of the branches in BranchIdSelected (comma-separated).
CREATE OR REPLACE PROCEDURE dbo.GetStudentofMultipleBranch(IN BranchIdSelected VARCHAR(1000), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.BranchId, v.BranchName, v.ClassName, v.SectionName
  FROM dbo.StudentDetail v
  WHERE v.IsActive = 1 AND FIND_IN_SET(v.BranchId, REPLACE(IFNULL(BranchIdSelected, ''), ' ', '')) > 0
  ORDER BY v.BranchId, v.ClassId, v.SectionId, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== Student.CommonSalaryAndLastNumbers.cs =====================

-- Each branch of SchoolId (BranchId only when not 0): active students, with app access, downloaded, not downloaded.
CREATE OR REPLACE PROCEDURE dbo.BranchAppListCount(IN SchoolId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT b.BranchId, b.BranchName, COUNT(s.StudentMasterId) AS TotalStudent, IFNULL(SUM(s.HaveAppacces = 1), 0) AS AppAccess,
    IFNULL(SUM(IFNULL(s.AppDownload, '') = 'Yes'), 0) AS Downloaded, IFNULL(SUM(IFNULL(s.AppDownload, '') <> 'Yes'), 0) AS NotDownloaded
  FROM dbo.BranchMaster b
  LEFT JOIN dbo.StudentMaster s ON s.BranchId = b.BranchId AND s.IsActive = 1
  WHERE (b.SchoolId = SchoolId OR b.BranchId = BranchId) AND (IFNULL(BranchId, 0) = 0 OR b.BranchId = BranchId)
  GROUP BY b.BranchId, b.BranchName ORDER BY b.BranchId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: COUNT gives the active users of each branch (BranchId only when not 0); LIST (any other
-- value) lists the active users of BranchId.
CREATE OR REPLACE PROCEDURE dbo.BranchwiseUserList(IN Action VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'COUNT' THEN
    SELECT b.BranchId, b.BranchName, COUNT(u.UserId) AS TotalUser
    FROM dbo.BranchMaster b LEFT JOIN dbo.UserMaster u ON u.BranchId = b.BranchId AND u.IsActive = 1
    WHERE IFNULL(BranchId, 0) = 0 OR b.BranchId = BranchId
    GROUP BY b.BranchId, b.BranchName ORDER BY b.BranchId;
  ELSE
    SELECT u.UserId, u.UserName, u.BranchId, b.BranchName
    FROM dbo.UserMaster u JOIN dbo.BranchMaster b ON b.BranchId = u.BranchId
    WHERE u.BranchId = BranchId AND u.IsActive = 1 ORDER BY u.UserName;
  END IF;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The admission number last entered in each branch of SchoolId.
CREATE OR REPLACE PROCEDURE dbo.lastEnteredAdmissionNo(IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT b.BranchId, b.BranchName,
    (SELECT s.AdmissionNumber FROM dbo.StudentMaster s WHERE s.BranchId = b.BranchId AND IFNULL(s.AdmissionNumber, '') <> ''
     ORDER BY s.StudentMasterId DESC LIMIT 1) AS LastAdmissionNo
  FROM dbo.BranchMaster b WHERE b.SchoolId = SchoolId ORDER BY b.BranchId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The staff code last entered in each branch of SchoolId.
CREATE OR REPLACE PROCEDURE dbo.GetLastEnteredStaffCode(IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT b.BranchId, b.BranchName,
    (SELECT s.StaffCode FROM dbo.StaffMaster s WHERE s.BranchId = b.BranchId AND IFNULL(s.StaffCode, '') <> ''
     ORDER BY s.StaffMasterId DESC LIMIT 1) AS LastStaffCode
  FROM dbo.BranchMaster b WHERE b.SchoolId = SchoolId ORDER BY b.BranchId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The tuition-fee letter number of BranchId: LetterNo > 0 stores it; returns BranchId, LetterNo.
CREATE OR REPLACE PROCEDURE dbo.GetSaveLetterNo_TuitionFeeSOLROTIA(IN BranchId INT, IN LetterNo INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.BranchLetterNoGetSave('TuitionFee', BranchId, LetterNo, Rcode, Rmessage);
END //

-- Stores the month's salaries of BranchId / MonthId (SalaryDetails: JSON rows, one a staff member),
-- replacing the stored row of the same staff member. Rcode 0 when no row is given.
CREATE OR REPLACE PROCEDURE fee.SaveStaffSalleryDetailsForCommon(
  IN SalaryDetails LONGTEXT, IN BranchId INT, IN MonthId INT, IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF JSON_LENGTH(IFNULL(SalaryDetails, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No salary row given';
    LEAVE proc;
  END IF;
  INSERT INTO salary.StaffSalaryCommon (BranchId, MonthId, StaffId, LWOP, BasicConsolePay, EffSalary, EPfSalary, EPFMain, FPF, EPF,
    HMAll, Effec, BoardingAll, spcBoardingAll, TDSRecove, TDS, NETDeb, SigCLEncashment, SecurityPerMonth, NetSalary, OverTime, CreatedBy)
  SELECT BranchId, MonthId, x.StaffId, x.LWOP, x.BasicConsolePay, x.EffSalary, x.EPfSalary, x.EPFMain, x.FPF, x.EPF, x.HMAll, x.Effec,
    x.BoardingAll, x.spcBoardingAll, x.TDSRecove, x.TDS, x.NETDeb, x.SigCLEncashment, x.SecurityPerMonth, x.NetSalary, x.OverTime, CreatedBy
  FROM JSON_TABLE(SalaryDetails, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId', LWOP VARCHAR(50) PATH '$.LWOP',
    BasicConsolePay VARCHAR(50) PATH '$.BasicConsolePay', EffSalary VARCHAR(50) PATH '$.EffSalary', EPfSalary VARCHAR(50) PATH '$.EPfSalary',
    EPFMain VARCHAR(50) PATH '$.EPFMain', FPF VARCHAR(50) PATH '$.FPF', EPF VARCHAR(50) PATH '$.EPF', HMAll VARCHAR(50) PATH '$.HMAll',
    Effec VARCHAR(50) PATH '$.Effec', BoardingAll VARCHAR(50) PATH '$.BoardingAll', spcBoardingAll VARCHAR(50) PATH '$.spcBoardingAll',
    TDSRecove VARCHAR(50) PATH '$.TDSRecove', TDS VARCHAR(50) PATH '$.TDS', NETDeb VARCHAR(50) PATH '$.NETDeb',
    SigCLEncashment VARCHAR(50) PATH '$.SigCLEncashment', SecurityPerMonth VARCHAR(50) PATH '$.SecurityPerMonth',
    NetSalary VARCHAR(50) PATH '$.NetSalary', OverTime VARCHAR(50) PATH '$.OverTime')) x
  ON DUPLICATE KEY UPDATE LWOP = VALUES(LWOP), BasicConsolePay = VALUES(BasicConsolePay), EffSalary = VALUES(EffSalary),
    EPfSalary = VALUES(EPfSalary), EPFMain = VALUES(EPFMain), FPF = VALUES(FPF), EPF = VALUES(EPF), HMAll = VALUES(HMAll),
    Effec = VALUES(Effec), BoardingAll = VALUES(BoardingAll), spcBoardingAll = VALUES(spcBoardingAll), TDSRecove = VALUES(TDSRecove),
    TDS = VALUES(TDS), NETDeb = VALUES(NETDeb), SigCLEncashment = VALUES(SigCLEncashment), SecurityPerMonth = VALUES(SecurityPerMonth),
    NetSalary = VALUES(NetSalary), OverTime = VALUES(OverTime), CreatedBy = VALUES(CreatedBy);
  SET Rcode = 1, Rmessage = 'Salary saved successfully';
END //

-- Action: GET lists the stored salaries of BranchId / MonthId (StaffId only when not 0); EDIT
-- changes the rows given in SalaryDetails (JSON); DELETE removes StaffId's salary of the month.
-- Each returns the month's salaries. Rcode 0 when the row to change or delete does not exist.
CREATE OR REPLACE PROCEDURE salary.EditDeleteStaffSalaryCommon(
  IN Action VARCHAR(20), IN SalaryDetails LONGTEXT, IN BranchId INT, IN MonthId INT, IN StaffId INT, IN CreatedBy INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'EDIT' THEN
    UPDATE salary.StaffSalaryCommon c
    JOIN JSON_TABLE(IFNULL(SalaryDetails, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId', LWOP VARCHAR(50) PATH '$.LWOP',
      BasicConsolePay VARCHAR(50) PATH '$.BasicConsolePay', EffSalary VARCHAR(50) PATH '$.EffSalary', EPfSalary VARCHAR(50) PATH '$.EPfSalary',
      EPFMain VARCHAR(50) PATH '$.EPFMain', FPF VARCHAR(50) PATH '$.FPF', EPF VARCHAR(50) PATH '$.EPF', HMAll VARCHAR(50) PATH '$.HMAll',
      Effec VARCHAR(50) PATH '$.Effec', BoardingAll VARCHAR(50) PATH '$.BoardingAll', spcBoardingAll VARCHAR(50) PATH '$.spcBoardingAll',
      TDSRecove VARCHAR(50) PATH '$.TDSRecove', TDS VARCHAR(50) PATH '$.TDS', NETDeb VARCHAR(50) PATH '$.NETDeb',
      SigCLEncashment VARCHAR(50) PATH '$.SigCLEncashment', SecurityPerMonth VARCHAR(50) PATH '$.SecurityPerMonth',
      NetSalary VARCHAR(50) PATH '$.NetSalary', OverTime VARCHAR(50) PATH '$.OverTime')) x ON x.StaffId = c.StaffId
    SET c.LWOP = x.LWOP, c.BasicConsolePay = x.BasicConsolePay, c.EffSalary = x.EffSalary, c.EPfSalary = x.EPfSalary, c.EPFMain = x.EPFMain,
      c.FPF = x.FPF, c.EPF = x.EPF, c.HMAll = x.HMAll, c.Effec = x.Effec, c.BoardingAll = x.BoardingAll, c.spcBoardingAll = x.spcBoardingAll,
      c.TDSRecove = x.TDSRecove, c.TDS = x.TDS, c.NETDeb = x.NETDeb, c.SigCLEncashment = x.SigCLEncashment,
      c.SecurityPerMonth = x.SecurityPerMonth, c.NetSalary = x.NetSalary, c.OverTime = x.OverTime, c.CreatedBy = CreatedBy
    WHERE c.BranchId = BranchId AND c.MonthId = MonthId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'No salary row found'; ELSE SET Rmessage = 'Salary updated successfully'; END IF;
  ELSEIF Action = 'DELETE' THEN
    DELETE c FROM salary.StaffSalaryCommon c WHERE c.BranchId = BranchId AND c.MonthId = MonthId AND c.StaffId = StaffId;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'No salary row found'; ELSE SET Rmessage = 'Salary deleted successfully'; END IF;
  END IF;
  SELECT c.StaffId, s.StaffName, s.StaffCode, c.BranchId, c.MonthId, c.LWOP, c.BasicConsolePay, c.EffSalary, c.EPfSalary, c.EPFMain,
    c.FPF, c.EPF, c.HMAll, c.Effec, c.BoardingAll, c.spcBoardingAll, c.TDSRecove, c.TDS, c.NETDeb, c.SigCLEncashment,
    c.SecurityPerMonth, c.NetSalary, c.OverTime
  FROM salary.StaffSalaryCommon c LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = c.StaffId
  WHERE c.BranchId = BranchId AND c.MonthId = MonthId AND (Action <> 'GET' OR IFNULL(StaffId, 0) = 0 OR c.StaffId = StaffId)
  ORDER BY s.StaffName;
END //

-- Action: SAVE stores the standing salary entries of SalaryDetails (JSON rows, one a staff member) in
-- salary.StaffSalaryEntry; GET (and SAVE afterwards) lists the active staff of BranchId with their entry.
-- Rcode 0 when SAVE is given no row.
CREATE OR REPLACE PROCEDURE salary.GetStaffForMasterSalaryEntry(
  IN Action VARCHAR(20), IN SalaryDetails LONGTEXT, IN BranchId INT, IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF JSON_LENGTH(IFNULL(SalaryDetails, '[]')) = 0 THEN
      SET Rcode = 0, Rmessage = 'No salary row given';
    ELSE
      INSERT INTO salary.StaffSalaryEntry (StaffId, BranchId, BasicSalary, HMAll, BoardingAll, TDSPerMonth, AdvancePerMonth, TotalAdvance,
        SecurityPerMonth, TotalSecurity, OtherAllowance1, OtherAllowance2, OtherDeduction1, OtherDeduction2)
      SELECT x.StaffId, BranchId, IFNULL(x.BasicSalary, 0), IFNULL(x.HMAll, 0), IFNULL(x.BoardingAll, 0), IFNULL(x.TDSPerMonth, 0),
        IFNULL(x.AdvancePerMonth, 0), IFNULL(x.TotalAdvance, 0), IFNULL(x.SecurityPerMonth, 0), IFNULL(x.TotalSecurity, 0),
        IFNULL(x.OA1, 0), IFNULL(x.OA2, 0), IFNULL(x.OD1, 0), IFNULL(x.OD2, 0)
      FROM JSON_TABLE(SalaryDetails, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId', BasicSalary INT PATH '$.BasicSalary',
        HMAll INT PATH '$.HMAll', BoardingAll INT PATH '$.BoardingAll', TDSPerMonth INT PATH '$.TDSPerMonth',
        AdvancePerMonth INT PATH '$.AdvancePerMonth', TotalAdvance INT PATH '$.TotalAdvance', SecurityPerMonth INT PATH '$.SecurityPerMonth',
        TotalSecurity INT PATH '$.TotalSecurity', OA1 INT PATH '$.txtOtherAllowance1', OA2 INT PATH '$.txtOtherAllowance2',
        OD1 INT PATH '$.txtOtherdeduction1', OD2 INT PATH '$.txtOtherdeduction2')) x
      ON DUPLICATE KEY UPDATE BasicSalary = VALUES(BasicSalary), HMAll = VALUES(HMAll), BoardingAll = VALUES(BoardingAll),
        TDSPerMonth = VALUES(TDSPerMonth), AdvancePerMonth = VALUES(AdvancePerMonth), TotalAdvance = VALUES(TotalAdvance),
        SecurityPerMonth = VALUES(SecurityPerMonth), TotalSecurity = VALUES(TotalSecurity), OtherAllowance1 = VALUES(OtherAllowance1),
        OtherAllowance2 = VALUES(OtherAllowance2), OtherDeduction1 = VALUES(OtherDeduction1), OtherDeduction2 = VALUES(OtherDeduction2);
      SET Rmessage = 'Salary entry saved successfully';
    END IF;
  END IF;
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.StaffCode, s.BranchId, IFNULL(e.BasicSalary, 0) AS BasicSalary, IFNULL(e.HMAll, 0) AS HMAll,
    IFNULL(e.BoardingAll, 0) AS BoardingAll, IFNULL(e.TDSPerMonth, 0) AS TDSPerMonth, IFNULL(e.AdvancePerMonth, 0) AS AdvancePerMonth,
    IFNULL(e.TotalAdvance, 0) AS TotalAdvance, IFNULL(e.SecurityPerMonth, 0) AS SecurityPerMonth, IFNULL(e.TotalSecurity, 0) AS TotalSecurity,
    IFNULL(e.OtherAllowance1, 0) AS txtOtherAllowance1, IFNULL(e.OtherAllowance2, 0) AS txtOtherAllowance2,
    IFNULL(e.OtherDeduction1, 0) AS txtOtherdeduction1, IFNULL(e.OtherDeduction2, 0) AS txtOtherdeduction2
  FROM dbo.StaffMaster s LEFT JOIN salary.StaffSalaryEntry e ON e.StaffId = s.StaffMasterId
  WHERE s.BranchId = BranchId AND s.IsActive = 1 ORDER BY s.StaffName;
END //

-- The next admission number for fee group FeeGroupId of BranchId: one more than the highest numeric
-- admission number of its students (1 for the first). Called through SqlCommand.ExecuteScalar.
CREATE OR REPLACE PROCEDURE dbo.Sp_GetAdmissionNoBasedOnFeeGroup(IN BranchId INT, IN FeeGroupId INT, OUT Rcode INT, OUT Rmessage VARCHAR(50))
BEGIN
  SELECT IFNULL(MAX(CAST(s.AdmissionNumber AS UNSIGNED)), 0) + 1 AS AdmissionNumber
  FROM dbo.StudentMaster s WHERE s.BranchId = BranchId AND s.FeeGroupId = FeeGroupId AND s.AdmissionNumber REGEXP '^[0-9]+$';
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The registration StudentEnquiryMasterId of BranchId, to fill an admission form.
CREATE OR REPLACE PROCEDURE dbo.GetStudentRecordBYEnquiryMaster(
  IN BranchId INT, IN StudentEnquiryMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF EXISTS (SELECT 1 FROM dbo.StudentEnquiryMaster e WHERE e.BranchId = BranchId AND e.StudentEnquiryMasterId = StudentEnquiryMasterId) THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Record not found';
  END IF;
  SELECT r.* FROM dbo.StudentRegistrationDetail r
  WHERE r.BranchId = BranchId AND r.StudentEnquiryMasterId = StudentEnquiryMasterId;
END //

-- Action: GET (any value lists). The active students of the branch / class / section (0 = all),
-- only those listed in StudentIdList (comma-separated) when given, with fee group and concession.
CREATE OR REPLACE PROCEDURE fee.StudentDetailList(
  IN Action VARCHAR(20), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN StudentIdList VARCHAR(4000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.MobileNo1, v.ClassId, v.ClassName, v.SectionId, v.SectionName,
    v.RollNo, v.FeeGroupId, fg.FeeGroup, cm.ConcessionName
  FROM dbo.StudentDetail v
  LEFT JOIN fee.FeeGroup fg ON fg.FeeGroupId = v.FeeGroupId
  LEFT JOIN fee.StudentConcession sc ON sc.StudentId = v.StudentId AND sc.IsActive = 1
  LEFT JOIN fee.ConcessionMaster cm ON cm.Cid = sc.Cid
  WHERE v.BranchId = BranchId AND v.IsActive = 1
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(StudentIdList, '') = '' OR FIND_IN_SET(v.StudentId, REPLACE(StudentIdList, ' ', '')) > 0)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== Student.CharacterCertificate.cs =====================

-- The character-certificate letter number of BranchId: LetterNo > 0 stores it; returns BranchId, LetterNo.
CREATE OR REPLACE PROCEDURE dbo.GetSaveLetterNo_CharacterCertificateSOLROTIA(IN BranchId INT, IN LetterNo INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.BranchLetterNoGetSave('CharacterCertificate', BranchId, LetterNo, Rcode, Rmessage);
END //

-- Action: GET (any value lists). Active students with every detail field, for a character certificate.
-- The code calls SP_GETStudentListWithFilter3_15June2024_CharacterCertificateSOLROTIA (68 characters);
-- MariaDB keeps 64, and the dal stand-in cuts the called name to the same 64.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter3_15June2024_CharacterCertificateSOLR(
  IN Action VARCHAR(50), IN SchoolId INT, IN ClassId INT, IN SectionId INT, IN BranchId INT, IN StudentId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = 1
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The active students of the class / section (0 = all), the subjects of the class, and the subjects
-- assigned to those students.
CREATE OR REPLACE PROCEDURE dbo.GetStudentsAndSubjects(IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.RollNo, v.ClassName, v.SectionName
  FROM dbo.StudentDetail v
  WHERE v.BranchId = BranchId AND v.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SELECT cs.ClassSubjectId, cs.ClassId, cs.SubjectId, sm.SubjectName
  FROM dbo.ClassSubjectMaster cs JOIN dbo.SubjectMaster sm ON sm.SubjectId = cs.SubjectId
  WHERE sm.BranchId = BranchId AND cs.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR cs.ClassId = ClassId)
  ORDER BY cs.ClassId, sm.SubjectName;
  SELECT a.StudentId, a.SubjectId, sm.SubjectName, a.IsCompulsory, a.IsOptional, a.IsAdditional
  FROM dbo.StudentSubjectAssignment a
  JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId
  JOIN dbo.SubjectMaster sm ON sm.SubjectId = a.SubjectId
  WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
  ORDER BY a.StudentId, sm.SubjectName;
  SET Rcode = 1, Rmessage = 'Success';
END //

DELIMITER ;

DELIMITER //

-- ===================== StudentProfile.cs =====================

-- The profile of StudentId of BranchId: the student row, games, siblings, documents, transport and
-- fee receipts, in that order. Rcode 0 (and empty sets) when the student is not in the branch.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithStudentId(IN StudentId INT, IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Student not found';
  END IF;
  SELECT v.StudentMasterId, v.StudentName, v.EnrollmentNo, v.AdmissionNumber, v.CategoryName, v.Gender, v.FatherName,
    v.EmailId AS EmailID, v.MotherName, v.CountryName, v.StateName, v.CityName, v.MobileNo1, v.MobileNo2, v.LandlineNo,
    v.AddressLine1, v.AddressLine2, v.ParentsAccountNumber AS BankAccountNo, v.AadharNumber, v.FatherJobName,
    v.FatherMaxQualificationName, v.MotherJobName, v.MotherMaxQualificationName, DATE_FORMAT(v.AnniversaryDate, '%d-%m-%Y') AS AnniversaryDate,
    DATE_FORMAT(v.AdmissionDate, '%d-%m-%Y') AS AdmissionDate, v.ClassSubjectList AS SubjectList, v.ClassName, v.Session,
    DATE_FORMAT(v.DOB, '%d-%m-%Y') AS DOB, v.BranchName, v.RollNo, v.SectionName AS Section, v.AdmissionStatus, fg.FeeGroup AS FeeGroupName,
    v.FatherAadharNo, v.MotherAadharNo, v.FamilyIdNo, v.ImagePath, v.Height, v.Weight, v.BloodGroup, v.EyeDisease, v.SufferingAnyDisease,
    v.AnyTypeAllergy, v.AnyDisability, b.BranchLogo, b.AddressLine1 AS BranchAddressLine1, b.AddressLine2 AS BranchAddressLine2,
    b.AffiliationNo, b.MobileNo1 AS BranchMobileNo, b.EmailId AS BranchEmailId, v.SRNNo AS SRN, v.HouseName AS House, v.PEN,
    v.BusNo AS BusName, v.BusNo, rm.RouteName
  FROM dbo.StudentDetail v
  JOIN dbo.BranchMaster b ON b.BranchId = v.BranchId
  LEFT JOIN fee.FeeGroup fg ON fg.FeeGroupId = v.FeeGroupId
  LEFT JOIN transport.RouteMaster rm ON rm.RouteId = (SELECT t.RouteId FROM fee.StudentTransportFeeSetting t WHERE t.StudentId = v.StudentId ORDER BY t.MonthId DESC LIMIT 1)
  WHERE v.StudentMasterId = StudentId AND v.BranchId = BranchId;
  SELECT g.GameName, DATE_FORMAT(g.AssignDate, '%d-%m-%Y') AS AssignDate, g.Result, g.OverAllResult
  FROM dbo.StudentGame g JOIN dbo.StudentMaster s ON s.StudentMasterId = g.StudentId
  WHERE g.StudentId = StudentId AND s.BranchId = BranchId AND g.IsActive = 1 ORDER BY g.Id;
  SELECT v.StudentMasterId, v.StudentName, v.ClassName, v.SectionName, v.ImagePath
  FROM dbo.StudentSibling sb
  JOIN dbo.StudentDetail v ON v.StudentId = IF(sb.StudentId = StudentId, sb.PartnerId, sb.StudentId)
  WHERE (sb.StudentId = StudentId OR sb.PartnerId = StudentId) AND sb.BranchId = BranchId ORDER BY v.StudentName;
  SELECT t.DocumentName, d.DocumentPath
  FROM dbo.StudentDocument d JOIN dbo.StudentMaster s ON s.StudentMasterId = d.StudentId
  LEFT JOIN dbo.DocumentTypeMaster t ON t.DocumentTypeId = d.DocumentTypeId
  WHERE d.StudentId = StudentId AND s.BranchId = BranchId AND d.IsActive = 1 ORDER BY d.Id;
  SELECT rm.RouteName, tm.TerminalName, tr.TransportName, rm.FeeAmount AS RouteFee, tm.FeeAmount AS TerminalFee, sh.ShiftName,
    rd.RoundNo, dr.StaffName AS DriverName, dr.MobileNo1 AS DriverContactNo, hp.StaffName AS HelperName, hp.MobileNo1 AS HelperContactNo
  FROM transport.TransportShiftRouteStudentRelation st
  JOIN dbo.StudentMaster s ON s.StudentMasterId = st.StudentId
  LEFT JOIN transport.TransportRouteShiftRelation rd ON rd.Id = st.TransportShiftRouteRelationId
  LEFT JOIN transport.TerminalMaster tm ON tm.TerminalId = st.TerminalId
  LEFT JOIN transport.TransportMaster tr ON tr.TransportId = rd.TransportId
  LEFT JOIN transport.ShiftMaster sh ON sh.ShiftMasterId = rd.ShiftId
  LEFT JOIN transport.TransportShiftRouteStaffRelation sf ON sf.Id = (SELECT MAX(x.Id) FROM transport.TransportShiftRouteStaffRelation x
    WHERE x.TransportShiftRouteRelationId = rd.Id AND x.IsActive = 1)
  LEFT JOIN dbo.StaffMaster dr ON dr.StaffMasterId = sf.DriverId
  LEFT JOIN dbo.StaffMaster hp ON hp.StaffMasterId = sf.ConductorId
  LEFT JOIN transport.RouteMaster rm ON rm.RouteId = (SELECT t.RouteId FROM fee.StudentTransportFeeSetting t WHERE t.StudentId = st.StudentId ORDER BY t.MonthId DESC LIMIT 1)
  WHERE st.StudentId = StudentId AND s.BranchId = BranchId AND st.IsActive = 1;
  SELECT r.StudentId AS Studentid, DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y') AS PaidDate, fg.FeeGroup, r.ReceiptNo AS Receiptno,
    r.GrossPayable, r.Concession, r.DirectDiscount, r.NetPayable, r.Amount AS Paid, r.CurrentBalance AS Balalnce
  FROM fee.FeeReceipt r JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
  LEFT JOIN fee.FeeGroup fg ON fg.FeeGroupId = s.FeeGroupId
  WHERE r.StudentId = StudentId AND r.BranchId = BranchId AND r.IsActive = 1 ORDER BY r.ReceiptDate, r.ReceiptId;
END //

-- Active students of BranchId (ClassId only when not 0) whose name contains Name.
CREATE OR REPLACE PROCEDURE dbo.GetAutoCompleteStudentNameandId(
  IN Name VARCHAR(200), IN BranchId INT, IN SchoolId INT, IN ClassId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
    AND s.StudentName LIKE CONCAT('%', IFNULL(Name, ''), '%')
  ORDER BY s.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students of BranchId (ClassId only when not 0) living in a hostel (HostelNo set) whose name
-- or hostel number contains Name; StudentName shows the hostel number.
CREATE OR REPLACE PROCEDURE dbo.GetAutoCompleteStudentNameandIdHostelNo(
  IN Name VARCHAR(200), IN BranchId INT, IN SchoolId INT, IN ClassId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT s.StudentMasterId AS StudentId, CONCAT(s.StudentName, ' (', s.HostelNo, ')') AS StudentName FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND IFNULL(s.HostelNo, '') <> ''
    AND (s.StudentName LIKE CONCAT('%', IFNULL(Name, ''), '%') OR s.HostelNo LIKE CONCAT('%', IFNULL(Name, ''), '%'))
  ORDER BY s.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students of BranchId (ClassId only when not 0) who have a hostel bed, whose name contains Name.
CREATE OR REPLACE PROCEDURE hostel.GetAutoCompleteHostelStudentNameandId(
  IN Name VARCHAR(200), IN BranchId INT, IN SchoolId INT, IN ClassId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName FROM dbo.StudentMaster s
  JOIN dbo.StudentHostelRoom hr ON hr.StudentId = s.StudentMasterId
  WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
    AND s.StudentName LIKE CONCAT('%', IFNULL(Name, ''), '%')
  ORDER BY s.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students of BranchId whose name or admission number contains Name, with class, section and father.
CREATE OR REPLACE PROCEDURE dbo.GetAnotherAutoCompleteStudentNameandId(
  IN Name VARCHAR(200), IN BranchId INT, IN SchoolId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.AddressLine1, v.SectionName, v.ClassMasterName
  FROM dbo.StudentDetail v
  WHERE v.BranchId = BranchId AND v.IsActive = 1
    AND (v.StudentName LIKE CONCAT('%', IFNULL(Name, ''), '%') OR v.AdmissionNumber LIKE CONCAT('%', IFNULL(Name, ''), '%'))
  ORDER BY v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students (Flag 'Student', ClassId only when not 0) and staff (Flag 'Staff') of BranchId whose name contains Name.
CREATE OR REPLACE PROCEDURE dbo.GetAutoCompleteAllNameandId(
  IN Name VARCHAR(200), IN BranchId INT, IN SchoolId INT, IN ClassId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, 'Student' AS Flag FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
    AND s.StudentName LIKE CONCAT('%', IFNULL(Name, ''), '%')
  UNION ALL
  SELECT st.StaffMasterId, st.StaffName, 'Staff' FROM dbo.StaffMaster st
  WHERE st.BranchId = BranchId AND st.IsActive = 1 AND st.StaffName LIKE CONCAT('%', IFNULL(Name, ''), '%')
  ORDER BY StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students of BranchId (ClassId only when not 0) who have an account id (ACID), whose name contains Name.
CREATE OR REPLACE PROCEDURE dbo.GetAutoCompleteStudentNameandACId(
  IN Name VARCHAR(200), IN BranchId INT, IN SchoolId INT, IN ClassId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT s.ACID, s.StudentName FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND IFNULL(s.ACID, 0) <> 0
    AND s.StudentName LIKE CONCAT('%', IFNULL(Name, ''), '%')
  ORDER BY s.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== StudentQuestionPaper.cs =====================

-- Action: GETCHAPTERANDDOCUMENTOFSUBECT: the chapters of class subject CommonId, its question papers
-- (QuestionType 1) of Year (all years when empty; QuestionPaperId only when not 0) and their documents.
-- GETTOPICANDDOCUMENTOFCHAPTER: the topics of chapter CommonId, its question papers (QuestionType 2)
-- and their documents. Rcode 0 (empty sets) when StudentId is not a student or the action is unknown.
CREATE OR REPLACE PROCEDURE dbo.SP_GETQuestionPaperDetailList(
  IN Action VARCHAR(50), IN StudentId INT, IN CommonId INT, IN Year VARCHAR(10), IN QuestionPaperId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vType INT DEFAULT CASE Action WHEN 'GETCHAPTERANDDOCUMENTOFSUBECT' THEN 1 WHEN 'GETTOPICANDDOCUMENTOFCHAPTER' THEN 2 ELSE 0 END;
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Student not found', vType = 0;
  ELSEIF vType = 0 THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  IF vType = 2 THEN
    SELECT t.TopicMasterId, t.TopicName, c.ChapterName
    FROM dbo.TopicMaster t JOIN dbo.ChapterMaster c ON c.ChapterMasterId = t.ChapterMasterId
    WHERE t.ChapterMasterId = CommonId AND t.IsActive = 1 ORDER BY t.TopicMasterId;
  ELSE
    SELECT c.ChapterMasterId, c.ChapterName FROM dbo.ChapterMaster c
    WHERE c.ClassSubjectId = CommonId AND c.IsActive = 1 AND vType = 1 ORDER BY c.ChapterMasterId;
  END IF;
  SELECT q.QuestionPaperHeaderId, q.QuestionPaperHeader, q.QuestionYear
  FROM dbo.QuestionPaperHeader q
  WHERE q.QuestionType = vType AND q.CommonId = CommonId AND q.IsActive = 1
    AND (IFNULL(Year, '') IN ('', '0') OR q.QuestionYear = Year) AND (IFNULL(QuestionPaperId, 0) = 0 OR q.QuestionPaperHeaderId = QuestionPaperId)
  ORDER BY q.QuestionYear DESC, q.QuestionPaperHeaderId;
  SELECT d.DocumentId, d.QuestionPaperHeaderId, d.DocumentName, d.DocumentType, d.FullPath
  FROM dbo.QuestionPaperDocument d JOIN dbo.QuestionPaperHeader q ON q.QuestionPaperHeaderId = d.QuestionPaperHeaderId
  WHERE q.QuestionType = vType AND q.CommonId = CommonId AND q.IsActive = 1 AND d.IsActive = 1
    AND (IFNULL(Year, '') IN ('', '0') OR q.QuestionYear = Year) AND (IFNULL(QuestionPaperId, 0) = 0 OR q.QuestionPaperHeaderId = QuestionPaperId)
  ORDER BY d.DocumentId;
END //

DELIMITER ;

DELIMITER //

-- ===================== StudentRegistration.cs, StudentRegistrationCount.cs =====================

-- A date written dd-MM-yyyy, dd/MM/yyyy or yyyy-MM-dd (NULL for anything else).
CREATE OR REPLACE FUNCTION dbo.TextToDate(t VARCHAR(50)) RETURNS DATE DETERMINISTIC
BEGIN
  SET t = TRIM(IFNULL(t, ''));
  IF t REGEXP '^[0-9]{1,2}-[0-9]{1,2}-[0-9]{4}$' THEN RETURN STR_TO_DATE(t, '%d-%m-%Y'); END IF;
  IF t REGEXP '^[0-9]{1,2}/[0-9]{1,2}/[0-9]{4}$' THEN RETURN STR_TO_DATE(t, '%d/%m/%Y'); END IF;
  IF t REGEXP '^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}' THEN RETURN STR_TO_DATE(LEFT(t, 10), '%Y-%m-%d'); END IF;
  RETURN NULL;
END //

-- Saves a registration: StudentEnquiryMasterId 0 adds one (the id comes back, RegistrationNo is
-- R<n> for the branch's n-th registration), another id updates it. FeeGroup NULL keeps the stored one.
-- Rcode 1, or 0 when the name or the class is missing or the registration does not exist.
CREATE OR REPLACE PROCEDURE dbo.StudentRegistrationSave(
  INOUT StudentEnquiryMasterId INT, IN BranchId INT, IN StudentName VARCHAR(200), IN FatherName VARCHAR(200), IN MotherName VARCHAR(200),
  IN DOB VARCHAR(20), IN AadharNumber VARCHAR(20), IN Gender INT, IN ClassIdEnquiryFor INT, IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20),
  IN LandlineNo VARCHAR(20), IN RegistDate VARCHAR(20), IN CategoryId INT, IN SubCategory VARCHAR(100), IN IsEWS VARCHAR(10),
  IN ReferalBy VARCHAR(200), IN CityId INT, IN Pincode VARCHAR(10), IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500),
  IN FatherJob VARCHAR(200), IN FatherMaxQualification VARCHAR(200), IN MotherJob VARCHAR(200), IN MotherMaxQualification VARCHAR(200),
  IN FatherAadharNo VARCHAR(20), IN MotherAadharNo VARCHAR(20), IN FamilyId VARCHAR(50), IN AnniversaryDate VARCHAR(20),
  IN BankAccountNo VARCHAR(50), IN CurrentClassId INT, IN CurrentSchoolName VARCHAR(200), IN CurrentClassPercentage VARCHAR(20),
  IN ShiftPreference INT, IN SpecialTalent VARCHAR(200), IN SpecialProblemId INT, IN EnquiryDescription VARCHAR(1000),
  IN TransactionType VARCHAR(50), IN Amount VARCHAR(20), IN BankName VARCHAR(200), IN ChequeNo VARCHAR(50), IN Remarks VARCHAR(1000),
  IN InsertedUserID INT, IN IPAddress VARCHAR(50), IN Email VARCHAR(200), IN FatherAnnualIncome VARCHAR(50), IN MotherAnnualIncome VARCHAR(50),
  IN Reference VARCHAR(200), IN AlreadyStudyingStudent VARCHAR(200), IN AlreadyStudyingStudentClass VARCHAR(100),
  IN AlreadyStudentYearOfJoining VARCHAR(20), IN RelationShipWithAlreadyStudyingStudent VARCHAR(100), IN IntrestedStudent1 VARCHAR(200),
  IN IntrestedStudent1MobileNo VARCHAR(20), IN IntrestedStudent2 VARCHAR(200), IN IntrestedStudent2MobileNo VARCHAR(20),
  IN AdvisorName VARCHAR(200), IN ContactedAgain VARCHAR(50), IN TotalFee VARCHAR(50), IN AdmissionStatusNew VARCHAR(50), IN FeeGroup VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vCount INT;
  IF IFNULL(TRIM(StudentName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Student name is required';
    LEAVE proc;
  END IF;
  IF NOT EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.ClassId = ClassIdEnquiryFor AND c.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Class not found';
    LEAVE proc;
  END IF;
  IF IFNULL(StudentEnquiryMasterId, 0) = 0 THEN
    SELECT COUNT(*) + 1 INTO vCount FROM dbo.StudentEnquiryMaster e WHERE e.BranchId = BranchId AND e.IsRegistration = 1;
    INSERT INTO dbo.StudentEnquiryMaster (BranchId, RegistrationNo, StudentName, FatherName, MotherName, DOB, AadharNumber, GenderId,
      ClassIdEnquiryFor, MobileNo1, MobileNo2, LandlineNo, EnquiryDate, RegistrationDate, CategoryId, SubCategory, IsEWS, ReferalBy, CityId,
      PinCode, AddressLine1, AddressLine2, FatherJobName, FatherMaxQualName, MotherJobName, MotherMaxQualName, FatherAadharNo, MotherAadharNo,
      FamilyId, AnniversaryDate, ParentsAccountNumber, CurrentClassId, CurrentClassName, CurrentSchoolName, CurrentClassPercentage, ShiftPreferenceId,
      ShiftPreference, TalentName,
      ProblemCode, EnquiryDescription, TransactionType, Amount, BankName, ChequeNo, Remarks, Email, FatherAnnualIncome, MotherAnnualIncome,
      Reference, AlreadyStudyingStudent, AlreadyStudyingStudentClass, AlreadyStudentYearOfJoining, RelationShipWithAlreadyStudyingStudent,
      IntrestedStudent1, IntrestedStudent1MobileNo, IntrestedStudent2, IntrestedStudent2MobileNo, AdvisorName, ContactedAgain, TotalFee,
      AdmissionStatusNew, FeeGroupId, IsRegistration, InsertedUserID, IPAddress)
    VALUES (BranchId, CONCAT('R', vCount), TRIM(StudentName), FatherName, MotherName, DOB, AadharNumber, IFNULL(Gender, 0), ClassIdEnquiryFor,
      MobileNo1, MobileNo2, LandlineNo, IFNULL(RegistDate, CURDATE()), IFNULL(RegistDate, CURDATE()), IFNULL(CategoryId, 0), SubCategory, IsEWS,
      ReferalBy, IFNULL(CityId, 0), Pincode, AddressLine1, AddressLine2, FatherJob, FatherMaxQualification, MotherJob, MotherMaxQualification,
      FatherAadharNo, MotherAadharNo, FamilyId, AnniversaryDate, BankAccountNo, IFNULL(CurrentClassId, 0),
      (SELECT c.ClassName FROM dbo.ClassMaster c WHERE c.ClassId = CurrentClassId), CurrentSchoolName, CurrentClassPercentage,
      IFNULL(ShiftPreference, 0), CASE ShiftPreference WHEN 1 THEN 'Morning' WHEN 2 THEN 'Evening' END, SpecialTalent, IFNULL(SpecialProblemId, 0), EnquiryDescription, TransactionType, IFNULL(NULLIF(Amount, ''), 0),
      BankName, ChequeNo, Remarks, Email, FatherAnnualIncome, MotherAnnualIncome, Reference, AlreadyStudyingStudent, AlreadyStudyingStudentClass,
      AlreadyStudentYearOfJoining, RelationShipWithAlreadyStudyingStudent, IntrestedStudent1, IntrestedStudent1MobileNo, IntrestedStudent2,
      IntrestedStudent2MobileNo, AdvisorName, ContactedAgain, TotalFee, AdmissionStatusNew, NULLIF(FeeGroup, ''), 1, InsertedUserID, IPAddress);
    SET StudentEnquiryMasterId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Registration saved successfully';
  ELSE
    UPDATE dbo.StudentEnquiryMaster e SET e.StudentName = TRIM(StudentName), e.FatherName = FatherName, e.MotherName = MotherName,
      e.DOB = DOB, e.AadharNumber = AadharNumber, e.GenderId = IFNULL(Gender, 0), e.ClassIdEnquiryFor = ClassIdEnquiryFor,
      e.MobileNo1 = MobileNo1, e.MobileNo2 = MobileNo2, e.LandlineNo = LandlineNo, e.RegistrationDate = IFNULL(RegistDate, e.RegistrationDate),
      e.CategoryId = IFNULL(CategoryId, 0), e.SubCategory = SubCategory, e.IsEWS = IsEWS, e.ReferalBy = ReferalBy, e.CityId = IFNULL(CityId, 0),
      e.PinCode = Pincode, e.AddressLine1 = AddressLine1, e.AddressLine2 = AddressLine2, e.FatherJobName = FatherJob,
      e.FatherMaxQualName = FatherMaxQualification, e.MotherJobName = MotherJob, e.MotherMaxQualName = MotherMaxQualification,
      e.FatherAadharNo = FatherAadharNo, e.MotherAadharNo = MotherAadharNo, e.FamilyId = FamilyId, e.AnniversaryDate = AnniversaryDate,
      e.ParentsAccountNumber = BankAccountNo, e.CurrentClassId = IFNULL(CurrentClassId, 0),
      e.CurrentClassName = (SELECT c.ClassName FROM dbo.ClassMaster c WHERE c.ClassId = CurrentClassId), e.CurrentSchoolName = CurrentSchoolName,
      e.CurrentClassPercentage = CurrentClassPercentage, e.ShiftPreferenceId = IFNULL(ShiftPreference, 0),
      e.ShiftPreference = CASE ShiftPreference WHEN 1 THEN 'Morning' WHEN 2 THEN 'Evening' END, e.TalentName = SpecialTalent,
      e.ProblemCode = IFNULL(SpecialProblemId, 0), e.EnquiryDescription = EnquiryDescription, e.TransactionType = TransactionType,
      e.Amount = IFNULL(NULLIF(Amount, ''), 0), e.BankName = BankName, e.ChequeNo = ChequeNo, e.Remarks = Remarks, e.Email = Email,
      e.FatherAnnualIncome = FatherAnnualIncome, e.MotherAnnualIncome = MotherAnnualIncome, e.Reference = Reference,
      e.AlreadyStudyingStudent = AlreadyStudyingStudent, e.AlreadyStudyingStudentClass = AlreadyStudyingStudentClass,
      e.AlreadyStudentYearOfJoining = AlreadyStudentYearOfJoining, e.RelationShipWithAlreadyStudyingStudent = RelationShipWithAlreadyStudyingStudent,
      e.IntrestedStudent1 = IntrestedStudent1, e.IntrestedStudent1MobileNo = IntrestedStudent1MobileNo, e.IntrestedStudent2 = IntrestedStudent2,
      e.IntrestedStudent2MobileNo = IntrestedStudent2MobileNo, e.AdvisorName = AdvisorName, e.ContactedAgain = ContactedAgain,
      e.TotalFee = TotalFee, e.AdmissionStatusNew = AdmissionStatusNew, e.FeeGroupId = IF(FeeGroup IS NULL, e.FeeGroupId, NULLIF(FeeGroup, '')), e.IsRegistration = 1,
      e.InsertedUserID = InsertedUserID, e.IPAddress = IPAddress, e.UpdatedOn = NOW()
    WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId AND e.BranchId = BranchId AND e.IsActive = 1;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Registration not found';
    ELSE
      SET Rcode = 1, Rmessage = 'Registration updated successfully';
    END IF;
  END IF;
END //

-- Saves a registration (see dbo.StudentRegistrationSave).
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStudentRegistration(
  INOUT StudentEnquiryMasterId INT, IN BranchId INT, IN StudentName VARCHAR(200), IN FatherName VARCHAR(200), IN MotherName VARCHAR(200),
  IN DOB VARCHAR(20), IN AadharNumber VARCHAR(20), IN Gender INT, IN ClassIdEnquiryFor INT, IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20),
  IN LandlineNo VARCHAR(20), IN RegistDate VARCHAR(20), IN CategoryId INT, IN SubCategory VARCHAR(100), IN IsEWS VARCHAR(10),
  IN ReferalBy VARCHAR(200), IN CityId INT, IN Pincode VARCHAR(10), IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500),
  IN FatherJob VARCHAR(200), IN FatherMaxQualification VARCHAR(200), IN MotherJob VARCHAR(200), IN MotherMaxQualification VARCHAR(200),
  IN FatherAadharNo VARCHAR(20), IN MotherAadharNo VARCHAR(20), IN FamilyId VARCHAR(50), IN AnniversaryDate VARCHAR(20),
  IN BankAccountNo VARCHAR(50), IN CurrentClassId INT, IN CurrentSchoolName VARCHAR(200), IN CurrentClassPercentage VARCHAR(20),
  IN ShiftPreference INT, IN SpecialTalent VARCHAR(200), IN SpecialProblemId INT, IN EnquiryDescription VARCHAR(1000),
  IN TransactionType VARCHAR(50), IN Amount VARCHAR(20), IN BankName VARCHAR(200), IN ChequeNo VARCHAR(50), IN Remarks VARCHAR(1000),
  IN InsertedUserID INT, IN IPAddress VARCHAR(50), IN Email VARCHAR(200), IN FatherAnnualIncome VARCHAR(50), IN MotherAnnualIncome VARCHAR(50),
  IN Reference VARCHAR(200), IN AlreadyStudyingStudent VARCHAR(200), IN AlreadyStudyingStudentClass VARCHAR(100),
  IN AlreadyStudentYearOfJoining VARCHAR(20), IN RelationShipWithAlreadyStudyingStudent VARCHAR(100), IN IntrestedStudent1 VARCHAR(200),
  IN IntrestedStudent1MobileNo VARCHAR(20), IN IntrestedStudent2 VARCHAR(200), IN IntrestedStudent2MobileNo VARCHAR(20),
  IN AdvisorName VARCHAR(200), IN ContactedAgain VARCHAR(50), IN TotalFee VARCHAR(50), IN AdmissionStatusNew VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentRegistrationSave(StudentEnquiryMasterId, BranchId, StudentName, FatherName, MotherName, DOB, AadharNumber, Gender,
    ClassIdEnquiryFor, MobileNo1, MobileNo2, LandlineNo, RegistDate, CategoryId, SubCategory, IsEWS, ReferalBy, CityId, Pincode, AddressLine1,
    AddressLine2, FatherJob, FatherMaxQualification, MotherJob, MotherMaxQualification, FatherAadharNo, MotherAadharNo, FamilyId,
    AnniversaryDate, BankAccountNo, CurrentClassId, CurrentSchoolName, CurrentClassPercentage, ShiftPreference, SpecialTalent, SpecialProblemId,
    EnquiryDescription, TransactionType, Amount, BankName, ChequeNo, Remarks, InsertedUserID, IPAddress, Email, FatherAnnualIncome,
    MotherAnnualIncome, Reference, AlreadyStudyingStudent, AlreadyStudyingStudentClass, AlreadyStudentYearOfJoining,
    RelationShipWithAlreadyStudyingStudent, IntrestedStudent1, IntrestedStudent1MobileNo, IntrestedStudent2, IntrestedStudent2MobileNo,
    AdvisorName, ContactedAgain, TotalFee, AdmissionStatusNew, NULL, Rcode, Rmessage);
END //

-- Saves a registration with its fee group (FeeGroup: a fee.FeeGroup id), see dbo.StudentRegistrationSave.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStudentRegistrationFORDPS(
  INOUT StudentEnquiryMasterId INT, IN BranchId INT, IN StudentName VARCHAR(200), IN FatherName VARCHAR(200), IN MotherName VARCHAR(200),
  IN DOB VARCHAR(20), IN AadharNumber VARCHAR(20), IN Gender INT, IN ClassIdEnquiryFor INT, IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20),
  IN LandlineNo VARCHAR(20), IN RegistDate VARCHAR(20), IN CategoryId INT, IN SubCategory VARCHAR(100), IN IsEWS VARCHAR(10),
  IN ReferalBy VARCHAR(200), IN CityId INT, IN Pincode VARCHAR(10), IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500),
  IN FatherJob VARCHAR(200), IN FatherMaxQualification VARCHAR(200), IN MotherJob VARCHAR(200), IN MotherMaxQualification VARCHAR(200),
  IN FatherAadharNo VARCHAR(20), IN MotherAadharNo VARCHAR(20), IN FamilyId VARCHAR(50), IN AnniversaryDate VARCHAR(20),
  IN BankAccountNo VARCHAR(50), IN CurrentClassId INT, IN CurrentSchoolName VARCHAR(200), IN CurrentClassPercentage VARCHAR(20),
  IN ShiftPreference INT, IN SpecialTalent VARCHAR(200), IN SpecialProblemId INT, IN EnquiryDescription VARCHAR(1000),
  IN TransactionType VARCHAR(50), IN Amount VARCHAR(20), IN BankName VARCHAR(200), IN ChequeNo VARCHAR(50), IN Remarks VARCHAR(1000),
  IN InsertedUserID INT, IN IPAddress VARCHAR(50), IN Email VARCHAR(200), IN FatherAnnualIncome VARCHAR(50), IN MotherAnnualIncome VARCHAR(50),
  IN Reference VARCHAR(200), IN AlreadyStudyingStudent VARCHAR(200), IN AlreadyStudyingStudentClass VARCHAR(100),
  IN AlreadyStudentYearOfJoining VARCHAR(20), IN RelationShipWithAlreadyStudyingStudent VARCHAR(100), IN IntrestedStudent1 VARCHAR(200),
  IN IntrestedStudent1MobileNo VARCHAR(20), IN IntrestedStudent2 VARCHAR(200), IN IntrestedStudent2MobileNo VARCHAR(20),
  IN AdvisorName VARCHAR(200), IN ContactedAgain VARCHAR(50), IN TotalFee VARCHAR(50), IN AdmissionStatusNew VARCHAR(50), IN FeeGroup VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentRegistrationSave(StudentEnquiryMasterId, BranchId, StudentName, FatherName, MotherName, DOB, AadharNumber, Gender,
    ClassIdEnquiryFor, MobileNo1, MobileNo2, LandlineNo, RegistDate, CategoryId, SubCategory, IsEWS, ReferalBy, CityId, Pincode, AddressLine1,
    AddressLine2, FatherJob, FatherMaxQualification, MotherJob, MotherMaxQualification, FatherAadharNo, MotherAadharNo, FamilyId,
    AnniversaryDate, BankAccountNo, CurrentClassId, CurrentSchoolName, CurrentClassPercentage, ShiftPreference, SpecialTalent, SpecialProblemId,
    EnquiryDescription, TransactionType, Amount, BankName, ChequeNo, Remarks, InsertedUserID, IPAddress, Email, FatherAnnualIncome,
    MotherAnnualIncome, Reference, AlreadyStudyingStudent, AlreadyStudyingStudentClass, AlreadyStudentYearOfJoining,
    RelationShipWithAlreadyStudyingStudent, IntrestedStudent1, IntrestedStudent1MobileNo, IntrestedStudent2, IntrestedStudent2MobileNo,
    AdvisorName, ContactedAgain, TotalFee, AdmissionStatusNew, IFNULL(FeeGroup, ''), Rcode, Rmessage);
END //

-- Action: DELETE deactivates registration StudentEnquiryMasterId of BranchId (Rcode 0 when there is
-- none), then lists; GET (any other value) lists the active registrations of BranchId, of ClassId
-- (0 = all), registered between FromDate and ToDate, StudentEnquiryMasterId only when not 0, at most
-- PageSize rows (0 = all).
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelStudentRegisterList(
  IN PageSize INT, IN Action VARCHAR(20), IN StudentEnquiryMasterId INT, IN BranchId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  IN ClassId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vLimit INT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000000);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'DELETE' THEN
    UPDATE dbo.StudentEnquiryMaster e SET e.IsActive = 0, e.IsRegistrationActive = 0, e.UpdatedOn = NOW()
    WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId AND e.BranchId = BranchId AND e.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Registration not found';
    ELSE SET Rmessage = 'Registration deleted successfully'; END IF;
  END IF;
  SELECT r.* FROM dbo.StudentRegistrationDetail r
  WHERE r.BranchId = BranchId AND r.IsRegistration = 1 AND r.IsActive = 1
    AND (Action = 'DELETE' OR IFNULL(StudentEnquiryMasterId, 0) = 0 OR r.StudentEnquiryMasterId = StudentEnquiryMasterId)
    AND (IFNULL(ClassId, 0) = 0 OR r.ClassIdEnquiryFor = ClassId)
    AND (FromDate IS NULL OR r.RegistrationDate >= FromDate) AND (ToDate IS NULL OR r.RegistrationDate <= ToDate)
  ORDER BY r.RegistrationDate DESC, r.StudentEnquiryMasterId DESC
  LIMIT vLimit;
END //

-- As SP_GETDelStudentRegisterList, with the fee group of each registration.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelStudentRegisterListFORDPS(
  IN PageSize INT, IN Action VARCHAR(20), IN StudentEnquiryMasterId INT, IN BranchId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  IN ClassId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SP_GETDelStudentRegisterList(PageSize, Action, StudentEnquiryMasterId, BranchId, FromDate, ToDate, ClassId, SchoolId, Rcode, Rmessage);
END //

-- The active registrations of BranchId registered on RegistrationDate (all when not given).
CREATE OR REPLACE PROCEDURE dbo.SP_GetDatewiseStudentRegisterList(
  IN BranchId INT, IN SchoolId INT, IN RegistrationDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.* FROM dbo.StudentRegistrationDetail r
  WHERE r.BranchId = BranchId AND r.IsRegistration = 1 AND r.IsActive = 1
    AND (RegistrationDate IS NULL OR r.RegistrationDate = RegistrationDate)
  ORDER BY r.StudentEnquiryMasterId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The number of active registrations of BranchId day by day, between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDatewiseStudentRegisterCountList(
  IN BranchId INT, IN SchoolId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DATE_FORMAT(e.RegistrationDate, '%d-%m-%Y') AS RegistrationDate, COUNT(*) AS Total
  FROM dbo.StudentEnquiryMaster e
  WHERE e.BranchId = BranchId AND e.IsRegistration = 1 AND e.IsActive = 1
    AND (FromDate IS NULL OR e.RegistrationDate >= FromDate) AND (ToDate IS NULL OR e.RegistrationDate <= ToDate)
  GROUP BY e.RegistrationDate ORDER BY e.RegistrationDate;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Admits registration StudentEnquiryMasterId: a student of its branch and class is made in section
-- SectionId with the given admission details (AdmissionNo '0' or empty: the one generated for the
-- registration, if any), the registration is
-- marked admitted, and LoginInfo tells the student's login (user name: admission number or the new
-- id; password: date of birth ddMMyyyy, else the user name). Rcode 0 when the registration does not
-- exist or is admitted already, the section is not of the class, or the admission number is taken.
CREATE OR REPLACE PROCEDURE dbo.SP_ConvertTOAdmission(
  IN StudentEnquiryMasterId INT, IN SectionId INT, IN StudentAdmissionStatus VARCHAR(50), IN StudentFeeGroupId INT, IN AdmissionNo VARCHAR(50),
  IN EnrollmentNo VARCHAR(50), IN SRNNo VARCHAR(50), IN HouseName VARCHAR(100), IN SubjectList VARCHAR(1000), IN SubjectIdList VARCHAR(500),
  IN TransportId INT, IN TerminalId INT, IN InsertedUserID INT, IN IPAddress VARCHAR(50), IN StudentId INT, IN RegistrationType VARCHAR(50),
  IN StudentType VARCHAR(50), IN InsertedType VARCHAR(50), IN StudentStatus VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500), OUT LoginInfo VARCHAR(500))
proc: BEGIN
  DECLARE vBranch, vClass, vNew INT;
  DECLARE vAdm VARCHAR(50) DEFAULT NULLIF(NULLIF(AdmissionNo, '0'), '');
  DECLARE vUser, vPass VARCHAR(100);
  SELECT e.BranchId, e.ClassIdEnquiryFor, IFNULL(vAdm, NULLIF(e.AdmissionNo, '')) INTO vBranch, vClass, vAdm FROM dbo.StudentEnquiryMaster e
  WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId AND e.IsActive = 1 AND e.IsAdmission = 0;
  IF vBranch IS NULL THEN
    SET Rcode = 0, Rmessage = 'Registration not found or already admitted';
    LEAVE proc;
  END IF;
  IF NOT EXISTS (SELECT 1 FROM dbo.SectionMaster se WHERE se.SectionId = SectionId AND se.ClassId = vClass) THEN
    SET Rcode = 0, Rmessage = 'Section not found in the class';
    LEAVE proc;
  END IF;
  IF vAdm IS NOT NULL AND EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.BranchId = vBranch AND s.AdmissionNumber = vAdm) THEN
    SET Rcode = 0, Rmessage = 'Admission number already exists';
    LEAVE proc;
  END IF;
  INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, FatherName, MotherName, DOB, AadharNumber, GenderId, MobileNo1,
    MobileNo2, LandlineNo, CategoryId, SubCategory, CityId, Pincode, AddressLine1, AddressLine2, FatherJobName, FatherMaxQualificationName,
    MotherJobName, MotherMaxQualificationName, FatherAadharNo, MotherAadharNo, FamilyIdNo, AnniversaryDate, ParentsAccountNumber, EmailId,
    CurrentSchool, AdmissionNumber, EnrollmentNo, SRNNo, HouseName, SubjectList, SubjectIdList, TransportId, TerminalId, FeeGroupId,
    AdmissionStatus, AdmissionDate, RegistrationType, StudentType, InsertedType, InsertedUserID, IPAddress)
  SELECT e.BranchId, e.ClassIdEnquiryFor, SectionId, e.StudentName, e.FatherName, e.MotherName, e.DOB, e.AadharNumber, e.GenderId, e.MobileNo1,
    e.MobileNo2, e.LandlineNo, e.CategoryId, e.SubCategory, e.CityId, e.PinCode, e.AddressLine1, e.AddressLine2, e.FatherJobName,
    e.FatherMaxQualName, e.MotherJobName, e.MotherMaxQualName, e.FatherAadharNo, e.MotherAadharNo, e.FamilyId, e.AnniversaryDate,
    e.ParentsAccountNumber, e.Email, e.CurrentSchoolName, vAdm, NULLIF(NULLIF(EnrollmentNo, '0'), ''), NULLIF(NULLIF(SRNNo, '0'), ''),
    HouseName, SubjectList, SubjectIdList, IFNULL(TransportId, 0), IFNULL(TerminalId, 0), NULLIF(StudentFeeGroupId, 0),
    StudentAdmissionStatus, CURDATE(), RegistrationType, StudentType, InsertedType, InsertedUserID, IPAddress
  FROM dbo.StudentEnquiryMaster e WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId;
  SET vNew = LAST_INSERT_ID();
  SELECT IFNULL(vAdm, CONCAT('S', vNew)), IFNULL(DATE_FORMAT(s.DOB, '%d%m%Y'), IFNULL(vAdm, CONCAT('S', vNew))) INTO vUser, vPass
  FROM dbo.StudentMaster s WHERE s.StudentMasterId = vNew;
  UPDATE dbo.StudentMaster s SET s.Username = vUser, s.Password = vPass WHERE s.StudentMasterId = vNew;
  UPDATE dbo.StudentEnquiryMaster e SET e.IsAdmission = 1, e.AdmissionStatus = 1, e.AdmissionDate = CURDATE(),
    e.AdmissionNo = IFNULL(vAdm, e.AdmissionNo), e.StudentId = vNew, e.UpdatedOn = NOW()
  WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId;
  SET Rcode = 1, Rmessage = 'Admission done successfully', LoginInfo = CONCAT('UserName: ', vUser, ', Password: ', vPass);
END //

-- Imports spreadsheet rows (lstExcel: JSON rows; class, category and city by name, Gender Male /
-- Female, dates dd-MM-yyyy) as registrations of BranchId. Rcode is the number of rows saved; 0
-- (nothing saved) when a row has no student name or names a class the branch does not have.
CREATE OR REPLACE PROCEDURE dbo.StudentRegistrationImportRows(
  IN lstExcel LONGTEXT, IN BranchId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vBad VARCHAR(300);
  DECLARE vStart INT;
  DROP TEMPORARY TABLE IF EXISTS RegImport;
  CREATE TEMPORARY TABLE RegImport AS
  SELECT x.* FROM JSON_TABLE(IFNULL(lstExcel, '[]'), '$[*]' COLUMNS (RowNo FOR ORDINALITY, IndexNo VARCHAR(20) PATH '$.IndexNo',
    StudentName VARCHAR(200) PATH '$.StudentName', FatherName VARCHAR(200) PATH '$.FatherName', MotherName VARCHAR(200) PATH '$.MotherName',
    DOB VARCHAR(50) PATH '$.DOB', StudentAadharNumber VARCHAR(20) PATH '$.StudentAadharNumber', Gender VARCHAR(20) PATH '$.Gender',
    ClassRegistration VARCHAR(100) PATH '$.ClassRegistration', MobileNo1 VARCHAR(20) PATH '$.MobileNo1', MobileNo2 VARCHAR(20) PATH '$.MobileNo2',
    LandlineNo VARCHAR(20) PATH '$.LandlineNo', RegistrationDate VARCHAR(50) PATH '$.RegistrationDate', Category VARCHAR(100) PATH '$.Category',
    SubCategory VARCHAR(100) PATH '$.SubCategory', IsEWS VARCHAR(10) PATH '$.IsEWS', ReferBy VARCHAR(200) PATH '$.ReferBy',
    FatherOccupation VARCHAR(200) PATH '$.FatherOccupation', FatherQualification VARCHAR(200) PATH '$.FatherQualification',
    MotherOccupation VARCHAR(200) PATH '$.MotherOccupation', MotherQualification VARCHAR(200) PATH '$.MotherQualification',
    FatherAadharNumber VARCHAR(20) PATH '$.FatherAadharNumber', MotherAadharNumber VARCHAR(20) PATH '$.MotherAadharNumber',
    FamilyIdNumber VARCHAR(50) PATH '$.FamilyIdNumber', anniversaryDate VARCHAR(50) PATH '$.anniversaryDate',
    ParentBankAccountNumber VARCHAR(50) PATH '$.ParentBankAccountNumber', City VARCHAR(100) PATH '$.City', Pincode VARCHAR(10) PATH '$.Pincode',
    AddressLine1 VARCHAR(500) PATH '$.AddressLine1', AddressLine2 VARCHAR(500) PATH '$.AddressLine2', PreviousClass VARCHAR(100) PATH '$.PreviousClass',
    Percentage VARCHAR(20) PATH '$.Percentage', PreviousSchoolName VARCHAR(200) PATH '$.PreviousSchoolName', ShiftPrefrence VARCHAR(50) PATH '$.ShiftPrefrence',
    ExtraTalent VARCHAR(200) PATH '$.ExtraTalent', Problem VARCHAR(200) PATH '$.Problem', Description VARCHAR(1000) PATH '$.Description',
    TransactionType VARCHAR(50) PATH '$.TransactionType', RegistrationAmount VARCHAR(20) PATH '$.RegistrationAmount',
    RegistrationRemarks VARCHAR(1000) PATH '$.RegistrationRemarks')) x;
  SELECT CONCAT('Row ', IFNULL(r.IndexNo, r.RowNo), IF(IFNULL(TRIM(r.StudentName), '') = '', ': student name is required', CONCAT(': class ', IFNULL(r.ClassRegistration, ''), ' not found')))
    INTO vBad
  FROM RegImport r
  WHERE IFNULL(TRIM(r.StudentName), '') = ''
     OR NOT EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.BranchId = BranchId AND c.ClassName = TRIM(r.ClassRegistration))
  ORDER BY r.RowNo LIMIT 1;
  IF vBad IS NOT NULL OR NOT EXISTS (SELECT 1 FROM RegImport) THEN
    SET Rcode = 0, Rmessage = IFNULL(vBad, 'No row given');
    DROP TEMPORARY TABLE RegImport;
    LEAVE proc;
  END IF;
  SELECT COUNT(*) INTO vStart FROM dbo.StudentEnquiryMaster e WHERE e.BranchId = BranchId AND e.IsRegistration = 1;
  INSERT INTO dbo.StudentEnquiryMaster (BranchId, RegistrationNo, StudentName, FatherName, MotherName, DOB, AadharNumber, GenderId,
    ClassIdEnquiryFor, MobileNo1, MobileNo2, LandlineNo, EnquiryDate, RegistrationDate, CategoryId, SubCategory, IsEWS, ReferalBy, CityId,
    PinCode, AddressLine1, AddressLine2, FatherJobName, FatherMaxQualName, MotherJobName, MotherMaxQualName, FatherAadharNo, MotherAadharNo,
    FamilyId, AnniversaryDate, ParentsAccountNumber, CurrentClassId, CurrentClassName, CurrentSchoolName, CurrentClassPercentage, ShiftPreferenceId,
    ShiftPreference, TalentName, EnquiryDescription, TransactionType, Amount, Remarks, IsRegistration, InsertedUserID, IPAddress)
  SELECT BranchId, CONCAT('R', vStart + r.RowNo), TRIM(r.StudentName), r.FatherName, r.MotherName, dbo.TextToDate(r.DOB), r.StudentAadharNumber,
    CASE LOWER(TRIM(IFNULL(r.Gender, ''))) WHEN 'male' THEN 1 WHEN 'm' THEN 1 WHEN 'female' THEN 2 WHEN 'f' THEN 2 ELSE 0 END,
    c.ClassId, r.MobileNo1, r.MobileNo2, r.LandlineNo, IFNULL(dbo.TextToDate(r.RegistrationDate), CURDATE()),
    IFNULL(dbo.TextToDate(r.RegistrationDate), CURDATE()), IFNULL(cat.CategoryId, 0), r.SubCategory, r.IsEWS, r.ReferBy, IFNULL(ci.CityId, 0),
    r.Pincode, r.AddressLine1, r.AddressLine2, r.FatherOccupation, r.FatherQualification, r.MotherOccupation, r.MotherQualification,
    r.FatherAadharNumber, r.MotherAadharNumber, r.FamilyIdNumber, dbo.TextToDate(r.anniversaryDate), r.ParentBankAccountNumber,
    IFNULL(pc.ClassId, 0), pc.ClassName, r.PreviousSchoolName, r.Percentage, CASE LOWER(TRIM(IFNULL(r.ShiftPrefrence, ''))) WHEN 'morning' THEN 1 WHEN 'evening' THEN 2 ELSE 0 END,
    CASE LOWER(TRIM(IFNULL(r.ShiftPrefrence, ''))) WHEN 'morning' THEN 'Morning' WHEN 'evening' THEN 'Evening' END, r.ExtraTalent, CONCAT_WS(' ', NULLIF(r.Problem, ''), NULLIF(r.Description, '')), r.TransactionType,
    IF(r.RegistrationAmount REGEXP '^[0-9]+(\\.[0-9]+)?$', r.RegistrationAmount, 0), r.RegistrationRemarks, 1, InsertedUserID, IPAddress
  FROM RegImport r
  JOIN dbo.ClassMaster c ON c.ClassId = (SELECT MIN(c2.ClassId) FROM dbo.ClassMaster c2 WHERE c2.BranchId = BranchId AND c2.ClassName = TRIM(r.ClassRegistration))
  LEFT JOIN dbo.ClassMaster pc ON pc.ClassId = (SELECT MIN(c3.ClassId) FROM dbo.ClassMaster c3 WHERE c3.BranchId = BranchId AND c3.ClassName = TRIM(r.PreviousClass))
  LEFT JOIN dbo.CategoryMaster cat ON cat.CategoryId = (SELECT MIN(k.CategoryId) FROM dbo.CategoryMaster k WHERE k.BranchId = BranchId AND k.CategoryName = TRIM(r.Category))
  LEFT JOIN dbo.CityMaster ci ON ci.CityId = (SELECT MIN(y.CityId) FROM dbo.CityMaster y WHERE y.CityName = TRIM(r.City))
  ORDER BY r.RowNo;
  SET Rcode = ROW_COUNT(), Rmessage = 'Registrations imported successfully';
  DROP TEMPORARY TABLE RegImport;
END //

-- Imports spreadsheet rows as registrations (see dbo.StudentRegistrationImportRows).
CREATE OR REPLACE PROCEDURE dbo.sp_ImportStudentRegistration(
  IN lstExcel LONGTEXT, IN BranchId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentRegistrationImportRows(lstExcel, BranchId, InsertedUserID, IPAddress, Rcode, Rmessage);
END //

-- As sp_ImportStudentRegistration; rows carry an IndexNo that an error message names.
CREATE OR REPLACE PROCEDURE dbo.sp_ImportStudentRegistration_2(
  IN lstExcel LONGTEXT, IN BranchId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentRegistrationImportRows(lstExcel, BranchId, InsertedUserID, IPAddress, Rcode, Rmessage);
END //

-- The registration receipt of StudentEnquiryMasterId: the payment with the branch's details.
-- Rcode 0 when there is no such registration.
CREATE OR REPLACE PROCEDURE dbo.SP_GetRegistrationPaymentDetail(IN StudentEnquiryMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF EXISTS (SELECT 1 FROM dbo.StudentEnquiryMaster e WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId AND e.IsRegistration = 1) THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Registration not found';
  END IF;
  SELECT r.StudentEnquiryMasterId, r.StudentName, r.FatherName, r.MotherName, r.MobileNo1, r.AddressLine1, r.AddressLine2,
    (SELECT ss.SessionName FROM dbo.SessionMaster ss WHERE ss.BranchId = r.BranchId AND ss.IsActive = 1 ORDER BY ss.SessionId DESC LIMIT 1) AS Session,
    r.RegistrationDate, r.RegistrationNo, r.BranchId, r.TransactionType AS TrasactionType, r.CurrentClassId, r.BranchName,
    b.AddressLine1 AS BranchAddressLine1, b.AddressLine2 AS BranchAddressLine2, b.MobileNo1 AS BranchMobile1, b.MobileNo2 AS BranchMobile2,
    b.AffiliationNo AS AffilatedBy, b.SchoolCode AS BranchRegistrationNo, r.ClassEnquiryFor AS ClassMasterName, r.Amount, r.BankName, r.ChequeNo
  FROM dbo.StudentRegistrationDetail r JOIN dbo.BranchMaster b ON b.BranchId = r.BranchId
  WHERE r.StudentEnquiryMasterId = StudentEnquiryMasterId AND r.IsRegistration = 1;
END //

-- Gives registration StudentEnquiryMasterId the next admission number of its branch: one more than
-- the highest numeric admission number of its students and registrations. Rcode 0 when there is no
-- such registration or it has one already.
CREATE OR REPLACE PROCEDURE valbefen.GenerateAdmissionNoSOLROTIA(IN StudentEnquiryMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vBranch INT;
  DECLARE vNext BIGINT;
  SELECT e.BranchId INTO vBranch FROM dbo.StudentEnquiryMaster e
  WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId AND e.IsActive = 1 AND IFNULL(e.AdmissionNo, '') = '';
  IF vBranch IS NULL THEN
    SET Rcode = 0, Rmessage = 'Registration not found or admission number already given';
    LEAVE proc;
  END IF;
  SELECT GREATEST(
      IFNULL((SELECT MAX(CAST(s.AdmissionNumber AS UNSIGNED)) FROM dbo.StudentMaster s WHERE s.BranchId = vBranch AND s.AdmissionNumber REGEXP '^[0-9]+$'), 0),
      IFNULL((SELECT MAX(CAST(e.AdmissionNo AS UNSIGNED)) FROM dbo.StudentEnquiryMaster e WHERE e.BranchId = vBranch AND e.AdmissionNo REGEXP '^[0-9]+$'), 0)) + 1
    INTO vNext;
  UPDATE dbo.StudentEnquiryMaster e SET e.AdmissionNo = vNext, e.UpdatedOn = NOW() WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId;
  SET Rcode = 1, Rmessage = CONCAT('Admission number ', vNext, ' generated');
END //

-- The last admission number given in BranchId to a boarder (StudentType 'Boarder') and to a day scholar (any other type).
CREATE OR REPLACE PROCEDURE valbefen.GetLastAdmissionNoSOLROTIA(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT
    (SELECT s.AdmissionNumber FROM dbo.StudentMaster s WHERE s.BranchId = BranchId AND IFNULL(s.AdmissionNumber, '') <> '' AND s.StudentType = 'Boarder'
     ORDER BY s.StudentMasterId DESC LIMIT 1) AS AdmBoarder,
    (SELECT s.AdmissionNumber FROM dbo.StudentMaster s WHERE s.BranchId = BranchId AND IFNULL(s.AdmissionNumber, '') <> '' AND IFNULL(s.StudentType, '') <> 'Boarder'
     ORDER BY s.StudentMasterId DESC LIMIT 1) AS AdmScholars;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== StudentMigration.cs =====================

-- Records the request to move student FromStudentMasterId from FromBranchID to ToBranchID (Status:
-- 'Pending' when empty). Rcode 0 when the branches are the same, the student is not an active student
-- of FromBranchID, or a pending request for the student exists.
CREATE OR REPLACE PROCEDURE dbo.SaveStudentMigration(
  IN FromBranchID INT, IN ToBranchID INT, IN FromStudentMasterId INT, IN ToStudentMasterId VARCHAR(20), IN FromOnlineWebId VARCHAR(20),
  IN FromAdmissionNumber VARCHAR(50), IN ToAdmissionNumber VARCHAR(50), IN StudentName VARCHAR(200), IN Class VARCHAR(100), IN Section VARCHAR(100),
  IN RollNo VARCHAR(20), IN FatherName VARCHAR(200), IN MotherName VARCHAR(200), IN MigrationFee VARCHAR(50), IN ReasonShift VARCHAR(500),
  IN Status VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF IFNULL(FromBranchID, 0) = IFNULL(ToBranchID, 0) OR NOT EXISTS (SELECT 1 FROM dbo.BranchMaster b WHERE b.BranchId = ToBranchID) THEN
    SET Rcode = 0, Rmessage = 'Choose another branch to move to';
    LEAVE proc;
  END IF;
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = FromStudentMasterId AND s.BranchId = FromBranchID AND s.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Student not found in the branch';
    LEAVE proc;
  END IF;
  IF EXISTS (SELECT 1 FROM dbo.StudentMigration m WHERE m.FromStudentMasterId = FromStudentMasterId AND m.Status = 'Pending') THEN
    SET Rcode = 0, Rmessage = 'A migration of the student is pending already';
    LEAVE proc;
  END IF;
  INSERT INTO dbo.StudentMigration (FromBranchID, ToBranchID, FromStudentMasterId, ToStudentMasterId, FromOnlineWebId, FromAdmissionNumber,
    ToAdmissionNumber, StudentName, Class, Section, RollNo, FatherName, MotherName, MigrationFee, ReasonShift, Status)
  VALUES (FromBranchID, ToBranchID, FromStudentMasterId, IFNULL(NULLIF(ToStudentMasterId, ''), 0), IFNULL(NULLIF(FromOnlineWebId, ''), 0),
    FromAdmissionNumber, ToAdmissionNumber, StudentName, Class, Section, RollNo, FatherName, MotherName, MigrationFee, ReasonShift,
    IFNULL(NULLIF(Status, ''), 'Pending'));
  SET Rcode = 1, Rmessage = 'Migration saved successfully';
END //

-- The other branches of BranchId's school, a student can move to.
CREATE OR REPLACE PROCEDURE dbo.getMigrationBranchList(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT b.BranchId, b.BranchName FROM dbo.BranchMaster b
  JOIN dbo.BranchMaster me ON me.BranchId = BranchId
  WHERE b.BranchId <> me.BranchId AND b.SchoolId = me.SchoolId ORDER BY b.BranchName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The migrations from or to BranchId, newest first.
CREATE OR REPLACE PROCEDURE dbo.GetStudentMigration(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT m.*, fb.BranchName AS FromBranch, tb.BranchName AS ToBranch, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB
  FROM dbo.StudentMigration m
  LEFT JOIN dbo.BranchMaster fb ON fb.BranchId = m.FromBranchID
  LEFT JOIN dbo.BranchMaster tb ON tb.BranchId = m.ToBranchID
  LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = m.FromStudentMasterId
  WHERE m.FromBranchID = BranchId OR m.ToBranchID = BranchId
  ORDER BY m.MigrationID DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The classes of BranchId (Class: the class name).
CREATE OR REPLACE PROCEDURE dbo.getMigrationClassList(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.ClassId, c.ClassName AS Class FROM dbo.ClassMaster c WHERE c.BranchId = BranchId ORDER BY c.ClassId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The migrations out of BranchId of students of class Class (all classes when empty).
CREATE OR REPLACE PROCEDURE dbo.GetStudentMigrationDetailsByFromBranchidandClass(IN BranchId INT, IN Class VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT m.*, fb.BranchName AS FromBranch, tb.BranchName AS ToBranch
  FROM dbo.StudentMigration m
  LEFT JOIN dbo.BranchMaster fb ON fb.BranchId = m.FromBranchID
  LEFT JOIN dbo.BranchMaster tb ON tb.BranchId = m.ToBranchID
  WHERE m.FromBranchID = BranchId AND (IFNULL(Class, '') = '' OR m.Class = Class)
  ORDER BY m.MigrationID DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Migration MigrationID with the details of the student (the new one once approved).
CREATE OR REPLACE PROCEDURE dbo.GetStudentMigrationDetailsByMigrationIdAdmissionNo(IN MigrationID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT m.MigrationID, m.ToStudentMasterId, m.ToAdmissionNumber, m.MigrationVerifiedDate, m.StudentName, m.Class, m.Section, m.RollNo,
    m.FatherName, m.MotherName, fb.BranchName AS FromBranch, tb.BranchName AS ToBranch, v.AdmissionStatus AS AdmissionQuata, v.SRNNo,
    DATE_FORMAT(v.DOB, '%d-%m-%Y') AS DOB, v.Gender, v.CategoryName, v.MobileNo1
  FROM dbo.StudentMigration m
  LEFT JOIN dbo.BranchMaster fb ON fb.BranchId = m.FromBranchID
  LEFT JOIN dbo.BranchMaster tb ON tb.BranchId = m.ToBranchID
  LEFT JOIN dbo.StudentDetail v ON v.StudentId = IF(m.ToStudentMasterId > 0, m.ToStudentMasterId, m.FromStudentMasterId)
  WHERE m.MigrationID = MigrationID;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Approves pending migration MigrationID: the student is made anew in ToBranchID, in class ToClass
-- and section ToSection of that branch (by name or id), the old student is deactivated ('Migrated'),
-- and the migration takes Status ('Approved' when empty), the new student and its verified date.
-- Rcode 0 when the migration is not pending, the student or branches do not match, or the class /
-- section is not in the new branch.
CREATE OR REPLACE PROCEDURE dbo.updateMigrationandstudentstatus(
  IN MigrationID INT, IN FromStudentMasterId INT, IN ToBranchID INT, IN FromBranchID INT, IN Status VARCHAR(50),
  IN ToClass VARCHAR(100), IN ToSection VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vClass, vSection, vNew INT;
  DECLARE vAdm VARCHAR(50);
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMigration m WHERE m.MigrationID = MigrationID AND m.Status = 'Pending'
      AND m.FromStudentMasterId = FromStudentMasterId AND m.FromBranchID = FromBranchID AND m.ToBranchID = ToBranchID) THEN
    SET Rcode = 0, Rmessage = 'Pending migration not found';
    LEAVE proc;
  END IF;
  SELECT MIN(c.ClassId) INTO vClass FROM dbo.ClassMaster c WHERE c.BranchId = ToBranchID AND (c.ClassName = ToClass OR CAST(c.ClassId AS CHAR) = ToClass);
  SELECT MIN(se.SectionId) INTO vSection FROM dbo.SectionMaster se WHERE se.ClassId = vClass AND (se.SectionName = ToSection OR CAST(se.SectionId AS CHAR) = ToSection);
  IF vClass IS NULL OR vSection IS NULL THEN
    SET Rcode = 0, Rmessage = 'Class or section not found in the new branch';
    LEAVE proc;
  END IF;
  SELECT NULLIF(m.ToAdmissionNumber, '') INTO vAdm FROM dbo.StudentMigration m WHERE m.MigrationID = MigrationID;
  INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, SchoolId, EnrollmentNo, AdmissionNumber, SRNNo, GenderId, DOB,
    AadharNumber, CategoryId, SubCategory, StudentType, Relegion, HouseName, FatherName, MotherName, Guardian1Name, FatherEmail, MotherEmail,
    EmailId, FatherJobName, FatherMaxQualificationName, MotherJobName, MotherMaxQualificationName, FatherAadharNo, MotherAadharNo, FamilyIdNo,
    AnnualIncome, ParentsAccountNumber, MobileNo1, MobileNo2, LandlineNo, AddressLine1, AddressLine2, CityId, Pincode, ImagePath, BloodGroup,
    PermanentEducationNum, ApaarId, FeeGroupId, AdmissionStatus, AdmissionDate, InsertedType)
  SELECT ToBranchID, vClass, vSection, s.StudentName, s.SchoolId, s.EnrollmentNo, IFNULL(vAdm, s.AdmissionNumber), s.SRNNo, s.GenderId, s.DOB,
    s.AadharNumber, s.CategoryId, s.SubCategory, s.StudentType, s.Relegion, s.HouseName, s.FatherName, s.MotherName, s.Guardian1Name,
    s.FatherEmail, s.MotherEmail, s.EmailId, s.FatherJobName, s.FatherMaxQualificationName, s.MotherJobName, s.MotherMaxQualificationName,
    s.FatherAadharNo, s.MotherAadharNo, s.FamilyIdNo, s.AnnualIncome, s.ParentsAccountNumber, s.MobileNo1, s.MobileNo2, s.LandlineNo,
    s.AddressLine1, s.AddressLine2, s.CityId, s.Pincode, s.ImagePath, s.BloodGroup, s.PermanentEducationNum, s.ApaarId, NULL,
    s.AdmissionStatus, CURDATE(), 'Migration'
  FROM dbo.StudentMaster s WHERE s.StudentMasterId = FromStudentMasterId;
  SET vNew = LAST_INSERT_ID();
  UPDATE dbo.StudentMaster s SET s.IsActive = 0, s.DeActiveStatus = 'Migrated', s.DeActiveRemarks = CONCAT('Migrated to branch ', ToBranchID),
    s.DeactivatedDateTime = NOW() WHERE s.StudentMasterId = FromStudentMasterId;
  UPDATE dbo.StudentMigration m SET m.Status = IFNULL(NULLIF(Status, ''), 'Approved'), m.ToStudentMasterId = vNew,
    m.ToAdmissionNumber = (SELECT s.AdmissionNumber FROM dbo.StudentMaster s WHERE s.StudentMasterId = vNew), m.MigrationVerifiedDate = NOW()
  WHERE m.MigrationID = MigrationID;
  SET Rcode = 1, Rmessage = 'Student migrated successfully';
END //

-- Cancels pending migration MigrationID (Status: 'Cancelled' when empty). Rcode 0 when it is not pending.
CREATE OR REPLACE PROCEDURE dbo.CancelMigrationandstudentstatus(IN MigrationID INT, IN Status VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.StudentMigration m SET m.Status = IFNULL(NULLIF(Status, ''), 'Cancelled'), m.MigrationVerifiedDate = NOW()
  WHERE m.MigrationID = MigrationID AND m.Status = 'Pending';
  IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Pending migration not found';
  ELSE SET Rcode = 1, Rmessage = 'Migration cancelled successfully'; END IF;
END //

DELIMITER ;
