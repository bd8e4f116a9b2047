-- GATEPASS: visitor appointments and gate passes, student exit passes and parent approval,
-- VIP and black lists, staff appointments, hostel gate passes, visit purposes and the people
-- visitors meet, event registration/attendance, gate-pass staff; and the dbo look-ups that
-- the Common classes share (countries, states, cities, common values, image paths).

-- Columns that the gate pass reads on the shared tables.
ALTER TABLE dbo.StudentMaster
  ADD COLUMN IF NOT EXISTS Guardian3Name TEXT NULL,
  ADD COLUMN IF NOT EXISTS Guardian4Name TEXT NULL,
  ADD COLUMN IF NOT EXISTS Guardian5Name TEXT NULL,
  ADD COLUMN IF NOT EXISTS GuardianImage3 TEXT NULL,
  ADD COLUMN IF NOT EXISTS GuardianImage4 TEXT NULL,
  ADD COLUMN IF NOT EXISTS GuardianImage5 TEXT NULL;

-- Countries, states, cities and common values are in Common.sql; a city's pin code:
ALTER TABLE dbo.CityMaster ADD COLUMN IF NOT EXISTS PinCode VARCHAR(10) NULL;

-- Hostel rooms, beds and their students are db/Hostel.sql's (the hostel gate pass reads them).

-- One visit: a visitor (AppointmentBy, ContactNo) who comes to meet someone (ContactPerson /
-- AppointmentWithId) for a purpose, or who takes a student (StudentID) out on a gate pass.
-- InTime is the entry at the gate (for a hostel student's pass: the student's return), OutTime
-- the leaving. OTP is the visitor's code. IsHostel marks the hostel gate passes.
CREATE TABLE IF NOT EXISTS gatepass.tblAppointment (
  AppointmentID INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentID INT NULL,
  StaffId INT NULL,
  AppointmentFor VARCHAR(500) NULL,
  ContactPerson VARCHAR(200) NULL,
  AppointmentBy VARCHAR(200) NULL,
  AppointmentDate DATETIME NULL,
  IsAdvanceAppointment INT NOT NULL DEFAULT 0,
  AppointmentStatus VARCHAR(50) NULL,
  ContactNo VARCHAR(20) NULL,
  EmailID VARCHAR(200) NULL,
  Profession VARCHAR(200) NULL,
  Address VARCHAR(500) NULL,
  Country VARCHAR(100) NULL,
  State VARCHAR(100) NULL,
  City VARCHAR(100) NULL,
  PinCode VARCHAR(10) NULL,
  Companion VARCHAR(200) NULL,
  Remarks VARCHAR(500) NULL,
  Image VARCHAR(500) NULL,
  ID1Image VARCHAR(500) NULL,
  ID2Image VARCHAR(500) NULL,
  ID1Text VARCHAR(100) NULL,
  ID2Text VARCHAR(100) NULL,
  ID1Type VARCHAR(50) NULL,
  ID2Type VARCHAR(50) NULL,
  IsGatePassGenerated INT NOT NULL DEFAULT 0,
  GatePassGenerationDate DATETIME NULL,
  InTime DATETIME NULL,
  OutTime VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CompanyName VARCHAR(200) NULL,
  ExpectedTime VARCHAR(50) NULL,
  OutTimeImagePath VARCHAR(500) NULL,
  MeetingOutTime VARCHAR(50) NULL,
  OTP INT NULL,
  IsRead VARCHAR(10) NULL,
  AppointmentWithId INT NULL,
  VisitorType VARCHAR(50) NULL,
  Relation VARCHAR(50) NULL,
  PurposeId INT NULL,
  IsHostel INT NOT NULL DEFAULT 0,
  IsExitPass INT NOT NULL DEFAULT 0,
  ExitPassDate DATETIME NULL,
  ExitRemarks VARCHAR(500) NULL,
  ProposedInTime VARCHAR(50) NULL,
  ProposedOutTime VARCHAR(50) NULL,
  ParentApprovalStatus VARCHAR(20) NULL,
  Approval_RejectionDate DATETIME NULL,
  RejectReason VARCHAR(500) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS gatepass.VIPVisitor (
  VIPVisitorID INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  VisitorName VARCHAR(200) NULL,
  ContactNo VARCHAR(20) NOT NULL,
  Email VARCHAR(200) NULL,
  Image VARCHAR(500) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS gatepass.BlackList (
  BlackListID INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  MobileNo VARCHAR(20) NOT NULL,
  Name VARCHAR(200) NULL,
  Email VARCHAR(200) NULL,
  Image VARCHAR(500) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A staff member's appointment to go out (OutTime) and come back (InTime) on a day.
CREATE TABLE IF NOT EXISTS gatepass.StaffAppointment (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  OTP INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  AppointmentDate DATE NULL,
  OutTime VARCHAR(50) NULL,
  InTime VARCHAR(50) NULL,
  Remarks VARCHAR(500) NULL,
  Uploaddate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS gatepass.PurposeMaster (
  PurposeId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Purpose VARCHAR(200) NOT NULL,
  PurposeType VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The people (or offices) a visitor can be sent to meet.
CREATE TABLE IF NOT EXISTS gatepass.AppointmentWith (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Appointmentwith VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A delegate registered for an event, known by UniqueId.
CREATE TABLE IF NOT EXISTS gatepass.EventRegistration (
  UniqueId VARCHAR(50) PRIMARY KEY,
  EventId VARCHAR(50) NULL,
  VisitorName VARCHAR(200) NULL,
  FatherName VARCHAR(200) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  BranchId INT NULL,
  TimeStamp DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  DistrictNumber VARCHAR(50) NULL,
  GalriRioName VARCHAR(200) NULL,
  PostHeldPast VARCHAR(200) NULL,
  PostHeldPresent VARCHAR(200) NULL,
  GalriRioClubName VARCHAR(200) NULL,
  Email VARCHAR(200) NULL,
  Address VARCHAR(500) NULL,
  City VARCHAR(100) NULL,
  State VARCHAR(100) NULL,
  PostalCode VARCHAR(20) NULL,
  Country VARCHAR(100) NULL,
  WhtsappNumber VARCHAR(20) NULL,
  MobileNo VARCHAR(20) NULL,
  ModeofTravel VARCHAR(50) NULL,
  DateOfArrival VARCHAR(20) NULL,
  ArrivalTime VARCHAR(20) NULL,
  DateOfDeparture VARCHAR(20) NULL,
  DepartureTime VARCHAR(20) NULL,
  InCaseOfMedicalEmergency VARCHAR(500) NULL,
  MedicalInsurance VARCHAR(200) NULL,
  Remarks VARCHAR(500) NULL,
  Status VARCHAR(50) NULL
);

-- A delegate's entry (EnterDateTime) into and exit (OutDateTime) from an event.
CREATE TABLE IF NOT EXISTS gatepass.EventAttendance (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UniqueId VARCHAR(50) NOT NULL,
  EventId VARCHAR(50) NULL,
  EnterDateTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  OutDateTime VARCHAR(50) NULL,
  IsActive VARCHAR(10) NULL,
  CreatedBy INT NULL,
  TimeStamp DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Staff who work at the gate (guards and the like).
CREATE TABLE IF NOT EXISTS gatepass.PassStaffMaster (
  PassStaffMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  PassStaffName VARCHAR(200) NOT NULL,
  PassStaffCode VARCHAR(50) NULL,
  GenderId INT NOT NULL DEFAULT 0,
  CityId INT NOT NULL DEFAULT 0,
  MobileNo1 VARCHAR(20) NULL,
  MobileNo2 VARCHAR(20) NULL,
  EmergencyMobileNo VARCHAR(20) NULL,
  AddressLine1 VARCHAR(500) NULL,
  AddressLine2 VARCHAR(500) NULL,
  ImagePath VARCHAR(500) NULL,
  AadharNo VARCHAR(20) NULL,
  PanNo VARCHAR(20) NULL,
  AadharId INT NULL,
  PanId INT NULL,
  OtherDocId INT NULL,
  AAdharPath VARCHAR(500) NULL,
  PanPath VARCHAR(500) NULL,
  OtherDocPath VARCHAR(500) NULL,
  OtherDocument VARCHAR(200) NULL,
  JoiningDate DATE NULL,
  StaffCategoryId INT NOT NULL DEFAULT 0,
  HaveAppacces INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A date the client sends as yyyy-MM-dd or dd-MM-yyyy (or dd/MM/yyyy); NULL when empty.
CREATE OR REPLACE FUNCTION gatepass.ToDate(Value VARCHAR(30)) RETURNS DATE DETERMINISTIC
  RETURN CASE
    WHEN Value REGEXP '^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}' THEN STR_TO_DATE(LEFT(Value, 10), '%Y-%m-%d')
    WHEN Value REGEXP '^[0-9]{1,2}[-/][0-9]{1,2}[-/][0-9]{4}' THEN STR_TO_DATE(REPLACE(LEFT(Value, 10), '/', '-'), '%d-%m-%Y')
    ELSE NULL END;

-- A date and time as the gate-pass lists show it.
CREATE OR REPLACE FUNCTION gatepass.Fmt(Value DATETIME) RETURNS VARCHAR(20) DETERMINISTIC
  RETURN DATE_FORMAT(Value, '%Y-%m-%d %H:%i:%s');

-- A new visitor code.
CREATE OR REPLACE FUNCTION gatepass.NewOtp() RETURNS INT NOT DETERMINISTIC
  RETURN FLOOR(100000 + RAND() * 900000);

-- 1 when ContactNo is an active VIP of BranchId.
CREATE OR REPLACE FUNCTION gatepass.IsVip(BranchId INT, ContactNo VARCHAR(20)) RETURNS INT
  RETURN EXISTS (SELECT 1 FROM gatepass.VIPVisitor v WHERE v.BranchId = BranchId AND v.ContactNo = ContactNo AND v.IsActive = 1);

DELIMITER //

-- ============================== Visitor appointments ==============================

-- Saves a visit (AppointmentID 0: new, else the update of that visit). A visit for today or
-- without a date is a walk-in: the visitor is in (InTime now, status Active); a later date is an
-- advance appointment (status Pending). A visit that takes a student out waits for the
-- parent's approval. Rcode 0: no branch, no visitor name, or an unknown AppointmentID.
CREATE OR REPLACE PROCEDURE gatepass.SP_AddUpdateAppointment(
  IN AppointmentID INT, IN AppointmentFor VARCHAR(500), IN ContactPerson VARCHAR(200), IN AppointmentDate DATETIME,
  IN AppointmentBy VARCHAR(200), IN ContactNumber VARCHAR(20), IN EmailID VARCHAR(200), IN Profession VARCHAR(200),
  IN Address VARCHAR(500), IN Country VARCHAR(100), IN State VARCHAR(100), IN City VARCHAR(100), IN PinCode VARCHAR(10),
  IN Companion VARCHAR(200), IN Remarks VARCHAR(500), IN Image VARCHAR(500), IN StudentID VARCHAR(20),
  IN IsGatePassGenerated INT, IN ID1Image VARCHAR(500), IN ID2Image VARCHAR(500), IN ID1Text VARCHAR(100),
  IN ID2Text VARCHAR(100), IN ID1Type VARCHAR(50), IN ID2Type VARCHAR(50), IN InsertedUserID INT, IN BranchID VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL gatepass.SaveAppointment(0, AppointmentID, AppointmentFor, ContactPerson, AppointmentDate, AppointmentBy, ContactNumber,
    EmailID, Profession, Address, Country, State, City, PinCode, Companion, Remarks, Image, StudentID, IsGatePassGenerated,
    ID1Image, ID2Image, ID1Text, ID2Text, ID1Type, ID2Type, InsertedUserID, BranchID, Rcode, Rmessage);
END //

-- The hostel form of SP_AddUpdateAppointment: a hostel student's gate pass. InTime stays empty
-- until the student is back.
CREATE OR REPLACE PROCEDURE gatepass.SP_AddUpdateHostelAppointment(
  IN AppointmentID INT, IN AppointmentFor VARCHAR(500), IN ContactPerson VARCHAR(200), IN AppointmentDate DATETIME,
  IN AppointmentBy VARCHAR(200), IN ContactNumber VARCHAR(20), IN EmailID VARCHAR(200), IN Profession VARCHAR(200),
  IN Address VARCHAR(500), IN Country VARCHAR(100), IN State VARCHAR(100), IN City VARCHAR(100), IN PinCode VARCHAR(10),
  IN Companion VARCHAR(200), IN Remarks VARCHAR(500), IN Image VARCHAR(500), IN StudentID VARCHAR(20),
  IN IsGatePassGenerated INT, IN ID1Image VARCHAR(500), IN ID2Image VARCHAR(500), IN ID1Text VARCHAR(100),
  IN ID2Text VARCHAR(100), IN ID1Type VARCHAR(50), IN ID2Type VARCHAR(50), IN InsertedUserID INT, IN BranchID VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL gatepass.SaveAppointment(1, AppointmentID, AppointmentFor, ContactPerson, AppointmentDate, AppointmentBy, ContactNumber,
    EmailID, Profession, Address, Country, State, City, PinCode, Companion, Remarks, Image, StudentID, IsGatePassGenerated,
    ID1Image, ID2Image, ID1Text, ID2Text, ID1Type, ID2Type, InsertedUserID, BranchID, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE gatepass.SaveAppointment(
  IN pHostel INT, IN pId INT, IN pFor VARCHAR(500), IN pContactPerson VARCHAR(200), IN pDate DATETIME,
  IN pBy VARCHAR(200), IN pContactNo VARCHAR(20), IN pEmail VARCHAR(200), IN pProfession VARCHAR(200),
  IN pAddress VARCHAR(500), IN pCountry VARCHAR(100), IN pState VARCHAR(100), IN pCity VARCHAR(100), IN pPinCode VARCHAR(10),
  IN pCompanion VARCHAR(200), IN pRemarks VARCHAR(500), IN pImage VARCHAR(500), IN pStudentID VARCHAR(20),
  IN pGatePass INT, IN pID1Image VARCHAR(500), IN pID2Image VARCHAR(500), IN pID1Text VARCHAR(100),
  IN pID2Text VARCHAR(100), IN pID1Type VARCHAR(50), IN pID2Type VARCHAR(50), IN pUser INT, IN pBranch VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranch INT DEFAULT NULLIF(NULLIF(pBranch, ''), '0');
  DECLARE vStudent INT DEFAULT NULLIF(NULLIF(pStudentID, ''), '0');
  DECLARE vAdvance INT DEFAULT IF(pDate IS NOT NULL AND DATE(pDate) > CURDATE(), 1, 0);
  IF vBranch IS NULL OR IFNULL(TRIM(pBy), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Branch and visitor name are required';
  ELSEIF IFNULL(pId, 0) = 0 THEN
    INSERT INTO gatepass.tblAppointment (BranchId, StudentID, AppointmentFor, ContactPerson, AppointmentDate, IsAdvanceAppointment,
      AppointmentStatus, AppointmentBy, ContactNo, EmailID, Profession, Address, Country, State, City, PinCode, Companion, Remarks,
      Image, ID1Image, ID2Image, ID1Text, ID2Text, ID1Type, ID2Type, IsGatePassGenerated, GatePassGenerationDate, InTime, OTP,
      IsHostel, ParentApprovalStatus, CreatedBy)
    VALUES (vBranch, vStudent, pFor, pContactPerson, IFNULL(pDate, NOW()), vAdvance,
      IF(vAdvance = 1 OR pHostel = 1, 'Pending', 'Active'), pBy, pContactNo, pEmail, pProfession, pAddress, pCountry, pState, pCity,
      pPinCode, pCompanion, pRemarks, pImage, pID1Image, pID2Image, pID1Text, pID2Text, pID1Type, pID2Type, IFNULL(pGatePass, 0),
      IF(IFNULL(pGatePass, 0) = 1, NOW(), NULL), IF(vAdvance = 1 OR pHostel = 1, NULL, NOW()), gatepass.NewOtp(),
      pHostel, IF(vStudent IS NULL, NULL, 'Pending'), pUser);
    SET Rcode = 1, Rmessage = 'Appointment saved';
  ELSEIF NOT EXISTS (SELECT 1 FROM gatepass.tblAppointment a WHERE a.AppointmentID = pId AND a.BranchId = vBranch) THEN
    SET Rcode = 0, Rmessage = 'Appointment not found';
  ELSE
    UPDATE gatepass.tblAppointment a
       SET a.StudentID = vStudent, a.AppointmentFor = pFor, a.ContactPerson = pContactPerson,
           a.AppointmentDate = IFNULL(pDate, a.AppointmentDate), a.AppointmentBy = pBy, a.ContactNo = pContactNo,
           a.EmailID = pEmail, a.Profession = pProfession, a.Address = pAddress, a.Country = pCountry, a.State = pState,
           a.City = pCity, a.PinCode = pPinCode, a.Companion = pCompanion, a.Remarks = pRemarks, a.Image = pImage,
           a.ID1Image = pID1Image, a.ID2Image = pID2Image, a.ID1Text = pID1Text, a.ID2Text = pID2Text,
           a.ID1Type = pID1Type, a.ID2Type = pID2Type
     WHERE a.AppointmentID = pId;
    SET Rcode = 1, Rmessage = 'Appointment updated';
  END IF;
END //

-- The visit rows that the appointment lists read.
CREATE OR REPLACE PROCEDURE gatepass.ListAppointments(IN pBranch INT, IN pId INT)
BEGIN
  SELECT a.AppointmentID, a.AppointmentFor, a.ContactPerson, a.AppointmentDate, a.IsAdvanceAppointment, a.AppointmentStatus,
         a.AppointmentBy, a.ContactNo, a.EmailID, s.StudentName, a.IsGatePassGenerated, a.GatePassGenerationDate,
         gatepass.Fmt(a.InTime) AS InTime, a.OutTime, a.IsActive, u.UserName
    FROM gatepass.tblAppointment a
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentID
    LEFT JOIN dbo.UserMaster u ON u.UserId = a.CreatedBy
   WHERE a.BranchId = pBranch AND a.IsActive = 1 AND (IFNULL(pId, 0) = 0 OR a.AppointmentID = pId)
   ORDER BY a.AppointmentID;
END //

-- Action: GET lists the active visits of BranchId (only AppointmentID when given), DELETE
-- deactivates AppointmentID and lists the rest. Rcode 0: unknown action or AppointmentID.
CREATE OR REPLACE PROCEDURE gatepass.SP_GETDelAppointment(
  IN Action VARCHAR(20), IN AppointmentID INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
    CALL gatepass.ListAppointments(BranchId, AppointmentID);
  ELSEIF Action = 'DELETE' THEN
    UPDATE gatepass.tblAppointment a SET a.IsActive = 0
     WHERE a.AppointmentID = AppointmentID AND a.BranchId = BranchId AND a.IsActive = 1;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Appointment not found';
    ELSE
      SET Rcode = 1, Rmessage = 'Appointment deleted';
    END IF;
    CALL gatepass.ListAppointments(BranchId, 0);
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- The visitor leaves: OutTime now, status Completed. Rcode 0: unknown visit or already out.
CREATE OR REPLACE PROCEDURE gatepass.sp_UpdateAppointmentOutTime(IN AppointmentID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE gatepass.tblAppointment a SET a.OutTime = gatepass.Fmt(NOW()), a.AppointmentStatus = 'Completed'
   WHERE a.AppointmentID = AppointmentID AND a.IsActive = 1 AND a.OutTime IS NULL;
  IF ROW_COUNT() = 0 THEN
    SET Rcode = 0, Rmessage = 'Appointment not found or already out';
  ELSE
    SET Rcode = 1, Rmessage = 'Out time updated';
  END IF;
END //

-- The gate pass of a visit is generated now. Rcode 0: unknown visit.
CREATE OR REPLACE PROCEDURE gatepass.sp_GenerateGatePass(IN AppointmentID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE gatepass.tblAppointment a SET a.IsGatePassGenerated = 1, a.GatePassGenerationDate = NOW()
   WHERE a.AppointmentID = AppointmentID AND a.IsActive = 1;
  IF ROW_COUNT() = 0 THEN
    SET Rcode = 0, Rmessage = 'Appointment not found';
  ELSE
    SET Rcode = 1, Rmessage = 'Gate pass generated';
  END IF;
END //

-- The last details a visitor gave with MobileNo at BranchId (hostel visits when pHostel = 1).
CREATE OR REPLACE PROCEDURE gatepass.LastVisitor(IN pMobile VARCHAR(20), IN pBranch INT, IN pHostel INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF EXISTS (SELECT 1 FROM gatepass.tblAppointment a WHERE a.ContactNo = pMobile AND a.BranchId = pBranch AND a.IsHostel = pHostel) THEN
    SET Rcode = 1, Rmessage = 'Visitor found';
  ELSE
    SET Rcode = 0, Rmessage = 'No visitor with this mobile number';
  END IF;
  SELECT a.AppointmentBy AS VisitorName, a.ContactNo, a.EmailID AS Email
    FROM gatepass.tblAppointment a
   WHERE a.ContactNo = pMobile AND a.BranchId = pBranch AND a.IsHostel = pHostel
   ORDER BY a.AppointmentID DESC LIMIT 1;
END //

CREATE OR REPLACE PROCEDURE gatepass.sp_ValidateMobileNo(IN MobileNo VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL gatepass.LastVisitor(MobileNo, BranchId, 0, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE gatepass.sp_ValidateMobileNo_Hostel(IN MobileNo VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL gatepass.LastVisitor(MobileNo, BranchId, 1, Rcode, Rmessage);
END //

-- The active students of a class and section of BranchId with their guardians (who may take
-- them out).
CREATE OR REPLACE PROCEDURE gatepass.sp_SearchStudentGuardian(
  IN ClassID INT, IN SectionID INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentMasterId AS StudentGuardianID, s.StudentMasterId, s.StudentName, s.FatherName, s.MobileNo1 AS MobileNo,
         c.ClassName AS ClassMasterName, s.AddressLine1, s.Guardian1Name, s.GuardianImage1 AS Guardian1Image,
         s.Guardian2Name, s.GuardianImage2 AS Guardian2Image, s.Guardian3Name, s.GuardianImage3 AS Guardian3Image,
         s.Guardian4Name, s.GuardianImage4 AS Guardian4Image, s.Guardian5Name, s.GuardianImage5 AS Guardian5Image,
         CONCAT_WS(', ', s.AddressLine1, s.AddressLine2, ci.CityName) AS Address, s.ImagePath, se.SectionName,
         b.MobileNo1, IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName, s.AdmissionNumber
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN dbo.CityMaster ci ON ci.CityId = s.CityId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND s.ClassId = ClassID AND (IFNULL(SectionID, 0) = 0 OR s.SectionId = SectionID)
   ORDER BY s.StudentName;
END //

-- The gate counters of BranchId. Today = visits dated today. Completed: the visitor is out;
-- active: in and not out; pending: not in yet. Missed: a past visit that never came in;
-- faulty: a past visit that came in and was never marked out. VIP: the contact number is an
-- active VIP of the branch.
CREATE OR REPLACE PROCEDURE gatepass.GatePassusp_BindGatePassDashboard(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT COUNT(IF(x.Today = 1, 1, NULL)) AS TodaysCount,
         COUNT(IF(x.Today = 1 AND x.Vip = 0 AND x.OutTime IS NOT NULL, 1, NULL)) AS TodaysNonVIPCompletedCount,
         COUNT(IF(x.Today = 1 AND x.Vip = 1 AND x.OutTime IS NOT NULL, 1, NULL)) AS TodaysVIPCompletedCount,
         COUNT(IF(x.Today = 1 AND x.Vip = 0 AND x.InTime IS NOT NULL AND x.OutTime IS NULL, 1, NULL)) AS TodaysNonVIPActiveCount,
         COUNT(IF(x.Today = 1 AND x.Vip = 1 AND x.InTime IS NOT NULL AND x.OutTime IS NULL, 1, NULL)) AS TodaysVIPActiveCount,
         COUNT(IF(x.Today = 1 AND x.Vip = 0 AND x.InTime IS NULL AND x.OutTime IS NULL, 1, NULL)) AS TodaysNonVIPPendingCount,
         COUNT(IF(x.Today = 1 AND x.Vip = 1 AND x.InTime IS NULL AND x.OutTime IS NULL, 1, NULL)) AS TodaysVIPPendingCount,
         COUNT(*) AS TotalCount,
         COUNT(IF(x.Vip = 0 AND x.OutTime IS NOT NULL, 1, NULL)) AS TotalNonVIPCompletedCount,
         COUNT(IF(x.Vip = 1 AND x.OutTime IS NOT NULL, 1, NULL)) AS TotalVIPCompleted,
         COUNT(IF(x.Past = 1 AND x.InTime IS NULL AND x.OutTime IS NULL, 1, NULL)) AS TotalMissedCount,
         COUNT(IF(x.Past = 1 AND x.InTime IS NOT NULL AND x.OutTime IS NULL, 1, NULL)) AS TotalFaultyCount,
         COUNT(IF(x.Past = 0 AND x.Vip = 0 AND x.InTime IS NULL AND x.OutTime IS NULL, 1, NULL)) AS TotalNonVIPPendingCount,
         COUNT(IF(x.Past = 0 AND x.Vip = 1 AND x.InTime IS NULL AND x.OutTime IS NULL, 1, NULL)) AS TotalVIPPendingCount
    FROM (SELECT a.InTime, a.OutTime, gatepass.IsVip(a.BranchId, a.ContactNo) AS Vip,
                 DATE(a.AppointmentDate) = CURDATE() AS Today, DATE(a.AppointmentDate) < CURDATE() AS Past
            FROM gatepass.tblAppointment a
           WHERE a.BranchId = BranchId AND a.IsActive = 1 AND a.IsHostel = 0) x;
END //

-- ============================== VIP and black list ==============================

-- VIPID 0 adds a VIP to BranchId, else updates that VIP. Rcode 0: no contact number, the number
-- is already a VIP of the branch, or an unknown VIPID.
CREATE OR REPLACE PROCEDURE gatepass.SP_AddUpdateVIP_V2(
  IN BranchId INT, IN VIPID INT, IN Name VARCHAR(200), IN ContactNo VARCHAR(20), IN EmailID VARCHAR(200), IN Image VARCHAR(500),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(ContactNo), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Contact number is required';
  ELSEIF EXISTS (SELECT 1 FROM gatepass.VIPVisitor v WHERE v.BranchId = BranchId AND v.ContactNo = ContactNo AND v.IsActive = 1
                    AND v.VIPVisitorID <> IFNULL(VIPID, 0)) THEN
    SET Rcode = 0, Rmessage = 'This number is already a VIP';
  ELSEIF IFNULL(VIPID, 0) = 0 THEN
    INSERT INTO gatepass.VIPVisitor (BranchId, VisitorName, ContactNo, Email, Image) VALUES (BranchId, Name, ContactNo, EmailID, Image);
    SET Rcode = 1, Rmessage = 'VIP saved';
  ELSE
    UPDATE gatepass.VIPVisitor v SET v.VisitorName = Name, v.ContactNo = ContactNo, v.Email = EmailID, v.Image = IFNULL(Image, v.Image)
     WHERE v.VIPVisitorID = VIPID AND v.BranchId = BranchId AND v.IsActive = 1;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM gatepass.VIPVisitor v WHERE v.VIPVisitorID = VIPID AND v.BranchId = BranchId AND v.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'VIP not found';
    ELSE
      SET Rcode = 1, Rmessage = 'VIP updated';
    END IF;
  END IF;
END //

CREATE OR REPLACE PROCEDURE gatepass.SP_AddUpdateVIP(
  IN BranchId INT, IN VIPID INT, IN Name VARCHAR(200), IN ContactNo VARCHAR(20), IN EmailID VARCHAR(200),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL gatepass.SP_AddUpdateVIP_V2(BranchId, VIPID, Name, ContactNo, EmailID, NULL, Rcode, Rmessage);
END //

-- Action: GET lists the active VIPs of BranchId (only VIPID when given), DELETE removes VIPID.
-- Two result sets: the VIPs listed (GET), then the VIP just removed (DELETE).
CREATE OR REPLACE PROCEDURE gatepass.SP_GETDelVIP(
  IN BranchId INT, IN Action VARCHAR(20), IN VIPID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'DELETE' THEN
    UPDATE gatepass.VIPVisitor v SET v.IsActive = 0 WHERE v.VIPVisitorID = VIPID AND v.BranchId = BranchId AND v.IsActive = 1;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'VIP not found';
    ELSE
      SET Rcode = 1, Rmessage = 'VIP deleted';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT v.VIPVisitorID, v.VisitorName, v.Email, v.ContactNo
    FROM gatepass.VIPVisitor v
   WHERE Action = 'GET' AND v.BranchId = BranchId AND v.IsActive = 1 AND (IFNULL(VIPID, 0) = 0 OR v.VIPVisitorID = VIPID)
   ORDER BY v.VIPVisitorID;
  SELECT v.VIPVisitorID, v.VisitorName, v.Email, v.ContactNo
    FROM gatepass.VIPVisitor v
   WHERE Action = 'DELETE' AND Rcode = 1 AND v.VIPVisitorID = VIPID AND v.BranchId = BranchId;
END //

-- BlackListID 0 adds ContactNo to the black list of BranchId, else updates that entry.
-- Rcode 0: no number, the number is already black-listed, or an unknown BlackListID.
CREATE OR REPLACE PROCEDURE gatepass.SP_AddUpdateBlackList_V2(
  IN BranchId INT, IN Name VARCHAR(200), IN BlackListID INT, IN ContactNo VARCHAR(20), IN EmailID VARCHAR(200), IN Image VARCHAR(500),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(ContactNo), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Mobile number is required';
  ELSEIF EXISTS (SELECT 1 FROM gatepass.BlackList l WHERE l.BranchId = BranchId AND l.MobileNo = ContactNo AND l.IsActive = 1
                    AND l.BlackListID <> IFNULL(BlackListID, 0)) THEN
    SET Rcode = 0, Rmessage = 'This number is already black-listed';
  ELSEIF IFNULL(BlackListID, 0) = 0 THEN
    INSERT INTO gatepass.BlackList (BranchId, MobileNo, Name, Email, Image) VALUES (BranchId, ContactNo, Name, EmailID, Image);
    SET Rcode = 1, Rmessage = 'Number black-listed';
  ELSEIF NOT EXISTS (SELECT 1 FROM gatepass.BlackList l WHERE l.BlackListID = BlackListID AND l.BranchId = BranchId AND l.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Black list entry not found';
  ELSE
    UPDATE gatepass.BlackList l
       SET l.MobileNo = ContactNo, l.Name = IFNULL(Name, l.Name), l.Email = IFNULL(EmailID, l.Email), l.Image = IFNULL(Image, l.Image)
     WHERE l.BlackListID = BlackListID;
    SET Rcode = 1, Rmessage = 'Black list updated';
  END IF;
END //

CREATE OR REPLACE PROCEDURE gatepass.SP_AddUpdateBlackList(
  IN BranchId INT, IN BlackListID INT, IN ContactNo VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL gatepass.SP_AddUpdateBlackList_V2(BranchId, NULL, BlackListID, ContactNo, NULL, NULL, Rcode, Rmessage);
END //

-- Action: GET lists the black list of BranchId (only BlackListID when given), DELETE removes
-- BlackListID and lists the rest. Rcode 0: unknown action or entry.
CREATE OR REPLACE PROCEDURE gatepass.SP_GETDelBlackList(
  IN BranchId INT, IN Action VARCHAR(20), IN BlackListID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'DELETE' THEN
    UPDATE gatepass.BlackList l SET l.IsActive = 0 WHERE l.BlackListID = BlackListID AND l.BranchId = BranchId AND l.IsActive = 1;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Black list entry not found';
    ELSE
      SET Rcode = 1, Rmessage = 'Black list entry deleted';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT l.BlackListID, l.MobileNo, l.Name, l.Email, l.Image
    FROM gatepass.BlackList l
   WHERE Action IN ('GET', 'DELETE') AND l.BranchId = BranchId AND l.IsActive = 1
     AND (Action = 'DELETE' OR IFNULL(BlackListID, 0) = 0 OR l.BlackListID = BlackListID)
   ORDER BY l.BlackListID;
END //

-- Action: VIP lists the VIPs of BranchId, BLACKLIST its black list.
CREATE OR REPLACE PROCEDURE gatepass.GetVIP_BlackList(IN Action VARCHAR(20), IN BranchId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'VIP' THEN
    SET Rcode = 1, Rmessage = 'Success';
    SELECT v.BranchId AS BranchID, v.VisitorName, v.Email, v.ContactNo, v.Image, v.VIPVisitorID
      FROM gatepass.VIPVisitor v WHERE v.BranchId = BranchId AND v.IsActive = 1 ORDER BY v.VIPVisitorID;
  ELSEIF Action = 'BLACKLIST' THEN
    SET Rcode = 1, Rmessage = 'Success';
    SELECT l.BranchId AS BranchID, l.Name, l.Email, l.MobileNo, l.Image, l.BlackListID
      FROM gatepass.BlackList l WHERE l.BranchId = BranchId AND l.IsActive = 1 ORDER BY l.BlackListID;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
    SELECT l.BranchId AS BranchID, l.BlackListID FROM gatepass.BlackList l WHERE 1 = 0;
  END IF;
END //

-- ============================== Student exit pass ==============================

-- A student's exit pass for a visit is issued now with Remarks. Rcode 0: no such visit of a
-- student at BranchId.
CREATE OR REPLACE PROCEDURE gatepass.sp_GenerateExitPass(
  IN BranchId INT, IN AppointmentID INT, IN Remarks VARCHAR(500), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE gatepass.tblAppointment a SET a.IsExitPass = 1, a.ExitPassDate = NOW(), a.ExitRemarks = Remarks
   WHERE a.AppointmentID = AppointmentID AND a.BranchId = BranchId AND a.StudentID IS NOT NULL AND a.IsActive = 1;
  IF ROW_COUNT() = 0 THEN
    SET Rcode = 0, Rmessage = 'No student visit with this id';
  ELSE
    SET Rcode = 1, Rmessage = 'Exit pass generated';
  END IF;
END //

-- The exit passes of BranchId issued between FromDate and ToDate (open ends when empty).
CREATE OR REPLACE PROCEDURE gatepass.usp_BindStudentExitPass(
  IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT a.AppointmentID, a.AppointmentFor, a.ContactPerson, a.AppointmentDate, a.IsAdvanceAppointment, a.AppointmentStatus,
         a.AppointmentBy, a.ContactNo, a.EmailID, s.StudentName, a.IsGatePassGenerated, gatepass.Fmt(a.ExitPassDate) AS GatePassGenerationDate,
         gatepass.Fmt(a.InTime) AS InTime, a.OutTime, a.IsActive, u.UserName, c.ClassName, se.SectionName, s.AddressLine1
    FROM gatepass.tblAppointment a
    JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentID
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN dbo.UserMaster u ON u.UserId = a.CreatedBy
   WHERE a.BranchId = BranchId AND a.IsExitPass = 1 AND a.IsActive = 1
     AND (gatepass.ToDate(FromDate) IS NULL OR DATE(a.ExitPassDate) >= gatepass.ToDate(FromDate))
     AND (gatepass.ToDate(ToDate) IS NULL OR DATE(a.ExitPassDate) <= gatepass.ToDate(ToDate))
   ORDER BY a.ExitPassDate;
END //

-- Action: GET lists the visits of BranchId that arrived in the last secondsparam seconds (what
-- the gate screen announces).
CREATE OR REPLACE PROCEDURE gatepass.usp_BindNotification(
  IN BranchId INT, IN Action VARCHAR(20), IN secondsparam INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.AppointmentID, a.AppointmentFor, a.ContactPerson, a.AppointmentDate, a.IsAdvanceAppointment, a.AppointmentStatus,
         a.AppointmentBy, a.ContactNo, a.EmailID, s.StudentName, a.IsGatePassGenerated, a.GatePassGenerationDate,
         gatepass.Fmt(a.InTime) AS InTime, a.OutTime, a.IsActive
    FROM gatepass.tblAppointment a
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentID
   WHERE Action = 'GET' AND a.BranchId = BranchId AND a.IsActive = 1
     AND a.CreatedOn >= NOW() - INTERVAL IFNULL(secondsparam, 0) SECOND
   ORDER BY a.AppointmentID;
END //

-- ============================== Visitor app (OTP) ==============================

-- Saves a visit from the visitor app (AppointmentID 0: new, with a new OTP; else the update of
-- that visit) and returns its AppointmentID and OTP. The v2 form also keeps whom the visitor
-- meets, the visitor type, relation, ID type and purpose, and returns a second result set: the
-- parents (students of the branch whose mobile number is ContactNo) to be told of the visit.
-- Rcode 0: no branch or visitor name, or an unknown AppointmentID.
CREATE OR REPLACE PROCEDURE gatepass.SaveUpdatetblAppointment_v2(
  IN AppointmentID INT, IN AppointmentFor VARCHAR(500), IN ContactPerson VARCHAR(200), IN AppointmentBy VARCHAR(200),
  IN ContactNo VARCHAR(20), IN EmailID VARCHAR(200), IN AppointmentWithId INT, IN VisitorType VARCHAR(50),
  IN Relation VARCHAR(50), IN Remarks VARCHAR(500), IN Image VARCHAR(500), IN ID1Image VARCHAR(500), IN ID1Type VARCHAR(50),
  IN CreatedBy INT, IN BranchID VARCHAR(20), IN CompanyName VARCHAR(200), IN OutTimeImagePath VARCHAR(500),
  IN MeetingOutTime VARCHAR(50), IN ExpectedTime VARCHAR(50), IN PurposeId VARCHAR(20), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL gatepass.SaveVisit(AppointmentID, AppointmentFor, ContactPerson, AppointmentBy, ContactNo, EmailID, AppointmentWithId,
    VisitorType, Relation, Remarks, Image, ID1Image, ID1Type, CreatedBy, BranchID, CompanyName, OutTimeImagePath, MeetingOutTime,
    ExpectedTime, PurposeId, IpAddress, Rcode, Rmessage);
  SELECT s.StudentMasterId AS ParentId, s.FatherName, IF(IFNULL(s.HaveAppacces, 0) = 1, 'Yes', 'No') AS UsedApp,
         IF(IFNULL(s.HaveAppacces, 0) = 1, 'Yes', 'No') AS SentNotification, '' AS NotificationResponse,
         CONCAT(IFNULL(a.AppointmentBy, ''), ' is at the gate to meet ', IFNULL(a.ContactPerson, ''), ' (code ', a.OTP, ')') AS message,
         'Visitor at the gate' AS Title
    FROM gatepass.tblAppointment a
    JOIN dbo.StudentMaster s ON s.BranchId = a.BranchId AND s.IsActive = 1 AND s.MobileNo1 = a.ContactNo
   WHERE Rcode = 1 AND a.AppointmentID = @gatepass_saved
   ORDER BY s.StudentMasterId;
END //

CREATE OR REPLACE PROCEDURE gatepass.SaveUpdatetblAppointment(
  IN AppointmentID INT, IN AppointmentFor VARCHAR(500), IN ContactPerson VARCHAR(200), IN AppointmentBy VARCHAR(200),
  IN ContactNo VARCHAR(20), IN EmailID VARCHAR(200), IN Remarks VARCHAR(500), IN Image VARCHAR(500), IN ID1Image VARCHAR(500),
  IN CreatedBy INT, IN BranchID VARCHAR(20), IN CompanyName VARCHAR(200), IN OutTimeImagePath VARCHAR(500),
  IN MeetingOutTime VARCHAR(50), IN ExpectedTime VARCHAR(50), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL gatepass.SaveVisit(AppointmentID, AppointmentFor, ContactPerson, AppointmentBy, ContactNo, EmailID, NULL,
    NULL, NULL, Remarks, Image, ID1Image, NULL, CreatedBy, BranchID, CompanyName, OutTimeImagePath, MeetingOutTime,
    ExpectedTime, NULL, IpAddress, Rcode, Rmessage);
END //

-- Saves the visit and returns its AppointmentID and OTP; @gatepass_saved holds the id after.
CREATE OR REPLACE PROCEDURE gatepass.SaveVisit(
  IN pId INT, IN pFor VARCHAR(500), IN pContactPerson VARCHAR(200), IN pBy VARCHAR(200),
  IN pContactNo VARCHAR(20), IN pEmail VARCHAR(200), IN pWithId INT, IN pVisitorType VARCHAR(50),
  IN pRelation VARCHAR(50), IN pRemarks VARCHAR(500), IN pImage VARCHAR(500), IN pID1Image VARCHAR(500), IN pID1Type VARCHAR(50),
  IN pCreatedBy INT, IN pBranch VARCHAR(20), IN pCompany VARCHAR(200), IN pOutImage VARCHAR(500),
  IN pMeetingOut VARCHAR(50), IN pExpected VARCHAR(50), IN pPurpose VARCHAR(20), IN pIp VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranch INT DEFAULT NULLIF(NULLIF(pBranch, ''), '0');
  SET @gatepass_saved = NULL;
  IF vBranch IS NULL OR IFNULL(TRIM(pBy), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Branch and visitor name are required';
  ELSEIF IFNULL(pId, 0) = 0 THEN
    INSERT INTO gatepass.tblAppointment (BranchId, AppointmentFor, ContactPerson, AppointmentBy, AppointmentDate, AppointmentStatus,
      ContactNo, EmailID, AppointmentWithId, VisitorType, Relation, Remarks, Image, ID1Image, ID1Type, CreatedBy, CompanyName,
      OutTimeImagePath, MeetingOutTime, ExpectedTime, PurposeId, InTime, OTP, IsRead, IpAddress)
    VALUES (vBranch, pFor, pContactPerson, pBy, NOW(), 'Active', pContactNo, pEmail, NULLIF(pWithId, 0), pVisitorType, pRelation,
      pRemarks, pImage, pID1Image, pID1Type, pCreatedBy, pCompany, pOutImage, pMeetingOut, pExpected, NULLIF(NULLIF(pPurpose, ''), '0'),
      NOW(), gatepass.NewOtp(), '0', pIp);
    SET @gatepass_saved = LAST_INSERT_ID();
    SET Rcode = 1, Rmessage = 'Appointment saved';
  ELSEIF NOT EXISTS (SELECT 1 FROM gatepass.tblAppointment a WHERE a.AppointmentID = pId AND a.BranchId = vBranch) THEN
    SET Rcode = 0, Rmessage = 'Appointment not found';
  ELSE
    UPDATE gatepass.tblAppointment a
       SET a.AppointmentFor = pFor, a.ContactPerson = pContactPerson, a.AppointmentBy = pBy, a.ContactNo = pContactNo,
           a.EmailID = pEmail, a.AppointmentWithId = IFNULL(NULLIF(pWithId, 0), a.AppointmentWithId),
           a.VisitorType = IFNULL(pVisitorType, a.VisitorType), a.Relation = IFNULL(pRelation, a.Relation), a.Remarks = pRemarks,
           a.Image = IFNULL(pImage, a.Image), a.ID1Image = IFNULL(pID1Image, a.ID1Image), a.ID1Type = IFNULL(pID1Type, a.ID1Type),
           a.CompanyName = pCompany, a.OutTimeImagePath = IFNULL(pOutImage, a.OutTimeImagePath),
           a.MeetingOutTime = IFNULL(pMeetingOut, a.MeetingOutTime), a.ExpectedTime = pExpected,
           a.PurposeId = IFNULL(NULLIF(NULLIF(pPurpose, ''), '0'), a.PurposeId), a.IpAddress = pIp
     WHERE a.AppointmentID = pId;
    SET @gatepass_saved = pId;
    SET Rcode = 1, Rmessage = 'Appointment updated';
  END IF;
  SELECT a.AppointmentID, a.OTP FROM gatepass.tblAppointment a WHERE a.AppointmentID = @gatepass_saved;
END //

-- Action: GET lists the visits of BranchID, narrowed by AppointmentID, OTP, IsRead and the
-- visit date between FromDate and ToDate when they are given; pV2 adds the v2 columns.
CREATE OR REPLACE PROCEDURE gatepass.FindVisits(
  IN pId INT, IN pBranch VARCHAR(20), IN pOtp VARCHAR(20), IN pFrom VARCHAR(30), IN pTo VARCHAR(30), IN pRead VARCHAR(10),
  IN pAction VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF pAction = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.AppointmentID, a.AppointmentFor, a.ContactPerson, a.AppointmentStatus, a.AppointmentBy, a.ContactNo, a.VisitorType,
         a.Relation, IFNULL(a.AppointmentWithId, 0) AS AppointmentWithId, a.EmailID, gatepass.Fmt(a.InTime) AS InTime, a.Remarks,
         a.Image, a.ID1Image, a.BranchId AS BranchID, a.CompanyName, gatepass.Fmt(a.AppointmentDate) AS AppointmentDate, a.OTP,
         a.ExpectedTime, a.IsActive, a.IsRead, a.OutTime, a.OutTimeImagePath AS OuttimeImagePath, a.MeetingOutTime,
         IFNULL(a.CreatedBy, 0) AS CreatedBy
    FROM gatepass.tblAppointment a
   WHERE pAction = 'GET' AND a.BranchId = NULLIF(pBranch, '') AND a.IsActive = 1
     AND (IFNULL(pId, 0) = 0 OR a.AppointmentID = pId)
     AND (IFNULL(pOtp, '') IN ('', '0') OR a.OTP = pOtp)
     AND (IFNULL(pRead, '') = '' OR a.IsRead = pRead)
     AND (gatepass.ToDate(pFrom) IS NULL OR DATE(a.AppointmentDate) >= gatepass.ToDate(pFrom))
     AND (gatepass.ToDate(pTo) IS NULL OR DATE(a.AppointmentDate) <= gatepass.ToDate(pTo))
   ORDER BY a.AppointmentID;
END //

CREATE OR REPLACE PROCEDURE gatepass.GetAppointment(
  IN AppointmentID INT, IN BranchID VARCHAR(20), IN OTP VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN IsRead VARCHAR(10), IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL gatepass.FindVisits(AppointmentID, BranchID, OTP, FromDate, ToDate, IsRead, Action, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE gatepass.GetAppointment_v2(
  IN AppointmentID INT, IN BranchID VARCHAR(20), IN OTP VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN IsRead VARCHAR(10), IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL gatepass.FindVisits(AppointmentID, BranchID, OTP, FromDate, ToDate, IsRead, Action, Rcode, Rmessage);
END //

-- The visitor leaves: the out photo, meeting end and out time (now when not given) of the
-- visit with OTP (or AppointmentID) at BranchId. Rcode 0: no such visit.
CREATE OR REPLACE PROCEDURE gatepass.UpdateAppointmentLeavingDetails(
  IN OutTimeImagePath VARCHAR(500), IN MeetingOutTime VARCHAR(50), IN OutTime VARCHAR(50), IN OTP INT, IN BranchId VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE gatepass.tblAppointment a
     SET a.OutTimeImagePath = OutTimeImagePath, a.MeetingOutTime = MeetingOutTime,
         a.OutTime = IFNULL(NULLIF(OutTime, ''), gatepass.Fmt(NOW())), a.AppointmentStatus = 'Completed'
   WHERE a.OTP = OTP AND a.BranchId = NULLIF(BranchId, '') AND a.IsActive = 1;
  IF ROW_COUNT() = 0 THEN
    SET Rcode = 0, Rmessage = 'No visit with this OTP';
  ELSE
    SET Rcode = 1, Rmessage = 'Leaving details updated';
  END IF;
END //

CREATE OR REPLACE PROCEDURE gatepass.UpdateAppointmentLeavingDetails_V2(
  IN OutTimeImagePath VARCHAR(500), IN MeetingOutTime VARCHAR(50), IN OutTime VARCHAR(50), IN AppointmentID INT, IN BranchId VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE gatepass.tblAppointment a
     SET a.OutTimeImagePath = OutTimeImagePath, a.MeetingOutTime = MeetingOutTime,
         a.OutTime = IFNULL(NULLIF(OutTime, ''), gatepass.Fmt(NOW())), a.AppointmentStatus = 'Completed'
   WHERE a.AppointmentID = AppointmentID AND a.BranchId = NULLIF(BranchId, '') AND a.IsActive = 1;
  IF ROW_COUNT() = 0 THEN
    SET Rcode = 0, Rmessage = 'Appointment not found';
  ELSE
    SET Rcode = 1, Rmessage = 'Leaving details updated';
  END IF;
END //

-- Marks the visit with OTP at BranchId read (IsRead as given). Rcode 0: no such visit.
CREATE OR REPLACE PROCEDURE gatepass.UpdateIsReadStatus(
  IN IsRead VARCHAR(10), IN OTP VARCHAR(20), IN BranchId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM gatepass.tblAppointment a WHERE a.OTP = OTP AND a.BranchId = NULLIF(BranchId, '') AND a.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'No visit with this OTP';
  ELSE
    UPDATE gatepass.tblAppointment a SET a.IsRead = IsRead WHERE a.OTP = OTP AND a.BranchId = NULLIF(BranchId, '') AND a.IsActive = 1;
    SET Rcode = 1, Rmessage = 'Status updated';
  END IF;
END //

-- ============================== Staff appointments ==============================

-- Action: SAVE gives StaffId an appointment (new OTP) on AppointmentDate, UPDATE changes the
-- date, times and remarks of Id, CANCEL sets its IsActive (1 active, 0 cancelled), GETBYSTAFFID
-- lists the staff member's appointments, GETBYSTAFFIDANDDATE those on AppointmentDate, GETBYOTP
-- the one with OTP, GET all of BranchId. SAVE/UPDATE/CANCEL return the row. Rcode 0: no staff on
-- SAVE, unknown Id, unknown action.
CREATE OR REPLACE PROCEDURE gatepass.SaveStaffAppointment(
  IN Action VARCHAR(30), IN Id INT, IN BranchId INT, IN StaffId INT, IN OTP INT, IN IsActive INT, IN CreatedBy INT,
  IN AppointmentDate VARCHAR(30), IN OutTime VARCHAR(50), IN InTime VARCHAR(50), IN Remarks VARCHAR(500), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT NULL;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSE
      INSERT INTO gatepass.StaffAppointment (BranchId, StaffId, OTP, IsActive, CreatedBy, AppointmentDate, OutTime, InTime, Remarks, IpAddress)
      VALUES (BranchId, StaffId, gatepass.NewOtp(), IFNULL(IsActive, 1), CreatedBy, IFNULL(gatepass.ToDate(AppointmentDate), CURDATE()),
              OutTime, InTime, Remarks, IpAddress);
      SET vId = LAST_INSERT_ID(), Rmessage = 'Appointment saved';
    END IF;
  ELSEIF Action IN ('UPDATE', 'CANCEL') THEN
    IF NOT EXISTS (SELECT 1 FROM gatepass.StaffAppointment a WHERE a.Id = Id AND a.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Appointment not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE gatepass.StaffAppointment a
         SET a.AppointmentDate = IFNULL(gatepass.ToDate(AppointmentDate), a.AppointmentDate), a.OutTime = OutTime, a.InTime = InTime,
             a.Remarks = Remarks, a.CreatedBy = IFNULL(CreatedBy, a.CreatedBy), a.IpAddress = IpAddress
       WHERE a.Id = Id;
      SET vId = Id, Rmessage = 'Appointment updated';
    ELSE
      UPDATE gatepass.StaffAppointment a SET a.IsActive = IsActive, a.IpAddress = IpAddress WHERE a.Id = Id;
      SET vId = Id, Rmessage = IF(IsActive = 1, 'Appointment active', 'Appointment cancelled');
    END IF;
  ELSEIF Action NOT IN ('GETBYSTAFFID', 'GETBYSTAFFIDANDDATE', 'GETBYOTP', 'GET') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.Id, a.OTP, a.BranchId, a.StaffId, DATE_FORMAT(a.AppointmentDate, '%Y-%m-%d') AS AppointmentDate, a.Remarks, a.OutTime,
         a.InTime, gatepass.Fmt(a.Uploaddate) AS Uploaddate, s.StaffName, s.MobileNo1, s.StaffCode, s.FatherName, s.ImagePath,
         s.AddressLine1, s.AddressLine2, b.BranchLogo, b.BranchName, b.AddressLine1 AS BranchAddressLine1,
         b.AddressLine2 AS BranchAddressLine2, b.AffiliationNo, b.MobileNo1 AS BranchMobileNo, u.UserName AS AppointmentCreatedBy,
         IF(a.IsActive = 1, 'Active', 'Cancelled') AS AppointmentStatus
    FROM gatepass.StaffAppointment a
    JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId
    JOIN dbo.BranchMaster b ON b.BranchId = a.BranchId
    LEFT JOIN dbo.UserMaster u ON u.UserId = a.CreatedBy
   WHERE Rcode = 1 AND a.BranchId = BranchId
     AND CASE Action
           WHEN 'GETBYSTAFFID' THEN a.StaffId = StaffId
           WHEN 'GETBYSTAFFIDANDDATE' THEN a.StaffId = StaffId AND a.AppointmentDate = gatepass.ToDate(AppointmentDate)
           WHEN 'GETBYOTP' THEN a.OTP = OTP
           WHEN 'GET' THEN TRUE
           ELSE a.Id = vId END
   ORDER BY a.Id;
END //

-- ============================== Parent approval of a student's gate pass ==============================

-- Action: GET lists the gate passes of StudentId at BranchId waiting for the parent, GETALL all
-- of them, APPROVE / REJECT (with Reason) decide AppointmentId and list the student's passes.
-- Rcode 0: unknown pass of the student, a rejection without reason, an unknown action.
CREATE OR REPLACE PROCEDURE gatepass.GetUpdateRejectAppointment(
  IN Action VARCHAR(20), IN StudentId INT, IN BranchId INT, IN AppointmentId INT, IN Reason VARCHAR(500),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('APPROVE', 'REJECT') THEN
    IF NOT EXISTS (SELECT 1 FROM gatepass.tblAppointment a WHERE a.AppointmentID = AppointmentId AND a.StudentID = StudentId
                     AND a.BranchId = BranchId AND a.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Gate pass not found';
    ELSEIF Action = 'REJECT' AND IFNULL(TRIM(Reason), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Reason is required';
    ELSE
      UPDATE gatepass.tblAppointment a
         SET a.ParentApprovalStatus = IF(Action = 'APPROVE', 'Approved', 'Rejected'), a.Approval_RejectionDate = NOW(),
             a.RejectReason = IF(Action = 'REJECT', Reason, NULL)
       WHERE a.AppointmentID = AppointmentId;
      SET Rmessage = IF(Action = 'APPROVE', 'Gate pass approved', 'Gate pass rejected');
    END IF;
  ELSEIF Action NOT IN ('GET', 'GETALL') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.BranchId, s.StudentMasterId AS StudentID, s.StudentName, s.ImagePath, s.ClassId AS ClassID, c.ClassName,
         s.SectionId AS SectionID, se.SectionName, a.AppointmentID AS StudentAppointmentID, a.AppointmentID, a.AppointmentFor,
         a.ProposedOutTime, a.ProposedInTime AS ProposedIntime, a.AppointmentBy, a.ParentApprovalStatus,
         gatepass.Fmt(a.Approval_RejectionDate) AS Approval_RejectionDate, a.RejectReason,
         gatepass.Fmt(a.GatePassGenerationDate) AS GatePassGenerationDate
    FROM gatepass.tblAppointment a
    JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentID
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
   WHERE Action IN ('GET', 'GETALL', 'APPROVE', 'REJECT') AND a.StudentID = StudentId AND a.BranchId = BranchId AND a.IsActive = 1
     AND (Action <> 'GET' OR a.ParentApprovalStatus = 'Pending')
   ORDER BY a.AppointmentID;
END //

-- ============================== Search and reports ==============================

-- Action: GET finds the visits of BranchId by visitor name (part of AppointmentBy or
-- ContactPerson), Mobile, AppointmentId and Otp (each when given), and returns them, then the
-- black-list entries and then the VIPs with that Mobile.
CREATE OR REPLACE PROCEDURE gatepass.SearchGatePassAppointment(
  IN Action VARCHAR(20), IN BranchId VARCHAR(20), IN Name VARCHAR(200), IN Mobile VARCHAR(20), IN AppointmentId INT, IN Otp INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.AppointmentID, a.AppointmentFor, a.ContactPerson, a.AppointmentStatus, a.AppointmentBy, a.ContactNo, a.EmailID,
         gatepass.Fmt(a.InTime) AS InTime, a.Remarks, a.Image, a.ID1Image, a.BranchId AS BranchID, a.CompanyName,
         gatepass.Fmt(a.AppointmentDate) AS AppointmentDate, a.OTP, a.ExpectedTime, a.IsActive, a.IsRead, a.OutTime,
         a.OutTimeImagePath AS OuttimeImagePath, a.MeetingOutTime
    FROM gatepass.tblAppointment a
   WHERE Action = 'GET' AND a.BranchId = NULLIF(BranchId, '') AND a.IsActive = 1
     AND (IFNULL(Name, '') = '' OR a.AppointmentBy LIKE CONCAT('%', Name, '%') OR a.ContactPerson LIKE CONCAT('%', Name, '%'))
     AND (IFNULL(Mobile, '') = '' OR a.ContactNo = Mobile)
     AND (IFNULL(AppointmentId, 0) = 0 OR a.AppointmentID = AppointmentId)
     AND (IFNULL(Otp, 0) = 0 OR a.OTP = Otp)
   ORDER BY a.AppointmentID;
  SELECT l.MobileNo, l.Email, l.Name, l.BlackListID
    FROM gatepass.BlackList l
   WHERE Action = 'GET' AND l.BranchId = NULLIF(BranchId, '') AND l.IsActive = 1 AND l.MobileNo = Mobile;
  SELECT v.ContactNo, v.Email, v.VisitorName, v.VIPVisitorID
    FROM gatepass.VIPVisitor v
   WHERE Action = 'GET' AND v.BranchId = NULLIF(BranchId, '') AND v.IsActive = 1 AND v.ContactNo = Mobile;
END //

-- The visits of a report: BranchId, visit date between FromDate and ToDate, Status COMPLETE
-- (the visitor is out) or INCOMPLETE (still in), Contact, AppointmentWithId and PurposeId
-- (each when given). Kept in gatepass_report for the reports below.
CREATE OR REPLACE PROCEDURE gatepass.PickReportVisits(
  IN pBranch VARCHAR(20), IN pFrom VARCHAR(30), IN pTo VARCHAR(30), IN pStatus VARCHAR(20), IN pContact VARCHAR(20),
  IN pWithId INT, IN pPurposeId INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS gatepass_report;
  CREATE TEMPORARY TABLE gatepass_report AS
    SELECT a.AppointmentID FROM gatepass.tblAppointment a
     WHERE a.BranchId = NULLIF(pBranch, '') AND a.IsActive = 1 AND a.IsHostel = 0
       AND (gatepass.ToDate(pFrom) IS NULL OR DATE(a.AppointmentDate) >= gatepass.ToDate(pFrom))
       AND (gatepass.ToDate(pTo) IS NULL OR DATE(a.AppointmentDate) <= gatepass.ToDate(pTo))
       AND (IFNULL(pStatus, '') = '' OR (pStatus = 'COMPLETE' AND a.OutTime IS NOT NULL) OR (pStatus = 'INCOMPLETE' AND a.OutTime IS NULL))
       AND (IFNULL(pContact, '') = '' OR a.ContactNo = pContact)
       AND (IFNULL(pWithId, 0) = 0 OR a.AppointmentWithId = pWithId)
       AND (IFNULL(pPurposeId, 0) = 0 OR a.PurposeId = pPurposeId);
END //

-- Visits per visitor (contact number) among the report's visits.
CREATE OR REPLACE PROCEDURE gatepass.ReportVisitors()
BEGIN
  SELECT MAX(a.BranchId) AS BranchID, DATE_FORMAT(MAX(a.AppointmentDate), '%d-%m-%Y') AS Date, MAX(a.AppointmentBy) AS ContactPerson,
         a.ContactNo AS Contact, COUNT(*) AS Count, MAX(a.Image) AS Image
    FROM gatepass.tblAppointment a JOIN gatepass_report r ON r.AppointmentID = a.AppointmentID
   GROUP BY a.ContactNo
   ORDER BY COUNT(*) DESC, a.ContactNo;
END //

-- The report's visits one by one, with whom they met and why.
CREATE OR REPLACE PROCEDURE gatepass.ReportDetails()
BEGIN
  SELECT a.BranchId AS BranchID, b.BranchName, DATE_FORMAT(a.AppointmentDate, '%d-%m-%Y') AS Date,
         gatepass.Fmt(a.AppointmentDate) AS AppointmentDate, a.AppointmentStatus, a.AppointmentBy, a.ContactPerson,
         a.ContactNo AS Contact, a.EmailID, gatepass.Fmt(a.InTime) AS InTime, a.OutTime, a.Image,
         IFNULL(a.AppointmentWithId, 0) AS AppointmentWithId, w.Appointmentwith, a.Remarks, a.ID1Image, a.ID1Type, a.OTP,
         a.VisitorType, a.Relation, a.ExpectedTime, a.CompanyName, a.AppointmentFor, a.AppointmentID,
         IFNULL(a.PurposeId, 0) AS PurposeId, p.Purpose, a.Companion, a.Address, a.ProposedInTime, a.ProposedOutTime
    FROM gatepass.tblAppointment a JOIN gatepass_report r ON r.AppointmentID = a.AppointmentID
    JOIN dbo.BranchMaster b ON b.BranchId = a.BranchId
    LEFT JOIN gatepass.AppointmentWith w ON w.Id = a.AppointmentWithId
    LEFT JOIN gatepass.PurposeMaster p ON p.PurposeId = a.PurposeId
   ORDER BY a.AppointmentDate, a.AppointmentID;
END //

-- Action: GET counts the visits of BranchId between FromDate and ToDate (Status and Contact as
-- in PickReportVisits): the totals (Total, still in = InComplete, out = Complete), the visits
-- per visitor, and the visits one by one.
CREATE OR REPLACE PROCEDURE gatepass.VisitorCounter(
  IN Action VARCHAR(20), IN BranchId VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN Status VARCHAR(20),
  IN Contact VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
    CALL gatepass.PickReportVisits(BranchId, FromDate, ToDate, Status, Contact, 0, 0);
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
    CALL gatepass.PickReportVisits(NULL, NULL, NULL, NULL, NULL, 0, 0);
  END IF;
  SELECT IFNULL(NULLIF(BranchId, ''), 0) AS BranchID, COUNT(a.AppointmentID) AS Total,
         COUNT(IF(a.OutTime IS NULL, 1, NULL)) AS InComplete, COUNT(a.OutTime) AS Complete
    FROM gatepass_report r JOIN gatepass.tblAppointment a ON a.AppointmentID = r.AppointmentID
  HAVING Action = 'GET';
  CALL gatepass.ReportVisitors();
  CALL gatepass.ReportDetails();
END //

-- Action: GET reports the visits of BranchId between FromDate and ToDate, by Status,
-- AppointmentWithId and PurposeId (each when given): per visitor, then one by one.
CREATE OR REPLACE PROCEDURE gatepass.GetAppointmentWithReport(
  IN Action VARCHAR(20), IN BranchId VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN Status VARCHAR(20),
  IN AppointmentWithId INT, IN PurposeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
    CALL gatepass.PickReportVisits(BranchId, FromDate, ToDate, Status, NULL, AppointmentWithId, PurposeId);
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
    CALL gatepass.PickReportVisits(NULL, NULL, NULL, NULL, NULL, 0, 0);
  END IF;
  CALL gatepass.ReportVisitors();
  CALL gatepass.ReportDetails();
END //

-- Action: GET lists the visits of BranchId between FromDate and ToDate one by one.
CREATE OR REPLACE PROCEDURE gatepass.GetAppointmentWithDetails(
  IN Action VARCHAR(20), IN BranchId VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
    CALL gatepass.PickReportVisits(BranchId, FromDate, ToDate, NULL, NULL, 0, 0);
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
    CALL gatepass.PickReportVisits(NULL, NULL, NULL, NULL, NULL, 0, 0);
  END IF;
  CALL gatepass.ReportDetails();
END //

-- Action: GET lists today's generated gate passes of BranchId (of every branch of SchoolId
-- when BranchId is 0), for the notice that a gate pass was generated.
CREATE OR REPLACE PROCEDURE gatepass.NotificationOfGatepassGeneration(
  IN SchoolId INT, IN BranchId INT, IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.BranchId, gatepass.Fmt(a.GatePassGenerationDate) AS GatePassGenerationDate, a.ContactPerson, a.ContactNo,
         gatepass.Fmt(a.InTime) AS InTime, a.OutTime, a.Image, a.AppointmentWithId AS AppointmentwithId, w.Appointmentwith,
         a.Remarks, a.ID1Image, a.OTP, a.VisitorType, a.Relation, a.ExpectedTime, a.CompanyName, a.AppointmentFor, a.AppointmentID,
         a.PurposeId, p.Purpose, a.ID1Type, gatepass.Fmt(a.AppointmentDate) AS AppointmentDate, a.IsAdvanceAppointment,
         a.AppointmentStatus, a.AppointmentBy, a.EmailID, a.IsGatePassGenerated, a.IsActive
    FROM gatepass.tblAppointment a
    JOIN dbo.BranchMaster b ON b.BranchId = a.BranchId
    LEFT JOIN gatepass.AppointmentWith w ON w.Id = a.AppointmentWithId
    LEFT JOIN gatepass.PurposeMaster p ON p.PurposeId = a.PurposeId
   WHERE Action = 'GET' AND a.IsActive = 1 AND a.IsGatePassGenerated = 1 AND DATE(a.GatePassGenerationDate) = CURDATE()
     AND (IF(IFNULL(BranchId, 0) = 0, b.SchoolId = SchoolId, a.BranchId = BranchId))
   ORDER BY a.GatePassGenerationDate;
END //

-- ============================== Hostel gate pass ==============================

-- The hostel students of a class (and section) of BranchId with their room and guardians,
-- narrowed to BuildingId and BlockId when given.
CREATE OR REPLACE PROCEDURE gatepass.sp_SearchHostelStudentGuardian(
  IN ClassID INT, IN SectionID INT, IN BuildingId INT, IN BlockId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentMasterId AS StudentGuardianID, s.StudentMasterId, s.StudentName, s.FatherName,
         CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' WHEN 3 THEN 'Other' ELSE '' END AS Gender, s.GenderId,
         s.MobileNo1 AS MobileNo, c.ClassName AS ClassMasterName, bu.BuildingName, bl.BlockName, r.BuildingId, r.BlockId,
         r.RoomId, r.RoomNo, s.AddressLine1, s.HostelNo, s.Guardian1Name, s.GuardianImage1 AS Guardian1Image,
         s.Guardian2Name, s.GuardianImage2 AS Guardian2Image, s.Guardian3Name, s.GuardianImage3 AS Guardian3Image,
         s.Guardian4Name, s.GuardianImage4 AS Guardian4Image, s.Guardian5Name, s.GuardianImage5 AS Guardian5Image,
         CONCAT_WS(', ', s.AddressLine1, s.AddressLine2, ci.CityName) AS Address, s.ImagePath, se.SectionName,
         IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName, s.AdmissionNumber
    FROM dbo.StudentMaster s
    JOIN hostel.AssignBed ab ON ab.StudentId = s.StudentMasterId AND ab.IsActive = 1
    JOIN hostel.BedMaster bd ON bd.BedId = ab.BedId
    JOIN hostel.RoomMaster r ON r.RoomId = bd.RoomId
    JOIN hostel.BuildingMaster bu ON bu.BuildingId = r.BuildingId
    JOIN hostel.BlockMaster bl ON bl.BlockId = r.BlockId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN dbo.CityMaster ci ON ci.CityId = s.CityId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND s.ClassId = ClassID AND (IFNULL(SectionID, 0) = 0 OR s.SectionId = SectionID)
     AND (IFNULL(BuildingId, 0) = 0 OR r.BuildingId = BuildingId) AND (IFNULL(BlockId, 0) = 0 OR r.BlockId = BlockId)
   ORDER BY s.StudentName;
END //

-- The hostel students of BranchId in the rooms that StaffId looks after (every room when
-- StaffId is 0), for a gate pass.
CREATE OR REPLACE PROCEDURE gatepass.sp_SearchHostelStudentForGatePassForGalbelia(
  IN StaffId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT r.RoomNo, bu.BuildingName AS HostelName, s.AdmissionNumber, s.ImagePath, s.AddressLine1,
         IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName, se.SectionName, s.StudentMasterId, s.StudentName,
         s.FatherName, CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' WHEN 3 THEN 'Other' ELSE '' END AS Gender,
         s.MobileNo1 AS MobileNo, c.ClassName AS ClassMasterName, CONCAT_WS(', ', s.AddressLine1, s.AddressLine2, ci.CityName) AS Address
    FROM dbo.StudentMaster s
    JOIN hostel.AssignBed ab ON ab.StudentId = s.StudentMasterId AND ab.IsActive = 1
    JOIN hostel.BedMaster bd ON bd.BedId = ab.BedId
    JOIN hostel.RoomMaster r ON r.RoomId = bd.RoomId
    JOIN hostel.BuildingMaster bu ON bu.BuildingId = r.BuildingId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN dbo.CityMaster ci ON ci.CityId = s.CityId
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (IFNULL(StaffId, 0) = 0 OR EXISTS (SELECT 1 FROM hostel.StaffRoomAssignment sr
          WHERE sr.StaffId = StaffId AND sr.RoomId = r.RoomId AND sr.IsActive = 1))
   ORDER BY r.RoomNo, s.StudentName;
END //

-- Action: GET finds the students of BranchId whose father's, mother's or a guardian's mobile
-- number is MobileNo (Flag says whose), GETBYSTUDENTID the student Id. Rcode 0: no student.
CREATE OR REPLACE PROCEDURE gatepass.sp_GetGatePassDetail(
  IN Action VARCHAR(30), IN Id VARCHAR(20), IN MobileNo VARCHAR(20), IN BranchId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS gatepass_detail;
  CREATE TEMPORARY TABLE gatepass_detail AS
    SELECT s.StudentMasterId AS Id, s.StudentName AS UserName, s.ImagePath, s.AadharNumber AS AadharNo, s.FatherName, s.FatherImage,
           s.FatherAadharNo, s.MotherName, s.MotherImage, s.MotherAadharNo, s.AdmissionNumber, s.Guardian1Mobile, s.Guardian1Name,
           s.Guardian1Relation, s.Guardian2Mobile, s.Guardian2Name, s.Guardian2Relation, s.GuardianImage1, s.GuardianImage2,
           s.MobileNo1, s.MobileNo2,
           CASE WHEN Action = 'GETBYSTUDENTID' THEN 'Student' WHEN s.MobileNo1 = MobileNo THEN 'Father'
                WHEN s.MobileNo2 = MobileNo THEN 'Mother' WHEN s.Guardian1Mobile = MobileNo THEN 'Guardian1' ELSE 'Guardian2' END AS Flag
      FROM dbo.StudentMaster s
     WHERE s.BranchId = NULLIF(BranchId, '') AND s.IsActive = 1
       AND ((Action = 'GET' AND IFNULL(MobileNo, '') <> '' AND MobileNo IN (s.MobileNo1, s.MobileNo2, s.Guardian1Mobile, s.Guardian2Mobile))
         OR (Action = 'GETBYSTUDENTID' AND s.StudentMasterId = Id));
  IF Action NOT IN ('GET', 'GETBYSTUDENTID') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF EXISTS (SELECT 1 FROM gatepass_detail) THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'No student found';
  END IF;
  SELECT * FROM gatepass_detail ORDER BY Id;
END //

-- ============================== Events ==============================

-- Action: GET returns the registration of UniqueId, ADD registers UniqueId (Rcode 0 when it is
-- already registered), UPDATE renews its time stamp. Rcode 0: UniqueId not registered.
CREATE OR REPLACE PROCEDURE gatepass.AddUpdateGetEventRegistration(
  IN Action VARCHAR(20), IN UniqueId VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(UniqueId), '') = '' THEN
    SET Rcode = 0, Rmessage = 'UniqueId is required';
  ELSEIF Action = 'ADD' THEN
    IF EXISTS (SELECT 1 FROM gatepass.EventRegistration r WHERE r.UniqueId = UniqueId) THEN
      SET Rcode = 0, Rmessage = 'Already registered';
    ELSE
      INSERT INTO gatepass.EventRegistration (UniqueId, Status) VALUES (UniqueId, 'Registered');
      SET Rcode = 1, Rmessage = 'Registered';
    END IF;
  ELSEIF Action NOT IN ('GET', 'UPDATE') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF NOT EXISTS (SELECT 1 FROM gatepass.EventRegistration r WHERE r.UniqueId = UniqueId) THEN
    SET Rcode = 0, Rmessage = 'Not registered';
  ELSE
    IF Action = 'UPDATE' THEN
      UPDATE gatepass.EventRegistration r SET r.TimeStamp = NOW() WHERE r.UniqueId = UniqueId;
    END IF;
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT r.UniqueId, r.EventId, r.VisitorName, r.FatherName, r.IsActive, r.BranchId, gatepass.Fmt(r.TimeStamp) AS TimeStamp,
         r.DistrictNumber, r.GalriRioName, r.PostHeldPast, r.PostHeldPresent, r.GalriRioClubName, r.Email, r.Address, r.City,
         r.State, r.PostalCode, r.Country, r.WhtsappNumber, r.MobileNo, r.ModeofTravel, r.DateOfArrival, r.ArrivalTime,
         r.DateOfDeparture, r.DepartureTime, r.InCaseOfMedicalEmergency, r.MedicalInsurance, r.Remarks, r.Status
    FROM gatepass.EventRegistration r
   WHERE Rcode = 1 AND r.UniqueId = UniqueId;
END //

-- Action: SAVE records the registered delegate UniqueId at the event: without OutDateTime an
-- entry now; with OutDateTime the exit of the open entry (a new entry when none is open).
-- Any other action (GET) lists the delegate's entries. Both return the delegate's entries with
-- the registration. Rcode 0: UniqueId not registered.
CREATE OR REPLACE PROCEDURE gatepass.AddUpdateGetEventAttendance(
  IN Action VARCHAR(20), IN Id INT, IN UniqueId VARCHAR(50), IN EventId VARCHAR(50), IN EnterDateTime VARCHAR(30),
  IN OutDateTime VARCHAR(50), IN IsActive VARCHAR(10), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vOpen INT DEFAULT NULL;
  IF NOT EXISTS (SELECT 1 FROM gatepass.EventRegistration r WHERE r.UniqueId = UniqueId AND r.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Not registered';
  ELSEIF Action = 'SAVE' THEN
    SELECT MAX(e.Id) INTO vOpen FROM gatepass.EventAttendance e
     WHERE e.UniqueId = UniqueId AND e.EventId <=> EventId AND e.OutDateTime IS NULL;
    IF IFNULL(OutDateTime, '') <> '' AND vOpen IS NOT NULL THEN
      UPDATE gatepass.EventAttendance e SET e.OutDateTime = OutDateTime, e.TimeStamp = NOW() WHERE e.Id = vOpen;
      SET Rcode = 1, Rmessage = 'Exit recorded';
    ELSE
      INSERT INTO gatepass.EventAttendance (UniqueId, EventId, EnterDateTime, OutDateTime, IsActive, CreatedBy)
      VALUES (UniqueId, EventId, IF(EnterDateTime REGEXP '^[0-9]{4}-[0-9]{2}-[0-9]{2}', EnterDateTime, NOW()), NULLIF(OutDateTime, ''), IFNULL(IsActive, '1'), CreatedBy);
      SET Rcode = 1, Rmessage = 'Entry recorded';
    END IF;
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT e.Id, e.UniqueId, e.EventId, gatepass.Fmt(e.EnterDateTime) AS EnterDateTime, e.OutDateTime, e.IsActive,
         gatepass.Fmt(e.TimeStamp) AS TimeStamp, r.DistrictNumber, r.GalriRioName, r.PostHeldPast, r.PostHeldPresent,
         r.GalriRioClubName, r.Email, r.Address, r.City, r.State, r.PostalCode, r.Country, r.WhtsappNumber, r.MobileNo,
         r.ModeofTravel, r.DateOfArrival, r.ArrivalTime, r.DateOfDeparture, r.DepartureTime, r.InCaseOfMedicalEmergency,
         r.MedicalInsurance, r.Remarks, r.Status
    FROM gatepass.EventAttendance e
    JOIN gatepass.EventRegistration r ON r.UniqueId = e.UniqueId
   WHERE Rcode = 1 AND e.UniqueId = UniqueId
   ORDER BY e.Id;
END //

-- ============================== Purposes and people to meet ==============================

-- Action: NEW adds a purpose to BranchId, UPDATE renames/retypes PurposeId, DEACTIVE removes
-- it, GET lists. Every action returns the active purposes of BranchId (of PurposeType when given
-- on GET). Rcode 0: empty name, a name the branch already has, unknown PurposeId or action.
CREATE OR REPLACE PROCEDURE gatepass.AddUpdatePurposeMaster(
  IN Action VARCHAR(20), IN PurposeId INT, IN Purpose VARCHAR(200), IN BranchId INT, IN CreatedBy INT, IN PurposeType VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('NEW', 'UPDATE') AND IFNULL(TRIM(Purpose), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Purpose is required';
  ELSEIF Action IN ('NEW', 'UPDATE') AND EXISTS (SELECT 1 FROM gatepass.PurposeMaster p WHERE p.BranchId = BranchId AND p.IsActive = 1
           AND p.Purpose = TRIM(Purpose) AND p.PurposeId <> IFNULL(PurposeId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Purpose already exists';
  ELSEIF Action = 'NEW' THEN
    INSERT INTO gatepass.PurposeMaster (BranchId, Purpose, PurposeType, CreatedBy) VALUES (BranchId, TRIM(Purpose), PurposeType, CreatedBy);
    SET Rmessage = 'Purpose saved';
  ELSEIF Action IN ('UPDATE', 'DEACTIVE') THEN
    IF NOT EXISTS (SELECT 1 FROM gatepass.PurposeMaster p WHERE p.PurposeId = PurposeId AND p.BranchId = BranchId AND p.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Purpose not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE gatepass.PurposeMaster p SET p.Purpose = TRIM(Purpose), p.PurposeType = PurposeType WHERE p.PurposeId = PurposeId;
      SET Rmessage = 'Purpose updated';
    ELSE
      UPDATE gatepass.PurposeMaster p SET p.IsActive = 0 WHERE p.PurposeId = PurposeId;
      SET Rmessage = 'Purpose deactivated';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT p.PurposeId, p.Purpose, p.BranchId, p.PurposeType
    FROM gatepass.PurposeMaster p
   WHERE p.BranchId = BranchId AND p.IsActive = 1 AND (Action <> 'GET' OR IFNULL(PurposeType, '') = '' OR p.PurposeType = PurposeType)
   ORDER BY p.Purpose;
END //

-- Action: NEW adds a person/office to meet at BranchId, UPDATE renames AppointmentwithId,
-- DEACTIVE removes it, GET lists. Every action returns the active list of BranchId.
-- Rcode 0: empty name, a name the branch already has, unknown id or action.
CREATE OR REPLACE PROCEDURE gatepass.AddUpdateAppointmentWithTable(
  IN Action VARCHAR(20), IN AppointmentwithId INT, IN Appointmentwith VARCHAR(200), IN BranchId INT, IN CreatedBy INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('NEW', 'UPDATE') AND IFNULL(TRIM(Appointmentwith), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Name is required';
  ELSEIF Action IN ('NEW', 'UPDATE') AND EXISTS (SELECT 1 FROM gatepass.AppointmentWith w WHERE w.BranchId = BranchId AND w.IsActive = 1
           AND w.Appointmentwith = TRIM(Appointmentwith) AND w.Id <> IFNULL(AppointmentwithId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Already exists';
  ELSEIF Action = 'NEW' THEN
    INSERT INTO gatepass.AppointmentWith (BranchId, Appointmentwith, CreatedBy) VALUES (BranchId, TRIM(Appointmentwith), CreatedBy);
    SET Rmessage = 'Saved';
  ELSEIF Action IN ('UPDATE', 'DEACTIVE') THEN
    IF NOT EXISTS (SELECT 1 FROM gatepass.AppointmentWith w WHERE w.Id = AppointmentwithId AND w.BranchId = BranchId AND w.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Not found';
    ELSEIF Action = 'UPDATE' THEN
      UPDATE gatepass.AppointmentWith w SET w.Appointmentwith = TRIM(Appointmentwith) WHERE w.Id = AppointmentwithId;
      SET Rmessage = 'Updated';
    ELSE
      UPDATE gatepass.AppointmentWith w SET w.IsActive = 0 WHERE w.Id = AppointmentwithId;
      SET Rmessage = 'Deactivated';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT w.Id, w.Appointmentwith, w.BranchId
    FROM gatepass.AppointmentWith w
   WHERE w.BranchId = BranchId AND w.IsActive = 1
   ORDER BY w.Appointmentwith;
END //

-- ============================== Gate-pass staff ==============================

-- The gate-pass staff of BranchId (only PassStaffId when given), with gender, place and category.
CREATE OR REPLACE PROCEDURE gatepass.ListPassStaff(IN pBranch INT, IN pId INT)
BEGIN
  SELECT p.PassStaffMasterId, p.PassStaffName, p.PassStaffCode, p.JoiningDate, p.ImagePath, p.AAdharPath, p.OtherDocPath, p.PanPath,
         p.AadharId, p.PanId, p.OtherDocId, p.IsActive, p.MobileNo1, p.MobileNo2, p.AddressLine1, p.AddressLine2, p.AadharNo, p.PanNo,
         p.OtherDocument, p.GenderId, CASE p.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' WHEN 3 THEN 'Other' ELSE '' END AS Gender,
         co.CountryName, IFNULL(co.CountryMasterId, 0) AS CountryMasterId, st.StateName, IFNULL(st.StateMasterId, 0) AS StateMasterId,
         ci.CityName, p.CityId, p.HaveAppacces, p.EmergencyMobileNo, p.StaffCategoryId, cm.CommonMasterValueName AS StaffCategory
    FROM gatepass.PassStaffMaster p
    LEFT JOIN dbo.CityMaster ci ON ci.CityId = p.CityId
    LEFT JOIN dbo.StateMaster st ON st.StateMasterId = ci.StateMasterId
    LEFT JOIN dbo.CountryMaster co ON co.CountryMasterId = st.CountryMasterId
    LEFT JOIN dbo.CommonMasterValue cm ON cm.CommonMasterCode = 'STAFFCATEGORY' AND cm.CommonMasterValueCode = p.StaffCategoryId
         AND (cm.BranchId IS NULL OR cm.BranchId = p.BranchId)
   WHERE p.BranchId = pBranch AND p.IsActive = 1 AND (IFNULL(pId, 0) = 0 OR p.PassStaffMasterId = pId)
   ORDER BY p.PassStaffName;
END //

-- Action: GET lists the gate-pass staff of BranchId (only PassStaffId when given), DELETE
-- removes PassStaffId and lists the rest. Rcode 0: unknown staff or action.
CREATE OR REPLACE PROCEDURE gatepass.SP_GETDelPassStaffList(
  IN BranchId INT, IN Action VARCHAR(20), IN PassStaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
    CALL gatepass.ListPassStaff(BranchId, PassStaffId);
  ELSEIF Action = 'DELETE' THEN
    UPDATE gatepass.PassStaffMaster p SET p.IsActive = 0 WHERE p.PassStaffMasterId = PassStaffId AND p.BranchId = BranchId AND p.IsActive = 1;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSE
      SET Rcode = 1, Rmessage = 'Staff deleted';
    END IF;
    CALL gatepass.ListPassStaff(BranchId, 0);
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- PassStaffId 0 adds a gate-pass staff member to BranchId (PassStaffId comes back with the new
-- id), else updates that one. Rcode 0: no name, a code another staff member of the branch has,
-- or an unknown PassStaffId.
CREATE OR REPLACE PROCEDURE gatepass.SP_AddUpdateGatePassStaff(
  IN BranchId INT, INOUT PassStaffId INT, IN PassStaffName VARCHAR(200), IN PassStaffCode VARCHAR(50), IN GenderId INT, IN CityId INT,
  IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20), IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500),
  IN ProfilePic VARCHAR(500), IN AadharNo VARCHAR(20), IN PanNo VARCHAR(20), IN AadharId VARCHAR(20), IN PanId VARCHAR(20),
  IN OtherId VARCHAR(20), IN AadharPath VARCHAR(500), IN PanPath VARCHAR(500), IN OtherDocPath VARCHAR(500),
  IN OtherDocumentName VARCHAR(200), IN JoiningDate VARCHAR(30), IN EmergencyMobileNo VARCHAR(20), IN StaffCategoryId INT,
  IN InsertedUserID INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(PassStaffName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Name is required';
  ELSEIF IFNULL(PassStaffCode, '') <> '' AND EXISTS (SELECT 1 FROM gatepass.PassStaffMaster p WHERE p.BranchId = BranchId AND p.IsActive = 1
           AND p.PassStaffCode = PassStaffCode AND p.PassStaffMasterId <> IFNULL(PassStaffId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Staff code already exists';
  ELSEIF IFNULL(PassStaffId, 0) = 0 THEN
    INSERT INTO gatepass.PassStaffMaster (BranchId, PassStaffName, PassStaffCode, GenderId, CityId, MobileNo1, MobileNo2, EmergencyMobileNo,
      AddressLine1, AddressLine2, ImagePath, AadharNo, PanNo, AadharId, PanId, OtherDocId, AAdharPath, PanPath, OtherDocPath, OtherDocument,
      JoiningDate, StaffCategoryId, InsertedUserID, IPAddress)
    VALUES (BranchId, TRIM(PassStaffName), PassStaffCode, IFNULL(GenderId, 0), IFNULL(CityId, 0), MobileNo1, MobileNo2, EmergencyMobileNo,
      AddressLine1, AddressLine2, ProfilePic, AadharNo, PanNo, NULLIF(AadharId, ''), NULLIF(PanId, ''), NULLIF(OtherId, ''), AadharPath,
      PanPath, OtherDocPath, OtherDocumentName, gatepass.ToDate(JoiningDate), IFNULL(StaffCategoryId, 0), InsertedUserID, IPAddress);
    SET PassStaffId = LAST_INSERT_ID();
    SET Rcode = 1, Rmessage = 'Staff saved';
  ELSEIF NOT EXISTS (SELECT 1 FROM gatepass.PassStaffMaster p WHERE p.PassStaffMasterId = PassStaffId AND p.BranchId = BranchId AND p.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSE
    UPDATE gatepass.PassStaffMaster p
       SET p.PassStaffName = TRIM(PassStaffName), p.PassStaffCode = PassStaffCode, p.GenderId = IFNULL(GenderId, 0),
           p.CityId = IFNULL(CityId, 0), p.MobileNo1 = MobileNo1, p.MobileNo2 = MobileNo2, p.EmergencyMobileNo = EmergencyMobileNo,
           p.AddressLine1 = AddressLine1, p.AddressLine2 = AddressLine2, p.ImagePath = IFNULL(ProfilePic, p.ImagePath),
           p.AadharNo = AadharNo, p.PanNo = PanNo, p.AadharId = NULLIF(AadharId, ''), p.PanId = NULLIF(PanId, ''),
           p.OtherDocId = NULLIF(OtherId, ''), p.AAdharPath = IFNULL(AadharPath, p.AAdharPath), p.PanPath = IFNULL(PanPath, p.PanPath),
           p.OtherDocPath = IFNULL(OtherDocPath, p.OtherDocPath), p.OtherDocument = OtherDocumentName,
           p.JoiningDate = IFNULL(gatepass.ToDate(JoiningDate), p.JoiningDate), p.StaffCategoryId = IFNULL(StaffCategoryId, 0),
           p.InsertedUserID = InsertedUserID, p.IPAddress = IPAddress
     WHERE p.PassStaffMasterId = PassStaffId;
    SET Rcode = 1, Rmessage = 'Staff updated';
  END IF;
END //

-- ============================== dbo look-ups (shared with Reportcard and VALRIVEX Common and School) ==============================

-- The countries (only CountryId when it is given and not 0).
CREATE OR REPLACE PROCEDURE dbo.SP_GETCountryList(IN CountryId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT c.CountryMasterId, c.CountryName FROM dbo.CountryMaster c
   WHERE IFNULL(CountryId, '') IN ('', '0') OR c.CountryMasterId = CountryId
   ORDER BY c.CountryName;
END //

-- The states of CountryId.
CREATE OR REPLACE PROCEDURE dbo.SP_GETStateList(IN CountryId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StateMasterId, s.StateName FROM dbo.StateMaster s WHERE s.CountryMasterId = CountryId ORDER BY s.StateName;
END //

-- The cities of StateId (CommonId, which some callers send instead, names no state: no rows).
CREATE OR REPLACE PROCEDURE dbo.SP_GETCityList(IN StateId VARCHAR(20), IN CommonId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT c.CityId, c.CityName, c.PinCode FROM dbo.CityMaster c WHERE c.StateMasterId = StateId ORDER BY c.CityName;
END //

-- The values of the common master CommonMasterCode (for every branch, and BranchId's own).
CREATE OR REPLACE PROCEDURE dbo.SP_GETCommonDataList(IN BranchId INT, IN CommonMasterCode VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT v.CommonMasterValueCode, v.CommonMasterValueName FROM dbo.CommonMasterValue v
   WHERE v.CommonMasterCode = CommonMasterCode AND v.IsActive = 1 AND (v.BranchId IS NULL OR v.BranchId = BranchId)
   ORDER BY v.CommonMasterValueId;
END //

-- Action: STUDENT sets the image of student CommonId to Path, STAFF that of staff member
-- CommonId, BRANCH the logo of branch CommonId (VALRIVEX-School). Rcode 0: no such
-- student/staff/branch (a CommonId that is not a number names none) or an unknown action.
CREATE OR REPLACE PROCEDURE dbo.SP_UpdateImage(IN Action VARCHAR(20), IN Path VARCHAR(500), IN CommonId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IF(CommonId REGEXP '^[0-9]+$', CAST(CommonId AS UNSIGNED), NULL);
  IF Action = 'STUDENT' THEN
    UPDATE dbo.StudentMaster s SET s.ImagePath = Path WHERE s.StudentMasterId = vId;
  ELSEIF Action = 'STAFF' THEN
    UPDATE dbo.StaffMaster s SET s.ImagePath = Path WHERE s.StaffMasterId = vId;
  ELSEIF Action = 'BRANCH' THEN
    UPDATE dbo.BranchMaster b SET b.BranchLogo = Path WHERE b.BranchId = vId;
  END IF;
  IF Action NOT IN ('STUDENT', 'STAFF', 'BRANCH') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF vId IS NULL OR (Action = 'STUDENT' AND NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = vId))
      OR (Action = 'STAFF' AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = vId))
      OR (Action = 'BRANCH' AND NOT EXISTS (SELECT 1 FROM dbo.BranchMaster b WHERE b.BranchId = vId)) THEN
    SET Rcode = 0, Rmessage = 'Record not found';
  ELSE
    SET Rcode = 1, Rmessage = 'Image updated';
  END IF;
END //

DELIMITER ;
