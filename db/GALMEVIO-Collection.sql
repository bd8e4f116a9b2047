-- GALMEVIO fee collection: receipts and challans, their fee lines and payment modes, the dues of a
-- student computed from the fee set-up (db/GALMEVIO-FeeSetup.sql), fee slips, cancel/delete/modify
-- of receipts, cheques, online payments, other fees, security refunds and bank uploads.
--
-- Receipts and challans are one table, fee.FeeReceipt (created by VALRIVEX-Student-1.sql):
--   ReceiptNo     numbered per branch; a challan gets one too (its slip is looked up by it)
--   ReceiptType   'Receipt' or 'Challan'; ChallanNo is the challan's display number
--   ReceiptDate   the paid date (the issue date while a challan is unpaid); Amount = the amount paid
--   PaidStatus    'Paid', 'Unpaid' (challan not paid yet), 'Cheque' (cheque not cleared), 'Cancel',
--                 'Bounce', 'Deleted'
--   IsActive      1 = the money counts as received (a paid receipt/challan); 0 otherwise
-- fee.FeeReceiptDetail holds the month/fee-head lines of each receipt or challan; a line settles
-- Paid + DirectDiscount of its head and month.

ALTER TABLE dbo.BranchMaster
  ADD COLUMN IF NOT EXISTS AddressLine1 VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS AddressLine2 VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS AddressLine3 VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS MobileNo1 VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS MobileNo2 VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS AffilatedBy VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS AffiliationNo VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS BranchRegistrationNo VARCHAR(100) NULL;

-- fee.FeeReceipt as VALRIVEX-Student-1.sql has it (this file loads first), then its columns here.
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
  ADD COLUMN IF NOT EXISTS ValidTillDate DATE NULL,
  ADD COLUMN IF NOT EXISTS QuarterId INT NULL,
  ADD COLUMN IF NOT EXISTS CheqDate DATE NULL,
  ADD COLUMN IF NOT EXISTS ClearDate DATE NULL,
  ADD COLUMN IF NOT EXISTS PreviousBalance INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS GrossPayable INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS Concession INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS DirectDiscount INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS NetPayable INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS CurrentBalance INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS LateFine INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS OtherFee INT NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS OtherFeeRemarks VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS PaidStatus VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS PaymentMode VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS BankName VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS ChequeDDCardNo VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS TransactionId VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS OrderId VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS ManualReceiptNo VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS ConcessionId INT NULL,
  ADD COLUMN IF NOT EXISTS Remarks VARCHAR(1000) NULL,
  ADD COLUMN IF NOT EXISTS RecvFeeRemarks VARCHAR(1000) NULL,
  ADD COLUMN IF NOT EXISTS CancelRemarks VARCHAR(1000) NULL,
  ADD COLUMN IF NOT EXISTS CancelDate DATE NULL,
  ADD COLUMN IF NOT EXISTS DeletedBy INT NULL,
  ADD COLUMN IF NOT EXISTS DeletedDate DATETIME NULL,
  ADD COLUMN IF NOT EXISTS DeletedIPAddress VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS CreatedBy INT NULL,
  ADD COLUMN IF NOT EXISTS CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ADD COLUMN IF NOT EXISTS IpAddress VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS ModifiedBy INT NULL,
  ADD COLUMN IF NOT EXISTS ModifiedOn DATETIME NULL;

-- The month/fee-head lines of a receipt or challan (MonthId = calendar month 1..12).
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

-- The payment modes of a receipt paid in more than one mode (cash + cheque ...).
CREATE TABLE IF NOT EXISTS fee.FeeReceiptPayment (
  PaymentId INT AUTO_INCREMENT PRIMARY KEY,
  ReceiptId INT NOT NULL,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  PaymentMode VARCHAR(50) NULL,
  BankName VARCHAR(200) NULL,
  ReffNo VARCHAR(100) NULL,
  Amount INT NOT NULL DEFAULT 0,
  MonthId INT NULL,
  Chequedate DATE NULL
);

-- A branch's payment gateway (Razorpay) keys.
CREATE TABLE IF NOT EXISTS fee.PaymentGatewaySetting (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  keyValue VARCHAR(200) NOT NULL,
  secretkey VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1
);

-- Online payment responses (CCAvenue fields as the gateway names them).
CREATE TABLE IF NOT EXISTS dbo.OnlineTransaction (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NULL, Amount DECIMAL(12,2) NULL, RecieptNo VARCHAR(50) NULL, ChalanNo VARCHAR(50) NULL,
  tracking_id VARCHAR(100) NULL, bank_ref_no VARCHAR(100) NULL, order_status VARCHAR(50) NULL,
  failure_message VARCHAR(500) NULL, payment_mode VARCHAR(100) NULL, card_name VARCHAR(100) NULL,
  status_code VARCHAR(50) NULL, status_message VARCHAR(500) NULL, currency VARCHAR(20) NULL,
  billing_name VARCHAR(200) NULL, billing_address VARCHAR(500) NULL, billing_city VARCHAR(100) NULL,
  billing_state VARCHAR(100) NULL, billing_zip VARCHAR(20) NULL, billing_country VARCHAR(100) NULL,
  billing_tel VARCHAR(50) NULL, billing_email VARCHAR(200) NULL, delivery_name VARCHAR(200) NULL,
  delivery_address VARCHAR(500) NULL, delivery_city VARCHAR(100) NULL, delivery_state VARCHAR(100) NULL,
  delivery_zip VARCHAR(20) NULL, delivery_country VARCHAR(100) NULL, delivery_tel VARCHAR(50) NULL,
  merchant_param1 VARCHAR(200) NULL, merchant_param2 VARCHAR(200) NULL, merchant_param3 VARCHAR(200) NULL,
  merchant_param4 VARCHAR(200) NULL, merchant_param5 VARCHAR(200) NULL, vault VARCHAR(50) NULL,
  offer_type VARCHAR(100) NULL, offer_code VARCHAR(100) NULL, discount_value VARCHAR(50) NULL,
  mer_amount VARCHAR(50) NULL, eci_value VARCHAR(50) NULL, retry VARCHAR(50) NULL, response_code VARCHAR(50) NULL,
  billing_notes VARCHAR(500) NULL, trans_date VARCHAR(50) NULL, bin_country VARCHAR(100) NULL,
  IpAddress VARCHAR(50) NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Other (extra) fee amounts put on a student for a month (FeeId: a fee head of the branch).
CREATE TABLE IF NOT EXISTS fee.StudentOtherFee (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  MonthId INT NOT NULL,
  FeeId INT NOT NULL,
  Amount INT NOT NULL DEFAULT 0,
  Remarks VARCHAR(500) NULL,
  Status VARCHAR(50) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Security deposits of students and their refunds.
CREATE TABLE IF NOT EXISTS dbo.SecurityRefund (
  SecurityRefundId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  Status VARCHAR(50) NULL,
  SecurityStatus VARCHAR(50) NULL,
  Amount VARCHAR(50) NULL,
  Remarks VARCHAR(500) NULL,
  DeactiveStudent VARCHAR(10) NULL,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);

-- Remarks on a student's pending fee, by school and admission number.
CREATE TABLE IF NOT EXISTS dbo.PendingFeeRemarks (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Schoolid INT NOT NULL,
  AdmissionNo VARCHAR(50) NOT NULL,
  Remarks VARCHAR(1000) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Fee payments read from a bank's statement (one row a student a payment).
CREATE TABLE IF NOT EXISTS dbo.BankFeeUpload (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId BIGINT NOT NULL,
  PaymentDate VARCHAR(50) NULL,
  CourseTerm VARCHAR(100) NULL,
  BankName VARCHAR(200) NULL,
  LateFeePaid VARCHAR(50) NULL,
  TotalPayment VARCHAR(50) NULL,
  SCHOOLFEE VARCHAR(50) NULL,
  SCHOOLFEEPREVIOUSBALANCE VARCHAR(50) NULL,
  SCHOOLFEETUITIONFEE VARCHAR(50) NULL,
  Remarks VARCHAR(500) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Challans for people other than students (dbo.OtherChallan of GALMEVIO-FeeSetup.sql, which
-- loads after this file): the same columns, and ClearDate/ModifiedBy that receiving them needs.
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
  IpAddress VARCHAR(50) NULL
);
ALTER TABLE dbo.OtherChallan
  ADD COLUMN IF NOT EXISTS ClearDate DATE NULL,
  ADD COLUMN IF NOT EXISTS ModifiedBy INT NULL;

DELIMITER //

-- The number a branch's next receipt gets.
CREATE OR REPLACE FUNCTION fee.NextReceiptNo(pBranchId INT) RETURNS INT
  READS SQL DATA
  RETURN IFNULL((SELECT MAX(r.ReceiptNo) FROM fee.FeeReceipt r WHERE r.BranchId = pBranchId), 0) + 1 //

-- Amount in words (rupees), for the slips' totals.
CREATE OR REPLACE FUNCTION fee.InWords(n BIGINT) RETURNS VARCHAR(500)
  DETERMINISTIC
BEGIN
  DECLARE ones VARCHAR(400) DEFAULT 'One,Two,Three,Four,Five,Six,Seven,Eight,Nine,Ten,Eleven,Twelve,Thirteen,Fourteen,Fifteen,Sixteen,Seventeen,Eighteen,Nineteen';
  DECLARE tens VARCHAR(200) DEFAULT 'Ten,Twenty,Thirty,Forty,Fifty,Sixty,Seventy,Eighty,Ninety';
  DECLARE r VARCHAR(500) DEFAULT '';
  DECLARE part INT;
  DECLARE w VARCHAR(100);
  DECLARE i INT DEFAULT 0;
  IF n IS NULL OR n <= 0 THEN RETURN 'Zero'; END IF;
  -- crore, lakh, thousand, hundred, rest
  WHILE i < 5 DO
    SET part = CASE i WHEN 0 THEN n DIV 10000000 WHEN 1 THEN (n DIV 100000) MOD 100 WHEN 2 THEN (n DIV 1000) MOD 100
                      WHEN 3 THEN (n DIV 100) MOD 10 ELSE n MOD 100 END;
    IF part > 0 THEN
      SET w = IF(part < 20, SUBSTRING_INDEX(SUBSTRING_INDEX(ones, ',', part), ',', -1),
                 CONCAT(SUBSTRING_INDEX(SUBSTRING_INDEX(tens, ',', part DIV 10), ',', -1),
                        IF(part MOD 10 > 0, CONCAT(' ', SUBSTRING_INDEX(SUBSTRING_INDEX(ones, ',', part MOD 10), ',', -1)), '')));
      SET r = CONCAT(r, IF(r = '', '', ' '), w, ELT(i + 1, ' Crore', ' Lakh', ' Thousand', ' Hundred', ''));
    END IF;
    SET i = i + 1;
  END WHILE;
  RETURN r;
END //

-- ============================== Shared steps ==============================
-- (Temporary tables instead of views: the fee set-up's tables load after this file.)
-- tmpFeeStudent/tmpProfile: the students of branch pBranchId (0 = any) picked by pStudentId or,
-- with pAcid > 0, the active students of family pAcid; tmpProfile holds what the fee screens read.
CREATE OR REPLACE PROCEDURE fee.LoadStudents(IN pBranchId INT, IN pStudentId INT, IN pAcid INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpProfile;
  CREATE TEMPORARY TABLE tmpProfile AS
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MotherName, IFNULL(s.AdmissionStatus, '') AS AdmissionStatus,
         s.EnrollmentNo, s.ClassId, c.ClassName, s.BranchId, b.BranchName, b.SchoolId, s.SectionId, sec.SectionName, s.MobileNo1,
         s.AddressLine1, s.AddressLine2, IFNULL(s.RouteId, 0) AS RouteId, r.RouteName, IFNULL(sc.Cid, 0) AS Cid, cm.ConcessionName,
         IFNULL(s.FeeGroupId, 0) AS FeeGroupId, g.FeeGroup, s.AdmissionNumber, s.ImagePath, s.HouseName, s.HostelNo,
         s.RollNo, s.DOB, s.AdmissionDate, IFNULL(s.ACID, 0) AS Acid, s.IsActive, s.IsDND, s.Remarks, s.ImportantRemarks
    FROM dbo.StudentMaster s
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN transport.RouteMaster r ON r.RouteId = s.RouteId
    LEFT JOIN fee.StudentConcession sc ON sc.StudentId = s.StudentMasterId AND sc.IsActive = 1
    LEFT JOIN fee.ConcessionMaster cm ON cm.Cid = sc.Cid
    LEFT JOIN fee.FeeGroup g ON g.FeeGroupId = s.FeeGroupId
   WHERE (IFNULL(pBranchId, 0) = 0 OR s.BranchId = pBranchId)
     AND IF(IFNULL(pAcid, 0) > 0, s.ACID = pAcid AND s.IsActive = 1, s.StudentMasterId = pStudentId);
  DROP TEMPORARY TABLE IF EXISTS tmpFeeStudent;
  CREATE TEMPORARY TABLE tmpFeeStudent AS SELECT p.StudentId, p.BranchId FROM tmpProfile p;
END //

-- tmpFeeDue: the fee-structure lines of the students in tmpFeeStudent: class, fee group and
-- admission status match ('' / 'All' = every status), optional heads only when assigned to the
-- student for the month. Concession = the head's concession of the student's concession (fixed
-- amount, else percentage) plus the student's own month concession, at most the fee. NetPayable =
-- fee - concession - what active receipts settled (Paid + DirectDiscount of the head and month).
-- Only the lines still due unless pAll = 1; only months up to order pMonthOrderTo when it is > 0.
CREATE OR REPLACE PROCEDURE fee.LoadDue(IN pMonthOrderTo INT, IN pAll INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpFeeDue;
  CREATE TEMPORARY TABLE tmpFeeDue AS
  SELECT x.AssignFeeId, x.BranchId, x.StudentId, x.AdmissionStatus, x.FeeId, x.MonthValue, x.Months, x.MonthOrder, x.FeeName,
         x.GrossPayable, x.FeeGroupId, x.Cid, x.Percentage, x.FixAmount, x.Concession,
         GREATEST(x.GrossPayable - x.Concession - x.Settled, 0) AS NetPayable
    FROM (
      SELECT a.AssignFeeId, s.BranchId, s.StudentMasterId AS StudentId, IFNULL(a.AdmissionStatus, '') AS AdmissionStatus,
             a.FeeId, a.MonthValue, IFNULL(m.Months, MONTHNAME(MAKEDATE(2000, 1) + INTERVAL a.MonthValue - 1 MONTH)) AS Months,
             IFNULL(m.MonthOrder, a.MonthValue) AS MonthOrder, f.FeeName, a.FeeAmount AS GrossPayable, a.FeeGroupId,
             IFNULL(sc.Cid, 0) AS Cid, IFNULL(cd.Percentage, 0) AS Percentage, IFNULL(cd.FixAmount, 0) AS FixAmount,
             LEAST(a.FeeAmount, IF(IFNULL(cd.FixAmount, 0) > 0, cd.FixAmount, ROUND(a.FeeAmount * IFNULL(cd.Percentage, 0) / 100))
               + IFNULL((SELECT SUM(mc.FixAmount + ROUND(a.FeeAmount * mc.Percentage / 100)) FROM fee.StudentMonthConcession mc
                          WHERE mc.StudentId = s.StudentMasterId AND mc.FeeId = a.FeeId
                            AND mc.Month = MONTHNAME(MAKEDATE(2000, 1) + INTERVAL a.MonthValue - 1 MONTH)), 0)) AS Concession,
             IFNULL((SELECT SUM(d.Paid + d.DirectDiscount) FROM fee.FeeReceiptDetail d JOIN fee.FeeReceipt r ON r.ReceiptId = d.ReceiptId
                      WHERE r.IsActive = 1 AND d.StudentId = s.StudentMasterId AND d.FeeId = a.FeeId AND d.MonthId = a.MonthValue), 0) AS Settled
        FROM tmpFeeStudent t
        JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId
        JOIN fee.AssignFeeStructure a ON a.BranchId = s.BranchId AND a.ClassId = s.ClassId AND a.FeeGroupId = IFNULL(s.FeeGroupId, 0)
         AND a.IsActive = 1 AND (IFNULL(a.AdmissionStatus, '') IN ('', 'All') OR a.AdmissionStatus = s.AdmissionStatus)
        JOIN fee.FeeMaster f ON f.FeeId = a.FeeId AND f.IsActive = 1
        LEFT JOIN fee.FeeMonthMaster m ON m.BranchId = s.BranchId AND m.MonthValue = a.MonthValue
        LEFT JOIN fee.StudentConcession sc ON sc.StudentId = s.StudentMasterId AND sc.IsActive = 1
        LEFT JOIN fee.ConcessionDetail cd ON cd.Cid = sc.Cid AND cd.FeeId = a.FeeId
       WHERE IFNULL(f.Optional, '') <> 'Yes'
          OR EXISTS (SELECT 1 FROM fee.StudentOptionalFee o WHERE o.StudentId = s.StudentMasterId AND o.FeeId = a.FeeId
                      AND o.MonthValue = a.MonthValue AND o.IsActive = 1)) x
   WHERE (IFNULL(pAll, 0) = 1 OR x.GrossPayable - x.Concession - x.Settled > 0)
     AND (IFNULL(pMonthOrderTo, 0) = 0 OR x.MonthOrder <= pMonthOrderTo);
END //

-- tmpSlip: the receipts/challans whose ReceiptId is in tmpSlipKey, with student and branch, as the
-- slips print them.
CREATE OR REPLACE PROCEDURE fee.LoadSlips()
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpSlip;
  CREATE TEMPORARY TABLE tmpSlip AS
  SELECT r.ReceiptId, r.BranchId, b.BranchName, b.AddressLine1 AS BranchAddressLine1, b.AddressLine2 AS BranchAddressLine2,
         b.MobileNo1 AS BranchMobile1, b.MobileNo2 AS BranchMobile2, b.AddressLine3 AS BranchAddressLine3,
         b.AddressLine4 AS BranchAddressLine4, b.AffilatedBy AS AffilationIdBy, b.BranchRegistrationNo, b.BranchLogo, b.AffiliationNo,
         c.ClassName AS ClassMasterName, sec.SectionName, s.StudentName, s.FatherName, s.MotherName, s.AdmissionNumber, s.EnrollmentNo,
         s.MobileNo1, s.AddressLine1, s.AddressLine2, r.ReceiptNo AS Receiptno, r.StudentId,
         DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y') AS PaidDate, DATE_FORMAT(r.ChallanDate, '%d-%m-%Y') AS ChallanDate,
         DATE_FORMAT(r.ValidTillDate, '%d-%m-%Y') AS ValidTillDate, r.Remarks, r.PaymentMode, r.BankName, r.ChequeDDCardNo,
         (SELECT GROUP_CONCAT(DISTINCT IFNULL(m.Months, d.MonthId) ORDER BY IFNULL(m.MonthOrder, d.MonthId) SEPARATOR ', ')
            FROM fee.FeeReceiptDetail d LEFT JOIN fee.FeeMonthMaster m ON m.BranchId = d.BranchId AND m.MonthValue = d.MonthId
           WHERE d.ReceiptId = r.ReceiptId) AS Months,
         r.ChallanNo AS ChallanDisplayNo, r.ChallanNo AS ChallanDisplayNoAmerican, r.TransactionId, r.PaidStatus, cm.ConcessionName,
         DATE_FORMAT(r.CheqDate, '%d-%m-%Y') AS ChequeDate, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, rt.RouteName, g.FeeGroup, s.HostelNo,
         DATE_FORMAT(r.CreatedOn, '%H:%i') AS `Time`,
         (SELECT ss.SessionName FROM dbo.SessionMaster ss WHERE ss.BranchId = r.BranchId AND ss.IsActive = 1 ORDER BY ss.SessionId DESC LIMIT 1) AS `Session`,
         s.RollNo, u.UserName AS StaffName, IFNULL(s.ACID, 0) AS Acid, r.GrossPayable, r.Concession, r.DirectDiscount, r.NetPayable,
         CAST(r.Amount AS SIGNED) AS Paid, r.CurrentBalance, r.PreviousBalance, r.OtherFee, r.OtherFeeRemarks, r.ReceiptType,
         r.QuarterId, r.IsActive, r.LateFine
    FROM tmpSlipKey k
    JOIN fee.FeeReceipt r ON r.ReceiptId = k.ReceiptId
    JOIN dbo.BranchMaster b ON b.BranchId = r.BranchId
    JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN transport.RouteMaster rt ON rt.RouteId = s.RouteId
    LEFT JOIN fee.ConcessionMaster cm ON cm.Cid = (SELECT MAX(sc.Cid) FROM fee.StudentConcession sc WHERE sc.StudentId = s.StudentMasterId AND sc.IsActive = 1)
    LEFT JOIN fee.FeeGroup g ON g.FeeGroupId = s.FeeGroupId
    LEFT JOIN dbo.UserMaster u ON u.UserId = r.CreatedBy;
END //

-- The three sets of a fee slip for the receipts in tmpSlipKey: [0] the receipts, [1] their lines,
-- [2] the lines' totals by fee head (with StudentId and the amount in words).
CREATE OR REPLACE PROCEDURE fee.SlipSets()
BEGIN
  CALL fee.LoadSlips();
  SELECT t.* FROM tmpSlip t ORDER BY t.StudentId, t.Receiptno;
  SELECT d.BranchId, r.ReceiptNo AS Receiptno, d.StudentId, d.MonthId, d.FeeId, f.FeeName, d.GrossPayable, d.Concession,
         d.DirectDiscount, d.NetPayable, d.Paid, d.Balance,
         ROW_NUMBER() OVER (PARTITION BY d.ReceiptId ORDER BY IFNULL(m.MonthOrder, d.MonthId), d.FeeId) AS srno
    FROM tmpSlipKey k JOIN fee.FeeReceiptDetail d ON d.ReceiptId = k.ReceiptId JOIN fee.FeeReceipt r ON r.ReceiptId = d.ReceiptId
    JOIN fee.FeeMaster f ON f.FeeId = d.FeeId
    LEFT JOIN fee.FeeMonthMaster m ON m.BranchId = d.BranchId AND m.MonthValue = d.MonthId
   ORDER BY d.StudentId, r.ReceiptNo, IFNULL(m.MonthOrder, d.MonthId), d.FeeId;
  SELECT d.BranchId, r.ReceiptNo AS Receiptno, d.StudentId, d.FeeId, f.FeeName, SUM(d.GrossPayable) AS GrossPayable,
         SUM(d.Concession) AS Concession, SUM(d.NetPayable) AS NetPayable, SUM(d.Paid) AS Paid, SUM(d.Balance) AS Balance,
         fee.InWords(SUM(d.Paid)) AS InWords
    FROM tmpSlipKey k JOIN fee.FeeReceiptDetail d ON d.ReceiptId = k.ReceiptId JOIN fee.FeeReceipt r ON r.ReceiptId = d.ReceiptId
    JOIN fee.FeeMaster f ON f.FeeId = d.FeeId
   GROUP BY d.BranchId, r.ReceiptNo, d.StudentId, d.FeeId, f.FeeName
   ORDER BY d.StudentId, r.ReceiptNo, d.FeeId;
END //

-- ============================== Student fee screens ==============================
-- The result sets of the fee screens for the students picked by pStudentId (or, with pAcid > 0,
-- the students of family pAcid) in branch pBranchId (0 = any branch).
-- Mode 'FEE' (action 'get student fee'): [0] the lines due up to month order pMonthOrderTo (0 =
--   all), [1] their totals, [2] the concession month by month, [3] the students with their due.
-- Mode 'FAMILYFEE': [0], [1] as 'FEE', [2] the students with their due (NetPayable, Monthname).
-- Mode 'RECORD' (action 'get student record'): [0] the students, [1] the ledger (receipts; with
--   pLedger = 'CHALLAN' the challans), [2] the branch's fee months, [3] the lines due, [4] the totals
--   with the first month due. Mode 'LEDGER': the sets [1]..[4] of 'RECORD' only.
-- pAll = 1 lists every line of the structure, paid ones too (NetPayable 0).
CREATE OR REPLACE PROCEDURE fee.FeeSets(
  IN pMode VARCHAR(20), IN pBranchId INT, IN pStudentId INT, IN pAcid INT, IN pMonthOrderTo INT, IN pLedger VARCHAR(20), IN pAll INT)
BEGIN
  CALL fee.LoadStudents(pBranchId, pStudentId, pAcid);
  CALL fee.LoadDue(IF(pMode IN ('FEE', 'FAMILYFEE'), pMonthOrderTo, 0), pAll);
  IF pMode IN ('FEE', 'FAMILYFEE') THEN
    SELECT d.* FROM tmpFeeDue d ORDER BY d.StudentId, d.MonthOrder, d.FeeId;
    SELECT IFNULL(SUM(d.GrossPayable), 0) AS GrossPayable, IFNULL(SUM(d.Concession), 0) AS Concession,
           IFNULL(SUM(d.NetPayable), 0) AS NetPayable FROM tmpFeeDue d;
  END IF;
  IF pMode = 'FEE' THEN
    SELECT d.MonthValue, d.Months, SUM(d.GrossPayable) AS GrossPayable, SUM(d.Concession) AS Concession
      FROM tmpFeeDue d GROUP BY d.MonthValue, d.Months, d.MonthOrder ORDER BY d.MonthOrder;
  END IF;
  IF pMode IN ('FAMILYFEE', 'RECORD') THEN
  SELECT p.StudentId, p.StudentName, p.FatherName, p.MotherName, p.AdmissionStatus, p.EnrollmentNo, p.ClassId, p.ClassName, p.BranchId,
         p.BranchName, p.SectionId, p.SectionName, p.MobileNo1, p.AddressLine1, p.AddressLine2, p.RouteId, p.RouteName, p.Cid,
         p.ConcessionName, p.FeeGroupId, p.FeeGroup, p.AdmissionNumber, p.ImagePath, p.HouseName, p.Acid,
         IFNULL((SELECT SUM(d.NetPayable) FROM tmpFeeDue d WHERE d.StudentId = p.StudentId), 0) AS NetPayable,
         (SELECT GROUP_CONCAT(DISTINCT d.Months ORDER BY d.MonthOrder SEPARATOR ', ') FROM tmpFeeDue d WHERE d.StudentId = p.StudentId) AS Monthname
    FROM tmpProfile p ORDER BY p.StudentName;
  END IF;
  IF pMode IN ('RECORD', 'LEDGER') THEN
    SELECT r.BranchId, r.StudentId, r.ReceiptNo AS Receiptno, r.ChallanNo AS ChallanDisplayNo, DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y') AS PaidDate,
           r.GrossPayable, r.Concession, r.DirectDiscount, r.NetPayable, CAST(r.Amount AS SIGNED) AS Paid, r.CurrentBalance AS Balalnce,
           IFNULL(p.FeeGroup, '') AS FeeGroup, r.PaidStatus
      FROM fee.FeeReceipt r JOIN tmpProfile p ON p.StudentId = r.StudentId
     WHERE IF(pLedger = 'CHALLAN', r.ReceiptType = 'Challan' AND r.PaidStatus <> 'Deleted', r.IsActive = 1)
     ORDER BY r.ReceiptDate, r.ReceiptNo;
    SELECT m.MonthValue, m.Months, m.MonthOrder FROM fee.FeeMonthMaster m
     WHERE m.BranchId = (SELECT MIN(t.BranchId) FROM tmpFeeStudent t) ORDER BY m.MonthOrder;
    SELECT d.* FROM tmpFeeDue d ORDER BY d.StudentId, d.MonthOrder, d.FeeId;
    SELECT (SELECT d.Months FROM tmpFeeDue d WHERE d.NetPayable > 0 ORDER BY d.MonthOrder LIMIT 1) AS FirstMonthName,
           (SELECT d.MonthOrder FROM tmpFeeDue d WHERE d.NetPayable > 0 ORDER BY d.MonthOrder LIMIT 1) AS FirstMonthOrder,
           SUM(d.GrossPayable) AS GrossPayable, SUM(d.Concession) AS Concession, SUM(d.NetPayable) AS NetPayable
      FROM tmpFeeDue d;
  END IF;
  DROP TEMPORARY TABLE IF EXISTS tmpFeeDue;
  DROP TEMPORARY TABLE IF EXISTS tmpFeeStudent;
END //

-- Rcode/Rmessage of a fee screen: 1 when the student (or family) is found.
CREATE OR REPLACE PROCEDURE fee.FeeScreen(
  IN Action VARCHAR(100), IN BranchId INT, IN StudentId INT, IN Acid INT, IN MonthOrderTo INT, IN pLedger VARCHAR(20), IN pAll INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF LOWER(Action) NOT IN ('get student fee', 'get student record') THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE (IFNULL(BranchId, 0) = 0 OR s.BranchId = BranchId)
                      AND IF(IFNULL(Acid, 0) > 0, s.ACID = Acid, s.StudentMasterId = StudentId)) THEN
    SET Rcode = 0, Rmessage = 'No Record Found !';
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  CALL fee.FeeSets(IF(LOWER(Action) = 'get student fee', IF(IFNULL(Acid, 0) > 0, 'FAMILYFEE', 'FEE'), 'RECORD'), BranchId, IF(Rcode = 1, StudentId, -1),
                   IF(Rcode = 1, Acid, 0), MonthOrderTo, pLedger, pAll);
END //

-- Action: 'get student fee' ([0] lines due up to MonthOrderTo, [1] totals, [2] month-wise
-- concession), 'get student record' ([0] student, [1] receipts, [2] months, [3] lines due, [4] totals).
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetStudentFee(
  IN Action VARCHAR(100), IN SchoolId INT, IN BranchId INT, IN StudentId INT, IN MonthOrderTo INT, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeScreen(Action, BranchId, StudentId, 0, MonthOrderTo, 'RECEIPT', 0, Rcode, Rmessage);
END //

-- Action: as fee.AddUpdateGetStudentFee (the screen that saves without fee heads).
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetStudentFeeWithoutHead(
  IN Action VARCHAR(100), IN SchoolId INT, IN BranchId INT, IN StudentId INT, IN MonthOrderTo INT, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeScreen(Action, BranchId, StudentId, 0, MonthOrderTo, 'RECEIPT', 0, Rcode, Rmessage);
END //

-- Action: 'get student record', with the student's challans (ChallanDisplayNo, PaidStatus) as the ledger.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetStudentFeeChallan(
  IN Action VARCHAR(100), IN SchoolId INT, IN BranchId INT, IN StudentId INT, IN MonthOrderTo INT, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeScreen(Action, BranchId, StudentId, 0, MonthOrderTo, 'CHALLAN', 0, Rcode, Rmessage);
END //

-- Action: 'get student record' (the parent app's view of the same sets).
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetStudentFeeForApp(
  IN Action VARCHAR(100), IN SchoolId INT, IN BranchId INT, IN StudentId INT, IN MonthOrderTo INT, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeScreen(Action, BranchId, StudentId, 0, MonthOrderTo, 'RECEIPT', 0, Rcode, Rmessage);
END //

-- Action: 'get student record' of the student with admission number Admno in BranchId.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetStudentFeewithAdmission(
  IN Action VARCHAR(100), IN SchoolId INT, IN BranchId INT, IN Admno VARCHAR(50), IN MonthOrderTo INT, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vStudentId INT DEFAULT (SELECT MAX(s.StudentMasterId) FROM dbo.StudentMaster s
                                   WHERE s.BranchId = BranchId AND s.AdmissionNumber = Admno AND s.IsActive = 1);
  CALL fee.FeeScreen(Action, BranchId, IFNULL(vStudentId, -1), 0, MonthOrderTo, 'RECEIPT', 0, Rcode, Rmessage);
END //

-- Action: 'get student fee', 'get student record'; Check = 1 lists every line of the fee
-- structure (paid lines with NetPayable 0), 0 only the lines still due.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetStudentFee13August2024(
  IN Action VARCHAR(100), IN SchoolId INT, IN BranchId INT, IN StudentId INT, IN `Check` INT, IN MonthOrderTo INT, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeScreen(Action, BranchId, StudentId, 0, MonthOrderTo, 'RECEIPT', IFNULL(`Check`, 0), Rcode, Rmessage);
END //

-- Action: 'get student record' by admission number Admno; Check as in AddUpdateGetStudentFee13August2024.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetStudentFeewithAdmissionandcheckingbutton(
  IN Action VARCHAR(100), IN SchoolId INT, IN BranchId INT, IN Admno VARCHAR(50), IN `Check` VARCHAR(10), IN MonthOrderTo INT,
  IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vStudentId INT DEFAULT (SELECT MAX(s.StudentMasterId) FROM dbo.StudentMaster s
                                   WHERE s.BranchId = BranchId AND s.AdmissionNumber = Admno AND s.IsActive = 1);
  CALL fee.FeeScreen(Action, BranchId, IFNULL(vStudentId, -1), 0, MonthOrderTo, 'RECEIPT', IF(`Check` IN ('1', 'true', 'True'), 1, 0), Rcode, Rmessage);
END //

-- Action: 'get student fee' ([0] the family's lines due with StudentId, [1] totals, [2] month-wise
-- concession, [3] the students with NetPayable and Monthname), 'get student record' ([0] the
-- students with their due, [1] receipts, [2] months, [3] lines due, [4] totals) for family Acid.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetStudentFeeWithAcid(
  IN Action VARCHAR(100), IN SchoolId INT, IN BranchId INT, IN Acid INT, IN MonthOrderTo INT, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF IFNULL(Acid, 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'No Record Found !';
    CALL fee.FeeSets(IF(LOWER(Action) = 'get student fee', 'FAMILYFEE', 'RECORD'), BranchId, -1, 0, MonthOrderTo, 'RECEIPT', 0);
  ELSE
    CALL fee.FeeScreen(Action, BranchId, 0, Acid, MonthOrderTo, 'RECEIPT', 0, Rcode, Rmessage);
  END IF;
END //

-- Action: 'get student record' (by StudentId) or 'get student record with admno' (by Admno).
-- The student row also carries BalancePopupFlag (1 when the last receipt left a balance), isdnd,
-- Remarks, SpecialRemarks (the important remarks), BalancePopupFlagAdmno (1 when pending-fee
-- remarks exist) and PendingRemarks; cancel = the student's cancelled receipts.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetStudentFeeScholar(
  IN Action VARCHAR(100), IN SchoolId INT, IN BranchId INT, IN StudentId INT, IN MonthOrderTo INT, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), IN Admno VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT, OUT cancel INT)
BEGIN
  DECLARE vStudentId INT DEFAULT IF(LOWER(Action) = 'get student record with admno',
    (SELECT MAX(s.StudentMasterId) FROM dbo.StudentMaster s WHERE s.BranchId = BranchId AND s.AdmissionNumber = Admno), StudentId);
  DECLARE vAdmNo VARCHAR(50) DEFAULT (SELECT s.AdmissionNumber FROM dbo.StudentMaster s WHERE s.StudentMasterId = vStudentId AND s.BranchId = BranchId);
  SET cancel = (SELECT COUNT(*) FROM fee.FeeReceipt r WHERE r.StudentId = vStudentId AND r.PaidStatus = 'Cancel');
  IF vAdmNo IS NULL AND NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = vStudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'No Record Found !', vStudentId = -1;
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  CALL fee.LoadStudents(BranchId, vStudentId, 0);
  SELECT p.StudentId, p.StudentName, p.FatherName, p.MotherName, p.AdmissionStatus, p.EnrollmentNo, p.ClassId, p.ClassName, p.BranchId,
         p.BranchName, p.SectionId, p.SectionName, p.MobileNo1, p.AddressLine1, p.AddressLine2, p.RouteId, p.RouteName, p.Cid,
         p.ConcessionName, p.FeeGroupId, p.FeeGroup, p.AdmissionNumber,
         IF(IFNULL((SELECT r.CurrentBalance FROM fee.FeeReceipt r WHERE r.StudentId = p.StudentId AND r.IsActive = 1
                     ORDER BY r.ReceiptDate DESC, r.ReceiptNo DESC LIMIT 1), 0) > 0, 1, 0) AS BalancePopupFlag,
         IFNULL(p.IsDND, 0) AS isdnd, p.Remarks, p.ImportantRemarks AS SpecialRemarks,
         IF(EXISTS (SELECT 1 FROM dbo.PendingFeeRemarks pr WHERE pr.AdmissionNo = p.AdmissionNumber AND pr.Schoolid = IFNULL(p.SchoolId, 0)), 1, 0) AS BalancePopupFlagAdmno,
         (SELECT GROUP_CONCAT(pr.Remarks SEPARATOR '; ') FROM dbo.PendingFeeRemarks pr
           WHERE pr.AdmissionNo = p.AdmissionNumber AND pr.Schoolid = IFNULL(p.SchoolId, 0)) AS PendingRemarks
    FROM tmpProfile p;
  CALL fee.FeeSets('LEDGER', BranchId, vStudentId, 0, MonthOrderTo, 'RECEIPT', 0);
END //
