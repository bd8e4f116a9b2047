-- VALRIVEX-Student-1: the student row (dbo.StudentMaster, in Common.sql) and the student
-- procedures of Student.cs and of the Student.*.cs pieces FilterLists, SaveImportAndRollNumbers,
-- DocumentsSiblingsAndBulkEdits, Certificates, MedicalDetailsImportAndLists, ListByTypeAndNewSave,
-- AppAndWebsiteSaves, AdmissionDetail, AdmissionUpdateSubjectsAndSalary,
-- SalarySheetAndStrengthReports, AdmissionReportsAndIdentityCard and DatewiseAdmissionLists: lists,
-- saves, imports, documents, siblings, strengths, certificates, online admission forms, medical
-- details, salary sheets.

-- What the student lists show of a branch (its address, phone, e-mail, logo, ... are in Common.sql).
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS UDISECode VARCHAR(50) NULL;
ALTER TABLE dbo.BranchMaster ADD COLUMN IF NOT EXISTS SchoolLoginCode VARCHAR(50) NULL;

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

-- Document types (of student documents, and of vehicle documents in Transport).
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

-- Games assigned to students (GameId: dbo.GameMaster, db/VALRIVEX-Other.sql), with the result.
CREATE TABLE IF NOT EXISTS dbo.StudentGame (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  GameName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  GameId INT NULL,
  AssignDate DATE NULL,
  Result VARCHAR(100) NULL,
  OverAllResult VARCHAR(100) NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL
);

-- Fee receipts of students: fee.FeeReceipt (GALMEVIO-Collection.sql).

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
  s.TransportId, tr.TransportName, s.TerminalId, tm.TerminalName,
  s.FatherJobName, s.FatherJobName AS FatherJob, s.FatherMaxQualificationName, s.MotherJobName, s.MotherMaxQualificationName,
  s.AdmissionStatus, s.FeeGroupId, fg.FeeGroup, cm.ConcessionName, s.FatherAadharNo, s.MotherAadharNo, s.FamilyIdNo,
  s.ACID, s.HouseName, s.ImagePath, s.StudentType, s.SRNNo, s.SubCategory, s.AppDownload,
  b.AddressLine1 AS BranchAddress, b.MobileNo1 AS BranchPhoneNo, b.EmailId AS BranchEmail, b.AffiliationNo, b.SchoolCode, b.UDISECode, b.BranchLogo,
  b.WebsiteUrl, b.SchoolLoginCode, b.CompanyCode,
  (SELECT ss.SessionName FROM dbo.SessionMaster ss WHERE ss.BranchId = s.BranchId AND ss.IsActive = 1 ORDER BY ss.SessionId DESC LIMIT 1) AS CurrentBatch,
  (SELECT ss.SessionName FROM dbo.SessionMaster ss WHERE ss.BranchId = s.BranchId AND ss.IsActive = 1 ORDER BY ss.SessionId DESC LIMIT 1) AS Session,
  (SELECT ss.SessionName FROM dbo.SessionMaster ss WHERE ss.BranchId = s.BranchId AND ss.IsActive = 1 ORDER BY ss.SessionId DESC LIMIT 1) AS BatchNo,
  s.CBSERollNo, b.TeacherSignaturePath, s.UseTransport, s.UseCafeteria, s.BusNo, s.SiblingName, s.SiblingClass,
  s.BloodGroup, s.Username, s.Password, s.EmailId, s.AnnualIncome, s.HostelNo, s.RegistrationNoix, s.RegistrationNox,
  s.RegistrationNox AS CbseRegNo, s.RegistrationNoix AS CbseRegNo2,
  s.FatherImage, s.MotherImage, s.GuardianImage1, s.GuardianImage2, s.CBSERollNoX, s.CBSERollNoXII,
  IFNULL(s.PermanentEducationNum, 0) AS PermanentEducationNum, IFNULL(s.PermanentEducationNum, 0) AS PEN, s.LetterNo, s.ApaarId,
  s.ShiftRemarks, s.CheckBirthCertificate, s.CheckAadharCard, s.CheckFamilyId, s.CheckTC, s.CheckStudentImage,
  s.CheckResult, s.CheckPENNo, s.CheckSRNNo, s.Relegion, s.BplHolder, s.ChildWithSpecialNeed, s.Minority, s.Achivement,
  s.Height, s.Weight, s.RemarksTerm1, s.AnyTypeAllergy, s.AnyRemarks, s.EyeDisease, s.SufferingAnyDisease, s.AnyDisability,
  s.DeActiveStatus, s.DeActiveRemarks, s.DeactivatedBy, s.DeactivatedDateTime, s.IsViewStudentDocuments,
  rm.RouteName, rd.RoundNo, sh.ShiftName, tr.TransportNo, s.InsertedOn AS Date
FROM dbo.StudentMaster s
LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
LEFT JOIN dbo.CityMaster ci ON ci.CityId = s.CityId
LEFT JOIN dbo.StateMaster st ON st.StateMasterId = ci.StateMasterId
LEFT JOIN dbo.CountryMaster co ON co.CountryMasterId = st.CountryMasterId
LEFT JOIN dbo.CategoryMaster cat ON cat.CategoryId = s.CategoryId
LEFT JOIN transport.TransportMaster tr ON tr.TransportId = s.TransportId
LEFT JOIN transport.TerminalMaster tm ON tm.TerminalId = s.TerminalId
LEFT JOIN fee.FeeGroup fg ON fg.FeeGroupId = s.FeeGroupId
LEFT JOIN fee.ConcessionMaster cm ON cm.Cid = (SELECT sc.Cid FROM fee.StudentConcession sc
  WHERE sc.StudentId = s.StudentMasterId AND sc.IsActive = 1 ORDER BY sc.Caid DESC LIMIT 1)
-- The student's round: the active round it is put on (one of its vehicle first), else a round of its
-- vehicle on a route through its terminal. The route is the student's own (RouteId) when it has one.
LEFT JOIN transport.TransportRouteShiftRelation rd ON rd.Id = IFNULL(
  (SELECT x.Id FROM transport.TransportShiftRouteStudentRelation sr
   JOIN transport.TransportRouteShiftRelation x ON x.Id = sr.TransportShiftRouteRelationId AND x.IsActive = 1
   WHERE sr.StudentId = s.StudentMasterId AND sr.IsActive = 1 ORDER BY x.TransportId = s.TransportId DESC, x.ShiftId, x.RoundNo LIMIT 1),
  (SELECT x.Id FROM transport.TransportRouteShiftRelation x
   JOIN transport.RouteTerminalRelation rt ON rt.RouteMasterId = x.RouteId AND rt.IsActive = 1
   WHERE x.TransportId = s.TransportId AND x.IsActive = 1 AND rt.TerminalMasterId = s.TerminalId ORDER BY x.ShiftId, x.RoundNo LIMIT 1))
LEFT JOIN transport.RouteMaster rm ON rm.RouteId = IFNULL(s.RouteId, rd.RouteId)
LEFT JOIN transport.ShiftMaster sh ON sh.ShiftMasterId = rd.ShiftId;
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

-- Active students living in a hostel (HostelNo set), in hostel HostelId when given. BlockName: the block of the
-- room of the student's bed, else of the room whose id HostelNo holds (the room a student save gives).
CREATE OR REPLACE PROCEDURE dbo.GetHostelStudentDetailsForDashboard(
  IN BranchId INT,
  IN ClassId INT,
  IN SectionId INT,
  IN StudentId INT,
  IN HostelId VARCHAR(50),
  OUT Rcode INT, OUT RMessage VARCHAR(500))
BEGIN
  SELECT v.*, bl.BlockName FROM dbo.StudentDetail v
  LEFT JOIN hostel.AssignBed ab ON ab.StudentId = v.StudentId AND ab.IsActive = 1
  LEFT JOIN hostel.BedMaster bd ON bd.BedId = ab.BedId
  LEFT JOIN hostel.RoomMaster r ON r.RoomId = IFNULL(bd.RoomId, v.HostelNo) AND r.BranchId = v.BranchId
  LEFT JOIN hostel.BlockMaster bl ON bl.BlockId = r.BlockId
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

-- A date as the client or a spreadsheet writes it (dd-MM-yyyy, or yyyy-MM-dd) or NULL.
CREATE OR REPLACE FUNCTION dbo.StudentDate(d VARCHAR(30)) RETURNS DATE
  RETURN CASE WHEN d REGEXP '^[0-9]{1,2}[-/][0-9]{1,2}[-/][0-9]{4}$' THEN STR_TO_DATE(REPLACE(d, '/', '-'), '%d-%m-%Y')
              WHEN d REGEXP '^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}' THEN DATE(LEFT(d, 10)) END;

DELIMITER //
-- Action: DELETE deactivates StudentId (DeActiveStatus, DeActiveRemarks, DeactiveDate, by
-- InsertedUserID); ACTIVE makes it active again; GET (or any other value) changes nothing.
-- Returns the student's row. Rcode 1, or 0 when there is no such student.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelStudentList(
  IN Action VARCHAR(50), IN DeActiveStatus VARCHAR(50), IN DeActiveRemarks VARCHAR(500), IN InsertedUserID VARCHAR(50),
  IN StudentId INT, IN DeactiveDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
    SELECT v.* FROM dbo.StudentDetail v WHERE 1 = 0;
    LEAVE proc;
  END IF;
  IF Action = 'DELETE' THEN
    UPDATE dbo.StudentMaster s SET s.IsActive = 0, s.DeActiveStatus = DeActiveStatus, s.DeActiveRemarks = DeActiveRemarks,
      s.DeactivatedBy = InsertedUserID, s.DeactivatedDateTime = IFNULL(DeactiveDate, NOW())
    WHERE s.StudentMasterId = StudentId;
    SET Rcode = 1, Rmessage = 'Student deactivated successfully';
  ELSEIF Action = 'ACTIVE' THEN
    UPDATE dbo.StudentMaster s SET s.IsActive = 1, s.DeActiveStatus = NULL, s.DeActiveRemarks = NULL,
      s.DeactivatedBy = NULL, s.DeactivatedDateTime = NULL
    WHERE s.StudentMasterId = StudentId;
    SET Rcode = 1, Rmessage = 'Student activated successfully';
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT v.* FROM dbo.StudentDetail v WHERE v.StudentMasterId = StudentId;
END //

-- Action: FEEPAID lists the active students of the class / section (0 = all) who have a fee
-- receipt, FEENOTPAID those who have none; PaidAmount is the sum of their receipts.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilterFeePaidFeeNotPaid(
  IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.FatherName, v.MobileNo1, v.ClassName, v.SectionName, v.RollNo,
    IFNULL((SELECT SUM(r.Amount) FROM fee.FeeReceipt r WHERE r.StudentId = v.StudentId AND r.IsActive = 1), 0) AS PaidAmount
  FROM dbo.StudentDetail v
  WHERE v.IsActive = 1 AND v.BranchId = BranchId
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (EXISTS (SELECT 1 FROM fee.FeeReceipt r WHERE r.StudentId = v.StudentId AND r.IsActive = 1)) = (Action = 'FEEPAID')
  ORDER BY v.ClassId, v.SectionId, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). The active students of the class / section (0 = all) whose
-- AdmissionStatus is 'New'.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilterNewAdmissionListTwo(
  IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.AdmissionDate, v.FatherName, v.MobileNo1, v.ClassName, v.SectionName, v.RollNo
  FROM dbo.StudentDetail v
  WHERE v.IsActive = 1 AND v.BranchId = BranchId AND v.AdmissionStatus = 'New'
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
  ORDER BY v.AdmissionDate, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Imports spreadsheet rows (lstExcel, JSON) as students of BranchId. Class, Section, City and
-- Category are given by name. Rcode 1 when all rows are saved; 0 (nothing saved) when a row names a
-- class that the branch does not have or has no student name.
CREATE OR REPLACE PROCEDURE dbo.sp_ImportStudent(
  IN lstExcel LONGTEXT, IN BranchId VARCHAR(20), IN SchoolId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentImportRows(lstExcel, BranchId, SchoolId, InsertedUserID, IPAddress, Rcode, Rmessage);
END //

-- As sp_ImportStudent, with the transport, cafeteria, bus, SRN, sibling and sub-category columns.
CREATE OR REPLACE PROCEDURE dbo.sp_ImportStudentNew(
  IN lstExcel LONGTEXT, IN BranchId VARCHAR(20), IN SchoolId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentImportRows(lstExcel, BranchId, SchoolId, InsertedUserID, IPAddress, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.StudentImportRows(
  IN lstExcel LONGTEXT, IN BranchId VARCHAR(20), IN SchoolId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vBad VARCHAR(200);
  DROP TEMPORARY TABLE IF EXISTS StudentImport;
  CREATE TEMPORARY TABLE StudentImport AS
  SELECT x.*, (SELECT c.ClassId FROM dbo.ClassMaster c WHERE c.BranchId = BranchId AND c.ClassName = x.Class LIMIT 1) AS ClassId
  FROM JSON_TABLE(IFNULL(lstExcel, '[]'), '$[*]' COLUMNS (
    IndexNo VARCHAR(10) PATH '$.IndexNo', StudentName VARCHAR(200) PATH '$.StudentName', EnrollmentNo VARCHAR(50) PATH '$.EnrollmentNo',
    Gender VARCHAR(20) PATH '$.Gender', Class VARCHAR(100) PATH '$.Class', City VARCHAR(100) PATH '$.City',
    MobileNo1 VARCHAR(20) PATH '$.MobileNo1', MobileNo2 VARCHAR(20) PATH '$.MobileNo2', LandlineNo VARCHAR(20) PATH '$.LandlineNo',
    Pincode VARCHAR(10) PATH '$.Pincode', AddressLine1 VARCHAR(500) PATH '$.AddressLine1', AddressLine2 VARCHAR(500) PATH '$.AddressLine2',
    FatherName VARCHAR(200) PATH '$.FatherName', MotherName VARCHAR(200) PATH '$.MotherName', DOB VARCHAR(30) PATH '$.DOB',
    RollNo VARCHAR(20) PATH '$.RollNo', Section VARCHAR(100) PATH '$.Section', FatherJob VARCHAR(200) PATH '$.FatherJob',
    FatherMaxQualification VARCHAR(200) PATH '$.FatherMaxQualification', MotherJob VARCHAR(200) PATH '$.MotherJob',
    MotherMaxQualification VARCHAR(200) PATH '$.MotherMaxQualification', Category VARCHAR(100) PATH '$.Category',
    AnniversaryDate VARCHAR(30) PATH '$.AnniversaryDate', AdmissionDate VARCHAR(30) PATH '$.AdmissionDate',
    BankAccountNo VARCHAR(50) PATH '$.BankAccountNo', AadharNumber VARCHAR(20) PATH '$.AadharNumber',
    RegistrationType VARCHAR(50) PATH '$.RegistrationType', StudentType VARCHAR(50) PATH '$.StudentType',
    InsertedType VARCHAR(50) PATH '$.InsertedType', StudentStatus VARCHAR(20) PATH '$.StudentStatus',
    ParentsAccountNumber VARCHAR(50) PATH '$.ParentsAccountNumber', AdmissionNumber VARCHAR(50) PATH '$.AdmissionNumber',
    AdmissionStatus VARCHAR(50) PATH '$.AdmissionStatus', FamilyIdNo VARCHAR(50) PATH '$.FamilyIdNo', ACID VARCHAR(20) PATH '$.ACID',
    FatherAadharNo VARCHAR(20) PATH '$.FatherAadharNo', MotherAadharNo VARCHAR(20) PATH '$.MotherAadharNo', HouseName VARCHAR(100) PATH '$.HouseName',
    UseTransport VARCHAR(10) PATH '$.UseTransport', UseCafeteria VARCHAR(10) PATH '$.UseCafeteria', BusNo VARCHAR(50) PATH '$.BusNo',
    SRNNo VARCHAR(50) PATH '$.SRNNo', SiblingName VARCHAR(200) PATH '$.SiblingName', SiblingClass VARCHAR(100) PATH '$.SiblingClass',
    SubCategory VARCHAR(100) PATH '$.SubCategory')) x;
  SELECT IFNULL(i.Class, '') INTO vBad FROM StudentImport i
  WHERE i.ClassId IS NULL OR IFNULL(TRIM(i.StudentName), '') = '' LIMIT 1;
  IF vBad IS NOT NULL THEN
    SET Rcode = 0, Rmessage = CONCAT('Row with class ''', vBad, ''' has no student name or the class does not exist');
    LEAVE proc;
  END IF;
  INSERT INTO dbo.StudentMaster (BranchId, SchoolId, ClassId, SectionId, StudentName, EnrollmentNo, GenderId, CityId, MobileNo1, MobileNo2,
    LandlineNo, Pincode, AddressLine1, AddressLine2, FatherName, MotherName, DOB, RollNo, FatherJobName, FatherMaxQualificationName,
    MotherJobName, MotherMaxQualificationName, CategoryId, AnniversaryDate, AdmissionDate, ParentsAccountNumber, AadharNumber,
    RegistrationType, StudentType, InsertedType, AdmissionNumber, AdmissionStatus, FamilyIdNo, ACID, FatherAadharNo, MotherAadharNo,
    HouseName, UseTransport, UseCafeteria, BusNo, SRNNo, SiblingName, SiblingClass, SubCategory, InsertedUserID, IPAddress)
  SELECT BranchId, IFNULL(SchoolId, 0), i.ClassId,
    IFNULL((SELECT se.SectionId FROM dbo.SectionMaster se WHERE se.ClassId = i.ClassId AND se.SectionName = i.Section LIMIT 1), 0),
    i.StudentName, i.EnrollmentNo,
    CASE LOWER(i.Gender) WHEN 'male' THEN 1 WHEN 'm' THEN 1 WHEN 'female' THEN 2 WHEN 'f' THEN 2 WHEN 'other' THEN 3 ELSE 0 END,
    IFNULL((SELECT ci.CityId FROM dbo.CityMaster ci WHERE ci.CityName = i.City LIMIT 1), 0),
    i.MobileNo1, i.MobileNo2, i.LandlineNo, i.Pincode, i.AddressLine1, i.AddressLine2, i.FatherName, i.MotherName,
    dbo.StudentDate(i.DOB), i.RollNo, i.FatherJob, i.FatherMaxQualification, i.MotherJob, i.MotherMaxQualification,
    IFNULL((SELECT cat.CategoryId FROM dbo.CategoryMaster cat WHERE cat.BranchId = BranchId AND cat.CategoryName = i.Category LIMIT 1), 0),
    dbo.StudentDate(i.AnniversaryDate), dbo.StudentDate(i.AdmissionDate), IFNULL(NULLIF(i.ParentsAccountNumber, ''), i.BankAccountNo),
    i.AadharNumber, i.RegistrationType, i.StudentType, i.InsertedType, i.AdmissionNumber, i.AdmissionStatus, i.FamilyIdNo,
    NULLIF(i.ACID, '') + 0, i.FatherAadharNo, i.MotherAadharNo, i.HouseName, i.UseTransport, i.UseCafeteria, i.BusNo, i.SRNNo,
    i.SiblingName, i.SiblingClass, i.SubCategory, NULLIF(InsertedUserID, '') + 0, IPAddress
  FROM StudentImport i ORDER BY i.IndexNo + 0;
  SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' students imported successfully');
  DROP TEMPORARY TABLE IF EXISTS StudentImport;
END //

-- Gives StudentId of ClassId the roll number RollNo. Rcode 1, or 0 when the student is not in the class.
CREATE OR REPLACE PROCEDURE dbo.SP_AssignRollNo(
  IN StudentId INT, IN RollNo INT, IN ClassId INT, IN InsertedUserID INT, IN IPAddess VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.StudentMaster s SET s.RollNo = RollNo, s.UpdatedOn = NOW(), s.IPAddress = IPAddess
  WHERE s.StudentMasterId = StudentId AND s.ClassId = ClassId;
  IF ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.ClassId = ClassId) THEN
    SET Rcode = 1, Rmessage = 'Roll number assigned';
  ELSE
    SET Rcode = 0, Rmessage = 'Student not found in the class';
  END IF;
END //

-- Moves the students of StudentIdList (comma-separated ids) into SectionId. Rcode 1 with the count,
-- 0 when the section does not exist or no listed student is in its class.
CREATE OR REPLACE PROCEDURE dbo.SP_AssignSection(
  IN StudentIdList VARCHAR(4000), IN SectionId INT, IN InsertedUserID INT, IN IPAddess VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.StudentMaster s JOIN dbo.SectionMaster se ON se.SectionId = SectionId AND se.ClassId = s.ClassId
  SET s.SectionId = SectionId, s.UpdatedOn = NOW(), s.IPAddress = IPAddess
  WHERE FIND_IN_SET(s.StudentMasterId, REPLACE(IFNULL(StudentIdList, ''), ' ', '')) > 0;
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = 'Section assigned successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'No student of the section''s class in the list';
  END IF;
END //

-- As SP_AssignSection, for the students of BranchId whose ids StudentId lists (comma-separated).
CREATE OR REPLACE PROCEDURE dbo.SP_AssignSectionStudent(
  IN StudentId VARCHAR(4000), IN SectionId INT, IN BranchId INT, IN UpdatedBy VARCHAR(20), IN IPAddess VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.StudentMaster s JOIN dbo.SectionMaster se ON se.SectionId = SectionId AND se.ClassId = s.ClassId
  SET s.SectionId = SectionId, s.UpdatedOn = NOW(), s.IPAddress = IPAddess
  WHERE s.BranchId = BranchId AND FIND_IN_SET(s.StudentMasterId, REPLACE(IFNULL(StudentId, ''), ' ', '')) > 0;
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = 'Section assigned successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'No student of the section''s class in the list';
  END IF;
END //

-- Action: GET lists the active documents of StudentId; SAVE adds one (DocumentTypeId, DocumentPath,
-- CreatedBy); DELETE removes document Id. Each returns the student's documents.
CREATE OR REPLACE PROCEDURE dbo.PrGetSaveDeleteStudentDocument(
  IN Action VARCHAR(20), IN StudentId INT, IN Id INT, IN DocumentTypeId INT, IN CreatedBy INT, IN DocumentPath VARCHAR(500),
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(DocumentPath, '') = '' THEN
      SET Rcode = 0, Rmessage = 'Document path is required';
    ELSE
      INSERT INTO dbo.StudentDocument (StudentId, DocumentTypeId, DocumentPath, CreatedBy, IpAddress)
      VALUES (StudentId, DocumentTypeId, DocumentPath, CreatedBy, IpAddress);
      SET Rmessage = 'Document saved successfully';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.StudentDocument d SET d.IsActive = 0 WHERE d.Id = Id AND d.StudentId = StudentId AND d.IsActive = 1;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Document not found';
    ELSE
      SET Rmessage = 'Document deleted successfully';
    END IF;
  END IF;
  SELECT d.StudentId, d.Id, d.DocumentTypeId, DATE_FORMAT(d.UploadDate, '%d-%m-%Y') AS UploadDate, d.DocumentPath, t.DocumentName
  FROM dbo.StudentDocument d LEFT JOIN dbo.DocumentTypeMaster t ON t.DocumentTypeId = d.DocumentTypeId
  WHERE d.StudentId = StudentId AND d.IsActive = 1 ORDER BY d.Id;
END //

-- The highest ACID given to a student of SchoolId.
CREATE OR REPLACE PROCEDURE usdormeno1.GetMaxACIDFromStudentMaster(IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT MAX(s.ACID) AS ACID FROM dbo.StudentMaster s WHERE s.SchoolId = SchoolId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Deletes for good the students of BranchId listed in StudentIdList (JSON rows of StudentId), with
-- their documents, subjects, siblings and games. Rcode '1' with the count, '0' when none was found.
CREATE OR REPLACE PROCEDURE dbo.prDeleteStudentParmanentally(
  IN StudentIdList LONGTEXT, IN BranchId INT, OUT Rcode VARCHAR(10), OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT;
  DROP TEMPORARY TABLE IF EXISTS StudentDelete;
  CREATE TEMPORARY TABLE StudentDelete AS
  SELECT s.StudentMasterId AS StudentId FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId AND s.StudentMasterId IN (
    SELECT TRIM(x.StudentId) FROM JSON_TABLE(IFNULL(StudentIdList, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId')) x);
  SELECT COUNT(*) INTO vCount FROM StudentDelete;
  DELETE d FROM dbo.StudentDocument d JOIN StudentDelete x ON x.StudentId = d.StudentId;
  DELETE a FROM dbo.StudentSubjectAssignment a JOIN StudentDelete x ON x.StudentId = a.StudentId;
  DELETE g FROM dbo.StudentGame g JOIN StudentDelete x ON x.StudentId = g.StudentId;
  DELETE sb FROM dbo.StudentSibling sb WHERE sb.StudentId IN (SELECT x.StudentId FROM StudentDelete x) OR sb.PartnerId IN (SELECT x.StudentId FROM StudentDelete x);
  DELETE s FROM dbo.StudentMaster s JOIN StudentDelete x ON x.StudentId = s.StudentMasterId;
  DROP TEMPORARY TABLE IF EXISTS StudentDelete;
  IF vCount > 0 THEN
    SET Rcode = '1', Rmessage = CONCAT(vCount, ' students deleted');
  ELSE
    SET Rcode = '0', Rmessage = 'No student of the branch in the list';
  END IF;
END //

-- Updates the students in StudentList (JSON rows, one per student, keyed by StudentId).
-- Rcode 1 with the count, 0 when none of them exists.
CREATE OR REPLACE PROCEDURE dbo.UpdateStudentInBulk(IN StudentList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.StudentMaster s
  JOIN JSON_TABLE(IFNULL(StudentList, '[]'), '$[*]' COLUMNS (
    InsertedUserID VARCHAR(20) PATH '$.InsertedUserID', HostelNo VARCHAR(50) PATH '$.HostelNo', MobileNo1 VARCHAR(20) PATH '$.MobileNo1',
    MobileNo2 VARCHAR(20) PATH '$.MobileNo2', StudentId VARCHAR(20) PATH '$.StudentId', StudentName VARCHAR(200) PATH '$.StudentName',
    EnrollmentNo VARCHAR(50) PATH '$.EnrollmentNo', FatherName VARCHAR(200) PATH '$.FatherName', MotherName VARCHAR(200) PATH '$.MotherName',
    GenderId VARCHAR(10) PATH '$.GenderId', AddressLine1 VARCHAR(500) PATH '$.AddressLine1', AddressLine2 VARCHAR(500) PATH '$.AddressLine2',
    DOB VARCHAR(30) PATH '$.DOB', SectionId VARCHAR(20) PATH '$.SectionId', RollNo VARCHAR(20) PATH '$.RollNo',
    AdmissionNo VARCHAR(50) PATH '$.AdmissionNo', CategoryId VARCHAR(20) PATH '$.CategoryId', AadharNumber VARCHAR(20) PATH '$.AadharNumber',
    StudentType VARCHAR(50) PATH '$.StudentType', FamilyIdNo VARCHAR(50) PATH '$.FamilyIdNo', FatherAadharNo VARCHAR(20) PATH '$.FatherAadharNo',
    MotherAadharNo VARCHAR(20) PATH '$.MotherAadharNo', HouseName VARCHAR(100) PATH '$.HouseName', UseTransport VARCHAR(10) PATH '$.UseTransport',
    UseCafeteria VARCHAR(10) PATH '$.UseCafeteria', BusNo VARCHAR(50) PATH '$.BusNo', SRNNo VARCHAR(50) PATH '$.SRNNo',
    SiblingName VARCHAR(200) PATH '$.SiblingName', BloodGroup VARCHAR(10) PATH '$.BloodGroup', SiblingClass VARCHAR(100) PATH '$.SiblingClass',
    RegistrationNoix VARCHAR(50) PATH '$.RegistrationNoix', RegistrationNox VARCHAR(50) PATH '$.RegistrationNox', BranchId VARCHAR(20) PATH '$.BranchId',
    PermanentEducationNum VARCHAR(30) PATH '$.PermanentEducationNum', CBSERollNoX VARCHAR(50) PATH '$.CBSERollNoX',
    CBSERollNoXII VARCHAR(50) PATH '$.CBSERollNoXII', ApaarId VARCHAR(50) PATH '$.ApaarId')) x ON x.StudentId = s.StudentMasterId
  SET s.HostelNo = x.HostelNo, s.MobileNo1 = x.MobileNo1, s.MobileNo2 = x.MobileNo2, s.StudentName = IFNULL(NULLIF(x.StudentName, ''), s.StudentName),
    s.EnrollmentNo = x.EnrollmentNo, s.FatherName = x.FatherName, s.MotherName = x.MotherName, s.GenderId = IFNULL(NULLIF(x.GenderId, '') + 0, s.GenderId),
    s.AddressLine1 = x.AddressLine1, s.AddressLine2 = x.AddressLine2, s.DOB = dbo.StudentDate(x.DOB),
    s.SectionId = IFNULL(NULLIF(x.SectionId, '') + 0, s.SectionId), s.RollNo = x.RollNo, s.AdmissionNumber = x.AdmissionNo,
    s.CategoryId = IFNULL(NULLIF(x.CategoryId, '') + 0, s.CategoryId), s.AadharNumber = x.AadharNumber, s.StudentType = x.StudentType,
    s.FamilyIdNo = x.FamilyIdNo, s.FatherAadharNo = x.FatherAadharNo, s.MotherAadharNo = x.MotherAadharNo, s.HouseName = x.HouseName,
    s.UseTransport = x.UseTransport, s.UseCafeteria = x.UseCafeteria, s.BusNo = x.BusNo, s.SRNNo = x.SRNNo, s.SiblingName = x.SiblingName,
    s.BloodGroup = x.BloodGroup, s.SiblingClass = x.SiblingClass, s.RegistrationNoix = x.RegistrationNoix, s.RegistrationNox = x.RegistrationNox,
    s.PermanentEducationNum = NULLIF(x.PermanentEducationNum, '') + 0, s.CBSERollNoX = x.CBSERollNoX, s.CBSERollNoXII = x.CBSERollNoXII,
    s.ApaarId = x.ApaarId, s.UpdatedOn = NOW();
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' students updated');
  ELSE
    SET Rcode = 0, Rmessage = 'No student updated';
  END IF;
END //

-- Action: CREATE marks StudentId and PartnerId (both of BranchId) as siblings; REMOVE unmarks
-- them. Rcode '1', or '0' when a student is missing, is paired with itself, or is already (CREATE) /
-- not (REMOVE) a sibling.
CREATE OR REPLACE PROCEDURE dbo.SP_CreateRemoveSibling(
  IN StudentId INT, IN PartnerId INT, IN BranchId INT, IN Action VARCHAR(20), IN InsertedUserID INT, IN IPAddess VARCHAR(50),
  OUT Rcode VARCHAR(10), OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF Action = 'CREATE' THEN
    IF StudentId = PartnerId OR (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.BranchId = BranchId AND s.StudentMasterId IN (StudentId, PartnerId)) < 2 THEN
      SET Rcode = '0', Rmessage = 'Both students must be different students of the branch';
      LEAVE proc;
    END IF;
    IF EXISTS (SELECT 1 FROM dbo.StudentSibling sb WHERE (sb.StudentId = StudentId AND sb.PartnerId = PartnerId) OR (sb.StudentId = PartnerId AND sb.PartnerId = StudentId)) THEN
      SET Rcode = '0', Rmessage = 'Already siblings';
      LEAVE proc;
    END IF;
    INSERT INTO dbo.StudentSibling (BranchId, StudentId, PartnerId, InsertedUserID, IPAddress) VALUES (BranchId, StudentId, PartnerId, InsertedUserID, IPAddess);
    UPDATE dbo.StudentMaster s JOIN dbo.StudentMaster p ON p.StudentMasterId = PartnerId
      JOIN dbo.ClassMaster c ON c.ClassId = p.ClassId
    SET s.SiblingName = p.StudentName, s.SiblingClass = c.ClassName WHERE s.StudentMasterId = StudentId;
    SET Rcode = '1', Rmessage = 'Sibling created successfully';
  ELSEIF Action = 'REMOVE' THEN
    DELETE sb FROM dbo.StudentSibling sb
    WHERE sb.BranchId = BranchId AND ((sb.StudentId = StudentId AND sb.PartnerId = PartnerId) OR (sb.StudentId = PartnerId AND sb.PartnerId = StudentId));
    IF ROW_COUNT() = 0 THEN
      SET Rcode = '0', Rmessage = 'Not siblings';
      LEAVE proc;
    END IF;
    UPDATE dbo.StudentMaster s SET s.SiblingName = NULL, s.SiblingClass = NULL WHERE s.StudentMasterId IN (StudentId, PartnerId);
    SET Rcode = '1', Rmessage = 'Sibling removed successfully';
  ELSE
    SET Rcode = '0', Rmessage = 'Unknown action';
  END IF;
END //

-- Sets the photo of StudentId and returns it. Rcode 1, or 0 when there is no such student.
CREATE OR REPLACE PROCEDURE dbo.UpdateStudentImage(IN ImagePath VARCHAR(500), IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.StudentMaster s SET s.ImagePath = ImagePath, s.UpdatedOn = NOW() WHERE s.StudentMasterId = StudentId;
  IF EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
    SET Rcode = 1, Rmessage = 'Image updated successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Student not found';
  END IF;
  SELECT s.ImagePath FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId;
END //

-- The subjects of a class.
CREATE OR REPLACE PROCEDURE examptc.GetClassWiseSubject(IN BranchId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT cs.ClassSubjectId, sm.SubjectName FROM dbo.ClassSubjectMaster cs JOIN dbo.SubjectMaster sm ON sm.SubjectId = cs.SubjectId
    JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId
  WHERE c.BranchId = BranchId AND cs.ClassId = ClassId AND cs.IsActive = 1 ORDER BY sm.SubjectName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Certificate data: the student (Tables[0]) and the subjects of its class (Tables[1]).
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentDetailForSLC(IN BranchId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v WHERE v.BranchId = BranchId AND v.StudentMasterId = StudentId;
  SELECT sm.SubjectId, sm.SubjectName FROM dbo.StudentMaster s JOIN dbo.ClassSubjectMaster cs ON cs.ClassId = s.ClassId AND cs.IsActive = 1
    JOIN dbo.SubjectMaster sm ON sm.SubjectId = cs.SubjectId
  WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId ORDER BY sm.SubjectName;
  IF EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Student not found';
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.SP_GetStudentDetailTransferCertificate(
  IN BranchId INT, IN ClassId INT, IN SectionId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE v.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
  ORDER BY v.StudentName;
  SELECT DISTINCT sm.SubjectId, sm.SubjectName FROM dbo.StudentMaster s JOIN dbo.ClassSubjectMaster cs ON cs.ClassId = s.ClassId AND cs.IsActive = 1
    JOIN dbo.SubjectMaster sm ON sm.SubjectId = cs.SubjectId
  WHERE s.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(StudentId, 0) = 0 OR s.StudentMasterId = StudentId)
  ORDER BY sm.SubjectName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Subject certificate: one row per subject the student takes (Subject), with the student's fields.
CREATE OR REPLACE PROCEDURE dbo.SP_GetStudentDetailSubjectCertificate(
  IN BranchId INT, IN ClassId INT, IN SectionId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.*, sm.SubjectName AS Subject FROM dbo.StudentDetail v
  JOIN dbo.StudentSubjectAssignment a ON a.StudentId = v.StudentMasterId
  JOIN dbo.SubjectMaster sm ON sm.SubjectId = a.SubjectId
  WHERE v.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
  ORDER BY v.StudentName, sm.SubjectName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: SAVE stores Height, Weight, BloodGroup and RemarksTerm1 of the students in
-- StudentMedicalDetails (JSON rows); GET (or any other value) changes nothing. Both list the
-- active students of the class / section with those fields.
CREATE OR REPLACE PROCEDURE dbo.GetSaveStudentMedicalDetails(
  IN BranchId INT, IN ClassId INT, IN SectionId INT, IN Action VARCHAR(20), IN StudentMedicalDetails LONGTEXT, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    UPDATE dbo.StudentMaster s
    JOIN JSON_TABLE(IFNULL(StudentMedicalDetails, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId',
      Weight VARCHAR(20) PATH '$.Weight', Height VARCHAR(20) PATH '$.Height', BloodGroup VARCHAR(10) PATH '$.BloodGroup',
      RemarksTerm1 VARCHAR(500) PATH '$.RemarksTerm1')) x ON x.StudentId = s.StudentMasterId
    SET s.Weight = x.Weight, s.Height = x.Height, s.BloodGroup = x.BloodGroup, s.RemarksTerm1 = x.RemarksTerm1, s.UpdatedOn = NOW()
    WHERE s.BranchId = BranchId;
    IF ROW_COUNT() > 0 THEN
      SET Rmessage = 'Medical details saved successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'No student of the branch in the list';
    END IF;
  END IF;
  SELECT v.StudentId, v.StudentName, v.FatherName, v.RollNo, v.AdmissionNumber, v.Height, v.Weight, v.BloodGroup, v.RemarksTerm1
  FROM dbo.StudentDetail v
  WHERE v.IsActive = 1 AND v.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
  ORDER BY v.RollNo + 0, v.StudentName;
END //

-- A website admission form (Rcode 1), or Rcode 0 when the name or class is missing.
CREATE OR REPLACE PROCEDURE dbo.SP_SaveStudentRegistrationForWebsite(
  IN BranchId INT, IN BranchName VARCHAR(200), IN AcademicYear VARCHAR(20), IN AdmissionStatus VARCHAR(50), IN ClassId INT,
  IN ClassName VARCHAR(100), IN Name VARCHAR(200), IN FatherName VARCHAR(200), IN MotherName VARCHAR(200), IN LoginType VARCHAR(50),
  IN DOB VARCHAR(20), IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20), IN EmailId VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF IFNULL(TRIM(Name), '') = '' OR IFNULL(ClassId, 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'Name and class are required';
    LEAVE proc;
  END IF;
  INSERT INTO dbo.OnlineAdmission (BranchId, BranchName, AcademicYear, AdmissionStatus, ClassId, ClassName, FirstName, FatherName,
    MotherName, LoginType, DOB, MobileNo1, MobileNo2, FatherPhone, Email)
  VALUES (BranchId, BranchName, AcademicYear, AdmissionStatus, ClassId, ClassName, Name, FatherName, MotherName, LoginType, DOB,
    MobileNo1, MobileNo2, MobileNo1, EmailId);
  SET Rcode = 1, Rmessage = 'Registration saved successfully';
END //

-- The website admission forms of BranchId (ClassId 0 = all classes), registered between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE dbo.SP_GETAdmissiondetailofstudent(
  IN ClassId INT, IN BranchId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Message VARCHAR(500))
BEGIN
  SELECT o.*, se.SectionName FROM dbo.OnlineAdmission o LEFT JOIN dbo.SectionMaster se ON se.SectionId = o.SectionId
  WHERE o.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR o.ClassId = ClassId)
    AND (FromDate IS NULL OR DATE(o.WebsiteRegistrationDate) >= FromDate) AND (ToDate IS NULL OR DATE(o.WebsiteRegistrationDate) <= ToDate)
  ORDER BY o.OnlineWebId;
  SET Rcode = 1, Message = 'Success';
END //

-- Replaces the subjects of each student in lstStudentSubjectList (JSON rows StudentId, SubjectId,
-- IsCompulsory, IsOptional, IsAdditional). Rcode 1, or 0 when the list is empty.
CREATE OR REPLACE PROCEDURE dbo.sp_StudentSubjectAssignment(
  IN lstStudentSubjectList LONGTEXT, IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DROP TEMPORARY TABLE IF EXISTS SubjectRows;
  CREATE TEMPORARY TABLE SubjectRows AS
  SELECT x.StudentId + 0 AS StudentId, x.SubjectId + 0 AS SubjectId, IF(x.IsCompulsory IN ('1', 'True', 'true'), 1, 0) AS IsCompulsory,
    IF(x.IsOptional IN ('1', 'True', 'true'), 1, 0) AS IsOptional, IF(x.IsAdditional IN ('1', 'True', 'true'), 1, 0) AS IsAdditional
  FROM JSON_TABLE(IFNULL(lstStudentSubjectList, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId',
    SubjectId VARCHAR(20) PATH '$.SubjectId', IsCompulsory VARCHAR(10) PATH '$.IsCompulsory', IsOptional VARCHAR(10) PATH '$.IsOptional',
    IsAdditional VARCHAR(10) PATH '$.IsAdditional')) x;
  IF NOT EXISTS (SELECT 1 FROM SubjectRows) THEN
    SET Rcode = 0, Rmessage = 'No subject to assign';
    LEAVE proc;
  END IF;
  DELETE a FROM dbo.StudentSubjectAssignment a WHERE a.StudentId IN (SELECT r.StudentId FROM SubjectRows r);
  INSERT INTO dbo.StudentSubjectAssignment (StudentId, SubjectId, IsCompulsory, IsOptional, IsAdditional, InsertedUserID, IPAddress)
  SELECT r.StudentId, r.SubjectId, r.IsCompulsory, r.IsOptional, r.IsAdditional, NULLIF(InsertedUserID, '') + 0, IPAddress
  FROM SubjectRows r WHERE r.IsCompulsory + r.IsOptional + r.IsAdditional > 0;
  DROP TEMPORARY TABLE IF EXISTS SubjectRows;
  SET Rcode = 1, Rmessage = 'Subjects assigned successfully';
END //

-- The active students of a class / section with their compulsory, optional and additional subjects.
CREATE OR REPLACE PROCEDURE dbo.GetStudentSubjectList(IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.ClassMasterName, v.SectionName, v.RollNo, v.AdmissionNumber,
    GROUP_CONCAT(IF(a.IsCompulsory = 1, sm.SubjectName, NULL) ORDER BY sm.SubjectName SEPARATOR ', ') AS CompulsorySubject,
    GROUP_CONCAT(IF(a.IsOptional = 1, sm.SubjectName, NULL) ORDER BY sm.SubjectName SEPARATOR ', ') AS OptionalSubject,
    GROUP_CONCAT(IF(a.IsAdditional = 1, sm.SubjectName, NULL) ORDER BY sm.SubjectName SEPARATOR ', ') AS AdditionalSubject
  FROM dbo.StudentDetail v
  LEFT JOIN dbo.StudentSubjectAssignment a ON a.StudentId = v.StudentMasterId
  LEFT JOIN dbo.SubjectMaster sm ON sm.SubjectId = a.SubjectId
  WHERE v.IsActive = 1 AND v.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
  GROUP BY v.StudentId, v.StudentName, v.ClassMasterName, v.SectionName, v.RollNo, v.AdmissionNumber
  ORDER BY v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). The games of the active students of a class / section, or of the
-- students in StudentIdList (comma-separated) when given.
CREATE OR REPLACE PROCEDURE dbo.GetStudenAssigntGameList(
  IN Action VARCHAR(20), IN StudentIdList VARCHAR(4000), IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.ClassMasterName, v.SectionName, g.GameName
  FROM dbo.StudentDetail v JOIN dbo.StudentGame g ON g.StudentId = v.StudentMasterId AND g.IsActive = 1
  WHERE v.IsActive = 1 AND v.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(StudentIdList, '') = '' OR FIND_IN_SET(v.StudentMasterId, REPLACE(StudentIdList, ' ', '')) > 0)
  ORDER BY v.StudentName, g.GameName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Adds a student with only a name, class and section. Rcode 1, or 0 when the name is empty or
-- the class is not of the branch.
CREATE OR REPLACE PROCEDURE dbo.SP_AddStudentNewforgsm(
  IN StudentName VARCHAR(200), IN ClassId INT, IN SectionId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF IFNULL(TRIM(StudentName), '') = '' OR NOT EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.ClassId = ClassId AND c.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student name and a class of the branch are required';
    LEAVE proc;
  END IF;
  INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName) VALUES (BranchId, ClassId, IFNULL(SectionId, 0), StudentName);
  SET Rcode = 1, Rmessage = 'Student saved successfully';
END //

-- The next admission, enrollment and SRN numbers of BranchId: one more than the highest numeric one.
CREATE OR REPLACE PROCEDURE dbo.GetNew_ADM_ENR_SRN_BranchWise(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT IFNULL(MAX(IF(s.AdmissionNumber REGEXP '^[0-9]+$', s.AdmissionNumber + 0, NULL)), 0) + 1 AS AdmissionNo,
    IFNULL(MAX(IF(s.SRNNo REGEXP '^[0-9]+$', s.SRNNo + 0, NULL)), 0) + 1 AS SRNNo,
    IFNULL(MAX(IF(s.EnrollmentNo REGEXP '^[0-9]+$', s.EnrollmentNo + 0, NULL)), 0) + 1 AS EnrollmentNo
  FROM dbo.StudentMaster s WHERE s.BranchId = BranchId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students per section of a class.
CREATE OR REPLACE PROCEDURE dbo.SP_GetSectionStrenth(IN ClassId VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT se.SectionId, se.SectionName, COUNT(s.StudentMasterId) AS Strength
  FROM dbo.SectionMaster se JOIN dbo.ClassMaster c ON c.ClassId = se.ClassId
  LEFT JOIN dbo.StudentMaster s ON s.SectionId = se.SectionId AND s.IsActive = 1
  WHERE se.ClassId = ClassId AND c.BranchId = BranchId
  GROUP BY se.SectionId, se.SectionName ORDER BY se.SectionName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students per class and section (0 = all), with boys and girls.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentStrenth(IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.SectionId, c.ClassName AS Class, se.SectionName, COUNT(*) AS strength,
    SUM(s.GenderId = 1) AS Male, SUM(s.GenderId = 2) AS Female
  FROM dbo.StudentMaster s JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
  WHERE s.IsActive = 1 AND s.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
  GROUP BY s.ClassId, c.ClassName, s.SectionId, se.SectionName ORDER BY s.ClassId, se.SectionName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students per class (0 = all) and age in whole years today (FromAge..ToAge when given).
CREATE OR REPLACE PROCEDURE dbo.spGetStudentAgewiseReport(IN BranchId INT, IN ClassId INT, IN FromAge INT, IN ToAge INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.ClassName AS Class, TIMESTAMPDIFF(YEAR, s.DOB, CURDATE()) AS Age,
    SUM(s.GenderId = 1) AS Male, SUM(s.GenderId = 2) AS Female, COUNT(*) AS Total
  FROM dbo.StudentMaster s JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  WHERE s.IsActive = 1 AND s.BranchId = BranchId AND s.DOB IS NOT NULL AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
    AND (IFNULL(FromAge, 0) = 0 OR TIMESTAMPDIFF(YEAR, s.DOB, CURDATE()) >= FromAge)
    AND (IFNULL(ToAge, 0) = 0 OR TIMESTAMPDIFF(YEAR, s.DOB, CURDATE()) <= ToAge)
  GROUP BY s.ClassId, c.ClassName, Age ORDER BY s.ClassId, Age;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students per class (0 = all), with boys and girls.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentStrenthClasswise(IN BranchId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.ClassName AS Class, COUNT(*) AS strength, SUM(s.GenderId = 1) AS Male, SUM(s.GenderId = 2) AS Female
  FROM dbo.StudentMaster s JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  WHERE s.IsActive = 1 AND s.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
  GROUP BY s.ClassId, c.ClassName ORDER BY s.ClassId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Active students per class, with boys and girls of the General, BC and SC categories (by category name).
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentStrenthCategorywise(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.ClassName AS Class, COUNT(*) AS strength, SUM(s.GenderId = 1) AS Male, SUM(s.GenderId = 2) AS Female,
    SUM(s.GenderId = 1 AND cat.CategoryName LIKE 'Gen%') AS GenMale, SUM(s.GenderId = 2 AND cat.CategoryName LIKE 'Gen%') AS GenFemale,
    SUM(s.GenderId = 1 AND cat.CategoryName LIKE 'BC%') AS BCMale, SUM(s.GenderId = 2 AND cat.CategoryName LIKE 'BC%') AS BCFemale,
    SUM(s.GenderId = 1 AND cat.CategoryName LIKE 'SC%') AS SCMale, SUM(s.GenderId = 2 AND cat.CategoryName LIKE 'SC%') AS SCFemale
  FROM dbo.StudentMaster s JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId LEFT JOIN dbo.CategoryMaster cat ON cat.CategoryId = s.CategoryId
  WHERE s.IsActive = 1 AND s.BranchId = BranchId
  GROUP BY s.ClassId, c.ClassName ORDER BY s.ClassId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The branch (Tables[0]) and its active students per class and section with boys and girls (Tables[1]).
CREATE OR REPLACE PROCEDURE dbo.SP_GETMaleFemaleStrenth(IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT b.BranchName, b.AddressLine1 AS Address, b.MobileNo1 AS Mobile, b.EmailId, b.BranchLogo
  FROM dbo.BranchMaster b WHERE b.BranchId = BranchId;
  SELECT c.ClassName AS Class, se.SectionName, COUNT(*) AS strength, SUM(s.GenderId = 2) AS Female, SUM(s.GenderId = 1) AS male
  FROM dbo.StudentMaster s JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
  WHERE s.IsActive = 1 AND s.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
  GROUP BY s.ClassId, c.ClassName, s.SectionId, se.SectionName ORDER BY s.ClassId, se.SectionName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Admissions per day of BranchId between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDatewiseStudentAdmissionCountList(
  IN SchoolId INT, IN BranchId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DATE_FORMAT(s.AdmissionDate, '%d-%m-%Y') AS AdmissionDate, COUNT(*) AS Total
  FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId AND s.AdmissionDate IS NOT NULL
    AND (FromDate IS NULL OR s.AdmissionDate >= FromDate) AND (ToDate IS NULL OR s.AdmissionDate <= ToDate)
  GROUP BY s.AdmissionDate ORDER BY s.AdmissionDate;
  SET Rcode = 1, Rmessage = 'Success';
END //
DELIMITER ;
-- A month's staff salary sheet of a branch as uploaded from a spreadsheet (current and arrear "_A" figures).
CREATE TABLE IF NOT EXISTS fee.StaffSalarySheet (
  SalaryId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  MonthId INT NOT NULL,
  YearId VARCHAR(20) NOT NULL,
  StaffMasterId INT NOT NULL DEFAULT 0,
  SrNo INT NOT NULL DEFAULT 0,
  PFNo VARCHAR(200) NULL,
  UAN VARCHAR(200) NULL,
  PAN VARCHAR(200) NULL,
  NameOfEmpDesgination VARCHAR(200) NULL,
  EmpId VARCHAR(200) NULL,
  Rate INT NOT NULL DEFAULT 0,
  Period INT NOT NULL DEFAULT 0,
  BasicConsolePay INT NOT NULL DEFAULT 0,
  GradePay INT NOT NULL DEFAULT 0,
  DA INT NOT NULL DEFAULT 0,
  HRA INT NOT NULL DEFAULT 0,
  MedicalAll INT NOT NULL DEFAULT 0,
  GrossSalary INT NOT NULL DEFAULT 0,
  ProvidentFund INT NOT NULL DEFAULT 0,
  ESI INT NOT NULL DEFAULT 0,
  Adv INT NOT NULL DEFAULT 0,
  IncomeTax INT NOT NULL DEFAULT 0,
  TotalDeduction INT NOT NULL DEFAULT 0,
  NetSalary INT NOT NULL DEFAULT 0,
  Rate_A INT NOT NULL DEFAULT 0,
  Period_A INT NOT NULL DEFAULT 0,
  BasicConsolePay_A INT NOT NULL DEFAULT 0,
  GradePay_A INT NOT NULL DEFAULT 0,
  DA_A INT NOT NULL DEFAULT 0,
  HRA_A INT NOT NULL DEFAULT 0,
  MedicalAll_A INT NOT NULL DEFAULT 0,
  GrossSalary_A INT NOT NULL DEFAULT 0,
  ProvidentFund_A INT NOT NULL DEFAULT 0,
  ESI_A INT NOT NULL DEFAULT 0,
  Adv_A INT NOT NULL DEFAULT 0,
  IncomeTax_A INT NOT NULL DEFAULT 0,
  TotalDeduction_A INT NOT NULL DEFAULT 0,
  NetSalary_A INT NOT NULL DEFAULT 0,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //
-- Stores the salary sheet of BranchId for MonthId / YearId (SalaryDetails, JSON rows), replacing one
-- stored before for that month. Rcode 1, or 0 when the sheet is empty.
CREATE OR REPLACE PROCEDURE fee.SalaryStaffDetails(
  IN SalaryDetails LONGTEXT, IN BranchId INT, IN MonthId INT, IN CreatedBy INT, IN YearId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF JSON_LENGTH(IFNULL(SalaryDetails, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No salary rows';
    LEAVE proc;
  END IF;
  DELETE t FROM fee.StaffSalarySheet t WHERE t.BranchId = BranchId AND t.MonthId = MonthId AND t.YearId = YearId;
  INSERT INTO fee.StaffSalarySheet (BranchId, MonthId, YearId, StaffMasterId, SrNo, PFNo, UAN, PAN, NameOfEmpDesgination, EmpId, Rate, Period, BasicConsolePay, GradePay, DA, HRA, MedicalAll, GrossSalary, ProvidentFund, ESI, Adv, IncomeTax, TotalDeduction, NetSalary, Rate_A, Period_A, BasicConsolePay_A, GradePay_A, DA_A, HRA_A, MedicalAll_A, GrossSalary_A, ProvidentFund_A, ESI_A, Adv_A, IncomeTax_A, TotalDeduction_A, NetSalary_A, CreatedBy)
  SELECT BranchId, MonthId, YearId,
    IFNULL((SELECT st.StaffMasterId FROM dbo.StaffMaster st WHERE st.BranchId = BranchId AND CAST(st.StaffMasterId AS CHAR) = x.EmpId), 0),
    IFNULL(ROUND(NULLIF(x.SrNo, '')), 0), x.PFNo, x.UAN, x.PAN, x.NameOfEmpDesgination, x.EmpId, IFNULL(ROUND(NULLIF(x.Rate, '')), 0), IFNULL(ROUND(NULLIF(x.Period, '')), 0), IFNULL(ROUND(NULLIF(x.BasicConsolePay, '')), 0), IFNULL(ROUND(NULLIF(x.GradePay, '')), 0), IFNULL(ROUND(NULLIF(x.DA, '')), 0), IFNULL(ROUND(NULLIF(x.HRA, '')), 0), IFNULL(ROUND(NULLIF(x.MedicalAll, '')), 0), IFNULL(ROUND(NULLIF(x.GrossSalary, '')), 0), IFNULL(ROUND(NULLIF(x.ProvidentFund, '')), 0), IFNULL(ROUND(NULLIF(x.ESI, '')), 0), IFNULL(ROUND(NULLIF(x.Adv, '')), 0), IFNULL(ROUND(NULLIF(x.IncomeTax, '')), 0), IFNULL(ROUND(NULLIF(x.TotalDeduction, '')), 0), IFNULL(ROUND(NULLIF(x.NetSalary, '')), 0), IFNULL(ROUND(NULLIF(x.Rate_A, '')), 0), IFNULL(ROUND(NULLIF(x.Period_A, '')), 0), IFNULL(ROUND(NULLIF(x.BasicConsolePay_A, '')), 0), IFNULL(ROUND(NULLIF(x.GradePay_A, '')), 0), IFNULL(ROUND(NULLIF(x.DA_A, '')), 0), IFNULL(ROUND(NULLIF(x.HRA_A, '')), 0), IFNULL(ROUND(NULLIF(x.MedicalAll_A, '')), 0), IFNULL(ROUND(NULLIF(x.GrossSalary_A, '')), 0), IFNULL(ROUND(NULLIF(x.ProvidentFund_A, '')), 0), IFNULL(ROUND(NULLIF(x.ESI_A, '')), 0), IFNULL(ROUND(NULLIF(x.Adv_A, '')), 0), IFNULL(ROUND(NULLIF(x.IncomeTax_A, '')), 0), IFNULL(ROUND(NULLIF(x.TotalDeduction_A, '')), 0), IFNULL(ROUND(NULLIF(x.NetSalary_A, '')), 0), CreatedBy
  FROM JSON_TABLE(SalaryDetails, '$[*]' COLUMNS (SrNo VARCHAR(200) PATH '$.SrNo', PFNo VARCHAR(200) PATH '$.PFNo', UAN VARCHAR(200) PATH '$.UAN', PAN VARCHAR(200) PATH '$.PAN', NameOfEmpDesgination VARCHAR(200) PATH '$.NameOfEmpDesgination', EmpId VARCHAR(200) PATH '$.EmpId', Rate VARCHAR(200) PATH '$.Rate', Period VARCHAR(200) PATH '$.Period', BasicConsolePay VARCHAR(200) PATH '$.BasicConsolePay', GradePay VARCHAR(200) PATH '$.GradePay', DA VARCHAR(200) PATH '$.DA', HRA VARCHAR(200) PATH '$.HRA', MedicalAll VARCHAR(200) PATH '$.MedicalAll', GrossSalary VARCHAR(200) PATH '$.GrossSalary', ProvidentFund VARCHAR(200) PATH '$.ProvidentFund', ESI VARCHAR(200) PATH '$.ESI', Adv VARCHAR(200) PATH '$.Adv', IncomeTax VARCHAR(200) PATH '$.IncomeTax', TotalDeduction VARCHAR(200) PATH '$.TotalDeduction', NetSalary VARCHAR(200) PATH '$.NetSalary', Rate_A VARCHAR(200) PATH '$.Rate_A', Period_A VARCHAR(200) PATH '$.Period_A', BasicConsolePay_A VARCHAR(200) PATH '$.BasicConsolePay_A', GradePay_A VARCHAR(200) PATH '$.GradePay_A', DA_A VARCHAR(200) PATH '$.DA_A', HRA_A VARCHAR(200) PATH '$.HRA_A', MedicalAll_A VARCHAR(200) PATH '$.MedicalAll_A', GrossSalary_A VARCHAR(200) PATH '$.GrossSalary_A', ProvidentFund_A VARCHAR(200) PATH '$.ProvidentFund_A', ESI_A VARCHAR(200) PATH '$.ESI_A', Adv_A VARCHAR(200) PATH '$.Adv_A', IncomeTax_A VARCHAR(200) PATH '$.IncomeTax_A', TotalDeduction_A VARCHAR(200) PATH '$.TotalDeduction_A', NetSalary_A VARCHAR(200) PATH '$.NetSalary_A')) x;
  SET Rcode = 1, Rmessage = 'Salary details saved successfully';
END //

-- Action: GET (any value lists). The salary sheet of BranchId for MonthId / YearId.
CREATE OR REPLACE PROCEDURE examptc.GetSalarySliprecordofexecel(
  IN BranchId VARCHAR(20), IN MonthId VARCHAR(20), IN Action VARCHAR(20), IN YearId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.* FROM fee.StaffSalarySheet t WHERE t.BranchId = BranchId AND t.MonthId = MonthId AND t.YearId = YearId ORDER BY t.SrNo;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Stores the salaries of BranchId for MonthId / Session (SalaryDetails, JSON rows) on the model
-- salary sheet (salary.ModelStaffSalary; the staff type is the staff member's own; EmpId is kept
-- when it is a number, as that sheet holds it), replacing those stored before for that month. Rcode 1, or 0 when there is no row.
CREATE OR REPLACE PROCEDURE fee.SalaryStaffDetailsForModel(
  IN SalaryDetails LONGTEXT, IN BranchId INT, IN MonthId INT, IN Session VARCHAR(20), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF JSON_LENGTH(IFNULL(SalaryDetails, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No salary rows';
    LEAVE proc;
  END IF;
  DELETE t FROM salary.ModelStaffSalary t WHERE t.BranchId = BranchId AND t.MonthId = MonthId AND t.Session = IFNULL(Session, '');
  INSERT INTO salary.ModelStaffSalary (BranchId, MonthId, Session, StaffId, NameOfEmployee, LOP, EmpId, Rate, Period, BasicPay, GradePay, DA, HRA, MedicalAll, GrossSalary, ProvidentFund, ESI, CoronaFund, IncomeTax, TotalDeduction, NetSalary, OtherAllownce, Advance, CreatedBy)
  SELECT BranchId, MonthId, IFNULL(Session, ''), IFNULL(ROUND(NULLIF(x.StaffId, '')), 0), x.NameOfEmpDesignation, salary.Amt(x.LWOP), IF(TRIM(x.EmpId) REGEXP '^[0-9]+$', TRIM(x.EmpId), NULL), salary.Amt(x.Rate), salary.Amt(x.Period), salary.Amt(x.BasicConsolePay), salary.Amt(x.GradePay), salary.Amt(x.DA), salary.Amt(x.HRA), salary.Amt(x.MedicalAll), salary.Amt(x.GrossSalary), salary.Amt(x.ProvidentFund), salary.Amt(x.ESI), salary.Amt(x.ContToCoronaFund), salary.Amt(x.IncomeTax), salary.Amt(x.TDeduction), salary.Amt(x.NetSalary), salary.Amt(x.OtherAllowance), salary.Amt(x.Adv), CreatedBy
  FROM JSON_TABLE(SalaryDetails, '$[*]' COLUMNS (StaffId VARCHAR(200) PATH '$.StaffId', NameOfEmpDesignation VARCHAR(200) PATH '$.NameOfEmpDesignation', LWOP VARCHAR(200) PATH '$.LWOP', EmpId VARCHAR(200) PATH '$.EmpId', Rate VARCHAR(200) PATH '$.Rate', Period VARCHAR(200) PATH '$.Period', BasicConsolePay VARCHAR(200) PATH '$.BasicConsolePay', GradePay VARCHAR(200) PATH '$.GradePay', DA VARCHAR(200) PATH '$.DA', HRA VARCHAR(200) PATH '$.HRA', MedicalAll VARCHAR(200) PATH '$.MedicalAll', GrossSalary VARCHAR(200) PATH '$.GrossSalary', ProvidentFund VARCHAR(200) PATH '$.ProvidentFund', ESI VARCHAR(200) PATH '$.ESI', ContToCoronaFund VARCHAR(200) PATH '$.ContToCoronaFund', IncomeTax VARCHAR(200) PATH '$.IncomeTax', TDeduction VARCHAR(200) PATH '$.TDeduction', NetSalary VARCHAR(200) PATH '$.NetSalary', OtherAllowance VARCHAR(200) PATH '$.OtherAllowance', Adv VARCHAR(200) PATH '$.Adv')) x;
  SET Rcode = 1, Rmessage = 'Salary details saved successfully';
END //
DELIMITER ;

