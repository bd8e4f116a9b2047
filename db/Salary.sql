-- Salary: earning/deduction allowances, a staff member's monthly allowances and paid salary,
-- the model salary sheet (one row a staff member a month) and the reports, slips and tax forms
-- computed from it, the staff's tax declarations (HRA, 80C, 80E, ...), contract renewals.

-- Earning (AllowanceType 'EARNING') and deduction ('DEDUCTION') allowances of a branch.
CREATE TABLE IF NOT EXISTS salary.Allowances (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  AllowanceType VARCHAR(10) NOT NULL,
  AllowancesName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL
);

-- The allowances assigned to a staff member for a month (fixed amount and/or percentage).
CREATE TABLE IF NOT EXISTS salary.StaffMonthlyAllowance (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  MonthId INT NOT NULL,
  MonthName VARCHAR(20) NULL,
  AllowanceType VARCHAR(10) NOT NULL,
  AllowancesId INT NOT NULL,
  FixAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  Percentage DECIMAL(7,2) NOT NULL DEFAULT 0,
  CreatedBy INT NULL,
  CreateDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL
);

-- A salary paid to a staff member for a month (its Id is the salary receipt number).
CREATE TABLE IF NOT EXISTS salary.StaffSalaryPaid (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  MonthId INT NOT NULL,
  MonthName VARCHAR(20) NULL,
  TotalEarningAllowancesAmount DECIMAL(12,2) NULL,
  TotalDeductionAllowancesAmount DECIMAL(12,2) NULL,
  SecurityPercentage DECIMAL(7,2) NULL,
  SecurityAmount DECIMAL(12,2) NULL,
  SecurityAmountReturn DECIMAL(12,2) NULL,
  OverTimeAmount DECIMAL(12,2) NULL,
  AdvanceGiven DECIMAL(12,2) NULL,
  AdvanceReturn DECIMAL(12,2) NULL,
  Fine DECIMAL(12,2) NULL,
  TotalPaidSalaryAmount DECIMAL(12,2) NULL,
  TotalDeductionAmount DECIMAL(12,2) NULL,
  PaidAmount DECIMAL(12,2) NULL,
  Balance DECIMAL(12,2) NULL,
  Remarks VARCHAR(500) NULL,
  PaidType VARCHAR(50) NULL,
  TotalAttendance INT NULL,
  TotalPersent INT NULL,
  TotalAbsent INT NULL,
  TotalHalfDay INT NULL,
  TotalOverTimeHours INT NULL,
  PaidDate DATE NULL,
  CreatedBy INT NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- A staff member's standing salary entry (what the salary entry screen starts from).
CREATE TABLE IF NOT EXISTS salary.StaffSalaryEntry (
  StaffId INT PRIMARY KEY,
  BranchId INT NOT NULL,
  BasicSalary INT NOT NULL DEFAULT 0, HMAll INT NOT NULL DEFAULT 0, BoardingAll INT NOT NULL DEFAULT 0,
  TDSPerMonth INT NOT NULL DEFAULT 0, TotalAdvance INT NOT NULL DEFAULT 0, AdvancePerMonth INT NOT NULL DEFAULT 0,
  TotalSecurity INT NOT NULL DEFAULT 0, SecurityPerMonth INT NOT NULL DEFAULT 0,
  OtherAllowance1 INT NOT NULL DEFAULT 0, OtherAllowance2 INT NOT NULL DEFAULT 0,
  OtherDeduction1 INT NOT NULL DEFAULT 0, OtherDeduction2 INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS dbo.StaffContractRenewal (
  renewalid INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  Session VARCHAR(20) NULL,
  FromDate DATE NULL, ToDate DATE NULL, ReportDate DATE NULL,
  SalaryAllot DECIMAL(12,2) NULL,
  Post VARCHAR(200) NULL,
  Address VARCHAR(500) NULL,
  CreatedBy INT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, IpAdress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.HRAMaster (
  HRAMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  Year VARCHAR(20) NOT NULL,
  LivingArea VARCHAR(500) NULL,
  MonthlyRent VARCHAR(500) NULL,
  Address VARCHAR(500) NULL,
  OwnerName VARCHAR(500) NULL,
  OwnerAddress VARCHAR(500) NULL,
  FromDate VARCHAR(500) NULL,
  ToDate VARCHAR(500) NULL,
  OwnerPanNo VARCHAR(500) NULL,
  OwnerPanCard VARCHAR(500) NULL,
  RentReceipt VARCHAR(500) NULL,
  HRAAgreementCopy VARCHAR(500) NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);
CREATE TABLE IF NOT EXISTS dbo.Section80E (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  Year VARCHAR(20) NOT NULL,
  CourseType VARCHAR(500) NULL,
  InstituteName VARCHAR(500) NULL,
  CourseName VARCHAR(500) NULL,
  LoanAmount VARCHAR(500) NULL,
  InterestPaid VARCHAR(500) NULL,
  LoanDate VARCHAR(500) NULL,
  UploadProofFile80E VARCHAR(500) NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);
CREATE TABLE IF NOT EXISTS dbo.Section80EE (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  Year VARCHAR(20) NOT NULL,
  PropertyAddress VARCHAR(500) NULL,
  PropertyValue VARCHAR(500) NULL,
  LoanAmount VARCHAR(500) NULL,
  LoanProviderCategory VARCHAR(500) NULL,
  LenderName VARCHAR(500) NULL,
  LenderAddress VARCHAR(500) NULL,
  LenderPan VARCHAR(500) NULL,
  OtherProperty VARCHAR(500) NULL,
  InterestAmount VARCHAR(500) NULL,
  LoanSanctionedDate VARCHAR(500) NULL,
  UploadProofFile80EE VARCHAR(500) NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);
CREATE TABLE IF NOT EXISTS dbo.Section24b (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  Year VARCHAR(20) NOT NULL,
  LoanAmount VARCHAR(500) NULL,
  LoanProviderCategory VARCHAR(500) NULL,
  PossessionTaken VARCHAR(500) NULL,
  PropertyAddress VARCHAR(500) NULL,
  LoanAvailedDate VARCHAR(500) NULL,
  PossessionDate VARCHAR(500) NULL,
  LenderName VARCHAR(500) NULL,
  LenderAddress VARCHAR(500) NULL,
  LenderPan VARCHAR(500) NULL,
  LoanPurpose VARCHAR(500) NULL,
  HBLoanInterest VARCHAR(500) NULL,
  UploadProofFile24b VARCHAR(500) NULL,
  PropertyStatus VARCHAR(500) NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);
CREATE TABLE IF NOT EXISTS dbo.Section80TTA (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  Year VARCHAR(20) NOT NULL,
  TDSDeductOnOtherInc VARCHAR(500) NULL,
  SavingACInterest VARCHAR(500) NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);
CREATE TABLE IF NOT EXISTS dbo.ChildrenLTA (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  Year VARCHAR(20) NOT NULL,
  NoOfSchool INT NULL,
  LTADeclaration VARCHAR(500) NULL,
  LTAProof VARCHAR(500) NULL,
  ProofFile VARCHAR(500) NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);
CREATE TABLE IF NOT EXISTS dbo.Section10 (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  Year VARCHAR(20) NOT NULL,
  EarnedLeave VARCHAR(500) NULL,
  Gratuity VARCHAR(500) NULL,
  LessAllowance VARCHAR(500) NULL,
  Other VARCHAR(500) NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);
CREATE TABLE IF NOT EXISTS dbo.OtherIncome (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  Year VARCHAR(20) NOT NULL,
  IncomeFromCBSE VARCHAR(500) NULL,
  SavingACInterest VARCHAR(500) NULL,
  FDRInterest VARCHAR(500) NULL,
  Other VARCHAR(500) NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);
CREATE TABLE IF NOT EXISTS dbo.Section80C (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  Year VARCHAR(20) NOT NULL,
  CreatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);
CREATE TABLE IF NOT EXISTS dbo.Section80CDeclaration (
  DeclarationId INT AUTO_INCREMENT PRIMARY KEY,
  Section80CId INT NOT NULL,
  Declaration1 VARCHAR(500) NULL,
  Declaration2 VARCHAR(500) NULL,
  Declaration3 VARCHAR(500) NULL,
  Declaration4 VARCHAR(500) NULL,
  Declaration5 VARCHAR(500) NULL,
  Declaration6 VARCHAR(500) NULL,
  Declaration7 VARCHAR(500) NULL,
  Declaration8 VARCHAR(500) NULL,
  Declaration9 VARCHAR(500) NULL,
  Declaration10 VARCHAR(500) NULL,
  Declaration11 VARCHAR(500) NULL,
  Declaration12 VARCHAR(500) NULL,
  Declaration13 VARCHAR(500) NULL,
  Declaration14 VARCHAR(500) NULL,
  Declaration15 VARCHAR(500) NULL,
  Declaration16 VARCHAR(500) NULL,
  Declaration17 VARCHAR(500) NULL,
  Declaration18 VARCHAR(500) NULL,
  Declaration19 VARCHAR(500) NULL,
  Declaration20 VARCHAR(500) NULL,
  Declaration21 VARCHAR(500) NULL,
  Declaration22 VARCHAR(500) NULL,
  Declaration23 VARCHAR(500) NULL,
  Declaration24 VARCHAR(500) NULL,
  Declaration25 VARCHAR(500) NULL,
  Declaration26 VARCHAR(500) NULL,
  Declaration27 VARCHAR(500) NULL,
  Declaration28 VARCHAR(500) NULL,
  Declaration29 VARCHAR(500) NULL
);
CREATE TABLE IF NOT EXISTS dbo.Section80CProof (
  ProofId INT AUTO_INCREMENT PRIMARY KEY,
  Section80CId INT NOT NULL,
  Proof1 VARCHAR(500) NULL,
  Proof2 VARCHAR(500) NULL,
  Proof3 VARCHAR(500) NULL,
  Proof4 VARCHAR(500) NULL,
  Proof5 VARCHAR(500) NULL,
  Proof6 VARCHAR(500) NULL,
  Proof7 VARCHAR(500) NULL,
  Proof8 VARCHAR(500) NULL,
  Proof9 VARCHAR(500) NULL,
  Proof10 VARCHAR(500) NULL,
  Proof11 VARCHAR(500) NULL,
  Proof12 VARCHAR(500) NULL,
  Proof13 VARCHAR(500) NULL,
  Proof14 VARCHAR(500) NULL,
  Proof15 VARCHAR(500) NULL,
  Proof16 VARCHAR(500) NULL,
  Proof17 VARCHAR(500) NULL,
  Proof18 VARCHAR(500) NULL,
  Proof19 VARCHAR(500) NULL,
  Proof20 VARCHAR(500) NULL,
  Proof21 VARCHAR(500) NULL,
  Proof22 VARCHAR(500) NULL,
  Proof23 VARCHAR(500) NULL,
  Proof24 VARCHAR(500) NULL,
  Proof25 VARCHAR(500) NULL,
  Proof26 VARCHAR(500) NULL,
  Proof27 VARCHAR(500) NULL,
  Proof28 VARCHAR(500) NULL,
  Proof29 VARCHAR(500) NULL
);
CREATE TABLE IF NOT EXISTS dbo.Section80CUpload (
  UploadId INT AUTO_INCREMENT PRIMARY KEY,
  Section80CId INT NOT NULL,
  UploadFile80C1 VARCHAR(500) NULL,
  UploadFile80C2 VARCHAR(500) NULL,
  UploadFile80C3 VARCHAR(500) NULL,
  UploadFile80C4 VARCHAR(500) NULL,
  UploadFile80C5 VARCHAR(500) NULL,
  UploadFile80C6 VARCHAR(500) NULL,
  UploadFile80C7 VARCHAR(500) NULL,
  UploadFile80C8 VARCHAR(500) NULL,
  UploadFile80C9 VARCHAR(500) NULL,
  UploadFile80C10 VARCHAR(500) NULL,
  UploadFile80C11 VARCHAR(500) NULL,
  UploadFile80C12 VARCHAR(500) NULL,
  UploadFile80C13 VARCHAR(500) NULL,
  UploadFile80C14 VARCHAR(500) NULL,
  UploadFile80C15 VARCHAR(500) NULL,
  UploadFile80C16 VARCHAR(500) NULL,
  UploadFile80C17 VARCHAR(500) NULL,
  UploadFile80C18 VARCHAR(500) NULL,
  UploadFile80C19 VARCHAR(500) NULL,
  UploadFile80C20 VARCHAR(500) NULL,
  UploadFile80C21 VARCHAR(500) NULL,
  UploadFile80C22 VARCHAR(500) NULL,
  UploadFile80C23 VARCHAR(500) NULL,
  UploadFile80C24 VARCHAR(500) NULL,
  UploadFile80C25 VARCHAR(500) NULL,
  UploadFile80C26 VARCHAR(500) NULL,
  UploadFile80C27 VARCHAR(500) NULL,
  UploadFile80C28 VARCHAR(500) NULL,
  UploadFile80C29 VARCHAR(500) NULL
);
DELIMITER //
-- An amount sent as text ('' or NULL is 0).
CREATE OR REPLACE FUNCTION salary.Amt(v VARCHAR(50)) RETURNS DECIMAL(12,2) DETERMINISTIC
  RETURN IFNULL(CAST(NULLIF(TRIM(v), '') AS DECIMAL(12,2)), 0) //

-- A month's place in the financial year (April 0 ... March 11).
CREATE OR REPLACE FUNCTION salary.FyPos(m INT) RETURNS INT DETERMINISTIC RETURN (m + 8) MOD 12 //

CREATE OR REPLACE FUNCTION salary.MonthLabel(m INT) RETURNS VARCHAR(20) DETERMINISTIC
  RETURN ELT(m, 'January', 'February', 'March', 'April', 'May', 'June', 'July', 'August', 'September',
             'October', 'November', 'December') //

-- Income tax on a yearly taxable amount by the slabs the forms show (nil to 2.5 lakh, 5% to 5
-- lakh, 20% to 10 lakh, 30% above).
CREATE OR REPLACE FUNCTION salary.SlabTax(t DECIMAL(14,2)) RETURNS DECIMAL(14,2) DETERMINISTIC
  RETURN GREATEST(LEAST(t, 500000) - 250000, 0) * 0.05 + GREATEST(LEAST(t, 1000000) - 500000, 0) * 0.20
       + GREATEST(t - 1000000, 0) * 0.30 //

-- Pension (EPS) share of a month's provident fund: 8.33% of basic + DA, at most of 15000.
CREATE OR REPLACE FUNCTION salary.Pension(basic DECIMAL(12,2), da DECIMAL(12,2)) RETURNS DECIMAL(12,2) DETERMINISTIC
  RETURN ROUND(LEAST(basic + da, 15000) * 0.0833, 0) //

CREATE OR REPLACE FUNCTION dbo.WordsBelow100(n INT) RETURNS VARCHAR(100) DETERMINISTIC
  RETURN IF(n < 20,
    ELT(n + 1, '', 'One', 'Two', 'Three', 'Four', 'Five', 'Six', 'Seven', 'Eight', 'Nine', 'Ten', 'Eleven', 'Twelve',
        'Thirteen', 'Fourteen', 'Fifteen', 'Sixteen', 'Seventeen', 'Eighteen', 'Nineteen'),
    CONCAT(ELT(n DIV 10 - 1, 'Twenty', 'Thirty', 'Forty', 'Fifty', 'Sixty', 'Seventy', 'Eighty', 'Ninety'),
           IF(n MOD 10 > 0, CONCAT(' ', ELT(n MOD 10, 'One', 'Two', 'Three', 'Four', 'Five', 'Six', 'Seven', 'Eight', 'Nine')), ''))) //

-- A whole amount in words, Indian style (crore, lakh, thousand, hundred).
CREATE OR REPLACE FUNCTION dbo.NumberToWords(n BIGINT) RETURNS VARCHAR(500) DETERMINISTIC
  RETURN IF(IFNULL(n, 0) = 0, 'Zero', TRIM(CONCAT_WS(' ',
    IF(n DIV 10000000 > 0, CONCAT(dbo.WordsBelow100(LEAST(n DIV 10000000, 99)), ' Crore'), NULL),
    IF((n DIV 100000) MOD 100 > 0, CONCAT(dbo.WordsBelow100((n DIV 100000) MOD 100), ' Lakh'), NULL),
    IF((n DIV 1000) MOD 100 > 0, CONCAT(dbo.WordsBelow100((n DIV 1000) MOD 100), ' Thousand'), NULL),
    IF((n DIV 100) MOD 10 > 0, CONCAT(dbo.WordsBelow100((n DIV 100) MOD 10), ' Hundred'), NULL),
    NULLIF(dbo.WordsBelow100(n MOD 100), '')))) //

-- The model salary rows with the names that the slips and reports read.
CREATE OR REPLACE VIEW salary.SalaryRow AS
  SELECT m.Id, m.BranchId, m.Session, m.MonthId, m.StaffId AS StaffMasterId, salary.MonthLabel(m.MonthId) AS months,
         m.GrossSalary, m.TotalDeduction, m.NetSalary, m.Advance AS Adv, m.Rate, m.Period, m.BasicPay AS BasicConsolePay,
         m.GradePay, m.DA, m.HRA, m.MedicalAll, m.ProvidentFund, m.ESI, m.IncomeTax, m.PAN, m.UAN, s.StaffName
    FROM salary.ModelStaffSalary m JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId //

-- A staff member's slip header: staff, branch and the latest PF number, UAN and PAN.
CREATE OR REPLACE VIEW salary.SlipHeader AS
  SELECT s.StaffMasterId AS StaffId, s.StaffName, b.BranchLogo, b.EmailId, b.AddressLine1, b.MobileNo1, b.BranchName,
         b.AffiliationNo, dg.DesignationName AS Designation, s.BranchId,
         (SELECT m.PFNo FROM salary.ModelStaffSalary m WHERE m.StaffId = s.StaffMasterId ORDER BY m.Id DESC LIMIT 1) AS PFNo,
         (SELECT m.UAN FROM salary.ModelStaffSalary m WHERE m.StaffId = s.StaffMasterId ORDER BY m.Id DESC LIMIT 1) AS UAN,
         (SELECT m.PAN FROM salary.ModelStaffSalary m WHERE m.StaffId = s.StaffMasterId ORDER BY m.Id DESC LIMIT 1) AS PAN
    FROM dbo.StaffMaster s LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId //

-- Action: SAVEEARNING / SAVEDEDUCTION add an allowance, UPDATEEARNING / UPDATEDEDUCTION change Id
-- (name, IsActive), DELETEEARNING / DELETEDEDUCTION delete Id, GETEARNINGALLOWANCE /
-- GETDEDUCTIONALLOWANCE list the branch's allowances of the kind, GETBOTHALLOWANCE lists the
-- active earning ones, then the active deduction ones.
CREATE OR REPLACE PROCEDURE salary.SaveUpdateDeleteGetEarningDeductionAllowances(
  IN Action VARCHAR(30), IN BranchId INT, IN CreatedBy INT, IN AllowancesName VARCHAR(200), IN Id INT,
  IN IsActive INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vType VARCHAR(10) DEFAULT IF(Action LIKE '%EARNING%', 'EARNING', 'DEDUCTION');
  DECLARE vVerb VARCHAR(10) DEFAULT CASE WHEN Action LIKE 'SAVE%' THEN 'SAVE' WHEN Action LIKE 'UPDATE%' THEN 'UPDATE'
                                         WHEN Action LIKE 'DELETE%' THEN 'DELETE' WHEN Action LIKE 'GET%' THEN 'GET' ELSE '' END;
  IF vVerb IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(AllowancesName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Allowance name is required';
  ELSEIF vVerb IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM salary.Allowances a WHERE a.BranchId = BranchId
          AND a.AllowanceType = vType AND a.AllowancesName = TRIM(AllowancesName) AND a.Id <> IFNULL(Id, 0)) THEN
    SET Rcode = 0, Rmessage = 'Allowance already exists';
  ELSEIF vVerb = 'SAVE' THEN
    INSERT INTO salary.Allowances (BranchId, AllowanceType, AllowancesName, CreatedBy, IPAddress)
    VALUES (BranchId, vType, TRIM(AllowancesName), CreatedBy, IPAddress);
    SET Rcode = 1, Rmessage = 'Allowance saved successfully';
  ELSEIF vVerb = 'UPDATE' THEN
    UPDATE salary.Allowances a SET a.AllowancesName = TRIM(AllowancesName), a.IsActive = IFNULL(IsActive, a.IsActive), a.IPAddress = IPAddress
     WHERE a.Id = Id AND a.BranchId = BranchId AND a.AllowanceType = vType;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Allowance updated successfully', 'Allowance not found');
  ELSEIF vVerb = 'DELETE' THEN
    DELETE a FROM salary.Allowances a WHERE a.Id = Id AND a.BranchId = BranchId AND a.AllowanceType = vType;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Allowance deleted successfully', 'Allowance not found');
  ELSEIF vVerb = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  IF Action = 'GETBOTHALLOWANCE' THEN
    SELECT a.Id, a.AllowancesName FROM salary.Allowances a
     WHERE a.BranchId = BranchId AND a.AllowanceType = 'EARNING' AND a.IsActive = 1 ORDER BY a.Id;
    SELECT a.Id, a.AllowancesName FROM salary.Allowances a
     WHERE a.BranchId = BranchId AND a.AllowanceType = 'DEDUCTION' AND a.IsActive = 1 ORDER BY a.Id;
  ELSE
    SELECT a.Id, a.AllowancesName, a.BranchId, a.IsActive, DATE_FORMAT(a.UploadDate, '%d-%m-%Y') AS UploadDate
      FROM salary.Allowances a WHERE a.BranchId = BranchId AND a.AllowanceType = vType ORDER BY a.Id;
  END IF;
END //

-- Replaces StaffId's allowances of MonthId with the earning ones in EarningAllowancesList
-- ([{EarningAllowancesId, EarningAllowancesFixAmount, EarningAllowancesPercentage}]) and the
-- deduction ones in DeductionAllowancesList ([{DeductionAllowancesId, EarningAllowancesFixAmount,
-- EarningAllowancesPercentage}], the names the caller gives the columns).
CREATE OR REPLACE PROCEDURE salary.AssignMonthlySalaryToStaff(
  IN BranchId INT, IN CreatedBy INT, IN StaffId INT, IN MonthId INT, IN MonthName VARCHAR(20),
  IN EarningAllowancesList JSON, IN DeductionAllowancesList JSON, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF IFNULL(MonthId, 0) NOT BETWEEN 1 AND 12 THEN
    SET Rcode = 0, Rmessage = 'Month is required';
  ELSE
    DELETE a FROM salary.StaffMonthlyAllowance a WHERE a.BranchId = BranchId AND a.StaffId = StaffId AND a.MonthId = MonthId;
    INSERT INTO salary.StaffMonthlyAllowance (BranchId, StaffId, MonthId, MonthName, AllowanceType, AllowancesId, FixAmount, Percentage, CreatedBy, IPAddress)
    SELECT BranchId, StaffId, MonthId, MonthName, 'EARNING', t.Id, salary.Amt(t.Fix), salary.Amt(t.Pct), CreatedBy, IPAddress
      FROM JSON_TABLE(IFNULL(EarningAllowancesList, '[]'), '$[*]' COLUMNS (Id INT PATH '$.EarningAllowancesId',
           Fix VARCHAR(50) PATH '$.EarningAllowancesFixAmount', Pct VARCHAR(50) PATH '$.EarningAllowancesPercentage')) t
      JOIN salary.Allowances al ON al.Id = t.Id AND al.AllowanceType = 'EARNING';
    INSERT INTO salary.StaffMonthlyAllowance (BranchId, StaffId, MonthId, MonthName, AllowanceType, AllowancesId, FixAmount, Percentage, CreatedBy, IPAddress)
    SELECT BranchId, StaffId, MonthId, MonthName, 'DEDUCTION', t.Id, salary.Amt(t.Fix), salary.Amt(t.Pct), CreatedBy, IPAddress
      FROM JSON_TABLE(IFNULL(DeductionAllowancesList, '[]'), '$[*]' COLUMNS (Id INT PATH '$.DeductionAllowancesId',
           Fix VARCHAR(50) PATH '$.EarningAllowancesFixAmount', Pct VARCHAR(50) PATH '$.EarningAllowancesPercentage')) t
      JOIN salary.Allowances al ON al.Id = t.Id AND al.AllowanceType = 'DEDUCTION';
    SET Rcode = 1, Rmessage = 'Salary assigned successfully';
  END IF;
END //

-- StaffId's earning allowances of MonthId, then the deduction ones.
CREATE OR REPLACE PROCEDURE salary.GetStaffSalaryAllownanceByMonthId(
  IN BranchId INT, IN StaffId INT, IN MonthId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT a.Id, a.AllowancesId AS EarningAllowancesId, al.AllowancesName, DATE_FORMAT(a.CreateDate, '%d-%m-%Y') AS CreateDate,
         a.FixAmount AS EarningAllowancesFixAmount, a.Percentage AS EarningAllowancesPercentage
    FROM salary.StaffMonthlyAllowance a JOIN salary.Allowances al ON al.Id = a.AllowancesId
   WHERE a.BranchId = BranchId AND a.StaffId = StaffId AND a.MonthId = MonthId AND a.AllowanceType = 'EARNING' ORDER BY a.Id;
  SELECT a.Id, a.AllowancesId AS DeductionAllowancesId, al.AllowancesName, DATE_FORMAT(a.CreateDate, '%d-%m-%Y') AS CreateDate,
         a.FixAmount AS DeductionAllowancesFixAmount, a.Percentage AS DeductionAllowancesPercentage
    FROM salary.StaffMonthlyAllowance a JOIN salary.Allowances al ON al.Id = a.AllowancesId
   WHERE a.BranchId = BranchId AND a.StaffId = StaffId AND a.MonthId = MonthId AND a.AllowanceType = 'DEDUCTION' ORDER BY a.Id;
END //

-- Records a salary paid to StaffId for MonthId; a month is paid once.
CREATE OR REPLACE PROCEDURE salary.CreateStaffSalary(
  IN Remarks VARCHAR(500), IN BranchId INT, IN StaffId INT, IN CreatedBy INT, IN MonthName VARCHAR(20), IN MonthId INT,
  IN TotalEarningAllowancesAmount DOUBLE, IN TotalDeductionAllowancesAmount DOUBLE, IN SecurityPercentage DOUBLE,
  IN SecurityAmount DOUBLE, IN SecurityAmountReturn DOUBLE, IN OverTimeAmount DOUBLE, IN AdvanceGiven DOUBLE,
  IN AdvanceReturn DOUBLE, IN Fine DOUBLE, IN TotalPaidSalaryAmount DOUBLE, IN TotalDeductionAmount DOUBLE,
  IN PaidAmount DOUBLE, IN Balance DOUBLE, IN PaidType VARCHAR(50), IN TotalAttendance INT, IN TotalPersent INT,
  IN TotalAbsent INT, IN TotalHalfDay INT, IN TotalOverTimeHours INT, IN PaidDate DATE, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF EXISTS (SELECT 1 FROM salary.StaffSalaryPaid p WHERE p.BranchId = BranchId AND p.StaffId = StaffId AND p.MonthId = MonthId) THEN
    SET Rcode = 0, Rmessage = 'Salary already paid for this month';
  ELSE
    INSERT INTO salary.StaffSalaryPaid (BranchId, StaffId, MonthId, MonthName, TotalEarningAllowancesAmount, TotalDeductionAllowancesAmount,
      SecurityPercentage, SecurityAmount, SecurityAmountReturn, OverTimeAmount, AdvanceGiven, AdvanceReturn, Fine, TotalPaidSalaryAmount,
      TotalDeductionAmount, PaidAmount, Balance, Remarks, PaidType, TotalAttendance, TotalPersent, TotalAbsent, TotalHalfDay,
      TotalOverTimeHours, PaidDate, CreatedBy, IpAddress)
    VALUES (BranchId, StaffId, MonthId, MonthName, TotalEarningAllowancesAmount, TotalDeductionAllowancesAmount,
      SecurityPercentage, SecurityAmount, SecurityAmountReturn, OverTimeAmount, AdvanceGiven, AdvanceReturn, Fine, TotalPaidSalaryAmount,
      TotalDeductionAmount, PaidAmount, Balance, Remarks, PaidType, TotalAttendance, TotalPersent, TotalAbsent, TotalHalfDay,
      TotalOverTimeHours, PaidDate, CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Salary paid successfully';
  END IF;
END //

-- StaffId's paid salaries (of MonthId when given) with staff and branch, then the earning
-- allowances and the deduction allowances of those months (SalaryRecieptNo: the payment).
CREATE OR REPLACE PROCEDURE salary.GetStaffSalary(IN BranchId INT, IN StaffId INT, IN MonthId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT p.Id, p.BranchId, p.StaffId, p.MonthId, p.MonthName, p.TotalEarningAllowancesAmount, p.TotalDeductionAllowancesAmount,
         p.SecurityPercentage, p.SecurityAmount, p.SecurityAmountReturn, p.OverTimeAmount, p.AdvanceGiven, p.AdvanceReturn, p.Fine,
         p.TotalPaidSalaryAmount, p.TotalDeductionAmount, p.PaidAmount, p.Balance, p.Remarks, p.PaidType, p.TotalAttendance,
         p.TotalPersent, p.TotalAbsent, p.TotalHalfDay, p.TotalOverTimeHours, DATE_FORMAT(p.PaidDate, '%d-%m-%Y') AS PaidDate,
         DATE_FORMAT(p.UploadDate, '%d-%m-%Y') AS UploadDate, s.StaffName, s.FatherName, s.AddressLine1, s.AddressLine2,
         s.BankDetail, s.ImagePath, s.MobileNo1, s.StaffCode, b.BranchName,
         CONCAT_WS(', ', b.AddressLine1, b.AddressLine2) AS BranchAddress, b.BranchLogo, b.MobileNo1 AS BranchMobileNo,
         dg.DesignationName, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, DATE_FORMAT(s.JoiningDate, '%d-%m-%Y') AS DOJ,
         p.Id AS SalaryRecieptNo
    FROM salary.StaffSalaryPaid p JOIN dbo.StaffMaster s ON s.StaffMasterId = p.StaffId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId JOIN dbo.BranchMaster b ON b.BranchId = p.BranchId
   WHERE p.BranchId = BranchId AND p.StaffId = StaffId AND (IFNULL(MonthId, 0) = 0 OR p.MonthId = MonthId)
   ORDER BY p.MonthId;
  SELECT a.BranchId, a.StaffId, a.MonthId, p.Id AS SalaryRecieptNo, p.MonthName, al.AllowancesName AS EarningAllowance,
         a.AllowancesId AS EarningAllowancesId, a.FixAmount AS EarningAllowancesFixAmount, a.Percentage AS EarningAllowancesPercentage,
         DATE_FORMAT(a.CreateDate, '%d-%m-%Y') AS UploadDate
    FROM salary.StaffMonthlyAllowance a
    JOIN salary.StaffSalaryPaid p ON p.BranchId = a.BranchId AND p.StaffId = a.StaffId AND p.MonthId = a.MonthId
    JOIN salary.Allowances al ON al.Id = a.AllowancesId
   WHERE a.BranchId = BranchId AND a.StaffId = StaffId AND (IFNULL(MonthId, 0) = 0 OR a.MonthId = MonthId) AND a.AllowanceType = 'EARNING'
   ORDER BY a.MonthId, a.Id;
  SELECT a.BranchId, a.StaffId, a.MonthId, p.Id AS SalaryRecieptNo, p.MonthName, al.AllowancesName AS DeductionAllowance,
         a.AllowancesId AS DeductionAllowancesId, a.FixAmount AS DeductionAllowancesFixAmount, a.Percentage AS DeductionAllowancesPercentage,
         DATE_FORMAT(a.CreateDate, '%d-%m-%Y') AS UploadDate
    FROM salary.StaffMonthlyAllowance a
    JOIN salary.StaffSalaryPaid p ON p.BranchId = a.BranchId AND p.StaffId = a.StaffId AND p.MonthId = a.MonthId
    JOIN salary.Allowances al ON al.Id = a.AllowancesId
   WHERE a.BranchId = BranchId AND a.StaffId = StaffId AND (IFNULL(MonthId, 0) = 0 OR a.MonthId = MonthId) AND a.AllowanceType = 'DEDUCTION'
   ORDER BY a.MonthId, a.Id;
END //

-- Saves the model salary sheet: each staff row of StaffSalaryList for each month of Month
-- ([{IndexNo, MonthId}]) of Session, replacing what the staff member had for that month.
CREATE OR REPLACE PROCEDURE salary.SaveModelStaffSalary(
  IN BranchId INT, IN CreatedBy INT, IN Session VARCHAR(20), IN Month JSON, IN StaffSalaryList JSON, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Session, '') = '' OR IFNULL(JSON_LENGTH(Month), 0) = 0 OR IFNULL(JSON_LENGTH(StaffSalaryList), 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'Session, months and staff are required';
  ELSE
    CREATE OR REPLACE TEMPORARY TABLE salary.tmpModel AS
      SELECT mo.MonthId, t.*
        FROM JSON_TABLE(Month, '$[*]' COLUMNS (MonthId INT PATH '$.MonthId')) mo
       CROSS JOIN JSON_TABLE(StaffSalaryList, '$[*]' COLUMNS (
         StaffId INT PATH '$.StaffId', PFNo VARCHAR(50) PATH '$.PFNo', ESINo VARCHAR(50) PATH '$.ESINo', PAN VARCHAR(20) PATH '$.PAN',
         NameOfEmployee VARCHAR(200) PATH '$.NameOfEmployee', EmpId VARCHAR(20) PATH '$.EmpId', LOP VARCHAR(50) PATH '$.LOP',
         Rate VARCHAR(50) PATH '$.Rate', Period VARCHAR(50) PATH '$.Period', BasicPay VARCHAR(50) PATH '$.BasicPay',
         GradePay VARCHAR(50) PATH '$.GradePay', DA VARCHAR(50) PATH '$.DA', HRA VARCHAR(50) PATH '$.HRA',
         MedicalAll VARCHAR(50) PATH '$.MedicalAll', GrossSalary VARCHAR(50) PATH '$.GrossSalary',
         ProvidentFund VARCHAR(50) PATH '$.ProvidentFund', ESI VARCHAR(50) PATH '$.ESI', PFRull VARCHAR(50) PATH '$.PFRull',
         Advance VARCHAR(50) PATH '$.Advance', IncomeTax VARCHAR(50) PATH '$.IncomeTax', OtherAllownce VARCHAR(50) PATH '$.OtherAllownce',
         CoronaFund VARCHAR(50) PATH '$.CoronaFund', TotalDeduction VARCHAR(50) PATH '$.TotalDeduction',
         NetSalary VARCHAR(50) PATH '$.NetSalary', UAN VARCHAR(50) PATH '$.UAN', Remarks VARCHAR(500) PATH '$.Remarks')) t
       WHERE EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = t.StaffId AND s.BranchId = BranchId);
    IF (SELECT COUNT(*) FROM salary.tmpModel) = 0 THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSE
      DELETE m FROM salary.ModelStaffSalary m JOIN salary.tmpModel t ON t.StaffId = m.StaffId AND t.MonthId = m.MonthId
       WHERE m.BranchId = BranchId AND m.Session = Session;
      INSERT INTO salary.ModelStaffSalary (BranchId, Session, MonthId, StaffId, PFNo, ESINo, PAN, UAN, NameOfEmployee, EmpId, LOP,
        Rate, Period, BasicPay, GradePay, DA, HRA, MedicalAll, GrossSalary, ProvidentFund, ESI, PFRull, Advance, IncomeTax,
        OtherAllownce, CoronaFund, TotalDeduction, NetSalary, Remarks, CreatedBy, IpAddress)
      SELECT BranchId, Session, t.MonthId, t.StaffId, t.PFNo, t.ESINo, t.PAN, t.UAN, t.NameOfEmployee, salary.Amt(t.EmpId), salary.Amt(t.LOP),
        salary.Amt(t.Rate), salary.Amt(t.Period), salary.Amt(t.BasicPay), salary.Amt(t.GradePay), salary.Amt(t.DA), salary.Amt(t.HRA),
        salary.Amt(t.MedicalAll), salary.Amt(t.GrossSalary), salary.Amt(t.ProvidentFund), salary.Amt(t.ESI), salary.Amt(t.PFRull),
        salary.Amt(t.Advance), salary.Amt(t.IncomeTax), salary.Amt(t.OtherAllownce), salary.Amt(t.CoronaFund),
        salary.Amt(t.TotalDeduction), salary.Amt(t.NetSalary), t.Remarks, CreatedBy, IpAddress
        FROM salary.tmpModel t;
      SET Rcode = 1, Rmessage = 'Salary saved successfully';
    END IF;
    DROP TEMPORARY TABLE IF EXISTS salary.tmpModel;
  END IF;
END //

-- The month's salary of each staff member of the branch (EmployeeStatus: 1 working, 0 left;
-- EmployeeType: a staff type, '' or ALL for any) in session Year.
CREATE OR REPLACE PROCEDURE salary.GetsalaryStaffRecord(
  IN BranchId INT, IN EmployeeStatus INT, IN EmployeeType VARCHAR(50), IN Year VARCHAR(20), IN MonthId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT m.StaffId, s.StaffName, m.GrossSalary, m.TotalDeduction AS TDeduction, m.NetSalary
    FROM salary.ModelStaffSalary m JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId
   WHERE m.BranchId = BranchId AND m.Session = Year AND m.MonthId = MonthId AND s.IsActive = IFNULL(EmployeeStatus, 1)
     AND (IFNULL(EmployeeType, '') IN ('', 'ALL') OR s.StaffType = EmployeeType)
   ORDER BY s.StaffName;
END //

-- The session's salary of each staff member of the branch, summed.
CREATE OR REPLACE PROCEDURE salary.GetStaffRecordbyyearly(
  IN BranchId INT, IN EmployeeStatus INT, IN EmployeeType VARCHAR(50), IN Session VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT m.StaffId, s.StaffName, SUM(m.GrossSalary) AS GrossSalary, SUM(m.TotalDeduction) AS TDeduction, SUM(m.NetSalary) AS NetSalary,
         dg.DesignationName, s.MobileNo1 AS MobileNo
    FROM salary.ModelStaffSalary m JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
   WHERE m.BranchId = BranchId AND m.Session = Session AND s.IsActive = IFNULL(EmployeeStatus, 1)
     AND (IFNULL(EmployeeType, '') IN ('', 'ALL') OR s.StaffType = EmployeeType)
   GROUP BY m.StaffId, s.StaffName, dg.DesignationName, s.MobileNo1
   ORDER BY s.StaffName;
END //

-- Slips of the staff in lstStaffId ([{StaffId}]): their headers, then each one's latest month.
CREATE OR REPLACE PROCEDURE dbo.GetSalarySliprecord(IN BranchId INT, IN lstStaffId JSON)
BEGIN
  SELECT h.StaffId, h.StaffName, h.BranchLogo, h.EmailId, h.AddressLine1, h.MobileNo1, h.BranchName, h.AffiliationNo, h.Designation, h.PFNo, h.UAN, h.PAN FROM salary.SlipHeader h JOIN JSON_TABLE(IFNULL(lstStaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = h.StaffId
   WHERE h.BranchId = BranchId ORDER BY h.StaffId;
  SELECT r.StaffMasterId, r.months, r.GrossSalary, r.TotalDeduction, r.NetSalary, r.Adv, r.Rate, r.Period, r.BasicConsolePay, r.GradePay, r.DA, r.HRA, r.MedicalAll, r.ProvidentFund, r.ESI, r.IncomeTax FROM salary.SalaryRow r JOIN JSON_TABLE(IFNULL(lstStaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = r.StaffMasterId
   WHERE r.BranchId = BranchId AND r.Id = (SELECT MAX(x.Id) FROM salary.ModelStaffSalary x WHERE x.StaffId = r.StaffMasterId AND x.BranchId = BranchId)
   ORDER BY r.StaffMasterId;
END //

-- Slips of the staff in lstStaffId for MonthId (of the latest session that has the month).
CREATE OR REPLACE PROCEDURE salary.GetSalarySliprecord(IN BranchId INT, IN MonthId INT, IN lstStaffId JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT h.StaffId, h.StaffName, h.BranchLogo, h.EmailId, h.AddressLine1, h.MobileNo1, h.BranchName, h.AffiliationNo, h.Designation, h.PFNo, h.UAN, h.PAN FROM salary.SlipHeader h JOIN JSON_TABLE(IFNULL(lstStaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = h.StaffId
   WHERE h.BranchId = BranchId ORDER BY h.StaffId;
  SELECT r.StaffMasterId, r.months, r.GrossSalary, r.TotalDeduction, r.NetSalary, r.Adv, r.Rate, r.Period, r.BasicConsolePay, r.GradePay, r.DA, r.HRA, r.MedicalAll, r.ProvidentFund, r.ESI, r.IncomeTax FROM salary.SalaryRow r JOIN JSON_TABLE(IFNULL(lstStaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = r.StaffMasterId
   WHERE r.BranchId = BranchId AND r.MonthId = MonthId
     AND r.Session = (SELECT MAX(x.Session) FROM salary.ModelStaffSalary x WHERE x.BranchId = BranchId AND x.MonthId = MonthId)
   ORDER BY r.StaffMasterId;
END //

-- Slips of the staff in lstStaffId for the months FromMonth to ToMonth of Session (in the
-- order of the financial year, April first).
CREATE OR REPLACE PROCEDURE valbefen.GetSalarySliprecordbymonthly(
  IN BranchId INT, IN Session VARCHAR(20), IN FromMonth VARCHAR(10), IN ToMonth VARCHAR(10), IN lstStaffId JSON)
BEGIN
  SELECT h.StaffId, h.StaffName, h.BranchLogo, h.EmailId, h.AddressLine1, h.MobileNo1, h.BranchName, h.AffiliationNo, h.Designation, h.PFNo, h.UAN, h.PAN FROM salary.SlipHeader h JOIN JSON_TABLE(IFNULL(lstStaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = h.StaffId
   WHERE h.BranchId = BranchId ORDER BY h.StaffId;
  SELECT r.StaffMasterId, r.months, r.GrossSalary, r.TotalDeduction, r.NetSalary, r.Adv, r.Rate, r.Period, r.BasicConsolePay, r.GradePay, r.DA, r.HRA, r.MedicalAll, r.ProvidentFund, r.ESI, r.IncomeTax FROM salary.SalaryRow r JOIN JSON_TABLE(IFNULL(lstStaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = r.StaffMasterId
   WHERE r.BranchId = BranchId AND r.Session = Session
     AND salary.FyPos(r.MonthId) BETWEEN salary.FyPos(FromMonth) AND salary.FyPos(ToMonth)
   ORDER BY r.StaffMasterId, salary.FyPos(r.MonthId);
END //

-- Slips of the staff in lstStaffId for every month of Session.
CREATE OR REPLACE PROCEDURE valbefen.GetSalarySliprecordbyyearly(IN BranchId INT, IN Session VARCHAR(20), IN lstStaffId JSON)
BEGIN
  SELECT h.StaffId, h.StaffName, h.BranchLogo, h.EmailId, h.AddressLine1, h.MobileNo1, h.BranchName, h.AffiliationNo, h.Designation, h.PFNo, h.UAN, h.PAN FROM salary.SlipHeader h JOIN JSON_TABLE(IFNULL(lstStaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = h.StaffId
   WHERE h.BranchId = BranchId ORDER BY h.StaffId;
  SELECT r.StaffMasterId, r.months, r.GrossSalary, r.TotalDeduction, r.NetSalary, r.Adv, r.Rate, r.Period, r.BasicConsolePay, r.GradePay, r.DA, r.HRA, r.MedicalAll, r.ProvidentFund, r.ESI, r.IncomeTax FROM salary.SalaryRow r JOIN JSON_TABLE(IFNULL(lstStaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = r.StaffMasterId
   WHERE r.BranchId = BranchId AND r.Session = Session
   ORDER BY r.StaffMasterId, salary.FyPos(r.MonthId);
END //

-- Every staff member's salary rows of the months FromMonth to ToMonth of Session, for a sheet.
CREATE OR REPLACE PROCEDURE valbefen.GetSalarySliprecordbyMonthlyForExcel(
  IN BranchId INT, IN FromMonth VARCHAR(10), IN ToMonth VARCHAR(10), IN Session VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT r.StaffMasterId, r.months, r.GrossSalary, r.TotalDeduction, r.NetSalary, r.Adv, r.Rate, r.Period, r.BasicConsolePay, r.GradePay, r.DA, r.HRA, r.MedicalAll, r.ProvidentFund, r.ESI, r.IncomeTax, r.PAN, r.UAN, r.StaffName FROM salary.SalaryRow r
   WHERE r.BranchId = BranchId AND r.Session = Session
     AND salary.FyPos(r.MonthId) BETWEEN salary.FyPos(FromMonth) AND salary.FyPos(ToMonth)
   ORDER BY r.StaffName, salary.FyPos(r.MonthId);
END //

-- Every staff member's salary rows of Session, for a sheet.
CREATE OR REPLACE PROCEDURE valbefen.GetSalarySliprecordbyyearlyForExcel(IN BranchId INT, IN Session VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT r.StaffMasterId, r.months, r.GrossSalary, r.TotalDeduction, r.NetSalary, r.Adv, r.Rate, r.Period, r.BasicConsolePay, r.GradePay, r.DA, r.HRA, r.MedicalAll, r.ProvidentFund, r.ESI, r.IncomeTax, r.PAN, r.UAN, r.StaffName FROM salary.SalaryRow r
   WHERE r.BranchId = BranchId AND r.Session = Session
   ORDER BY r.StaffName, salary.FyPos(r.MonthId);
END //

-- The model salary sheet of MonthId of Session, with last month's DA and PF beside.
CREATE OR REPLACE PROCEDURE salary.ModelSalaryReport(IN BranchId INT, IN MonthId INT, IN Session VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT m.Id, m.BranchId, m.StaffId, m.PFNo AS PFNO, m.UAN, m.PAN, IFNULL(m.NameOfEmployee, s.StaffName) AS NameofEmployee,
         dg.DesignationName AS Designation, IFNULL(m.EmpId, 0) AS EmpId, m.Rate, m.Period, m.BasicPay AS BasicConsolePay, m.GradePay,
         m.DA, IFNULL(p.DA, 0) AS OLDDA, m.HRA, m.MedicalAll, m.IncomeTax, m.NetSalary, s.StaffType, m.CoronaFund AS ContToCoronaFund,
         m.GrossSalary, m.ESI, ROUND(IFNULL(p.ProvidentFund, 0)) AS OldPF, m.TotalDeduction AS Total
    FROM salary.ModelStaffSalary m
    JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
    LEFT JOIN salary.ModelStaffSalary p ON p.BranchId = m.BranchId AND p.Session = m.Session AND p.StaffId = m.StaffId
          AND p.MonthId = IF(m.MonthId = 1, 12, m.MonthId - 1)
   WHERE m.BranchId = BranchId AND m.MonthId = MonthId AND m.Session = Session
   ORDER BY m.Id;
END //

-- Form 16 of the staff in StaffId ([{StaffId}]) for Session: the year's pay and the tax on it.
CREATE OR REPLACE PROCEDURE dbo.GetForm16Details(IN BranchId INT, IN Session VARCHAR(20), IN StaffId JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT y.*, LEAST(50000, y.Gross_Salary) AS Standard_Deduction, GREATEST(y.Gross_Salary - 50000, 0) AS Balance,
         ROUND(salary.SlabTax(GREATEST(y.Gross_Salary - 50000, 0))) AS Total_Payable_Tax,
         ROUND(GREATEST(LEAST(GREATEST(y.Gross_Salary - 50000, 0), 500000) - 250000, 0) * 0.05) AS FivePerTax,
         ROUND(GREATEST(LEAST(GREATEST(y.Gross_Salary - 50000, 0), 1000000) - 500000, 0) * 0.20) AS TwentyPerTax,
         ROUND(GREATEST(GREATEST(y.Gross_Salary - 50000, 0) - 1000000, 0) * 0.30) AS ThirtyPerTax
    FROM (SELECT m.StaffId, s.StaffName, IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName, b.AddressLine1, b.AddressLine2,
                 b.AddressLine3, b.AddressLine4, dg.DesignationName, s.PanNo, SUM(m.BasicPay) AS BasicConsolePay, SUM(m.GradePay) AS GradePay,
                 SUM(m.MedicalAll) AS MedicalAll, SUM(m.DA) AS DA, SUM(m.HRA) AS HRA, SUM(m.OtherAllownce) AS Allowance,
                 SUM(m.GrossSalary - m.BasicPay - m.GradePay - m.MedicalAll - m.DA - m.HRA - m.OtherAllownce) AS Spl_Allowanance,
                 SUM(m.GrossSalary) AS Gross_Salary
            FROM salary.ModelStaffSalary m
            JOIN JSON_TABLE(IFNULL(StaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = m.StaffId
            JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId JOIN dbo.BranchMaster b ON b.BranchId = m.BranchId
           WHERE m.BranchId = BranchId AND m.Session = Session
           GROUP BY m.StaffId, s.StaffName, b.DisplayBranchName, b.BranchName, b.AddressLine1, b.AddressLine2, b.AddressLine3,
                    b.AddressLine4, dg.DesignationName, s.PanNo) y
   ORDER BY y.StaffId;
END //

-- Form 11 of the staff in StaffId ([{StaffId}]) of the branch, UAN and PAN from Session's salary.
CREATE OR REPLACE PROCEDURE dbo.GetForm11Details(IN BranchId INT, IN Session VARCHAR(20), IN StaffId JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.PanNo, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, s.FatherName, s.HusbandName,
         s.GenderId AS Gender, s.MobileNo1, s.EmailId,
         (SELECT m.UAN FROM salary.ModelStaffSalary m WHERE m.StaffId = s.StaffMasterId AND m.Session = Session ORDER BY m.Id DESC LIMIT 1) AS UAN,
         (SELECT m.PAN FROM salary.ModelStaffSalary m WHERE m.StaffId = s.StaffMasterId AND m.Session = Session ORDER BY m.Id DESC LIMIT 1) AS PAN,
         s.Qualification
    FROM dbo.StaffMaster s JOIN JSON_TABLE(IFNULL(StaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = s.StaffMasterId
   WHERE s.BranchId = BranchId ORDER BY s.StaffMasterId;
END //

-- Form 3A of the staff in StaffId for the session starting in year Session: the staff, their
-- monthly provident fund split into pension and EPF difference, and the year's totals.
CREATE OR REPLACE PROCEDURE dbo.GetForm3ADetails(IN BranchId INT, IN Session INT, IN StaffId JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT DISTINCT s.StaffMasterId AS StaffId, s.StaffName
    FROM salary.ModelStaffSalary m JOIN JSON_TABLE(IFNULL(StaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = m.StaffId
    JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId
   WHERE m.BranchId = BranchId AND m.Session LIKE CONCAT(Session, '%') ORDER BY s.StaffMasterId;
  SELECT m.StaffId AS Staffmasterid, m.NetSalary, salary.MonthLabel(m.MonthId) AS Months, m.ProvidentFund,
         m.ProvidentFund - IF(m.ProvidentFund > 0, salary.Pension(m.BasicPay, m.DA), 0) AS EpfDifference, IF(m.ProvidentFund > 0, salary.Pension(m.BasicPay, m.DA), 0) AS PensionFund,
         s.StaffName, m.PFNo, s.FatherName, m.NetSalary + m.ProvidentFund AS AddingNetSandPf
    FROM salary.ModelStaffSalary m JOIN JSON_TABLE(IFNULL(StaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = m.StaffId
    JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId
   WHERE m.BranchId = BranchId AND m.Session LIKE CONCAT(Session, '%')
   ORDER BY m.StaffId, salary.FyPos(m.MonthId);
  SELECT m.StaffId, SUM(m.NetSalary) AS TotalNetSalary, SUM(m.ProvidentFund) AS TotalProvidentFund,
         SUM(IF(m.ProvidentFund > 0, salary.Pension(m.BasicPay, m.DA), 0)) AS TotalPensionFund,
         SUM(m.ProvidentFund - IF(m.ProvidentFund > 0, salary.Pension(m.BasicPay, m.DA), 0)) AS TotalEpfDifference
    FROM salary.ModelStaffSalary m JOIN JSON_TABLE(IFNULL(StaffId, '[]'), '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = m.StaffId
   WHERE m.BranchId = BranchId AND m.Session LIKE CONCAT(Session, '%')
   GROUP BY m.StaffId ORDER BY m.StaffId;
END //

-- Form 6A: each staff member's year totals of the session starting in year Session.
CREATE OR REPLACE PROCEDURE dbo.GetForm6ADetails(IN BranchId INT, IN Session INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT m.StaffId AS Staffmasterid, SUM(m.NetSalary) AS NetSalary, SUM(m.ProvidentFund) AS ProvidentFund,
         SUM(m.ProvidentFund - IF(m.ProvidentFund > 0, salary.Pension(m.BasicPay, m.DA), 0)) AS EpfDifference, SUM(IF(m.ProvidentFund > 0, salary.Pension(m.BasicPay, m.DA), 0)) AS PensionFund,
         s.StaffName
    FROM salary.ModelStaffSalary m JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId
   WHERE m.BranchId = BranchId AND m.Session LIKE CONCAT(Session, '%')
   GROUP BY m.StaffId, s.StaffName ORDER BY s.StaffName;
END //

-- StaffId's tax computation for the latest session of their salary: gross pay less the standard
-- deduction, less the 80C investments (declared + provident fund, at most 1.5 lakh), the slab
-- tax with 4% cess, and what remains to be deducted after the income tax already cut.
CREATE OR REPLACE PROCEDURE dbo.GetTaxComputationDetails(IN BranchId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vSession VARCHAR(20) DEFAULT (SELECT m.Session FROM salary.ModelStaffSalary m WHERE m.BranchId = BranchId AND m.StaffId = StaffId ORDER BY m.Id DESC LIMIT 1);
  SET Rcode = IF(vSession IS NULL, 0, 1), Rmessage = IF(vSession IS NULL, 'No salary found', 'Success');
  SELECT z.*, z.IncomeTaxLiability * 0.04 AS Educationcess, z.IncomeTaxLiability * 1.04 AS TotalTaxPayable,
         GREATEST(z.IncomeTaxLiability * 1.04 - z.TaxDeductedLastMonth, 0) AS TaxToBeDeducted,
         ROUND(z.TotalSalary, -1) AS RoundTotalSalary, ROUND(z.IncomeTaxLiability * 1.04, -1) AS RoundNetTax
    FROM (SELECT y.*, salary.SlabTax(y.TotalSalary) AS IncomeTaxLiability
            FROM (SELECT x.*, LEAST(x.TotalInvestment, 150000) AS InvestmentActualBenifit,
                         GREATEST(x.TaxableSalary - LEAST(x.TotalInvestment, 150000), 0) AS TotalSalary
                    FROM (SELECT s.StaffMasterId AS Staffmasterid, s.PanNo, dg.DesignationName, s.StaffName,
                                 DATE_FORMAT(s.JoiningDate, '%d-%m-%Y') AS JoiningDate, SUM(m.BasicPay) AS BasicConsolePay, SUM(m.DA) AS DA,
                                 SUM(m.GradePay) AS GradePay, SUM(m.HRA) AS HRA, SUM(m.MedicalAll) AS MedicalAll, SUM(m.GrossSalary) AS GrossSalary,
                                 GREATEST(SUM(m.GrossSalary) - 50000, 0) AS TaxableSalary, SUM(m.ProvidentFund) AS PF,
                                 SUM(m.ProvidentFund) + IFNULL((SELECT SUM(salary.Amt(d.Declaration1)+salary.Amt(d.Declaration2)+salary.Amt(d.Declaration3)+salary.Amt(d.Declaration4)+salary.Amt(d.Declaration5)+salary.Amt(d.Declaration6)+salary.Amt(d.Declaration7)+salary.Amt(d.Declaration8)+salary.Amt(d.Declaration9)+salary.Amt(d.Declaration10)+salary.Amt(d.Declaration11)+salary.Amt(d.Declaration12)+salary.Amt(d.Declaration13)+salary.Amt(d.Declaration14)+salary.Amt(d.Declaration15)+salary.Amt(d.Declaration16)+salary.Amt(d.Declaration17)+salary.Amt(d.Declaration18)+salary.Amt(d.Declaration19)+salary.Amt(d.Declaration20)+salary.Amt(d.Declaration21)+salary.Amt(d.Declaration22)+salary.Amt(d.Declaration23)+salary.Amt(d.Declaration24)+salary.Amt(d.Declaration25)+salary.Amt(d.Declaration26)+salary.Amt(d.Declaration27)+salary.Amt(d.Declaration28)+salary.Amt(d.Declaration29)) FROM dbo.Section80C c
                                   JOIN dbo.Section80CDeclaration d ON d.Section80CId = c.Id WHERE c.StaffId = s.StaffMasterId AND c.Year = vSession), 0) AS TotalInvestment,
                                 SUM(m.IncomeTax) AS TaxDeductedLastMonth
                            FROM salary.ModelStaffSalary m JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
                           WHERE m.BranchId = BranchId AND m.StaffId = StaffId AND m.Session = vSession
                           GROUP BY s.StaffMasterId, s.PanNo, dg.DesignationName, s.StaffName, s.JoiningDate) x) y) z;
END //

-- Each active staff member of the branch with their standing salary entry (0 where none).
CREATE OR REPLACE PROCEDURE salary.GetsalaryEntryCommon(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.BranchId, s.StaffMasterId AS StaffId, s.StaffName, dg.DesignationName, s.StaffType,
         IFNULL(e.BasicSalary, 0) AS BasicSalary, IFNULL(e.HMAll, 0) AS HMAll, IFNULL(e.BoardingAll, 0) AS BoardingAll,
         IFNULL(e.TDSPerMonth, 0) AS TDSPerMonth, IFNULL(e.TotalAdvance, 0) AS TotalAdvance, IFNULL(e.AdvancePerMonth, 0) AS AdvancePerMonth,
         IFNULL(e.TotalSecurity, 0) AS TotalSecurity, IFNULL(e.SecurityPerMonth, 0) AS SecurityPerMonth,
         IFNULL(e.OtherAllowance1, 0) AS txtOtherAllowance1, IFNULL(e.OtherAllowance2, 0) AS txtOtherAllowance2,
         IFNULL(e.OtherDeduction1, 0) AS txtOtherdeduction1, IFNULL(e.OtherDeduction2, 0) AS txtOtherdeduction2
    FROM dbo.StaffMaster s LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId LEFT JOIN salary.StaffSalaryEntry e ON e.StaffId = s.StaffMasterId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 ORDER BY s.StaffName;
END //

-- The salary sheet of MonthId (latest session that has it) for the staff of StaffType (''/ALL any)
-- and EmployeeStatus.
CREATE OR REPLACE PROCEDURE salary.StaffSalaryReportCommon(
  IN BranchId INT, IN MonthId INT, IN StaffType VARCHAR(50), IN EmployeeStatus INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT m.StaffId, s.StaffName, dg.DesignationName, s.StaffType, m.Session, salary.MonthLabel(m.MonthId) AS MonthName,
         m.Rate, m.Period, m.LOP, m.BasicPay, m.GradePay, m.DA, m.HRA, m.MedicalAll, m.OtherAllownce, m.GrossSalary,
         m.ProvidentFund, m.ESI, m.Advance, m.IncomeTax, m.CoronaFund, m.TotalDeduction, m.NetSalary, m.Remarks
    FROM salary.ModelStaffSalary m JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
   WHERE m.BranchId = BranchId AND m.MonthId = MonthId AND s.IsActive = IFNULL(EmployeeStatus, 1)
     AND (IFNULL(StaffType, '') IN ('', 'ALL') OR s.StaffType = StaffType)
     AND m.Session = (SELECT MAX(x.Session) FROM salary.ModelStaffSalary x WHERE x.BranchId = BranchId AND x.MonthId = MonthId)
   ORDER BY s.StaffName;
END //

-- The EPF return of MonthId: wages and the EPF / EPS shares of each member.
CREATE OR REPLACE PROCEDURE salary.EPFReportExcel(
  IN BranchId INT, IN MonthId INT, IN StaffType VARCHAR(50), IN EmployeeStatus INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT m.UAN, IFNULL(m.NameOfEmployee, s.StaffName) AS MemberName, m.GrossSalary AS GrossWages,
         m.BasicPay + m.DA AS EPFWages, LEAST(m.BasicPay + m.DA, 15000) AS EPSWages, LEAST(m.BasicPay + m.DA, 15000) AS EDLIWages,
         m.ProvidentFund AS EPFContribution, salary.Pension(m.BasicPay, m.DA) AS EPSContribution,
         m.ProvidentFund - salary.Pension(m.BasicPay, m.DA) AS EPFEPSDifference, m.LOP AS NCPDays
    FROM salary.ModelStaffSalary m JOIN dbo.StaffMaster s ON s.StaffMasterId = m.StaffId
   WHERE m.BranchId = BranchId AND m.MonthId = MonthId AND s.IsActive = IFNULL(EmployeeStatus, 1) AND m.ProvidentFund > 0
     AND (IFNULL(StaffType, '') IN ('', 'ALL') OR s.StaffType = StaffType)
     AND m.Session = (SELECT MAX(x.Session) FROM salary.ModelStaffSalary x WHERE x.BranchId = BranchId AND x.MonthId = MonthId)
   ORDER BY s.StaffName;
END //

-- The staff of the branch (StaffType, EmployeeStatus) to pick slips for.
CREATE OR REPLACE PROCEDURE salary.StaffSalarySlipStaff(
  IN BranchId INT, IN StaffType VARCHAR(50), IN EmployeeStatus INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StaffMasterId AS StaffId, s.StaffName, dg.DesignationName, s.StaffType, s.MobileNo1
    FROM dbo.StaffMaster s LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = s.DesignationId
   WHERE s.BranchId = BranchId AND s.IsActive = IFNULL(EmployeeStatus, 1)
     AND (IFNULL(StaffType, '') IN ('', 'ALL') OR s.StaffType = StaffType)
   ORDER BY s.StaffName;
END //

-- The students of ClassId/SectionId of the branch, each with whether the optional fee FeeId
-- is assigned to them for MonthId.
CREATE OR REPLACE PROCEDURE valbefen.GetAssignOptionFeeStudentList(
  IN BranchId INT, IN MonthId INT, IN ClassId INT, IN SectionId INT, IN FeeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.ClassId, s.SectionId,
         IF(EXISTS (SELECT 1 FROM fee.StudentOptionalFee o WHERE o.StudentId = s.StudentMasterId AND o.FeeId = FeeId
                     AND o.MonthValue = MonthId AND o.BranchId = BranchId AND o.IsActive = 1), 1, 0) AS IsAssigned
    FROM dbo.StudentMaster s
   WHERE s.BranchId = BranchId AND s.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId) AND s.IsActive = 1
   ORDER BY s.StudentName;
END //

-- Action: SAVE records a contract renewal of StaffId, GET lists the branch's renewals (of
-- StaffId and Session when given) with the staff, branch and the salary in words.
CREATE OR REPLACE PROCEDURE dbo.GetUpdateSaveContractRenewal(
  IN Action VARCHAR(20), IN BranchId INT, IN IpAdress VARCHAR(50), IN StaffId INT, IN Session VARCHAR(20), IN CreatedBy INT,
  IN Salary VARCHAR(50), IN Post VARCHAR(200), IN Address VARCHAR(500), IN FromDate DATE, IN ToDate DATE, IN ReportDate DATE,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT NULL;
  IF Action = 'SAVE' AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action = 'SAVE' AND (FromDate IS NULL OR ToDate IS NULL OR ToDate < FromDate) THEN
    SET Rcode = 0, Rmessage = 'The contract must end after it starts';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.StaffContractRenewal (BranchId, StaffId, Session, FromDate, ToDate, ReportDate, SalaryAllot, Post, Address, CreatedBy, IpAdress)
    VALUES (BranchId, StaffId, Session, FromDate, ToDate, ReportDate, salary.Amt(Salary), Post, Address, CreatedBy, IpAdress);
    SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Contract renewal saved successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT r.renewalid, r.StaffId, DATE_FORMAT(r.FromDate, '%d-%m-%Y') AS FromDate, DATE_FORMAT(r.ToDate, '%d-%m-%Y') AS ToDate,
         DATE_FORMAT(r.ReportDate, '%d-%m-%Y') AS ReportDate, r.SalaryAllot, r.Post, r.Address AS address, r.Session AS session,
         s.StaffName, b.BranchName, s.AddressLine1, s.MobileNo1, s.EmailId, s.FatherName,
         dbo.NumberToWords(FLOOR(r.SalaryAllot)) AS salaryinword, s.HusbandName, IFNULL(s.GenderId, 0) AS Gender
    FROM dbo.StaffContractRenewal r JOIN dbo.StaffMaster s ON s.StaffMasterId = r.StaffId JOIN dbo.BranchMaster b ON b.BranchId = r.BranchId
   WHERE (Action = 'SAVE' AND r.renewalid = vId)
      OR (Action = 'GET' AND r.BranchId = BranchId AND (IFNULL(StaffId, 0) = 0 OR r.StaffId = StaffId)
          AND (IFNULL(Session, '') = '' OR r.Session = Session))
   ORDER BY r.renewalid;
END //

-- Action: SAVEUPDATE saves StaffId's HRAMaster declaration of Year (one a year; a second save
-- changes it), GET lists StaffId's declarations (of Year when given).
CREATE OR REPLACE PROCEDURE dbo.SaveHRA(
  IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT, IN Year VARCHAR(20),
  IN LivingArea VARCHAR(500),
  IN MonthlyRent VARCHAR(500),
  IN Address VARCHAR(500),
  IN OwnerName VARCHAR(500),
  IN OwnerAddress VARCHAR(500),
  IN FromDate VARCHAR(500),
  IN ToDate VARCHAR(500),
  IN OwnerPan VARCHAR(500),
  IN OwnerPanCard VARCHAR(500),
  IN RentReciept VARCHAR(500),
  IN HRACopy VARCHAR(500),
  IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVEUPDATE' AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action = 'SAVEUPDATE' AND IFNULL(Year, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Year is required';
  ELSEIF Action = 'SAVEUPDATE' THEN
    UPDATE dbo.HRAMaster x SET x.LivingArea = LivingArea, x.MonthlyRent = MonthlyRent, x.Address = Address, x.OwnerName = OwnerName, x.OwnerAddress = OwnerAddress, x.FromDate = FromDate, x.ToDate = ToDate, x.OwnerPanNo = OwnerPan, x.OwnerPanCard = OwnerPanCard, x.RentReceipt = RentReciept, x.HRAAgreementCopy = HRACopy, x.UpdatedOn = NOW()
     WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.HRAMaster x WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year) THEN
      INSERT INTO dbo.HRAMaster (BranchId, StaffId, Year, LivingArea, MonthlyRent, Address, OwnerName, OwnerAddress, FromDate, ToDate, OwnerPanNo, OwnerPanCard, RentReceipt, HRAAgreementCopy, CreatedBy)
      VALUES (BranchId, StaffId, Year, LivingArea, MonthlyRent, Address, OwnerName, OwnerAddress, FromDate, ToDate, OwnerPan, OwnerPanCard, RentReciept, HRACopy, CreatedBy);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    ELSE
      SET Rcode = 1, Rmessage = 'Updated successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT x.HRAMasterId, x.StaffId, x.Year AS year, x.LivingArea, x.MonthlyRent, x.Address, x.OwnerName, x.OwnerAddress, x.FromDate, x.ToDate, x.OwnerPanNo, x.OwnerPanCard, x.RentReceipt, x.HRAAgreementCopy
    FROM dbo.HRAMaster x
   WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND (IFNULL(Year, '') = '' OR x.Year = Year)
   ORDER BY x.Year;
END //

-- Action: SAVEUPDATE saves StaffId's Section80E declaration of Year (one a year; a second save
-- changes it), GET lists StaffId's declarations (of Year when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateSection80E(
  IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT, IN Year VARCHAR(20),
  IN CourseType VARCHAR(500),
  IN InstitutionName VARCHAR(500),
  IN CourseName VARCHAR(500),
  IN LoanAmount VARCHAR(500),
  IN InterestPaid VARCHAR(500),
  IN LoanDate VARCHAR(500),
  IN UploadProof VARCHAR(500),
  IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVEUPDATE' AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action = 'SAVEUPDATE' AND IFNULL(Year, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Year is required';
  ELSEIF Action = 'SAVEUPDATE' THEN
    UPDATE dbo.Section80E x SET x.CourseType = CourseType, x.InstituteName = InstitutionName, x.CourseName = CourseName, x.LoanAmount = LoanAmount, x.InterestPaid = InterestPaid, x.LoanDate = LoanDate, x.UploadProofFile80E = UploadProof, x.UpdatedOn = NOW()
     WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.Section80E x WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year) THEN
      INSERT INTO dbo.Section80E (BranchId, StaffId, Year, CourseType, InstituteName, CourseName, LoanAmount, InterestPaid, LoanDate, UploadProofFile80E, CreatedBy)
      VALUES (BranchId, StaffId, Year, CourseType, InstitutionName, CourseName, LoanAmount, InterestPaid, LoanDate, UploadProof, CreatedBy);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    ELSE
      SET Rcode = 1, Rmessage = 'Updated successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT x.Id, x.StaffId, x.Year AS year, x.CourseType, x.InstituteName, x.CourseName, x.LoanAmount, x.InterestPaid, x.LoanDate, x.UploadProofFile80E
    FROM dbo.Section80E x
   WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND (IFNULL(Year, '') = '' OR x.Year = Year)
   ORDER BY x.Year;
END //

-- Action: SAVEUPDATE saves StaffId's Section80EE declaration of Year (one a year; a second save
-- changes it), GET lists StaffId's declarations (of Year when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateSection80EE(
  IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT, IN Year VARCHAR(20),
  IN PropertyAddress VARCHAR(500),
  IN PropertyValue VARCHAR(500),
  IN LoanAmount VARCHAR(500),
  IN LoanCategory VARCHAR(500),
  IN LanderName VARCHAR(500),
  IN LenderAddress VARCHAR(500),
  IN LenderPan VARCHAR(500),
  IN OtherProperty VARCHAR(500),
  IN InterestAmount VARCHAR(500),
  IN LoanSanctionDate VARCHAR(500),
  IN UploadProof VARCHAR(500),
  IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVEUPDATE' AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action = 'SAVEUPDATE' AND IFNULL(Year, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Year is required';
  ELSEIF Action = 'SAVEUPDATE' THEN
    UPDATE dbo.Section80EE x SET x.PropertyAddress = PropertyAddress, x.PropertyValue = PropertyValue, x.LoanAmount = LoanAmount, x.LoanProviderCategory = LoanCategory, x.LenderName = LanderName, x.LenderAddress = LenderAddress, x.LenderPan = LenderPan, x.OtherProperty = OtherProperty, x.InterestAmount = InterestAmount, x.LoanSanctionedDate = LoanSanctionDate, x.UploadProofFile80EE = UploadProof, x.UpdatedOn = NOW()
     WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.Section80EE x WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year) THEN
      INSERT INTO dbo.Section80EE (BranchId, StaffId, Year, PropertyAddress, PropertyValue, LoanAmount, LoanProviderCategory, LenderName, LenderAddress, LenderPan, OtherProperty, InterestAmount, LoanSanctionedDate, UploadProofFile80EE, CreatedBy)
      VALUES (BranchId, StaffId, Year, PropertyAddress, PropertyValue, LoanAmount, LoanCategory, LanderName, LenderAddress, LenderPan, OtherProperty, InterestAmount, LoanSanctionDate, UploadProof, CreatedBy);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    ELSE
      SET Rcode = 1, Rmessage = 'Updated successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT x.Id, x.StaffId, x.Year AS year, x.PropertyAddress, x.PropertyValue, x.LoanAmount, x.LoanProviderCategory, x.LenderName, x.LenderAddress, x.LenderPan, x.OtherProperty, x.InterestAmount, x.LoanSanctionedDate, x.UploadProofFile80EE
    FROM dbo.Section80EE x
   WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND (IFNULL(Year, '') = '' OR x.Year = Year)
   ORDER BY x.Year;
END //

-- Action: SAVEUPDATE saves StaffId's Section24b declaration of Year (one a year; a second save
-- changes it), GET lists StaffId's declarations (of Year when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateSection24b(
  IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT, IN Year VARCHAR(20),
  IN LoanAmount VARCHAR(500),
  IN LoanCategory VARCHAR(500),
  IN PossesionTaken VARCHAR(500),
  IN PropertyAddress VARCHAR(500),
  IN LoanAvailedDate VARCHAR(500),
  IN PossessionDate VARCHAR(500),
  IN LanderName VARCHAR(500),
  IN LenderAddress VARCHAR(500),
  IN LenderPan VARCHAR(500),
  IN LoanPurpose VARCHAR(500),
  IN InterestHBLoan VARCHAR(500),
  IN UploadProof VARCHAR(500),
  IN PropertyStatus VARCHAR(500),
  IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVEUPDATE' AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action = 'SAVEUPDATE' AND IFNULL(Year, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Year is required';
  ELSEIF Action = 'SAVEUPDATE' THEN
    UPDATE dbo.Section24b x SET x.LoanAmount = LoanAmount, x.LoanProviderCategory = LoanCategory, x.PossessionTaken = PossesionTaken, x.PropertyAddress = PropertyAddress, x.LoanAvailedDate = LoanAvailedDate, x.PossessionDate = PossessionDate, x.LenderName = LanderName, x.LenderAddress = LenderAddress, x.LenderPan = LenderPan, x.LoanPurpose = LoanPurpose, x.HBLoanInterest = InterestHBLoan, x.UploadProofFile24b = UploadProof, x.PropertyStatus = PropertyStatus, x.UpdatedOn = NOW()
     WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.Section24b x WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year) THEN
      INSERT INTO dbo.Section24b (BranchId, StaffId, Year, LoanAmount, LoanProviderCategory, PossessionTaken, PropertyAddress, LoanAvailedDate, PossessionDate, LenderName, LenderAddress, LenderPan, LoanPurpose, HBLoanInterest, UploadProofFile24b, PropertyStatus, CreatedBy)
      VALUES (BranchId, StaffId, Year, LoanAmount, LoanCategory, PossesionTaken, PropertyAddress, LoanAvailedDate, PossessionDate, LanderName, LenderAddress, LenderPan, LoanPurpose, InterestHBLoan, UploadProof, PropertyStatus, CreatedBy);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    ELSE
      SET Rcode = 1, Rmessage = 'Updated successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT x.Id, x.StaffId, x.Year AS Year, x.LoanAmount, x.LoanProviderCategory, x.PossessionTaken, x.PropertyAddress, x.LoanAvailedDate, x.PossessionDate, x.LenderName, x.LenderAddress, x.LenderPan, x.LoanPurpose, x.HBLoanInterest, x.UploadProofFile24b, x.PropertyStatus
    FROM dbo.Section24b x
   WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND (IFNULL(Year, '') = '' OR x.Year = Year)
   ORDER BY x.Year;
END //

-- Action: SAVEUPDATE saves StaffId's Section80TTA declaration of Year (one a year; a second save
-- changes it), GET lists StaffId's declarations (of Year when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateSection80TTA(
  IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT, IN Year VARCHAR(20),
  IN TDSDeductOnOtherInc VARCHAR(500),
  IN SavingACInterest VARCHAR(500),
  IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVEUPDATE' AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action = 'SAVEUPDATE' AND IFNULL(Year, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Year is required';
  ELSEIF Action = 'SAVEUPDATE' THEN
    UPDATE dbo.Section80TTA x SET x.TDSDeductOnOtherInc = TDSDeductOnOtherInc, x.SavingACInterest = SavingACInterest, x.UpdatedOn = NOW()
     WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.Section80TTA x WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year) THEN
      INSERT INTO dbo.Section80TTA (BranchId, StaffId, Year, TDSDeductOnOtherInc, SavingACInterest, CreatedBy)
      VALUES (BranchId, StaffId, Year, TDSDeductOnOtherInc, SavingACInterest, CreatedBy);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    ELSE
      SET Rcode = 1, Rmessage = 'Updated successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT x.Id, x.StaffId, x.Year AS year, x.TDSDeductOnOtherInc, x.SavingACInterest
    FROM dbo.Section80TTA x
   WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND (IFNULL(Year, '') = '' OR x.Year = Year)
   ORDER BY x.Year;
END //

-- Action: SAVEUPDATE saves StaffId's ChildrenLTA declaration of Year (one a year; a second save
-- changes it), GET lists StaffId's declarations (of Year when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateChildrenLTA(
  IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT, IN Year VARCHAR(20),
  IN NoOfSchool INT,
  IN LTADeclaration VARCHAR(500),
  IN LTAProof VARCHAR(500),
  IN ProofFile VARCHAR(500),
  IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVEUPDATE' AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action = 'SAVEUPDATE' AND IFNULL(Year, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Year is required';
  ELSEIF Action = 'SAVEUPDATE' THEN
    UPDATE dbo.ChildrenLTA x SET x.NoOfSchool = NoOfSchool, x.LTADeclaration = LTADeclaration, x.LTAProof = LTAProof, x.ProofFile = ProofFile, x.UpdatedOn = NOW()
     WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.ChildrenLTA x WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year) THEN
      INSERT INTO dbo.ChildrenLTA (BranchId, StaffId, Year, NoOfSchool, LTADeclaration, LTAProof, ProofFile, CreatedBy)
      VALUES (BranchId, StaffId, Year, NoOfSchool, LTADeclaration, LTAProof, ProofFile, CreatedBy);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    ELSE
      SET Rcode = 1, Rmessage = 'Updated successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT x.Id, x.StaffId, x.Year AS year, x.NoOfSchool, x.LTADeclaration, x.LTAProof, x.ProofFile
    FROM dbo.ChildrenLTA x
   WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND (IFNULL(Year, '') = '' OR x.Year = Year)
   ORDER BY x.Year;
END //

-- Action: SAVEUPDATE saves StaffId's Section10 declaration of Year (one a year; a second save
-- changes it), GET lists StaffId's declarations (of Year when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateSection10(
  IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT, IN Year VARCHAR(20),
  IN EarnedLeave VARCHAR(500),
  IN Gratuity VARCHAR(500),
  IN LessAllowance VARCHAR(500),
  IN Other VARCHAR(500),
  IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVEUPDATE' AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action = 'SAVEUPDATE' AND IFNULL(Year, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Year is required';
  ELSEIF Action = 'SAVEUPDATE' THEN
    UPDATE dbo.Section10 x SET x.EarnedLeave = EarnedLeave, x.Gratuity = Gratuity, x.LessAllowance = LessAllowance, x.Other = Other, x.UpdatedOn = NOW()
     WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.Section10 x WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year) THEN
      INSERT INTO dbo.Section10 (BranchId, StaffId, Year, EarnedLeave, Gratuity, LessAllowance, Other, CreatedBy)
      VALUES (BranchId, StaffId, Year, EarnedLeave, Gratuity, LessAllowance, Other, CreatedBy);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    ELSE
      SET Rcode = 1, Rmessage = 'Updated successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT x.Id, x.StaffId, x.Year AS year, x.EarnedLeave, x.Gratuity, x.LessAllowance, x.Other
    FROM dbo.Section10 x
   WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND (IFNULL(Year, '') = '' OR x.Year = Year)
   ORDER BY x.Year;
END //

-- Action: SAVEUPDATE saves StaffId's OtherIncome declaration of Year (one a year; a second save
-- changes it), GET lists StaffId's declarations (of Year when given).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateOtherIncome(
  IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT, IN Year VARCHAR(20),
  IN IncomeFromCBSE VARCHAR(500),
  IN SavingACInterest VARCHAR(500),
  IN FDRInterest VARCHAR(500),
  IN Other VARCHAR(500),
  IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVEUPDATE' AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action = 'SAVEUPDATE' AND IFNULL(Year, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Year is required';
  ELSEIF Action = 'SAVEUPDATE' THEN
    UPDATE dbo.OtherIncome x SET x.IncomeFromCBSE = IncomeFromCBSE, x.SavingACInterest = SavingACInterest, x.FDRInterest = FDRInterest, x.Other = Other, x.UpdatedOn = NOW()
     WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.OtherIncome x WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND x.Year = Year) THEN
      INSERT INTO dbo.OtherIncome (BranchId, StaffId, Year, IncomeFromCBSE, SavingACInterest, FDRInterest, Other, CreatedBy)
      VALUES (BranchId, StaffId, Year, IncomeFromCBSE, SavingACInterest, FDRInterest, Other, CreatedBy);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    ELSE
      SET Rcode = 1, Rmessage = 'Updated successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT x.Id, x.StaffId, x.Year AS year, x.IncomeFromCBSE, x.SavingACInterest, x.FDRInterest, x.Other
    FROM dbo.OtherIncome x
   WHERE x.BranchId = BranchId AND x.StaffId = StaffId AND (IFNULL(Year, '') = '' OR x.Year = Year)
   ORDER BY x.Year;
END //

-- Action: SAVEUPDATE saves StaffId's 80C investments of Year: the amounts declared (Declaration,
-- [{DeclarationId, Declaration1..29}]), the amounts proved (Proof) and the proof files
-- (UploadFile80C), replacing what the year had; GET lists them.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateSection80C(
  IN Action VARCHAR(20), IN BranchId INT, IN StaffId INT, IN Year VARCHAR(20), IN Declaration JSON, IN Proof JSON,
  IN UploadFile80C JSON, IN CreatedBy VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT NULL;
  IF Action = 'SAVEUPDATE' AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action = 'SAVEUPDATE' AND IFNULL(Year, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Year is required';
  ELSEIF Action = 'SAVEUPDATE' THEN
    SET vId = (SELECT c.Id FROM dbo.Section80C c WHERE c.BranchId = BranchId AND c.StaffId = StaffId AND c.Year = Year);
    IF vId IS NULL THEN
      INSERT INTO dbo.Section80C (BranchId, StaffId, Year, CreatedBy) VALUES (BranchId, StaffId, Year, CreatedBy);
      SET vId = LAST_INSERT_ID();
    ELSE
      UPDATE dbo.Section80C c SET c.UpdatedOn = NOW() WHERE c.Id = vId;
    END IF;
    DELETE d FROM dbo.Section80CDeclaration d WHERE d.Section80CId = vId;
    INSERT INTO dbo.Section80CDeclaration (Section80CId, Declaration1, Declaration2, Declaration3, Declaration4, Declaration5, Declaration6, Declaration7, Declaration8, Declaration9, Declaration10, Declaration11, Declaration12, Declaration13, Declaration14, Declaration15, Declaration16, Declaration17, Declaration18, Declaration19, Declaration20, Declaration21, Declaration22, Declaration23, Declaration24, Declaration25, Declaration26, Declaration27, Declaration28, Declaration29)
    SELECT vId, j.Declaration1, j.Declaration2, j.Declaration3, j.Declaration4, j.Declaration5, j.Declaration6, j.Declaration7, j.Declaration8, j.Declaration9, j.Declaration10, j.Declaration11, j.Declaration12, j.Declaration13, j.Declaration14, j.Declaration15, j.Declaration16, j.Declaration17, j.Declaration18, j.Declaration19, j.Declaration20, j.Declaration21, j.Declaration22, j.Declaration23, j.Declaration24, j.Declaration25, j.Declaration26, j.Declaration27, j.Declaration28, j.Declaration29 FROM JSON_TABLE(Declaration, '$[0]' COLUMNS (Declaration1 VARCHAR(500) PATH '$.Declaration1', Declaration2 VARCHAR(500) PATH '$.Declaration2', Declaration3 VARCHAR(500) PATH '$.Declaration3', Declaration4 VARCHAR(500) PATH '$.Declaration4', Declaration5 VARCHAR(500) PATH '$.Declaration5', Declaration6 VARCHAR(500) PATH '$.Declaration6', Declaration7 VARCHAR(500) PATH '$.Declaration7', Declaration8 VARCHAR(500) PATH '$.Declaration8', Declaration9 VARCHAR(500) PATH '$.Declaration9', Declaration10 VARCHAR(500) PATH '$.Declaration10', Declaration11 VARCHAR(500) PATH '$.Declaration11', Declaration12 VARCHAR(500) PATH '$.Declaration12', Declaration13 VARCHAR(500) PATH '$.Declaration13', Declaration14 VARCHAR(500) PATH '$.Declaration14', Declaration15 VARCHAR(500) PATH '$.Declaration15', Declaration16 VARCHAR(500) PATH '$.Declaration16', Declaration17 VARCHAR(500) PATH '$.Declaration17', Declaration18 VARCHAR(500) PATH '$.Declaration18', Declaration19 VARCHAR(500) PATH '$.Declaration19', Declaration20 VARCHAR(500) PATH '$.Declaration20', Declaration21 VARCHAR(500) PATH '$.Declaration21', Declaration22 VARCHAR(500) PATH '$.Declaration22', Declaration23 VARCHAR(500) PATH '$.Declaration23', Declaration24 VARCHAR(500) PATH '$.Declaration24', Declaration25 VARCHAR(500) PATH '$.Declaration25', Declaration26 VARCHAR(500) PATH '$.Declaration26', Declaration27 VARCHAR(500) PATH '$.Declaration27', Declaration28 VARCHAR(500) PATH '$.Declaration28', Declaration29 VARCHAR(500) PATH '$.Declaration29')) j;
    DELETE d FROM dbo.Section80CProof d WHERE d.Section80CId = vId;
    INSERT INTO dbo.Section80CProof (Section80CId, Proof1, Proof2, Proof3, Proof4, Proof5, Proof6, Proof7, Proof8, Proof9, Proof10, Proof11, Proof12, Proof13, Proof14, Proof15, Proof16, Proof17, Proof18, Proof19, Proof20, Proof21, Proof22, Proof23, Proof24, Proof25, Proof26, Proof27, Proof28, Proof29)
    SELECT vId, j.Proof1, j.Proof2, j.Proof3, j.Proof4, j.Proof5, j.Proof6, j.Proof7, j.Proof8, j.Proof9, j.Proof10, j.Proof11, j.Proof12, j.Proof13, j.Proof14, j.Proof15, j.Proof16, j.Proof17, j.Proof18, j.Proof19, j.Proof20, j.Proof21, j.Proof22, j.Proof23, j.Proof24, j.Proof25, j.Proof26, j.Proof27, j.Proof28, j.Proof29 FROM JSON_TABLE(Proof, '$[0]' COLUMNS (Proof1 VARCHAR(500) PATH '$.Proof1', Proof2 VARCHAR(500) PATH '$.Proof2', Proof3 VARCHAR(500) PATH '$.Proof3', Proof4 VARCHAR(500) PATH '$.Proof4', Proof5 VARCHAR(500) PATH '$.Proof5', Proof6 VARCHAR(500) PATH '$.Proof6', Proof7 VARCHAR(500) PATH '$.Proof7', Proof8 VARCHAR(500) PATH '$.Proof8', Proof9 VARCHAR(500) PATH '$.Proof9', Proof10 VARCHAR(500) PATH '$.Proof10', Proof11 VARCHAR(500) PATH '$.Proof11', Proof12 VARCHAR(500) PATH '$.Proof12', Proof13 VARCHAR(500) PATH '$.Proof13', Proof14 VARCHAR(500) PATH '$.Proof14', Proof15 VARCHAR(500) PATH '$.Proof15', Proof16 VARCHAR(500) PATH '$.Proof16', Proof17 VARCHAR(500) PATH '$.Proof17', Proof18 VARCHAR(500) PATH '$.Proof18', Proof19 VARCHAR(500) PATH '$.Proof19', Proof20 VARCHAR(500) PATH '$.Proof20', Proof21 VARCHAR(500) PATH '$.Proof21', Proof22 VARCHAR(500) PATH '$.Proof22', Proof23 VARCHAR(500) PATH '$.Proof23', Proof24 VARCHAR(500) PATH '$.Proof24', Proof25 VARCHAR(500) PATH '$.Proof25', Proof26 VARCHAR(500) PATH '$.Proof26', Proof27 VARCHAR(500) PATH '$.Proof27', Proof28 VARCHAR(500) PATH '$.Proof28', Proof29 VARCHAR(500) PATH '$.Proof29')) j;
    DELETE d FROM dbo.Section80CUpload d WHERE d.Section80CId = vId;
    INSERT INTO dbo.Section80CUpload (Section80CId, UploadFile80C1, UploadFile80C2, UploadFile80C3, UploadFile80C4, UploadFile80C5, UploadFile80C6, UploadFile80C7, UploadFile80C8, UploadFile80C9, UploadFile80C10, UploadFile80C11, UploadFile80C12, UploadFile80C13, UploadFile80C14, UploadFile80C15, UploadFile80C16, UploadFile80C17, UploadFile80C18, UploadFile80C19, UploadFile80C20, UploadFile80C21, UploadFile80C22, UploadFile80C23, UploadFile80C24, UploadFile80C25, UploadFile80C26, UploadFile80C27, UploadFile80C28, UploadFile80C29)
    SELECT vId, j.UploadFile80C1, j.UploadFile80C2, j.UploadFile80C3, j.UploadFile80C4, j.UploadFile80C5, j.UploadFile80C6, j.UploadFile80C7, j.UploadFile80C8, j.UploadFile80C9, j.UploadFile80C10, j.UploadFile80C11, j.UploadFile80C12, j.UploadFile80C13, j.UploadFile80C14, j.UploadFile80C15, j.UploadFile80C16, j.UploadFile80C17, j.UploadFile80C18, j.UploadFile80C19, j.UploadFile80C20, j.UploadFile80C21, j.UploadFile80C22, j.UploadFile80C23, j.UploadFile80C24, j.UploadFile80C25, j.UploadFile80C26, j.UploadFile80C27, j.UploadFile80C28, j.UploadFile80C29 FROM JSON_TABLE(UploadFile80C, '$[0]' COLUMNS (UploadFile80C1 VARCHAR(500) PATH '$.UploadFile80C1', UploadFile80C2 VARCHAR(500) PATH '$.UploadFile80C2', UploadFile80C3 VARCHAR(500) PATH '$.UploadFile80C3', UploadFile80C4 VARCHAR(500) PATH '$.UploadFile80C4', UploadFile80C5 VARCHAR(500) PATH '$.UploadFile80C5', UploadFile80C6 VARCHAR(500) PATH '$.UploadFile80C6', UploadFile80C7 VARCHAR(500) PATH '$.UploadFile80C7', UploadFile80C8 VARCHAR(500) PATH '$.UploadFile80C8', UploadFile80C9 VARCHAR(500) PATH '$.UploadFile80C9', UploadFile80C10 VARCHAR(500) PATH '$.UploadFile80C10', UploadFile80C11 VARCHAR(500) PATH '$.UploadFile80C11', UploadFile80C12 VARCHAR(500) PATH '$.UploadFile80C12', UploadFile80C13 VARCHAR(500) PATH '$.UploadFile80C13', UploadFile80C14 VARCHAR(500) PATH '$.UploadFile80C14', UploadFile80C15 VARCHAR(500) PATH '$.UploadFile80C15', UploadFile80C16 VARCHAR(500) PATH '$.UploadFile80C16', UploadFile80C17 VARCHAR(500) PATH '$.UploadFile80C17', UploadFile80C18 VARCHAR(500) PATH '$.UploadFile80C18', UploadFile80C19 VARCHAR(500) PATH '$.UploadFile80C19', UploadFile80C20 VARCHAR(500) PATH '$.UploadFile80C20', UploadFile80C21 VARCHAR(500) PATH '$.UploadFile80C21', UploadFile80C22 VARCHAR(500) PATH '$.UploadFile80C22', UploadFile80C23 VARCHAR(500) PATH '$.UploadFile80C23', UploadFile80C24 VARCHAR(500) PATH '$.UploadFile80C24', UploadFile80C25 VARCHAR(500) PATH '$.UploadFile80C25', UploadFile80C26 VARCHAR(500) PATH '$.UploadFile80C26', UploadFile80C27 VARCHAR(500) PATH '$.UploadFile80C27', UploadFile80C28 VARCHAR(500) PATH '$.UploadFile80C28', UploadFile80C29 VARCHAR(500) PATH '$.UploadFile80C29')) j;
    SET Rcode = 1, Rmessage = 'Saved successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT c.Id, c.StaffId, c.Year AS year, IFNULL(p.ProofId, 0) AS ProofId, IFNULL(u.UploadId, 0) AS UploadId,
         IFNULL(d.DeclarationId, 0) AS DeclarationId, p.Proof1, p.Proof2, p.Proof3, p.Proof4, p.Proof5, p.Proof6, p.Proof7, p.Proof8, p.Proof9, p.Proof10, p.Proof11, p.Proof12, p.Proof13, p.Proof14, p.Proof15, p.Proof16, p.Proof17, p.Proof18, p.Proof19, p.Proof20, p.Proof21, p.Proof22, p.Proof23, p.Proof24, p.Proof25, p.Proof26, p.Proof27, p.Proof28, p.Proof29,
         d.Declaration1, d.Declaration2, d.Declaration3, d.Declaration4, d.Declaration5, d.Declaration6, d.Declaration7, d.Declaration8, d.Declaration9, d.Declaration10, d.Declaration11, d.Declaration12, d.Declaration13, d.Declaration14, d.Declaration15, d.Declaration16, d.Declaration17, d.Declaration18, d.Declaration19, d.Declaration20, d.Declaration21, d.Declaration22, d.Declaration23, d.Declaration24, d.Declaration25, d.Declaration26, d.Declaration27, d.Declaration28, d.Declaration29,
         u.UploadFile80C1, u.UploadFile80C2, u.UploadFile80C3, u.UploadFile80C4, u.UploadFile80C5, u.UploadFile80C6, u.UploadFile80C7, u.UploadFile80C8, u.UploadFile80C9, u.UploadFile80C10, u.UploadFile80C11, u.UploadFile80C12, u.UploadFile80C13, u.UploadFile80C14, u.UploadFile80C15, u.UploadFile80C16, u.UploadFile80C17, u.UploadFile80C18, u.UploadFile80C19, u.UploadFile80C20, u.UploadFile80C21, u.UploadFile80C22, u.UploadFile80C23, u.UploadFile80C24, u.UploadFile80C25, u.UploadFile80C26, u.UploadFile80C27, u.UploadFile80C28, u.UploadFile80C29
    FROM dbo.Section80C c
    LEFT JOIN dbo.Section80CDeclaration d ON d.Section80CId = c.Id
    LEFT JOIN dbo.Section80CProof p ON p.Section80CId = c.Id
    LEFT JOIN dbo.Section80CUpload u ON u.Section80CId = c.Id
   WHERE c.BranchId = BranchId AND c.StaffId = StaffId AND (IFNULL(Year, '') = '' OR c.Year = Year)
   ORDER BY c.Year;
END //

-- StaffId's 80C investments (of Year when given).
CREATE OR REPLACE PROCEDURE dbo.GetSection80C(IN BranchId INT, IN StaffId INT, IN Year VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT c.Id, c.StaffId, c.Year AS year, IFNULL(p.ProofId, 0) AS ProofId, IFNULL(u.UploadId, 0) AS UploadId,
         IFNULL(d.DeclarationId, 0) AS DeclarationId, p.Proof1, p.Proof2, p.Proof3, p.Proof4, p.Proof5, p.Proof6, p.Proof7, p.Proof8, p.Proof9, p.Proof10, p.Proof11, p.Proof12, p.Proof13, p.Proof14, p.Proof15, p.Proof16, p.Proof17, p.Proof18, p.Proof19, p.Proof20, p.Proof21, p.Proof22, p.Proof23, p.Proof24, p.Proof25, p.Proof26, p.Proof27, p.Proof28, p.Proof29,
         d.Declaration1, d.Declaration2, d.Declaration3, d.Declaration4, d.Declaration5, d.Declaration6, d.Declaration7, d.Declaration8, d.Declaration9, d.Declaration10, d.Declaration11, d.Declaration12, d.Declaration13, d.Declaration14, d.Declaration15, d.Declaration16, d.Declaration17, d.Declaration18, d.Declaration19, d.Declaration20, d.Declaration21, d.Declaration22, d.Declaration23, d.Declaration24, d.Declaration25, d.Declaration26, d.Declaration27, d.Declaration28, d.Declaration29,
         u.UploadFile80C1, u.UploadFile80C2, u.UploadFile80C3, u.UploadFile80C4, u.UploadFile80C5, u.UploadFile80C6, u.UploadFile80C7, u.UploadFile80C8, u.UploadFile80C9, u.UploadFile80C10, u.UploadFile80C11, u.UploadFile80C12, u.UploadFile80C13, u.UploadFile80C14, u.UploadFile80C15, u.UploadFile80C16, u.UploadFile80C17, u.UploadFile80C18, u.UploadFile80C19, u.UploadFile80C20, u.UploadFile80C21, u.UploadFile80C22, u.UploadFile80C23, u.UploadFile80C24, u.UploadFile80C25, u.UploadFile80C26, u.UploadFile80C27, u.UploadFile80C28, u.UploadFile80C29
    FROM dbo.Section80C c
    LEFT JOIN dbo.Section80CDeclaration d ON d.Section80CId = c.Id
    LEFT JOIN dbo.Section80CProof p ON p.Section80CId = c.Id
    LEFT JOIN dbo.Section80CUpload u ON u.Section80CId = c.Id
   WHERE c.BranchId = BranchId AND c.StaffId = StaffId AND (IFNULL(Year, '') = '' OR c.Year = Year)
   ORDER BY c.Year;
END //
DELIMITER ;
