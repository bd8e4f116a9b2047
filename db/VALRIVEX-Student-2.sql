-- VALRIVEX-Student-2: the student procedures of Student.14.cs .. Student.20.cs, StudentAdmission,
-- StudentBranchShift, StudentEnquiry, StudentExamModulewise and StudentMedicalDetails. The student
-- row is dbo.StudentMaster (Common.sql), its list columns the view dbo.StudentDetail
-- (VALRIVEX-Student-1.sql).

-- Guardian relations (the names and mobiles come from Hostel.sql).
ALTER TABLE dbo.StudentMaster
  ADD COLUMN IF NOT EXISTS Guardian1Relation VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS Guardian2Name VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS Guardian2Relation VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS Guardian1Mobile VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS Guardian2Mobile VARCHAR(20) NULL;

-- Houses of a branch.
CREATE TABLE IF NOT EXISTS dbo.HouseMaster (
  HouseId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  HouseName VARCHAR(100) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Requests made for students: Request is the kind (Meal, Transport, Deactivate); RequestFor is
-- what was asked (the Status sent with it); Status is Pending until the request is acted on.
CREATE TABLE IF NOT EXISTS dbo.StudentRequest (
  RequestId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  Request VARCHAR(50) NOT NULL,
  MonthId INT NULL,
  FeeId INT NULL,
  RouteId INT NULL,
  RequestFor VARCHAR(100) NULL,
  Status VARCHAR(50) NOT NULL DEFAULT 'Pending',
  PendingStatus INT NOT NULL DEFAULT 0,
  Attachment VARCHAR(500) NULL,
  Remarks VARCHAR(1000) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ActionDate DATETIME NULL,
  IPAddress VARCHAR(50) NULL
);

-- Remarks given to a student for a month.
CREATE TABLE IF NOT EXISTS dbo.StudentMonthRemark (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  MonthId INT NOT NULL,
  Remarks VARCHAR(1000) NULL
);

-- A student moved from one branch to another.
CREATE TABLE IF NOT EXISTS dbo.StudentBranchShift (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  AdmissionNumber VARCHAR(50) NULL,
  SchoolId INT NULL,
  FromBranchId INT NULL,
  FromClassId INT NULL,
  FromSectionId INT NULL,
  ToBranchId INT NOT NULL,
  ClassId INT NULL,
  SectionId INT NULL,
  FeeGroup VARCHAR(50) NULL,
  RouteId VARCHAR(50) NULL,
  Remarks VARCHAR(500) NULL,
  ShiftBy VARCHAR(50) NULL,
  ShiftDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A student promoted from one branch / class / section to another.
CREATE TABLE IF NOT EXISTS dbo.StudentSessionPromotion (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  BranchFrom INT NULL, ClassFrom INT NULL, SectionFrom INT NULL,
  BranchTo INT NULL, ClassTo INT NULL, SectionTo INT NULL,
  PromotedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Enquiries (and admission forms) of prospective students, and their registration.
CREATE TABLE IF NOT EXISTS dbo.StudentEnquiryMaster (
  StudentEnquiryMasterId INT AUTO_INCREMENT PRIMARY KEY,
  EnquiryMasterCode VARCHAR(50) NULL,
  BranchId INT NOT NULL,
  StudentName VARCHAR(200) NOT NULL,
  FatherName VARCHAR(200) NULL, MotherName VARCHAR(200) NULL,
  DOB DATE NULL, AadharNumber VARCHAR(20) NULL, GenderId INT NOT NULL DEFAULT 0,
  ClassIdEnquiryFor INT NOT NULL DEFAULT 0,
  MobileNo1 VARCHAR(20) NULL, MobileNo2 VARCHAR(20) NULL, LandlineNo VARCHAR(20) NULL,
  EnquiryDate DATE NULL, CategoryId INT NOT NULL DEFAULT 0, SubCategory VARCHAR(100) NULL,
  IsEWS VARCHAR(10) NULL, ReferalBy VARCHAR(200) NULL, ReferalId INT NULL,
  CityId INT NOT NULL DEFAULT 0, Pincode VARCHAR(10) NULL, AddressLine1 VARCHAR(500) NULL, AddressLine2 VARCHAR(500) NULL,
  FatherJob VARCHAR(200) NULL, FatherJobId INT NULL, FatherMaxQualification VARCHAR(200) NULL, FatherMaxQualificationId INT NULL,
  MotherJob VARCHAR(200) NULL, MotherJobId INT NULL, MotherMaxQualification VARCHAR(200) NULL, MotherMaxQualificationId INT NULL,
  FatherAadharNo VARCHAR(20) NULL, MotherAadharNo VARCHAR(20) NULL, FamilyId VARCHAR(50) NULL,
  AnniversaryDate DATE NULL, BankAccountNo VARCHAR(50) NULL,
  CurrentClassId INT NOT NULL DEFAULT 0, CurrentClassName VARCHAR(100) NULL, CurrentSchoolName VARCHAR(200) NULL, CurrentClassPercentage VARCHAR(20) NULL,
  ShiftPreferenceId INT NOT NULL DEFAULT 0, ShiftPreference VARCHAR(50) NULL,
  SpecialTalent VARCHAR(200) NULL, SpecialTalentId INT NULL, SpecialProblem VARCHAR(200) NULL, SpecialProblemId INT NULL,
  EnquiryDescription VARCHAR(1000) NULL, Email VARCHAR(200) NULL,
  FatherAnnualIncome VARCHAR(50) NULL, MotherAnnualIncome VARCHAR(50) NULL, Reference VARCHAR(200) NULL,
  AlreadyStudyingStudent VARCHAR(200) NULL, AlreadyStudyingStudentClass VARCHAR(100) NULL,
  AlreadyStudentYearOfJoining VARCHAR(20) NULL, RelationShipWithAlreadyStudyingStudent VARCHAR(100) NULL,
  IntrestedStudent1 VARCHAR(200) NULL, IntrestedStudent1MobileNo VARCHAR(20) NULL,
  IntrestedStudent2 VARCHAR(200) NULL, IntrestedStudent2MobileNo VARCHAR(20) NULL,
  AdvisorName VARCHAR(200) NULL, ContactedAgain VARCHAR(50) NULL, TotalFee VARCHAR(50) NULL, AdmissionStatusNew VARCHAR(50) NULL,
  FollowUP1 VARCHAR(500) NULL, FollowUP2 VARCHAR(500) NULL, FollowUP3 VARCHAR(500) NULL,
  Session VARCHAR(50) NULL, AdmissionDate DATE NULL, AdmissionNo VARCHAR(50) NULL, EnrollmentNo VARCHAR(50) NULL,
  RegistrationStatus VARCHAR(50) NOT NULL DEFAULT 'Enquiry', RegistrationNo VARCHAR(50) NULL, RegistrationAmount VARCHAR(50) NULL,
  TransactionType VARCHAR(50) NULL, RegistrationRemarks VARCHAR(500) NULL, RegistrationDate DATETIME NULL,
  FeeGroupId INT NULL, StudentId INT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1, InsertedUserID INT NULL, IPAddress VARCHAR(50) NULL,
  InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Answers of students to the questions of an exam module, as the checker marks them.
CREATE TABLE IF NOT EXISTS dbo.StudentModuleAnswer (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ModuleId INT NOT NULL,
  QuestionId INT NOT NULL,
  StudentId INT NOT NULL,
  StudentAnswer TEXT NULL,
  QuestionMark DECIMAL(8,2) NULL,
  CheckerComment VARCHAR(1000) NULL,
  CheckerAnswer TEXT NULL,
  IsChecked TINYINT NOT NULL DEFAULT 0,
  CheckedBy INT NULL,
  CheckedOn DATETIME NULL
);

-- A module whose checking is finished for a student, with the marks it came to.
CREATE TABLE IF NOT EXISTS dbo.StudentModuleResult (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ModuleId INT NOT NULL,
  StudentId INT NOT NULL,
  TotalMarks DECIMAL(10,2) NOT NULL DEFAULT 0,
  FinalizedBy INT NULL,
  FinalizedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL
);

-- Medical records of staff (a student's are on dbo.StudentMaster).
CREATE TABLE IF NOT EXISTS dbo.StaffMedicalDetail (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StaffId INT NOT NULL,
  BranchId INT NOT NULL,
  BloodGroup VARCHAR(10) NULL, Weight VARCHAR(20) NULL, Height VARCHAR(20) NULL,
  SufferingAnyDisease VARCHAR(200) NULL, EyeDisease VARCHAR(200) NULL, AnyTypeAllergy VARCHAR(200) NULL,
  AnyDisability VARCHAR(200) NULL, AnyRemarks VARCHAR(500) NULL,
  CreatedBy VARCHAR(50) NULL, IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Illnesses treated (and medicine given) of students and of staff.
CREATE TABLE IF NOT EXISTS dbo.StudentMedicalHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  BranchId INT NOT NULL,
  TodayDisease VARCHAR(500) NULL,
  Medician VARCHAR(500) NULL,
  CreatedBy VARCHAR(50) NULL, IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.StaffMedicalHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StaffId INT NOT NULL,
  BranchId INT NOT NULL,
  TodayDisease VARCHAR(500) NULL,
  Medician VARCHAR(500) NULL,
  CreatedBy VARCHAR(50) NULL, IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Medicine items (from the stock) given with a student's medical history entry.
CREATE TABLE IF NOT EXISTS dbo.StudentMedicalHistoryItem (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MedHisId INT NOT NULL,
  StudentId INT NOT NULL,
  ItemId INT NOT NULL,
  Qty DECIMAL(10,2) NOT NULL DEFAULT 0
);

-- Stock items (the stock inventory module's; only the name the medical history shows).
CREATE TABLE IF NOT EXISTS stockinventory.AssetMaster (
  AssetId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  AssetName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- The name of a fee month of a branch (fee.FeeMonthMaster), else the calendar month's name.
CREATE OR REPLACE FUNCTION dbo.RequestMonthName(BranchId INT, MonthId INT) RETURNS VARCHAR(20)
  RETURN IFNULL((SELECT m.Months FROM fee.FeeMonthMaster m WHERE m.BranchId = BranchId AND m.MonthValue = MonthId LIMIT 1),
                MONTHNAME(MAKEDATE(2000, 1) + INTERVAL (MonthId - 1) MONTH));

-- A student request with the names the request lists show.
CREATE OR REPLACE VIEW dbo.StudentRequestDetail AS
SELECT r.RequestId, r.BranchId, r.Request, r.StudentId, s.StudentName, c.ClassName, c.ClassName AS ClassMasterName,
  se.SectionName, s.ClassId, s.SectionId, st.StaffName, r.Status, r.RequestFor, r.PendingStatus, r.MonthId,
  dbo.RequestMonthName(r.BranchId, r.MonthId) AS monthvalue, DATE_FORMAT(r.CreatedOn, '%d-%m-%Y') AS Date, r.CreatedOn,
  r.CreatedBy, r.Remarks, r.Attachment, r.RouteId, rm.RouteName, r.FeeId, DATE_FORMAT(r.ActionDate, '%d-%m-%Y') AS ActionDate
FROM dbo.StudentRequest r
JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = r.CreatedBy
LEFT JOIN transport.RouteMaster rm ON rm.RouteId = r.RouteId;

-- An enquiry with the names its lists show.
CREATE OR REPLACE VIEW dbo.StudentEnquiryDetail AS
SELECT e.*, b.BranchName, CASE e.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' WHEN 3 THEN 'Other' END AS Gender,
  c.ClassName AS ClassEnquiryFor, cat.CategoryName, e.CategoryId AS CategoryCode, ci.CityName, st.StateName,
  IFNULL(ci.StateMasterId, 0) AS StateMasterId, co.CountryName, IFNULL(st.CountryMasterId, 0) AS CountryMasterId,
  e.FatherJob AS FatherJobName, e.FatherMaxQualification AS FatherMaxQualName,
  e.FatherMaxQualificationId AS FatherMaxQualCode, e.MotherJob AS MotherJobName,
  e.MotherMaxQualification AS MotherMaxQualName, e.MotherMaxQualificationId AS MotherMaxQualCode,
  e.SpecialTalent AS TalentName, e.SpecialTalentId AS TalentCode, e.SpecialProblem AS ProblemName,
  e.SpecialProblemId AS ProblemCode, e.ReferalId AS ReferalById, e.ReferalBy AS ReferalByName,
  e.BankAccountNo AS ParentsAccountNumber, e.IsActive AS IsAdmissionActive,
  e.AdmissionStatusNew AS AdmissionStatus
FROM dbo.StudentEnquiryMaster e
LEFT JOIN dbo.BranchMaster b ON b.BranchId = e.BranchId
LEFT JOIN dbo.ClassMaster c ON c.ClassId = e.ClassIdEnquiryFor
LEFT JOIN dbo.CategoryMaster cat ON cat.CategoryId = e.CategoryId
LEFT JOIN dbo.CityMaster ci ON ci.CityId = e.CityId
LEFT JOIN dbo.StateMaster st ON st.StateMasterId = ci.StateMasterId
LEFT JOIN dbo.CountryMaster co ON co.CountryMasterId = st.CountryMasterId;

DELIMITER //
-- ===================== Student.14 =====================
-- Action: GET (any value lists). The active students of BranchId / ClassId / SectionId / StudentId
-- (0 = all), with the transport identity-card fields.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter4(
  IN Action VARCHAR(50), IN SchoolId INT, IN ClassId INT, IN SectionId INT, IN BranchId INT, IN StudentId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.*, v.TerminalName AS BoardingPointParents, v.TerminalName AS BoardingPointOffice, NULL AS NOS,
    NULL AS TransportChargesPM, NULL AS IcardstripColour, NULL AS SignatureTransportIncharge, v.BusNo AS RouteNo,
    NULL AS ParentsSignature, v.FatherName AS ParentsName, 'Father' AS RelationWithStudent
  FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = 1
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET (any value lists). The students of SchoolId whose admission number is AdmissionNo
-- (Tables[0]), and every admission number of the school (Tables[1]). Rcode 0 when none matches.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter3DateWisebyAdmissioNo(
  IN Action VARCHAR(50), IN AdmissionNo VARCHAR(50), IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v JOIN dbo.StudentMaster s ON s.StudentMasterId = v.StudentMasterId
  WHERE s.SchoolId = SchoolId AND v.AdmissionNumber = AdmissionNo;
  SELECT s.AdmissionNumber FROM dbo.StudentMaster s
  WHERE s.SchoolId = SchoolId AND IFNULL(s.AdmissionNumber, '') <> '' ORDER BY s.AdmissionNumber;
  IF EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.SchoolId = SchoolId AND s.AdmissionNumber = AdmissionNo) THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'No student with this admission number';
  END IF;
END //

-- Action: GET (any value lists). The active students of BranchId / ClassId / SectionId / StudentId
-- (0 = all) for the sale bill, the father's name shown with the student's.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilterForSaleBill(
  IN Action VARCHAR(50), IN ClassId INT, IN SectionId INT, IN BranchId INT, IN StudentId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentMasterId, CONCAT(v.StudentName, IF(IFNULL(v.FatherName, '') = '', '', CONCAT(' S/O ', v.FatherName))) AS StudentName,
    v.EnrollmentNo, v.Gender, v.GenderId, v.CityName, v.CityId, v.StateName, v.StateMasterId, v.CountryName, v.CountryMasterId,
    v.Pincode, v.DOB, v.AddressLine1, v.AddressLine2, v.MobileNo1, v.MobileNo2, v.LandlineNo, v.FatherName, v.MotherName,
    v.ClassSubjectList, v.ClassMasterName, v.ClassMasterId, v.IsActive, v.HaveAppacces, v.BranchId, v.BranchName, v.SectionName,
    v.SectionId, v.RollNo, v.AdmissionNumber, v.AadharNumber, v.ParentsAccountNumber, v.AnniversaryDate, v.AdmissionDate,
    v.CategoryId, v.CategoryName, v.TransportId, v.TransportName, v.TerminalId, v.TerminalName, v.FatherJobName,
    v.FatherMaxQualificationName, v.MotherJobName, v.MotherMaxQualificationName, v.AdmissionStatus, v.FeeGroupId, v.FeeGroup,
    v.FatherAadharNo, v.MotherAadharNo, v.FamilyIdNo, v.ACID, v.HouseName, v.ImagePath, v.StudentType, v.SRNNo, v.SubCategory, v.AppDownload
  FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND v.IsActive = 1
  ORDER BY v.ClassId, v.SectionId, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The subjects of ClassId in BranchId, to assign tools to.
CREATE OR REPLACE PROCEDURE reportcard.GetClassWiseSubjectForToolAssignment(
  IN BranchId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT cs.ClassSubjectId, cs.SubjectId, sm.SubjectName
  FROM dbo.ClassSubject cs JOIN dbo.SubjectMaster sm ON sm.SubjectId = cs.SubjectId
  WHERE cs.BranchId = BranchId AND cs.ClassId = ClassId AND cs.IsActive = 1
  ORDER BY sm.SubjectName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== Student.15 =====================
-- The student of BranchId and ClassId whose admission number is AdmissionNumber, with its website
-- admission form (OnlineWebId, 0 when none). Rcode 0 when there is none.
CREATE OR REPLACE PROCEDURE dbo.GetStudentByAdmissionnoandClassid(
  IN ClassId INT, IN AdmissionNumber VARCHAR(50), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.DOB, v.FatherName, v.MotherName, v.ClassName, v.ClassId, v.SectionName, v.SectionId, v.RollNo,
    IFNULL((SELECT MAX(o.OnlineWebId) FROM dbo.OnlineAdmission o WHERE o.StudentId = v.StudentId), 0) AS OnlineWebId
  FROM dbo.StudentDetail v
  WHERE v.BranchId = BranchId AND v.ClassId = ClassId AND v.AdmissionNumber = AdmissionNumber;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Success';
  ELSE SET Rcode = 0, Rmessage = 'Student not found'; END IF;
END //

-- The active students of a class / section with their subjects (compulsory, optional,
-- additional) and remarks.
CREATE OR REPLACE PROCEDURE dbo.GetStudentSubjectListwithDetails(
  IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.FatherName, v.MotherName, v.ClassMasterName, v.SectionName, v.RollNo, v.AdmissionNumber, v.Remarks,
    GROUP_CONCAT(IF(a.IsCompulsory = 1, sm.SubjectName, NULL) ORDER BY sm.SubjectName SEPARATOR ', ') AS CompulsorySubject,
    GROUP_CONCAT(IF(a.IsOptional = 1, sm.SubjectName, NULL) ORDER BY sm.SubjectName SEPARATOR ', ') AS OptionalSubject,
    GROUP_CONCAT(IF(a.IsAdditional = 1, sm.SubjectName, NULL) ORDER BY sm.SubjectName SEPARATOR ', ') AS AdditionalSubject
  FROM dbo.StudentDetail v
  LEFT JOIN dbo.StudentSubjectAssignment a ON a.StudentId = v.StudentMasterId
  LEFT JOIN dbo.SubjectMaster sm ON sm.SubjectId = a.SubjectId
  WHERE v.IsActive = 1 AND v.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
  GROUP BY v.StudentId, v.StudentName, v.FatherName, v.MotherName, v.ClassMasterName, v.SectionName, v.RollNo, v.AdmissionNumber, v.Remarks
  ORDER BY v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: GET the photos of StudentId; GETALL those of the active students of ClassId / SectionId
-- (0 = all) of BranchId; UPDATE sets the photos of StudentId (a photo not sent stays) and returns
-- it. Rcode 0 when the student is not of the branch.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStudentNewImage(
  IN Action VARCHAR(50), IN BranchId INT, INOUT StudentId INT, IN FatherImage VARCHAR(500), IN MotherImage VARCHAR(500),
  IN GuardianImage1 VARCHAR(500), IN GuardianImage2 VARCHAR(500), IN ImagePath VARCHAR(500), IN ClassId INT, IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF Action <> 'GETALL' AND NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
    SELECT s.StudentMasterId AS StudentId FROM dbo.StudentMaster s WHERE 1 = 0;
    LEAVE proc;
  END IF;
  IF Action = 'UPDATE' THEN
    UPDATE dbo.StudentMaster s SET s.ImagePath = IFNULL(ImagePath, s.ImagePath), s.FatherImage = IFNULL(FatherImage, s.FatherImage),
      s.MotherImage = IFNULL(MotherImage, s.MotherImage), s.GuardianImage1 = IFNULL(GuardianImage1, s.GuardianImage1),
      s.GuardianImage2 = IFNULL(GuardianImage2, s.GuardianImage2), s.UpdatedOn = NOW()
    WHERE s.StudentMasterId = StudentId;
    SET Rmessage = 'Images updated successfully';
  ELSE
    SET Rmessage = 'Success';
  END IF;
  SET Rcode = 1;
  SELECT s.StudentMasterId AS StudentId, s.BranchId, s.ImagePath, s.FatherImage, s.MotherImage, s.GuardianImage1, s.GuardianImage2,
    s.StudentName, s.AdmissionNumber
  FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId
    AND IF(Action = 'GETALL', s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId),
           s.StudentMasterId = StudentId)
  ORDER BY s.StudentName;
END //

-- Action: GET lists the active students of ClassId / SectionId (0 = all) of BranchId; SEARCH those
-- whose name, admission number or mobile contains SearchValue; GETDETAIL the student StudentId;
-- UPDATE sets the photos, names, guardians and mobiles of StudentId (a value not sent stays) and
-- returns it. Rcode 0 when the student of GETDETAIL / UPDATE is not of the branch.
CREATE OR REPLACE PROCEDURE dbo.SP_UpdateStudentNewImagewithGuadianinformation(
  IN Action VARCHAR(50), IN BranchId INT, IN SearchValue VARCHAR(200), IN ClassId INT, IN SectionId INT, INOUT StudentId INT,
  IN FatherImage VARCHAR(500), IN MotherImage VARCHAR(500), IN GuardianImage1 VARCHAR(500), IN GuardianImage2 VARCHAR(500),
  IN ImagePath VARCHAR(500), IN Guardian1Name VARCHAR(200), IN Guardian1Relation VARCHAR(100), IN Guardian1Mobile VARCHAR(20),
  IN Guardian2Name VARCHAR(200), IN Guardian2Relation VARCHAR(100), IN Guardian2Mobile VARCHAR(20), IN StudentName VARCHAR(200),
  IN FatherName VARCHAR(200), IN MotherName VARCHAR(200), IN FatherMob VARCHAR(20), IN MotherMob VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('GETDETAIL', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.StudentMaster s SET s.ImagePath = IFNULL(ImagePath, s.ImagePath), s.FatherImage = IFNULL(FatherImage, s.FatherImage),
      s.MotherImage = IFNULL(MotherImage, s.MotherImage), s.GuardianImage1 = IFNULL(GuardianImage1, s.GuardianImage1),
      s.GuardianImage2 = IFNULL(GuardianImage2, s.GuardianImage2), s.Guardian1Name = IFNULL(Guardian1Name, s.Guardian1Name),
      s.Guardian1Relation = IFNULL(Guardian1Relation, s.Guardian1Relation), s.Guardian1Mobile = IFNULL(Guardian1Mobile, s.Guardian1Mobile),
      s.Guardian2Name = IFNULL(Guardian2Name, s.Guardian2Name), s.Guardian2Relation = IFNULL(Guardian2Relation, s.Guardian2Relation),
      s.Guardian2Mobile = IFNULL(Guardian2Mobile, s.Guardian2Mobile), s.StudentName = IFNULL(NULLIF(StudentName, ''), s.StudentName),
      s.FatherName = IFNULL(FatherName, s.FatherName), s.MotherName = IFNULL(MotherName, s.MotherName),
      s.MobileNo1 = IFNULL(FatherMob, s.MobileNo1), s.MobileNo2 = IFNULL(MotherMob, s.MobileNo2), s.UpdatedOn = NOW()
    WHERE s.StudentMasterId = StudentId;
    SET Rmessage = 'Student updated successfully';
  END IF;
  SELECT s.StudentMasterId AS StudentId, s.BranchId, s.ImagePath, s.FatherImage, s.MotherImage, s.GuardianImage1, s.GuardianImage2,
    s.StudentName, s.AdmissionNumber, s.Guardian1Name, s.Guardian1Relation, s.Guardian1Mobile, s.Guardian2Name, s.Guardian2Relation,
    s.Guardian2Mobile, s.ClassId, s.SectionId, c.ClassName, se.SectionName, s.FatherName, s.MotherName, s.RollNo, s.DOB,
    s.MobileNo1, s.MobileNo2, s.AddressLine1, s.AddressLine2
  FROM dbo.StudentMaster s
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
  WHERE Rcode = 1 AND s.BranchId = BranchId
    AND CASE WHEN Action IN ('GETDETAIL', 'UPDATE') THEN s.StudentMasterId = StudentId
             WHEN Action = 'SEARCH' THEN s.IsActive = 1 AND (s.StudentName LIKE CONCAT('%', SearchValue, '%')
               OR s.AdmissionNumber LIKE CONCAT('%', SearchValue, '%') OR s.MobileNo1 LIKE CONCAT('%', SearchValue, '%'))
             ELSE s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId) END
  ORDER BY s.StudentName;
END //

-- ===================== Student.16 =====================
-- Action: GET (any value lists). The students (active or not) of BranchId / ClassId / SectionId /
-- StudentId (0 = all), admitted between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter1Scholar(
  IN Action VARCHAR(50), IN ClassId INT, IN SectionId INT, IN BranchId INT, IN SchoolId INT, IN StudentId INT,
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND (FromDate IS NULL OR v.AdmissionDate >= FromDate)
    AND (ToDate IS NULL OR v.AdmissionDate <= ToDate)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The deactivation requests of BranchId whose PendingStatus is Action (0 pending, 1 done).
CREATE OR REPLACE PROCEDURE dbo.getDeactiveStudentRequest(IN Action VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.StudentId, r.StudentName, r.ClassMasterName, r.SectionName, r.StaffName, r.Remarks, r.PendingStatus
  FROM dbo.StudentRequestDetail r
  WHERE r.BranchId = BranchId AND r.Request = 'Deactivate' AND r.PendingStatus = IFNULL(NULLIF(Action, ''), 0) + 0
  ORDER BY r.CreatedOn DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Deactivates StudentId and marks its pending deactivation requests done. Rcode 0 when there is no
-- such active student.
CREATE OR REPLACE PROCEDURE dbo.DeactiveStudent(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.StudentMaster s SET s.IsActive = 0, s.DeActiveStatus = 'Deactivated', s.DeactivatedDateTime = NOW(),
    s.DeActiveRemarks = IFNULL((SELECT r.Remarks FROM dbo.StudentRequest r WHERE r.StudentId = s.StudentMasterId
      AND r.Request = 'Deactivate' AND r.PendingStatus = 0 ORDER BY r.RequestId DESC LIMIT 1), s.DeActiveRemarks)
  WHERE s.StudentMasterId = StudentId AND s.IsActive = 1;
  IF ROW_COUNT() > 0 THEN
    UPDATE dbo.StudentRequest r SET r.PendingStatus = 1, r.Status = 'Approved', r.ActionDate = NOW()
    WHERE r.StudentId = StudentId AND r.Request = 'Deactivate' AND r.PendingStatus = 0;
    SET Rcode = 1, Rmessage = 'Student deactivated successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'No active student with this id';
  END IF;
END //

-- Action: ADMISSIONNO (or any value but STUDENTID) finds the student of BranchId by admission
-- number Admission; STUDENTID by StudentId. Rcode 1, or 0 when there is none.
CREATE OR REPLACE PROCEDURE dbo.GetStudentDetailsByAdmissionNo(
  IN Action VARCHAR(50), IN BranchId INT, IN Admission VARCHAR(50), IN StudentId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.BranchId, s.ImagePath, s.FatherImage, s.MotherImage, s.GuardianImage1, s.GuardianImage2,
    s.StudentName, s.AdmissionNumber, s.Guardian1Name, s.Guardian1Relation, s.Guardian1Mobile, s.Guardian2Name, s.Guardian2Relation,
    s.Guardian2Mobile, s.ClassId, s.SectionId, c.ClassName, se.SectionName, s.FatherName, s.MotherName, s.RollNo, s.DOB,
    s.MobileNo1, s.MobileNo2, s.AddressLine1, s.AddressLine2
  FROM dbo.StudentMaster s
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
  WHERE s.BranchId = BranchId
    AND IF(Action = 'STUDENTID', s.StudentMasterId = StudentId, s.AdmissionNumber = Admission);
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Success';
  ELSE SET Rcode = 0, Rmessage = 'Student not found'; END IF;
END //

-- Leaving-certificate copy: the student (Tables[0], with its deactivation date) and its subjects
-- (Tables[1]; those of its class when none is assigned). Rcode 0 when not of the branch.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentDetailForSLCCopy(IN BranchId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.*, v.DeactivatedDateTime AS DeactivateDate, v.RegistrationNox AS RegistrationXI
  FROM dbo.StudentDetail v WHERE v.BranchId = BranchId AND v.StudentMasterId = StudentId;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Success';
  ELSE SET Rcode = 0, Rmessage = 'Student not found'; END IF;
  IF EXISTS (SELECT 1 FROM dbo.StudentSubjectAssignment a WHERE a.StudentId = StudentId) THEN
    SELECT sm.SubjectId, sm.SubjectName FROM dbo.StudentSubjectAssignment a JOIN dbo.SubjectMaster sm ON sm.SubjectId = a.SubjectId
    WHERE a.StudentId = StudentId ORDER BY sm.SubjectName;
  ELSE
    SELECT sm.SubjectId, sm.SubjectName FROM dbo.ClassSubject cs
    JOIN dbo.StudentMaster s ON s.ClassId = cs.ClassId AND s.StudentMasterId = StudentId AND s.BranchId = BranchId
    JOIN dbo.SubjectMaster sm ON sm.SubjectId = cs.SubjectId
    WHERE cs.IsActive = 1 ORDER BY sm.SubjectName;
  END IF;
END //

-- Records the deactivation requests in DeactivateStudent (JSON rows StudentId, Remarks,
-- PendingStatus, BranchId, CreatedBy, Request). Rcode 1 with the count, 0 when no row names a
-- student of its branch.
CREATE OR REPLACE PROCEDURE dbo.DeactiveStudentRequest(IN DeactivateStudent LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT;
  INSERT INTO dbo.StudentRequest (BranchId, StudentId, Request, RequestFor, Remarks, PendingStatus, CreatedBy)
  SELECT x.BranchId, x.StudentId, 'Deactivate', IFNULL(NULLIF(x.Request, ''), 'Deactivate'), x.Remarks,
    IFNULL(NULLIF(x.PendingStatus, ''), 0) + 0, NULLIF(x.CreatedBy, '') + 0
  FROM JSON_TABLE(IFNULL(DeactivateStudent, '[]'), '$[*]' COLUMNS (
    StudentId INT PATH '$.StudentId', Remarks VARCHAR(1000) PATH '$.Remarks', PendingStatus VARCHAR(10) PATH '$.PendingStatus',
    BranchId INT PATH '$.BranchId', CreatedBy VARCHAR(20) PATH '$.CreatedBy', Request VARCHAR(100) PATH '$.Request')) x
  JOIN dbo.StudentMaster s ON s.StudentMasterId = x.StudentId AND s.BranchId = x.BranchId;
  SET vCount = ROW_COUNT();
  IF vCount > 0 THEN SET Rcode = 1, Rmessage = CONCAT(vCount, ' requests saved');
  ELSE SET Rcode = 0, Rmessage = 'No student of the branch in the list'; END IF;
END //
