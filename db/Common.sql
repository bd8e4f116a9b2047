-- Tables that several modules share: branch, session, class, section, subject, student, staff, user,
-- and any other table that more than one db/ file uses.
CREATE TABLE IF NOT EXISTS dbo.BranchMaster (
  BranchId INT AUTO_INCREMENT PRIMARY KEY,
  BranchName VARCHAR(200) NOT NULL,
  SchoolId INT NULL,
  BranchCode VARCHAR(50) NULL,
  DisplayBranchName VARCHAR(200) NULL,
  BranchLogo VARCHAR(500) NULL,
  AddressLine1 VARCHAR(500) NULL,
  AddressLine2 VARCHAR(500) NULL,
  AddressLine3 VARCHAR(500) NULL,
  AddressLine4 VARCHAR(500) NULL,
  MobileNo1 VARCHAR(20) NULL,
  MobileNo2 VARCHAR(20) NULL,
  EmailId VARCHAR(200) NULL,
  WebsiteUrl VARCHAR(300) NULL,
  AffiliationNo VARCHAR(100) NULL,
  SchoolCode VARCHAR(100) NULL,
  CompanyCode VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.ClassMaster (
  ClassId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassName VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.SectionMaster (
  SectionId INT AUTO_INCREMENT PRIMARY KEY,
  ClassId INT NOT NULL,
  SectionName VARCHAR(100) NOT NULL,
  ClassTeacherId INT NULL
);

CREATE TABLE IF NOT EXISTS dbo.StudentMaster (
  StudentMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  StudentName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  SchoolId INT NOT NULL DEFAULT 0,
  EnrollmentNo VARCHAR(50) NULL,
  AdmissionNumber VARCHAR(50) NULL,
  SRNNo VARCHAR(50) NULL,
  ACID INT NULL,
  RollNo VARCHAR(20) NULL,
  CBSERollNo VARCHAR(50) NULL,
  CBSERollNoX VARCHAR(50) NULL,
  CBSERollNoXII VARCHAR(50) NULL,
  RegistrationNoix VARCHAR(50) NULL,
  RegistrationNox VARCHAR(50) NULL,
  PermanentEducationNum BIGINT NULL,
  ApaarId VARCHAR(50) NULL,
  GenderId INT NOT NULL DEFAULT 0,
  DOB DATE NULL,
  AadharNumber VARCHAR(20) NULL,
  CategoryId INT NOT NULL DEFAULT 0,
  SubCategory VARCHAR(100) NULL,
  StudentType VARCHAR(50) NULL,
  RegistrationType VARCHAR(50) NULL,
  InsertedType VARCHAR(50) NULL,
  Relegion VARCHAR(50) NULL,
  HouseName VARCHAR(100) NULL,
  FatherName TEXT NULL,
  MotherName TEXT NULL,
  Guardian1Name TEXT NULL,
  Guardian1Relation VARCHAR(100) NULL,
  Guardian1Mobile VARCHAR(20) NULL,
  Guardian2Name TEXT NULL,
  Guardian2Relation VARCHAR(100) NULL,
  Guardian2Mobile VARCHAR(20) NULL,
  FatherEmail TEXT NULL,
  MotherEmail TEXT NULL,
  EmailId TEXT NULL,
  FatherJobName TEXT NULL,
  FatherMaxQualificationName TEXT NULL,
  MotherJobName TEXT NULL,
  MotherMaxQualificationName TEXT NULL,
  FatherAadharNo VARCHAR(20) NULL,
  MotherAadharNo VARCHAR(20) NULL,
  FamilyIdNo VARCHAR(50) NULL,
  AnnualIncome VARCHAR(50) NULL,
  ParentsAccountNumber VARCHAR(50) NULL,
  MobileNo1 VARCHAR(20) NULL,
  MobileNo2 VARCHAR(20) NULL,
  LandlineNo VARCHAR(20) NULL,
  AddressLine1 TEXT NULL,
  AddressLine2 TEXT NULL,
  CityId INT NOT NULL DEFAULT 0,
  Pincode VARCHAR(10) NULL,
  SubjectList TEXT NULL,
  SubjectIdList TEXT NULL,
  AdmissionDate DATE NULL,
  AnniversaryDate DATE NULL,
  AWDate DATE NULL,
  AdmissionStatus VARCHAR(50) NULL,
  EducationalBackground TEXT NULL,
  CurrentSchool TEXT NULL,
  HaveStudy INT NOT NULL DEFAULT 0,
  FeeGroupId INT NULL,
  FeeId INT NULL,
  Amount INT NULL,
  TransportId INT NOT NULL DEFAULT 0,
  TerminalId INT NOT NULL DEFAULT 0,
  RouteId INT NULL,
  UseTransport VARCHAR(10) NULL,
  UseCafeteria VARCHAR(10) NULL,
  BusNo VARCHAR(50) NULL,
  HostelNo VARCHAR(50) NULL,
  SiblingName TEXT NULL,
  SiblingClass VARCHAR(100) NULL,
  ImagePath TEXT NULL,
  FatherImage TEXT NULL,
  MotherImage TEXT NULL,
  GuardianImage1 TEXT NULL,
  GuardianImage2 TEXT NULL,
  BloodGroup VARCHAR(10) NULL,
  Height VARCHAR(20) NULL,
  Weight VARCHAR(20) NULL,
  RemarksTerm1 TEXT NULL,
  AnyTypeAllergy TEXT NULL,
  AnyRemarks TEXT NULL,
  EyeDisease TEXT NULL,
  SufferingAnyDisease TEXT NULL,
  AnyDisability TEXT NULL,
  Remarks TEXT NULL,
  ShiftRemarks TEXT NULL,
  Achivement TEXT NULL,
  CheckBirthCertificate TINYINT NOT NULL DEFAULT 0,
  CheckFamilyId TINYINT NOT NULL DEFAULT 0,
  CheckTC TINYINT NOT NULL DEFAULT 0,
  CheckStudentImage TINYINT NOT NULL DEFAULT 0,
  CheckResult TINYINT NOT NULL DEFAULT 0,
  CheckAadharCard TINYINT NOT NULL DEFAULT 0,
  CheckPENNo TINYINT NOT NULL DEFAULT 0,
  CheckSRNNo TINYINT NOT NULL DEFAULT 0,
  ChildWithSpecialNeed TINYINT NOT NULL DEFAULT 0,
  BplHolder TINYINT NOT NULL DEFAULT 0,
  Minority TINYINT NOT NULL DEFAULT 0,
  IsDND TINYINT NOT NULL DEFAULT 0,
  HaveAppacces INT NOT NULL DEFAULT 0,
  AppAccessId INT NOT NULL DEFAULT 0,
  AppDownload VARCHAR(10) NULL,
  IsViewStudentDocuments TINYINT NOT NULL DEFAULT 0,
  LetterNo INT NOT NULL DEFAULT 0,
  Username VARCHAR(100) NULL,
  Password VARCHAR(100) NULL,
  DeActiveStatus VARCHAR(50) NULL,
  DeActiveRemarks TEXT NULL,
  DeactivatedBy VARCHAR(50) NULL,
  DeactivatedDateTime DATETIME NULL,
  ParentId INT NULL,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);

CREATE TABLE IF NOT EXISTS dbo.StaffMaster (
  StaffMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  StaffCode VARCHAR(50) NULL,
  EmpId VARCHAR(50) NULL,
  StaffType VARCHAR(50) NULL,
  StaffCategoryId INT NULL,
  DesignationId INT NULL,
  GenderId INT NULL,
  CityId INT NULL,
  StateId INT NULL,
  JoiningDate DATE NULL,
  ConfirmationDate DATE NULL,
  RelieveDate DATE NULL,
  DOB DATE NULL,
  FatherName VARCHAR(200) NULL,
  MotherName VARCHAR(200) NULL,
  HusbandName VARCHAR(200) NULL,
  FamilyId VARCHAR(50) NULL,
  Qualification VARCHAR(200) NULL,
  BloodGroup VARCHAR(20) NULL,
  MobileNo1 VARCHAR(20) NULL,
  MobileNo2 VARCHAR(20) NULL,
  EmergencyMobileNo VARCHAR(20) NULL,
  EmailId VARCHAR(200) NULL,
  AddressLine1 VARCHAR(500) NULL,
  AddressLine2 VARCHAR(500) NULL,
  ImagePath VARCHAR(500) NULL,
  AadharNo VARCHAR(20) NULL,
  AadharId INT NULL,
  AadharPath VARCHAR(500) NULL,
  PanNo VARCHAR(20) NULL,
  PanId INT NULL,
  PanPath VARCHAR(500) NULL,
  OtherDocument VARCHAR(200) NULL,
  OtherDocId INT NULL,
  OtherDocPath VARCHAR(500) NULL,
  BankDetail VARCHAR(500) NULL,
  OtherDetails VARCHAR(1000) NULL,
  AgreeTermConditions INT NULL,
  RefferCode VARCHAR(50) NULL,
  DeleteAccountForGreetingApp VARCHAR(500) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IPAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.SessionMaster (
  SessionId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  SessionName VARCHAR(50) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.SubjectMaster (
  SubjectId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  SubjectName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.UserMaster (
  UserId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  UserName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Student categories (General, BC, SC, ...) of a branch.
CREATE TABLE IF NOT EXISTS dbo.CategoryMaster (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  CategoryName VARCHAR(100) NOT NULL
);

-- Places: country, state, city.
CREATE TABLE IF NOT EXISTS dbo.CountryMaster (
  CountryMasterId INT AUTO_INCREMENT PRIMARY KEY,
  CountryName VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.StateMaster (
  StateMasterId INT AUTO_INCREMENT PRIMARY KEY,
  CountryMasterId INT NULL,
  StateName VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.CityMaster (
  CityId INT AUTO_INCREMENT PRIMARY KEY,
  StateMasterId INT NULL,
  CityName VARCHAR(100) NOT NULL
);

-- Staff categories and designations (dbo.StaffMaster.StaffCategoryId, DesignationId).
CREATE TABLE IF NOT EXISTS dbo.StaffCategoryMaster (
  StaffCategoryId INT AUTO_INCREMENT PRIMARY KEY,
  StaffCategory VARCHAR(100) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.DesignationMaster (
  DesignationId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffCategoryId INT NULL,
  DesignationName VARCHAR(100) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Periods of a school day (timetable).
CREATE TABLE IF NOT EXISTS dbo.PeriodMaster (
  PeriodId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  PeriodName VARCHAR(100) NOT NULL,
  FromTime VARCHAR(20) NULL,
  ToTime VARCHAR(20) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- The subjects taught in a class.
CREATE TABLE IF NOT EXISTS dbo.ClassSubjectMaster (
  ClassSubjectId INT AUTO_INCREMENT PRIMARY KEY,
  ClassId INT NOT NULL,
  SubjectId INT NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Staff attendance: one row a staff member and day. IsHostel marks the hostel's own register.
CREATE TABLE IF NOT EXISTS dbo.StaffAttendance (
  StaffAttendanceId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  AttendanceDate DATE NOT NULL,
  IsHostel TINYINT NOT NULL DEFAULT 0,
  Present INT NOT NULL DEFAULT 0, Absent INT NOT NULL DEFAULT 0, Holiday INT NOT NULL DEFAULT 0,
  `Leave` INT NOT NULL DEFAULT 0, LeaveResion VARCHAR(500) NULL, GameLeave INT NOT NULL DEFAULT 0,
  SummerVacation INT NOT NULL DEFAULT 0, Pending INT NOT NULL DEFAULT 0, OneThird INT NOT NULL DEFAULT 0,
  ThreeFourth INT NOT NULL DEFAULT 0, OneFourth INT NOT NULL DEFAULT 0, HalfDay INT NOT NULL DEFAULT 0,
  OnDuty INT NOT NULL DEFAULT 0,
  InTime VARCHAR(20) NULL, InTimeRemarks VARCHAR(500) NULL, OutTime VARCHAR(20) NULL, OutTimeRemarks VARCHAR(500) NULL,
  InTimeCreateOn DATETIME NULL, InAttendanceMode VARCHAR(20) NULL, IsBiometricStatus INT NOT NULL DEFAULT 0,
  LeaveDayType VARCHAR(50) NULL,
  CreatedBy INT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, IpAddress VARCHAR(50) NULL
);

-- One attendance mark of a student on a day. AttendanceType: Class (daily, by class and
-- section; also the biometric in/out marks), Period (one period / subject of a day), Bus (one
-- bus round), Hostel, Mess (one mess slot). The SMS / notification columns hold what was sent
-- about the mark. AttendanceTime is the time marked (the in-time of a biometric mark).
CREATE TABLE IF NOT EXISTS ralvinex.StudentAttendance (
  AttendanceId INT AUTO_INCREMENT PRIMARY KEY,
  AttendanceType VARCHAR(20) NOT NULL,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  ClassId INT NULL,
  SectionId INT NULL,
  AttendanceDate DATE NOT NULL,
  PeriodId INT NULL,
  SubjectId INT NULL,
  RoundId INT NULL,
  BuildingId INT NULL,
  BlockId INT NULL,
  MessId INT NULL,
  MessSlotId INT NULL,
  Persent INT NOT NULL DEFAULT 0,
  Absent INT NOT NULL DEFAULT 0,
  Holiday INT NOT NULL DEFAULT 0,
  `Leave` INT NOT NULL DEFAULT 0,
  LeaveResion VARCHAR(500) NULL,
  GameLeave INT NOT NULL DEFAULT 0,
  SummerVacation INT NOT NULL DEFAULT 0,
  Pending INT NOT NULL DEFAULT 0,
  LateCommer INT NOT NULL DEFAULT 0,
  AttendanceTime VARCHAR(20) NULL,
  OutTime VARCHAR(20) NULL,
  IsBioMetricAttendance INT NOT NULL DEFAULT 0,
  Message TEXT NULL,
  SentMessageTemplate TEXT NULL,
  Title VARCHAR(500) NULL,
  SMSResponse TEXT NULL,
  SentSMS VARCHAR(20) NULL,
  SentNotification VARCHAR(20) NULL,
  NotificationResponse TEXT NULL,
  MobileNo VARCHAR(20) NULL,
  SentBy VARCHAR(50) NULL,
  CreatedBy INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (StudentId, AttendanceDate)
);

-- Optional fee heads assigned to a student for a month.
CREATE TABLE IF NOT EXISTS fee.StudentOptionalFee (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  FeeId INT NOT NULL,
  MonthValue INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY (StudentId, FeeId, MonthValue)
);

-- The model salary sheet: one row a staff member a month of a session.
CREATE TABLE IF NOT EXISTS salary.ModelStaffSalary (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Session VARCHAR(20) NOT NULL,
  MonthId INT NOT NULL,
  StaffId INT NOT NULL,
  PFNo VARCHAR(50) NULL, ESINo VARCHAR(50) NULL, PAN VARCHAR(20) NULL, UAN VARCHAR(50) NULL,
  NameOfEmployee VARCHAR(200) NULL, EmpId INT NULL, LOP DECIMAL(6,2) NOT NULL DEFAULT 0,
  Rate DECIMAL(12,2) NOT NULL DEFAULT 0, Period DECIMAL(6,2) NOT NULL DEFAULT 0,
  BasicPay DECIMAL(12,2) NOT NULL DEFAULT 0, GradePay DECIMAL(12,2) NOT NULL DEFAULT 0,
  DA DECIMAL(12,2) NOT NULL DEFAULT 0, HRA DECIMAL(12,2) NOT NULL DEFAULT 0,
  MedicalAll DECIMAL(12,2) NOT NULL DEFAULT 0, GrossSalary DECIMAL(12,2) NOT NULL DEFAULT 0,
  ProvidentFund DECIMAL(12,2) NOT NULL DEFAULT 0, ESI DECIMAL(12,2) NOT NULL DEFAULT 0,
  PFRull DECIMAL(12,2) NOT NULL DEFAULT 0, Advance DECIMAL(12,2) NOT NULL DEFAULT 0,
  IncomeTax DECIMAL(12,2) NOT NULL DEFAULT 0, OtherAllownce DECIMAL(12,2) NOT NULL DEFAULT 0,
  CoronaFund DECIMAL(12,2) NOT NULL DEFAULT 0, TotalDeduction DECIMAL(12,2) NOT NULL DEFAULT 0,
  NetSalary DECIMAL(12,2) NOT NULL DEFAULT 0, Remarks VARCHAR(500) NULL,
  CreatedBy INT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, IpAddress VARCHAR(50) NULL
);

-- Enquiries of would-be students, their registration and admission (VALRIVEX-Student-2: enquiry
-- and admission forms; VALRIVEX-Student-3: registrations; VALRIVEX-Other: WhatsApp lists).
-- IsRegistration 1 = registered (RegistrationNo, RegistrationDate, TransactionType, Amount,
-- BankName, ChequeNo, Remarks); IsAdmission / AdmissionStatus 1 = admitted as StudentId.
CREATE TABLE IF NOT EXISTS dbo.StudentEnquiryMaster (
  StudentEnquiryMasterId INT AUTO_INCREMENT PRIMARY KEY,
  EnquiryMasterCode VARCHAR(50) NULL,
  BranchId INT NOT NULL,
  StudentName VARCHAR(200) NOT NULL,
  FatherName VARCHAR(200) NULL, MotherName VARCHAR(200) NULL,
  DOB DATE NULL, AadharNumber VARCHAR(20) NULL, GenderId INT NOT NULL DEFAULT 0,
  ClassIdEnquiryFor INT NOT NULL DEFAULT 0, AdmissionType VARCHAR(50) NULL,
  MobileNo1 VARCHAR(20) NULL, MobileNo2 VARCHAR(20) NULL, LandlineNo VARCHAR(20) NULL,
  EnquiryDate DATE NULL, CategoryId INT NOT NULL DEFAULT 0, SubCategory VARCHAR(100) NULL,
  IsEWS VARCHAR(10) NULL DEFAULT '0', ReferalBy VARCHAR(200) NULL, ReferalId INT NOT NULL DEFAULT 0,
  CityId INT NOT NULL DEFAULT 0, Pincode VARCHAR(10) NULL, AddressLine1 TEXT NULL, AddressLine2 TEXT NULL,
  FatherJobName VARCHAR(200) NULL, FatherJobId INT NOT NULL DEFAULT 0, FatherMaxQualName VARCHAR(200) NULL, FatherMaxQualificationId INT NOT NULL DEFAULT 0,
  MotherJobName VARCHAR(200) NULL, MotherJobId INT NOT NULL DEFAULT 0, MotherMaxQualName VARCHAR(200) NULL, MotherMaxQualificationId INT NOT NULL DEFAULT 0,
  FatherAadharNo VARCHAR(20) NULL, MotherAadharNo VARCHAR(20) NULL, FamilyId VARCHAR(50) NULL,
  AnniversaryDate DATE NULL, ParentsAccountNumber VARCHAR(50) NULL,
  CurrentClassId INT NOT NULL DEFAULT 0, CurrentClassName VARCHAR(100) NULL, CurrentSchoolName VARCHAR(200) NULL, CurrentClassPercentage VARCHAR(20) NULL,
  ShiftPreferenceId INT NOT NULL DEFAULT 0, ShiftPreference VARCHAR(50) NULL,
  TalentName VARCHAR(200) NULL, SpecialTalentId INT NOT NULL DEFAULT 0, SpecialProblem VARCHAR(200) NULL, ProblemCode INT NOT NULL DEFAULT 0,
  EnquiryDescription TEXT NULL, Email VARCHAR(200) NULL,
  FatherAnnualIncome VARCHAR(50) NULL, MotherAnnualIncome VARCHAR(50) NULL, Reference VARCHAR(200) NULL,
  AlreadyStudyingStudent VARCHAR(200) NULL, AlreadyStudyingStudentClass VARCHAR(100) NULL,
  AlreadyStudentYearOfJoining VARCHAR(20) NULL, RelationShipWithAlreadyStudyingStudent VARCHAR(100) NULL,
  IntrestedStudent1 VARCHAR(200) NULL, IntrestedStudent1MobileNo VARCHAR(20) NULL,
  IntrestedStudent2 VARCHAR(200) NULL, IntrestedStudent2MobileNo VARCHAR(20) NULL,
  AdvisorName VARCHAR(200) NULL, ContactedAgain VARCHAR(50) NULL, TotalFee VARCHAR(50) NULL, AdmissionStatusNew VARCHAR(50) NULL,
  FollowUP1 TEXT NULL, FollowUP2 TEXT NULL, FollowUP3 TEXT NULL, Session VARCHAR(50) NULL,
  IsRegistration INT NOT NULL DEFAULT 0, IsRegistrationActive INT NOT NULL DEFAULT 1,
  RegistrationNo VARCHAR(50) NULL, RegistrationDate DATE NULL, TransactionType VARCHAR(50) NULL,
  Amount DECIMAL(12,2) NOT NULL DEFAULT 0, BankName VARCHAR(200) NULL, ChequeNo VARCHAR(50) NULL, Remarks TEXT NULL,
  FeeGroupId INT NULL,
  IsAdmission INT NOT NULL DEFAULT 0, AdmissionStatus INT NOT NULL DEFAULT 0,
  AdmissionDate DATE NULL, AdmissionNo VARCHAR(50) NULL, EnrollmentNo VARCHAR(50) NULL, StudentId INT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1, InsertedUserID INT NULL, IPAddress VARCHAR(50) NULL,
  InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, UpdatedOn DATETIME NULL
);

-- An online exam of a class subject. ExamType is NULL for a school exam and names the period
-- of a quiz ('Daily', 'Weekly', 'Monthly', 'Quarterly', 'Half-yearly', 'Annual'); a quiz is
-- qualified at PassPercentage. NewExam* hold a requested change of a finalized exam's dates.
-- ExamStatus 'Pending' or 'Finalized' (FinalizeReason, FinalizedBy, FinalizedOn: the last change).
-- VALRIVEX-Exam owns the exams; VALRIVEX-Other and the quiz prizes (Bizz) read them.
CREATE TABLE IF NOT EXISTS dbo.ExamMaster (
  ExamId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ExamName VARCHAR(200) NOT NULL,
  ExamCode VARCHAR(50) NULL,
  ClassSubjectId INT NULL,
  Description VARCHAR(1000) NULL,
  ExamStartDate DATE NULL,
  ExamEndDate DATE NULL,
  ExamStartTime VARCHAR(20) NULL,
  ExamEndTime VARCHAR(20) NULL,
  IsMultiModule INT NOT NULL DEFAULT 0,
  ExamStatus VARCHAR(20) NOT NULL DEFAULT 'Pending',
  ExamType VARCHAR(30) NULL,
  PassPercentage INT NOT NULL DEFAULT 0,
  ResultDate DATETIME NULL,
  NewExamStartDate DATE NULL,
  NewExamEndDate DATE NULL,
  NewExamStartTime VARCHAR(20) NULL,
  NewExamEndTime VARCHAR(20) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IPAddress VARCHAR(50) NULL,
  FinalizeReason VARCHAR(500) NULL,
  FinalizedBy INT NULL,
  FinalizedOn DATETIME NULL
);

-- Quiz winners: a student placed at Position in quiz exam ExamId, with the prize (PrizeId, ItemId:
-- quiz.PrizeItem, db/Bizz.sql). VALRIVEX-Exam writes the winners; Bizz gives out the prizes.
CREATE TABLE IF NOT EXISTS quiz.QuizResult (
  ResultId INT AUTO_INCREMENT PRIMARY KEY,
  ExamId INT NOT NULL,
  StudentId INT NOT NULL,
  Position VARCHAR(20) NULL,
  PrizeId INT NOT NULL DEFAULT 0,
  ItemId INT NOT NULL DEFAULT 0,
  PassPercentage INT NULL,
  PrizeTakenPhoto VARCHAR(500) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The values of a common master (CommonMasterCode, e.g. GENDER, IDTYPE, STAFFCATEGORY);
-- BranchId NULL is a value for every branch (GATEPASS, VALRIVEX-Student-3).
CREATE TABLE IF NOT EXISTS dbo.CommonMasterValue (
  CommonMasterValueId INT AUTO_INCREMENT PRIMARY KEY,
  CommonMasterCode VARCHAR(50) NOT NULL,
  CommonMasterValueCode VARCHAR(50) NOT NULL,
  CommonMasterValueName VARCHAR(200) NOT NULL,
  BranchId INT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Fee, leave and homework tables that several files share.
-- Routes of a branch (db/Transport.sql keeps them; the fee reports' view fee.RptStudent reads
-- them when GALMEVIO-Reports.sql loads, before Transport.sql).
CREATE TABLE IF NOT EXISTS transport.RouteMaster (
  RouteId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  RouteName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  SessionId INT NULL,
  BatchNo VARCHAR(50) NULL,
  FeeAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- Leave types of a branch (ShortLeaveName: CL, EL, LWP, ..., what the entitlement report and the
-- CL/EL summaries go by). Small-modules-Leave keeps them; RALVINEX-Leave-Circular reads them.
CREATE TABLE IF NOT EXISTS quaretia.LeaveType (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  LeaveTypeName VARCHAR(100) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  ShortLeaveName VARCHAR(20) NULL
);

-- One row a leave that a staff member applies for (Small-modules-Leave, RALVINEX-Leave-Circular).
-- LeaveStatus: Pending, Approved, Rejected, Cancelled. FromDateStatus/ToDateStatus: 'Full' or a
-- half day ('First Half', 'Second Half').
CREATE TABLE IF NOT EXISTS schoolapp.StaffLeave (
  LeaveId INT AUTO_INCREMENT PRIMARY KEY,
  StaffId INT NOT NULL,
  BranchId INT NOT NULL,
  LeaveTypeId INT NOT NULL DEFAULT 0,
  Session VARCHAR(50) NULL,
  FromDate DATE NOT NULL,
  Todate DATE NOT NULL,
  Daytype VARCHAR(50) NULL,
  FromDateStatus VARCHAR(50) NULL,
  ToDateStatus VARCHAR(50) NULL,
  Attachment VARCHAR(500) NULL,
  AttachmentType VARCHAR(50) NULL,
  LeaveDuration DECIMAL(6,1) NOT NULL DEFAULT 0,
  Remarks VARCHAR(1000) NULL,
  LeaveStatus VARCHAR(20) NOT NULL DEFAULT 'Pending',
  AdminId INT NOT NULL DEFAULT 0,
  ApprovedBy INT NULL,
  ApprovedRemarks VARCHAR(1000) NULL,
  ApprovedDate DATETIME NULL,
  CancelDate DATETIME NULL,
  CancelBy INT NULL,
  ApplyDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy INT NOT NULL DEFAULT 0,
  IpAddress VARCHAR(50) NULL,
  LeaveAddress VARCHAR(500) NULL
);

-- Leave applications of students (StaffId: the class teacher who decides; RALVINEX-Attendance's
-- reports and the parent app's apply / cancel / approve). Session and Daytype as the parent app
-- sends them, LeaveDuration in days.
CREATE TABLE IF NOT EXISTS dbo.StudentLeaveApplication (
  LeaveId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  StaffId INT NULL,
  Session VARCHAR(20) NULL,
  FromDate DATE NOT NULL,
  ToDate DATE NOT NULL,
  Daytype VARCHAR(20) NULL,
  LeaveDuration INT NULL,
  LeaveStatus VARCHAR(20) NOT NULL DEFAULT 'Pending',
  Remarks VARCHAR(500) NULL,
  ApprovedBy INT NULL,
  ApprovedDate DATETIME NULL,
  ApprovedRemarks VARCHAR(500) NULL,
  CancelOn DATETIME NULL,
  CancelBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- School, app, notification and report-card tables that several files share.

-- App logins (Bizz: offer and ad clicks; RALVINEX-Notifications: device keys, OTPs; VALRIVEX-School:
-- sign up, validate, 2FA). A login is a student's (StudentId), a parent's (ParentId) or a staff
-- member's (StaffId) of branch BrId, of access type AppAccessTypeId (dbo.AppAccessTypeMaster).
CREATE TABLE IF NOT EXISTS dbo.AppAccess (
  AppAccessId INT AUTO_INCREMENT PRIMARY KEY,
  ParentId INT NULL,
  AppAccessDisplayName VARCHAR(200) NULL,
  UserName VARCHAR(200) NULL,
  Password VARCHAR(200) NULL,
  AppAccessTypeId INT NULL,
  BrId INT NULL,
  StudentId INT NULL,
  StaffId INT NULL,
  UserId INT NULL,
  EmailId VARCHAR(200) NULL,
  MobileNo VARCHAR(20) NULL,
  LoginImage VARCHAR(500) NULL,
  HaveStudy INT NOT NULL DEFAULT 0,
  DashboardURL VARCHAR(200) NULL,
  IsSmsOTP INT NOT NULL DEFAULT 0,
  Is2FA INT NOT NULL DEFAULT 0,
  LoginOTP VARCHAR(10) NULL,
  OTPDateTime DATETIME NULL,
  DeviceId VARCHAR(200) NULL,
  MachineId VARCHAR(100) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
