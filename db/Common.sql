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
  IsActive TINYINT NOT NULL DEFAULT 1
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
