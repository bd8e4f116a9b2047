-- Tables that several modules share: branch, class, section, student, staff.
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
  IsActive TINYINT NOT NULL DEFAULT 1
);
