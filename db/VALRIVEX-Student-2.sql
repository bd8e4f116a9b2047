-- VALRIVEX-Student-2: the student procedures of the Student.*.cs pieces SaleBillAndAdmissionNoLists,
-- PhotosAndGuardians, ScholarListAndDeactivation, MessAndTransportRequests,
-- RequestApprovalAndClassLists, SiblingSaveAndBranchShift, ShiftHousesAndSOLROTIASave; StudentAdmission,
-- StudentBranchShift, StudentEnquiry, StudentExamModulewise and StudentMedicalDetails. The student
-- row is dbo.StudentMaster (Common.sql), its list columns the view dbo.StudentDetail
-- (VALRIVEX-Student-1.sql).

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

-- A module whose checking is finished for a student, with the marks it came to (the answers and
-- the checker's marks are dbo.StudentAnswer, db/VALRIVEX-Exam.sql).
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

-- Illnesses treated (and medicine given: ItemId a dbo.AssetName of StockInventory.sql) of students and of staff.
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
  e.FatherMaxQualificationId AS FatherMaxQualCode, e.MotherMaxQualificationId AS MotherMaxQualCode,
  e.SpecialTalentId AS TalentCode, e.SpecialProblem AS ProblemName, e.ReferalId AS ReferalById, e.ReferalBy AS ReferalByName,
  e.IsActive AS IsAdmissionActive, e.IsRegistration AS RegistrationStatus
FROM dbo.StudentEnquiryMaster e
LEFT JOIN dbo.BranchMaster b ON b.BranchId = e.BranchId
LEFT JOIN dbo.ClassMaster c ON c.ClassId = e.ClassIdEnquiryFor
LEFT JOIN dbo.CategoryMaster cat ON cat.CategoryId = e.CategoryId
LEFT JOIN dbo.CityMaster ci ON ci.CityId = e.CityId
LEFT JOIN dbo.StateMaster st ON st.StateMasterId = ci.StateMasterId
LEFT JOIN dbo.CountryMaster co ON co.CountryMasterId = st.CountryMasterId;

DELIMITER //
-- ===================== Student.SaleBillAndAdmissionNoLists =====================
-- Action: GET (any value lists). The active students of BranchId / ClassId / SectionId / StudentId
-- (0 = all), with the transport identity-card fields.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilter4(
  IN Action VARCHAR(50), IN SchoolId INT, IN ClassId INT, IN SectionId INT, IN BranchId INT, IN StudentId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.*, v.TerminalName AS BoardingPointParents, v.TerminalName AS BoardingPointOffice, NULL AS NOS,
    tm.FeeAmount AS TransportChargesPM, NULL AS IcardstripColour, NULL AS SignatureTransportIncharge, v.BusNo AS RouteNo,
    NULL AS ParentsSignature, v.FatherName AS ParentsName, 'Father' AS RelationWithStudent
  FROM dbo.StudentDetail v
  LEFT JOIN transport.TerminalMaster tm ON tm.TerminalId = v.TerminalId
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
  FROM dbo.ClassSubjectMaster cs JOIN dbo.SubjectMaster sm ON sm.SubjectId = cs.SubjectId
  WHERE sm.BranchId = BranchId AND cs.ClassId = ClassId AND cs.IsActive = 1
  ORDER BY sm.SubjectName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== Student.PhotosAndGuardians =====================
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

-- ===================== Student.ScholarListAndDeactivation =====================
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
    SELECT sm.SubjectId, sm.SubjectName FROM dbo.ClassSubjectMaster cs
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

-- ===================== Student.MessAndTransportRequests =====================
-- Action: INSERT records a meal request (RequestFor = Status) of each student of StudentList for
-- each month of MonthList (JSON rows StudentId / MonthId) and lists the branch's meal requests;
-- GET lists them; GETFORSTAFF lists those made by CreatedBy. Rcode 0 when INSERT has no student,
-- no month, or a student not of the branch.
CREATE OR REPLACE PROCEDURE fee.AddGetRequestMeal23Feb2024(
  IN Action VARCHAR(50), IN BranchId INT, IN StudentList LONGTEXT, IN MonthList LONGTEXT, IN CreatedBy INT, IN feeid INT,
  IN Status VARCHAR(100), IN Attachment VARCHAR(500), IN IPAddress VARCHAR(50), IN Remarks VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentRequestSave('Meal', Action, BranchId, StudentList, MonthList, CreatedBy, feeid, NULL, Status, Attachment, IPAddress, Remarks, Rcode, Rmessage);
  SELECT r.StudentId, r.StudentName, r.ClassName, r.SectionName, r.StaffName, r.Date, r.Status, r.monthvalue, r.Attachment, r.Remarks
  FROM dbo.StudentRequestDetail r
  WHERE r.BranchId = BranchId AND r.Request = 'Meal' AND (Action <> 'GETFORSTAFF' OR r.CreatedBy = CreatedBy)
  ORDER BY r.CreatedOn DESC, r.StudentName, r.MonthId;
END //

-- Action: INSERT records a transport request (route RouteId, RequestFor = Status) of each student of
-- StudentList for each month of MonthList and lists the branch's transport requests; GET lists
-- them; GETFORSTAFF lists those made by CreatedBy. Rcode 0 as for meal requests.
CREATE OR REPLACE PROCEDURE fee.AddGetRequestTransport2(
  IN Action VARCHAR(50), IN BranchId INT, IN StudentList LONGTEXT, IN MonthList LONGTEXT, IN CreatedBy INT, IN RouteId INT,
  IN Status VARCHAR(100), IN Attachment VARCHAR(500), IN IPAddress VARCHAR(50), IN Remarks VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentRequestSave('Transport', Action, BranchId, StudentList, MonthList, CreatedBy, NULL, RouteId, Status, Attachment, IPAddress, Remarks, Rcode, Rmessage);
  SELECT r.StudentId, r.StudentName, r.ClassName, r.SectionName, r.StaffName, r.Date, r.Status, r.monthvalue, r.Remarks, r.RouteName, r.Attachment
  FROM dbo.StudentRequestDetail r
  WHERE r.BranchId = BranchId AND r.Request = 'Transport' AND (Action <> 'GETFORSTAFF' OR r.CreatedBy = CreatedBy)
  ORDER BY r.CreatedOn DESC, r.StudentName, r.MonthId;
END //

-- For the meal / transport requests: INSERT stores one request a student and month.
CREATE OR REPLACE PROCEDURE dbo.StudentRequestSave(
  IN vRequest VARCHAR(50), IN Action VARCHAR(50), IN BranchId INT, IN StudentList LONGTEXT, IN MonthList LONGTEXT, IN CreatedBy INT,
  IN FeeId INT, IN RouteId INT, IN Status VARCHAR(100), IN Attachment VARCHAR(500), IN IPAddress VARCHAR(50), IN Remarks VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action <> 'INSERT' THEN LEAVE proc; END IF;
  DROP TEMPORARY TABLE IF EXISTS RequestStudent;
  CREATE TEMPORARY TABLE RequestStudent AS
  SELECT x.StudentId, s.StudentMasterId FROM JSON_TABLE(IFNULL(StudentList, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) x
  LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = x.StudentId AND s.BranchId = BranchId;
  IF NOT EXISTS (SELECT 1 FROM RequestStudent) OR JSON_LENGTH(IFNULL(MonthList, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'Choose the students and the months';
  ELSEIF EXISTS (SELECT 1 FROM RequestStudent t WHERE t.StudentMasterId IS NULL) THEN
    SET Rcode = 0, Rmessage = 'A student is not of the branch';
  ELSE
    INSERT INTO dbo.StudentRequest (BranchId, StudentId, Request, MonthId, FeeId, RouteId, RequestFor, Attachment, Remarks, CreatedBy, IPAddress)
    SELECT BranchId, t.StudentId, vRequest, m.MonthId, FeeId, RouteId, Status, Attachment, Remarks, CreatedBy, IPAddress
    FROM RequestStudent t CROSS JOIN JSON_TABLE(MonthList, '$[*]' COLUMNS (MonthId INT PATH '$.MonthId')) m;
    SET Rmessage = CONCAT(ROW_COUNT(), ' requests saved');
  END IF;
  DROP TEMPORARY TABLE IF EXISTS RequestStudent;
END //

-- Action: GET (any value lists). The active students of BranchId / ClassId / SectionId / StudentId
-- (0 = all) who eat in a mess.
CREATE OR REPLACE PROCEDURE mess.SP_GETStudentListForMess(
  IN Action VARCHAR(50), IN ClassId INT, IN SectionId INT, IN BranchId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v
  WHERE v.IsActive = 1 AND v.BranchId = BranchId
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
    AND EXISTS (SELECT 1 FROM mess.StudentMess sm WHERE sm.StudentId = v.StudentMasterId AND sm.IsActive = 1)
  ORDER BY v.ClassId, v.SectionId, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The active students of each mess of BranchId (MessId 0 = all): total, boys and girls.
CREATE OR REPLACE PROCEDURE mess.GETStudentStrenth(IN BranchId INT, IN MessId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT m.MessId, m.MessName, COUNT(s.StudentMasterId) AS Total,
    SUM(IFNULL(s.GenderId, 0) = 1) AS Male, SUM(IFNULL(s.GenderId, 0) = 2) AS Female
  FROM mess.MessMaster m
  LEFT JOIN mess.StudentMess sm ON sm.MessId = m.MessId AND sm.IsActive = 1
  LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = sm.StudentId AND s.IsActive = 1
  WHERE m.BranchId = BranchId AND (IFNULL(MessId, 0) = 0 OR m.MessId = MessId)
  GROUP BY m.MessId, m.MessName ORDER BY m.MessName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Every meal and transport request of BranchId, newest first.
CREATE OR REPLACE PROCEDURE dbo.getRequestAll(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.Request, r.StudentId, r.StudentName, r.ClassMasterName, r.SectionName, r.StaffName, r.Status, r.monthvalue AS Monthvalue,
    r.Date, r.Remarks, r.RouteName, r.Attachment
  FROM dbo.StudentRequestDetail r
  WHERE r.BranchId = BranchId AND r.Request IN ('Meal', 'Transport')
  ORDER BY r.CreatedOn DESC, r.RequestId DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: MEAL or TRANSPORT lists those requests (any other value both) of BranchId / ClassId /
-- SectionId (0 = all) made between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.getStudentRequestWithDatewise(
  IN Action VARCHAR(50), IN BranchId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), IN ClassId INT, IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.Request, r.StudentId, r.StudentName, r.ClassMasterName, r.SectionName, r.StaffName, r.Status, r.monthvalue AS Monthvalue,
    r.Date, r.Remarks, r.RouteName, r.Attachment, r.RequestFor, r.ActionDate
  FROM dbo.StudentRequestDetail r
  WHERE r.BranchId = BranchId AND r.Request IN ('Meal', 'Transport')
    AND (Action NOT IN ('MEAL', 'TRANSPORT') OR r.Request = Action)
    AND (IFNULL(ClassId, 0) = 0 OR r.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR r.SectionId = SectionId)
    AND (FromDate IS NULL OR DATE(r.CreatedOn) >= FromDate) AND (ToDate IS NULL OR DATE(r.CreatedOn) <= ToDate)
  ORDER BY r.CreatedOn DESC, r.RequestId DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== Student.RequestApprovalAndClassLists =====================
-- Sets the status of the pending Request (Meal / Transport) of StudentId for the month MonthValue
-- (its name as the lists show it, or its number) to Action (e.g. Approved, Rejected). Rcode 0 when
-- there is no such pending request.
CREATE OR REPLACE PROCEDURE fee.UpdateStudentRequest(
  IN BranchId INT, IN StudentId INT, IN Action VARCHAR(50), IN Request VARCHAR(50), IN MonthValue VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.StudentRequest r SET r.Status = Action, r.PendingStatus = 1, r.ActionDate = NOW()
  WHERE r.BranchId = BranchId AND r.StudentId = StudentId AND r.Request = Request AND r.Status = 'Pending'
    AND (CAST(r.MonthId AS CHAR) = MonthValue OR dbo.RequestMonthName(r.BranchId, r.MonthId) = MonthValue);
  IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = CONCAT('Request ', Action);
  ELSE SET Rcode = 0, Rmessage = 'No pending request found'; END IF;
END //

-- The meal and transport requests of BranchId whose status is Action (Pending, Approved, ...).
CREATE OR REPLACE PROCEDURE dbo.getRequestActionwise(IN Action VARCHAR(50), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.Request, r.StudentId, r.StudentName, r.ClassMasterName, r.SectionName, r.StaffName, r.Status, r.monthvalue AS Monthvalue,
    r.Date, r.Remarks, r.RouteName, r.Attachment, r.RequestFor, r.ActionDate
  FROM dbo.StudentRequestDetail r
  WHERE r.BranchId = BranchId AND r.Request IN ('Meal', 'Transport') AND r.Status = Action
  ORDER BY r.CreatedOn DESC, r.RequestId DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The active students of a class / section with their subjects and their remarks of MonthId.
CREATE OR REPLACE PROCEDURE dbo.GetStudentSubjectListwithRemarks(
  IN BranchId INT, IN ClassId INT, IN SectionId INT, IN MonthId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.FatherName, v.MotherName, v.ClassMasterName, v.SectionName, v.RollNo, v.AdmissionNumber,
    (SELECT mr.Remarks FROM dbo.StudentMonthRemark mr WHERE mr.StudentId = v.StudentId AND mr.MonthId = MonthId ORDER BY mr.Id DESC LIMIT 1) AS Remarks,
    GROUP_CONCAT(IF(a.IsCompulsory = 1, sm.SubjectName, NULL) ORDER BY sm.SubjectName SEPARATOR ', ') AS CompulsorySubject,
    GROUP_CONCAT(IF(a.IsOptional = 1, sm.SubjectName, NULL) ORDER BY sm.SubjectName SEPARATOR ', ') AS OptionalSubject,
    GROUP_CONCAT(IF(a.IsAdditional = 1, sm.SubjectName, NULL) ORDER BY sm.SubjectName SEPARATOR ', ') AS AdditionalSubject
  FROM dbo.StudentDetail v
  LEFT JOIN dbo.StudentSubjectAssignment a ON a.StudentId = v.StudentMasterId
  LEFT JOIN dbo.SubjectMaster sm ON sm.SubjectId = a.SubjectId
  WHERE v.IsActive = 1 AND v.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId)
    AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
  GROUP BY v.StudentId, v.StudentName, v.FatherName, v.MotherName, v.ClassMasterName, v.SectionName, v.RollNo, v.AdmissionNumber
  ORDER BY v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The active students of the classes in ClassIdList (JSON rows ClassId), for export.
CREATE OR REPLACE PROCEDURE dbo.GetStudentDetailsJalriTorByClassId(IN ClassIdList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.AdmissionNumber, v.StudentName, v.ClassName, v.SectionName, v.RollNo, v.Gender, v.DOB, v.FatherName,
    v.MotherName, v.MobileNo1, v.MobileNo2, v.AddressLine1, v.CityName, v.AadharNumber, v.CategoryName, v.AdmissionDate, v.BranchName
  FROM dbo.StudentDetail v
  WHERE v.IsActive = 1 AND v.ClassId IN (SELECT x.ClassId FROM JSON_TABLE(IFNULL(ClassIdList, '[]'), '$[*]' COLUMNS (ClassId INT PATH '$.ClassId')) x)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The students of the class / section pairs in Class_SectionIdList (JSON rows ClassId, SectionId,
-- Row; SectionId 0 = whole class) whose IsActive is Active and AdmissionStatus AdmStatus (empty =
-- any). ColNames lists the columns wanted (comma-separated); the others come back empty.
CREATE OR REPLACE PROCEDURE dbo.GetStudentDetailsJalriTorByClassId2(
  IN Class_SectionIdList LONGTEXT, IN Active INT, IN AdmStatus VARCHAR(50), IN ColNames VARCHAR(4000), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentSelectedColumns(ColNames, 'CS', Class_SectionIdList, NULL, NULL, NULL, NULL, Active, AdmStatus);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The selected columns (comma-separated names in Cols) of the students that the filters name:
-- Mode CS: the class / section pairs of ClassSectionList, Active, AdmStatus; Mode SEL: the
-- comma-separated lists of schools, classes, sections, branches, active states and admission states.
CREATE OR REPLACE PROCEDURE dbo.StudentSelectedColumns(
  IN Cols VARCHAR(4000), IN Mode VARCHAR(10), IN ClassSectionList LONGTEXT, IN Schools VARCHAR(4000), IN Classes VARCHAR(4000),
  IN Sections VARCHAR(4000), IN Branches VARCHAR(4000), IN Actives VARCHAR(100), IN AdmStatuses VARCHAR(4000))
BEGIN
  DECLARE c VARCHAR(4000) DEFAULT REPLACE(IFNULL(Cols, ''), ' ', '');
  SELECT v.StudentId,
    IF(FIND_IN_SET('StudentName', c), v.StudentName, NULL) AS StudentName,
    IF(FIND_IN_SET('AdmissionNumber', c) OR FIND_IN_SET('AdmissionNo', c), v.AdmissionNumber, NULL) AS AdmissionNumber,
    IF(FIND_IN_SET('EnrollmentNo', c), v.EnrollmentNo, NULL) AS EnrollmentNo,
    IF(FIND_IN_SET('ClassName', c), v.ClassName, NULL) AS ClassName,
    IF(FIND_IN_SET('SectionName', c), v.SectionName, NULL) AS SectionName,
    IF(FIND_IN_SET('RollNo', c), v.RollNo, NULL) AS RollNo,
    IF(FIND_IN_SET('Gender', c), v.Gender, NULL) AS Gender,
    IF(FIND_IN_SET('DOB', c), DATE_FORMAT(v.DOB, '%d-%m-%Y'), NULL) AS DOB,
    IF(FIND_IN_SET('FatherName', c), v.FatherName, NULL) AS FatherName,
    IF(FIND_IN_SET('MotherName', c), v.MotherName, NULL) AS MotherName,
    IF(FIND_IN_SET('MobileNo1', c), v.MobileNo1, NULL) AS MobileNo1,
    IF(FIND_IN_SET('MobileNo2', c), v.MobileNo2, NULL) AS MobileNo2,
    IF(FIND_IN_SET('AddressLine1', c), v.AddressLine1, NULL) AS AddressLine1,
    IF(FIND_IN_SET('CityName', c), v.CityName, NULL) AS CityName,
    IF(FIND_IN_SET('AadharNumber', c), v.AadharNumber, NULL) AS AadharNumber,
    IF(FIND_IN_SET('CategoryName', c), v.CategoryName, NULL) AS CategoryName,
    IF(FIND_IN_SET('AdmissionDate', c), DATE_FORMAT(v.AdmissionDate, '%d-%m-%Y'), NULL) AS AdmissionDate,
    IF(FIND_IN_SET('AdmissionStatus', c), v.AdmissionStatus, NULL) AS AdmissionStatus,
    IF(FIND_IN_SET('BloodGroup', c), v.BloodGroup, NULL) AS BloodGroup,
    IF(FIND_IN_SET('HouseName', c), v.HouseName, NULL) AS HouseName,
    IF(FIND_IN_SET('SRNNo', c), v.SRNNo, NULL) AS SRNNo,
    IF(FIND_IN_SET('BranchName', c), v.BranchName, NULL) AS BranchName
  FROM dbo.StudentDetail v JOIN dbo.StudentMaster s ON s.StudentMasterId = v.StudentMasterId
  WHERE IF(Mode = 'CS',
      EXISTS (SELECT 1 FROM JSON_TABLE(IFNULL(ClassSectionList, '[]'), '$[*]' COLUMNS (ClassId INT PATH '$.ClassId', SectionId INT PATH '$.SectionId')) x
              WHERE x.ClassId = v.ClassId AND (IFNULL(x.SectionId, 0) = 0 OR x.SectionId = v.SectionId))
        AND v.IsActive = IFNULL(Actives, 1) AND (IFNULL(AdmStatuses, '') = '' OR v.AdmissionStatus = AdmStatuses),
      (IFNULL(Schools, '') = '' OR FIND_IN_SET(s.SchoolId, Schools)) AND (IFNULL(Classes, '') = '' OR FIND_IN_SET(v.ClassId, Classes))
        AND (IFNULL(Sections, '') = '' OR FIND_IN_SET(v.SectionId, Sections)) AND (IFNULL(Branches, '') = '' OR FIND_IN_SET(v.BranchId, Branches))
        AND (IFNULL(Actives, '') = '' OR FIND_IN_SET(v.IsActive, Actives))
        AND (IFNULL(AdmStatuses, '') = '' OR FIND_IN_SET(v.AdmissionStatus, AdmStatuses)))
  ORDER BY v.BranchId, v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
END //

-- The class / section pairs of the branches of SchoolId.
CREATE OR REPLACE PROCEDURE ralvinex.GetAllClassSchoolWise(IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.ClassId, se.SectionId, c.ClassName, se.SectionName
  FROM dbo.ClassMaster c JOIN dbo.SectionMaster se ON se.ClassId = c.ClassId JOIN dbo.BranchMaster b ON b.BranchId = c.BranchId
  WHERE b.SchoolId = SchoolId ORDER BY c.ClassId, se.SectionName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The class / section pairs of BranchId (of SchoolId when the branch has one).
CREATE OR REPLACE PROCEDURE ralvinex.GetAllClassSchoolWise3(IN SchoolId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.ClassId, se.SectionId, c.ClassName, se.SectionName
  FROM dbo.ClassMaster c JOIN dbo.SectionMaster se ON se.ClassId = c.ClassId JOIN dbo.BranchMaster b ON b.BranchId = c.BranchId
  WHERE c.BranchId = BranchId AND (IFNULL(SchoolId, 0) = 0 OR IFNULL(b.SchoolId, SchoolId) = SchoolId)
  ORDER BY c.ClassId, se.SectionName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Updates name, father's name, section and admission number of the students in StudentList (JSON
-- rows InsertedUserID, StudentId, StudentName, FatherName, SectionId, AdmissionNo; an empty value
-- leaves the field). Rcode 1, or 0 when none of them exists.
CREATE OR REPLACE PROCEDURE dbo.UpdateStudentInBulk2(IN StudentList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT;
  SELECT COUNT(*) INTO vCount FROM dbo.StudentMaster s
  JOIN JSON_TABLE(IFNULL(StudentList, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) x ON x.StudentId = s.StudentMasterId;
  UPDATE dbo.StudentMaster s
  JOIN JSON_TABLE(IFNULL(StudentList, '[]'), '$[*]' COLUMNS (
    InsertedUserID VARCHAR(20) PATH '$.InsertedUserID', StudentId INT PATH '$.StudentId', StudentName VARCHAR(200) PATH '$.StudentName',
    FatherName VARCHAR(200) PATH '$.FatherName', SectionId VARCHAR(20) PATH '$.SectionId', AdmissionNo VARCHAR(50) PATH '$.AdmissionNo')) x
    ON x.StudentId = s.StudentMasterId
  SET s.StudentName = IFNULL(NULLIF(x.StudentName, ''), s.StudentName), s.FatherName = IFNULL(NULLIF(x.FatherName, ''), s.FatherName),
    s.SectionId = IFNULL(NULLIF(NULLIF(x.SectionId, ''), '0') + 0, s.SectionId), s.AdmissionNumber = IFNULL(NULLIF(x.AdmissionNo, ''), s.AdmissionNumber),
    s.InsertedUserID = IFNULL(NULLIF(x.InsertedUserID, '') + 0, s.InsertedUserID), s.UpdatedOn = NOW();
  IF vCount > 0 THEN SET Rcode = 1, Rmessage = CONCAT(vCount, ' students updated');
  ELSE SET Rcode = 0, Rmessage = 'No student updated'; END IF;
END //

-- The selected columns (SelectedvaluesSelected) of the students of the schools, classes, sections,
-- branches, active states and admission states chosen (comma-separated lists; empty = all).
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithSelectedValue(
  IN SchoolIdSelected VARCHAR(4000), IN ClassIdSelected VARCHAR(4000), IN SectionIdSelected VARCHAR(4000), IN BranchIdSelected VARCHAR(4000),
  IN ActiveStatusSelected VARCHAR(100), IN AdmissionStatusSelected VARCHAR(4000), IN SelectedvaluesSelected VARCHAR(4000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentSelectedColumns(SelectedvaluesSelected, 'SEL', NULL, SchoolIdSelected, ClassIdSelected, SectionIdSelected,
    BranchIdSelected, ActiveStatusSelected, AdmissionStatusSelected);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== Student.SiblingSaveAndBranchShift / Student.ShiftHousesAndSOLROTIASave =====================
-- Sets, for each row of StudentList (JSON rows StudentId, columnName, columnValue, BranchId,
-- ClassId, Row), the named column of the student of that branch to columnValue. The columns that can
-- be set: StudentName, FatherName, MotherName, MobileNo1, MobileNo2, EmailId, AddressLine1,
-- AddressLine2, RollNo, AdmissionNumber, EnrollmentNo, SRNNo, AadharNumber, BloodGroup, HouseName,
-- ApaarId, DOB, AdmissionDate. Rcode 1 with the count, 0 when no row was applied.
CREATE OR REPLACE PROCEDURE dbo.UpdateStudentInBulkWithSelectedValue(IN StudentList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT DEFAULT 0;
  DECLARE vDone INT DEFAULT 0;
  DECLARE vStudentId INT;
  DECLARE vBranchId INT;
  DECLARE vCol VARCHAR(100);
  DECLARE vVal VARCHAR(1000);
  DECLARE cur CURSOR FOR SELECT x.StudentId, x.BranchId, x.columnName, x.columnValue
    FROM JSON_TABLE(IFNULL(StudentList, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', columnName VARCHAR(100) PATH '$.columnName',
      columnValue VARCHAR(1000) PATH '$.columnValue', BranchId INT PATH '$.BranchId', RowNo INT PATH '$.Row')) x ORDER BY x.RowNo;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET vDone = 1;
  OPEN cur;
  eachrow: LOOP
    FETCH cur INTO vStudentId, vBranchId, vCol, vVal;
    IF vDone = 1 THEN LEAVE eachrow; END IF;
    UPDATE dbo.StudentMaster s SET
      s.StudentName = IF(vCol = 'StudentName', vVal, s.StudentName), s.FatherName = IF(vCol = 'FatherName', vVal, s.FatherName),
      s.MotherName = IF(vCol = 'MotherName', vVal, s.MotherName), s.MobileNo1 = IF(vCol = 'MobileNo1', vVal, s.MobileNo1),
      s.MobileNo2 = IF(vCol = 'MobileNo2', vVal, s.MobileNo2), s.EmailId = IF(vCol = 'EmailId', vVal, s.EmailId),
      s.AddressLine1 = IF(vCol = 'AddressLine1', vVal, s.AddressLine1), s.AddressLine2 = IF(vCol = 'AddressLine2', vVal, s.AddressLine2),
      s.RollNo = IF(vCol = 'RollNo', vVal, s.RollNo), s.AdmissionNumber = IF(vCol IN ('AdmissionNumber', 'AdmissionNo'), vVal, s.AdmissionNumber),
      s.EnrollmentNo = IF(vCol = 'EnrollmentNo', vVal, s.EnrollmentNo), s.SRNNo = IF(vCol = 'SRNNo', vVal, s.SRNNo),
      s.AadharNumber = IF(vCol = 'AadharNumber', vVal, s.AadharNumber), s.BloodGroup = IF(vCol = 'BloodGroup', vVal, s.BloodGroup),
      s.HouseName = IF(vCol = 'HouseName', vVal, s.HouseName), s.ApaarId = IF(vCol = 'ApaarId', vVal, s.ApaarId),
      s.DOB = IF(vCol = 'DOB', dbo.StudentDate(vVal), s.DOB), s.AdmissionDate = IF(vCol = 'AdmissionDate', dbo.StudentDate(vVal), s.AdmissionDate),
      s.UpdatedOn = NOW()
    WHERE s.StudentMasterId = vStudentId AND (IFNULL(vBranchId, 0) = 0 OR s.BranchId = vBranchId)
      AND vCol IN ('StudentName', 'FatherName', 'MotherName', 'MobileNo1', 'MobileNo2', 'EmailId', 'AddressLine1', 'AddressLine2', 'RollNo',
        'AdmissionNumber', 'AdmissionNo', 'EnrollmentNo', 'SRNNo', 'AadharNumber', 'BloodGroup', 'HouseName', 'ApaarId', 'DOB', 'AdmissionDate');
    SET vCount = vCount + (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.StudentMasterId = vStudentId
      AND (IFNULL(vBranchId, 0) = 0 OR s.BranchId = vBranchId)
      AND vCol IN ('StudentName', 'FatherName', 'MotherName', 'MobileNo1', 'MobileNo2', 'EmailId', 'AddressLine1', 'AddressLine2', 'RollNo',
        'AdmissionNumber', 'AdmissionNo', 'EnrollmentNo', 'SRNNo', 'AadharNumber', 'BloodGroup', 'HouseName', 'ApaarId', 'DOB', 'AdmissionDate'));
  END LOOP;
  CLOSE cur;
  IF vCount > 0 THEN SET Rcode = 1, Rmessage = CONCAT(vCount, ' values updated');
  ELSE SET Rcode = 0, Rmessage = 'No value updated'; END IF;
END //

-- Saves a student with every field (StudentId 0 adds one, StudentId comes back with its id; another
-- id updates it). HouseNameList: a house of dbo.HouseMaster whose name is stored; Ncode 1: give a new
-- admission number (one more than the highest numeric one of the branch) when AdmissionNo is empty;
-- RoomId: the hostel room when HostelNo is empty; SiblingAdmissionNo: marks the student of that
-- admission number in the branch as a sibling. Rcode 1; 0 when the name is empty, the admission
-- number is another student's of the branch, the student to update or the sibling does not exist.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStudentNewSOLROTIA(
  IN HouseNameList INT, IN Ncode INT, IN ShiftRemarks VARCHAR(500), INOUT StudentId INT, IN StudentName VARCHAR(200),
  IN EnrollmentNo VARCHAR(50), IN FatherName VARCHAR(200), IN MotherName VARCHAR(200), IN GenderId INT, IN CityId INT,
  IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500), IN Pincode VARCHAR(10), IN SubjectList VARCHAR(1000),
  IN SubjectIdList VARCHAR(500), IN ClassId INT, IN SectionId INT, IN RollNo VARCHAR(20), IN MobileNo1 VARCHAR(20),
  IN MobileNo2 VARCHAR(20), IN LandlineNo VARCHAR(20), IN AdmissionNo VARCHAR(50), IN CategoryId INT, IN BankAccountNo VARCHAR(50),
  IN TransportId INT, IN TerminalId INT, IN FatherJob VARCHAR(200), IN FatherMaxQualification VARCHAR(200), IN MotherJob VARCHAR(200),
  IN MotherMaxQualification VARCHAR(200), IN AadharNumber VARCHAR(20), IN RegistrationType VARCHAR(50), IN StudentType VARCHAR(50),
  IN InsertedType VARCHAR(50), IN StudentStatus VARCHAR(50), IN AdmissionDate VARCHAR(20), IN AnniversaryDate VARCHAR(20),
  IN DOB VARCHAR(20), IN BranchId INT, IN SchoolId INT, IN HaveStudy INT, IN InsertedUserID INT, IN IPAddess VARCHAR(50),
  IN AdmissionStatus VARCHAR(50), IN FeeGroupId VARCHAR(20), IN FatherAadharNo VARCHAR(20), IN MotherAadharNo VARCHAR(20),
  IN FamilyIdNo VARCHAR(50), IN ACID INT, IN HouseName VARCHAR(100), IN SubCategory VARCHAR(100), IN SRNNo VARCHAR(50),
  IN ImagePath VARCHAR(500), IN UseTransport VARCHAR(10), IN UseCafeteria VARCHAR(10), IN BusNo VARCHAR(50),
  IN SiblingName VARCHAR(200), IN SiblingClass VARCHAR(100), IN FatherImage VARCHAR(500), IN MotherImage VARCHAR(500),
  IN GuardianImage1 VARCHAR(500), IN GuardianImage2 VARCHAR(500), IN EmailId VARCHAR(200), IN AnnualIncome VARCHAR(50),
  IN HostelNo VARCHAR(50), IN RegistrationNoix VARCHAR(50), IN RegistrationNox VARCHAR(50), IN Remarks VARCHAR(1000),
  IN CBSERollNoX VARCHAR(50), IN CBSERollNoXII VARCHAR(50), IN RoomId VARCHAR(50), IN CreatedBy VARCHAR(50),
  IN PermanentEducationNum BIGINT, IN CheckBirthCertificate TINYINT, IN CheckFamilyId TINYINT, IN CheckTC TINYINT,
  IN CheckStudentImage TINYINT, IN CheckResult TINYINT, IN CheckAadharCard TINYINT, IN CheckPENNo TINYINT, IN CheckSRNNo TINYINT,
  IN FeeId INT, IN Amount INT, IN ApaarId VARCHAR(50), IN SiblingAdmissionNo VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vAdm VARCHAR(50) DEFAULT NULLIF(AdmissionNo, '');
  DECLARE vHouse VARCHAR(100) DEFAULT IFNULL((SELECT h.HouseName FROM dbo.HouseMaster h WHERE h.HouseId = HouseNameList AND h.BranchId = BranchId), HouseName);
  DECLARE vSibling INT;
  IF IFNULL(TRIM(StudentName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Student name is required';
    LEAVE proc;
  END IF;
  IF IFNULL(SiblingAdmissionNo, '') <> '' THEN
    SELECT s.StudentMasterId INTO vSibling FROM dbo.StudentMaster s
    WHERE s.BranchId = BranchId AND s.AdmissionNumber = SiblingAdmissionNo AND s.StudentMasterId <> IFNULL(StudentId, 0) LIMIT 1;
    IF vSibling IS NULL THEN
      SET Rcode = 0, Rmessage = 'No student with the sibling''s admission number';
      LEAVE proc;
    END IF;
  END IF;
  IF vAdm IS NULL AND IFNULL(Ncode, 0) = 1 THEN
    SELECT CAST(IFNULL(MAX(CAST(s.AdmissionNumber AS UNSIGNED)), 0) + 1 AS CHAR) INTO vAdm FROM dbo.StudentMaster s
    WHERE s.BranchId = BranchId AND s.AdmissionNumber REGEXP '^[0-9]+$';
  END IF;
  IF vAdm IS NOT NULL AND EXISTS (SELECT 1 FROM dbo.StudentMaster s
      WHERE s.BranchId = BranchId AND s.AdmissionNumber = vAdm AND s.StudentMasterId <> IFNULL(StudentId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Admission number already exists';
    LEAVE proc;
  END IF;
  IF IFNULL(StudentId, 0) = 0 THEN
    INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName) VALUES (BranchId, IFNULL(ClassId, 0), IFNULL(SectionId, 0), StudentName);
    SET StudentId = LAST_INSERT_ID(), Rmessage = 'Student saved successfully';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
    LEAVE proc;
  ELSE
    SET Rmessage = 'Student updated successfully';
  END IF;
  UPDATE dbo.StudentMaster s SET
    s.ShiftRemarks = ShiftRemarks, s.StudentName = StudentName, s.EnrollmentNo = EnrollmentNo, s.FatherName = FatherName,
    s.MotherName = MotherName, s.GenderId = IFNULL(GenderId, 0), s.CityId = IFNULL(CityId, 0), s.AddressLine1 = AddressLine1,
    s.AddressLine2 = AddressLine2, s.Pincode = Pincode, s.SubjectList = SubjectList, s.SubjectIdList = SubjectIdList,
    s.ClassId = IFNULL(ClassId, 0), s.SectionId = IFNULL(SectionId, 0), s.RollNo = RollNo, s.MobileNo1 = MobileNo1, s.MobileNo2 = MobileNo2,
    s.LandlineNo = LandlineNo, s.AdmissionNumber = vAdm, s.CategoryId = IFNULL(CategoryId, 0), s.ParentsAccountNumber = BankAccountNo,
    s.TransportId = IFNULL(TransportId, 0), s.TerminalId = IFNULL(TerminalId, 0), s.FatherJobName = FatherJob,
    s.FatherMaxQualificationName = FatherMaxQualification, s.MotherJobName = MotherJob, s.MotherMaxQualificationName = MotherMaxQualification,
    s.AadharNumber = AadharNumber, s.RegistrationType = RegistrationType, s.StudentType = StudentType, s.InsertedType = InsertedType,
    s.IsActive = IF(StudentStatus IS NULL, s.IsActive, StudentStatus IN ('1', 'Active')),
    s.AdmissionDate = AdmissionDate, s.AnniversaryDate = AnniversaryDate, s.DOB = DOB, s.SchoolId = IFNULL(SchoolId, 0),
    s.HaveStudy = IFNULL(HaveStudy, 0), s.InsertedUserID = IFNULL(InsertedUserID, NULLIF(CreatedBy, '') + 0), s.IPAddress = IPAddess,
    s.AdmissionStatus = AdmissionStatus, s.FeeGroupId = NULLIF(FeeGroupId, '') + 0, s.FatherAadharNo = FatherAadharNo,
    s.MotherAadharNo = MotherAadharNo, s.FamilyIdNo = FamilyIdNo, s.ACID = ACID, s.HouseName = vHouse, s.SubCategory = SubCategory,
    s.SRNNo = SRNNo, s.ImagePath = ImagePath, s.UseTransport = UseTransport, s.UseCafeteria = UseCafeteria, s.BusNo = BusNo,
    s.SiblingName = IFNULL(SiblingName, (SELECT sb.StudentName FROM dbo.StudentMaster sb WHERE sb.StudentMasterId = vSibling)),
    s.SiblingClass = SiblingClass, s.FatherImage = FatherImage, s.MotherImage = MotherImage, s.GuardianImage1 = GuardianImage1,
    s.GuardianImage2 = GuardianImage2, s.EmailId = EmailId, s.AnnualIncome = AnnualIncome, s.HostelNo = IFNULL(NULLIF(HostelNo, ''), NULLIF(NULLIF(RoomId, ''), '0')),
    s.RegistrationNoix = RegistrationNoix, s.RegistrationNox = RegistrationNox, s.Remarks = Remarks, s.CBSERollNoX = CBSERollNoX,
    s.CBSERollNoXII = CBSERollNoXII, s.PermanentEducationNum = NULLIF(PermanentEducationNum, 0),
    s.CheckBirthCertificate = IFNULL(CheckBirthCertificate, 0), s.CheckFamilyId = IFNULL(CheckFamilyId, 0), s.CheckTC = IFNULL(CheckTC, 0),
    s.CheckStudentImage = IFNULL(CheckStudentImage, 0), s.CheckResult = IFNULL(CheckResult, 0), s.CheckAadharCard = IFNULL(CheckAadharCard, 0),
    s.CheckPENNo = IFNULL(CheckPENNo, 0), s.CheckSRNNo = IFNULL(CheckSRNNo, 0), s.FeeId = FeeId, s.Amount = Amount, s.ApaarId = ApaarId,
    s.UpdatedOn = NOW()
  WHERE s.StudentMasterId = StudentId;
  IF vSibling IS NOT NULL AND NOT EXISTS (SELECT 1 FROM dbo.StudentSibling sb
      WHERE (sb.StudentId = StudentId AND sb.PartnerId = vSibling) OR (sb.StudentId = vSibling AND sb.PartnerId = StudentId)) THEN
    INSERT INTO dbo.StudentSibling (BranchId, StudentId, PartnerId, InsertedUserID, IPAddress) VALUES (BranchId, StudentId, vSibling, InsertedUserID, IPAddess);
  END IF;
  SET Rcode = 1;
END //

-- As SP_AddUpdateStudentNewSOLROTIA, with a sibling given by admission number (SiblingAdmissionNo).
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateStudentNewwithSibling(
  IN ShiftRemarks VARCHAR(500), INOUT StudentId INT, IN StudentName VARCHAR(200),
  IN EnrollmentNo VARCHAR(50), IN FatherName VARCHAR(200), IN MotherName VARCHAR(200), IN GenderId INT, IN CityId INT,
  IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500), IN Pincode VARCHAR(10), IN SubjectList VARCHAR(1000),
  IN SubjectIdList VARCHAR(500), IN ClassId INT, IN SectionId INT, IN RollNo VARCHAR(20), IN MobileNo1 VARCHAR(20),
  IN MobileNo2 VARCHAR(20), IN LandlineNo VARCHAR(20), IN AdmissionNo VARCHAR(50), IN CategoryId INT, IN BankAccountNo VARCHAR(50),
  IN TransportId INT, IN TerminalId INT, IN FatherJob VARCHAR(200), IN FatherMaxQualification VARCHAR(200), IN MotherJob VARCHAR(200),
  IN MotherMaxQualification VARCHAR(200), IN AadharNumber VARCHAR(20), IN RegistrationType VARCHAR(50), IN StudentType VARCHAR(50),
  IN InsertedType VARCHAR(50), IN StudentStatus VARCHAR(50), IN SiblingAdmissionNo VARCHAR(50), IN AdmissionDate VARCHAR(20),
  IN AnniversaryDate VARCHAR(20), IN DOB VARCHAR(20), IN BranchId INT, IN SchoolId INT, IN HaveStudy INT, IN InsertedUserID INT,
  IN IPAddess VARCHAR(50), IN AdmissionStatus VARCHAR(50), IN FeeGroupId VARCHAR(20), IN FatherAadharNo VARCHAR(20),
  IN MotherAadharNo VARCHAR(20), IN FamilyIdNo VARCHAR(50), IN ACID INT, IN HouseName VARCHAR(100), IN SubCategory VARCHAR(100),
  IN SRNNo VARCHAR(50), IN ImagePath VARCHAR(500), IN UseTransport VARCHAR(10), IN UseCafeteria VARCHAR(10), IN BusNo VARCHAR(50),
  IN SiblingName VARCHAR(200), IN SiblingClass VARCHAR(100), IN FatherImage VARCHAR(500), IN MotherImage VARCHAR(500),
  IN GuardianImage1 VARCHAR(500), IN GuardianImage2 VARCHAR(500), IN EmailId VARCHAR(200), IN AnnualIncome VARCHAR(50),
  IN HostelNo VARCHAR(50), IN RegistrationNoix VARCHAR(50), IN RegistrationNox VARCHAR(50), IN Remarks VARCHAR(1000),
  IN CBSERollNoX VARCHAR(50), IN CBSERollNoXII VARCHAR(50), IN PermanentEducationNum BIGINT, IN CheckBirthCertificate TINYINT,
  IN CheckFamilyId TINYINT, IN CheckTC TINYINT, IN CheckStudentImage TINYINT, IN CheckResult TINYINT, IN CheckAadharCard TINYINT,
  IN CheckPENNo TINYINT, IN CheckSRNNo TINYINT, IN FeeId INT, IN Amount INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SP_AddUpdateStudentNewSOLROTIA(NULL, 0, ShiftRemarks, StudentId, StudentName, EnrollmentNo, FatherName, MotherName, GenderId,
    CityId, AddressLine1, AddressLine2, Pincode, SubjectList, SubjectIdList, ClassId, SectionId, RollNo, MobileNo1, MobileNo2, LandlineNo,
    AdmissionNo, CategoryId, BankAccountNo, TransportId, TerminalId, FatherJob, FatherMaxQualification, MotherJob, MotherMaxQualification,
    AadharNumber, RegistrationType, StudentType, InsertedType, StudentStatus, AdmissionDate, AnniversaryDate, DOB, BranchId, SchoolId,
    HaveStudy, InsertedUserID, IPAddess, AdmissionStatus, FeeGroupId, FatherAadharNo, MotherAadharNo, FamilyIdNo, ACID, HouseName,
    SubCategory, SRNNo, ImagePath, UseTransport, UseCafeteria, BusNo, SiblingName, SiblingClass, FatherImage, MotherImage, GuardianImage1,
    GuardianImage2, EmailId, AnnualIncome, HostelNo, RegistrationNoix, RegistrationNox, Remarks, CBSERollNoX, CBSERollNoXII, NULL, NULL,
    PermanentEducationNum, CheckBirthCertificate, CheckFamilyId, CheckTC, CheckStudentImage, CheckResult, CheckAadharCard, CheckPENNo,
    CheckSRNNo, FeeId, Amount, NULL, SiblingAdmissionNo, Rcode, Rmessage);
END //

-- Action: GET (any value lists). The active students of SchoolId, narrowed by BranchId, ClassId,
-- SectionId, StudentId when not 0.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStudentListWithFilterWithSchoolid(
  IN Action VARCHAR(50), IN ClassId INT, IN SectionId INT, IN BranchId INT, IN StudentId INT, IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM dbo.StudentDetail v JOIN dbo.StudentMaster s ON s.StudentMasterId = v.StudentMasterId
  WHERE s.SchoolId = SchoolId AND v.IsActive = 1
    AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
    AND (IFNULL(BranchId, 0) = 0 OR v.BranchId = BranchId) AND (IFNULL(StudentId, 0) = 0 OR v.StudentMasterId = StudentId)
  ORDER BY v.BranchId, v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The student StudentId of BranchId and ClassId, with its website admission form (OnlineWebId, 0
-- when none). Rcode 0 when there is none.
CREATE OR REPLACE PROCEDURE dbo.GetStudentByStudentIdandClassid(
  IN ClassId INT, IN StudentId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentId, v.StudentName, v.AdmissionNumber, v.DOB, v.FatherName, v.MotherName, v.ClassName, v.ClassId, v.SectionName,
    v.SectionId, v.RollNo, IFNULL((SELECT MAX(o.OnlineWebId) FROM dbo.OnlineAdmission o WHERE o.StudentId = v.StudentId), 0) AS OnlineWebId
  FROM dbo.StudentDetail v
  WHERE v.BranchId = BranchId AND v.ClassId = ClassId AND v.StudentMasterId = StudentId;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Success';
  ELSE SET Rcode = 0, Rmessage = 'Student not found'; END IF;
END //

-- Moves StudentId into ToBranchId / ClassId / SectionId (fee group and route when given) and records
-- the move. Rcode 0 when the student does not exist, is already of that branch, or the class is not
-- of ToBranchId.
CREATE OR REPLACE PROCEDURE dbo.StudentShiftBranchSave(
  IN StudentId INT, IN AdmissionNumber VARCHAR(50), IN ToBranchId INT, IN ClassId INT, IN SectionId INT, IN FeeGroup VARCHAR(50),
  IN RouteId VARCHAR(50), IN Remarks VARCHAR(500), IN ShiftBy VARCHAR(50), IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vFrom INT;
  SELECT s.BranchId INTO vFrom FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId;
  IF vFrom IS NULL THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF vFrom = ToBranchId THEN
    SET Rcode = 0, Rmessage = 'The student is already of this branch';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.ClassId = ClassId AND c.BranchId = ToBranchId) THEN
    SET Rcode = 0, Rmessage = 'The class is not of the branch';
  ELSE
    INSERT INTO dbo.StudentBranchShift (StudentId, AdmissionNumber, SchoolId, FromBranchId, FromClassId, FromSectionId, ToBranchId, ClassId,
      SectionId, FeeGroup, RouteId, Remarks, ShiftBy)
    SELECT s.StudentMasterId, IFNULL(NULLIF(AdmissionNumber, ''), s.AdmissionNumber), IFNULL(SchoolId, s.SchoolId), s.BranchId, s.ClassId,
      s.SectionId, ToBranchId, ClassId, IFNULL(SectionId, 0), FeeGroup, RouteId, Remarks, ShiftBy
    FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId;
    UPDATE dbo.StudentMaster s SET s.BranchId = ToBranchId, s.ClassId = ClassId, s.SectionId = IFNULL(SectionId, 0),
      s.FeeGroupId = IFNULL(NULLIF(NULLIF(FeeGroup, ''), '0') + 0, s.FeeGroupId), s.TransportId = IFNULL(NULLIF(NULLIF(RouteId, ''), '0') + 0, s.TransportId),
      s.ShiftRemarks = Remarks, s.UpdatedOn = NOW()
    WHERE s.StudentMasterId = StudentId;
    SET Rcode = 1, Rmessage = 'Student shifted successfully';
  END IF;
END //

-- Shifts StudentID from FromBranchID to ToBranchID (see StudentShiftBranchSave); Rcode 0 also when
-- the student is not of FromBranchID.
CREATE OR REPLACE PROCEDURE dbo.SavedetailsShiftBranch(
  IN StudentID INT, IN AdmissionNumber VARCHAR(50), IN ToBranchID INT, IN FromBranchID INT, IN Remarks VARCHAR(500), IN SchoolId INT,
  IN SectionID INT, IN ClassID INT, IN FeeGroup VARCHAR(50), IN RouteID VARCHAR(50), IN ShiftBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(FromBranchID, 0) <> 0 AND NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentID AND s.BranchId = FromBranchID) THEN
    SET Rcode = 0, Rmessage = 'The student is not of the branch it is shifted from';
  ELSE
    CALL dbo.StudentShiftBranchSave(StudentID, AdmissionNumber, ToBranchID, ClassID, SectionID, FeeGroup, RouteID, Remarks, ShiftBy, SchoolId, Rcode, Rmessage);
  END IF;
END //

-- Shifts StudentID to ToBranchID (see StudentShiftBranchSave).
CREATE OR REPLACE PROCEDURE dbo.ShiftStudentBranch(
  IN ToBranchID INT, IN StudentID INT, IN ClassID INT, IN SectionID INT, IN RouteId INT, IN FeeGroup INT, IN Remarks VARCHAR(500),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentShiftBranchSave(StudentID, NULL, ToBranchID, ClassID, SectionID, FeeGroup, RouteId, Remarks, NULL, NULL, Rcode, Rmessage);
END //

-- The branch shifts into or out of BranchId (or of SchoolId), of ClassId / SectionId of the new
-- branch and ShiftBy CreatedBy when not 0, made between FromDate and ToDate when given.
CREATE OR REPLACE PROCEDURE dbo.getdetailsShiftBranch2(
  IN ClassId INT, IN SectionId INT, IN SchoolId INT, IN CreatedBy INT, IN BranchId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT h.Id, h.StudentId, s.StudentName, h.AdmissionNumber, fb.BranchName AS FromBranchName, tb.BranchName AS ToBranchName,
    h.FromBranchId, h.ToBranchId, fc.ClassName AS FromClassName, c.ClassName, se.SectionName, h.FeeGroup, h.RouteId, h.Remarks, h.ShiftBy,
    DATE_FORMAT(h.ShiftDate, '%d-%m-%Y') AS ShiftDate
  FROM dbo.StudentBranchShift h
  JOIN dbo.StudentMaster s ON s.StudentMasterId = h.StudentId
  LEFT JOIN dbo.BranchMaster fb ON fb.BranchId = h.FromBranchId
  LEFT JOIN dbo.BranchMaster tb ON tb.BranchId = h.ToBranchId
  LEFT JOIN dbo.ClassMaster fc ON fc.ClassId = h.FromClassId
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = h.ClassId
  LEFT JOIN dbo.SectionMaster se ON se.SectionId = h.SectionId
  WHERE (IFNULL(BranchId, 0) = 0 OR h.FromBranchId = BranchId OR h.ToBranchId = BranchId)
    AND (IFNULL(SchoolId, 0) = 0 OR h.SchoolId = SchoolId)
    AND (IFNULL(ClassId, 0) = 0 OR h.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR h.SectionId = SectionId)
    AND (IFNULL(CreatedBy, 0) = 0 OR h.ShiftBy = CreatedBy)
    AND (FromDate IS NULL OR DATE(h.ShiftDate) >= FromDate) AND (ToDate IS NULL OR DATE(h.ShiftDate) <= ToDate)
  ORDER BY h.ShiftDate DESC, h.Id DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The branch of class ClassId. Rcode 0 when there is no such class.
CREATE OR REPLACE PROCEDURE dbo.GetBranchDetailsByClassId(IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT b.BranchId, b.BranchName, b.SchoolId, b.AddressLine1 AS BranchAddress, b.MobileNo1 AS BranchPhoneNo, b.EmailId AS BranchEmail, b.AffiliationNo, b.SchoolCode,
    b.BranchLogo, c.ClassId, c.ClassName
  FROM dbo.ClassMaster c JOIN dbo.BranchMaster b ON b.BranchId = c.BranchId WHERE c.ClassId = ClassId;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Success';
  ELSE SET Rcode = 0, Rmessage = 'Class not found'; END IF;
END //

-- Action: GET (any value lists). The active houses of BranchId (of every branch of SchoolId when
-- BranchId is 0).
CREATE OR REPLACE PROCEDURE dbo.SP_getHouseNameID(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT h.HouseId, h.HouseName, h.BranchId FROM dbo.HouseMaster h JOIN dbo.BranchMaster b ON b.BranchId = h.BranchId
  WHERE h.IsActive = 1 AND IF(IFNULL(BranchId, 0) = 0, b.SchoolId = SchoolId, h.BranchId = BranchId)
  ORDER BY h.HouseName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== StudentEnquiry / StudentAdmission =====================
-- Saves an enquiry (StudentEnquiryAdmission's admission form too, which sends AdmissionDate,
-- Session and the job / qualification / talent ids): StudentEnquiryMasterId 0 adds one (its id comes
-- back, its code is ENQ<id>), another id updates it (a value not sent stays). Rcode 1; 0 when the
-- name is empty, the branch is missing on a new one, or the enquiry to update does not exist.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateSudentEnquiry(
  INOUT StudentEnquiryMasterId INT, IN BranchId INT, IN StudentName VARCHAR(200), IN FatherName VARCHAR(200), IN MotherName VARCHAR(200),
  IN DOB VARCHAR(20), IN AadharNumber VARCHAR(20), IN Gender INT, IN ClassIdEnquiryFor INT, IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20),
  IN LandlineNo VARCHAR(20), IN EnquiryDate VARCHAR(20), IN CategoryId INT, IN SubCategory VARCHAR(100), IN IsEWS VARCHAR(10),
  IN ReferalBy VARCHAR(200), IN ReferalId INT, IN CityId INT, IN Pincode VARCHAR(10), IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500),
  IN FatherJob VARCHAR(200), IN FatherJobId INT, IN FatherMaxQualification VARCHAR(200), IN FatherMaxQualificationId INT,
  IN MotherJob VARCHAR(200), IN MotherJobId INT, IN MotherMaxQualification VARCHAR(200), IN MotherMaxQualificationId INT,
  IN FatherAadharNo VARCHAR(20), IN MotherAadharNo VARCHAR(20), IN FamilyId VARCHAR(50), IN AnniversaryDate VARCHAR(20),
  IN BankAccountNo VARCHAR(50), IN CurrentClassId INT, IN CurrentSchoolName VARCHAR(200), IN CurrentClassPercentage VARCHAR(20),
  IN ShiftPreference VARCHAR(50), IN Session VARCHAR(50), IN SpecialTalent VARCHAR(200), IN SpecialTalentId INT, IN SpecialProblemId INT,
  IN EnquiryDescription VARCHAR(1000), IN Email VARCHAR(200), IN FatherAnnualIncome VARCHAR(50), IN MotherAnnualIncome VARCHAR(50),
  IN Reference VARCHAR(200), IN AlreadyStudyingStudent VARCHAR(200), IN AlreadyStudyingStudentClass VARCHAR(100),
  IN AlreadyStudentYearOfJoining VARCHAR(20), IN RelationShipWithAlreadyStudyingStudent VARCHAR(100), IN IntrestedStudent1 VARCHAR(200),
  IN IntrestedStudent1MobileNo VARCHAR(20), IN IntrestedStudent2 VARCHAR(200), IN IntrestedStudent2MobileNo VARCHAR(20),
  IN AdvisorName VARCHAR(200), IN ContactedAgain VARCHAR(50), IN TotalFee VARCHAR(50), IN AdmissionStatusNew VARCHAR(50),
  IN FollowUP1 VARCHAR(500), IN FollowUP2 VARCHAR(500), IN FollowUP3 VARCHAR(500), IN AdmissionDate VARCHAR(20),
  IN InsertedUserID INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  IF IFNULL(TRIM(StudentName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Student name is required';
    LEAVE proc;
  END IF;
  IF IFNULL(StudentEnquiryMasterId, 0) = 0 THEN
    IF IFNULL(BranchId, 0) = 0 THEN
      SET Rcode = 0, Rmessage = 'Branch is required';
      LEAVE proc;
    END IF;
    INSERT INTO dbo.StudentEnquiryMaster (BranchId, StudentName, EnquiryDate) VALUES (BranchId, StudentName, IFNULL(EnquiryDate, CURDATE()));
    SET StudentEnquiryMasterId = LAST_INSERT_ID(), Rmessage = 'Enquiry saved successfully';
    UPDATE dbo.StudentEnquiryMaster e SET e.EnquiryMasterCode = CONCAT('ENQ', e.StudentEnquiryMasterId) WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId;
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StudentEnquiryMaster e WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId) THEN
    SET Rcode = 0, Rmessage = 'Enquiry not found';
    LEAVE proc;
  ELSE
    SET Rmessage = 'Enquiry updated successfully';
  END IF;
  UPDATE dbo.StudentEnquiryMaster e SET
    e.StudentName = StudentName, e.FatherName = IFNULL(FatherName, e.FatherName), e.MotherName = IFNULL(MotherName, e.MotherName),
    e.DOB = IFNULL(DOB, e.DOB), e.AadharNumber = IFNULL(AadharNumber, e.AadharNumber), e.GenderId = IFNULL(Gender, e.GenderId),
    e.ClassIdEnquiryFor = IFNULL(ClassIdEnquiryFor, e.ClassIdEnquiryFor), e.MobileNo1 = IFNULL(MobileNo1, e.MobileNo1),
    e.MobileNo2 = IFNULL(MobileNo2, e.MobileNo2), e.LandlineNo = IFNULL(LandlineNo, e.LandlineNo), e.EnquiryDate = IFNULL(EnquiryDate, e.EnquiryDate),
    e.CategoryId = IFNULL(CategoryId, e.CategoryId), e.SubCategory = IFNULL(SubCategory, e.SubCategory), e.IsEWS = IFNULL(IsEWS, e.IsEWS),
    e.ReferalBy = IFNULL(ReferalBy, e.ReferalBy), e.ReferalId = IFNULL(ReferalId, e.ReferalId), e.CityId = IFNULL(CityId, e.CityId),
    e.Pincode = IFNULL(Pincode, e.Pincode), e.AddressLine1 = IFNULL(AddressLine1, e.AddressLine1), e.AddressLine2 = IFNULL(AddressLine2, e.AddressLine2),
    e.FatherJobName = IFNULL(FatherJob, e.FatherJobName), e.FatherJobId = IFNULL(FatherJobId, e.FatherJobId),
    e.FatherMaxQualName = IFNULL(FatherMaxQualification, e.FatherMaxQualName), e.FatherMaxQualificationId = IFNULL(FatherMaxQualificationId, e.FatherMaxQualificationId),
    e.MotherJobName = IFNULL(MotherJob, e.MotherJobName), e.MotherJobId = IFNULL(MotherJobId, e.MotherJobId),
    e.MotherMaxQualName = IFNULL(MotherMaxQualification, e.MotherMaxQualName), e.MotherMaxQualificationId = IFNULL(MotherMaxQualificationId, e.MotherMaxQualificationId),
    e.FatherAadharNo = IFNULL(FatherAadharNo, e.FatherAadharNo), e.MotherAadharNo = IFNULL(MotherAadharNo, e.MotherAadharNo),
    e.FamilyId = IFNULL(FamilyId, e.FamilyId), e.AnniversaryDate = IFNULL(AnniversaryDate, e.AnniversaryDate), e.ParentsAccountNumber = IFNULL(BankAccountNo, e.ParentsAccountNumber),
    e.CurrentClassId = IFNULL(CurrentClassId, e.CurrentClassId),
    e.CurrentClassName = IFNULL((SELECT c.ClassName FROM dbo.ClassMaster c WHERE c.ClassId = CurrentClassId), e.CurrentClassName),
    e.CurrentSchoolName = IFNULL(CurrentSchoolName, e.CurrentSchoolName), e.CurrentClassPercentage = IFNULL(CurrentClassPercentage, e.CurrentClassPercentage),
    e.ShiftPreferenceId = IF(ShiftPreference REGEXP '^[0-9]+$', ShiftPreference + 0, e.ShiftPreferenceId),
    e.ShiftPreference = IF(ShiftPreference REGEXP '^[0-9]+$', CASE ShiftPreference + 0 WHEN 1 THEN 'Morning' WHEN 2 THEN 'Evening' ELSE e.ShiftPreference END,
      IFNULL(ShiftPreference, e.ShiftPreference)),
    e.Session = IFNULL(Session, e.Session), e.TalentName = IFNULL(SpecialTalent, e.TalentName), e.SpecialTalentId = IFNULL(SpecialTalentId, e.SpecialTalentId),
    e.ProblemCode = IFNULL(SpecialProblemId, e.ProblemCode), e.EnquiryDescription = IFNULL(EnquiryDescription, e.EnquiryDescription),
    e.Email = IFNULL(Email, e.Email), e.FatherAnnualIncome = IFNULL(FatherAnnualIncome, e.FatherAnnualIncome),
    e.MotherAnnualIncome = IFNULL(MotherAnnualIncome, e.MotherAnnualIncome), e.Reference = IFNULL(Reference, e.Reference),
    e.AlreadyStudyingStudent = IFNULL(AlreadyStudyingStudent, e.AlreadyStudyingStudent),
    e.AlreadyStudyingStudentClass = IFNULL(AlreadyStudyingStudentClass, e.AlreadyStudyingStudentClass),
    e.AlreadyStudentYearOfJoining = IFNULL(AlreadyStudentYearOfJoining, e.AlreadyStudentYearOfJoining),
    e.RelationShipWithAlreadyStudyingStudent = IFNULL(RelationShipWithAlreadyStudyingStudent, e.RelationShipWithAlreadyStudyingStudent),
    e.IntrestedStudent1 = IFNULL(IntrestedStudent1, e.IntrestedStudent1), e.IntrestedStudent1MobileNo = IFNULL(IntrestedStudent1MobileNo, e.IntrestedStudent1MobileNo),
    e.IntrestedStudent2 = IFNULL(IntrestedStudent2, e.IntrestedStudent2), e.IntrestedStudent2MobileNo = IFNULL(IntrestedStudent2MobileNo, e.IntrestedStudent2MobileNo),
    e.AdvisorName = IFNULL(AdvisorName, e.AdvisorName), e.ContactedAgain = IFNULL(ContactedAgain, e.ContactedAgain), e.TotalFee = IFNULL(TotalFee, e.TotalFee),
    e.AdmissionStatusNew = IFNULL(AdmissionStatusNew, e.AdmissionStatusNew), e.FollowUP1 = IFNULL(FollowUP1, e.FollowUP1),
    e.FollowUP2 = IFNULL(FollowUP2, e.FollowUP2), e.FollowUP3 = IFNULL(FollowUP3, e.FollowUP3), e.AdmissionDate = IFNULL(AdmissionDate, e.AdmissionDate),
    e.InsertedUserID = IFNULL(InsertedUserID, e.InsertedUserID), e.IPAddress = IPAddress
  WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId;
  SET Rcode = 1;
END //

-- Action: GET lists the active enquiries of BranchId (ClassId: the class enquired for, 0 = all;
-- StudentEnquiryMasterId: one, 0 = all), newest first, at most PageSize (0 = all); DELETE
-- deactivates StudentEnquiryMasterId and lists the rest. Rcode 0 when DELETE finds no such enquiry.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelStudentEnquiryList(
  IN Action VARCHAR(50), IN PageSize INT, IN StudentEnquiryMasterId INT, IN BranchId INT, IN ClassId INT, IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vLimit BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000000);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'DELETE' THEN
    UPDATE dbo.StudentEnquiryMaster e SET e.IsActive = 0 WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId AND e.BranchId = BranchId AND e.IsActive = 1;
    IF ROW_COUNT() > 0 THEN SET Rmessage = 'Enquiry deleted successfully';
    ELSE SET Rcode = 0, Rmessage = 'Enquiry not found'; END IF;
  END IF;
  SELECT e.* FROM dbo.StudentEnquiryDetail e
  WHERE e.BranchId = BranchId AND e.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR e.ClassIdEnquiryFor = ClassId)
    AND (Action = 'DELETE' OR IFNULL(StudentEnquiryMasterId, 0) = 0 OR e.StudentEnquiryMasterId = StudentEnquiryMasterId)
  ORDER BY e.StudentEnquiryMasterId DESC
  LIMIT vLimit;
END //

-- Enquiries per day of BranchId between FromDate and ToDate.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDatewiseStudentEnquiryCountList(
  IN BranchId INT, IN SchoolId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DATE_FORMAT(e.EnquiryDate, '%d-%m-%Y') AS EnquiryDate, COUNT(*) AS Total
  FROM dbo.StudentEnquiryMaster e
  WHERE e.BranchId = BranchId AND e.IsActive = 1 AND e.EnquiryDate BETWEEN FromDate AND ToDate
  GROUP BY e.EnquiryDate ORDER BY e.EnquiryDate;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The active enquiries of BranchId made on EnquiryDate.
CREATE OR REPLACE PROCEDURE dbo.GetDatewiseStudentEnquiryList(
  IN BranchId INT, IN SchoolId INT, IN EnquiryDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.* FROM dbo.StudentEnquiryDetail e
  WHERE e.BranchId = BranchId AND e.IsActive = 1 AND e.EnquiryDate = EnquiryDate
  ORDER BY e.StudentEnquiryMasterId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Registers enquiry StudentEnquiryMasterId (registration number REG<id>, TransactionType, Amount,
-- Remarks). Rcode 1; 0 when there is no such active enquiry or it is already registered.
CREATE OR REPLACE PROCEDURE dbo.SP_ConvertTORegistration(
  IN TransactionType VARCHAR(50), IN Amount VARCHAR(50), IN Remarks VARCHAR(500), IN StudentEnquiryMasterId INT, IN InsertedUserID INT,
  IN RegistrationID INT, IN RegistrationNo VARCHAR(50), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.StudentEnquiryMaster e SET e.IsRegistration = 1,
    e.RegistrationNo = IFNULL(NULLIF(RegistrationNo, ''), CONCAT('REG', e.StudentEnquiryMasterId)), e.TransactionType = TransactionType,
    e.Amount = IFNULL(NULLIF(Amount, ''), 0), e.Remarks = Remarks, e.RegistrationDate = CURDATE()
  WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId AND e.IsActive = 1 AND e.IsRegistration = 0;
  IF ROW_COUNT() > 0 THEN SET Rcode = 1, Rmessage = 'Enquiry converted to registration';
  ELSE SET Rcode = 0, Rmessage = 'No open enquiry with this id'; END IF;
END //

-- Registers enquiry StudentEnquiryMasterId (as SP_ConvertTORegistration) and admits it as a student
-- of its branch in the class enquired for, with fee group FeeGroup. Rcode 0 as there.
CREATE OR REPLACE PROCEDURE dbo.SP_ConvertTORegistrationSOLROTIA(
  IN TransactionType VARCHAR(50), IN Amount VARCHAR(50), IN Remarks VARCHAR(500), IN StudentEnquiryMasterId INT, IN InsertedUserID INT,
  IN RegistrationID INT, IN FeeGroup INT, IN RegistrationNo VARCHAR(50), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SP_ConvertTORegistration(TransactionType, Amount, Remarks, StudentEnquiryMasterId, InsertedUserID, RegistrationID, RegistrationNo, IPAddress, Rcode, Rmessage);
  IF Rcode = 1 THEN
    INSERT INTO dbo.StudentMaster (BranchId, ClassId, SectionId, StudentName, FatherName, MotherName, DOB, GenderId, MobileNo1, MobileNo2,
      AadharNumber, CategoryId, CityId, Pincode, AddressLine1, AddressLine2, FeeGroupId, AdmissionDate, AdmissionStatus, RegistrationType,
      InsertedUserID, IPAddress)
    SELECT e.BranchId, e.ClassIdEnquiryFor, 0, e.StudentName, e.FatherName, e.MotherName, e.DOB, e.GenderId, e.MobileNo1, e.MobileNo2,
      e.AadharNumber, e.CategoryId, e.CityId, e.Pincode, e.AddressLine1, e.AddressLine2, NULLIF(FeeGroup, 0), CURDATE(), 'New', 'Registration',
      InsertedUserID, IPAddress
    FROM dbo.StudentEnquiryMaster e WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId;
    UPDATE dbo.StudentEnquiryMaster e SET e.StudentId = LAST_INSERT_ID(), e.IsAdmission = 1, e.AdmissionStatus = 1, e.FeeGroupId = NULLIF(FeeGroup, 0)
    WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId;
    SET Rmessage = 'Enquiry registered and admitted';
  END IF;
END //

-- Imports spreadsheet rows (lstExcel, JSON) as enquiries of BranchId; class, category and city by
-- name. Rcode 1 with the count; 0 (nothing saved) when a row has no name or names a class that the
-- branch does not have.
CREATE OR REPLACE PROCEDURE dbo.sp_ImportStudentEnquiry(
  IN lstExcel LONGTEXT, IN BranchId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentEnquiryImportRows(lstExcel, BranchId, InsertedUserID, IPAddress, Rcode, Rmessage);
END //

-- As sp_ImportStudentEnquiry, the rows numbered (IndexNo) and saved in that order.
CREATE OR REPLACE PROCEDURE dbo.sp_ImportStudentEnquiry_2(
  IN lstExcel LONGTEXT, IN BranchId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StudentEnquiryImportRows(lstExcel, BranchId, InsertedUserID, IPAddress, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.StudentEnquiryImportRows(
  IN lstExcel LONGTEXT, IN BranchId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vBad VARCHAR(200);
  DROP TEMPORARY TABLE IF EXISTS EnquiryImport;
  CREATE TEMPORARY TABLE EnquiryImport AS
  SELECT x.*, (SELECT c.ClassId FROM dbo.ClassMaster c WHERE c.BranchId = BranchId AND c.ClassName = x.ClassEnquiry LIMIT 1) AS ClassId
  FROM JSON_TABLE(IFNULL(lstExcel, '[]'), '$[*]' COLUMNS (
    IndexNo VARCHAR(10) PATH '$.IndexNo', StudentName VARCHAR(200) PATH '$.StudentName', FatherName VARCHAR(200) PATH '$.FatherName',
    MotherName VARCHAR(200) PATH '$.MotherName', DOB VARCHAR(30) PATH '$.DOB', StudentAadharNumber VARCHAR(20) PATH '$.StudentAadharNumber',
    Gender VARCHAR(20) PATH '$.Gender', ClassEnquiry VARCHAR(100) PATH '$.ClassEnquiry', MobileNo1 VARCHAR(20) PATH '$.MobileNo1',
    MobileNo2 VARCHAR(20) PATH '$.MobileNo2', LandlineNo VARCHAR(20) PATH '$.LandlineNo', EnquiryDate VARCHAR(30) PATH '$.EnquiryDate',
    Category VARCHAR(100) PATH '$.Category', SubCategory VARCHAR(100) PATH '$.SubCategory', IsEWS VARCHAR(10) PATH '$.IsEWS',
    ReferBy VARCHAR(200) PATH '$.ReferBy', FatherOccupation VARCHAR(200) PATH '$.FatherOccupation',
    FatherQualification VARCHAR(200) PATH '$.FatherQualification', MotherOccupation VARCHAR(200) PATH '$.MotherOccupation',
    MotherQualification VARCHAR(200) PATH '$.MotherQualification', FatherAadharNumber VARCHAR(20) PATH '$.FatherAadharNumber',
    MotherAadharNumber VARCHAR(20) PATH '$.MotherAadharNumber', FamilyIdNumber VARCHAR(50) PATH '$.FamilyIdNumber',
    anniversaryDate VARCHAR(30) PATH '$.anniversaryDate', ParentBankAccountNumber VARCHAR(50) PATH '$.ParentBankAccountNumber',
    City VARCHAR(100) PATH '$.City', Pincode VARCHAR(10) PATH '$.Pincode', AddressLine1 VARCHAR(500) PATH '$.AddressLine1',
    AddressLine2 VARCHAR(500) PATH '$.AddressLine2', PreviousClass VARCHAR(100) PATH '$.PreviousClass', Percentage VARCHAR(20) PATH '$.Percentage',
    PreviousSchoolName VARCHAR(200) PATH '$.PreviousSchoolName', ShiftPrefrence VARCHAR(50) PATH '$.ShiftPrefrence',
    ExtraTalent VARCHAR(200) PATH '$.ExtraTalent', Problem VARCHAR(200) PATH '$.Problem', Description VARCHAR(1000) PATH '$.Description')) x;
  SELECT IFNULL(i.ClassEnquiry, '') INTO vBad FROM EnquiryImport i WHERE i.ClassId IS NULL OR IFNULL(TRIM(i.StudentName), '') = '' LIMIT 1;
  IF vBad IS NOT NULL THEN
    SET Rcode = 0, Rmessage = CONCAT('Row with class ''', vBad, ''' has no student name or the class does not exist');
    DROP TEMPORARY TABLE IF EXISTS EnquiryImport;
    LEAVE proc;
  END IF;
  INSERT INTO dbo.StudentEnquiryMaster (BranchId, StudentName, FatherName, MotherName, DOB, AadharNumber, GenderId, ClassIdEnquiryFor,
    MobileNo1, MobileNo2, LandlineNo, EnquiryDate, CategoryId, SubCategory, IsEWS, ReferalBy, FatherJobName, FatherMaxQualName, MotherJobName,
    MotherMaxQualName, FatherAadharNo, MotherAadharNo, FamilyId, AnniversaryDate, ParentsAccountNumber, CityId, Pincode, AddressLine1,
    AddressLine2, CurrentClassName, CurrentClassPercentage, CurrentSchoolName, ShiftPreference, TalentName, SpecialProblem,
    EnquiryDescription, InsertedUserID, IPAddress)
  SELECT BranchId, i.StudentName, i.FatherName, i.MotherName, dbo.StudentDate(i.DOB), i.StudentAadharNumber,
    CASE LOWER(i.Gender) WHEN 'male' THEN 1 WHEN 'm' THEN 1 WHEN 'female' THEN 2 WHEN 'f' THEN 2 WHEN 'other' THEN 3 ELSE 0 END,
    i.ClassId, i.MobileNo1, i.MobileNo2, i.LandlineNo, IFNULL(dbo.StudentDate(i.EnquiryDate), CURDATE()),
    IFNULL((SELECT cat.CategoryId FROM dbo.CategoryMaster cat WHERE cat.BranchId = BranchId AND cat.CategoryName = i.Category LIMIT 1), 0),
    i.SubCategory, IFNULL(i.IsEWS, '0'), i.ReferBy, i.FatherOccupation, i.FatherQualification, i.MotherOccupation, i.MotherQualification,
    i.FatherAadharNumber, i.MotherAadharNumber, i.FamilyIdNumber, dbo.StudentDate(i.anniversaryDate), i.ParentBankAccountNumber,
    IFNULL((SELECT ci.CityId FROM dbo.CityMaster ci WHERE ci.CityName = i.City LIMIT 1), 0), i.Pincode, i.AddressLine1, i.AddressLine2,
    i.PreviousClass, i.Percentage, i.PreviousSchoolName, i.ShiftPrefrence, i.ExtraTalent, i.Problem, i.Description,
    NULLIF(InsertedUserID, '') + 0, IPAddress
  FROM EnquiryImport i ORDER BY i.IndexNo + 0;
  SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' enquiries imported successfully');
  UPDATE dbo.StudentEnquiryMaster e SET e.EnquiryMasterCode = CONCAT('ENQ', e.StudentEnquiryMasterId) WHERE e.EnquiryMasterCode IS NULL;
  DROP TEMPORARY TABLE IF EXISTS EnquiryImport;
END //

-- Action: GET lists the admissions (enquiries with an admission date) of BranchId, newest first, at
-- most PageSize (0 = all) (StudentEnquiryMasterId: one, 0 = all); DELETE deactivates
-- StudentEnquiryMasterId and lists the rest. Rcode 0 when DELETE finds no such admission.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelStudentADMISSIONList(
  IN Action VARCHAR(50), IN StudentEnquiryMasterId INT, IN BranchId INT, IN SchoolId INT, IN PageSize INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vLimit BIGINT DEFAULT IF(IFNULL(PageSize, 0) > 0, PageSize, 1000000000);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'DELETE' THEN
    UPDATE dbo.StudentEnquiryMaster e SET e.IsActive = 0
    WHERE e.StudentEnquiryMasterId = StudentEnquiryMasterId AND e.BranchId = BranchId AND e.IsActive = 1 AND e.AdmissionDate IS NOT NULL;
    IF ROW_COUNT() > 0 THEN SET Rmessage = 'Admission deleted successfully';
    ELSE SET Rcode = 0, Rmessage = 'Admission not found'; END IF;
  END IF;
  SELECT e.* FROM dbo.StudentEnquiryDetail e
  WHERE e.BranchId = BranchId AND e.IsActive = 1 AND e.AdmissionDate IS NOT NULL
    AND (Action = 'DELETE' OR IFNULL(StudentEnquiryMasterId, 0) = 0 OR e.StudentEnquiryMasterId = StudentEnquiryMasterId)
  ORDER BY e.StudentEnquiryMasterId DESC
  LIMIT vLimit;
END //

-- Imports spreadsheet rows (lstExcel, JSON) of BranchId as admissions (admission date =
-- RegistrationDate, registered when a RegistrationAmount is given). Rcode is the count imported
-- (0, nothing saved, when a row has no name, no registration date, or a class the branch lacks).
CREATE OR REPLACE PROCEDURE dbo.sp_ImportStudentAdmission(
  IN lstExcel LONGTEXT, IN BranchId INT, IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vBad VARCHAR(200);
  DROP TEMPORARY TABLE IF EXISTS AdmissionImport;
  CREATE TEMPORARY TABLE AdmissionImport AS
  SELECT x.*, (SELECT c.ClassId FROM dbo.ClassMaster c WHERE c.BranchId = BranchId AND c.ClassName = x.Class LIMIT 1) AS ClassId
  FROM JSON_TABLE(IFNULL(lstExcel, '[]'), '$[*]' COLUMNS (
    StudentName VARCHAR(200) PATH '$.StudentName', Gender VARCHAR(20) PATH '$.Gender', Class VARCHAR(100) PATH '$.Class',
    City VARCHAR(100) PATH '$.City', MobileNo1 VARCHAR(20) PATH '$.MobileNo1', MobileNo2 VARCHAR(20) PATH '$.MobileNo2',
    LandlineNo VARCHAR(20) PATH '$.LandlineNo', RegistrationDate VARCHAR(30) PATH '$.RegistrationDate', Category VARCHAR(100) PATH '$.Category',
    AddressLine1 VARCHAR(500) PATH '$.AddressLine1', AddressLine2 VARCHAR(500) PATH '$.AddressLine2', CurrentClass VARCHAR(100) PATH '$.CurrentClass',
    FatherName VARCHAR(200) PATH '$.FatherName', MotherName VARCHAR(200) PATH '$.MotherName', ReferBy VARCHAR(200) PATH '$.ReferBy',
    Percentage VARCHAR(20) PATH '$.Percentage', CurrentSchoolName VARCHAR(200) PATH '$.CurrentSchoolName', ShiftPrefrence VARCHAR(50) PATH '$.ShiftPrefrence',
    IsEWS VARCHAR(10) PATH '$.IsEWS', FatherOccupation VARCHAR(200) PATH '$.FatherOccupation', FatherQualification VARCHAR(200) PATH '$.FatherQualification',
    MotherOccupation VARCHAR(200) PATH '$.MotherOccupation', MotherQualification VARCHAR(200) PATH '$.MotherQualification',
    ExtraTalent VARCHAR(200) PATH '$.ExtraTalent', Problem VARCHAR(200) PATH '$.Problem', Descriptions VARCHAR(1000) PATH '$.Descriptions',
    TransactionType VARCHAR(50) PATH '$.TransactionType', RegistrationAmount VARCHAR(50) PATH '$.RegistrationAmount',
    RegistrationRemarks VARCHAR(500) PATH '$.RegistrationRemarks', EnrollmentNo VARCHAR(50) PATH '$.EnrollmentNo', DOB VARCHAR(30) PATH '$.DOB')) x;
  SELECT IFNULL(i.Class, '') INTO vBad FROM AdmissionImport i
  WHERE i.ClassId IS NULL OR IFNULL(TRIM(i.StudentName), '') = '' OR dbo.StudentDate(i.RegistrationDate) IS NULL LIMIT 1;
  IF vBad IS NOT NULL OR NOT EXISTS (SELECT 1 FROM AdmissionImport) THEN
    SET Rcode = 0, Rmessage = CONCAT('Row with class ''', IFNULL(vBad, ''), ''' has no student name, no registration date or the class does not exist');
    DROP TEMPORARY TABLE IF EXISTS AdmissionImport;
    LEAVE proc;
  END IF;
  INSERT INTO dbo.StudentEnquiryMaster (BranchId, StudentName, GenderId, ClassIdEnquiryFor, CityId, MobileNo1, MobileNo2, LandlineNo,
    EnquiryDate, AdmissionDate, CategoryId, AddressLine1, AddressLine2, CurrentClassName, FatherName, MotherName, ReferalBy,
    CurrentClassPercentage, CurrentSchoolName, ShiftPreference, IsEWS, FatherJobName, FatherMaxQualName, MotherJobName, MotherMaxQualName,
    TalentName, SpecialProblem, EnquiryDescription, TransactionType, Amount, Remarks, IsRegistration,
    RegistrationDate, EnrollmentNo, DOB, InsertedUserID, IPAddress)
  SELECT BranchId, i.StudentName,
    CASE LOWER(i.Gender) WHEN 'male' THEN 1 WHEN 'm' THEN 1 WHEN 'female' THEN 2 WHEN 'f' THEN 2 WHEN 'other' THEN 3 ELSE 0 END,
    i.ClassId, IFNULL((SELECT ci.CityId FROM dbo.CityMaster ci WHERE ci.CityName = i.City LIMIT 1), 0), i.MobileNo1, i.MobileNo2, i.LandlineNo,
    dbo.StudentDate(i.RegistrationDate), dbo.StudentDate(i.RegistrationDate),
    IFNULL((SELECT cat.CategoryId FROM dbo.CategoryMaster cat WHERE cat.BranchId = BranchId AND cat.CategoryName = i.Category LIMIT 1), 0),
    i.AddressLine1, i.AddressLine2, i.CurrentClass, i.FatherName, i.MotherName, i.ReferBy, i.Percentage, i.CurrentSchoolName, i.ShiftPrefrence,
    IFNULL(i.IsEWS, '0'), i.FatherOccupation, i.FatherQualification, i.MotherOccupation, i.MotherQualification, i.ExtraTalent, i.Problem, i.Descriptions,
    i.TransactionType, IF(i.RegistrationAmount REGEXP '^[0-9]+(\\.[0-9]+)?$', i.RegistrationAmount, 0), i.RegistrationRemarks,
    IF(IFNULL(i.RegistrationAmount, '') = '', 0, 1), IF(IFNULL(i.RegistrationAmount, '') = '', NULL, CURDATE()), i.EnrollmentNo, dbo.StudentDate(i.DOB), NULLIF(InsertedUserID, '') + 0, IPAddress
  FROM AdmissionImport i;
  SET Rcode = ROW_COUNT(), Rmessage = 'Admissions imported successfully';
  UPDATE dbo.StudentEnquiryMaster e SET e.EnquiryMasterCode = CONCAT('ENQ', e.StudentEnquiryMasterId) WHERE e.EnquiryMasterCode IS NULL;
  DROP TEMPORARY TABLE IF EXISTS AdmissionImport;
END //

-- Action: PROMOTE (any value) moves the students of tvp (JSON rows StudentId) that are in BranchFrom
-- / ClassFrom (/ SectionFrom when not 0) to BranchTo / ClassTo / SectionTo and records each move.
-- Rcode 1 with the count; 0 when none of them is there or ClassTo is not of BranchTo.
CREATE OR REPLACE PROCEDURE dbo.StudentSessionPromote2023(
  IN Action VARCHAR(50), IN BranchFrom INT, IN ClassFrom INT, IN SectionFrom INT, IN BranchTo INT, IN ClassTo INT, IN SectionTo VARCHAR(20),
  IN tvp LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
proc: BEGIN
  DECLARE vCount INT;
  IF NOT EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.ClassId = ClassTo AND c.BranchId = BranchTo) THEN
    SET Rcode = 0, Rmessage = 'The class to promote to is not of the branch';
    LEAVE proc;
  END IF;
  DROP TEMPORARY TABLE IF EXISTS PromoteStudent;
  CREATE TEMPORARY TABLE PromoteStudent AS
  SELECT s.StudentMasterId, s.SectionId FROM dbo.StudentMaster s
  JOIN JSON_TABLE(IFNULL(tvp, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) x ON x.StudentId = s.StudentMasterId
  WHERE s.BranchId = BranchFrom AND s.ClassId = ClassFrom AND (IFNULL(SectionFrom, 0) = 0 OR s.SectionId = SectionFrom);
  SELECT COUNT(*) INTO vCount FROM PromoteStudent;
  IF vCount = 0 THEN
    SET Rcode = 0, Rmessage = 'None of the students is in the class promoted from';
  ELSE
    INSERT INTO dbo.StudentSessionPromotion (StudentId, BranchFrom, ClassFrom, SectionFrom, BranchTo, ClassTo, SectionTo)
    SELECT p.StudentMasterId, BranchFrom, ClassFrom, p.SectionId, BranchTo, ClassTo, IFNULL(NULLIF(SectionTo, '') + 0, 0) FROM PromoteStudent p;
    UPDATE dbo.StudentMaster s JOIN PromoteStudent p ON p.StudentMasterId = s.StudentMasterId
    SET s.BranchId = BranchTo, s.ClassId = ClassTo, s.SectionId = IFNULL(NULLIF(SectionTo, '') + 0, 0), s.UpdatedOn = NOW();
    SET Rcode = 1, Rmessage = CONCAT(vCount, ' students promoted');
  END IF;
  DROP TEMPORARY TABLE IF EXISTS PromoteStudent;
END //

-- Action: GET (any value lists). The active students of BranchId / CurrentClassId / SectionId (0 =
-- all sections) that can be promoted.
CREATE OR REPLACE PROCEDURE dbo.getStudentSessionPromote(
  IN Action VARCHAR(50), IN BranchId INT, IN CurrentClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.*, v.ClassName AS CurrentClassName, v.ClassId AS CurrentClassId FROM dbo.StudentDetail v
  WHERE v.IsActive = 1 AND v.BranchId = BranchId AND v.ClassId = CurrentClassId AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
  ORDER BY v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================== StudentExamModulewise =====================
-- The students who answered exam module ModuleId and whose checking is not finalized yet.
CREATE OR REPLACE PROCEDURE dbo.SP_GetStudentListExamModuleWiseForChecking(IN ModuleId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentMasterId, v.StudentName, v.ClassName, v.SectionName AS Section, v.EnrollmentNo, v.RollNo
  FROM dbo.StudentDetail v
  WHERE EXISTS (SELECT 1 FROM dbo.StudentAnswer a WHERE a.StudentId = v.StudentMasterId AND a.ModuleId = ModuleId)
    AND NOT EXISTS (SELECT 1 FROM dbo.StudentModuleResult r WHERE r.StudentId = v.StudentMasterId AND r.ModuleId = ModuleId)
  ORDER BY v.ClassId, v.SectionId, v.RollNo + 0, v.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Marks the answers in lstExcel (JSON rows QuestionId, QuestionMark, StudentId, CheckerComment,
-- CheckerAnswer) as checked by InsertedUserID. Rcode 1 with the count; 0 when no row matches an
-- answer or a module of a row is already finalized.
CREATE OR REPLACE PROCEDURE dbo.SP_CheckQuestionModuleStudentwise(
  IN lstExcel LONGTEXT, IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT;
  DROP TEMPORARY TABLE IF EXISTS CheckedAnswer;
  CREATE TEMPORARY TABLE CheckedAnswer AS
  SELECT a.Id, a.ModuleId, a.StudentId, x.QuestionMark, x.CheckerComment, x.CheckerAnswer
  FROM JSON_TABLE(IFNULL(lstExcel, '[]'), '$[*]' COLUMNS (QuestionId INT PATH '$.QuestionId', QuestionMark VARCHAR(20) PATH '$.QuestionMark',
    StudentId INT PATH '$.StudentId', CheckerComment VARCHAR(1000) PATH '$.CheckerComment', CheckerAnswer TEXT PATH '$.CheckerAnswer')) x
  JOIN dbo.StudentAnswer a ON a.QuestionId = x.QuestionId AND a.StudentId = x.StudentId;
  SELECT COUNT(*) INTO vCount FROM CheckedAnswer;
  IF vCount = 0 THEN
    SET Rcode = 0, Rmessage = 'No answer found for these questions';
  ELSEIF EXISTS (SELECT 1 FROM CheckedAnswer c JOIN dbo.StudentModuleResult r ON r.ModuleId = c.ModuleId AND r.StudentId = c.StudentId) THEN
    SET Rcode = 0, Rmessage = 'The checking of this module is already finalized';
  ELSE
    UPDATE dbo.StudentAnswer a JOIN CheckedAnswer c ON c.Id = a.Id
    SET a.MarksObtained = IFNULL(NULLIF(c.QuestionMark, '') + 0, 0), a.CheckerComment = c.CheckerComment, a.CheckedAnswer = c.CheckerAnswer,
      a.IsChecked = 1, a.CheckedBy = NULLIF(InsertedUserID, '') + 0, a.CheckedOn = NOW();
    SET Rcode = 1, Rmessage = CONCAT(vCount, ' answers checked');
  END IF;
  DROP TEMPORARY TABLE IF EXISTS CheckedAnswer;
END //

-- Finalizes the checking of module ModuleId for StudentId: its total is the sum of the marks given.
-- Rcode 1; 0 when the student has no answer in the module, an answer is not checked yet, or it is
-- already finalized.
CREATE OR REPLACE PROCEDURE dbo.SP_FinalizeModuleChecking(
  IN StudentId INT, IN ModuleId VARCHAR(20), IN InsertedUserID VARCHAR(20), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentAnswer a WHERE a.StudentId = StudentId AND a.ModuleId = ModuleId) THEN
    SET Rcode = 0, Rmessage = 'The student has no answer in this module';
  ELSEIF EXISTS (SELECT 1 FROM dbo.StudentModuleResult r WHERE r.StudentId = StudentId AND r.ModuleId = ModuleId) THEN
    SET Rcode = 0, Rmessage = 'The checking of this module is already finalized';
  ELSEIF EXISTS (SELECT 1 FROM dbo.StudentAnswer a WHERE a.StudentId = StudentId AND a.ModuleId = ModuleId AND a.IsChecked = 0) THEN
    SET Rcode = 0, Rmessage = 'Check every answer first';
  ELSE
    INSERT INTO dbo.StudentModuleResult (ModuleId, StudentId, TotalMarks, FinalizedBy, IPAddress)
    SELECT ModuleId, StudentId, IFNULL(SUM(a.MarksObtained), 0), NULLIF(InsertedUserID, '') + 0, IPAddress
    FROM dbo.StudentAnswer a WHERE a.StudentId = StudentId AND a.ModuleId = ModuleId;
    SET Rcode = 1, Rmessage = 'Module checking finalized';
  END IF;
END //

-- ===================== StudentMedicalDetails =====================
-- Action: GET returns the medical record of StudentId (kept on dbo.StudentMaster; Id is the
-- student's id); SAVE / UPDATE (any other value) sets it and returns it. Rcode 0 when there is no
-- such student (of BranchId when given).
CREATE OR REPLACE PROCEDURE dbo.SaveGetStudentMedicalDetails(
  IN Action VARCHAR(50), IN StudentId INT, IN Id INT, IN BranchId INT, IN CreatedBy VARCHAR(50), IN BloodGroup VARCHAR(10), IN Weight VARCHAR(20),
  IN SufferingAnyDisease VARCHAR(200), IN eyedisease VARCHAR(200), IN AnyTypeAllergy VARCHAR(200), IN Height VARCHAR(20),
  IN AnyDisability VARCHAR(200), IN AnyRemarks VARCHAR(500), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND (IFNULL(BranchId, 0) = 0 OR s.BranchId = BranchId)) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    UPDATE dbo.StudentMaster s SET s.BloodGroup = BloodGroup, s.Weight = Weight, s.SufferingAnyDisease = SufferingAnyDisease,
      s.EyeDisease = eyedisease, s.AnyTypeAllergy = AnyTypeAllergy, s.Height = Height, s.AnyDisability = AnyDisability,
      s.AnyRemarks = AnyRemarks, s.UpdatedOn = NOW(), s.IPAddress = IpAddress
    WHERE s.StudentMasterId = StudentId;
    SET Rcode = 1, Rmessage = 'Medical details saved successfully';
  END IF;
  SELECT s.StudentMasterId AS Id, s.StudentMasterId AS StudentId, s.BranchId, s.BloodGroup, s.Weight, s.SufferingAnyDisease,
    s.EyeDisease AS eyedisease, s.AnyTypeAllergy, s.Height, s.AnyDisability, s.AnyRemarks, IFNULL(s.UpdatedOn, s.InsertedOn) AS UploadDate
  FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND Rcode = 1;
END //

-- Action: GET returns the medical records of StaffId; SAVE adds one (Id 0) or UPDATE changes record
-- Id, and returns the staff member's records. Rcode 0 when the staff member (or record Id) does not exist.
CREATE OR REPLACE PROCEDURE dbo.SaveGetStaffMedicalDetails(
  IN Action VARCHAR(50), IN StaffId INT, IN Id INT, IN BranchId INT, IN CreatedBy VARCHAR(50), IN BloodGroup VARCHAR(10), IN Weight VARCHAR(20),
  IN SufferingAnyDisease VARCHAR(200), IN eyedisease VARCHAR(200), IN AnyTypeAllergy VARCHAR(200), IN Height VARCHAR(20),
  IN AnyDisability VARCHAR(200), IN AnyRemarks VARCHAR(500), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action <> 'GET' AND IFNULL(Id, 0) = 0 THEN
    INSERT INTO dbo.StaffMedicalDetail (StaffId, BranchId, BloodGroup, Weight, Height, SufferingAnyDisease, EyeDisease, AnyTypeAllergy,
      AnyDisability, AnyRemarks, CreatedBy, IpAddress)
    VALUES (StaffId, IFNULL(BranchId, (SELECT s.BranchId FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId)), BloodGroup, Weight, Height,
      SufferingAnyDisease, eyedisease, AnyTypeAllergy, AnyDisability, AnyRemarks, CreatedBy, IpAddress);
    SET Rmessage = 'Medical details saved successfully';
  ELSEIF Action <> 'GET' THEN
    UPDATE dbo.StaffMedicalDetail m SET m.BloodGroup = BloodGroup, m.Weight = Weight, m.Height = Height, m.SufferingAnyDisease = SufferingAnyDisease,
      m.EyeDisease = eyedisease, m.AnyTypeAllergy = AnyTypeAllergy, m.AnyDisability = AnyDisability, m.AnyRemarks = AnyRemarks,
      m.IpAddress = IpAddress, m.UploadDate = NOW()
    WHERE m.Id = Id AND m.StaffId = StaffId;
    IF ROW_COUNT() > 0 THEN SET Rmessage = 'Medical details updated successfully';
    ELSE SET Rcode = 0, Rmessage = 'Medical record not found'; END IF;
  END IF;
  SELECT m.Id, m.StaffId, m.BranchId, m.BloodGroup, m.Weight, m.SufferingAnyDisease, m.EyeDisease AS eyedisease, m.AnyTypeAllergy,
    m.Height, m.AnyDisability, m.AnyRemarks, m.UploadDate
  FROM dbo.StaffMedicalDetail m WHERE m.StaffId = StaffId ORDER BY m.Id DESC;
END //

-- Action: GET lists the medical history of StudentId; SAVE (any other value) adds an entry
-- (TodayDisease, Medician) and lists it. Rcode 0 when there is no such student or SAVE has no disease.
CREATE OR REPLACE PROCEDURE dbo.SaveGetStudentMedicalHistory(
  IN Action VARCHAR(50), IN StudentId INT, IN BranchId INT, IN CreatedBy VARCHAR(50), IN TodayDisease VARCHAR(500), IN Medician VARCHAR(500),
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF Action <> 'GET' THEN
    IF IFNULL(TodayDisease, '') = '' THEN
      SET Rcode = 0, Rmessage = 'Disease is required';
    ELSE
      INSERT INTO dbo.StudentMedicalHistory (StudentId, BranchId, TodayDisease, Medician, CreatedBy, IpAddress)
      VALUES (StudentId, IFNULL(BranchId, (SELECT s.BranchId FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId)), TodayDisease, Medician, CreatedBy, IpAddress);
      SET Rmessage = 'Medical history saved successfully';
    END IF;
  END IF;
  SELECT h.Id, h.TodayDisease, h.Medician, h.UploadDate FROM dbo.StudentMedicalHistory h WHERE h.StudentId = StudentId ORDER BY h.Id DESC;
END //

-- As SaveGetStudentMedicalHistory, for StaffId.
CREATE OR REPLACE PROCEDURE dbo.SaveGetStaffMedicalHistory(
  IN Action VARCHAR(50), IN StaffId INT, IN BranchId INT, IN CreatedBy VARCHAR(50), IN TodayDisease VARCHAR(500), IN Medician VARCHAR(500),
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action <> 'GET' THEN
    IF IFNULL(TodayDisease, '') = '' THEN
      SET Rcode = 0, Rmessage = 'Disease is required';
    ELSE
      INSERT INTO dbo.StaffMedicalHistory (StaffId, BranchId, TodayDisease, Medician, CreatedBy, IpAddress)
      VALUES (StaffId, IFNULL(BranchId, (SELECT s.BranchId FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId)), TodayDisease, Medician, CreatedBy, IpAddress);
      SET Rmessage = 'Medical history saved successfully';
    END IF;
  END IF;
  SELECT h.Id, h.TodayDisease, h.Medician, h.UploadDate FROM dbo.StaffMedicalHistory h WHERE h.StaffId = StaffId ORDER BY h.Id DESC;
END //

-- Action: SAVE adds a history entry of StudentId with the medicine items of StudentMedicalHistoryNew
-- (JSON rows Studentid, ItemId, Qty); UPDATE changes entry Id (its items replaced); GET (any other
-- value) changes nothing. Returns the student's entries. Rcode 0 when the student or entry does not exist.
CREATE OR REPLACE PROCEDURE dbo.SaveGetStudentMedicalHistoryNew(
  IN StudentMedicalHistoryNew LONGTEXT, IN Action VARCHAR(50), IN Id INT, IN StudentId INT, IN BranchId INT, IN CreatedBy VARCHAR(50),
  IN TodayDisease VARCHAR(500), IN Medician VARCHAR(500), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT Id;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.StudentMedicalHistory (StudentId, BranchId, TodayDisease, Medician, CreatedBy, IpAddress)
    VALUES (StudentId, IFNULL(BranchId, 0), TodayDisease, Medician, CreatedBy, IpAddress);
    SET vId = LAST_INSERT_ID(), Rmessage = 'Medical history saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.StudentMedicalHistory h SET h.TodayDisease = TodayDisease, h.Medician = Medician, h.IpAddress = IpAddress
    WHERE h.Id = Id AND h.StudentId = StudentId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.StudentMedicalHistory h WHERE h.Id = Id AND h.StudentId = StudentId) THEN
      SET Rcode = 0, Rmessage = 'Medical history not found';
    ELSE
      DELETE FROM dbo.StudentMedicalHistoryItem WHERE MedHisId = Id;
      SET Rmessage = 'Medical history updated successfully';
    END IF;
  END IF;
  IF Rcode = 1 AND Action IN ('SAVE', 'UPDATE') THEN
    INSERT INTO dbo.StudentMedicalHistoryItem (MedHisId, StudentId, ItemId, Qty)
    SELECT vId, IFNULL(x.Studentid, StudentId), x.ItemId, IFNULL(x.Qty, 0)
    FROM JSON_TABLE(IFNULL(StudentMedicalHistoryNew, '[]'), '$[*]' COLUMNS (Studentid INT PATH '$.Studentid', ItemId INT PATH '$.ItemId', Qty DECIMAL(10,2) PATH '$.Qty')) x
    WHERE x.ItemId IS NOT NULL;
  END IF;
  SELECT h.Id, h.TodayDisease, h.Medician, h.UploadDate FROM dbo.StudentMedicalHistory h WHERE h.StudentId = StudentId ORDER BY h.Id DESC;
END //

-- The medical history entries of StudentId (of every student of BranchId when StudentId is 0), one
-- row per medicine item given (entries without items once, with zero item fields).
CREATE OR REPLACE PROCEDURE dbo.GetStudentMedicalHistoryNew2(
  IN Action VARCHAR(50), IN Id INT, IN StudentId INT, IN BranchId INT, IN CreatedBy VARCHAR(50), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT h.Id, h.StudentId AS Studentid, h.TodayDisease, s.StudentName, b.BranchName, DATE_FORMAT(h.UploadDate, '%d-%m-%Y') AS CreateOn,
    h.Medician, IFNULL(i.Id, 0) AS Id2, IFNULL(i.MedHisId, 0) AS MedHisId, IFNULL(i.StudentId, 0) AS Studentid2,
    IFNULL(i.ItemId, 0) AS ItemId2, IFNULL(i.Qty, 0) AS Qty2, a.AssetName
  FROM dbo.StudentMedicalHistory h
  JOIN dbo.StudentMaster s ON s.StudentMasterId = h.StudentId
  LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
  LEFT JOIN dbo.StudentMedicalHistoryItem i ON i.MedHisId = h.Id
  LEFT JOIN dbo.AssetName a ON a.AssetNameId = i.ItemId
  WHERE IF(IFNULL(StudentId, 0) = 0, s.BranchId = BranchId, h.StudentId = StudentId) AND (IFNULL(Id, 0) = 0 OR h.Id = Id)
  ORDER BY h.Id DESC, i.Id;
  SET Rcode = 1, Rmessage = 'Success';
END //
DELIMITER ;
