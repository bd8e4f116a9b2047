-- VALRIVEX-Student-1: the student row (dbo.StudentMaster, in Common.sql) and the student
-- procedures of Student.cs .. Student.13.cs: lists, saves, imports, documents, siblings,
-- strengths, certificates, online admission forms, medical details, salary sheets.

-- What the student lists show of a branch.
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS BranchAddress VARCHAR(500) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS BranchPhoneNo VARCHAR(50) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS BranchEmail VARCHAR(200) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS AffiliationNo VARCHAR(50) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS SchoolCode VARCHAR(50) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS UDISECode VARCHAR(50) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS BranchLogo VARCHAR(500) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS WebsiteUrl VARCHAR(200) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS SchoolLoginCode VARCHAR(50) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS CompanyCode VARCHAR(50) NULL;

CREATE TABLE IF NOT EXISTS dbo.CountryMaster (
  CountryMasterId INT AUTO_INCREMENT PRIMARY KEY,
  CountryName VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.StateMaster (
  StateMasterId INT AUTO_INCREMENT PRIMARY KEY,
  CountryMasterId INT NOT NULL,
  StateName VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.CityMaster (
  CityId INT AUTO_INCREMENT PRIMARY KEY,
  StateMasterId INT NOT NULL,
  CityName VARCHAR(100) NOT NULL
);

-- Student categories (General, BC, SC, ...) of a branch.
CREATE TABLE IF NOT EXISTS dbo.CategoryMaster (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  CategoryName VARCHAR(100) NOT NULL
);

-- The subjects taught in a class.
CREATE TABLE IF NOT EXISTS dbo.ClassSubject (
  ClassSubjectId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SubjectId INT NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Which subjects a student takes, and as what.
CREATE TABLE IF NOT EXISTS dbo.StudentSubjectAssignment (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  SubjectId INT NOT NULL,
  IsCompulsory TINYINT NOT NULL DEFAULT 0,
  IsOptional TINYINT NOT NULL DEFAULT 0,
  IsAdditional TINYINT NOT NULL DEFAULT 0,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.DocumentTypeMaster (
  DocumentTypeId INT AUTO_INCREMENT PRIMARY KEY,
  DocumentName VARCHAR(200) NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.StudentDocument (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  DocumentTypeId INT NOT NULL,
  DocumentPath VARCHAR(500) NULL,
  CreatedBy INT NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Two students of a branch marked as siblings.
CREATE TABLE IF NOT EXISTS dbo.StudentSibling (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  PartnerId INT NOT NULL,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Games assigned to students.
CREATE TABLE IF NOT EXISTS dbo.StudentGame (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  GameName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Fee receipts of students (the fee module's; only what the paid / not paid list reads).
CREATE TABLE IF NOT EXISTS fee.FeeReceipt (
  ReceiptId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  Amount DECIMAL(12,2) NOT NULL DEFAULT 0,
  ReceiptDate DATE NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Every column that the student lists read, one row a student.
CREATE OR REPLACE VIEW dbo.StudentDetail AS
SELECT s.StudentMasterId, s.StudentMasterId AS StudentId, s.StudentName, s.EnrollmentNo,
  CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' WHEN 3 THEN 'Other' END AS Gender, s.GenderId,
  ci.CityName, s.CityId, st.StateName, IFNULL(ci.StateMasterId, 0) AS StateMasterId,
  co.CountryName, IFNULL(st.CountryMasterId, 0) AS CountryMasterId, s.Pincode, s.DOB, s.DOB AS DateOfBirth,
  s.AddressLine1, s.AddressLine2, s.MobileNo1, s.MobileNo2, s.LandlineNo,
  s.FatherName, s.FatherEmail, s.MotherName, s.MotherEmail, s.Guardian1Name, s.EducationalBackground, s.CurrentSchool,
  s.SubjectList AS ClassSubjectList, c.ClassName AS ClassMasterName, c.ClassName, c.ClassName AS Class,
  s.ClassId AS ClassMasterId, s.ClassId, s.IsActive, s.IsDND, s.HaveAppacces, s.AppAccessId, s.BranchId, b.BranchName,
  se.SectionName, s.SectionId, s.RollNo, s.Remarks, s.Remarks AS SpecialRemarks, s.AdmissionNumber, s.AadharNumber,
  s.ParentsAccountNumber, s.AnniversaryDate, s.AdmissionDate, s.AWDate, s.CategoryId, cat.CategoryName,
  s.TransportId, NULL AS TransportName, s.TerminalId, NULL AS TerminalName,
  s.FatherJobName, s.FatherJobName AS FatherJob, s.FatherMaxQualificationName, s.MotherJobName, s.MotherMaxQualificationName,
  s.AdmissionStatus, s.FeeGroupId, NULL AS FeeGroup, NULL AS ConcessionName, s.FatherAadharNo, s.MotherAadharNo, s.FamilyIdNo,
  s.ACID, s.HouseName, s.ImagePath, s.StudentType, s.SRNNo, s.SubCategory, s.AppDownload,
  b.BranchAddress, b.BranchPhoneNo, b.BranchEmail, b.AffiliationNo, b.SchoolCode, b.UDISECode, b.BranchLogo,
  b.WebsiteUrl, b.SchoolLoginCode, b.CompanyCode,
  (SELECT ss.SessionName FROM dbo.SessionMaster ss WHERE ss.BranchId = s.BranchId AND ss.IsActive = 1 ORDER BY ss.SessionId DESC LIMIT 1) AS CurrentBatch,
  (SELECT ss.SessionName FROM dbo.SessionMaster ss WHERE ss.BranchId = s.BranchId AND ss.IsActive = 1 ORDER BY ss.SessionId DESC LIMIT 1) AS Session,
  (SELECT ss.SessionName FROM dbo.SessionMaster ss WHERE ss.BranchId = s.BranchId AND ss.IsActive = 1 ORDER BY ss.SessionId DESC LIMIT 1) AS BatchNo,
  s.CBSERollNo, NULL AS TeacherSignaturePath, s.UseTransport, s.UseCafeteria, s.BusNo, s.SiblingName, s.SiblingClass,
  s.BloodGroup, s.Username, s.Password, s.EmailId, s.AnnualIncome, s.HostelNo, s.RegistrationNoix, s.RegistrationNox,
  s.RegistrationNox AS CbseRegNo, s.RegistrationNoix AS CbseRegNo2,
  s.FatherImage, s.MotherImage, s.GuardianImage1, s.GuardianImage2, s.CBSERollNoX, s.CBSERollNoXII,
  IFNULL(s.PermanentEducationNum, 0) AS PermanentEducationNum, IFNULL(s.PermanentEducationNum, 0) AS PEN, s.LetterNo, s.ApaarId,
  s.ShiftRemarks, s.CheckBirthCertificate, s.CheckAadharCard, s.CheckFamilyId, s.CheckTC, s.CheckStudentImage,
  s.CheckResult, s.CheckPENNo, s.CheckSRNNo, s.Relegion, s.BplHolder, s.ChildWithSpecialNeed, s.Minority, s.Achivement,
  s.Height, s.Weight, s.RemarksTerm1, s.AnyTypeAllergy, s.AnyRemarks, s.EyeDisease, s.SufferingAnyDisease, s.AnyDisability,
  s.DeActiveStatus, s.DeActiveRemarks, s.DeactivatedBy, s.DeactivatedDateTime, s.IsViewStudentDocuments,
  NULL AS RouteName, NULL AS RoundNo, NULL AS ShiftName, NULL AS TransportNo, s.InsertedOn AS Date
FROM dbo.StudentMaster s
LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
LEFT JOIN dbo.CityMaster ci ON ci.CityId = s.CityId
LEFT JOIN dbo.StateMaster st ON st.StateMasterId = ci.StateMasterId
LEFT JOIN dbo.CountryMaster co ON co.CountryMasterId = st.CountryMasterId
LEFT JOIN dbo.CategoryMaster cat ON cat.CategoryId = s.CategoryId;
DELIMITER //
-- Action: GET (any value lists). The active students of BranchId, narrowed by ClassId, SectionId, StudentId when not 0.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter2(
  IN Action VARCHAR(50),
  IN SchoolId INT,
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN StudentId INT,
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

-- Action: GET (any value lists). All students of BranchId, active or not, narrowed by ClassId, SectionId, StudentId when not 0.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter2WithAllStudents(
  IN Action VARCHAR(50),
  IN SchoolId INT,
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN StudentId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). The active students of BranchId / ClassId / SectionId / StudentId (0 = all).
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter(
  IN Action VARCHAR(50),
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN StudentId INT,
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

-- Action: GET (any value lists). Active students, admitted between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter1American(
  IN Action VARCHAR(50),
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN SchoolId INT,
  IN StudentId INT,
  IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = 1
    AND (FromDate IS NULL OR v.AdmissionDate >= FromDate) AND (ToDate IS NULL OR v.AdmissionDate <= ToDate)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). Active students whose admission number is admissionNumber (all when empty).
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilterAdmissionNumber(
  IN Action VARCHAR(50),
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN admissionNumber VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND v.IsActive = 1
    AND (IFNULL(admissionNumber, '') = '' OR v.AdmissionNumber = admissionNumber)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). Deactivated students, deactivated between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.SP_GetDeActiveStudentList(
  IN Action VARCHAR(50),
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN StudentId INT,
  IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = 0
    AND (FromDate IS NULL OR DATE(v.DeactivatedDateTime) >= FromDate) AND (ToDate IS NULL OR DATE(v.DeactivatedDateTime) <= ToDate)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). Active students with their transport fields.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListTransportDetails(
  IN Action VARCHAR(50),
  IN SchoolId INT,
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN StudentId INT,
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

-- Action: GET (any value lists). Active students with every detail field.
CREATE OR REPLACE PROCEDURE dbo.`SP_GETStudentListWithFilter3_15June2024`(
  IN Action VARCHAR(50),
  IN SchoolId INT,
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN StudentId INT,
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

-- Action: GET (any value lists). Students of a category (0 = all) whose IsActive is StudentStatus.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilterWithStudenttype(
  IN Action VARCHAR(50),
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN CategoryId INT,
  IN StudentStatus INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(CategoryId, 0) = 0 OR v.CategoryId = CategoryId)
    AND v.IsActive = IFNULL(StudentStatus, 1)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The admission details of the active students of BranchId / ClassId / SectionId / StudentId (0 = all).
CREATE OR REPLACE PROCEDURE dbo.studentadmissiondetails(
  IN BranchId INT,
  IN ClassId INT,
  IN SectionId INT,
  IN StudentId INT,
  OUT Rcode INT, OUT RMessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = 1
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, RMessage = 'Success';
END //

-- Action: GET (any value lists). Students whose IsActive is StudentStatus, admitted between FromDate and ToDate, of AdmissionStatus when given.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter3DateWise(
  IN Action VARCHAR(50),
  IN SchoolId INT,
  IN AdmissionStatus VARCHAR(50),
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20),
  IN StudentId INT,
  IN StudentStatus INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = IFNULL(StudentStatus, 1)
    AND (FromDate IS NULL OR v.AdmissionDate >= FromDate) AND (ToDate IS NULL OR v.AdmissionDate <= ToDate)
    AND (IFNULL(AdmissionStatus, '') = '' OR v.AdmissionStatus = AdmissionStatus)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). Students whose IsActive is StudentStatus admitted between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDatewiseStudentAdmissionList(
  IN Action VARCHAR(50),
  IN SchoolId INT,
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20),
  IN StudentId INT,
  IN StudentStatus INT,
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

-- Students (active or not) admitted between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.GetAdmissionReport(
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (FromDate IS NULL OR v.AdmissionDate >= FromDate) AND (ToDate IS NULL OR v.AdmissionDate <= ToDate)
  ORDER BY v.AdmissionDate, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students living in a hostel (HostelNo set), in hostel HostelId when given. BlockName belongs to the hostel module and comes back empty.
CREATE OR REPLACE PROCEDURE dbo.GetHostelStudentDetailsForDashboard(
  IN BranchId INT,
  IN ClassId INT,
  IN SectionId INT,
  IN StudentId INT,
  IN HostelId VARCHAR(50),
  OUT Rcode INT, OUT RMessage VARCHAR(500))
BEGIN
  SELECT v.*, NULL AS BlockName FROM dbo.StudentDetail v
  WHERE (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = 1
    AND IFNULL(v.HostelNo, '') <> ''
    AND (IFNULL(HostelId, '') = '' OR HostelId = '0' OR v.HostelNo = HostelId)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, RMessage = 'Success';
END //

-- Action: GET (any value lists). Active students of ClassId / SectionId / StudentId (0 = all).
CREATE OR REPLACE PROCEDURE dbo.SP_GETClasswiseStudentList(
  IN Action VARCHAR(50),
  IN StudentId INT,
  IN ClassId INT,
  IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND v.IsActive = 1
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students of a class with their login names.
CREATE OR REPLACE PROCEDURE dbo.SP_GetStudentBasicDetails(
  IN ClassId INT,
  IN BranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND v.IsActive = 1
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). Active students of BranchId / ClassId / SectionId (0 = all).
CREATE OR REPLACE PROCEDURE dbo.GETStudentListForCommonQuery(
  IN Action VARCHAR(50),
  IN SchoolId INT,
  IN BranchId INT,
  IN ClassId INT,
  IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND v.IsActive = 1
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Id and name of the active students of BranchId / ClassId / SectionId (0 = all).
CREATE OR REPLACE PROCEDURE valbefen.GetStudentIdandName(
  IN BranchId INT,
  IN ClassId INT,
  IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.FatherName, v.AdmissionNumber, v.RollNo, v.ClassName, v.SectionName FROM dbo.StudentDetail v
  WHERE (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND v.IsActive = 1
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Id and name of the active students of BranchId / ClassId / SectionId (0 = all).
CREATE OR REPLACE PROCEDURE examptc.GetAllStudentsIdandName(
  IN BranchId INT,
  IN ClassId INT,
  IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.FatherName, v.AdmissionNumber, v.RollNo, v.ClassName, v.SectionName FROM dbo.StudentDetail v
  WHERE (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND v.IsActive = 1
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Id and name of the active students of BranchId / ClassId / SectionId (0 = all).
CREATE OR REPLACE PROCEDURE examptc.GetStudentIdandNameSessionWise(
  IN BranchId INT,
  IN ClassId INT,
  IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.FatherName, v.AdmissionNumber, v.RollNo, v.ClassName, v.SectionName FROM dbo.StudentDetail v
  WHERE (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND v.IsActive = 1
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Id and admission number of each active student of BranchId.
CREATE OR REPLACE PROCEDURE dbo.GetStudentIdandAdmissionNoByBranchid(
  IN BranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.AdmissionNumber FROM dbo.StudentDetail v
  WHERE (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND v.IsActive = 1
  ORDER BY v.StudentId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Identity-card fields of the active students of a class / section (StudentId: one student when not 0).
CREATE OR REPLACE PROCEDURE dbo.GetDetailsForIdentityCard(
  IN ClassId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN StudentId INT,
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

DELIMITER ;

DELIMITER //
-- Saves a student: StudentId 0 adds one (StudentId comes back with the new id), another id updates that
-- student. Rcode 1 on success; 0 when the name is empty, the admission number is taken by another
-- student of the branch, or the student to update does not exist.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStudent(
  INOUT StudentId INT,
  IN StudentName VARCHAR(1000),
  IN EnrollmentNo VARCHAR(1000),
  IN FatherName VARCHAR(1000),
  IN MotherName VARCHAR(1000),
  IN GenderId INT,
  IN CityId INT,
  IN AddressLine1 VARCHAR(1000),
  IN AddressLine2 VARCHAR(1000),
  IN Pincode VARCHAR(1000),
  IN SubjectList VARCHAR(1000),
  IN SubjectIdList VARCHAR(1000),
  IN ClassId INT,
  IN SectionId INT,
  IN RollNo VARCHAR(1000),
  IN MobileNo1 VARCHAR(1000),
  IN MobileNo2 VARCHAR(1000),
  IN LandlineNo VARCHAR(1000),
  IN AdmissionNo VARCHAR(1000),
  IN CategoryId INT,
  IN BankAccountNo VARCHAR(1000),
  IN TransportId INT,
  IN TerminalId INT,
  IN FatherJob VARCHAR(1000),
  IN FatherMaxQualification VARCHAR(1000),
  IN MotherJob VARCHAR(1000),
  IN MotherMaxQualification VARCHAR(1000),
  IN AadharNumber VARCHAR(1000),
  IN RegistrationType VARCHAR(1000),
  IN StudentType VARCHAR(1000),
  IN InsertedType VARCHAR(1000),
  IN StudentStatus VARCHAR(1000),
  IN AdmissionDate VARCHAR(20),
  IN AnniversaryDate VARCHAR(20),
  IN DOB VARCHAR(20),
  IN BranchId INT,
  IN SchoolId INT,
  IN HaveStudy INT,
  IN InsertedUserID INT,
  IN IPAddess VARCHAR(1000),
  IN AdmissionStatus VARCHAR(1000),
  IN FeeGroupId VARCHAR(20),
  IN FatherAadharNo VARCHAR(1000),
  IN MotherAadharNo VARCHAR(1000),
  IN FamilyIdNo VARCHAR(1000),
  IN ACID INT,
  IN HouseName VARCHAR(1000),
  IN SubCategory VARCHAR(1000),
  IN SRNNo VARCHAR(1000),
  IN ImagePath VARCHAR(1000),
  OUT Rcode INT,
  OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF IFNULL(TRIM(StudentName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Student name is required';
    LEAVE proc;
  END IF;
  IF IFNULL(AdmissionNo, '') <> '' AND EXISTS (SELECT 1 FROM dbo.StudentMaster s
      WHERE s.BranchId = BranchId AND s.AdmissionNumber = AdmissionNo AND s.StudentMasterId <> IFNULL(StudentId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Admission number already exists';
    LEAVE proc;
  END IF;
  IF IFNULL(StudentId, 0) = 0 THEN
    INSERT INTO dbo.StudentMaster (StudentName, EnrollmentNo, FatherName, MotherName, GenderId, CityId, AddressLine1, AddressLine2, Pincode, SubjectList, SubjectIdList, ClassId, SectionId, RollNo, MobileNo1, MobileNo2, LandlineNo, AdmissionNumber, CategoryId, ParentsAccountNumber, TransportId, TerminalId, FatherJobName, FatherMaxQualificationName, MotherJobName, MotherMaxQualificationName, AadharNumber, RegistrationType, StudentType, InsertedType, AdmissionDate, AnniversaryDate, DOB, BranchId, SchoolId, HaveStudy, InsertedUserID, IPAddress, AdmissionStatus, FeeGroupId, FatherAadharNo, MotherAadharNo, FamilyIdNo, ACID, HouseName, SubCategory, SRNNo, ImagePath)
    VALUES (StudentName, EnrollmentNo, FatherName, MotherName, GenderId, CityId, AddressLine1, AddressLine2, Pincode, SubjectList, SubjectIdList, ClassId, SectionId, RollNo, MobileNo1, MobileNo2, LandlineNo, AdmissionNo, CategoryId, BankAccountNo, TransportId, TerminalId, FatherJob, FatherMaxQualification, MotherJob, MotherMaxQualification, AadharNumber, RegistrationType, StudentType, InsertedType, AdmissionDate, AnniversaryDate, DOB, BranchId, SchoolId, HaveStudy, InsertedUserID, IPAddess, AdmissionStatus, NULLIF(FeeGroupId, ''), FatherAadharNo, MotherAadharNo, FamilyIdNo, ACID, HouseName, SubCategory, SRNNo, ImagePath);
    SET StudentId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Student saved successfully';
  ELSE
    IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
      SET Rcode = 0, Rmessage = 'Student not found';
      LEAVE proc;
    END IF;
    UPDATE dbo.StudentMaster s SET
      s.StudentName = StudentName,
      s.EnrollmentNo = EnrollmentNo,
      s.FatherName = FatherName,
      s.MotherName = MotherName,
      s.GenderId = GenderId,
      s.CityId = CityId,
      s.AddressLine1 = AddressLine1,
      s.AddressLine2 = AddressLine2,
      s.Pincode = Pincode,
      s.SubjectList = SubjectList,
      s.SubjectIdList = SubjectIdList,
      s.ClassId = ClassId,
      s.SectionId = SectionId,
      s.RollNo = RollNo,
      s.MobileNo1 = MobileNo1,
      s.MobileNo2 = MobileNo2,
      s.LandlineNo = LandlineNo,
      s.AdmissionNumber = AdmissionNo,
      s.CategoryId = CategoryId,
      s.ParentsAccountNumber = BankAccountNo,
      s.TransportId = TransportId,
      s.TerminalId = TerminalId,
      s.FatherJobName = FatherJob,
      s.FatherMaxQualificationName = FatherMaxQualification,
      s.MotherJobName = MotherJob,
      s.MotherMaxQualificationName = MotherMaxQualification,
      s.AadharNumber = AadharNumber,
      s.RegistrationType = RegistrationType,
      s.StudentType = StudentType,
      s.InsertedType = InsertedType,
      s.AdmissionDate = AdmissionDate,
      s.AnniversaryDate = AnniversaryDate,
      s.DOB = DOB,
      s.HaveStudy = HaveStudy,
      s.InsertedUserID = InsertedUserID,
      s.IPAddress = IPAddess,
      s.AdmissionStatus = AdmissionStatus,
      s.FeeGroupId = NULLIF(FeeGroupId, ''),
      s.FatherAadharNo = FatherAadharNo,
      s.MotherAadharNo = MotherAadharNo,
      s.FamilyIdNo = FamilyIdNo,
      s.ACID = ACID,
      s.HouseName = HouseName,
      s.SubCategory = SubCategory,
      s.SRNNo = SRNNo,
      s.ImagePath = ImagePath,
      s.UpdatedOn = NOW()
    WHERE s.StudentMasterId = StudentId;
    SET Rcode = 1, Rmessage = 'Student updated successfully';
  END IF;
END //

-- Saves a student: StudentId 0 adds one (StudentId comes back with the new id), another id updates that
-- student. Rcode 1 on success; 0 when the name is empty, the admission number is taken by another
-- student of the branch, or the student to update does not exist.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStudentAmerican(
  INOUT StudentId INT,
  IN StudentName VARCHAR(1000),
  IN EnrollmentNo VARCHAR(1000),
  IN FatherName VARCHAR(1000),
  IN FatherEmail VARCHAR(1000),
  IN MotherName VARCHAR(1000),
  IN MotherEmail VARCHAR(1000),
  IN GenderId INT,
  IN CityId INT,
  IN AddressLine1 VARCHAR(1000),
  IN AddressLine2 VARCHAR(1000),
  IN Pincode VARCHAR(1000),
  IN SubjectList VARCHAR(1000),
  IN SubjectIdList VARCHAR(1000),
  IN ClassId INT,
  IN SectionId INT,
  IN RollNo VARCHAR(1000),
  IN MobileNo1 VARCHAR(1000),
  IN MobileNo2 VARCHAR(1000),
  IN LandlineNo VARCHAR(1000),
  IN AdmissionNo VARCHAR(1000),
  IN CategoryId INT,
  IN BankAccountNo VARCHAR(1000),
  IN TransportId INT,
  IN TerminalId INT,
  IN FatherJob VARCHAR(1000),
  IN FatherMaxQualification VARCHAR(1000),
  IN MotherJob VARCHAR(1000),
  IN MotherMaxQualification VARCHAR(1000),
  IN AadharNumber VARCHAR(1000),
  IN RegistrationType VARCHAR(1000),
  IN StudentType VARCHAR(1000),
  IN InsertedType VARCHAR(1000),
  IN StudentStatus VARCHAR(1000),
  IN AdmissionDate VARCHAR(20),
  IN AnniversaryDate VARCHAR(20),
  IN DOB VARCHAR(20),
  IN BranchId INT,
  IN SchoolId INT,
  IN HaveStudy INT,
  IN InsertedUserID INT,
  IN IPAddess VARCHAR(1000),
  IN AdmissionStatus VARCHAR(1000),
  IN FeeGroupId VARCHAR(20),
  IN FatherAadharNo VARCHAR(1000),
  IN MotherAadharNo VARCHAR(1000),
  IN FamilyIdNo VARCHAR(1000),
  IN ACID INT,
  IN HouseName VARCHAR(1000),
  IN SubCategory VARCHAR(1000),
  IN SRNNo VARCHAR(1000),
  IN ImagePath VARCHAR(1000),
  OUT Rcode INT,
  OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF IFNULL(TRIM(StudentName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Student name is required';
    LEAVE proc;
  END IF;
  IF IFNULL(AdmissionNo, '') <> '' AND EXISTS (SELECT 1 FROM dbo.StudentMaster s
      WHERE s.BranchId = BranchId AND s.AdmissionNumber = AdmissionNo AND s.StudentMasterId <> IFNULL(StudentId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Admission number already exists';
    LEAVE proc;
  END IF;
  IF IFNULL(StudentId, 0) = 0 THEN
    INSERT INTO dbo.StudentMaster (StudentName, EnrollmentNo, FatherName, FatherEmail, MotherName, MotherEmail, GenderId, CityId, AddressLine1, AddressLine2, Pincode, SubjectList, SubjectIdList, ClassId, SectionId, RollNo, MobileNo1, MobileNo2, LandlineNo, AdmissionNumber, CategoryId, ParentsAccountNumber, TransportId, TerminalId, FatherJobName, FatherMaxQualificationName, MotherJobName, MotherMaxQualificationName, AadharNumber, RegistrationType, StudentType, InsertedType, AdmissionDate, AnniversaryDate, DOB, BranchId, SchoolId, HaveStudy, InsertedUserID, IPAddress, AdmissionStatus, FeeGroupId, FatherAadharNo, MotherAadharNo, FamilyIdNo, ACID, HouseName, SubCategory, SRNNo, ImagePath)
    VALUES (StudentName, EnrollmentNo, FatherName, FatherEmail, MotherName, MotherEmail, GenderId, CityId, AddressLine1, AddressLine2, Pincode, SubjectList, SubjectIdList, ClassId, SectionId, RollNo, MobileNo1, MobileNo2, LandlineNo, AdmissionNo, CategoryId, BankAccountNo, TransportId, TerminalId, FatherJob, FatherMaxQualification, MotherJob, MotherMaxQualification, AadharNumber, RegistrationType, StudentType, InsertedType, AdmissionDate, AnniversaryDate, DOB, BranchId, SchoolId, HaveStudy, InsertedUserID, IPAddess, AdmissionStatus, NULLIF(FeeGroupId, ''), FatherAadharNo, MotherAadharNo, FamilyIdNo, ACID, HouseName, SubCategory, SRNNo, ImagePath);
    SET StudentId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Student saved successfully';
  ELSE
    IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
      SET Rcode = 0, Rmessage = 'Student not found';
      LEAVE proc;
    END IF;
    UPDATE dbo.StudentMaster s SET
      s.StudentName = StudentName,
      s.EnrollmentNo = EnrollmentNo,
      s.FatherName = FatherName,
      s.FatherEmail = FatherEmail,
      s.MotherName = MotherName,
      s.MotherEmail = MotherEmail,
      s.GenderId = GenderId,
      s.CityId = CityId,
      s.AddressLine1 = AddressLine1,
      s.AddressLine2 = AddressLine2,
      s.Pincode = Pincode,
      s.SubjectList = SubjectList,
      s.SubjectIdList = SubjectIdList,
      s.ClassId = ClassId,
      s.SectionId = SectionId,
      s.RollNo = RollNo,
      s.MobileNo1 = MobileNo1,
      s.MobileNo2 = MobileNo2,
      s.LandlineNo = LandlineNo,
      s.AdmissionNumber = AdmissionNo,
      s.CategoryId = CategoryId,
      s.ParentsAccountNumber = BankAccountNo,
      s.TransportId = TransportId,
      s.TerminalId = TerminalId,
      s.FatherJobName = FatherJob,
      s.FatherMaxQualificationName = FatherMaxQualification,
      s.MotherJobName = MotherJob,
      s.MotherMaxQualificationName = MotherMaxQualification,
      s.AadharNumber = AadharNumber,
      s.RegistrationType = RegistrationType,
      s.StudentType = StudentType,
      s.InsertedType = InsertedType,
      s.AdmissionDate = AdmissionDate,
      s.AnniversaryDate = AnniversaryDate,
      s.DOB = DOB,
      s.HaveStudy = HaveStudy,
      s.InsertedUserID = InsertedUserID,
      s.IPAddress = IPAddess,
      s.AdmissionStatus = AdmissionStatus,
      s.FeeGroupId = NULLIF(FeeGroupId, ''),
      s.FatherAadharNo = FatherAadharNo,
      s.MotherAadharNo = MotherAadharNo,
      s.FamilyIdNo = FamilyIdNo,
      s.ACID = ACID,
      s.HouseName = HouseName,
      s.SubCategory = SubCategory,
      s.SRNNo = SRNNo,
      s.ImagePath = ImagePath,
      s.UpdatedOn = NOW()
    WHERE s.StudentMasterId = StudentId;
    SET Rcode = 1, Rmessage = 'Student updated successfully';
  END IF;
END //

DELIMITER ;

DELIMITER //
-- Saves a student: StudentId 0 adds one (StudentId comes back with the new id), another id updates that
-- student. Rcode 1 on success; 0 when the name is empty, the admission number is taken by another
-- student of the branch, or the student to update does not exist.
CREATE OR REPLACE PROCEDURE dbo.`SP_AddUpdateStudentNew-16-Sep-2024`(
  INOUT StudentId INT,
  IN ShiftRemarks VARCHAR(1000),
  IN StudentName VARCHAR(1000),
  IN EnrollmentNo VARCHAR(1000),
  IN FatherName VARCHAR(1000),
  IN MotherName VARCHAR(1000),
  IN GenderId INT,
  IN CityId INT,
  IN AddressLine1 VARCHAR(1000),
  IN AddressLine2 VARCHAR(1000),
  IN Pincode VARCHAR(1000),
  IN SubjectList VARCHAR(1000),
  IN SubjectIdList VARCHAR(1000),
  IN ClassId INT,
  IN SectionId INT,
  IN RollNo VARCHAR(1000),
  IN MobileNo1 VARCHAR(1000),
  IN MobileNo2 VARCHAR(1000),
  IN LandlineNo VARCHAR(1000),
  IN AdmissionNo VARCHAR(1000),
  IN CategoryId INT,
  IN BankAccountNo VARCHAR(1000),
  IN TransportId INT,
  IN TerminalId INT,
  IN FatherJob VARCHAR(1000),
  IN FatherMaxQualification VARCHAR(1000),
  IN MotherJob VARCHAR(1000),
  IN MotherMaxQualification VARCHAR(1000),
  IN AadharNumber VARCHAR(1000),
  IN RegistrationType VARCHAR(1000),
  IN StudentType VARCHAR(1000),
  IN InsertedType VARCHAR(1000),
  IN StudentStatus VARCHAR(1000),
  IN AdmissionDate VARCHAR(20),
  IN AnniversaryDate VARCHAR(20),
  IN DOB VARCHAR(20),
  IN AWDate VARCHAR(20),
  IN BranchId INT,
  IN SchoolId INT,
  IN HaveStudy INT,
  IN InsertedUserID INT,
  IN IPAddess VARCHAR(1000),
  IN AdmissionStatus VARCHAR(1000),
  IN FeeGroupId VARCHAR(20),
  IN FatherAadharNo VARCHAR(1000),
  IN MotherAadharNo VARCHAR(1000),
  IN FamilyIdNo VARCHAR(1000),
  IN ACID INT,
  IN HouseName VARCHAR(1000),
  IN SubCategory VARCHAR(1000),
  IN SRNNo VARCHAR(1000),
  IN ImagePath VARCHAR(1000),
  IN UseTransport VARCHAR(1000),
  IN UseCafeteria VARCHAR(1000),
  IN BusNo VARCHAR(1000),
  IN SiblingName VARCHAR(1000),
  IN SiblingClass VARCHAR(1000),
  IN FatherImage VARCHAR(1000),
  IN MotherImage VARCHAR(1000),
  IN GuardianImage1 VARCHAR(1000),
  IN GuardianImage2 VARCHAR(1000),
  IN EmailId VARCHAR(1000),
  IN AnnualIncome VARCHAR(1000),
  IN HostelNo VARCHAR(1000),
  IN RegistrationNoix VARCHAR(1000),
  IN RegistrationNox VARCHAR(1000),
  IN Remarks VARCHAR(1000),
  IN CBSERollNoX VARCHAR(1000),
  IN CBSERollNoXII VARCHAR(1000),
  IN PermanentEducationNum BIGINT,
  IN CheckBirthCertificate TINYINT,
  IN CheckFamilyId TINYINT,
  IN CheckTC TINYINT,
  IN CheckStudentImage TINYINT,
  IN CheckResult TINYINT,
  IN CheckAadharCard TINYINT,
  IN CheckPENNo TINYINT,
  IN CheckSRNNo TINYINT,
  IN ChildWithSpecialNeed TINYINT,
  IN BplHolder TINYINT,
  IN Minority TINYINT,
  IN Relegion VARCHAR(1000),
  IN Achivement VARCHAR(1000),
  IN FeeId INT,
  IN Amount INT,
  IN ApaarId VARCHAR(1000),
  OUT Rcode INT,
  OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF IFNULL(TRIM(StudentName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Student name is required';
    LEAVE proc;
  END IF;
  IF IFNULL(AdmissionNo, '') <> '' AND EXISTS (SELECT 1 FROM dbo.StudentMaster s
      WHERE s.BranchId = BranchId AND s.AdmissionNumber = AdmissionNo AND s.StudentMasterId <> IFNULL(StudentId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Admission number already exists';
    LEAVE proc;
  END IF;
  IF IFNULL(StudentId, 0) = 0 THEN
    INSERT INTO dbo.StudentMaster (ShiftRemarks, StudentName, EnrollmentNo, FatherName, MotherName, GenderId, CityId, AddressLine1, AddressLine2, Pincode, SubjectList, SubjectIdList, ClassId, SectionId, RollNo, MobileNo1, MobileNo2, LandlineNo, AdmissionNumber, CategoryId, ParentsAccountNumber, TransportId, TerminalId, FatherJobName, FatherMaxQualificationName, MotherJobName, MotherMaxQualificationName, AadharNumber, RegistrationType, StudentType, InsertedType, AdmissionDate, AnniversaryDate, DOB, AWDate, BranchId, SchoolId, HaveStudy, InsertedUserID, IPAddress, AdmissionStatus, FeeGroupId, FatherAadharNo, MotherAadharNo, FamilyIdNo, ACID, HouseName, SubCategory, SRNNo, ImagePath, UseTransport, UseCafeteria, BusNo, SiblingName, SiblingClass, FatherImage, MotherImage, GuardianImage1, GuardianImage2, EmailId, AnnualIncome, HostelNo, RegistrationNoix, RegistrationNox, Remarks, CBSERollNoX, CBSERollNoXII, PermanentEducationNum, CheckBirthCertificate, CheckFamilyId, CheckTC, CheckStudentImage, CheckResult, CheckAadharCard, CheckPENNo, CheckSRNNo, ChildWithSpecialNeed, BplHolder, Minority, Relegion, Achivement, FeeId, Amount, ApaarId)
    VALUES (ShiftRemarks, StudentName, EnrollmentNo, FatherName, MotherName, GenderId, CityId, AddressLine1, AddressLine2, Pincode, SubjectList, SubjectIdList, ClassId, SectionId, RollNo, MobileNo1, MobileNo2, LandlineNo, AdmissionNo, CategoryId, BankAccountNo, TransportId, TerminalId, FatherJob, FatherMaxQualification, MotherJob, MotherMaxQualification, AadharNumber, RegistrationType, StudentType, InsertedType, AdmissionDate, AnniversaryDate, DOB, AWDate, BranchId, SchoolId, HaveStudy, InsertedUserID, IPAddess, AdmissionStatus, NULLIF(FeeGroupId, ''), FatherAadharNo, MotherAadharNo, FamilyIdNo, ACID, HouseName, SubCategory, SRNNo, ImagePath, UseTransport, UseCafeteria, BusNo, SiblingName, SiblingClass, FatherImage, MotherImage, GuardianImage1, GuardianImage2, EmailId, AnnualIncome, HostelNo, RegistrationNoix, RegistrationNox, Remarks, CBSERollNoX, CBSERollNoXII, PermanentEducationNum, CheckBirthCertificate, CheckFamilyId, CheckTC, CheckStudentImage, CheckResult, CheckAadharCard, CheckPENNo, CheckSRNNo, ChildWithSpecialNeed, BplHolder, Minority, Relegion, Achivement, FeeId, Amount, ApaarId);
    SET StudentId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Student saved successfully';
  ELSE
    IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
      SET Rcode = 0, Rmessage = 'Student not found';
      LEAVE proc;
    END IF;
    UPDATE dbo.StudentMaster s SET
      s.ShiftRemarks = ShiftRemarks,
      s.StudentName = StudentName,
      s.EnrollmentNo = EnrollmentNo,
      s.FatherName = FatherName,
      s.MotherName = MotherName,
      s.GenderId = GenderId,
      s.CityId = CityId,
      s.AddressLine1 = AddressLine1,
      s.AddressLine2 = AddressLine2,
      s.Pincode = Pincode,
      s.SubjectList = SubjectList,
      s.SubjectIdList = SubjectIdList,
      s.ClassId = ClassId,
      s.SectionId = SectionId,
      s.RollNo = RollNo,
      s.MobileNo1 = MobileNo1,
      s.MobileNo2 = MobileNo2,
      s.LandlineNo = LandlineNo,
      s.AdmissionNumber = AdmissionNo,
      s.CategoryId = CategoryId,
      s.ParentsAccountNumber = BankAccountNo,
      s.TransportId = TransportId,
      s.TerminalId = TerminalId,
      s.FatherJobName = FatherJob,
      s.FatherMaxQualificationName = FatherMaxQualification,
      s.MotherJobName = MotherJob,
      s.MotherMaxQualificationName = MotherMaxQualification,
      s.AadharNumber = AadharNumber,
      s.RegistrationType = RegistrationType,
      s.StudentType = StudentType,
      s.InsertedType = InsertedType,
      s.AdmissionDate = AdmissionDate,
      s.AnniversaryDate = AnniversaryDate,
      s.DOB = DOB,
      s.AWDate = AWDate,
      s.HaveStudy = HaveStudy,
      s.InsertedUserID = InsertedUserID,
      s.IPAddress = IPAddess,
      s.AdmissionStatus = AdmissionStatus,
      s.FeeGroupId = NULLIF(FeeGroupId, ''),
      s.FatherAadharNo = FatherAadharNo,
      s.MotherAadharNo = MotherAadharNo,
      s.FamilyIdNo = FamilyIdNo,
      s.ACID = ACID,
      s.HouseName = HouseName,
      s.SubCategory = SubCategory,
      s.SRNNo = SRNNo,
      s.ImagePath = ImagePath,
      s.UseTransport = UseTransport,
      s.UseCafeteria = UseCafeteria,
      s.BusNo = BusNo,
      s.SiblingName = SiblingName,
      s.SiblingClass = SiblingClass,
      s.FatherImage = FatherImage,
      s.MotherImage = MotherImage,
      s.GuardianImage1 = GuardianImage1,
      s.GuardianImage2 = GuardianImage2,
      s.EmailId = EmailId,
      s.AnnualIncome = AnnualIncome,
      s.HostelNo = HostelNo,
      s.RegistrationNoix = RegistrationNoix,
      s.RegistrationNox = RegistrationNox,
      s.Remarks = Remarks,
      s.CBSERollNoX = CBSERollNoX,
      s.CBSERollNoXII = CBSERollNoXII,
      s.PermanentEducationNum = PermanentEducationNum,
      s.CheckBirthCertificate = CheckBirthCertificate,
      s.CheckFamilyId = CheckFamilyId,
      s.CheckTC = CheckTC,
      s.CheckStudentImage = CheckStudentImage,
      s.CheckResult = CheckResult,
      s.CheckAadharCard = CheckAadharCard,
      s.CheckPENNo = CheckPENNo,
      s.CheckSRNNo = CheckSRNNo,
      s.ChildWithSpecialNeed = ChildWithSpecialNeed,
      s.BplHolder = BplHolder,
      s.Minority = Minority,
      s.Relegion = Relegion,
      s.Achivement = Achivement,
      s.FeeId = FeeId,
      s.Amount = Amount,
      s.ApaarId = ApaarId,
      s.UpdatedOn = NOW()
    WHERE s.StudentMasterId = StudentId;
    SET Rcode = 1, Rmessage = 'Student updated successfully';
  END IF;
END //

DELIMITER ;

DELIMITER //
-- Saves a student: StudentId 0 adds one (StudentId comes back with the new id), another id updates that
-- student. Rcode 1 on success; 0 when the name is empty, the admission number is taken by another
-- student of the branch, or the student to update does not exist.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStudentNewApp(
  INOUT StudentId INT,
  IN StudentName VARCHAR(1000),
  IN EnrollmentNo VARCHAR(1000),
  IN FatherName VARCHAR(1000),
  IN MotherName VARCHAR(1000),
  IN GenderId INT,
  IN CityId INT,
  IN AddressLine1 VARCHAR(1000),
  IN AddressLine2 VARCHAR(1000),
  IN Pincode VARCHAR(1000),
  IN SubjectList VARCHAR(1000),
  IN SubjectIdList VARCHAR(1000),
  IN ClassId INT,
  IN SectionId INT,
  IN RollNo VARCHAR(1000),
  IN MobileNo1 VARCHAR(1000),
  IN MobileNo2 VARCHAR(1000),
  IN LandlineNo VARCHAR(1000),
  IN AdmissionNo VARCHAR(1000),
  IN CategoryId INT,
  IN BankAccountNo VARCHAR(1000),
  IN TransportId INT,
  IN TerminalId INT,
  IN FatherJob VARCHAR(1000),
  IN FatherMaxQualification VARCHAR(1000),
  IN MotherJob VARCHAR(1000),
  IN MotherMaxQualification VARCHAR(1000),
  IN AadharNumber VARCHAR(1000),
  IN RegistrationType VARCHAR(1000),
  IN StudentType VARCHAR(1000),
  IN InsertedType VARCHAR(1000),
  IN StudentStatus VARCHAR(1000),
  IN AdmissionDate VARCHAR(20),
  IN AnniversaryDate VARCHAR(20),
  IN DOB VARCHAR(20),
  IN BranchId INT,
  IN SchoolId INT,
  IN HaveStudy INT,
  IN InsertedUserID INT,
  IN IPAddess VARCHAR(1000),
  IN AdmissionStatus VARCHAR(1000),
  IN FeeGroupId VARCHAR(20),
  IN FatherAadharNo VARCHAR(1000),
  IN MotherAadharNo VARCHAR(1000),
  IN FamilyIdNo VARCHAR(1000),
  IN ACID INT,
  IN HouseName VARCHAR(1000),
  IN SubCategory VARCHAR(1000),
  IN SRNNo VARCHAR(1000),
  IN ImagePath VARCHAR(1000),
  IN UseTransport VARCHAR(1000),
  IN UseCafeteria VARCHAR(1000),
  IN BusNo VARCHAR(1000),
  IN SiblingName VARCHAR(1000),
  IN SiblingClass VARCHAR(1000),
  IN FatherImage VARCHAR(1000),
  IN MotherImage VARCHAR(1000),
  IN GuardianImage1 VARCHAR(1000),
  IN GuardianImage2 VARCHAR(1000),
  IN EmailId VARCHAR(1000),
  IN AnnualIncome VARCHAR(1000),
  IN HostelNo VARCHAR(1000),
  IN RegistrationNoix VARCHAR(1000),
  IN RegistrationNox VARCHAR(1000),
  IN Remarks VARCHAR(1000),
  IN CBSERollNoX VARCHAR(1000),
  IN CBSERollNoXII VARCHAR(1000),
  IN FeeId INT,
  IN Amount INT,
  OUT Rcode INT,
  OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF IFNULL(TRIM(StudentName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Student name is required';
    LEAVE proc;
  END IF;
  IF IFNULL(AdmissionNo, '') <> '' AND EXISTS (SELECT 1 FROM dbo.StudentMaster s
      WHERE s.BranchId = BranchId AND s.AdmissionNumber = AdmissionNo AND s.StudentMasterId <> IFNULL(StudentId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Admission number already exists';
    LEAVE proc;
  END IF;
  IF IFNULL(StudentId, 0) = 0 THEN
    INSERT INTO dbo.StudentMaster (StudentName, EnrollmentNo, FatherName, MotherName, GenderId, CityId, AddressLine1, AddressLine2, Pincode, SubjectList, SubjectIdList, ClassId, SectionId, RollNo, MobileNo1, MobileNo2, LandlineNo, AdmissionNumber, CategoryId, ParentsAccountNumber, TransportId, TerminalId, FatherJobName, FatherMaxQualificationName, MotherJobName, MotherMaxQualificationName, AadharNumber, RegistrationType, StudentType, InsertedType, AdmissionDate, AnniversaryDate, DOB, BranchId, SchoolId, HaveStudy, InsertedUserID, IPAddress, AdmissionStatus, FeeGroupId, FatherAadharNo, MotherAadharNo, FamilyIdNo, ACID, HouseName, SubCategory, SRNNo, ImagePath, UseTransport, UseCafeteria, BusNo, SiblingName, SiblingClass, FatherImage, MotherImage, GuardianImage1, GuardianImage2, EmailId, AnnualIncome, HostelNo, RegistrationNoix, RegistrationNox, Remarks, CBSERollNoX, CBSERollNoXII, FeeId, Amount)
    VALUES (StudentName, EnrollmentNo, FatherName, MotherName, GenderId, CityId, AddressLine1, AddressLine2, Pincode, SubjectList, SubjectIdList, ClassId, SectionId, RollNo, MobileNo1, MobileNo2, LandlineNo, AdmissionNo, CategoryId, BankAccountNo, TransportId, TerminalId, FatherJob, FatherMaxQualification, MotherJob, MotherMaxQualification, AadharNumber, RegistrationType, StudentType, InsertedType, AdmissionDate, AnniversaryDate, DOB, BranchId, SchoolId, HaveStudy, InsertedUserID, IPAddess, AdmissionStatus, NULLIF(FeeGroupId, ''), FatherAadharNo, MotherAadharNo, FamilyIdNo, ACID, HouseName, SubCategory, SRNNo, ImagePath, UseTransport, UseCafeteria, BusNo, SiblingName, SiblingClass, FatherImage, MotherImage, GuardianImage1, GuardianImage2, EmailId, AnnualIncome, HostelNo, RegistrationNoix, RegistrationNox, Remarks, CBSERollNoX, CBSERollNoXII, FeeId, Amount);
    SET StudentId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Student saved successfully';
  ELSE
    IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
      SET Rcode = 0, Rmessage = 'Student not found';
      LEAVE proc;
    END IF;
    UPDATE dbo.StudentMaster s SET
      s.StudentName = StudentName,
      s.EnrollmentNo = EnrollmentNo,
      s.FatherName = FatherName,
      s.MotherName = MotherName,
      s.GenderId = GenderId,
      s.CityId = CityId,
      s.AddressLine1 = AddressLine1,
      s.AddressLine2 = AddressLine2,
      s.Pincode = Pincode,
      s.SubjectList = SubjectList,
      s.SubjectIdList = SubjectIdList,
      s.ClassId = ClassId,
      s.SectionId = SectionId,
      s.RollNo = RollNo,
      s.MobileNo1 = MobileNo1,
      s.MobileNo2 = MobileNo2,
      s.LandlineNo = LandlineNo,
      s.AdmissionNumber = AdmissionNo,
      s.CategoryId = CategoryId,
      s.ParentsAccountNumber = BankAccountNo,
      s.TransportId = TransportId,
      s.TerminalId = TerminalId,
      s.FatherJobName = FatherJob,
      s.FatherMaxQualificationName = FatherMaxQualification,
      s.MotherJobName = MotherJob,
      s.MotherMaxQualificationName = MotherMaxQualification,
      s.AadharNumber = AadharNumber,
      s.RegistrationType = RegistrationType,
      s.StudentType = StudentType,
      s.InsertedType = InsertedType,
      s.AdmissionDate = AdmissionDate,
      s.AnniversaryDate = AnniversaryDate,
      s.DOB = DOB,
      s.HaveStudy = HaveStudy,
      s.InsertedUserID = InsertedUserID,
      s.IPAddress = IPAddess,
      s.AdmissionStatus = AdmissionStatus,
      s.FeeGroupId = NULLIF(FeeGroupId, ''),
      s.FatherAadharNo = FatherAadharNo,
      s.MotherAadharNo = MotherAadharNo,
      s.FamilyIdNo = FamilyIdNo,
      s.ACID = ACID,
      s.HouseName = HouseName,
      s.SubCategory = SubCategory,
      s.SRNNo = SRNNo,
      s.ImagePath = ImagePath,
      s.UseTransport = UseTransport,
      s.UseCafeteria = UseCafeteria,
      s.BusNo = BusNo,
      s.SiblingName = SiblingName,
      s.SiblingClass = SiblingClass,
      s.FatherImage = FatherImage,
      s.MotherImage = MotherImage,
      s.GuardianImage1 = GuardianImage1,
      s.GuardianImage2 = GuardianImage2,
      s.EmailId = EmailId,
      s.AnnualIncome = AnnualIncome,
      s.HostelNo = HostelNo,
      s.RegistrationNoix = RegistrationNoix,
      s.RegistrationNox = RegistrationNox,
      s.Remarks = Remarks,
      s.CBSERollNoX = CBSERollNoX,
      s.CBSERollNoXII = CBSERollNoXII,
      s.FeeId = FeeId,
      s.Amount = Amount,
      s.UpdatedOn = NOW()
    WHERE s.StudentMasterId = StudentId;
    SET Rcode = 1, Rmessage = 'Student updated successfully';
  END IF;
END //

DELIMITER ;

-- Admission forms filled on the school website, and what the office adds to them.
CREATE TABLE IF NOT EXISTS dbo.OnlineAdmission (
  OnlineWebId INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL DEFAULT 0,
  SectionId INT NOT NULL DEFAULT 0,
  BranchId INT NOT NULL DEFAULT 0,
  BranchName TEXT NULL,
  AcademicYear TEXT NULL,
  ClassId INT NOT NULL DEFAULT 0,
  ClassName TEXT NULL,
  FirstName TEXT NULL,
  GenderId INT NOT NULL DEFAULT 0,
  Gender TEXT NULL,
  AdmissionStatus TEXT NULL,
  ClassPassed TEXT NULL,
  LastSchool TEXT NULL,
  AlumniParents TEXT NULL,
  Email TEXT NULL,
  CommunityId INT NOT NULL DEFAULT 0,
  Community TEXT NULL,
  EIDNo TEXT NULL,
  Country TEXT NULL,
  State TEXT NULL,
  District TEXT NULL,
  Tehsil TEXT NULL,
  CityVillage TEXT NULL,
  DomicileOfHaryana TEXT NULL,
  FatherName TEXT NULL,
  FatherQualification TEXT NULL,
  FatherProfession TEXT NULL,
  FatherPhone TEXT NULL,
  FatherOfficeAddress TEXT NULL,
  FatherIncome TEXT NULL,
  FatherPAN TEXT NULL,
  FatherAadhar TEXT NULL,
  FatherEmail TEXT NULL,
  FatherIncomeTaxPayee TEXT NULL,
  UncleanOccupation TEXT NULL,
  MotherName TEXT NULL,
  MotherQualification TEXT NULL,
  MotherProfession TEXT NULL,
  MotherPhone TEXT NULL,
  MotherOfficeAddress TEXT NULL,
  MotherPAN TEXT NULL,
  MotherAadhar TEXT NULL,
  MotherEmail TEXT NULL,
  MotherIncome TEXT NULL,
  MotherIncomeTaxPayee TEXT NULL,
  Category TEXT NULL,
  ResidentialAddress TEXT NULL,
  PermanentAddress TEXT NULL,
  AadharNumber TEXT NULL,
  Anemia TEXT NULL,
  Bronchitis TEXT NULL,
  Asthma TEXT NULL,
  FamilyIncome TEXT NULL,
  BPLFamily TEXT NULL,
  BPLCertificateNo TEXT NULL,
  BPLIssuingAuthority TEXT NULL,
  SLC TEXT NULL,
  BirthCertificate TEXT NULL,
  StudentPhoto TEXT NULL,
  CommunityCertificate TEXT NULL,
  ReportCard TEXT NULL,
  SiblingOneName TEXT NULL,
  SiblingOneClass TEXT NULL,
  SiblingOneSRN TEXT NULL,
  SiblingOneRelation TEXT NULL,
  SiblingOneCityVillage TEXT NULL,
  SiblingTwoName TEXT NULL,
  SiblingTwoClass TEXT NULL,
  SiblingTwoSRN TEXT NULL,
  SiblingTwoRelation TEXT NULL,
  SiblingTwoCityVillage TEXT NULL,
  Religion TEXT NULL,
  PhysicallyHandicapped TEXT NULL,
  Blindness TEXT NULL,
  LowVision TEXT NULL,
  HearingDisability TEXT NULL,
  SpeechDisability TEXT NULL,
  LocoMotor TEXT NULL,
  MentallyChallenged TEXT NULL,
  MentalRetardation TEXT NULL,
  LearningDisability TEXT NULL,
  CerebralPalsy TEXT NULL,
  Autism TEXT NULL,
  GeneticDisorder TEXT NULL,
  BankName TEXT NULL,
  AccountNo TEXT NULL,
  BankAddress TEXT NULL,
  IFSC TEXT NULL,
  BloodGroup TEXT NULL,
  AllergicTo TEXT NULL,
  Age TEXT NULL,
  Epilepsy TEXT NULL,
  Tonsillitis TEXT NULL,
  Sinusitis TEXT NULL,
  Urticaria TEXT NULL,
  DiagnosisOther TEXT NULL,
  RespiratoryRate TEXT NULL,
  Height TEXT NULL,
  Weight TEXT NULL,
  ChestWithoutExpansion TEXT NULL,
  ChestWithExpansion TEXT NULL,
  Abdomen TEXT NULL,
  ENT TEXT NULL,
  EYE TEXT NULL,
  FitForJoin TEXT NULL,
  NotFitPT TEXT NULL,
  NotFitGames TEXT NULL,
  NotFitAthletics TEXT NULL,
  NotFitRunning TEXT NULL,
  NotFitOther TEXT NULL,
  VacChickenPox TEXT NULL,
  VacHepatitisA TEXT NULL,
  VacHepatitisB TEXT NULL,
  VacTyphoid TEXT NULL,
  VacTetanus TEXT NULL,
  Mumps TEXT NULL,
  Measles TEXT NULL,
  ChickenPox TEXT NULL,
  GermanMeasles TEXT NULL,
  FamilyHistoryOfAllergic TEXT NULL,
  DOB DATE NULL,
  BPLIssuedDate DATE NULL,
  LoginType VARCHAR(50) NULL,
  MobileNo1 VARCHAR(20) NULL,
  MobileNo2 VARCHAR(20) NULL,
  UserName VARCHAR(100) NULL,
  Password VARCHAR(100) NULL,
  PrincipalVerification INT NOT NULL DEFAULT 0,
  ClerkVerification INT NOT NULL DEFAULT 0,
  ReferToSecretary INT NOT NULL DEFAULT 0,
  WebsiteRegistrationDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //
-- Updates the website admission form OnlineWebId with what the office filled in (StudentId links it
-- to the admitted student). Rcode 1 when saved, 0 when there is no such form.
CREATE OR REPLACE PROCEDURE dbo.SP_UPDATEAdmissiondetailofstudent(
  IN OnlineWebId INT,
  IN StudentId INT,
  IN SectionId INT,
  IN BranchId INT,
  IN BranchName VARCHAR(500),
  IN AcademicYear VARCHAR(500),
  IN ClassId INT,
  IN ClassName VARCHAR(500),
  IN FirstName VARCHAR(500),
  IN GenderId INT,
  IN Gender VARCHAR(500),
  IN AdmissionStatus VARCHAR(500),
  IN ClassPassed VARCHAR(500),
  IN LastSchool VARCHAR(500),
  IN AlumniParents VARCHAR(500),
  IN Email VARCHAR(500),
  IN CommunityId INT,
  IN Community VARCHAR(500),
  IN EIDNo VARCHAR(500),
  IN Country VARCHAR(500),
  IN State VARCHAR(500),
  IN District VARCHAR(500),
  IN Tehsil VARCHAR(500),
  IN CityVillage VARCHAR(500),
  IN DomicileOfHaryana VARCHAR(500),
  IN FatherName VARCHAR(500),
  IN FatherQualification VARCHAR(500),
  IN FatherProfession VARCHAR(500),
  IN FatherPhone VARCHAR(500),
  IN FatherOfficeAddress VARCHAR(500),
  IN FatherIncome VARCHAR(500),
  IN FatherPAN VARCHAR(500),
  IN FatherAadhar VARCHAR(500),
  IN FatherEmail VARCHAR(500),
  IN FatherIncomeTaxPayee VARCHAR(500),
  IN UncleanOccupation VARCHAR(500),
  IN MotherName VARCHAR(500),
  IN MotherQualification VARCHAR(500),
  IN MotherProfession VARCHAR(500),
  IN MotherPhone VARCHAR(500),
  IN MotherOfficeAddress VARCHAR(500),
  IN MotherPAN VARCHAR(500),
  IN MotherAadhar VARCHAR(500),
  IN MotherEmail VARCHAR(500),
  IN MotherIncome VARCHAR(500),
  IN MotherIncomeTaxPayee VARCHAR(500),
  IN Category VARCHAR(500),
  IN ResidentialAddress VARCHAR(500),
  IN PermanentAddress VARCHAR(500),
  IN AadharNumber VARCHAR(500),
  IN Anemia VARCHAR(500),
  IN Bronchitis VARCHAR(500),
  IN Asthma VARCHAR(500),
  IN FamilyIncome VARCHAR(500),
  IN BPLFamily VARCHAR(500),
  IN BPLCertificateNo VARCHAR(500),
  IN BPLIssuingAuthority VARCHAR(500),
  IN SLC VARCHAR(500),
  IN BirthCertificate VARCHAR(500),
  IN StudentPhoto VARCHAR(500),
  IN CommunityCertificate VARCHAR(500),
  IN ReportCard VARCHAR(500),
  IN SiblingOneName VARCHAR(500),
  IN SiblingOneClass VARCHAR(500),
  IN SiblingOneSRN VARCHAR(500),
  IN SiblingOneRelation VARCHAR(500),
  IN SiblingOneCityVillage VARCHAR(500),
  IN SiblingTwoName VARCHAR(500),
  IN SiblingTwoClass VARCHAR(500),
  IN SiblingTwoSRN VARCHAR(500),
  IN SiblingTwoRelation VARCHAR(500),
  IN SiblingTwoCityVillage VARCHAR(500),
  IN Religion VARCHAR(500),
  IN PhysicallyHandicapped VARCHAR(500),
  IN Blindness VARCHAR(500),
  IN LowVision VARCHAR(500),
  IN HearingDisability VARCHAR(500),
  IN SpeechDisability VARCHAR(500),
  IN LocoMotor VARCHAR(500),
  IN MentallyChallenged VARCHAR(500),
  IN MentalRetardation VARCHAR(500),
  IN LearningDisability VARCHAR(500),
  IN CerebralPalsy VARCHAR(500),
  IN Autism VARCHAR(500),
  IN GeneticDisorder VARCHAR(500),
  IN BankName VARCHAR(500),
  IN AccountNo VARCHAR(500),
  IN BankAddress VARCHAR(500),
  IN IFSC VARCHAR(500),
  IN BloodGroup VARCHAR(500),
  IN AllergicTo VARCHAR(500),
  IN Age VARCHAR(500),
  IN Epilepsy VARCHAR(500),
  IN Tonsillitis VARCHAR(500),
  IN Sinusitis VARCHAR(500),
  IN Urticaria VARCHAR(500),
  IN DiagnosisOther VARCHAR(500),
  IN RespiratoryRate VARCHAR(500),
  IN Height VARCHAR(500),
  IN Weight VARCHAR(500),
  IN ChestWithoutExpansion VARCHAR(500),
  IN ChestWithExpansion VARCHAR(500),
  IN Abdomen VARCHAR(500),
  IN ENT VARCHAR(500),
  IN EYE VARCHAR(500),
  IN FitForJoin VARCHAR(500),
  IN NotFitPT VARCHAR(500),
  IN NotFitGames VARCHAR(500),
  IN NotFitAthletics VARCHAR(500),
  IN NotFitRunning VARCHAR(500),
  IN NotFitOther VARCHAR(500),
  IN VacChickenPox VARCHAR(500),
  IN VacHepatitisA VARCHAR(500),
  IN VacHepatitisB VARCHAR(500),
  IN VacTyphoid VARCHAR(500),
  IN VacTetanus VARCHAR(500),
  IN Mumps VARCHAR(500),
  IN Measles VARCHAR(500),
  IN ChickenPox VARCHAR(500),
  IN GermanMeasles VARCHAR(500),
  IN FamilyHistoryOfAllergic VARCHAR(500),
  IN DOB VARCHAR(20),
  IN BPLIssuedDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.OnlineAdmission o WHERE o.OnlineWebId = OnlineWebId) THEN
    SET Rcode = 0, Rmessage = 'Admission form not found';
    LEAVE proc;
  END IF;
  UPDATE dbo.OnlineAdmission o SET
    o.StudentId = StudentId,
    o.SectionId = SectionId,
    o.BranchId = BranchId,
    o.BranchName = BranchName,
    o.AcademicYear = AcademicYear,
    o.ClassId = ClassId,
    o.ClassName = ClassName,
    o.FirstName = FirstName,
    o.GenderId = GenderId,
    o.Gender = Gender,
    o.AdmissionStatus = AdmissionStatus,
    o.ClassPassed = ClassPassed,
    o.LastSchool = LastSchool,
    o.AlumniParents = AlumniParents,
    o.Email = Email,
    o.CommunityId = CommunityId,
    o.Community = Community,
    o.EIDNo = EIDNo,
    o.Country = Country,
    o.State = State,
    o.District = District,
    o.Tehsil = Tehsil,
    o.CityVillage = CityVillage,
    o.DomicileOfHaryana = DomicileOfHaryana,
    o.FatherName = FatherName,
    o.FatherQualification = FatherQualification,
    o.FatherProfession = FatherProfession,
    o.FatherPhone = FatherPhone,
    o.FatherOfficeAddress = FatherOfficeAddress,
    o.FatherIncome = FatherIncome,
    o.FatherPAN = FatherPAN,
    o.FatherAadhar = FatherAadhar,
    o.FatherEmail = FatherEmail,
    o.FatherIncomeTaxPayee = FatherIncomeTaxPayee,
    o.UncleanOccupation = UncleanOccupation,
    o.MotherName = MotherName,
    o.MotherQualification = MotherQualification,
    o.MotherProfession = MotherProfession,
    o.MotherPhone = MotherPhone,
    o.MotherOfficeAddress = MotherOfficeAddress,
    o.MotherPAN = MotherPAN,
    o.MotherAadhar = MotherAadhar,
    o.MotherEmail = MotherEmail,
    o.MotherIncome = MotherIncome,
    o.MotherIncomeTaxPayee = MotherIncomeTaxPayee,
    o.Category = Category,
    o.ResidentialAddress = ResidentialAddress,
    o.PermanentAddress = PermanentAddress,
    o.AadharNumber = AadharNumber,
    o.Anemia = Anemia,
    o.Bronchitis = Bronchitis,
    o.Asthma = Asthma,
    o.FamilyIncome = FamilyIncome,
    o.BPLFamily = BPLFamily,
    o.BPLCertificateNo = BPLCertificateNo,
    o.BPLIssuingAuthority = BPLIssuingAuthority,
    o.SLC = SLC,
    o.BirthCertificate = BirthCertificate,
    o.StudentPhoto = StudentPhoto,
    o.CommunityCertificate = CommunityCertificate,
    o.ReportCard = ReportCard,
    o.SiblingOneName = SiblingOneName,
    o.SiblingOneClass = SiblingOneClass,
    o.SiblingOneSRN = SiblingOneSRN,
    o.SiblingOneRelation = SiblingOneRelation,
    o.SiblingOneCityVillage = SiblingOneCityVillage,
    o.SiblingTwoName = SiblingTwoName,
    o.SiblingTwoClass = SiblingTwoClass,
    o.SiblingTwoSRN = SiblingTwoSRN,
    o.SiblingTwoRelation = SiblingTwoRelation,
    o.SiblingTwoCityVillage = SiblingTwoCityVillage,
    o.Religion = Religion,
    o.PhysicallyHandicapped = PhysicallyHandicapped,
    o.Blindness = Blindness,
    o.LowVision = LowVision,
    o.HearingDisability = HearingDisability,
    o.SpeechDisability = SpeechDisability,
    o.LocoMotor = LocoMotor,
    o.MentallyChallenged = MentallyChallenged,
    o.MentalRetardation = MentalRetardation,
    o.LearningDisability = LearningDisability,
    o.CerebralPalsy = CerebralPalsy,
    o.Autism = Autism,
    o.GeneticDisorder = GeneticDisorder,
    o.BankName = BankName,
    o.AccountNo = AccountNo,
    o.BankAddress = BankAddress,
    o.IFSC = IFSC,
    o.BloodGroup = BloodGroup,
    o.AllergicTo = AllergicTo,
    o.Age = Age,
    o.Epilepsy = Epilepsy,
    o.Tonsillitis = Tonsillitis,
    o.Sinusitis = Sinusitis,
    o.Urticaria = Urticaria,
    o.DiagnosisOther = DiagnosisOther,
    o.RespiratoryRate = RespiratoryRate,
    o.Height = Height,
    o.Weight = Weight,
    o.ChestWithoutExpansion = ChestWithoutExpansion,
    o.ChestWithExpansion = ChestWithExpansion,
    o.Abdomen = Abdomen,
    o.ENT = ENT,
    o.EYE = EYE,
    o.FitForJoin = FitForJoin,
    o.NotFitPT = NotFitPT,
    o.NotFitGames = NotFitGames,
    o.NotFitAthletics = NotFitAthletics,
    o.NotFitRunning = NotFitRunning,
    o.NotFitOther = NotFitOther,
    o.VacChickenPox = VacChickenPox,
    o.VacHepatitisA = VacHepatitisA,
    o.VacHepatitisB = VacHepatitisB,
    o.VacTyphoid = VacTyphoid,
    o.VacTetanus = VacTetanus,
    o.Mumps = Mumps,
    o.Measles = Measles,
    o.ChickenPox = ChickenPox,
    o.GermanMeasles = GermanMeasles,
    o.FamilyHistoryOfAllergic = FamilyHistoryOfAllergic,
    o.DOB = DOB,
    o.BPLIssuedDate = BPLIssuedDate
  WHERE o.OnlineWebId = OnlineWebId;
  SET Rcode = 1, Rmessage = 'Admission detail updated successfully';
END //
DELIMITER ;

