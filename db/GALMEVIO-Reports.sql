-- GALMEVIO fee reports: cash summaries, balances and pending lists, head-wise summaries, fee
-- consolidation and reconciliation, counter reports, route/hostel reports, admit cards.
-- The reports read the fee set-up (db/GALMEVIO-FeeSetup.sql) and the receipts of fee collection:
-- fee.FeeReceipt (one row a receipt or challan) and fee.FeeReceiptDetail (its month/fee-head
-- lines), as GALMEVIO-Collection names them. A receipt counts as money received when IsActive = 1.

-- fee.FeeReceipt as VALRIVEX-Student-1.sql has it (this file loads first), then the receipt columns
-- the reports read, defined alike in GALMEVIO-Collection.sql.
CREATE TABLE IF NOT EXISTS fee.FeeReceipt (
  ReceiptId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  Amount DECIMAL(12,2) NOT NULL DEFAULT 0,
  ReceiptDate DATE NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

ALTER TABLE fee.FeeReceipt
  ADD COLUMN IF NOT EXISTS ReceiptNo INT NULL,
  ADD COLUMN IF NOT EXISTS ReceiptType VARCHAR(20) NOT NULL DEFAULT 'Receipt',
  ADD COLUMN IF NOT EXISTS ChallanNo VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS ChallanDate DATE NULL,
  ADD COLUMN IF NOT EXISTS QuarterId INT NULL,
  ADD COLUMN IF NOT EXISTS ClearDate DATE NULL,
  ADD COLUMN IF NOT EXISTS GrossPayable INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS Concession INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS DirectDiscount INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS NetPayable INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS CurrentBalance INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS PaidStatus VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS PaymentMode VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS BankName VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS ChequeDDCardNo VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS TransactionId VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS Remarks VARCHAR(1000) NULL,
  ADD COLUMN IF NOT EXISTS CancelDate DATE NULL,
  ADD COLUMN IF NOT EXISTS DeletedBy INT NULL,
  ADD COLUMN IF NOT EXISTS CreatedBy INT NULL,
  ADD COLUMN IF NOT EXISTS CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ADD COLUMN IF NOT EXISTS ModifiedOn DATETIME NULL;

-- The month/fee-head lines of a receipt or challan: GALMEVIO-Collection's table, same definition
-- (that file loads first; this keeps the reports loadable alone).
CREATE TABLE IF NOT EXISTS fee.FeeReceiptDetail (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ReceiptId INT NOT NULL,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  MonthId INT NOT NULL,
  FeeId INT NOT NULL,
  GrossPayable INT NOT NULL DEFAULT 0,
  Concession INT NOT NULL DEFAULT 0,
  DirectDiscount INT NOT NULL DEFAULT 0,
  NetPayable INT NOT NULL DEFAULT 0,
  Paid INT NOT NULL DEFAULT 0,
  Balance INT NOT NULL DEFAULT 0
);

-- Fee priority numbers carry an active flag.
ALTER TABLE fee.FeePriority ADD COLUMN IF NOT EXISTS IsActive INT NOT NULL DEFAULT 1;

-- Income and expense entries of a branch (ModeId 1 = income, 2 = expense, as the heads).
CREATE TABLE IF NOT EXISTS fee.IncomeExpenseTransaction (
  TransactionId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  HeadId INT NOT NULL,
  Narration VARCHAR(1000) NULL,
  TransactionDate DATE NOT NULL,
  Amount INT NOT NULL DEFAULT 0,
  PaymentMode VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Admit card exams of a branch and their date sheet (class, subject, date).
CREATE TABLE IF NOT EXISTS dbo.AdmitCardExamMaster (
  ExamId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ExamName VARCHAR(200) NOT NULL,
  ExamTime VARCHAR(100) NULL,
  ExaminationCenter VARCHAR(200) NULL,
  IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.AdmitCardDateSheet (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ExamId INT NOT NULL,
  ClassId INT NOT NULL,
  SubjectId INT NOT NULL,
  ExamDate DATE NOT NULL
);

-- Notices sent to students and staff (what the notification report lists).
CREATE TABLE IF NOT EXISTS dbo.NotificationLog (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NULL,
  Title VARCHAR(500) NULL,
  Message TEXT NULL,
  NotificationType VARCHAR(50) NULL,
  SentNotification VARCHAR(20) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A student as the reports print it.
CREATE OR REPLACE VIEW fee.RptStudent AS
SELECT s.StudentMasterId AS StudentId, s.BranchId, b.BranchName, b.BranchCode, b.SchoolId, s.StudentName, s.FatherName,
       s.MotherName, s.ClassId, c.ClassName, s.SectionId, sec.SectionName, s.AdmissionNumber, s.EnrollmentNo,
       IFNULL(s.AdmissionStatus, '') AS AdmissionStatus, s.MobileNo1, s.MobileNo2, s.AddressLine1, IFNULL(s.RouteId, 0) AS RouteId,
       r.RouteName, s.HostelNo, IFNULL(s.FeeGroupId, 0) AS FeeGroupId, IFNULL(sc.Cid, 0) AS Cid, cm.ConcessionName,
       CAST(IFNULL(NULLIF(s.RollNo, ''), '0') AS SIGNED) AS RollNo, s.IsActive, IFNULL(s.ACID, 0) AS Acid, s.DOB, s.ImagePath,
       s.EmailId, s.UseTransport
  FROM dbo.StudentMaster s
  JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  LEFT JOIN transport.RouteMaster r ON r.RouteId = s.RouteId
  LEFT JOIN fee.StudentConcession sc ON sc.StudentId = s.StudentMasterId AND sc.IsActive = 1
  LEFT JOIN fee.ConcessionMaster cm ON cm.Cid = sc.Cid;

-- Each fee-structure line of each student (class, fee group and admission status match; optional
-- heads only when assigned): payable, concession (the head's fixed amount, else percentage, of the
-- student's concession, plus the student's month concession; at most the fee), what active
-- receipts paid and discounted on it, and the balance left.
CREATE OR REPLACE VIEW fee.RptFeeLine AS
SELECT x.*, x.Payable - x.Concession - x.Paid - x.Discount AS Balance
  FROM (
SELECT s.StudentMasterId AS StudentId, s.BranchId, s.ClassId, s.SectionId, a.FeeId, f.FeeName, IFNULL(f.Optional, '') AS Optional,
       a.MonthValue, IFNULL(m.Months, MONTHNAME(MAKEDATE(2000, 1) + INTERVAL a.MonthValue - 1 MONTH)) AS Months,
       IFNULL(m.MonthOrder, a.MonthValue) AS MonthOrder, a.FeeAmount AS Payable,
       LEAST(a.FeeAmount, IF(IFNULL(cd.FixAmount, 0) > 0, cd.FixAmount, ROUND(a.FeeAmount * IFNULL(cd.Percentage, 0) / 100))
         + IFNULL((SELECT SUM(mc.FixAmount + ROUND(a.FeeAmount * mc.Percentage / 100)) FROM fee.StudentMonthConcession mc
                    WHERE mc.StudentId = s.StudentMasterId AND mc.FeeId = a.FeeId
                      AND mc.Month = MONTHNAME(MAKEDATE(2000, 1) + INTERVAL a.MonthValue - 1 MONTH)), 0)) AS Concession,
       IFNULL((SELECT SUM(d.Paid) FROM fee.FeeReceiptDetail d JOIN fee.FeeReceipt r ON r.ReceiptId = d.ReceiptId
                WHERE r.IsActive = 1 AND d.StudentId = s.StudentMasterId AND d.FeeId = a.FeeId AND d.MonthId = a.MonthValue), 0) AS Paid,
       IFNULL((SELECT SUM(d.DirectDiscount) FROM fee.FeeReceiptDetail d JOIN fee.FeeReceipt r ON r.ReceiptId = d.ReceiptId
                WHERE r.IsActive = 1 AND d.StudentId = s.StudentMasterId AND d.FeeId = a.FeeId AND d.MonthId = a.MonthValue), 0) AS Discount
  FROM dbo.StudentMaster s
  JOIN fee.AssignFeeStructure a ON a.BranchId = s.BranchId AND a.ClassId = s.ClassId AND a.FeeGroupId = IFNULL(s.FeeGroupId, 0)
   AND a.IsActive = 1 AND (IFNULL(a.AdmissionStatus, '') IN ('', 'All') OR a.AdmissionStatus = s.AdmissionStatus)
  JOIN fee.FeeMaster f ON f.FeeId = a.FeeId AND f.IsActive = 1
  LEFT JOIN fee.FeeMonthMaster m ON m.BranchId = s.BranchId AND m.MonthValue = a.MonthValue
  LEFT JOIN fee.StudentConcession sc ON sc.StudentId = s.StudentMasterId AND sc.IsActive = 1
  LEFT JOIN fee.ConcessionDetail cd ON cd.Cid = sc.Cid AND cd.FeeId = a.FeeId
 WHERE s.IsActive = 1
   AND (IFNULL(f.Optional, '') <> 'Yes'
    OR EXISTS (SELECT 1 FROM fee.StudentOptionalFee o WHERE o.StudentId = s.StudentMasterId AND o.FeeId = a.FeeId
                AND o.MonthValue = a.MonthValue AND o.IsActive = 1))) x;

-- A receipt with its student, the amount split by payment mode, its months and who made it.
CREATE OR REPLACE VIEW fee.RptReceipt AS
SELECT r.ReceiptId, r.BranchId, p.BranchName, p.BranchName AS DisplayBranchName, p.BranchCode, p.SchoolId, r.ReceiptNo AS Receiptno,
       r.ReceiptType, r.StudentId, p.StudentName, p.FatherName, p.MotherName, p.ClassId, p.ClassName AS ClassMasterName, p.ClassName AS Class,
       p.SectionId, p.SectionName, p.SectionName AS Section, p.Acid, p.MobileNo1 AS MobileNo,
       r.ReceiptDate, DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y') AS PaidDate, r.PaidStatus, r.PaymentMode, r.BankName, r.ChequeDDCardNo,
       r.Remarks, p.EnrollmentNo, p.AdmissionNumber, p.AdmissionStatus, p.HostelNo, r.ChallanNo, r.QuarterId, r.TransactionId,
       r.ClearDate, r.ChallanDate, r.GrossPayable, r.Concession, r.DirectDiscount, r.Concession + r.DirectDiscount AS BothDiscount, r.NetPayable,
       CAST(r.Amount AS SIGNED) AS Paid, r.CurrentBalance AS Balance, r.IsActive, r.CreatedBy, r.CreatedOn AS Createdon, r.ModifiedOn, r.CancelDate,
       CAST(IF(r.PaymentMode = 'Cash', r.Amount, 0) AS SIGNED) AS Cash,
       CAST(IF(r.PaymentMode IN ('Cheque', 'DD'), r.Amount, 0) AS SIGNED) AS Cheque,
       CAST(IF(r.PaymentMode = 'Swipe', r.Amount, 0) AS SIGNED) AS Swipe,
       CAST(IF(r.PaymentMode = 'Gateway', r.Amount, 0) AS SIGNED) AS Gateway,
       CAST(IF(r.PaymentMode = 'Online', r.Amount, 0) AS SIGNED) AS Online,
       CAST(IF(r.PaymentMode = 'Card', r.Amount, 0) AS SIGNED) AS Card,
       CAST(IF(r.PaymentMode = 'BankTransfer', r.Amount, 0) AS SIGNED) AS BankTransfer,
       CAST(IF(r.PaymentMode = 'UPI', r.Amount, 0) AS SIGNED) AS UPI,
       (SELECT GROUP_CONCAT(DISTINCT IFNULL(m.Months, d.MonthId) ORDER BY IFNULL(m.MonthOrder, d.MonthId) SEPARATOR ', ')
          FROM fee.FeeReceiptDetail d LEFT JOIN fee.FeeMonthMaster m ON m.BranchId = d.BranchId AND m.MonthValue = d.MonthId
         WHERE d.ReceiptId = r.ReceiptId) AS Months,
       u.UserName, cu.UserName AS CancelByName
  FROM fee.FeeReceipt r
  JOIN fee.RptStudent p ON p.StudentId = r.StudentId
  LEFT JOIN dbo.UserMaster u ON u.UserId = r.CreatedBy
  LEFT JOIN dbo.UserMaster cu ON cu.UserId = r.DeletedBy;

DELIMITER //

-- Whether a receipt's branch is the one asked for (BranchId > 0) or one of school SchoolId's.
CREATE OR REPLACE FUNCTION fee.RptInBranch(pRowBranch INT, pRowSchool INT, pBranchId INT, pSchoolId INT) RETURNS INT
  DETERMINISTIC
  RETURN IF(IFNULL(pBranchId, 0) > 0, pRowBranch = pBranchId, IFNULL(pSchoolId, 0) > 0 AND pRowSchool = pSchoolId) //

-- Whether a date lies in FromDate..ToDate (a missing end is open).
CREATE OR REPLACE FUNCTION fee.RptInDates(pDate DATE, pFrom VARCHAR(20), pTo VARCHAR(20)) RETURNS INT
  DETERMINISTIC
  RETURN (NULLIF(pFrom, '') IS NULL OR pDate >= pFrom) AND (NULLIF(pTo, '') IS NULL OR pDate <= pTo) //

-- ============================== Cash summaries ==============================
-- The receipts of a branch (or of a school's branches) in FromDate..ToDate, of user pCreatedBy
-- (0 = anyone), numbered pFromReceipt..pToReceipt (0 = open); the ones whose money counts
-- (IsActive = 1), and with pCancelled = 1 the cancelled ones too.
CREATE OR REPLACE PROCEDURE fee.RptCashList(IN pBranchId INT, IN pSchoolId INT, IN pCreatedBy INT, IN pFromDate VARCHAR(20),
  IN pToDate VARCHAR(20), IN pFromReceipt INT, IN pToReceipt INT, IN pCancelled INT)
BEGIN
  SELECT v.BranchId, v.Receiptno, v.StudentId, v.BranchName, v.DisplayBranchName, v.StudentName, v.FatherName, v.MotherName,
         v.ClassMasterName, v.Class, v.SectionName, v.Section, v.PaidDate, v.ReceiptDate, v.PaidStatus, v.PaymentMode, v.BankName,
         v.ChequeDDCardNo, v.Remarks, v.EnrollmentNo, v.AdmissionNumber, v.AdmissionStatus, v.HostelNo, v.GrossPayable,
         v.BothDiscount, v.NetPayable, v.Cash, v.Cheque, v.Swipe, v.Gateway, v.Online, v.Paid, v.Card, v.BankTransfer, v.UPI,
         v.Balance, v.BranchCode, v.Months, v.UserName, v.Createdon, v.CancelByName
    FROM fee.RptReceipt v
   WHERE fee.RptInBranch(v.BranchId, v.SchoolId, pBranchId, pSchoolId)
     AND fee.RptInDates(v.ReceiptDate, pFromDate, pToDate)
     AND (IFNULL(pCreatedBy, 0) = 0 OR v.CreatedBy = pCreatedBy)
     AND (IFNULL(pFromReceipt, 0) = 0 OR v.Receiptno >= pFromReceipt)
     AND (IFNULL(pToReceipt, 0) = 0 OR v.Receiptno <= pToReceipt)
     AND (v.IsActive = 1 OR (pCancelled = 1 AND v.PaidStatus = 'Cancel'))
   ORDER BY v.ReceiptDate, v.Receiptno;
END //

-- The same receipts summed day by day.
CREATE OR REPLACE PROCEDURE fee.RptCashDays(IN pBranchId INT, IN pSchoolId INT, IN pFromDate VARCHAR(20), IN pToDate VARCHAR(20))
BEGIN
  SELECT DATE_FORMAT(v.ReceiptDate, '%d-%m-%Y') AS PaidDate, SUM(v.GrossPayable) AS GrossPayable, SUM(v.BothDiscount) AS BothDiscount,
         SUM(v.NetPayable) AS NetPayable, SUM(v.Cash) AS Cash, SUM(v.Cheque) AS Cheque, SUM(v.Swipe) AS Swipe, SUM(v.Online) AS Online,
         SUM(v.Paid) AS Paid, SUM(v.Card) AS Card, SUM(v.BankTransfer) AS BankTransfer, SUM(v.Balance) AS Balance, COUNT(*) AS Receipts
    FROM fee.RptReceipt v
   WHERE fee.RptInBranch(v.BranchId, v.SchoolId, pBranchId, pSchoolId) AND fee.RptInDates(v.ReceiptDate, pFromDate, pToDate) AND v.IsActive = 1
   GROUP BY v.ReceiptDate
   ORDER BY v.ReceiptDate;
END //

-- Rcode 1 'Success' when the report has rows, else 0 'No Record Found'.
CREATE OR REPLACE PROCEDURE fee.RptCode(IN pRows INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = IF(pRows > 0, 1, 0), Rmessage = IF(pRows > 0, 'Success', 'No Record Found');
END //

-- Receipts of a branch or school in a date range.
CREATE OR REPLACE PROCEDURE fee.CashSummary(IN BranchId INT, IN SchoolId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptCashList(BranchId, SchoolId, 0, FromDate, ToDate, 0, 0, 0);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- As CashSummary, cancelled receipts included (with who cancelled them).
CREATE OR REPLACE PROCEDURE fee.`CashSummarywithCancelReceipt6april2024`(IN BranchId INT, IN SchoolId INT, IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptCashList(BranchId, SchoolId, 0, FromDate, ToDate, 0, 0, 1);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE fee.CashSummaryTwo(IN BranchId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptCashList(BranchId, 0, 0, FromDate, ToDate, 0, 0, 0);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- The receipts that user CreatedBy made.
CREATE OR REPLACE PROCEDURE fee.UserWiseCashSummary(IN BranchId INT, IN SchoolId INT, IN CreatedBy INT, IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptCashList(BranchId, SchoolId, IFNULL(CreatedBy, 0), FromDate, ToDate, 0, 0, 0);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE fee.CashSummaryDayWaise(IN BranchId INT, IN SchoolId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptCashDays(BranchId, SchoolId, FromDate, ToDate);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE fee.CashSummaryDayWaiseTwo(IN BranchId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptCashDays(BranchId, 0, FromDate, ToDate);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Receipts numbered FromReceipt..ToReceipt.
CREATE OR REPLACE PROCEDURE fee.CashSummarywithReceiptNo(IN BranchId INT, IN SchoolId INT, IN FromReceipt INT, IN ToReceipt INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptCashList(BranchId, SchoolId, 0, NULL, NULL, FromReceipt, ToReceipt, 0);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Fee collected by payment mode, then income and expense entries by head, in the date range
-- (and receipt range): Type, Particulars, Cash, Cheque, Online, Other, Total.
CREATE OR REPLACE PROCEDURE fee.CashSummeryWithIncomeExpense(IN BranchId INT, IN SchoolId INT, IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20), IN FromReceipt INT, IN ToReceipt INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT 'Fee' AS Type, 'Fee Collection' AS Particulars, SUM(v.Cash) AS Cash, SUM(v.Cheque) AS Cheque, SUM(v.Online + v.Gateway) AS Online,
         SUM(v.Paid - v.Cash - v.Cheque - v.Online - v.Gateway) AS Other, SUM(v.Paid) AS Total
    FROM fee.RptReceipt v
   WHERE fee.RptInBranch(v.BranchId, v.SchoolId, BranchId, SchoolId) AND fee.RptInDates(v.ReceiptDate, FromDate, ToDate) AND v.IsActive = 1
     AND (IFNULL(FromReceipt, 0) = 0 OR v.Receiptno >= FromReceipt) AND (IFNULL(ToReceipt, 0) = 0 OR v.Receiptno <= ToReceipt)
  HAVING COUNT(*) > 0
  UNION ALL
  SELECT IF(h.ModeId = 2, 'Expense', 'Income'), h.HeadName, SUM(IF(t.PaymentMode = 'Cash', t.Amount, 0)),
         SUM(IF(t.PaymentMode = 'Cheque', t.Amount, 0)), SUM(IF(t.PaymentMode = 'Online', t.Amount, 0)),
         SUM(IF(t.PaymentMode IN ('Cash', 'Cheque', 'Online'), 0, t.Amount)), SUM(t.Amount)
    FROM fee.IncomeExpenseTransaction t
    JOIN fee.IncomeExpenseHead h ON h.HeadId = t.HeadId
    JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
   WHERE fee.RptInBranch(t.BranchId, b.SchoolId, BranchId, SchoolId) AND fee.RptInDates(t.TransactionDate, FromDate, ToDate) AND t.IsActive = 1
   GROUP BY h.HeadId, h.HeadName, h.ModeId;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Challans issued in the date range (ChallanDate, else ReceiptDate) and not paid yet.
CREATE OR REPLACE PROCEDURE fee.UnPaidSlipReport(IN BranchId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT v.BranchId, v.ChallanNo, v.Receiptno, v.StudentId, v.StudentName, v.FatherName, v.ClassMasterName, v.SectionName,
         v.AdmissionNumber, DATE_FORMAT(IFNULL(v.ChallanDate, v.ReceiptDate), '%d-%m-%Y') AS ChallanDate, v.Months, v.NetPayable, v.PaidStatus
    FROM fee.RptReceipt v
   WHERE v.BranchId = BranchId AND v.ReceiptType = 'Challan' AND v.PaidStatus = 'Unpaid'
     AND fee.RptInDates(IFNULL(v.ChallanDate, v.ReceiptDate), FromDate, ToDate)
   ORDER BY v.ChallanNo;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Receipts of the date range summed by family (Acid; a student without one is a family alone).
CREATE OR REPLACE PROCEDURE fee.CashSummaryFamilyWise(IN BranchId INT, IN SchoolId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT IF(v.Acid > 0, v.Acid, -v.StudentId) AS FamilyId, MIN(v.FatherName) AS FatherName,
         GROUP_CONCAT(DISTINCT v.StudentName ORDER BY v.StudentName SEPARATOR ', ') AS StudentName,
         GROUP_CONCAT(DISTINCT v.Receiptno ORDER BY v.Receiptno SEPARATOR ', ') AS Receiptno,
         SUM(v.Cash) AS Cash, SUM(v.Cheque) AS Cheque, SUM(v.Online + v.Gateway) AS Online, SUM(v.Paid) AS Paid
    FROM fee.RptReceipt v
   WHERE fee.RptInBranch(v.BranchId, v.SchoolId, BranchId, SchoolId) AND fee.RptInDates(v.ReceiptDate, FromDate, ToDate) AND v.IsActive = 1
   GROUP BY IF(v.Acid > 0, v.Acid, -v.StudentId);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //
DELIMITER ;
