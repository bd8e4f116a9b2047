-- GALMEVIO fee set-up: banks, fee months, fee heads, priorities, fee groups, class-wise fee
-- structures, concessions, optional fees, fines, transport fee settings, arrears, remarks,
-- income/expense heads, other-staff challans, agenda assignment and staff in-charges.
-- The fee tables here are what fee collection, fee reports and the parent app read.

-- Columns the fee set-up needs on the shared tables.
ALTER TABLE dbo.BranchMaster
  ADD COLUMN IF NOT EXISTS DisplayChallan VARCHAR(50) NULL;

ALTER TABLE dbo.StudentMaster
  ADD COLUMN IF NOT EXISTS ImportantRemarks TEXT NULL;

-- Banks a fee can be paid into (not per branch).
CREATE TABLE IF NOT EXISTS fee.BankMaster (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BankName VARCHAR(200) NOT NULL,
  DisplayBankName VARCHAR(200) NULL
);

-- The fee months of a branch, in the order of its session (MonthValue = calendar month 1..12).
CREATE TABLE IF NOT EXISTS fee.FeeMonthMaster (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  MonthOrder INT NOT NULL,
  Months VARCHAR(20) NOT NULL,
  MonthValue INT NOT NULL,
  UNIQUE KEY (BranchId, MonthValue)
);

-- Fee heads (tuition, transport, ...). Optional: 'Yes' for heads assigned student by student.
CREATE TABLE IF NOT EXISTS fee.FeeMaster (
  FeeId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  FeeName VARCHAR(200) NOT NULL,
  Optional VARCHAR(20) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- The order in which a branch settles its fee heads.
CREATE TABLE IF NOT EXISTS fee.FeePriority (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  FeeId INT NOT NULL,
  PriorityOrder INT NOT NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1
);

-- Fee groups (a student belongs to one: dbo.StudentMaster.FeeGroupId).
CREATE TABLE IF NOT EXISTS fee.FeeGroup (
  FeeGroupId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  FeeGroup VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Fee structure: the amount of a fee head for a class, fee group, month and admission status.
CREATE TABLE IF NOT EXISTS fee.AssignFeeStructure (
  AssignFeeId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  AdmissionStatus VARCHAR(50) NULL,
  FeeId INT NOT NULL,
  MonthValue INT NOT NULL,
  ClassId INT NOT NULL,
  FeeAmount INT NOT NULL DEFAULT 0,
  FeeGroupId INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Concessions and, per fee head, their percentage and fixed amount.
CREATE TABLE IF NOT EXISTS fee.ConcessionMaster (
  Cid INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ConcessionName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS fee.ConcessionDetail (
  Cdid INT AUTO_INCREMENT PRIMARY KEY,
  Cid INT NOT NULL,
  FeeId INT NOT NULL,
  Percentage INT NOT NULL DEFAULT 0,
  FixAmount INT NOT NULL DEFAULT 0
);

-- The concession a student has (one active row a student).
CREATE TABLE IF NOT EXISTS fee.StudentConcession (
  Caid INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  Cid INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- A student's own concession month by month (Month: 'Adm', 'January' ... 'December').
CREATE TABLE IF NOT EXISTS fee.StudentMonthConcession (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL,
  AdmissionNumber VARCHAR(50) NULL,
  FeeId INT NOT NULL,
  Month VARCHAR(20) NOT NULL,
  Percentage INT NOT NULL DEFAULT 0,
  FixAmount INT NOT NULL DEFAULT 0,
  cidOther INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Late-fee fines: an amount for days FineStartDay..FineEndDay of a month; and how fines apply.
CREATE TABLE IF NOT EXISTS fee.FineMaster (
  FineMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  MonthValue INT NOT NULL,
  FineStartDay INT NOT NULL,
  FineEndDay INT NOT NULL,
  FineAmt INT NOT NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS fee.FineSetting (
  FineSettingId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  FineMode VARCHAR(50) NULL,
  ApplyFor VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Transport fee of a student month by month (MonthId = calendar month 1..12).
CREATE TABLE IF NOT EXISTS fee.StudentTransportFeeSetting (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  MonthId INT NOT NULL,
  TransportFeeType VARCHAR(50) NULL,
  RouteId INT NULL,
  TerminalId INT NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY (StudentId, MonthId)
);

CREATE TABLE IF NOT EXISTS fee.StudentRouteChange (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  RouteId INT NULL,
  TerminalId INT NULL,
  FromMonthId INT NOT NULL,
  ToMonthId INT NOT NULL,
  Description VARCHAR(500) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Arrears carried onto a student's fee.
CREATE TABLE IF NOT EXISTS fee.StudentArrear (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ChallanNo VARCHAR(50) NULL,
  StudentId INT NOT NULL,
  MonthId INT NOT NULL,
  FeeId INT NOT NULL,
  Paid INT NOT NULL DEFAULT 0,
  FeeNameRemarks VARCHAR(500) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL
);

-- Income/expense categories and heads.
CREATE TABLE IF NOT EXISTS fee.IncomeExpenseCategory (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  CategoryName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS fee.IncomeExpenseHead (
  HeadId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ModeId INT NOT NULL DEFAULT 0,
  CategoryId INT NOT NULL DEFAULT 0,
  HeadName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Challans for people other than students (staff and others).
CREATE TABLE IF NOT EXISTS dbo.OtherChallan (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Name VARCHAR(200) NULL,
  Category VARCHAR(100) NULL,
  Narration VARCHAR(500) NULL,
  Contact VARCHAR(50) NULL,
  Amount VARCHAR(50) NULL,
  Address VARCHAR(500) NULL,
  ChallanDate DATE NULL,
  PaidDate DATE NULL,
  ValidUpto VARCHAR(50) NULL,
  Bank VARCHAR(200) NULL,
  PaymentMode VARCHAR(50) NULL,
  ChequeDDNo VARCHAR(50) NULL,
  TransactionId VARCHAR(100) NULL,
  LateFine VARCHAR(50) NULL,
  Remarks VARCHAR(500) NULL,
  PaidStatus VARCHAR(50) NULL,
  IsCancelled INT NOT NULL DEFAULT 0,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL,
  ClearDate DATE NULL,
  ModifiedBy INT NULL
);

-- Agenda points of a meeting assigned to staff; and the staff under a staff in-charge.
CREATE TABLE IF NOT EXISTS examptc.AssignedAgenda (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  AgendaId INT NOT NULL,
  Agenda VARCHAR(1000) NULL,
  AssignBy VARCHAR(50) NULL,
  AssignTo VARCHAR(50) NULL,
  AgendaTimeFrame VARCHAR(100) NULL,
  DesignationName VARCHAR(100) NULL,
  MobileNo VARCHAR(20) NULL,
  InchargeId INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.StaffInchargeAssign (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffInchargeId INT NOT NULL,
  StaffId INT NOT NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //

-- ============================== Banks ==============================
-- Action: GET (any value) lists the banks.
CREATE OR REPLACE PROCEDURE fee.GetBank(IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT b.Id, b.BankName, b.DisplayBankName FROM fee.BankMaster b ORDER BY b.BankName;
END //

-- Action: SAVE adds a bank, UPDATE changes bank ID, DELETE removes bank ID; each lists the banks.
CREATE OR REPLACE PROCEDURE fee.SaveBankMaster(
  IN Action VARCHAR(20), IN BankName VARCHAR(200), IN DisplayBankName VARCHAR(200), IN ID INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(BankName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Bank name is required';
    ELSEIF EXISTS (SELECT 1 FROM fee.BankMaster b WHERE b.BankName = BankName) THEN
      SET Rcode = 0, Rmessage = 'Bank already exists';
    ELSE
      INSERT INTO fee.BankMaster (BankName, DisplayBankName) VALUES (BankName, DisplayBankName);
      SET Rcode = 1, Rmessage = 'Bank saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE fee.BankMaster b SET b.BankName = BankName, b.DisplayBankName = DisplayBankName WHERE b.Id = ID;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Bank updated successfully', 'Bank not found');
  ELSEIF Action = 'DELETE' THEN
    DELETE b FROM fee.BankMaster b WHERE b.Id = ID;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Bank deleted successfully', 'Bank not found');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT b.Id, b.BankName, b.DisplayBankName FROM fee.BankMaster b ORDER BY b.Id;
END //

-- ============================== Fee months ==============================
-- Action: SAVE adds (or renames/reorders) month MonthValue of BranchId, GET lists the branch's
-- months, DELETE removes month MonthValue; each lists the months.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetFeeMonthMaster(
  IN Action VARCHAR(20), IN BranchId INT, IN MonthOrder INT, IN Months VARCHAR(20), IN MonthValue VARCHAR(10),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    IF IFNULL(MonthValue, 0) NOT BETWEEN 1 AND 12 OR IFNULL(TRIM(Months), '') = '' THEN
      SET Rcode = 0, Rmessage = 'A month name and a month value 1..12 are required';
    ELSE
      INSERT INTO fee.FeeMonthMaster (BranchId, MonthOrder, Months, MonthValue) VALUES (BranchId, MonthOrder, Months, MonthValue)
        ON DUPLICATE KEY UPDATE MonthOrder = VALUES(MonthOrder), Months = VALUES(Months);
      SET Rcode = 1, Rmessage = 'Month saved successfully';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    DELETE m FROM fee.FeeMonthMaster m WHERE m.BranchId = BranchId AND m.MonthValue = MonthValue;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Month deleted successfully', 'Month not found');
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT m.BranchId, m.MonthOrder, m.Months, m.MonthValue FROM fee.FeeMonthMaster m
   WHERE m.BranchId = BranchId ORDER BY m.MonthOrder;
END //

-- ============================== Fee heads ==============================
-- Action: SAVE adds a fee head, UPDATE changes FeeId, DELETE removes FeeId (not while a fee
-- structure uses it), GET lists the branch's heads, GETMEALONLY the heads named like 'meal',
-- GETOPTIONALFEESONLY the heads with Optional = 'Yes', GETOTHER the heads with Optional = 'Other'.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetFeeStructure(
  IN Action VARCHAR(30), IN FeeId INT, IN BranchId INT, IN FeeName VARCHAR(200), IN Optional VARCHAR(20),
  IN CreatedBy INT, IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFeeId INT DEFAULT FeeId;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(FeeName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Fee name is required';
    ELSEIF EXISTS (SELECT 1 FROM fee.FeeMaster f WHERE f.BranchId = BranchId AND f.FeeName = FeeName) THEN
      SET Rcode = 0, Rmessage = 'Fee name already exists';
    ELSE
      INSERT INTO fee.FeeMaster (BranchId, FeeName, Optional, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, FeeName, Optional, IFNULL(IsActive, 1), CreatedBy, ipAddress);
      SET Rmessage = 'Fee saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE fee.FeeMaster f SET f.FeeName = FeeName, f.Optional = Optional, f.IsActive = IFNULL(IsActive, f.IsActive)
     WHERE f.FeeId = vFeeId AND f.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Fee updated successfully', 'Fee not found');
  ELSEIF Action = 'DELETE' THEN
    IF EXISTS (SELECT 1 FROM fee.AssignFeeStructure a WHERE a.FeeId = vFeeId) THEN
      SET Rcode = 0, Rmessage = 'Fee is used in a fee structure';
    ELSE
      DELETE f FROM fee.FeeMaster f WHERE f.FeeId = vFeeId AND f.BranchId = BranchId;
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Fee deleted successfully', 'Fee not found');
    END IF;
  END IF;
  SELECT f.BranchId, f.FeeId, f.FeeName, f.Optional, f.CreatedBy, IF(f.IsActive = 1, 'Active', 'Inactive') AS IsActive, f.CreatedOn
    FROM fee.FeeMaster f
   WHERE f.BranchId = BranchId
     AND (Action <> 'GETMEALONLY' OR f.FeeName LIKE '%meal%')
     AND (Action <> 'GETOPTIONALFEESONLY' OR f.Optional = 'Yes')
     AND (Action <> 'GETOTHER' OR f.Optional = 'Other')
   ORDER BY f.FeeId;
END //

-- The fee heads used by the branches of a school.
CREATE OR REPLACE PROCEDURE fee.GetFeeStructureBySchoolId(IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT f.FeeId, f.FeeName FROM fee.FeeMaster f JOIN dbo.BranchMaster b ON b.BranchId = f.BranchId
   WHERE b.SchoolId = SchoolId AND f.IsActive = 1 ORDER BY f.FeeId;
END //

-- The fee heads of a student (those of the fee structure of the student's class and fee
-- group, and the optional heads assigned to the student); all active heads of BranchId when no
-- student is given.
CREATE OR REPLACE PROCEDURE fee.GetFeeIDName(IN BranchId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT f.FeeId, f.FeeName FROM fee.FeeMaster f
   WHERE f.BranchId = BranchId AND f.IsActive = 1
     AND (IFNULL(StudentId, 0) = 0
          OR EXISTS (SELECT 1 FROM fee.AssignFeeStructure a JOIN dbo.StudentMaster s ON s.StudentMasterId = StudentId
                      WHERE a.FeeId = f.FeeId AND a.ClassId = s.ClassId AND a.FeeGroupId = IFNULL(s.FeeGroupId, 0) AND a.IsActive = 1)
          OR EXISTS (SELECT 1 FROM fee.StudentOptionalFee o WHERE o.FeeId = f.FeeId AND o.StudentId = StudentId AND o.IsActive = 1))
   ORDER BY f.FeeId;
END //

-- The active staff of the branches of a school.
CREATE OR REPLACE PROCEDURE fee.GetStaffDetailOfFeeModule(IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StaffMasterId AS StaffId, s.StaffName FROM dbo.StaffMaster s JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
   WHERE b.SchoolId = SchoolId AND s.IsActive = 1 ORDER BY s.StaffName;
END //

-- ============================== Fee priority ==============================
-- Action: SAVE replaces the branch's priority order with FeePriorityDetails
-- ([{BranchId, FeeId, PriorityOrder}]), GET lists it.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetFeePriority(
  IN Action VARCHAR(20), IN BranchId INT, IN FeePriorityDetails JSON, IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF JSON_LENGTH(IFNULL(FeePriorityDetails, '[]')) = 0 THEN
      SET Rcode = 0, Rmessage = 'No fee priority given';
    ELSE
      DELETE p FROM fee.FeePriority p WHERE p.BranchId = BranchId;
      INSERT INTO fee.FeePriority (BranchId, FeeId, PriorityOrder, CreatedBy, IpAddress)
      SELECT BranchId, t.FeeId, t.PriorityOrder, CreatedBy, IpAddress
        FROM JSON_TABLE(FeePriorityDetails, '$[*]' COLUMNS (FeeId INT PATH '$.FeeId', PriorityOrder INT PATH '$.PriorityOrder')) t;
      SET Rmessage = 'Fee priority saved successfully';
    END IF;
  END IF;
  SELECT p.Id, p.BranchId, p.FeeId, f.FeeName, p.PriorityOrder
    FROM fee.FeePriority p JOIN fee.FeeMaster f ON f.FeeId = p.FeeId
   WHERE p.BranchId = BranchId ORDER BY p.PriorityOrder;
END //

-- ============================== Fee groups ==============================
-- Action: SAVE adds a group, UPDATE changes FeeGroupId, DELETE removes it (not while students
-- or a fee structure use it), GET lists the branch's groups.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetFeeGroup(
  IN Action VARCHAR(20), IN FeeGroupId INT, IN BranchId INT, IN FeeGroup VARCHAR(200), IN CreatedBy INT,
  IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(FeeGroup), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Fee group is required';
    ELSEIF EXISTS (SELECT 1 FROM fee.FeeGroup g WHERE g.BranchId = BranchId AND g.FeeGroup = FeeGroup) THEN
      SET Rcode = 0, Rmessage = 'Fee group already exists';
    ELSE
      INSERT INTO fee.FeeGroup (BranchId, FeeGroup, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, FeeGroup, IFNULL(IsActive, 1), CreatedBy, ipAddress);
      SET Rmessage = 'Fee group saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE fee.FeeGroup g SET g.FeeGroup = FeeGroup, g.IsActive = IFNULL(IsActive, g.IsActive)
     WHERE g.FeeGroupId = FeeGroupId AND g.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Fee group updated successfully', 'Fee group not found');
  ELSEIF Action = 'DELETE' THEN
    IF EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.FeeGroupId = FeeGroupId)
       OR EXISTS (SELECT 1 FROM fee.AssignFeeStructure a WHERE a.FeeGroupId = FeeGroupId) THEN
      SET Rcode = 0, Rmessage = 'Fee group is in use';
    ELSE
      DELETE g FROM fee.FeeGroup g WHERE g.FeeGroupId = FeeGroupId AND g.BranchId = BranchId;
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Fee group deleted successfully', 'Fee group not found');
    END IF;
  END IF;
  SELECT g.BranchId, g.FeeGroupId, g.FeeGroup, g.CreatedBy, IF(g.IsActive = 1, 'Active', 'Inactive') AS IsActive, g.CreatedOn
    FROM fee.FeeGroup g WHERE g.BranchId = BranchId ORDER BY g.FeeGroupId;
END //

-- Puts a student into a fee group of the student's branch.
CREATE OR REPLACE PROCEDURE fee.AssignFeeGroupToStudent(
  IN BranchId INT, IN StudentId INT, IN FeeGroupId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM fee.FeeGroup g WHERE g.FeeGroupId = FeeGroupId AND g.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Fee group not found';
  ELSE
    UPDATE dbo.StudentMaster s SET s.FeeGroupId = FeeGroupId WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId), 1, 0);
    SET Rmessage = IF(Rcode = 1, 'Fee group assigned successfully', 'Student not found');
  END IF;
END //

-- Number of active students in each fee group of a branch (students with none under 'Not assigned').
CREATE OR REPLACE PROCEDURE fee.StudentDistributionFeeGroupWise(IN BranchId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT IFNULL(g.FeeGroupId, 0) AS FeeGroupId, IFNULL(g.FeeGroup, 'Not assigned') AS FeeGroup, COUNT(*) AS TotalStudent
    FROM dbo.StudentMaster s LEFT JOIN fee.FeeGroup g ON g.FeeGroupId = s.FeeGroupId
   WHERE s.BranchId = BranchId AND s.IsActive = 1
   GROUP BY g.FeeGroupId, g.FeeGroup ORDER BY FeeGroupId;
END //

-- The same, split by gender.
CREATE OR REPLACE PROCEDURE fee.StudentDistributionFeeGroupGenderWise(IN BranchId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT IFNULL(g.FeeGroupId, 0) AS FeeGroupId, IFNULL(g.FeeGroup, 'Not assigned') AS FeeGroup,
         COUNT(IF(s.GenderId = 1, 1, NULL)) AS Male, COUNT(IF(s.GenderId = 2, 1, NULL)) AS Female, COUNT(*) AS TotalStudent
    FROM dbo.StudentMaster s LEFT JOIN fee.FeeGroup g ON g.FeeGroupId = s.FeeGroupId
   WHERE s.BranchId = BranchId AND s.IsActive = 1
   GROUP BY g.FeeGroupId, g.FeeGroup ORDER BY FeeGroupId;
END //

-- Number of active students of a branch in each category.
CREATE OR REPLACE PROCEDURE fee.TypeWiseStdDistribution(IN BranchId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT IFNULL(c.CategoryName, 'Not given') AS Category, COUNT(IF(s.GenderId = 1, 1, NULL)) AS Male, COUNT(IF(s.GenderId = 2, 1, NULL)) AS Female,
         COUNT(*) AS TotalStudent
    FROM dbo.StudentMaster s LEFT JOIN dbo.CategoryMaster c ON c.CategoryId = s.CategoryId
   WHERE s.BranchId = BranchId AND s.IsActive = 1
   GROUP BY c.CategoryName ORDER BY Category;
END //

-- Action: any (the caller sends ''). The active students of a branch with their fee group,
-- narrowed to a class (CurrentClassId) and a fee group (FeeGroupId) when they are given.
CREATE OR REPLACE PROCEDURE fee.GetFeeGroupDetails(
  IN BranchId INT, IN CurrentClassId INT, IN FeeGroupId INT, IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.AdmissionNumber, c.ClassName, sec.SectionName,
         IFNULL(s.FeeGroupId, 0) AS FeeGroupId, g.FeeGroup
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN fee.FeeGroup g ON g.FeeGroupId = s.FeeGroupId
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (IFNULL(CurrentClassId, 0) = 0 OR s.ClassId = CurrentClassId)
     AND (IFNULL(FeeGroupId, 0) = 0 OR s.FeeGroupId = FeeGroupId)
   ORDER BY c.ClassName, s.StudentName;
END //

-- The active students of a branch with their fee group (0 and '' when they have none).
CREATE OR REPLACE PROCEDURE fee.GetFeeGroupDetailsNew(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT IFNULL(g.FeeGroup, '') AS FeeGroup, s.BranchId, s.StudentMasterId, s.StudentName, IFNULL(g.FeeGroupId, 0) AS FeeGroupId
    FROM dbo.StudentMaster s LEFT JOIN fee.FeeGroup g ON g.FeeGroupId = s.FeeGroupId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 ORDER BY s.StudentName;
END //

-- ============================== Fee structure (class-wise amounts) ==============================
-- Action: SAVE sets the amount of FeeId for ClassId, FeeGroupId, MonthValue and AdmissionStatus
-- (a second save of the same key changes the amount) and lists that fee's rows for the class and
-- group; GET lists the branch's rows (narrowed to FeeId and FeeGroupId when they are not 0);
-- DELETE removes AssignFeeId and lists the branch's rows.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetAssignFeeStructure(
  IN Action VARCHAR(20), IN AssignFeeId INT, IN BranchId INT, IN AdmissionStatus VARCHAR(50), IN FeeId INT,
  IN MonthValue INT, IN ClassId INT, IN FeeAmount INT, IN FeeGroupId INT, IN CreatedBy INT, IN IsActive INT,
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM fee.FeeMaster f WHERE f.FeeId = FeeId AND f.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Fee not found';
    ELSEIF IFNULL(FeeAmount, 0) < 0 THEN
      SET Rcode = 0, Rmessage = 'Fee amount cannot be negative';
    ELSE
      UPDATE fee.AssignFeeStructure a SET a.FeeAmount = FeeAmount, a.IsActive = IFNULL(IsActive, 1)
       WHERE a.BranchId = BranchId AND a.FeeId = FeeId AND a.ClassId = ClassId AND a.FeeGroupId = IFNULL(FeeGroupId, 0)
         AND a.MonthValue = MonthValue AND IFNULL(a.AdmissionStatus, '') = IFNULL(AdmissionStatus, '');
      IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM fee.AssignFeeStructure a WHERE a.BranchId = BranchId AND a.FeeId = FeeId
           AND a.ClassId = ClassId AND a.FeeGroupId = IFNULL(FeeGroupId, 0) AND a.MonthValue = MonthValue
           AND IFNULL(a.AdmissionStatus, '') = IFNULL(AdmissionStatus, '')) THEN
        INSERT INTO fee.AssignFeeStructure (BranchId, AdmissionStatus, FeeId, MonthValue, ClassId, FeeAmount, FeeGroupId, IsActive, CreatedBy)
        VALUES (BranchId, AdmissionStatus, FeeId, MonthValue, ClassId, IFNULL(FeeAmount, 0), IFNULL(FeeGroupId, 0), IFNULL(IsActive, 1), CreatedBy);
      END IF;
      SET Rmessage = 'Fee structure saved successfully';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    DELETE a FROM fee.AssignFeeStructure a WHERE a.AssignFeeId = AssignFeeId AND a.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Fee structure deleted successfully', 'Fee structure not found');
  END IF;
  SELECT a.AssignFeeId, a.BranchId, a.AdmissionStatus, a.FeeId, a.ClassId, IFNULL(m.Months, MONTHNAME(MAKEDATE(2000, 1) + INTERVAL a.MonthValue - 1 MONTH)) AS Months,
         a.MonthValue, IFNULL(m.MonthOrder, a.MonthValue) AS MonthOrder, f.FeeName, f.Optional, IFNULL(g.FeeGroup, '') AS FeeGroup,
         a.FeeGroupId, a.FeeAmount, c.ClassName AS Class, IFNULL(a.CreatedBy, 0) AS CreatedBy,
         IF(a.IsActive = 1, 'Active', 'Inactive') AS IsActive, a.CreatedOn
    FROM fee.AssignFeeStructure a
    JOIN fee.FeeMaster f ON f.FeeId = a.FeeId
    LEFT JOIN fee.FeeGroup g ON g.FeeGroupId = a.FeeGroupId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
    LEFT JOIN fee.FeeMonthMaster m ON m.BranchId = a.BranchId AND m.MonthValue = a.MonthValue
   WHERE a.BranchId = BranchId
     AND (Action <> 'SAVE' OR (a.FeeId = FeeId AND a.ClassId = ClassId AND a.FeeGroupId = IFNULL(FeeGroupId, 0)))
     AND (Action <> 'GET' OR ((IFNULL(FeeId, 0) = 0 OR a.FeeId = FeeId) AND (IFNULL(FeeGroupId, 0) = 0 OR a.FeeGroupId = FeeGroupId)))
   ORDER BY a.ClassId, a.FeeId, MonthOrder;
END //

-- ============================== Concessions ==============================
-- Action: GETBLANKCONCESSSIONDETAIL: [0] the branch's fee heads with 0 percentage/amount (a blank
-- concession), [1] the branch's concessions; GETCONCESSIONDETAIL: [0] the heads of concession Cid,
-- [1] the branch's concessions; SAVE adds ConcessionName with ConcessionDetails
-- ([{FeeId, Percentage, FixAmount}]); UPDATECONCESSIONNAME renames Cid; UPDATECONCESSIONDETAIL
-- changes percentage and amount of detail Cdid. After a change [0] holds the concession's heads.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetConcession(
  IN Action VARCHAR(40), IN Cid INT, IN Cdid INT, IN Percentage INT, IN FixAmount INT, IN ConcessionName VARCHAR(200),
  IN BranchId INT, IN ConcessionDetails JSON, IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCid INT DEFAULT Cid;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(ConcessionName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Concession name is required';
    ELSEIF EXISTS (SELECT 1 FROM fee.ConcessionMaster m WHERE m.BranchId = BranchId AND m.ConcessionName = ConcessionName) THEN
      SET Rcode = 0, Rmessage = 'Concession name already exists';
    ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(IFNULL(ConcessionDetails, '[]'), '$[*]' COLUMNS (Percentage INT PATH '$.Percentage')) t
                    WHERE t.Percentage NOT BETWEEN 0 AND 100) THEN
      SET Rcode = 0, Rmessage = 'Percentage must be between 0 and 100';
    ELSE
      INSERT INTO fee.ConcessionMaster (BranchId, ConcessionName, CreatedBy, IpAddress) VALUES (BranchId, ConcessionName, CreatedBy, IpAddress);
      SET vCid = LAST_INSERT_ID();
      INSERT INTO fee.ConcessionDetail (Cid, FeeId, Percentage, FixAmount)
      SELECT vCid, t.FeeId, IFNULL(t.Percentage, 0), IFNULL(t.FixAmount, 0)
        FROM JSON_TABLE(IFNULL(ConcessionDetails, '[]'), '$[*]' COLUMNS (FeeId INT PATH '$.FeeId', Percentage INT PATH '$.Percentage',
             FixAmount INT PATH '$.FixAmount')) t;
      SET Rmessage = 'Concession saved successfully';
    END IF;
  ELSEIF Action = 'UPDATECONCESSIONNAME' THEN
    UPDATE fee.ConcessionMaster m SET m.ConcessionName = ConcessionName WHERE m.Cid = vCid AND m.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Concession updated successfully', 'Concession not found');
  ELSEIF Action = 'UPDATECONCESSIONDETAIL' THEN
    IF IFNULL(Percentage, 0) NOT BETWEEN 0 AND 100 THEN
      SET Rcode = 0, Rmessage = 'Percentage must be between 0 and 100';
    ELSE
      UPDATE fee.ConcessionDetail d SET d.Percentage = IFNULL(Percentage, 0), d.FixAmount = IFNULL(FixAmount, 0)
       WHERE d.Cdid = Cdid AND d.Cid = vCid;
      SET Rcode = IF(ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM fee.ConcessionDetail d WHERE d.Cdid = Cdid AND d.Cid = vCid), 1, 0);
      SET Rmessage = IF(Rcode = 1, 'Concession detail updated successfully', 'Concession detail not found');
    END IF;
  ELSEIF Action NOT IN ('GETBLANKCONCESSSIONDETAIL', 'GETCONCESSIONDETAIL') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  IF Action = 'GETBLANKCONCESSSIONDETAIL' THEN
    SELECT 0 AS Cdid, 0 AS Cid, f.FeeId, f.FeeName, 0 AS Percentage, 0 AS FixAmount
      FROM fee.FeeMaster f WHERE f.BranchId = BranchId AND f.IsActive = 1 ORDER BY f.FeeId;
  ELSE
    SELECT d.Cdid, d.Cid, d.FeeId, f.FeeName, d.Percentage, d.FixAmount
      FROM fee.ConcessionDetail d JOIN fee.FeeMaster f ON f.FeeId = d.FeeId
     WHERE d.Cid = vCid ORDER BY d.FeeId;
  END IF;
  SELECT m.BranchId, m.Cid, m.ConcessionName, m.CreatedOn FROM fee.ConcessionMaster m
   WHERE m.BranchId = BranchId AND m.IsActive = 1 ORDER BY m.Cid;
END //

-- The concessions of the student's branch other than the student's own: [0] their heads, [1] them.
CREATE OR REPLACE PROCEDURE fee.GetConcessionListForOtherConcession(IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT;
  SELECT s.BranchId INTO vBranchId FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId;
  SET Rcode = IF(vBranchId IS NULL, 0, 1), Rmessage = IF(vBranchId IS NULL, 'Student not found', 'Success');
  SELECT d.Cdid, d.Cid, d.FeeId, f.FeeName, d.Percentage, d.FixAmount
    FROM fee.ConcessionDetail d JOIN fee.FeeMaster f ON f.FeeId = d.FeeId JOIN fee.ConcessionMaster m ON m.Cid = d.Cid
   WHERE m.BranchId = vBranchId AND m.IsActive = 1
     AND m.Cid NOT IN (SELECT sc.Cid FROM fee.StudentConcession sc WHERE sc.StudentId = StudentId AND sc.IsActive = 1)
   ORDER BY d.Cid, d.FeeId;
  SELECT m.BranchId, m.Cid, m.ConcessionName, m.CreatedOn FROM fee.ConcessionMaster m
   WHERE m.BranchId = vBranchId AND m.IsActive = 1
     AND m.Cid NOT IN (SELECT sc.Cid FROM fee.StudentConcession sc WHERE sc.StudentId = StudentId AND sc.IsActive = 1)
   ORDER BY m.Cid;
END //

-- Gives a student concession ConcessionId (in place of the one the student had).
CREATE OR REPLACE PROCEDURE fee.AssignConcessionToStudent(
  IN BranchId INT, IN StudentId INT, IN ConcessionId INT, IN CreatedBy INT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM fee.ConcessionMaster m WHERE m.Cid = ConcessionId AND m.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Concession not found';
  ELSE
    UPDATE fee.StudentConcession sc SET sc.IsActive = 0 WHERE sc.StudentId = StudentId AND sc.IsActive = 1;
    INSERT INTO fee.StudentConcession (BranchId, StudentId, Cid, CreatedBy, IpAddress) VALUES (BranchId, StudentId, ConcessionId, CreatedBy, ipAddress);
    SET Rcode = 1, Rmessage = 'Concession assigned successfully';
  END IF;
END //

-- Action: GET lists the active students of a class and section with their concession (Cid and
-- Caid 0 when they have none; only those of concession Cid when Cid is not 0); SAVE applies
-- AssignConcessionDetails ([{BranchId, Cid, StudentId, IsActive}]): IsActive 1 gives the student
-- concession Cid, 0 takes it away; then lists the class and section.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetAssignConcession(
  IN Action VARCHAR(20), IN BranchId INT, IN CurrentClassId INT, IN SectionId INT, IN Cid INT,
  IN AssignConcessionDetails JSON, IN CreatedBy INT, IN IsActive INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    UPDATE fee.StudentConcession sc
      JOIN JSON_TABLE(IFNULL(AssignConcessionDetails, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) t ON t.StudentId = sc.StudentId
       SET sc.IsActive = 0 WHERE sc.IsActive = 1;
    INSERT INTO fee.StudentConcession (BranchId, StudentId, Cid, CreatedBy, IpAddress)
    SELECT BranchId, t.StudentId, t.Cid, CreatedBy, IpAddress
      FROM JSON_TABLE(IFNULL(AssignConcessionDetails, '[]'), '$[*]' COLUMNS (Cid INT PATH '$.Cid', StudentId INT PATH '$.StudentId',
           IsActive INT PATH '$.IsActive')) t
     WHERE t.IsActive = 1;
    SET Rmessage = 'Concession assigned successfully';
  END IF;
  SELECT s.BranchId, IFNULL(sc.Cid, 0) AS Cid, s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MotherName,
         s.AdmissionNumber, IFNULL(sc.Caid, 0) AS Caid
    FROM dbo.StudentMaster s
    LEFT JOIN fee.StudentConcession sc ON sc.StudentId = s.StudentMasterId AND sc.IsActive = 1
   WHERE s.BranchId = BranchId AND s.ClassId = CurrentClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND s.IsActive = 1 AND (Action = 'SAVE' OR IFNULL(Cid, 0) = 0 OR sc.Cid = Cid)
   ORDER BY s.StudentName;
END //

-- The students of a branch (or of all branches of SchoolId when BranchId is 0) who have a
-- concession, narrowed to a class, section and concession when those are not 0.
CREATE OR REPLACE PROCEDURE fee.GetAsignConcessionReport(
  IN SchoolId INT, IN BranchId INT, IN CurrentClassId INT, IN SectionId INT, IN Cid INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.BranchId, sc.Cid, s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MotherName, s.AdmissionNumber,
         c.ClassName, sec.SectionName, sc.Caid, m.ConcessionName
    FROM fee.StudentConcession sc
    JOIN fee.ConcessionMaster m ON m.Cid = sc.Cid
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sc.StudentId
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE sc.IsActive = 1
     AND (IF(IFNULL(BranchId, 0) = 0, b.SchoolId = SchoolId, s.BranchId = BranchId))
     AND (IFNULL(CurrentClassId, 0) = 0 OR s.ClassId = CurrentClassId)
     AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND (IFNULL(Cid, 0) = 0 OR sc.Cid = Cid)
   ORDER BY c.ClassName, s.StudentName;
END //

-- For month Month: each fee head of each student with a concession (narrowed as above), the fee
-- of the student's class and group for that month, and the concession on it
-- (FixAmount + FeeAmount * Percentage / 100, at most the fee).
CREATE OR REPLACE PROCEDURE fee.GetFeeConcessionReport(
  IN SchoolId INT, IN BranchId INT, IN CurrentClassId INT, IN SectionId INT, IN Cid INT, IN Month INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.AdmissionNumber, c.ClassName, sec.SectionName, m.ConcessionName,
         f.FeeName, d.Percentage, d.FixAmount, a.MonthValue AS Month, a.FeeAmount,
         LEAST(a.FeeAmount, d.FixAmount + ROUND(a.FeeAmount * d.Percentage / 100)) AS ConcessionAmount
    FROM fee.StudentConcession sc
    JOIN fee.ConcessionMaster m ON m.Cid = sc.Cid
    JOIN fee.ConcessionDetail d ON d.Cid = sc.Cid
    JOIN fee.FeeMaster f ON f.FeeId = d.FeeId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sc.StudentId
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    JOIN fee.AssignFeeStructure a ON a.FeeId = d.FeeId AND a.ClassId = s.ClassId AND a.FeeGroupId = IFNULL(s.FeeGroupId, 0)
         AND a.MonthValue = Month AND a.IsActive = 1
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE sc.IsActive = 1
     AND (IF(IFNULL(BranchId, 0) = 0, b.SchoolId = SchoolId, s.BranchId = BranchId))
     AND (IFNULL(CurrentClassId, 0) = 0 OR s.ClassId = CurrentClassId)
     AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND (IFNULL(Cid, 0) = 0 OR sc.Cid = Cid)
   ORDER BY s.StudentName, f.FeeId;
END //

-- A student's own concession month by month: [0] each fee head of the student's branch with the
-- percentage of the student's concession and the amount for 'Adm' and each month; [1] the student.
CREATE OR REPLACE PROCEDURE fee.FeeConcessionAllMonth(IN Studentid INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = IF(EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = Studentid), 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Success', 'Student not found');
  SELECT f.FeeId, f.FeeName,
         IFNULL((SELECT MAX(d.Percentage) FROM fee.StudentConcession sc JOIN fee.ConcessionDetail d ON d.Cid = sc.Cid
                  WHERE sc.StudentId = Studentid AND sc.IsActive = 1 AND d.FeeId = f.FeeId), 0) AS Percentage,
         IFNULL(SUM(IF(mc.Month = 'Adm', mc.FixAmount, 0)), 0) AS Adm,
         IFNULL(SUM(IF(mc.Month = 'January', mc.FixAmount, 0)), 0) AS January,
         IFNULL(SUM(IF(mc.Month = 'February', mc.FixAmount, 0)), 0) AS February,
         IFNULL(SUM(IF(mc.Month = 'March', mc.FixAmount, 0)), 0) AS March,
         IFNULL(SUM(IF(mc.Month = 'April', mc.FixAmount, 0)), 0) AS April,
         IFNULL(SUM(IF(mc.Month = 'May', mc.FixAmount, 0)), 0) AS May,
         IFNULL(SUM(IF(mc.Month = 'June', mc.FixAmount, 0)), 0) AS June,
         IFNULL(SUM(IF(mc.Month = 'July', mc.FixAmount, 0)), 0) AS July,
         IFNULL(SUM(IF(mc.Month = 'August', mc.FixAmount, 0)), 0) AS August,
         IFNULL(SUM(IF(mc.Month = 'September', mc.FixAmount, 0)), 0) AS September,
         IFNULL(SUM(IF(mc.Month = 'October', mc.FixAmount, 0)), 0) AS October,
         IFNULL(SUM(IF(mc.Month = 'November', mc.FixAmount, 0)), 0) AS November,
         IFNULL(SUM(IF(mc.Month = 'December', mc.FixAmount, 0)), 0) AS December,
         IFNULL(MAX(mc.cidOther), 0) AS cidOther
    FROM dbo.StudentMaster s
    JOIN fee.FeeMaster f ON f.BranchId = s.BranchId AND f.IsActive = 1
    LEFT JOIN fee.StudentMonthConcession mc ON mc.StudentId = s.StudentMasterId AND mc.FeeId = f.FeeId
   WHERE s.StudentMasterId = Studentid
   GROUP BY f.FeeId, f.FeeName ORDER BY f.FeeId;
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.AdmissionNumber, c.ClassName, sec.SectionName,
         (SELECT MAX(mc.cidOther) FROM fee.StudentMonthConcession mc WHERE mc.StudentId = s.StudentMasterId) AS cidOther
    FROM dbo.StudentMaster s LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.StudentMasterId = Studentid;
END //

-- Replaces a student's month-by-month concession with ConcessionDetails
-- ([{FeeId, Percentage, Month, FixAmount}]) and returns it as FeeConcessionAllMonth's [0].
CREATE OR REPLACE PROCEDURE fee.SaveFeeConcessionAllMonth(
  IN ConcessionDetails JSON, IN Studentid INT, IN AdmissionNumber VARCHAR(50), IN cidOther INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = Studentid) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSE
    DELETE mc FROM fee.StudentMonthConcession mc WHERE mc.StudentId = Studentid;
    INSERT INTO fee.StudentMonthConcession (StudentId, AdmissionNumber, FeeId, Month, Percentage, FixAmount, cidOther)
    SELECT Studentid, AdmissionNumber, t.FeeId, t.Month, IFNULL(t.Percentage, 0), IFNULL(t.FixAmount, 0), cidOther
      FROM JSON_TABLE(IFNULL(ConcessionDetails, '[]'), '$[*]' COLUMNS (FeeId INT PATH '$.FeeId', Percentage INT PATH '$.Percentage',
           Month VARCHAR(20) PATH '$.Month', FixAmount INT PATH '$.FixAmount')) t
     WHERE t.Month IS NOT NULL;
    SET Rcode = 1, Rmessage = 'Concession saved successfully';
  END IF;
  SELECT f.FeeId, f.FeeName,
         IFNULL(MAX(mc.Percentage), 0) AS Percentage,
         IFNULL(SUM(IF(mc.Month = 'Adm', mc.FixAmount, 0)), 0) AS Adm,
         IFNULL(SUM(IF(mc.Month = 'January', mc.FixAmount, 0)), 0) AS January,
         IFNULL(SUM(IF(mc.Month = 'February', mc.FixAmount, 0)), 0) AS February,
         IFNULL(SUM(IF(mc.Month = 'March', mc.FixAmount, 0)), 0) AS March,
         IFNULL(SUM(IF(mc.Month = 'April', mc.FixAmount, 0)), 0) AS April,
         IFNULL(SUM(IF(mc.Month = 'May', mc.FixAmount, 0)), 0) AS May,
         IFNULL(SUM(IF(mc.Month = 'June', mc.FixAmount, 0)), 0) AS June,
         IFNULL(SUM(IF(mc.Month = 'July', mc.FixAmount, 0)), 0) AS July,
         IFNULL(SUM(IF(mc.Month = 'August', mc.FixAmount, 0)), 0) AS August,
         IFNULL(SUM(IF(mc.Month = 'September', mc.FixAmount, 0)), 0) AS September,
         IFNULL(SUM(IF(mc.Month = 'October', mc.FixAmount, 0)), 0) AS October,
         IFNULL(SUM(IF(mc.Month = 'November', mc.FixAmount, 0)), 0) AS November,
         IFNULL(SUM(IF(mc.Month = 'December', mc.FixAmount, 0)), 0) AS December
    FROM fee.StudentMonthConcession mc JOIN fee.FeeMaster f ON f.FeeId = mc.FeeId
   WHERE mc.StudentId = Studentid
   GROUP BY f.FeeId, f.FeeName ORDER BY f.FeeId;
END //

-- ============================== Siblings ==============================
-- The students of the branches of SchoolId who share StudentId's account (Acid), the student too.
CREATE OR REPLACE PROCEDURE fee.GetFeeSibblingAcidWise(IN SchoolId INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vAcid INT;
  SELECT s.Acid INTO vAcid FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId;
  SET Rcode = IF(vAcid IS NULL, 0, 1), Rmessage = IF(vAcid IS NULL, 'Student has no account', 'Success');
  SELECT b.BranchCode, s.Acid AS ACID, s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MotherName,
         c.ClassName AS ClassMasterName, sec.SectionName, s.AdmissionNumber AS Admissionnumber
    FROM dbo.StudentMaster s JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.Acid = vAcid AND b.SchoolId = SchoolId AND s.IsActive = 1
   ORDER BY s.StudentMasterId;
END //

-- The siblings (same Acid) of StudentId with their concession (Cid 0 and '' when none).
CREATE OR REPLACE PROCEDURE fee.GetSibblingwithConCessionName(IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vAcid INT;
  SELECT s.Acid INTO vAcid FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId;
  SET Rcode = IF(vAcid IS NULL, 0, 1), Rmessage = IF(vAcid IS NULL, 'Student has no account', 'Success');
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MotherName, c.ClassName AS ClassMasterName,
         sec.SectionName, s.AdmissionNumber AS Admissionnumber, IFNULL(s.ParentId, 0) AS ParentId,
         IFNULL(m.ConcessionName, '') AS ConcessionName, IFNULL(m.Cid, 0) AS Cid
    FROM dbo.StudentMaster s
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN fee.StudentConcession sc ON sc.StudentId = s.StudentMasterId AND sc.IsActive = 1
    LEFT JOIN fee.ConcessionMaster m ON m.Cid = sc.Cid
   WHERE s.Acid = vAcid AND s.IsActive = 1
   ORDER BY s.StudentMasterId;
END //

-- ============================== Optional fees ==============================
-- Action: GET lists the active students of a class and section (or the one with admission number
-- Admno) with the months (MonthValues, comma list) for which optional fee FeeId is assigned;
-- SAVE applies AssignOptionalFeeDetails ([{BranchId, MonthValue, FeeId, StudentId, IsActive}]):
-- IsActive 1 assigns the fee for the month, 0 unassigns it; then lists the saved students' fees.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetAssignOptionalFee(
  IN Action VARCHAR(20), IN BranchId INT, IN CurrentClassId INT, IN SectionId INT, IN FeeId INT,
  IN AssignOptionalFeeDetails JSON, IN CreatedBy INT, IN Admno VARCHAR(50), IN IsActive INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF EXISTS (SELECT 1 FROM JSON_TABLE(IFNULL(AssignOptionalFeeDetails, '[]'), '$[*]' COLUMNS (FeeId INT PATH '$.FeeId')) t
                LEFT JOIN fee.FeeMaster f ON f.FeeId = t.FeeId AND f.BranchId = BranchId WHERE f.FeeId IS NULL) THEN
      SET Rcode = 0, Rmessage = 'Fee not found';
    ELSE
      INSERT INTO fee.StudentOptionalFee (BranchId, StudentId, FeeId, MonthValue, IsActive, CreatedBy)
      SELECT BranchId, t.StudentId, t.FeeId, t.MonthValue, IFNULL(t.IsActive, 1), CreatedBy
        FROM JSON_TABLE(IFNULL(AssignOptionalFeeDetails, '[]'), '$[*]' COLUMNS (MonthValue INT PATH '$.MonthValue', FeeId INT PATH '$.FeeId',
             StudentId INT PATH '$.StudentId', IsActive INT PATH '$.IsActive')) t
      ON DUPLICATE KEY UPDATE IsActive = VALUES(IsActive), CreatedBy = VALUES(CreatedBy);
      SET Rmessage = 'Optional fee saved successfully';
    END IF;
    SELECT o.StudentId, s.StudentName, s.AdmissionNumber, o.FeeId, f.FeeName, GROUP_CONCAT(o.MonthValue ORDER BY o.MonthValue) AS MonthValues
      FROM fee.StudentOptionalFee o JOIN dbo.StudentMaster s ON s.StudentMasterId = o.StudentId JOIN fee.FeeMaster f ON f.FeeId = o.FeeId
     WHERE o.IsActive = 1 AND o.StudentId IN (SELECT t.StudentId FROM JSON_TABLE(IFNULL(AssignOptionalFeeDetails, '[]'), '$[*]'
           COLUMNS (StudentId INT PATH '$.StudentId')) t)
     GROUP BY o.StudentId, s.StudentName, s.AdmissionNumber, o.FeeId, f.FeeName ORDER BY s.StudentName, o.FeeId;
  ELSE
    SELECT s.StudentMasterId AS StudentId, s.StudentName, s.AdmissionNumber, FeeId AS FeeId,
           (SELECT GROUP_CONCAT(o.MonthValue ORDER BY o.MonthValue) FROM fee.StudentOptionalFee o
             WHERE o.StudentId = s.StudentMasterId AND o.FeeId = FeeId AND o.IsActive = 1) AS MonthValues
      FROM dbo.StudentMaster s
     WHERE s.BranchId = BranchId AND s.IsActive = 1
       AND (IF(IFNULL(Admno, '') <> '', s.AdmissionNumber = Admno,
               s.ClassId = CurrentClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)))
     ORDER BY s.StudentName;
  END IF;
END //

-- Action: GET lists the assigned months of optional fee FeeId for a class and section (from
-- MonthValue on when it is not 0); REMOVE unassigns AssignOptionalFeeDetails
-- ([{BranchId, MonthId, FeeId, StudentId, IsActive}]) for the months MonthValue..ToMonth (each
-- row's MonthId when MonthValue is 0), then lists what is left.
CREATE OR REPLACE PROCEDURE fee.RemoveGetAssignOptionalFee2(
  IN Action VARCHAR(20), IN BranchId INT, IN CurrentClassId INT, IN MonthValue INT, IN SectionId INT, IN FeeId INT,
  IN ToMonth INT, IN AssignOptionalFeeDetails JSON, IN CreatedBy INT, IN IsActive INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'REMOVE' THEN
    UPDATE fee.StudentOptionalFee o
      JOIN JSON_TABLE(IFNULL(AssignOptionalFeeDetails, '[]'), '$[*]' COLUMNS (MonthId INT PATH '$.MonthId', FeeId INT PATH '$.FeeId',
           StudentId INT PATH '$.StudentId')) t ON t.StudentId = o.StudentId AND t.FeeId = o.FeeId
       SET o.IsActive = 0
     WHERE o.IsActive = 1 AND IF(IFNULL(MonthValue, 0) = 0, o.MonthValue = t.MonthId,
                                 o.MonthValue BETWEEN MonthValue AND IF(IFNULL(ToMonth, 0) = 0, MonthValue, ToMonth));
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Optional fee removed successfully', 'Nothing to remove');
  END IF;
  SELECT o.StudentId, s.StudentName, s.AdmissionNumber, o.FeeId, f.FeeName, o.MonthValue
    FROM fee.StudentOptionalFee o JOIN dbo.StudentMaster s ON s.StudentMasterId = o.StudentId JOIN fee.FeeMaster f ON f.FeeId = o.FeeId
   WHERE o.IsActive = 1 AND s.BranchId = BranchId AND s.ClassId = CurrentClassId
     AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND (IFNULL(FeeId, 0) = 0 OR o.FeeId = FeeId)
     AND (Action = 'REMOVE' OR IFNULL(MonthValue, 0) = 0 OR o.MonthValue >= MonthValue)
   ORDER BY s.StudentName, o.FeeId, o.MonthValue;
END //

-- Deletes the optional fees AssignOptionalFeeDetails ([{BranchId, MonthValue, FeeId, StudentId, IsActive}]).
CREATE OR REPLACE PROCEDURE fee.RemoveAssignOptionalFee(
  IN BranchId INT, IN AssignOptionalFeeDetails JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DELETE o FROM fee.StudentOptionalFee o
    JOIN JSON_TABLE(IFNULL(AssignOptionalFeeDetails, '[]'), '$[*]' COLUMNS (MonthValue INT PATH '$.MonthValue', FeeId INT PATH '$.FeeId',
         StudentId INT PATH '$.StudentId')) t ON t.StudentId = o.StudentId AND t.FeeId = o.FeeId AND t.MonthValue = o.MonthValue
   WHERE o.BranchId = BranchId;
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Optional fee removed successfully', 'Nothing to remove');
END //

-- ============================== Fines ==============================
-- Action: SAVE adds a fine for days FineStartDay..FineEndDay of month MonthValue (the days must
-- not overlap another fine of that month), UPDATE changes FineMasterId, DELETE removes it, GET
-- lists the branch's fines; each lists them.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetFineMaster(
  IN Action VARCHAR(20), IN FineMasterId INT, IN BranchId INT, IN MonthValue INT, IN FineStartDay INT, IN FineEndDay INT,
  IN FineAmt INT, IN CreatedBy INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') THEN
    IF IFNULL(FineStartDay, 0) < 1 OR IFNULL(FineEndDay, 0) > 31 OR FineStartDay > FineEndDay THEN
      SET Rcode = 0, Rmessage = 'Fine days must run from 1 to 31, start before end';
    ELSEIF EXISTS (SELECT 1 FROM fee.FineMaster fm WHERE fm.BranchId = BranchId AND fm.MonthValue = MonthValue
                    AND fm.FineMasterId <> IFNULL(FineMasterId, 0) AND fm.FineStartDay <= FineEndDay AND fm.FineEndDay >= FineStartDay) THEN
      SET Rcode = 0, Rmessage = 'Fine days overlap another fine of the month';
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO fee.FineMaster (BranchId, MonthValue, FineStartDay, FineEndDay, FineAmt, CreatedBy)
      VALUES (BranchId, MonthValue, FineStartDay, FineEndDay, FineAmt, CreatedBy);
      SET Rmessage = 'Fine saved successfully';
    ELSE
      UPDATE fee.FineMaster fm SET fm.MonthValue = MonthValue, fm.FineStartDay = FineStartDay, fm.FineEndDay = FineEndDay, fm.FineAmt = FineAmt
       WHERE fm.FineMasterId = FineMasterId AND fm.BranchId = BranchId;
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Fine updated successfully', 'Fine not found');
    END IF;
  ELSEIF Action = 'DELETE' THEN
    DELETE fm FROM fee.FineMaster fm WHERE fm.FineMasterId = FineMasterId AND fm.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Fine deleted successfully', 'Fine not found');
  END IF;
  SELECT fm.BranchId, fm.FineMasterId, fm.MonthValue,
         IFNULL(m.Months, MONTHNAME(MAKEDATE(2000, 1) + INTERVAL fm.MonthValue - 1 MONTH)) AS Months,
         fm.FineStartDay, fm.FineEndDay, fm.FineAmt, IFNULL(fm.CreatedBy, 0) AS CreatedBy, fm.CreatedOn
    FROM fee.FineMaster fm LEFT JOIN fee.FeeMonthMaster m ON m.BranchId = fm.BranchId AND m.MonthValue = fm.MonthValue
   WHERE fm.BranchId = BranchId ORDER BY fm.MonthValue, fm.FineStartDay;
END //

-- Action: SAVE adds a fine setting, UPDATE changes FineSettingId, GET lists the branch's settings.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetFineSetting(
  IN Action VARCHAR(20), IN FineSettingId INT, IN BranchId INT, IN FineMode VARCHAR(50), IN ApplyFor VARCHAR(50),
  IN CreatedBy INT, IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(FineMode), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Fine mode is required';
    ELSE
      INSERT INTO fee.FineSetting (BranchId, FineMode, ApplyFor, IsActive, CreatedBy) VALUES (BranchId, FineMode, ApplyFor, IFNULL(IsActive, 1), CreatedBy);
      SET Rmessage = 'Fine setting saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE fee.FineSetting fs SET fs.FineMode = FineMode, fs.ApplyFor = ApplyFor, fs.IsActive = IFNULL(IsActive, fs.IsActive)
     WHERE fs.FineSettingId = FineSettingId AND fs.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Fine setting updated successfully', 'Fine setting not found');
  END IF;
  SELECT fs.BranchId, fs.FineSettingId, fs.FineMode, fs.ApplyFor, IFNULL(fs.CreatedBy, 0) AS CreatedBy,
         IF(fs.IsActive = 1, 'Active', 'Inactive') AS IsActive, fs.CreatedOn
    FROM fee.FineSetting fs WHERE fs.BranchId = BranchId ORDER BY fs.FineSettingId;
END //

-- ============================== Transport fee ==============================
-- Gives a student route RouteId.
CREATE OR REPLACE PROCEDURE fee.AssignRouteToStudent(IN BranchId INT, IN StudentId INT, IN RouteId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSE
    UPDATE dbo.StudentMaster s SET s.RouteId = RouteId WHERE s.StudentMasterId = StudentId;
    SET Rcode = 1, Rmessage = 'Route assigned successfully';
  END IF;
END //

-- Sets StudentTransportFeeSettingList ([{StudentId, MonthId, TransportFeeType, RouteId}]), terminal TerminalId.
CREATE OR REPLACE PROCEDURE fee.SaveStudentTransportFeeSettingList(
  IN StudentTransportFeeSettingList JSON, IN BranchId INT, IN TerminalId INT, IN CreatedBy INT, IN ipAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF JSON_LENGTH(IFNULL(StudentTransportFeeSettingList, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No transport fee setting given';
  ELSE
    INSERT INTO fee.StudentTransportFeeSetting (BranchId, StudentId, MonthId, TransportFeeType, RouteId, TerminalId, CreatedBy)
    SELECT BranchId, t.StudentId, t.MonthId, t.TransportFeeType, t.RouteId, TerminalId, CreatedBy
      FROM JSON_TABLE(StudentTransportFeeSettingList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', MonthId INT PATH '$.MonthId',
           TransportFeeType VARCHAR(50) PATH '$.TransportFeeType', RouteId INT PATH '$.RouteId')) t
    ON DUPLICATE KEY UPDATE TransportFeeType = VALUES(TransportFeeType), RouteId = VALUES(RouteId), TerminalId = VALUES(TerminalId);
    SET Rcode = 1, Rmessage = 'Transport fee setting saved successfully';
  END IF;
END //

-- The active students of a class and section (or the one with AdmissionNo) with their route and
-- terminal and the transport fee type of each month.
CREATE OR REPLACE PROCEDURE fee.GetStudentTransportFeeSettingRecord(
  IN ClassId INT, IN SectionId INT, IN BranchId INT, IN AdmissionNo VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.AdmissionNumber, s.RollNo, c.ClassName,
         IFNULL(MAX(t.RouteId), s.RouteId) AS RouteId, sec.SectionName,
         (SELECT r.RouteName FROM transport.RouteMaster r WHERE r.RouteId = IFNULL(MAX(t.RouteId), s.RouteId)) AS RouteName,
         MAX(t.TerminalId) AS TerminalId, MAX(t.TerminalId) AS NewId,
         MAX(IF(t.MonthId = 4, t.TransportFeeType, NULL)) AS Apr, MAX(IF(t.MonthId = 5, t.TransportFeeType, NULL)) AS May,
         MAX(IF(t.MonthId = 6, t.TransportFeeType, NULL)) AS Jun, MAX(IF(t.MonthId = 7, t.TransportFeeType, NULL)) AS Jul,
         MAX(IF(t.MonthId = 8, t.TransportFeeType, NULL)) AS Aug, MAX(IF(t.MonthId = 9, t.TransportFeeType, NULL)) AS Sep,
         MAX(IF(t.MonthId = 10, t.TransportFeeType, NULL)) AS Oct, MAX(IF(t.MonthId = 11, t.TransportFeeType, NULL)) AS Nov,
         MAX(IF(t.MonthId = 12, t.TransportFeeType, NULL)) AS `Dec`, MAX(IF(t.MonthId = 1, t.TransportFeeType, NULL)) AS Jan,
         MAX(IF(t.MonthId = 2, t.TransportFeeType, NULL)) AS Feb, MAX(IF(t.MonthId = 3, t.TransportFeeType, NULL)) AS Mar
    FROM dbo.StudentMaster s
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN fee.StudentTransportFeeSetting t ON t.StudentId = s.StudentMasterId
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (IF(IFNULL(AdmissionNo, '') <> '', s.AdmissionNumber = AdmissionNo,
             s.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)))
   GROUP BY s.StudentMasterId, s.StudentName, s.FatherName, s.AdmissionNumber, s.RollNo, c.ClassName, s.RouteId, sec.SectionName
   ORDER BY s.StudentName;
END //

-- The same for the branches of SchoolId (BranchId 0) or one branch, with the student's BranchId.
CREATE OR REPLACE PROCEDURE fee.GetStudentTransportFeeSettingRecordForHoly(
  IN ClassId INT, IN SectionId INT, IN BranchId INT, IN SchoolId INT, IN AdmissionNo VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.AdmissionNumber, s.RollNo, c.ClassName, s.BranchId,
         IFNULL(MAX(t.RouteId), s.RouteId) AS RouteId, sec.SectionName,
         (SELECT r.RouteName FROM transport.RouteMaster r WHERE r.RouteId = IFNULL(MAX(t.RouteId), s.RouteId)) AS RouteName,
         MAX(t.TerminalId) AS TerminalId, MAX(t.TerminalId) AS NewId,
         MAX(IF(t.MonthId = 4, t.TransportFeeType, NULL)) AS Apr, MAX(IF(t.MonthId = 5, t.TransportFeeType, NULL)) AS May,
         MAX(IF(t.MonthId = 6, t.TransportFeeType, NULL)) AS Jun, MAX(IF(t.MonthId = 7, t.TransportFeeType, NULL)) AS Jul,
         MAX(IF(t.MonthId = 8, t.TransportFeeType, NULL)) AS Aug, MAX(IF(t.MonthId = 9, t.TransportFeeType, NULL)) AS Sep,
         MAX(IF(t.MonthId = 10, t.TransportFeeType, NULL)) AS Oct, MAX(IF(t.MonthId = 11, t.TransportFeeType, NULL)) AS Nov,
         MAX(IF(t.MonthId = 12, t.TransportFeeType, NULL)) AS `Dec`, MAX(IF(t.MonthId = 1, t.TransportFeeType, NULL)) AS Jan,
         MAX(IF(t.MonthId = 2, t.TransportFeeType, NULL)) AS Feb, MAX(IF(t.MonthId = 3, t.TransportFeeType, NULL)) AS Mar
    FROM dbo.StudentMaster s
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN fee.StudentTransportFeeSetting t ON t.StudentId = s.StudentMasterId
   WHERE s.IsActive = 1 AND IF(IFNULL(BranchId, 0) = 0, b.SchoolId = SchoolId, s.BranchId = BranchId)
     AND (IF(IFNULL(AdmissionNo, '') <> '', s.AdmissionNumber = AdmissionNo,
             s.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)))
   GROUP BY s.StudentMasterId, s.StudentName, s.FatherName, s.AdmissionNumber, s.RollNo, c.ClassName, s.BranchId, s.RouteId, sec.SectionName
   ORDER BY s.StudentName;
END //

-- Moves a student to route RouteId and terminal TerminalId for the months FromMonthId..ToMonthId
-- of the session (April first) that have a transport fee setting, and records the change.
CREATE OR REPLACE PROCEDURE fee.StudentChangeRoute(
  IN BranchId INT, IN StudentId INT, IN RouteId INT, IN TerminalId INT, IN FromMonthId INT, IN ToMonthId INT,
  IN Description VARCHAR(500), IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF IFNULL(FromMonthId, 0) NOT BETWEEN 1 AND 12 OR IFNULL(ToMonthId, 0) NOT BETWEEN 1 AND 12
         OR (FromMonthId + 8) MOD 12 > (ToMonthId + 8) MOD 12 THEN
    SET Rcode = 0, Rmessage = 'Invalid month range';
  ELSE
    UPDATE fee.StudentTransportFeeSetting t SET t.RouteId = RouteId, t.TerminalId = TerminalId
     WHERE t.StudentId = StudentId AND (t.MonthId + 8) MOD 12 BETWEEN (FromMonthId + 8) MOD 12 AND (ToMonthId + 8) MOD 12;
    UPDATE dbo.StudentMaster s SET s.RouteId = RouteId WHERE s.StudentMasterId = StudentId;
    INSERT INTO fee.StudentRouteChange (BranchId, StudentId, RouteId, TerminalId, FromMonthId, ToMonthId, Description, CreatedBy)
    VALUES (BranchId, StudentId, RouteId, TerminalId, FromMonthId, ToMonthId, Description, CreatedBy);
    SET Rcode = 1, Rmessage = 'Route changed successfully';
  END IF;
END //

-- ============================== Arrears and remarks ==============================
-- Action: SAVE records an arrear of fee FeeId for month MonthId of a student.
CREATE OR REPLACE PROCEDURE fee.ArrearSave(
  IN Action VARCHAR(20), IN BranchId INT, IN ChallanNo VARCHAR(50), IN StudentId INT, IN MonthId INT, IN FeeId INT,
  IN Paid INT, IN FeeNameRemarks VARCHAR(500), IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM fee.FeeMaster f WHERE f.FeeId = FeeId AND f.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Fee not found';
  ELSE
    INSERT INTO fee.StudentArrear (BranchId, ChallanNo, StudentId, MonthId, FeeId, Paid, FeeNameRemarks, CreatedBy, IPAddress)
    VALUES (BranchId, ChallanNo, StudentId, MonthId, FeeId, IFNULL(Paid, 0), FeeNameRemarks, CreatedBy, IPAddress);
    SET Rcode = 1, Rmessage = 'Arrear saved successfully';
  END IF;
END //

-- Action: SAVE sets the important remarks of a student.
CREATE OR REPLACE PROCEDURE fee.SaveRemarks(
  IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN Remarks VARCHAR(1000), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action = 'SAVE' AND EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    UPDATE dbo.StudentMaster s SET s.ImportantRemarks = Remarks WHERE s.StudentMasterId = StudentId;
    SET Rcode = 1, Rmessage = 'Remarks saved successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Student not found';
  END IF;
END //

-- Action: SAVE sets the important remarks of every student of account Acid in the branch.
CREATE OR REPLACE PROCEDURE fee.SaveRemarksAcid(
  IN Action VARCHAR(20), IN BranchId INT, IN Acid INT, IN Remarks VARCHAR(1000), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action = 'SAVE' AND EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.Acid = Acid AND s.BranchId = BranchId) THEN
    UPDATE dbo.StudentMaster s SET s.ImportantRemarks = Remarks WHERE s.Acid = Acid AND s.BranchId = BranchId;
    SET Rcode = 1, Rmessage = 'Remarks saved successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'No student with this account';
  END IF;
END //

-- The students of a branch that have important remarks.
CREATE OR REPLACE PROCEDURE dbo.GetStudentImportantRemarks(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.AdmissionNumber, s.Acid, c.ClassName, sec.SectionName, s.ImportantRemarks
    FROM dbo.StudentMaster s LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.BranchId = BranchId AND IFNULL(s.ImportantRemarks, '') <> '' ORDER BY s.StudentName;
END //

-- ============================== Income / expense ==============================
-- Action: SAVE adds a category, UPDATE changes CategoryId, DELETE removes it (not while a head
-- uses it), GET lists the branch's categories.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetIncomeExpenseCategory(
  IN Action VARCHAR(20), IN CategoryId INT, IN BranchId INT, IN CategoryName VARCHAR(200), IN CreatedBy INT, IN IsActive INT,
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(CategoryName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Category name is required';
    ELSE
      INSERT INTO fee.IncomeExpenseCategory (BranchId, CategoryName, IsActive, CreatedBy) VALUES (BranchId, CategoryName, IFNULL(IsActive, 1), CreatedBy);
      SET Rmessage = 'Category saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE fee.IncomeExpenseCategory c SET c.CategoryName = CategoryName, c.IsActive = IFNULL(IsActive, c.IsActive)
     WHERE c.CategoryId = CategoryId AND c.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Category updated successfully', 'Category not found');
  ELSEIF Action = 'DELETE' THEN
    IF EXISTS (SELECT 1 FROM fee.IncomeExpenseHead h WHERE h.CategoryId = CategoryId) THEN
      SET Rcode = 0, Rmessage = 'Category is used by a head';
    ELSE
      DELETE c FROM fee.IncomeExpenseCategory c WHERE c.CategoryId = CategoryId AND c.BranchId = BranchId;
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Category deleted successfully', 'Category not found');
    END IF;
  END IF;
  SELECT c.BranchId, c.CategoryId, c.CategoryName, IFNULL(c.CreatedBy, 0) AS CreatedBy, IF(c.IsActive = 1, 'Active', 'Inactive') AS IsActive, c.CreatedOn
    FROM fee.IncomeExpenseCategory c WHERE c.BranchId = BranchId ORDER BY c.CategoryId;
END //

-- Action: SAVE adds a head, UPDATE renames HeadId (mode and category kept when 0 is sent), DELETE
-- removes it, GET lists the branch's heads (of CategoryId when it is not 0).
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetIncomeExpenseHead(
  IN Action VARCHAR(20), IN ModeId INT, IN CategoryId INT, IN HeadId INT, IN BranchId INT, IN HeadName VARCHAR(200),
  IN CreatedBy INT, IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(HeadName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Head name is required';
    ELSEIF NOT EXISTS (SELECT 1 FROM fee.IncomeExpenseCategory c WHERE c.CategoryId = CategoryId AND c.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Category not found';
    ELSE
      INSERT INTO fee.IncomeExpenseHead (BranchId, ModeId, CategoryId, HeadName, IsActive, CreatedBy)
      VALUES (BranchId, IFNULL(ModeId, 0), CategoryId, HeadName, IFNULL(IsActive, 1), CreatedBy);
      SET Rmessage = 'Head saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE fee.IncomeExpenseHead h SET h.HeadName = HeadName, h.IsActive = IFNULL(IsActive, h.IsActive),
           h.ModeId = IF(IFNULL(ModeId, 0) = 0, h.ModeId, ModeId), h.CategoryId = IF(IFNULL(CategoryId, 0) = 0, h.CategoryId, CategoryId)
     WHERE h.HeadId = HeadId AND h.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Head updated successfully', 'Head not found');
  ELSEIF Action = 'DELETE' THEN
    DELETE h FROM fee.IncomeExpenseHead h WHERE h.HeadId = HeadId AND h.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Head deleted successfully', 'Head not found');
  END IF;
  SELECT h.BranchId, h.CategoryId, h.ModeId, h.HeadId, h.HeadName, IFNULL(h.CreatedBy, 0) AS CreatedBy,
         IF(h.IsActive = 1, 'Active', 'Inactive') AS IsActive, h.CreatedOn
    FROM fee.IncomeExpenseHead h
   WHERE h.BranchId = BranchId AND (Action <> 'GET' OR IFNULL(CategoryId, 0) = 0 OR h.CategoryId = CategoryId)
   ORDER BY h.HeadId;
END //

-- ============================== Other-staff challans ==============================
-- Action: SAVE adds a challan (returns it), GET lists the branch's challans that are not cancelled.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGETChallandetails(
  IN Action VARCHAR(20), IN BranchId INT, IN Name VARCHAR(200), IN Category VARCHAR(100), IN Narration VARCHAR(500),
  IN Contact VARCHAR(50), IN Amount VARCHAR(50), IN Address VARCHAR(500), IN CreatedBy VARCHAR(50), IN ChallanDate VARCHAR(20),
  IN PaidDate VARCHAR(20), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT 0;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(Name), '') = '' OR IFNULL(Amount, '') = '' THEN
      SET Rcode = 0, Rmessage = 'Name and amount are required';
    ELSE
      INSERT INTO dbo.OtherChallan (BranchId, Name, Category, Narration, Contact, Amount, Address, ChallanDate, PaidDate, PaidStatus, CreatedBy, IpAddress)
      VALUES (BranchId, Name, Category, Narration, Contact, Amount, Address, IFNULL(ChallanDate, CURDATE()), PaidDate,
              IF(PaidDate IS NULL, 'Unpaid', 'Paid'), CreatedBy, IpAddress);
      SET vId = LAST_INSERT_ID(), Rmessage = 'Challan saved successfully';
    END IF;
  END IF;
  SELECT b.BranchLogo, b.BranchName, b.AddressLine1 AS addressline, b.DisplayChallan, b.AddressLine4, o.Name, o.Id, o.Category,
         o.Narration, o.BranchId, o.ChallanDate, o.PaidDate, o.ValidUpto, o.Contact, o.Amount, o.Address, o.Bank, o.PaymentMode,
         o.ChequeDDNo, o.TransactionId, o.LateFine, o.Remarks, o.PaidStatus
    FROM dbo.OtherChallan o JOIN dbo.BranchMaster b ON b.BranchId = o.BranchId
   WHERE o.BranchId = BranchId AND o.IsCancelled = 0 AND (Action <> 'SAVE' OR o.Id = vId)
   ORDER BY o.Id;
END //

-- The same challans (the American school's form of the challan).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGETChallandetailsAmerican(
  IN Action VARCHAR(20), IN BranchId INT, IN Name VARCHAR(200), IN Category VARCHAR(100), IN Narration VARCHAR(500),
  IN Contact VARCHAR(50), IN Amount VARCHAR(50), IN Address VARCHAR(500), IN CreatedBy VARCHAR(50), IN ChallanDate VARCHAR(20),
  IN PaidDate VARCHAR(20), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SaveUpdateGETChallandetails(Action, BranchId, Name, Category, Narration, Contact, Amount, Address, CreatedBy,
       ChallanDate, PaidDate, IpAddress, Rcode, Rmessage);
END //

-- Action: CANCELCHALLAN cancels challan Id of BranchId.
CREATE OR REPLACE PROCEDURE dbo.CancelOtherStaffChallan(
  IN Action VARCHAR(20), IN BranchId INT, IN Id INT, IN CreatedBy VARCHAR(50), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'CANCELCHALLAN' THEN
    UPDATE dbo.OtherChallan o SET o.IsCancelled = 1 WHERE o.Id = Id AND o.BranchId = BranchId AND o.IsCancelled = 0;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Challan cancelled successfully', 'Challan not found');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- ============================== Agenda and in-charges ==============================
-- Action: SAVE assigns the agenda points AssignedAgendaToStaff ([{Agenda, AssignBy, AssignTo,
-- AgendaTimeFrame, DesignationName, MobileNo}]) of meeting AgendaId under in-charge InchargeId;
-- GET lists the branch's points (of AgendaId, InchargeId when not 0); DELETE removes point Id.
CREATE OR REPLACE PROCEDURE examptc.SaveGetAsssignAgendaMom_Testing21july(
  IN Action VARCHAR(20), IN AssignedAgendaToStaff JSON, IN Id INT, IN BranchId INT, IN AgendaId INT, IN AssignBy VARCHAR(50),
  IN InchargeId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF JSON_LENGTH(IFNULL(AssignedAgendaToStaff, '[]')) = 0 THEN
      SET Rcode = 0, Rmessage = 'No agenda given';
    ELSE
      INSERT INTO examptc.AssignedAgenda (BranchId, AgendaId, Agenda, AssignBy, AssignTo, AgendaTimeFrame, DesignationName, MobileNo, InchargeId)
      SELECT BranchId, AgendaId, t.Agenda, IFNULL(t.AssignBy, AssignBy), t.AssignTo, t.AgendaTimeFrame, t.DesignationName, t.MobileNo, IFNULL(InchargeId, 0)
        FROM JSON_TABLE(AssignedAgendaToStaff, '$[*]' COLUMNS (Agenda VARCHAR(1000) PATH '$.Agenda', AssignBy VARCHAR(50) PATH '$.AssignBy',
             AssignTo VARCHAR(50) PATH '$.AssignTo', AgendaTimeFrame VARCHAR(100) PATH '$.AgendaTimeFrame',
             DesignationName VARCHAR(100) PATH '$.DesignationName', MobileNo VARCHAR(20) PATH '$.MobileNo')) t;
      SET Rmessage = 'Agenda assigned successfully';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    DELETE a FROM examptc.AssignedAgenda a WHERE a.Id = Id AND a.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Agenda deleted successfully', 'Agenda not found');
  END IF;
  SELECT a.Id, a.BranchId, a.AgendaId, a.Agenda, a.AssignBy, a.InchargeId,
         (SELECT s.StaffName FROM dbo.StaffMaster s WHERE s.StaffMasterId = a.AssignBy) AS AssignByStaff,
         (SELECT s.StaffName FROM dbo.StaffMaster s WHERE s.StaffMasterId = a.AssignTo) AS AssignToStaff,
         a.AssignTo, a.AgendaTimeFrame, a.DesignationName, a.MobileNo
    FROM examptc.AssignedAgenda a
   WHERE a.BranchId = BranchId AND (IFNULL(AgendaId, 0) = 0 OR a.AgendaId = AgendaId)
     AND (Action = 'DELETE' OR IFNULL(InchargeId, 0) = 0 OR a.InchargeId = InchargeId)
   ORDER BY a.Id;
END //

-- For each staff member an in-charge (InchargeId) has agenda points assigned to: their count.
CREATE OR REPLACE PROCEDURE dbo.InchargeWiseReport(IN BranchId INT, IN InchargeId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT a.AssignTo AS StaffId, s.StaffName, COUNT(*) AS TotalAgenda
    FROM examptc.AssignedAgenda a LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = a.AssignTo
   WHERE a.BranchId = BranchId AND a.InchargeId = InchargeId
   GROUP BY a.AssignTo, s.StaffName ORDER BY s.StaffName;
END //

-- Puts the staff StaffId (a comma list of ids) under staff in-charge StaffInchargeId, in place of
-- those who were there.
CREATE OR REPLACE PROCEDURE dbo.AssignStaffToStaffInchargeProc(
  IN BranchId INT, IN StaffInchargeId INT, IN StaffId VARCHAR(2000), IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffInchargeId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff in-charge not found';
  ELSE
    DELETE i FROM dbo.StaffInchargeAssign i WHERE i.BranchId = BranchId AND i.StaffInchargeId = StaffInchargeId;
    INSERT INTO dbo.StaffInchargeAssign (BranchId, StaffInchargeId, StaffId, CreatedBy)
    SELECT BranchId, StaffInchargeId, t.Id, CreatedBy
      FROM JSON_TABLE(CONCAT('[', IFNULL(StaffId, ''), ']'), '$[*]' COLUMNS (Id INT PATH '$')) t
     WHERE t.Id IS NOT NULL;
    SET Rcode = 1, Rmessage = 'Staff assigned successfully';
  END IF;
END //

DELIMITER ;
