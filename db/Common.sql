-- Tables that several modules share: branch, session, class, section, subject, student, staff, user.
CREATE TABLE IF NOT EXISTS dbo.BranchMaster (
  BranchId INT AUTO_INCREMENT PRIMARY KEY,
  BranchName VARCHAR(200) NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.ClassMaster (
  ClassId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassName VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.SectionMaster (
  SectionId INT AUTO_INCREMENT PRIMARY KEY,
  ClassId INT NOT NULL,
  SectionName VARCHAR(100) NOT NULL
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
  FatherName VARCHAR(200) NULL,
  MotherName VARCHAR(200) NULL,
  Guardian1Name VARCHAR(200) NULL,
  FatherEmail VARCHAR(200) NULL,
  MotherEmail VARCHAR(200) NULL,
  EmailId VARCHAR(200) NULL,
  FatherJobName VARCHAR(200) NULL,
  FatherMaxQualificationName VARCHAR(200) NULL,
  MotherJobName VARCHAR(200) NULL,
  MotherMaxQualificationName VARCHAR(200) NULL,
  FatherAadharNo VARCHAR(20) NULL,
  MotherAadharNo VARCHAR(20) NULL,
  FamilyIdNo VARCHAR(50) NULL,
  AnnualIncome VARCHAR(50) NULL,
  ParentsAccountNumber VARCHAR(50) NULL,
  MobileNo1 VARCHAR(20) NULL,
  MobileNo2 VARCHAR(20) NULL,
  LandlineNo VARCHAR(20) NULL,
  AddressLine1 VARCHAR(500) NULL,
  AddressLine2 VARCHAR(500) NULL,
  CityId INT NOT NULL DEFAULT 0,
  Pincode VARCHAR(10) NULL,
  SubjectList VARCHAR(1000) NULL,
  SubjectIdList VARCHAR(500) NULL,
  AdmissionDate DATE NULL,
  AnniversaryDate DATE NULL,
  AWDate DATE NULL,
  AdmissionStatus VARCHAR(50) NULL,
  EducationalBackground VARCHAR(500) NULL,
  CurrentSchool VARCHAR(200) NULL,
  HaveStudy INT NOT NULL DEFAULT 0,
  FeeGroupId INT NULL,
  FeeId INT NULL,
  Amount INT NULL,
  TransportId INT NOT NULL DEFAULT 0,
  TerminalId INT NOT NULL DEFAULT 0,
  UseTransport VARCHAR(10) NULL,
  UseCafeteria VARCHAR(10) NULL,
  BusNo VARCHAR(50) NULL,
  HostelNo VARCHAR(50) NULL,
  SiblingName VARCHAR(200) NULL,
  SiblingClass VARCHAR(100) NULL,
  ImagePath VARCHAR(500) NULL,
  FatherImage VARCHAR(500) NULL,
  MotherImage VARCHAR(500) NULL,
  GuardianImage1 VARCHAR(500) NULL,
  GuardianImage2 VARCHAR(500) NULL,
  BloodGroup VARCHAR(10) NULL,
  Height VARCHAR(20) NULL,
  Weight VARCHAR(20) NULL,
  RemarksTerm1 VARCHAR(500) NULL,
  AnyTypeAllergy VARCHAR(200) NULL,
  AnyRemarks VARCHAR(500) NULL,
  EyeDisease VARCHAR(200) NULL,
  SufferingAnyDisease VARCHAR(200) NULL,
  AnyDisability VARCHAR(200) NULL,
  Remarks VARCHAR(1000) NULL,
  ShiftRemarks VARCHAR(500) NULL,
  Achivement VARCHAR(500) NULL,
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
  DeActiveRemarks VARCHAR(500) NULL,
  DeactivatedBy VARCHAR(50) NULL,
  DeactivatedDateTime DATETIME NULL,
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
