-- GALMEVIO fee collection: receipts and challans, their fee lines and payment modes, the dues of a
-- student computed from the fee set-up (db/GALMEVIO-FeeSetup.sql), fee slips, cancel/delete/modify
-- of receipts, cheques, online payments, other fees, security refunds and bank uploads.
--
-- Receipts and challans are one table, fee.FeeReceipt:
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

-- Receipts and challans (see above); the fee reports, the other GALMEVIO screens and the student lists read them.
CREATE TABLE IF NOT EXISTS fee.FeeReceipt (
  ReceiptId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  Amount DECIMAL(12,2) NOT NULL DEFAULT 0,
  ReceiptDate DATE NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  ReceiptNo INT NULL,
  ReceiptType VARCHAR(20) NOT NULL DEFAULT 'Receipt',
  ChallanNo VARCHAR(50) NULL,
  ChallanDate DATE NULL,
  ValidTillDate DATE NULL,
  QuarterId INT NULL,
  FamilyReceiptNo INT NULL,
  CheqDate DATE NULL,
  ClearDate DATE NULL,
  PreviousBalance INT NOT NULL DEFAULT 0,
  GrossPayable INT NOT NULL DEFAULT 0,
  Concession INT NOT NULL DEFAULT 0,
  DirectDiscount INT NOT NULL DEFAULT 0,
  NetPayable INT NOT NULL DEFAULT 0,
  CurrentBalance INT NOT NULL DEFAULT 0,
  LateFine INT NOT NULL DEFAULT 0,
  OtherFee INT NOT NULL DEFAULT 0,
  OtherFeeRemarks VARCHAR(500) NULL,
  PaidStatus VARCHAR(20) NULL,
  PaymentMode VARCHAR(50) NULL,
  BankName VARCHAR(200) NULL,
  ChequeDDCardNo VARCHAR(100) NULL,
  TransactionId VARCHAR(100) NULL,
  OrderId VARCHAR(100) NULL,
  ManualReceiptNo VARCHAR(50) NULL,
  ConcessionId INT NULL,
  Remarks VARCHAR(1000) NULL,
  RecvFeeRemarks VARCHAR(1000) NULL,
  CancelRemarks VARCHAR(1000) NULL,
  CancelDate DATE NULL,
  DeletedBy INT NULL,
  DeletedDate DATETIME NULL,
  DeletedIPAddress VARCHAR(50) NULL,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL,
  ModifiedBy INT NULL,
  ModifiedOn DATETIME NULL
);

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
  IsActive INT NOT NULL DEFAULT 1,
  URL VARCHAR(500) NULL,
  SlipVisible VARCHAR(20) NULL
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

-- Challans for people other than students: dbo.OtherChallan (GALMEVIO-FeeSetup.sql).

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

-- ============================== Saving receipts and challans ==============================
-- A date sent as 'dd-MM-yyyy' or 'yyyy-MM-dd' (NULL when empty).
CREATE OR REPLACE FUNCTION fee.ToDate(v VARCHAR(50)) RETURNS DATE
  DETERMINISTIC
  RETURN IF(IFNULL(TRIM(v), '') = '', NULL,
            IF(TRIM(v) REGEXP '^[0-9]{1,2}-[0-9]{1,2}-[0-9]{4}', STR_TO_DATE(LEFT(TRIM(v), 10), '%d-%m-%Y'),
               STR_TO_DATE(LEFT(TRIM(v), 10), '%Y-%m-%d'))) //

-- Saves one receipt (pKind 'Receipt') or challan (pKind 'Challan') of a student with its fee lines
-- (pDetails: [{BranchId, StudentId, MonthId, FeeId, GrossPayable, Concession, DirectDiscount,
-- NetPayable, Paid, Balance}], the lines of other students left out) and payment modes (pModes:
-- [{PaymentMode, BankName, ReffNo, Amount, MonthId, Chequedate}]). A receipt counts as paid at
-- once; a challan is 'Unpaid' until it is received, dated pIssueDate and valid till pPaidDate.
-- Rmessage = the new receipt number. Errors: unknown student, no fee lines (unless pNoLines = 1),
-- a negative amount.
CREATE OR REPLACE PROCEDURE fee.SaveReceipt(
  IN pKind VARCHAR(20), IN pBranchId INT, IN pStudentId INT, IN pPaidDate VARCHAR(50), IN pIssueDate VARCHAR(50), IN pCheqDate VARCHAR(50),
  IN pPreviousBalance INT, IN pGrossPayable INT, IN pConcession INT, IN pDirectDiscount INT, IN pNetPayable INT, IN pPaid INT,
  IN pCurrentBalance INT, IN pPaidStatus VARCHAR(20), IN pRemarks VARCHAR(1000), IN pPaymentMode VARCHAR(50), IN pBankName VARCHAR(200),
  IN pChequeDDCardNo VARCHAR(100), IN pDetails JSON, IN pModes JSON, IN pCreatedBy INT, IN pIpAddress VARCHAR(50), IN pOtherFee INT,
  IN pOtherFeeRemarks VARCHAR(500), IN pManualReceiptNo VARCHAR(50), IN pConcessionId INT, IN pNoLines INT, IN pFamilyReceiptNo INT,
  OUT vReceiptNo INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vReceiptId INT;
  DECLARE vLines INT DEFAULT 0;
  SET vReceiptNo = NULL;
  DROP TEMPORARY TABLE IF EXISTS tmpLines;
  CREATE TEMPORARY TABLE tmpLines AS
    SELECT IFNULL(NULLIF(j.StudentId, 0), pStudentId) AS StudentId, j.MonthId, j.FeeId, IFNULL(j.GrossPayable, 0) AS GrossPayable,
           IFNULL(j.Concession, 0) AS Concession, IFNULL(j.DirectDiscount, 0) AS DirectDiscount, IFNULL(j.NetPayable, 0) AS NetPayable,
           IFNULL(j.Paid, 0) AS Paid, IFNULL(j.Balance, 0) AS Balance
      FROM JSON_TABLE(IFNULL(pDetails, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', MonthId INT PATH '$.MonthId',
           FeeId INT PATH '$.FeeId', GrossPayable INT PATH '$.GrossPayable', Concession INT PATH '$.Concession',
           DirectDiscount INT PATH '$.DirectDiscount', NetPayable INT PATH '$.NetPayable', Paid INT PATH '$.Paid',
           Balance INT PATH '$.Balance')) j;
  DELETE FROM tmpLines WHERE StudentId <> pStudentId OR IFNULL(FeeId, 0) = 0 OR IFNULL(MonthId, 0) = 0;
  SET vLines = (SELECT COUNT(*) FROM tmpLines);
  IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = pStudentId AND s.BranchId = pBranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF vLines = 0 AND IFNULL(pNoLines, 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'No fee details given';
  ELSEIF IFNULL(pPaid, 0) < 0 OR EXISTS (SELECT 1 FROM tmpLines l WHERE l.Paid < 0) THEN
    SET Rcode = 0, Rmessage = 'Amount cannot be negative';
  ELSE
    SET vReceiptNo = fee.NextReceiptNo(pBranchId);
    INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, IsActive, ReceiptNo, ReceiptType, ChallanNo, ChallanDate,
           ValidTillDate, CheqDate, PreviousBalance, GrossPayable, Concession, DirectDiscount, NetPayable, CurrentBalance, OtherFee,
           OtherFeeRemarks, PaidStatus, PaymentMode, BankName, ChequeDDCardNo, ManualReceiptNo, ConcessionId, Remarks, FamilyReceiptNo,
           CreatedBy, IpAddress)
    VALUES (pBranchId, pStudentId, IFNULL(pPaid, 0),
            IF(pKind = 'Challan', IFNULL(fee.ToDate(pIssueDate), CURDATE()), IFNULL(fee.ToDate(pPaidDate), CURDATE())),
            IF(pKind = 'Challan', 0, 1), vReceiptNo, pKind, IF(pKind = 'Challan', CONCAT('CH', pBranchId, '-', vReceiptNo), NULL),
            IF(pKind = 'Challan', IFNULL(fee.ToDate(pIssueDate), CURDATE()), NULL), IF(pKind = 'Challan', fee.ToDate(pPaidDate), NULL),
            fee.ToDate(pCheqDate), IFNULL(pPreviousBalance, 0), IFNULL(pGrossPayable, 0), IFNULL(pConcession, 0), IFNULL(pDirectDiscount, 0),
            IFNULL(pNetPayable, 0), IFNULL(pCurrentBalance, 0), IFNULL(pOtherFee, 0), pOtherFeeRemarks,
            IF(pKind = 'Challan', 'Unpaid', IFNULL(NULLIF(pPaidStatus, ''), 'Paid')), pPaymentMode, pBankName, pChequeDDCardNo,
            pManualReceiptNo, NULLIF(pConcessionId, 0), pRemarks, pFamilyReceiptNo, pCreatedBy, pIpAddress);
    SET vReceiptId = LAST_INSERT_ID();
    INSERT INTO fee.FeeReceiptDetail (ReceiptId, BranchId, StudentId, MonthId, FeeId, GrossPayable, Concession, DirectDiscount, NetPayable, Paid, Balance)
    SELECT vReceiptId, pBranchId, l.StudentId, l.MonthId, l.FeeId, l.GrossPayable, l.Concession, l.DirectDiscount, l.NetPayable, l.Paid, l.Balance
      FROM tmpLines l;
    INSERT INTO fee.FeeReceiptPayment (ReceiptId, BranchId, StudentId, PaymentMode, BankName, ReffNo, Amount, MonthId, Chequedate)
    SELECT vReceiptId, pBranchId, pStudentId, j.PaymentMode, j.BankName, j.ReffNo, IFNULL(j.Amount, 0), j.MonthId, fee.ToDate(j.Chequedate)
      FROM JSON_TABLE(IFNULL(pModes, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', PaymentMode VARCHAR(50) PATH '$.PaymentMode',
           BankName VARCHAR(200) PATH '$.BankName', ReffNo VARCHAR(100) PATH '$.ReffNo', Amount INT PATH '$.Amount',
           MonthId INT PATH '$.MonthId', Chequedate VARCHAR(50) PATH '$.Chequedate')) j
     WHERE IFNULL(NULLIF(j.StudentId, 0), pStudentId) = pStudentId AND IFNULL(j.Amount, 0) <> 0;
    SET Rcode = 1, Rmessage = CAST(vReceiptNo AS CHAR);
  END IF;
  DROP TEMPORARY TABLE IF EXISTS tmpLines;
END //

-- Action: save. A paid receipt of StudentId with the lines FeeSaveDetails; Rmessage = its
-- number. ManualReceiptNo: the number written on a manual receipt book (FeeSaveDps).
CREATE OR REPLACE PROCEDURE fee.FeeSave(
  IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN PaidDate VARCHAR(50), IN CheqDate VARCHAR(50), IN PreviousBalance INT,
  IN GrossPayable INT, IN Concession INT, IN DirectDiscount INT, IN NetPayable INT, IN Paid INT, IN CurrentBalance INT,
  IN PaidStatus VARCHAR(20), IN Remarks VARCHAR(1000), IN ManualReceiptNo VARCHAR(50), IN CancelRemarks VARCHAR(1000), IN CancelDate VARCHAR(50),
  IN PaymentMode VARCHAR(50), IN BankName VARCHAR(200), IN ChequeDDCardNo VARCHAR(100), IN FeeSaveDetails JSON, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vNo INT;
  IF LOWER(IFNULL(Action, '')) <> 'save' THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSE
    CALL fee.SaveReceipt('Receipt', BranchId, StudentId, PaidDate, NULL, CheqDate, PreviousBalance, GrossPayable, Concession, DirectDiscount,
         NetPayable, Paid, CurrentBalance, PaidStatus, Remarks, PaymentMode, BankName, ChequeDDCardNo, FeeSaveDetails, NULL, CreatedBy,
         IpAddress, 0, NULL, ManualReceiptNo, NULL, 0, NULL, vNo, Rcode, Rmessage);
  END IF;
END //

-- Action: save (as fee.FeeSave; the school that prints American-style invoices).
CREATE OR REPLACE PROCEDURE fee.FeeSaveAmerican(
  IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN PaidDate VARCHAR(50), IN CheqDate VARCHAR(50), IN PreviousBalance INT,
  IN GrossPayable INT, IN Concession INT, IN DirectDiscount INT, IN NetPayable INT, IN Paid INT, IN CurrentBalance INT,
  IN PaidStatus VARCHAR(20), IN Remarks VARCHAR(1000), IN CancelRemarks VARCHAR(1000), IN CancelDate VARCHAR(50),
  IN PaymentMode VARCHAR(50), IN BankName VARCHAR(200), IN ChequeDDCardNo VARCHAR(100), IN FeeSaveDetails JSON, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vNo INT;
  IF LOWER(IFNULL(Action, '')) <> 'save' THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSE
    CALL fee.SaveReceipt('Receipt', BranchId, StudentId, PaidDate, NULL, CheqDate, PreviousBalance, GrossPayable, Concession, DirectDiscount,
         NetPayable, Paid, CurrentBalance, PaidStatus, Remarks, PaymentMode, BankName, ChequeDDCardNo, FeeSaveDetails, NULL, CreatedBy,
         IpAddress, 0, NULL, NULL, NULL, 0, NULL, vNo, Rcode, Rmessage);
  END IF;
END //

-- Action: save. A receipt that may carry no fee lines (a lump sum), with OtherFee/OtherFeeRemarks.
CREATE OR REPLACE PROCEDURE fee.FeeSaveWithoutHead(
  IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN PaidDate VARCHAR(50), IN CheqDate VARCHAR(50), IN PreviousBalance INT,
  IN GrossPayable INT, IN Concession INT, IN DirectDiscount INT, IN NetPayable INT, IN Paid INT, IN CurrentBalance INT,
  IN PaidStatus VARCHAR(20), IN Remarks VARCHAR(1000), IN CancelRemarks VARCHAR(1000), IN CancelDate VARCHAR(50),
  IN PaymentMode VARCHAR(50), IN BankName VARCHAR(200), IN ChequeDDCardNo VARCHAR(100), IN FeeSaveDetails JSON, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), IN OtherFee INT, IN OtherFeeRemarks VARCHAR(500), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vNo INT;
  IF LOWER(IFNULL(Action, '')) <> 'save' THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSEIF IFNULL(Paid, 0) <= 0 AND JSON_LENGTH(IFNULL(FeeSaveDetails, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'Paid amount is required';
  ELSE
    CALL fee.SaveReceipt('Receipt', BranchId, StudentId, PaidDate, NULL, CheqDate, PreviousBalance, GrossPayable, Concession, DirectDiscount,
         NetPayable, Paid, CurrentBalance, PaidStatus, Remarks, PaymentMode, BankName, ChequeDDCardNo, FeeSaveDetails, NULL, CreatedBy,
         IpAddress, OtherFee, OtherFeeRemarks, NULL, NULL, 1, NULL, vNo, Rcode, Rmessage);
  END IF;
END //

-- Action: save. An unpaid challan of StudentId issued on IssueDate, valid till PaidDate, with the
-- lines FeeSaveDetails and the concession ConcessionId; Rmessage = its receipt number.
CREATE OR REPLACE PROCEDURE fee.ChallanSave(
  IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN PaidDate VARCHAR(50), IN IssueDate VARCHAR(50), IN CheqDate VARCHAR(50),
  IN PreviousBalance INT, IN GrossPayable INT, IN Concession INT, IN DirectDiscount INT, IN NetPayable INT, IN Paid INT, IN CurrentBalance INT,
  IN PaidStatus VARCHAR(20), IN Remarks VARCHAR(1000), IN CancelRemarks VARCHAR(1000), IN CancelDate VARCHAR(50),
  IN PaymentMode VARCHAR(50), IN BankName VARCHAR(200), IN ChequeDDCardNo VARCHAR(100), IN FeeSaveDetails JSON, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), IN ConcessionId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vNo INT;
  IF LOWER(IFNULL(Action, '')) <> 'save' THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSE
    CALL fee.SaveReceipt('Challan', BranchId, StudentId, PaidDate, IssueDate, CheqDate, PreviousBalance, GrossPayable, Concession, DirectDiscount,
         NetPayable, Paid, CurrentBalance, PaidStatus, Remarks, PaymentMode, BankName, ChequeDDCardNo, FeeSaveDetails, NULL, CreatedBy,
         IpAddress, 0, NULL, NULL, ConcessionId, 0, NULL, vNo, Rcode, Rmessage);
  END IF;
END //

-- Action: save (as fee.ChallanSave; an American-style invoice).
CREATE OR REPLACE PROCEDURE fee.ChallanSaveAmerican(
  IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN PaidDate VARCHAR(50), IN IssueDate VARCHAR(50), IN CheqDate VARCHAR(50),
  IN PreviousBalance INT, IN GrossPayable INT, IN Concession INT, IN DirectDiscount INT, IN NetPayable INT, IN Paid INT, IN CurrentBalance INT,
  IN PaidStatus VARCHAR(20), IN Remarks VARCHAR(1000), IN CancelRemarks VARCHAR(1000), IN CancelDate VARCHAR(50),
  IN PaymentMode VARCHAR(50), IN BankName VARCHAR(200), IN ChequeDDCardNo VARCHAR(100), IN FeeSaveDetails JSON, IN CreatedBy INT,
  IN IpAddress VARCHAR(50), IN ConcessionId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vNo INT;
  IF LOWER(IFNULL(Action, '')) <> 'save' THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSE
    CALL fee.SaveReceipt('Challan', BranchId, StudentId, PaidDate, IssueDate, CheqDate, PreviousBalance, GrossPayable, Concession, DirectDiscount,
         NetPayable, Paid, CurrentBalance, PaidStatus, Remarks, PaymentMode, BankName, ChequeDDCardNo, FeeSaveDetails, NULL, CreatedBy,
         IpAddress, 0, NULL, NULL, ConcessionId, 0, NULL, vNo, Rcode, Rmessage);
  END IF;
END //

-- Action: save. A receipt paid in several modes (MultiFeePay: [{BranchId, StudentId, PaymentMode,
-- BankName, ReffNo, Amount, MonthId, Chequedate}]); the modes must add up to Paid.
CREATE OR REPLACE PROCEDURE fee.FeeSaveHoly(
  IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN PaidDate VARCHAR(50), IN CheqDate VARCHAR(50), IN PreviousBalance INT,
  IN GrossPayable INT, IN Concession INT, IN DirectDiscount INT, IN NetPayable INT, IN Paid INT, IN CurrentBalance INT,
  IN PaidStatus VARCHAR(20), IN Remarks VARCHAR(1000), IN CancelRemarks VARCHAR(1000), IN CancelDate VARCHAR(50),
  IN PaymentMode VARCHAR(50), IN BankName VARCHAR(200), IN ChequeDDCardNo VARCHAR(100), IN FeeSaveDetails JSON, IN MultiFeePay JSON,
  IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vNo INT;
  DECLARE vModes INT DEFAULT (SELECT IFNULL(SUM(j.Amount), 0) FROM JSON_TABLE(IFNULL(MultiFeePay, '[]'), '$[*]' COLUMNS (Amount INT PATH '$.Amount')) j);
  IF LOWER(IFNULL(Action, '')) <> 'save' THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSEIF JSON_LENGTH(IFNULL(MultiFeePay, '[]')) > 0 AND vModes <> IFNULL(Paid, 0) THEN
    SET Rcode = 0, Rmessage = 'The payment modes do not add up to the paid amount';
  ELSE
    CALL fee.SaveReceipt('Receipt', BranchId, StudentId, PaidDate, NULL, CheqDate, PreviousBalance, GrossPayable, Concession, DirectDiscount,
         NetPayable, Paid, CurrentBalance, PaidStatus, Remarks, PaymentMode, BankName, ChequeDDCardNo, FeeSaveDetails, MultiFeePay, CreatedBy,
         IpAddress, 0, NULL, NULL, NULL, 0, NULL, vNo, Rcode, Rmessage);
  END IF;
END //

-- Action: save (as fee.FeeSaveHoly; the modes carry no cheque date).
CREATE OR REPLACE PROCEDURE fee.FeeSaveHOlyWithoutdate(
  IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN PaidDate VARCHAR(50), IN CheqDate VARCHAR(50), IN PreviousBalance INT,
  IN GrossPayable INT, IN Concession INT, IN DirectDiscount INT, IN NetPayable INT, IN Paid INT, IN CurrentBalance INT,
  IN PaidStatus VARCHAR(20), IN Remarks VARCHAR(1000), IN CancelRemarks VARCHAR(1000), IN CancelDate VARCHAR(50),
  IN PaymentMode VARCHAR(50), IN BankName VARCHAR(200), IN ChequeDDCardNo VARCHAR(100), IN FeeSaveDetails JSON, IN MultiFeePay JSON,
  IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeSaveHoly(Action, BranchId, StudentId, PaidDate, CheqDate, PreviousBalance, GrossPayable, Concession, DirectDiscount, NetPayable,
       Paid, CurrentBalance, PaidStatus, Remarks, CancelRemarks, CancelDate, PaymentMode, BankName, ChequeDDCardNo, FeeSaveDetails, MultiFeePay,
       CreatedBy, IpAddress, Rmessage, Rcode);
END //

-- Action: save. One receipt for each student of StudentFeeList ([{BranchId, StudentId, PaidDate,
-- CheqDate, PreviousBalance, GrossPayable, Concession, DirectDiscount, NetPayable, Paid,
-- CurrentBalance, PaidStatus, Remarks, CancelRemarks, CancelDate, PaymentMode, BankName,
-- ChequeDDCardNo, CreatedBy, IpAddress}], dates yyyy-MM-dd) with that student's lines of
-- FeeSaveDetails; the receipts share FamilyReceiptNo (the first one's number), which Rmessage holds.
-- All or none: a student that fails rolls the others back.
CREATE OR REPLACE PROCEDURE fee.FeeSaveFamilyWise(
  IN Action VARCHAR(20), IN StudentFeeList JSON, IN FeeSaveDetails JSON, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vDone INT DEFAULT 0;
  DECLARE vFirst INT DEFAULT NULL;
  DECLARE vNo INT;
  DECLARE cBranchId, cStudentId, cPrev, cGross, cCon, cDisc, cNet, cPaid, cCur, cBy INT;
  DECLARE cPaidDate, cCheqDate, cStatus, cMode, cBank, cCheque, cIp VARCHAR(200);
  DECLARE cRemarks VARCHAR(1000);
  DECLARE cur CURSOR FOR
    SELECT j.BranchId, j.StudentId, j.PaidDate, j.CheqDate, j.PreviousBalance, j.GrossPayable, j.Concession, j.DirectDiscount, j.NetPayable,
           j.Paid, j.CurrentBalance, j.PaidStatus, j.Remarks, j.PaymentMode, j.BankName, j.ChequeDDCardNo, j.CreatedBy, j.IpAddress
      FROM JSON_TABLE(IFNULL(StudentFeeList, '[]'), '$[*]' COLUMNS (BranchId INT PATH '$.BranchId', StudentId INT PATH '$.StudentId',
           PaidDate VARCHAR(50) PATH '$.PaidDate', CheqDate VARCHAR(50) PATH '$.CheqDate', PreviousBalance INT PATH '$.PreviousBalance',
           GrossPayable INT PATH '$.GrossPayable', Concession INT PATH '$.Concession', DirectDiscount INT PATH '$.DirectDiscount',
           NetPayable INT PATH '$.NetPayable', Paid INT PATH '$.Paid', CurrentBalance INT PATH '$.CurrentBalance',
           PaidStatus VARCHAR(20) PATH '$.PaidStatus', Remarks VARCHAR(1000) PATH '$.Remarks', PaymentMode VARCHAR(50) PATH '$.PaymentMode',
           BankName VARCHAR(200) PATH '$.BankName', ChequeDDCardNo VARCHAR(100) PATH '$.ChequeDDCardNo', CreatedBy INT PATH '$.CreatedBy',
           IpAddress VARCHAR(50) PATH '$.IpAddress')) j;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET vDone = 1;
  IF LOWER(IFNULL(Action, '')) <> 'save' THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSEIF JSON_LENGTH(IFNULL(StudentFeeList, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No student given';
  ELSE
    START TRANSACTION;
    SET Rcode = 1;
    OPEN cur;
    rd: LOOP
      FETCH cur INTO cBranchId, cStudentId, cPaidDate, cCheqDate, cPrev, cGross, cCon, cDisc, cNet, cPaid, cCur, cStatus, cRemarks, cMode, cBank, cCheque, cBy, cIp;
      IF vDone = 1 THEN LEAVE rd; END IF;
      CALL fee.SaveReceipt('Receipt', cBranchId, cStudentId, cPaidDate, NULL, cCheqDate, cPrev, cGross, cCon, cDisc, cNet, cPaid, cCur,
           cStatus, cRemarks, cMode, cBank, cCheque, FeeSaveDetails, NULL, cBy, cIp, 0, NULL, NULL, NULL, 0,
           IFNULL(vFirst, fee.NextReceiptNo(cBranchId)), vNo, Rcode, Rmessage);
      IF Rcode <> 1 THEN LEAVE rd; END IF;
      SET vFirst = IFNULL(vFirst, vNo);
    END LOOP;
    CLOSE cur;
    IF Rcode = 1 THEN
      COMMIT;
      SET Rmessage = CAST(vFirst AS CHAR);
    ELSE
      ROLLBACK;
    END IF;
  END IF;
END //

-- Other fee amounts put on students (SaveFee: [{Amount, StudentId, Feeid, Monthid, Status,
-- Remarks, Row}]); a row with amount 0 removes the student's amount for that head and month.
CREATE OR REPLACE PROCEDURE fee.SaveStudentOtherAmount(
  IN BranchId INT, IN SaveFee JSON, IN CreatedBy INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpOther;
  CREATE TEMPORARY TABLE tmpOther AS
    SELECT j.StudentId, j.Feeid, j.Monthid, IFNULL(j.Amount, 0) AS Amount, j.Status, j.Remarks
      FROM JSON_TABLE(IFNULL(SaveFee, '[]'), '$[*]' COLUMNS (Amount INT PATH '$.Amount', StudentId INT PATH '$.StudentId',
           Feeid INT PATH '$.Feeid', Monthid INT PATH '$.Monthid', Status VARCHAR(50) PATH '$.Status', Remarks VARCHAR(500) PATH '$.Remarks')) j;
  IF NOT EXISTS (SELECT 1 FROM tmpOther) THEN
    SET Rcode = 0, Rmessage = 'No fee given';
  ELSEIF EXISTS (SELECT 1 FROM tmpOther t WHERE NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = t.StudentId AND s.BranchId = BranchId)) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSE
    DELETE o FROM fee.StudentOtherFee o JOIN tmpOther t ON t.StudentId = o.StudentId AND t.Feeid = o.FeeId AND t.Monthid = o.MonthId
     WHERE o.BranchId = BranchId;
    INSERT INTO fee.StudentOtherFee (BranchId, StudentId, MonthId, FeeId, Amount, Remarks, Status, CreatedBy)
    SELECT BranchId, t.StudentId, t.Monthid, t.Feeid, t.Amount, t.Remarks, t.Status, CreatedBy FROM tmpOther t WHERE t.Amount <> 0;
    SET Rcode = 1, Rmessage = 'Saved successfully';
  END IF;
  DROP TEMPORARY TABLE IF EXISTS tmpOther;
END //

-- ============================== Cancel, delete, modify ==============================
-- Cancels paid receipt ReceiptNo of BranchId (its money no longer counts); remarks are required.
CREATE OR REPLACE PROCEDURE fee.CancelReceipt(
  IN BranchId INT, IN ReceiptNo INT, IN CancelRemarks VARCHAR(1000), IN CreatedBy INT, IN ipAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vStatus VARCHAR(20) DEFAULT (SELECT r.PaidStatus FROM fee.FeeReceipt r WHERE r.BranchId = BranchId AND r.ReceiptNo = ReceiptNo);
  IF vStatus IS NULL THEN
    SET Rcode = 0, Rmessage = 'Receipt not found';
  ELSEIF IFNULL(TRIM(CancelRemarks), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Cancel remarks are required';
  ELSEIF vStatus IN ('Cancel', 'Deleted') THEN
    SET Rcode = 0, Rmessage = 'Receipt is already cancelled';
  ELSEIF vStatus = 'Unpaid' THEN
    SET Rcode = 0, Rmessage = 'Receipt is not paid';
  ELSE
    UPDATE fee.FeeReceipt r SET r.PaidStatus = 'Cancel', r.IsActive = 0, r.CancelRemarks = CancelRemarks, r.CancelDate = CURDATE(),
           r.ModifiedBy = CreatedBy, r.ModifiedOn = NOW()
     WHERE r.BranchId = BranchId AND r.ReceiptNo = ReceiptNo;
    SET Rcode = 1, Rmessage = 'Receipt cancelled successfully';
  END IF;
END //

-- Cancels unpaid challan ChallanNo (its display number, or its receipt number) of BranchId.
CREATE OR REPLACE PROCEDURE fee.CancelChallan(
  IN BranchId INT, IN ChallanNo VARCHAR(50), IN CancelRemarks VARCHAR(1000), IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vId INT;
  DECLARE vStatus VARCHAR(20);
  SELECT r.ReceiptId, r.PaidStatus INTO vId, vStatus FROM fee.FeeReceipt r
   WHERE r.BranchId = BranchId AND r.ReceiptType = 'Challan' AND (r.ChallanNo = ChallanNo OR CAST(r.ReceiptNo AS CHAR) = ChallanNo) LIMIT 1;
  IF vId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Challan not found';
  ELSEIF vStatus <> 'Unpaid' THEN
    SET Rcode = 0, Rmessage = CONCAT('Challan is ', vStatus, ' and cannot be cancelled');
  ELSE
    UPDATE fee.FeeReceipt r SET r.PaidStatus = 'Cancel', r.CancelRemarks = CancelRemarks, r.CancelDate = CURDATE(),
           r.ModifiedBy = CreatedBy, r.ModifiedOn = NOW()
     WHERE r.ReceiptId = vId;
    SET Rcode = 1, Rmessage = 'Challan cancelled successfully';
  END IF;
END //

-- Deletes receipt ReceiptNo of StudentId in BranchId: it stays listed as deleted (who and when).
CREATE OR REPLACE PROCEDURE fee.DeletedStudentFeeByReceiptNo(
  IN BranchId INT, IN ReceiptNo INT, IN StudentId INT, IN DeletedBy INT, IN DeletedIPAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  UPDATE fee.FeeReceipt r SET r.PaidStatus = 'Deleted', r.IsActive = 0, r.DeletedBy = DeletedBy, r.DeletedDate = NOW(),
         r.DeletedIPAddress = DeletedIPAddress
   WHERE r.BranchId = BranchId AND r.ReceiptNo = ReceiptNo AND r.StudentId = StudentId AND r.PaidStatus <> 'Deleted';
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = 'Receipt deleted successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Receipt not found';
  END IF;
END //

-- The rows of the cancelled / deleted receipt lists (pStatus 'Cancel' / 'Deleted') of a branch.
CREATE OR REPLACE PROCEDURE fee.ReceiptList(IN pBranchId INT, IN pStatus VARCHAR(20))
BEGIN
  SELECT r.StudentId, s.StudentName, s.FatherName, c.ClassName, sec.SectionName, s.AdmissionNumber,
         DATE_FORMAT(s.AdmissionDate, '%d-%m-%Y') AS AdmissionDate, s.AdmissionStatus, s.MobileNo1, s.AddressLine1,
         r.ReceiptNo AS Receiptno, DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y') AS PaidDate, r.GrossPayable, r.Concession, r.DirectDiscount,
         r.NetPayable, CAST(r.Amount AS SIGNED) AS Paid, r.CurrentBalance AS Balance, r.CancelRemarks,
         DATE_FORMAT(r.CancelDate, '%d-%m-%Y') AS CancelDate, r.PaymentMode, r.BankName, r.ChequeDDCardNo, b.BranchName, r.BranchId,
         IFNULL(u.UserName, '') AS StaffName, IFNULL(u.UserName, '') AS Staffname, DATE_FORMAT(r.DeletedDate, '%d-%m-%Y') AS DeletedDate
    FROM fee.FeeReceipt r
    JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
    JOIN dbo.BranchMaster b ON b.BranchId = r.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN dbo.UserMaster u ON u.UserId = IF(pStatus = 'Deleted', r.DeletedBy, r.ModifiedBy)
   WHERE r.BranchId = pBranchId AND r.PaidStatus = pStatus
   ORDER BY r.ReceiptNo;
END //

-- The cancelled receipts of BranchId.
CREATE OR REPLACE PROCEDURE dbo.GetFeeCancelReceipt(IN BranchId INT, IN SchoolId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL fee.ReceiptList(BranchId, 'Cancel');
END //

-- The deleted receipts of BranchId (who deleted them: Staffname, when: DeletedDate).
CREATE OR REPLACE PROCEDURE dbo.GetFeeDeleteReceipt(IN BranchId INT, IN SchoolId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL fee.ReceiptList(BranchId, 'Deleted');
END //

-- One receipt or challan as the modify screens read it (ReceiptNo: its number or challan number).
CREATE OR REPLACE PROCEDURE fee.ReceiptRow(IN pBranchId INT, IN pReceiptNo VARCHAR(50))
BEGIN
  SELECT r.ReceiptId AS Id, r.StudentId, s.StudentName, s.FatherName, c.ClassName, sec.SectionName, s.AdmissionNumber,
         CAST(r.Amount AS SIGNED) AS Paid, DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y') AS PaidDate, DATE_FORMAT(r.ClearDate, '%d-%m-%Y') AS ClearDate,
         r.PaymentMode, r.BankName, r.ChequeDDCardNo, r.Remarks, r.PaidStatus, DATE_FORMAT(r.ChallanDate, '%d-%m-%Y') AS ChallanDate,
         r.LateFine, r.TransactionId, r.RecvFeeRemarks, r.ReceiptNo AS Receiptno, r.ChallanNo AS ChallanDisplayNo, r.NetPayable
    FROM fee.FeeReceipt r
    JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE r.BranchId = pBranchId AND (CAST(r.ReceiptNo AS CHAR) = pReceiptNo OR r.ChallanNo = pReceiptNo) AND r.PaidStatus <> 'Deleted';
END //

-- Action: get (the receipt ReceiptNo), any other (update): changes the paid date, payment mode,
-- bank, cheque number, remarks and status of the receipt.
CREATE OR REPLACE PROCEDURE fee.ModifyFeeSlip(
  IN Action VARCHAR(20), IN BranchId INT, IN ReceiptNo VARCHAR(50), IN PaidDate VARCHAR(50), IN PaymentMode VARCHAR(50), IN CreatedBy INT,
  IN IPAddress VARCHAR(50), IN Remarks VARCHAR(1000), IN PaidStatus VARCHAR(20), IN BankName VARCHAR(200), IN ChequeNo VARCHAR(100),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM fee.FeeReceipt r WHERE r.BranchId = BranchId AND CAST(r.ReceiptNo AS CHAR) = ReceiptNo AND r.PaidStatus <> 'Deleted') THEN
    SET Rcode = 0, Rmessage = 'Receipt not found';
  ELSEIF LOWER(Action) = 'get' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    UPDATE fee.FeeReceipt r
       SET r.ReceiptDate = IFNULL(fee.ToDate(PaidDate), r.ReceiptDate), r.PaymentMode = IFNULL(PaymentMode, r.PaymentMode),
           r.BankName = IFNULL(BankName, r.BankName), r.ChequeDDCardNo = IFNULL(ChequeNo, r.ChequeDDCardNo),
           r.Remarks = IFNULL(Remarks, r.Remarks), r.PaidStatus = IFNULL(NULLIF(PaidStatus, ''), r.PaidStatus),
           r.ModifiedBy = CreatedBy, r.ModifiedOn = NOW()
     WHERE r.BranchId = BranchId AND CAST(r.ReceiptNo AS CHAR) = ReceiptNo;
    SET Rcode = 1, Rmessage = 'Receipt updated successfully';
  END IF;
  CALL fee.ReceiptRow(BranchId, IF(LOWER(Action) = 'get', ReceiptNo, NULL));
END //

-- Action: get (the challan ReceiptNo), unpaid (a received challan back to unpaid), modifylatefee
-- (changes LateFine and RecvFeeRemarks of an unpaid challan), any other (paid: receives the
-- challan on PaidDate, with mode, cheque, bank, clear date, transaction; a LateFine > 0 is added
-- to the challan as a line of fee head FeeId in the month paid).
CREATE OR REPLACE PROCEDURE fee.ModifyChallanFee(
  IN Action VARCHAR(20), IN BranchId INT, IN ReceiptNo VARCHAR(50), IN PaymentMode VARCHAR(50), IN CreatedBy INT, IN IPAddress VARCHAR(50),
  IN PaidDate VARCHAR(50), IN ClearDate VARCHAR(50), IN ChequeNo VARCHAR(100), IN BankName VARCHAR(200), IN FeeId INT, IN LateFine INT,
  IN RecvFeeRemarks VARCHAR(1000), IN TransactionId VARCHAR(100), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vId INT;
  DECLARE vStatus VARCHAR(20);
  SELECT r.ReceiptId, r.PaidStatus INTO vId, vStatus FROM fee.FeeReceipt r
   WHERE r.BranchId = BranchId AND r.ReceiptType = 'Challan' AND (CAST(r.ReceiptNo AS CHAR) = ReceiptNo OR r.ChallanNo = ReceiptNo) LIMIT 1;
  IF vId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Challan not found';
  ELSEIF Action = 'get' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSEIF Action = 'unpaid' THEN
    IF vStatus <> 'Paid' THEN
      SET Rcode = 0, Rmessage = 'Challan is not paid';
    ELSE
      DELETE d FROM fee.FeeReceiptDetail d JOIN fee.FeeReceipt r ON r.ReceiptId = d.ReceiptId
       WHERE d.ReceiptId = vId AND r.LateFine > 0 AND d.FeeId = IFNULL(NULLIF(FeeId, 0), -1) AND d.Paid = r.LateFine;
      UPDATE fee.FeeReceipt r SET r.PaidStatus = 'Unpaid', r.IsActive = 0, r.Amount = r.Amount - r.LateFine, r.LateFine = 0,
             r.ReceiptDate = r.ChallanDate, r.ClearDate = NULL, r.PaymentMode = NULL, r.ChequeDDCardNo = NULL, r.BankName = NULL,
             r.TransactionId = NULL, r.RecvFeeRemarks = RecvFeeRemarks, r.ModifiedBy = CreatedBy, r.ModifiedOn = NOW()
       WHERE r.ReceiptId = vId;
      SET Rcode = 1, Rmessage = 'Challan marked unpaid';
    END IF;
  ELSEIF Action = 'modifylatefee' THEN
    IF vStatus <> 'Unpaid' THEN
      SET Rcode = 0, Rmessage = 'Late fee can be changed only on an unpaid challan';
    ELSE
      UPDATE fee.FeeReceipt r SET r.LateFine = IFNULL(LateFine, 0), r.RecvFeeRemarks = RecvFeeRemarks, r.ModifiedBy = CreatedBy, r.ModifiedOn = NOW()
       WHERE r.ReceiptId = vId;
      SET Rcode = 1, Rmessage = 'Late fee updated';
    END IF;
  ELSEIF vStatus <> 'Unpaid' THEN
    SET Rcode = 0, Rmessage = CONCAT('Challan is ', vStatus);
  ELSEIF fee.ToDate(PaidDate) IS NULL THEN
    SET Rcode = 0, Rmessage = 'Paid date is required';
  ELSE
    IF IFNULL(LateFine, 0) > 0 AND IFNULL(FeeId, 0) > 0 THEN
      INSERT INTO fee.FeeReceiptDetail (ReceiptId, BranchId, StudentId, MonthId, FeeId, GrossPayable, NetPayable, Paid)
      SELECT r.ReceiptId, r.BranchId, r.StudentId, MONTH(fee.ToDate(PaidDate)), FeeId, LateFine, LateFine, LateFine FROM fee.FeeReceipt r WHERE r.ReceiptId = vId;
    END IF;
    UPDATE fee.FeeReceipt r SET r.PaidStatus = 'Paid', r.IsActive = 1, r.ReceiptDate = fee.ToDate(PaidDate), r.ClearDate = fee.ToDate(ClearDate),
           r.PaymentMode = PaymentMode, r.ChequeDDCardNo = ChequeNo, r.BankName = BankName, r.TransactionId = TransactionId,
           r.LateFine = IF(IFNULL(FeeId, 0) > 0, IFNULL(LateFine, 0), 0), r.Amount = r.Amount + IF(IFNULL(FeeId, 0) > 0, IFNULL(LateFine, 0), 0),
           r.RecvFeeRemarks = RecvFeeRemarks, r.ModifiedBy = CreatedBy, r.ModifiedOn = NOW()
     WHERE r.ReceiptId = vId;
    SET Rcode = 1, Rmessage = 'Challan received successfully';
  END IF;
  CALL fee.ReceiptRow(BranchId, IF(Action = 'get' AND Rcode = 1, ReceiptNo, NULL));
END //

-- Clears cheque Id (a receipt paid by cheque, status 'Cheque') of receipt ReceiptNo: it becomes
-- paid, cleared today.
CREATE OR REPLACE PROCEDURE fee.ModifyChequeFee(
  IN Id INT, IN BranchId INT, IN ReceiptNo VARCHAR(50), IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vStatus VARCHAR(20) DEFAULT (SELECT r.PaidStatus FROM fee.FeeReceipt r
                                        WHERE r.ReceiptId = Id AND r.BranchId = BranchId AND CAST(r.ReceiptNo AS CHAR) = ReceiptNo);
  IF vStatus IS NULL THEN
    SET Rcode = 0, Rmessage = 'Cheque not found';
  ELSEIF vStatus <> 'Cheque' THEN
    SET Rcode = 0, Rmessage = CONCAT('Cheque is already ', vStatus);
  ELSE
    UPDATE fee.FeeReceipt r SET r.PaidStatus = 'Paid', r.IsActive = 1, r.ClearDate = CURDATE(), r.ModifiedBy = CreatedBy, r.ModifiedOn = NOW()
     WHERE r.ReceiptId = Id;
    SET Rcode = 1, Rmessage = 'Cheque cleared successfully';
  END IF;
END //

-- Action: get (the receipt ReceiptNo), ChequeBounce (its cheque bounced: the receipt no longer
-- counts, FineAmount is kept as its late fine).
CREATE OR REPLACE PROCEDURE fee.ChequeBouncesch(
  IN Action VARCHAR(20), IN BranchId INT, IN FineAmount INT, IN ReceiptNo VARCHAR(50), IN chequeNo VARCHAR(100), IN BankName VARCHAR(200),
  IN PaymentMode VARCHAR(50), IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vStatus VARCHAR(20) DEFAULT (SELECT r.PaidStatus FROM fee.FeeReceipt r WHERE r.BranchId = BranchId AND CAST(r.ReceiptNo AS CHAR) = ReceiptNo);
  IF vStatus IS NULL THEN
    SET Rcode = 0, Rmessage = 'Receipt not found';
  ELSEIF Action = 'get' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSEIF vStatus NOT IN ('Paid', 'Cheque') THEN
    SET Rcode = 0, Rmessage = CONCAT('Receipt is ', vStatus);
  ELSE
    UPDATE fee.FeeReceipt r SET r.PaidStatus = 'Bounce', r.IsActive = 0, r.LateFine = IFNULL(FineAmount, 0),
           r.ModifiedBy = CreatedBy, r.ModifiedOn = NOW()
     WHERE r.BranchId = BranchId AND CAST(r.ReceiptNo AS CHAR) = ReceiptNo;
    SET Rcode = 1, Rmessage = 'Cheque bounce saved';
  END IF;
  CALL fee.ReceiptRow(BranchId, IF(Action = 'get' AND Rcode = 1, ReceiptNo, NULL));
END //

-- Action: get (the receipts of BranchId paid with cheque chequeNo), any other (update: sets the
-- payment mode, cheque number and bank of receipt ReceiptNo).
CREATE OR REPLACE PROCEDURE fee.DisplayChequeDetails(
  IN Action VARCHAR(20), IN BranchId INT, IN ReceiptNo VARCHAR(50), IN chequeNo VARCHAR(100), IN BankName VARCHAR(200),
  IN PaymentMode VARCHAR(50), IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action = 'get' THEN
    SET Rcode = 1, Rmessage = 'Success';
    SELECT r.ReceiptId AS Id, r.ReceiptNo AS Receiptno, r.StudentId, s.StudentName, s.AdmissionNumber, r.ChequeDDCardNo, r.BankName,
           r.PaymentMode, DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y') AS PaidDate, CAST(r.Amount AS SIGNED) AS Paid, r.PaidStatus
      FROM fee.FeeReceipt r JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
     WHERE r.BranchId = BranchId AND r.ChequeDDCardNo = chequeNo AND r.PaidStatus <> 'Deleted'
     ORDER BY r.ReceiptNo;
  ELSE
    UPDATE fee.FeeReceipt r SET r.PaymentMode = PaymentMode, r.ChequeDDCardNo = chequeNo, r.BankName = BankName,
           r.ModifiedBy = CreatedBy, r.ModifiedOn = NOW()
     WHERE r.BranchId = BranchId AND CAST(r.ReceiptNo AS CHAR) = ReceiptNo AND r.PaidStatus <> 'Deleted';
    IF ROW_COUNT() > 0 THEN
      SET Rcode = 1, Rmessage = 'Cheque details updated';
    ELSE
      SET Rcode = 0, Rmessage = 'Receipt not found';
    END IF;
    SELECT r.ReceiptId AS Id FROM fee.FeeReceipt r WHERE 1 = 0;
  END IF;
END //

-- Action: get ([0] the receipt ReceiptNo, [1] its payment modes), any other (update: the modes of
-- UpdateMultiPAy [{StudentId, ReceiptNo, BankName, ReffNo, PaymentMode, PaymentId}] and the
-- receipt's paid date and remarks).
CREATE OR REPLACE PROCEDURE fee.ModifyFeeSlipMulti(
  IN Action VARCHAR(20), IN BranchId INT, IN ReceiptNo VARCHAR(50), IN UpdateMultiPAy JSON, IN PaidDate VARCHAR(50), IN CreatedBy INT,
  IN IPAddress VARCHAR(50), IN Remarks VARCHAR(1000), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vId INT DEFAULT (SELECT r.ReceiptId FROM fee.FeeReceipt r WHERE r.BranchId = BranchId AND CAST(r.ReceiptNo AS CHAR) = ReceiptNo
                            AND r.PaidStatus <> 'Deleted');
  IF vId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Receipt not found';
  ELSEIF Action = 'get' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    UPDATE fee.FeeReceiptPayment p
      JOIN JSON_TABLE(IFNULL(UpdateMultiPAy, '[]'), '$[*]' COLUMNS (PaymentId INT PATH '$.PaymentId', BankName VARCHAR(200) PATH '$.BankName',
           ReffNo VARCHAR(100) PATH '$.ReffNo', PaymentMode VARCHAR(50) PATH '$.PaymentMode')) j ON j.PaymentId = p.PaymentId
       SET p.BankName = j.BankName, p.ReffNo = j.ReffNo, p.PaymentMode = j.PaymentMode
     WHERE p.ReceiptId = vId;
    UPDATE fee.FeeReceipt r SET r.ReceiptDate = IFNULL(fee.ToDate(PaidDate), r.ReceiptDate), r.Remarks = IFNULL(Remarks, r.Remarks),
           r.ModifiedBy = CreatedBy, r.ModifiedOn = NOW()
     WHERE r.ReceiptId = vId;
    SET Rcode = 1, Rmessage = 'Receipt updated successfully';
  END IF;
  CALL fee.ReceiptRow(BranchId, IF(Action = 'get' AND Rcode = 1, ReceiptNo, NULL));
  SELECT p.PaymentId, p.StudentId, r.ReceiptNo, p.PaymentMode, p.BankName, p.ReffNo, p.Amount, p.MonthId,
         DATE_FORMAT(p.Chequedate, '%d-%m-%Y') AS Chequedate
    FROM fee.FeeReceiptPayment p JOIN fee.FeeReceipt r ON r.ReceiptId = p.ReceiptId
   WHERE p.ReceiptId = vId AND Action = 'get' ORDER BY p.PaymentId;
END //

-- ============================== Fee slips ==============================
-- Action: getfeeslip. [0] receipt Receiptno of BranchId (of StudentId when it is given), [1] its
-- lines, [2] totals by fee head; Rcode 0 when there is no such receipt.
CREATE OR REPLACE PROCEDURE fee.FeeSlip1(
  IN Action VARCHAR(20), IN BranchId INT, IN Receiptno INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpSlipKey;
  CREATE TEMPORARY TABLE tmpSlipKey AS
    SELECT r.ReceiptId FROM fee.FeeReceipt r
     WHERE LOWER(IFNULL(Action, '')) = 'getfeeslip' AND r.BranchId = BranchId AND r.ReceiptNo = Receiptno
       AND (IFNULL(StudentId, 0) = 0 OR r.StudentId = StudentId) AND r.PaidStatus <> 'Deleted';
  SET Rcode = IF(EXISTS (SELECT 1 FROM tmpSlipKey), 1, 0), Rmessage = IF(Rcode = 1, 'Success', 'No Record Found !');
  CALL fee.SlipSets();
END //

-- Action: getfeeslip (as fee.FeeSlip1: a challan as an American-style invoice).
CREATE OR REPLACE PROCEDURE fee.FeeSlip1AmericanChallan(
  IN Action VARCHAR(20), IN BranchId INT, IN Receiptno INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeSlip1(Action, BranchId, Receiptno, StudentId, Rmessage, Rcode);
END //

-- Action: getfeeslip (as fee.FeeSlip1: the receipt of an American-style invoice).
CREATE OR REPLACE PROCEDURE fee.FeeSlip1AmericanReceipt(
  IN Action VARCHAR(20), IN BranchId INT, IN Receiptno INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeSlip1(Action, BranchId, Receiptno, StudentId, Rmessage, Rcode);
END //

-- Action: getfeeslip (as fee.FeeSlip1; [0] also has the receipt's totals, OtherFee and balances).
CREATE OR REPLACE PROCEDURE fee.FeeSlipWithoutHead(
  IN Action VARCHAR(20), IN BranchId INT, IN Receiptno INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeSlip1(Action, BranchId, Receiptno, StudentId, Rmessage, Rcode);
END //

-- Action: getfeeslip (any value: the scholar slip names no action).
CREATE OR REPLACE PROCEDURE fee.FeeSlipScholar1(
  IN Action VARCHAR(20), IN BranchId INT, IN Receiptno INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeSlip1('getfeeslip', BranchId, Receiptno, StudentId, Rmessage, Rcode);
END //

-- Action: getfeeslip (receipt Receiptno of BranchId, whoever's it is).
CREATE OR REPLACE PROCEDURE fee.FeeSlip1ReceiptWise(
  IN Action VARCHAR(20), IN BranchId INT, IN Receiptno INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeSlip1(Action, BranchId, Receiptno, 0, Rmessage, Rcode);
END //

-- Action: getfeeslip (as fee.FeeSlip1).
CREATE OR REPLACE PROCEDURE fee.FeeSlipMulti(
  IN Action VARCHAR(20), IN BranchId INT, IN Receiptno INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeSlip1(Action, BranchId, Receiptno, StudentId, Rmessage, Rcode);
END //

-- Action: getfeeslip (as fee.FeeSlip1, and [3] the receipt's payment modes).
CREATE OR REPLACE PROCEDURE fee.FeeSlipMultiMode(
  IN Action VARCHAR(20), IN BranchId INT, IN Receiptno INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.FeeSlip1(Action, BranchId, Receiptno, StudentId, Rmessage, Rcode);
  SELECT p.PaymentMode, p.BankName, p.ReffNo, p.Amount, DATE_FORMAT(IFNULL(p.Chequedate, r.ReceiptDate), '%d-%m-%Y') AS `Date`,
         p.BranchId, r.ReceiptNo, p.StudentId
    FROM tmpSlipKey k JOIN fee.FeeReceiptPayment p ON p.ReceiptId = k.ReceiptId JOIN fee.FeeReceipt r ON r.ReceiptId = p.ReceiptId
   ORDER BY p.PaymentId;
END //

-- Action: getfeeslip. The receipts saved together for family Acid (FamilyReceiptNo = Receiptno).
CREATE OR REPLACE PROCEDURE fee.FeeSlipFamilywise(
  IN Action VARCHAR(20), IN BranchId INT, IN Receiptno INT, IN Acid INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpSlipKey;
  CREATE TEMPORARY TABLE tmpSlipKey AS
    SELECT r.ReceiptId FROM fee.FeeReceipt r JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
     WHERE LOWER(IFNULL(Action, '')) = 'getfeeslip' AND r.BranchId = BranchId AND IFNULL(r.FamilyReceiptNo, r.ReceiptNo) = Receiptno
       AND (IFNULL(Acid, 0) = 0 OR s.ACID = Acid) AND r.PaidStatus <> 'Deleted';
  SET Rcode = IF(EXISTS (SELECT 1 FROM tmpSlipKey), 1, 0), Rmessage = IF(Rcode = 1, 'Success', 'No Record Found !');
  CALL fee.SlipSets();
END //

-- Action: getfeeslip. The slips of the receipts in BulkChallan ([{BranchId, Receiptno, StudentId}]).
CREATE OR REPLACE PROCEDURE fee.sp_BulkPrintChallan(IN Action VARCHAR(20), IN BulkChallan JSON, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpSlipKey;
  CREATE TEMPORARY TABLE tmpSlipKey AS
    SELECT DISTINCT r.ReceiptId FROM fee.FeeReceipt r
      JOIN JSON_TABLE(IFNULL(BulkChallan, '[]'), '$[*]' COLUMNS (BranchId INT PATH '$.BranchId', Receiptno INT PATH '$.Receiptno',
           StudentId INT PATH '$.StudentId')) j ON j.BranchId = r.BranchId AND j.Receiptno = r.ReceiptNo
           AND (IFNULL(j.StudentId, 0) = 0 OR j.StudentId = r.StudentId)
     WHERE LOWER(IFNULL(Action, '')) = 'getfeeslip' AND r.PaidStatus <> 'Deleted';
  SET Rcode = IF(EXISTS (SELECT 1 FROM tmpSlipKey), 1, 0), Rmessage = IF(Rcode = 1, 'Success', 'No Record Found !');
  CALL fee.SlipSets();
END //

-- Action: getfeeslip. What family Acid owes up to month order FirstMonthOrder: [0] its students
-- with the branch heading (no receipt yet: Receiptno 0), [1] the lines due with StudentId.
CREATE OR REPLACE PROCEDURE fee.ViewFeeSlipTotal(
  IN Action VARCHAR(20), IN BranchId INT, IN FirstMonthOrder INT, IN Acid INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.LoadStudents(BranchId, -1, IF(LOWER(IFNULL(Action, '')) = 'getfeeslip' AND IFNULL(Acid, 0) > 0, Acid, -1));
  CALL fee.LoadDue(FirstMonthOrder, 0);
  SET Rcode = IF(EXISTS (SELECT 1 FROM tmpProfile), 1, 0), Rmessage = IF(Rcode = 1, 'Success', 'No Record Found !');
  SELECT p.Acid, p.BranchId, b.BranchName, b.AddressLine1 AS BranchAddressLine1, b.AddressLine2 AS BranchAddressLine2,
         b.MobileNo1 AS BranchMobile1, b.MobileNo2 AS BranchMobile2, b.AddressLine3 AS BranchAddressLine3, b.AddressLine4 AS BranchAddressLine4,
         b.AffilatedBy AS AffilationIdBy, b.BranchRegistrationNo, p.ClassName AS ClassMasterName, p.SectionName, p.StudentName, p.FatherName,
         p.MotherName, p.AdmissionNumber, p.EnrollmentNo, p.MobileNo1, p.AddressLine1, p.AddressLine2, 0 AS Receiptno, p.StudentId,
         DATE_FORMAT(CURDATE(), '%d-%m-%Y') AS PaidDate, NULL AS ChallanDate, NULL AS ValidTillDate, NULL AS Remarks, NULL AS PaymentMode,
         NULL AS BankName, NULL AS ChequeDDCardNo,
         (SELECT GROUP_CONCAT(DISTINCT d.Months ORDER BY d.MonthOrder SEPARATOR ', ') FROM tmpFeeDue d WHERE d.StudentId = p.StudentId) AS Months,
         b.BranchLogo, b.AffiliationNo, NULL AS ChallanDisplayNo, NULL AS TransactionId, 'Unpaid' AS PaidStatus, p.ConcessionName,
         NULL AS ChequeDate, DATE_FORMAT(p.DOB, '%d-%m-%Y') AS DOB, p.RouteName, p.FeeGroup, p.HostelNo, DATE_FORMAT(NOW(), '%H:%i') AS `Time`,
         (SELECT ss.SessionName FROM dbo.SessionMaster ss WHERE ss.BranchId = p.BranchId AND ss.IsActive = 1 ORDER BY ss.SessionId DESC LIMIT 1) AS `Session`,
         p.RollNo, NULL AS StaffName
    FROM tmpProfile p JOIN dbo.BranchMaster b ON b.BranchId = p.BranchId ORDER BY p.StudentName;
  SELECT d.* FROM tmpFeeDue d ORDER BY d.StudentId, d.MonthOrder, d.FeeId;
END //

-- The challans of quarter QuarterId for the active students of class ClassId (SectionId,
-- FeeGroupId 0 = all; pList: comma-separated student ids, NULL = all), as bills: [0] the challans,
-- [1] their lines with srno, [2] totals by head with the amount in words.
CREATE OR REPLACE PROCEDURE fee.QuarterBills(
  IN pBranchId INT, IN pClassId INT, IN pFeeGroupId INT, IN pSectionId INT, IN pQuarterId INT, IN pList VARCHAR(4000),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpSlipKey;
  CREATE TEMPORARY TABLE tmpSlipKey AS
    SELECT r.ReceiptId FROM fee.FeeReceipt r JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
     WHERE r.BranchId = pBranchId AND r.ReceiptType = 'Challan' AND r.QuarterId = pQuarterId AND r.PaidStatus NOT IN ('Cancel', 'Deleted')
       AND s.ClassId = pClassId AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
       AND (IFNULL(pFeeGroupId, 0) = 0 OR s.FeeGroupId = pFeeGroupId)
       AND (pList IS NULL OR FIND_IN_SET(s.StudentMasterId, REPLACE(pList, ' ', '')) > 0);
  SET Rcode = IF(EXISTS (SELECT 1 FROM tmpSlipKey), 1, 0), Rmessage = IF(Rcode = 1, 'Success', 'No Record Found !');
  CALL fee.SlipSets();
END //

-- The bills (challans) of quarter QuarterId for a class, made by fee.VerifiedModelChallan.
CREATE OR REPLACE PROCEDURE fee.`generatebill2-testing`(
  IN BranchId INT, IN ClassId INT, IN FeeGroupId INT, IN SectionId INT, IN QuarterId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.QuarterBills(BranchId, ClassId, FeeGroupId, SectionId, QuarterId, NULL, Rmessage, Rcode);
END //

-- Action: any (the caller sends its own). The same for the students of StudentIdList ('1,2,3').
CREATE OR REPLACE PROCEDURE fee.generatebill2ParticularStudent(
  IN Action VARCHAR(20), IN BranchId INT, IN ClassId INT, IN FeeGroupId INT, IN SectionId INT, IN QuarterId INT, IN StudentIdList VARCHAR(4000),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.QuarterBills(BranchId, ClassId, FeeGroupId, SectionId, QuarterId, IFNULL(StudentIdList, ''), Rmessage, Rcode);
END //

-- Makes the challans of quarter QuarterId (fee months of order (QuarterId-1)*3+1 .. QuarterId*3)
-- for the students of lstStudentId ([{IndexNo, StudentId}]) in class ClassId: one challan a
-- student with the lines still due in those months; a student who already has a live challan for
-- the quarter, or owes nothing, is skipped. pPrefix starts the challan numbers.
CREATE OR REPLACE PROCEDURE fee.MakeQuarterChallans(
  IN pAction VARCHAR(20), IN pBranchId INT, IN pClassId INT, IN pList JSON, IN pQuarterId INT, IN pCreatedBy INT, IN pIPAddress VARCHAR(50),
  IN pPrefix VARCHAR(10), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vDone INT DEFAULT 0;
  DECLARE vStudentId, vNo, vCount INT DEFAULT 0;
  DECLARE cur CURSOR FOR
    SELECT DISTINCT s.StudentMasterId FROM JSON_TABLE(IFNULL(pList, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) j
      JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId
     WHERE s.BranchId = pBranchId AND s.ClassId = pClassId AND s.IsActive = 1
       AND NOT EXISTS (SELECT 1 FROM fee.FeeReceipt r WHERE r.StudentId = s.StudentMasterId AND r.ReceiptType = 'Challan'
                        AND r.QuarterId = pQuarterId AND r.PaidStatus NOT IN ('Cancel', 'Deleted'));
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET vDone = 1;
  IF LOWER(IFNULL(pAction, '')) <> 'save' THEN
    SET Rcode = 0, Rmessage = 'Invalid action';
  ELSEIF IFNULL(pQuarterId, 0) NOT BETWEEN 1 AND 4 THEN
    SET Rcode = 0, Rmessage = 'Invalid quarter';
  ELSE
    OPEN cur;
    rd: LOOP
      FETCH cur INTO vStudentId;
      IF vDone = 1 THEN LEAVE rd; END IF;
      CALL fee.LoadStudents(pBranchId, vStudentId, 0);
      CALL fee.LoadDue(0, 0);
      DELETE FROM tmpFeeDue WHERE MonthOrder NOT BETWEEN (pQuarterId - 1) * 3 + 1 AND pQuarterId * 3;
      IF EXISTS (SELECT 1 FROM tmpFeeDue) THEN
        SET vNo = fee.NextReceiptNo(pBranchId);
        INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, IsActive, ReceiptNo, ReceiptType, ChallanNo, ChallanDate,
               QuarterId, GrossPayable, Concession, NetPayable, PaidStatus, CreatedBy, IpAddress)
        SELECT pBranchId, vStudentId, SUM(d.NetPayable), CURDATE(), 0, vNo, 'Challan', CONCAT(pPrefix, pBranchId, '-', vNo), CURDATE(),
               pQuarterId, SUM(d.GrossPayable), SUM(d.Concession), SUM(d.NetPayable), 'Unpaid', pCreatedBy, pIPAddress
          FROM tmpFeeDue d;
        INSERT INTO fee.FeeReceiptDetail (ReceiptId, BranchId, StudentId, MonthId, FeeId, GrossPayable, Concession, NetPayable, Paid)
        SELECT LAST_INSERT_ID(), pBranchId, d.StudentId, d.MonthValue, d.FeeId, d.GrossPayable, d.Concession, d.NetPayable, d.NetPayable
          FROM tmpFeeDue d;
        SET vCount = vCount + 1;
      END IF;
    END LOOP;
    CLOSE cur;
    SET Rcode = IF(vCount > 0, 1, 0), Rmessage = IF(vCount > 0, CONCAT(vCount, ' challan(s) generated'), 'No challan generated');
  END IF;
END //

-- Action: save (challans of the quarter, numbered CH<branch>-<n>).
CREATE OR REPLACE PROCEDURE fee.VerifiedModelChallan(
  IN Action VARCHAR(20), IN BranchId INT, IN ClassId INT, IN lstStudentId JSON, IN QuarterId INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.MakeQuarterChallans(Action, BranchId, ClassId, lstStudentId, QuarterId, CreatedBy, IPAddress, 'CH', Rmessage, Rcode);
END //

-- Action: save (as fee.VerifiedModelChallan; invoices numbered INV<branch>-<n>).
CREATE OR REPLACE PROCEDURE fee.VerifiedAmericanChallan(
  IN Action VARCHAR(20), IN BranchId INT, IN ClassId INT, IN lstStudentId JSON, IN QuarterId INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.MakeQuarterChallans(Action, BranchId, ClassId, lstStudentId, QuarterId, CreatedBy, IPAddress, 'INV', Rmessage, Rcode);
END //

-- ============================== Lists ==============================
-- The challans of the student with admission number AdmissionNo in BranchId.
CREATE OR REPLACE PROCEDURE fee.AdmNoWiseChallanDetail(IN BranchId INT, IN AdmissionNo VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT r.BranchId, r.ChallanNo AS ChallanDisplayNo, DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y') AS PaidDate, CAST(r.Amount AS SIGNED) AS Paid,
         r.PaidStatus, IFNULL(CONCAT('Q', r.QuarterId), '') AS Quarter, r.ReceiptNo AS Receiptno, r.StudentId
    FROM fee.FeeReceipt r JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
   WHERE r.BranchId = BranchId AND s.AdmissionNumber = AdmissionNo AND r.ReceiptType = 'Challan' AND r.PaidStatus <> 'Deleted'
   ORDER BY r.ReceiptNo;
END //

-- The cheque payments of the student with admission number AdmissionNo in BranchId (Id: for
-- fee.ModifyChequeFee).
CREATE OR REPLACE PROCEDURE fee.AdmNoWiseChequeDetail(IN BranchId INT, IN AdmissionNo VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT r.ReceiptId AS Id, r.BranchId, r.StudentId, r.ReceiptNo AS Receiptno, r.ChequeDDCardNo, DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y') AS PaidDate,
         CAST(r.Amount AS SIGNED) AS Paid, r.PaidStatus, IFNULL(CONCAT('Q', r.QuarterId), '') AS Quarter
    FROM fee.FeeReceipt r JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
   WHERE r.BranchId = BranchId AND s.AdmissionNumber = AdmissionNo AND r.PaymentMode = 'Cheque' AND r.PaidStatus <> 'Deleted'
   ORDER BY r.ReceiptNo;
END //

-- Action: get. The challans of class ClassId / SectionId (0 = all) in BranchId that hold month
-- MonthId (0 = any).
CREATE OR REPLACE PROCEDURE fee.GetAllChallanModel(
  IN Action VARCHAR(20), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN MonthId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = IF(LOWER(IFNULL(Action, '')) = 'get', 1, 0), Rmessage = IF(Rcode = 1, 'Success', 'Invalid action');
  SELECT r.BranchId, r.StudentId, r.ReceiptNo AS Receiptno, DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y') AS PaidDate, s.StudentName, r.PaidStatus,
         r.NetPayable, CAST(r.Amount AS SIGNED) AS Paid, r.ChallanNo AS ChallanDisplayNo, s.FatherName, s.AdmissionNumber, c.ClassName, sec.SectionName
    FROM fee.FeeReceipt r
    JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE Rcode = 1 AND r.BranchId = BranchId AND r.ReceiptType = 'Challan' AND r.PaidStatus NOT IN ('Deleted')
     AND s.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND (IFNULL(MonthId, 0) = 0 OR EXISTS (SELECT 1 FROM fee.FeeReceiptDetail d WHERE d.ReceiptId = r.ReceiptId AND d.MonthId = MonthId))
   ORDER BY s.StudentName, r.ReceiptNo;
END //

-- Action: get (as fee.GetAllChallanModel: the invoices).
CREATE OR REPLACE PROCEDURE fee.GetAllInvoiceAmerican(
  IN Action VARCHAR(20), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN MonthId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.GetAllChallanModel(Action, BranchId, ClassId, SectionId, MonthId, Rmessage, Rcode);
END //

-- The lines of receipt Receiptno of BranchId with their fee head and month.
CREATE OR REPLACE PROCEDURE fee.GetReceiptDetails(IN BranchId INT, IN Receiptno INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = IF(EXISTS (SELECT 1 FROM fee.FeeReceipt r WHERE r.BranchId = BranchId AND r.ReceiptNo = Receiptno), 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Success', 'Receipt not found');
  SELECT r.ReceiptNo AS Receiptno, r.StudentId, d.MonthId, IFNULL(m.Months, d.MonthId) AS Months, d.FeeId, f.FeeName, d.GrossPayable,
         d.Concession, d.DirectDiscount, d.NetPayable, d.Paid, d.Balance, r.PaidStatus
    FROM fee.FeeReceipt r JOIN fee.FeeReceiptDetail d ON d.ReceiptId = r.ReceiptId
    JOIN fee.FeeMaster f ON f.FeeId = d.FeeId
    LEFT JOIN fee.FeeMonthMaster m ON m.BranchId = r.BranchId AND m.MonthValue = d.MonthId
   WHERE r.BranchId = BranchId AND r.ReceiptNo = Receiptno
   ORDER BY IFNULL(m.MonthOrder, d.MonthId), d.FeeId;
END //

-- The months for which StudentId has paid (active receipts), with the amount paid in each.
CREATE OR REPLACE PROCEDURE fee.GetPaidMonthStudentwise(IN BranchId INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT d.MonthId, IFNULL(m.Months, d.MonthId) AS Months, IFNULL(m.MonthOrder, d.MonthId) AS MonthOrder, SUM(d.Paid) AS Paid
    FROM fee.FeeReceipt r JOIN fee.FeeReceiptDetail d ON d.ReceiptId = r.ReceiptId
    LEFT JOIN fee.FeeMonthMaster m ON m.BranchId = r.BranchId AND m.MonthValue = d.MonthId
   WHERE r.BranchId = BranchId AND r.StudentId = StudentId AND r.IsActive = 1
   GROUP BY d.MonthId, m.Months, m.MonthOrder ORDER BY MonthOrder;
END //

-- The paid receipts of the students of family Acid.
CREATE OR REPLACE PROCEDURE fee.PreviousStudentreceiptFamilyWise(IN BranchId INT, IN SchoolId INT, IN Acid INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT r.BranchId, r.StudentId, r.ReceiptNo AS Receiptno, DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y') AS PaidDate, r.GrossPayable, r.Concession,
         r.DirectDiscount, r.NetPayable, CAST(r.Amount AS SIGNED) AS Paid, r.CurrentBalance AS Balalnce, IFNULL(g.FeeGroup, '') AS FeeGroup
    FROM fee.FeeReceipt r JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
    LEFT JOIN fee.FeeGroup g ON g.FeeGroupId = s.FeeGroupId
   WHERE (IFNULL(BranchId, 0) = 0 OR r.BranchId = BranchId) AND IFNULL(Acid, 0) > 0 AND s.ACID = Acid AND r.IsActive = 1
   ORDER BY r.ReceiptDate, r.ReceiptNo;
END //

-- The student's house and the direct discount given on its paid receipts.
CREATE OR REPLACE PROCEDURE fee.GetParticularStudentDetail(IN BranchId INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = IF(EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId), 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Success', 'No Record Found !');
  SELECT s.StudentMasterId AS StudentId, s.HouseName,
         IFNULL((SELECT SUM(r.DirectDiscount) FROM fee.FeeReceipt r WHERE r.StudentId = s.StudentMasterId AND r.IsActive = 1), 0) AS DirectDiscount
    FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId;
END //

-- ============================== Pending-fee remarks ==============================
-- Adds a remark on the pending fee of the student with admission number AdmissionNo in a branch
-- of school Schoolid.
CREATE OR REPLACE PROCEDURE dbo.SavePendingFeeRemarks(
  IN Schoolid INT, IN AdmissionNo VARCHAR(50), IN Remarks VARCHAR(1000), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF IFNULL(TRIM(Remarks), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Remarks are required';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
                      WHERE s.AdmissionNumber = AdmissionNo AND b.SchoolId = Schoolid) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSE
    INSERT INTO dbo.PendingFeeRemarks (Schoolid, AdmissionNo, Remarks) VALUES (Schoolid, AdmissionNo, Remarks);
    SET Rcode = 1, Rmessage = 'Remarks saved successfully';
  END IF;
END //

-- Action: Get (the remarks of school Schoolid), Delete (removes those of AdmissionNo, then lists).
CREATE OR REPLACE PROCEDURE dbo.GetPendingFeeRemarks(
  IN Action VARCHAR(20), IN AdmissionNo VARCHAR(50), IN Schoolid INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action = 'Delete' THEN
    DELETE p FROM dbo.PendingFeeRemarks p WHERE p.Schoolid = Schoolid AND p.AdmissionNo = AdmissionNo;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Remarks deleted successfully', 'Remarks not found');
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
  SELECT p.Schoolid, p.AdmissionNo,
         (SELECT MAX(s.StudentName) FROM dbo.StudentMaster s JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
           WHERE s.AdmissionNumber = p.AdmissionNo AND b.SchoolId = p.Schoolid) AS StudentName, p.Remarks
    FROM dbo.PendingFeeRemarks p WHERE p.Schoolid = Schoolid ORDER BY p.Id;
END //

-- ============================== Online payments ==============================
-- The branch's receipts/challans with a gateway order that are still unpaid or cancelled, with the
-- branch's gateway keys; orderId is the gateway's order id ('order_...'; the caller reads it as
-- orderId and as orderid, one column of its DataTable).
CREATE OR REPLACE PROCEDURE fee.UnPaidOrCancelReceiptsByBranchId(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT g.keyValue, g.secretkey, r.OrderId AS orderId, r.ReceiptNo AS receiptno, r.BranchId, r.StudentId
    FROM fee.FeeReceipt r JOIN fee.PaymentGatewaySetting g ON g.BranchId = r.BranchId AND g.IsActive = 1
   WHERE r.BranchId = BranchId AND IFNULL(r.OrderId, '') <> '' AND r.PaidStatus IN ('Unpaid', 'Cancel')
   ORDER BY r.ReceiptNo;
END //

-- Marks receipt Receiptno of StudentId in BranchId paid (the gateway reported its order paid).
CREATE OR REPLACE PROCEDURE fee.UpdateUnpaidOrCancelReceiptFromPaymentGateway(
  IN BranchId INT, IN StudentId INT, IN Receiptno INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  UPDATE fee.FeeReceipt r SET r.PaidStatus = 'Paid', r.IsActive = 1, r.ReceiptDate = CURDATE(), r.PaymentMode = IFNULL(r.PaymentMode, 'Online'),
         r.TransactionId = IFNULL(r.TransactionId, r.OrderId), r.ModifiedOn = NOW()
   WHERE r.BranchId = BranchId AND r.StudentId = StudentId AND r.ReceiptNo = Receiptno AND r.PaidStatus IN ('Unpaid', 'Cancel');
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = CONCAT('Receipt ', Receiptno, ' marked paid');
  ELSE
    SET Rcode = 0, Rmessage = 'Receipt not found or already paid';
  END IF;
END //

-- Records an online payment's response; a successful one ('Success') receives the student's
-- unpaid challan ChalanNo (or receipt RecieptNo) with the gateway's tracking id.
CREATE OR REPLACE PROCEDURE dbo.AddOnlineTransaction(
  IN Action VARCHAR(20), IN StudentId VARCHAR(50), IN Amount DECIMAL(12,2), IN RecieptNo VARCHAR(50), IN ChalanNo VARCHAR(50),
  IN tracking_id VARCHAR(100), IN bank_ref_no VARCHAR(100), IN order_status VARCHAR(50), IN failure_message VARCHAR(500),
  IN payment_mode VARCHAR(100), IN card_name VARCHAR(100), IN status_code VARCHAR(50), IN status_message VARCHAR(500), IN currency VARCHAR(20),
  IN billing_name VARCHAR(200), IN billing_address VARCHAR(500), IN billing_city VARCHAR(100), IN billing_state VARCHAR(100),
  IN billing_zip VARCHAR(20), IN billing_country VARCHAR(100), IN billing_tel VARCHAR(50), IN billing_email VARCHAR(200),
  IN delivery_name VARCHAR(200), IN delivery_address VARCHAR(500), IN delivery_city VARCHAR(100), IN delivery_state VARCHAR(100),
  IN delivery_zip VARCHAR(20), IN delivery_country VARCHAR(100), IN delivery_tel VARCHAR(50), IN merchant_param1 VARCHAR(200),
  IN merchant_param2 VARCHAR(200), IN merchant_param3 VARCHAR(200), IN merchant_param4 VARCHAR(200), IN merchant_param5 VARCHAR(200),
  IN vault VARCHAR(50), IN offer_type VARCHAR(100), IN offer_code VARCHAR(100), IN discount_value VARCHAR(50), IN mer_amount VARCHAR(50),
  IN eci_value VARCHAR(50), IN retry VARCHAR(50), IN response_code VARCHAR(50), IN billing_notes VARCHAR(500), IN trans_date VARCHAR(50),
  IN bin_country VARCHAR(100), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(StudentId, '') = '' OR NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSE
    INSERT INTO dbo.OnlineTransaction (StudentId, Amount, RecieptNo, ChalanNo, tracking_id, bank_ref_no, order_status, failure_message,
           payment_mode, card_name, status_code, status_message, currency, billing_name, billing_address, billing_city, billing_state,
           billing_zip, billing_country, billing_tel, billing_email, delivery_name, delivery_address, delivery_city, delivery_state,
           delivery_zip, delivery_country, delivery_tel, merchant_param1, merchant_param2, merchant_param3, merchant_param4, merchant_param5,
           vault, offer_type, offer_code, discount_value, mer_amount, eci_value, retry, response_code, billing_notes, trans_date, bin_country, IpAddress)
    VALUES (StudentId, Amount, RecieptNo, ChalanNo, tracking_id, bank_ref_no, order_status, failure_message,
           payment_mode, card_name, status_code, status_message, currency, billing_name, billing_address, billing_city, billing_state,
           billing_zip, billing_country, billing_tel, billing_email, delivery_name, delivery_address, delivery_city, delivery_state,
           delivery_zip, delivery_country, delivery_tel, merchant_param1, merchant_param2, merchant_param3, merchant_param4, merchant_param5,
           vault, offer_type, offer_code, discount_value, mer_amount, eci_value, retry, response_code, billing_notes, trans_date, bin_country, IpAddress);
    IF order_status = 'Success' THEN
      UPDATE fee.FeeReceipt r SET r.PaidStatus = 'Paid', r.IsActive = 1, r.ReceiptDate = CURDATE(), r.PaymentMode = 'Online',
             r.TransactionId = tracking_id, r.BankName = IFNULL(card_name, payment_mode), r.ModifiedOn = NOW()
       WHERE r.StudentId = StudentId AND r.PaidStatus = 'Unpaid'
         AND ((IFNULL(ChalanNo, '') <> '' AND r.ChallanNo = ChalanNo) OR (IFNULL(RecieptNo, '') <> '' AND CAST(r.ReceiptNo AS CHAR) = RecieptNo));
      SET Rcode = 1, Rmessage = IF(ROW_COUNT() > 0, 'Payment received', 'Transaction saved');
    ELSE
      SET Rcode = 1, Rmessage = 'Transaction saved';
    END IF;
  END IF;
END //

-- ============================== Other fees, refunds, staff challans, uploads ==============================
-- The month number of a month sent as a number or a name.
CREATE OR REPLACE FUNCTION fee.MonthNo(v VARCHAR(20)) RETURNS INT
  DETERMINISTIC
  RETURN IF(TRIM(v) REGEXP '^[0-9]+$', CAST(TRIM(v) AS UNSIGNED),
            MONTH(STR_TO_DATE(CONCAT('1 ', LEFT(TRIM(v), 3), ' 2000'), '%d %b %Y'))) //

-- Action: save (puts Amount of fee head OtherFeeId on StudentId for Month), update (changes
-- row Id), get (the branch's other fees; those of StudentId when given), orderstatus (the other
-- fees of StudentId with FeeStatus: 'Paid' once a paid receipt holds the head and month).
CREATE OR REPLACE PROCEDURE examptc.StaffOtherFee(
  IN Action VARCHAR(20), IN Id INT, IN BranchId INT, IN StudentId VARCHAR(50), IN Month VARCHAR(20), IN OtherFeeId VARCHAR(50),
  IN Amount VARCHAR(50), IN Remarks VARCHAR(500), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vId INT DEFAULT Id;
  SET Rcode = 1, Rmessage = 'Success';
  IF LOWER(Action) IN ('save', 'update') THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Student not found';
    ELSEIF IFNULL(fee.MonthNo(Month), 0) NOT BETWEEN 1 AND 12 THEN
      SET Rcode = 0, Rmessage = 'Invalid month';
    ELSEIF NOT (IFNULL(Amount, '') REGEXP '^[0-9]+(\\.[0-9]+)?$') THEN
      SET Rcode = 0, Rmessage = 'Invalid amount';
    ELSEIF LOWER(Action) = 'save' THEN
      INSERT INTO fee.StudentOtherFee (BranchId, StudentId, MonthId, FeeId, Amount, Remarks)
      VALUES (BranchId, StudentId, fee.MonthNo(Month), OtherFeeId, Amount, Remarks);
      SET vId = LAST_INSERT_ID(), Rmessage = 'Other fee saved successfully';
    ELSE
      UPDATE fee.StudentOtherFee o SET o.StudentId = StudentId, o.MonthId = fee.MonthNo(Month), o.FeeId = OtherFeeId, o.Amount = Amount,
             o.Remarks = Remarks
       WHERE o.Id = Id AND o.BranchId = BranchId;
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Other fee updated successfully', 'Other fee not found');
    END IF;
  END IF;
  SELECT o.Id, o.BranchId, o.StudentId, s.StudentName, MONTHNAME(MAKEDATE(2000, 1) + INTERVAL o.MonthId - 1 MONTH) AS Month,
         o.FeeId AS OtherFeeId, f.FeeName, o.Amount, o.Remarks, IFNULL(o.CreatedBy, 0) AS CreatedBy,
         DATE_FORMAT(o.CreatedOn, '%d-%m-%Y') AS CreatedOn,
         IF(EXISTS (SELECT 1 FROM fee.FeeReceiptDetail d JOIN fee.FeeReceipt r ON r.ReceiptId = d.ReceiptId
                     WHERE r.IsActive = 1 AND d.StudentId = o.StudentId AND d.FeeId = o.FeeId AND d.MonthId = o.MonthId), 'Paid',
            IFNULL(o.Status, 'Unpaid')) AS FeeStatus
    FROM fee.StudentOtherFee o
    JOIN dbo.StudentMaster s ON s.StudentMasterId = o.StudentId
    LEFT JOIN fee.FeeMaster f ON f.FeeId = o.FeeId
   WHERE o.BranchId = BranchId
     AND CASE WHEN LOWER(Action) IN ('save', 'update') THEN o.Id = vId
              WHEN LOWER(Action) = 'orderstatus' THEN o.StudentId = StudentId
              ELSE IFNULL(StudentId, '') IN ('', '0') OR o.StudentId = StudentId END
   ORDER BY o.Id;
END //

-- Action: save (a security refund of StudentId; DeactiveStudent 'Yes'/'1'/'true' also makes the
-- student inactive), update (changes SecurityRefundId), statusupdate (sets its SecurityStatus),
-- any other (get: BranchId's refunds made FromDate..ToDate). Each lists the refunds it touched.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetSecurityRefund(
  IN Action VARCHAR(20), IN SecurityRefundId INT, IN BranchId INT, IN StudentId INT, IN Status VARCHAR(50), IN SecurityStatus VARCHAR(50),
  IN Amount VARCHAR(50), IN Remarks VARCHAR(500), IN DeactiveStudent VARCHAR(10), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  IN InsertedUserID INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT SecurityRefundId;
  SET Rcode = 1, Rmessage = 'Success';
  IF LOWER(Action) = 'save' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Student not found';
    ELSEIF EXISTS (SELECT 1 FROM dbo.SecurityRefund x WHERE x.StudentId = StudentId) THEN
      SET Rcode = 0, Rmessage = 'Security refund already saved for this student';
    ELSE
      INSERT INTO dbo.SecurityRefund (BranchId, StudentId, Status, SecurityStatus, Amount, Remarks, DeactiveStudent, InsertedUserID, IPAddress)
      VALUES (BranchId, StudentId, Status, SecurityStatus, Amount, Remarks, DeactiveStudent, InsertedUserID, IPAddress);
      SET vId = LAST_INSERT_ID(), Rmessage = 'Security refund saved successfully';
      IF LOWER(IFNULL(DeactiveStudent, '')) IN ('yes', '1', 'true') THEN
        UPDATE dbo.StudentMaster s SET s.IsActive = 0 WHERE s.StudentMasterId = StudentId;
      END IF;
    END IF;
  ELSEIF LOWER(Action) = 'update' THEN
    UPDATE dbo.SecurityRefund x SET x.Status = Status, x.Amount = Amount, x.Remarks = Remarks, x.UpdatedOn = NOW()
     WHERE x.SecurityRefundId = SecurityRefundId AND x.StudentId = StudentId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Security refund updated successfully', 'Security refund not found');
  ELSEIF LOWER(Action) = 'statusupdate' THEN
    UPDATE dbo.SecurityRefund x SET x.SecurityStatus = SecurityStatus, x.UpdatedOn = NOW()
     WHERE x.SecurityRefundId = SecurityRefundId AND x.StudentId = StudentId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Status updated successfully', 'Security refund not found');
  END IF;
  SELECT x.SecurityRefundId, x.BranchId, b.BranchName, x.StudentId, s.AdmissionNumber, s.StudentName, s.FatherName, s.MotherName,
         c.ClassName, sec.SectionName, s.RollNo, x.Status, x.Amount, x.Remarks, x.DeactiveStudent,
         DATE_FORMAT(x.CreatedOn, '%d-%m-%Y') AS CreatedOn, x.SecurityStatus, s.HostelNo, s.HostelNo AS HostelNoOldSecurity
    FROM dbo.SecurityRefund x
    JOIN dbo.StudentMaster s ON s.StudentMasterId = x.StudentId
    JOIN dbo.BranchMaster b ON b.BranchId = x.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE IF(LOWER(Action) IN ('save', 'update', 'statusupdate'), x.SecurityRefundId = vId,
            x.BranchId = BranchId AND DATE(x.CreatedOn) BETWEEN IFNULL(fee.ToDate(FromDate), '1900-01-01') AND IFNULL(fee.ToDate(ToDate), '2999-12-31'))
   ORDER BY x.SecurityRefundId;
END //

-- Action: get (challan ReceiptNo of BranchId; all the branch's challans when ReceiptNo is empty),
-- paid (receives it on PaidDate with mode, cheque, bank, transaction, clear date), unpaid (back to
-- unpaid), modifylatefee (changes the payment details of a received challan). On dbo.OtherChallan,
-- ReceiptNo = its Id.
CREATE OR REPLACE PROCEDURE fee.ReceiveStaffOtherChallan(
  IN Action VARCHAR(20), IN BranchId INT, IN PaymentMode VARCHAR(50), IN ReceiptNo VARCHAR(50), IN PaidStatus VARCHAR(50), IN ChequeNo VARCHAR(50),
  IN BankName VARCHAR(200), IN PaidDate VARCHAR(50), IN DisplayChallan VARCHAR(50), IN Remarks VARCHAR(500), IN CreatedBy INT,
  IN IPAddress VARCHAR(50), IN TransactionId VARCHAR(100), IN ClearDate VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vStatus VARCHAR(50);
  DECLARE vCancelled INT;
  SELECT o.PaidStatus, o.IsCancelled INTO vStatus, vCancelled FROM dbo.OtherChallan o WHERE o.BranchId = BranchId AND CAST(o.Id AS CHAR) = ReceiptNo;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action <> 'get' AND vStatus IS NULL THEN
    SET Rcode = 0, Rmessage = 'Challan not found';
  ELSEIF Action <> 'get' AND vCancelled = 1 THEN
    SET Rcode = 0, Rmessage = 'Challan is cancelled';
  ELSEIF Action = 'paid' THEN
    IF vStatus = 'Paid' THEN
      SET Rcode = 0, Rmessage = 'Challan is already paid';
    ELSE
      UPDATE dbo.OtherChallan o SET o.PaidStatus = 'Paid', o.PaidDate = fee.ToDate(PaidDate), o.PaymentMode = PaymentMode, o.ChequeDDNo = ChequeNo,
             o.Bank = BankName, o.TransactionId = TransactionId, o.ClearDate = fee.ToDate(ClearDate), o.ModifiedBy = CreatedBy
       WHERE o.BranchId = BranchId AND CAST(o.Id AS CHAR) = ReceiptNo;
      SET Rmessage = 'Challan received successfully';
    END IF;
  ELSEIF Action = 'unpaid' THEN
    UPDATE dbo.OtherChallan o SET o.PaidStatus = 'Unpaid', o.PaidDate = NULL, o.PaymentMode = NULL, o.ChequeDDNo = NULL, o.Bank = NULL,
           o.TransactionId = NULL, o.ClearDate = NULL, o.ModifiedBy = CreatedBy
     WHERE o.BranchId = BranchId AND CAST(o.Id AS CHAR) = ReceiptNo;
    SET Rmessage = 'Challan marked unpaid';
  ELSEIF Action = 'modifylatefee' THEN
    IF vStatus <> 'Paid' THEN
      SET Rcode = 0, Rmessage = 'Challan is not paid';
    ELSE
      UPDATE dbo.OtherChallan o SET o.PaidDate = IFNULL(fee.ToDate(PaidDate), o.PaidDate), o.PaymentMode = PaymentMode, o.ChequeDDNo = ChequeNo,
             o.Bank = BankName, o.TransactionId = TransactionId, o.ClearDate = fee.ToDate(ClearDate), o.ModifiedBy = CreatedBy
       WHERE o.BranchId = BranchId AND CAST(o.Id AS CHAR) = ReceiptNo;
      SET Rmessage = 'Challan updated successfully';
    END IF;
  END IF;
  SELECT o.Id, o.Id AS ReceiptNo, CONCAT(IFNULL(b.DisplayChallan, ''), o.Id) AS DisplayChallan, o.Name, o.Category, o.Narration,
         DATE_FORMAT(o.ChallanDate, '%d-%m-%Y') AS ChallanDate, DATE_FORMAT(o.PaidDate, '%d-%m-%Y') AS PaidDate, o.BranchId, o.Contact, o.Amount,
         o.Address, o.Bank, o.PaymentMode, o.ChequeDDNo, o.TransactionId, o.ValidUpto, o.PaidStatus,
         DATE_FORMAT(o.ClearDate, '%d-%m-%Y') AS ClearDate, o.Remarks
    FROM dbo.OtherChallan o JOIN dbo.BranchMaster b ON b.BranchId = o.BranchId
   WHERE Action = 'get' AND o.BranchId = BranchId AND o.IsCancelled = 0 AND (IFNULL(ReceiptNo, '') = '' OR CAST(o.Id AS CHAR) = ReceiptNo)
   ORDER BY o.Id;
END //

-- A fee payment read from the bank's statement: recorded, and a paid receipt of TotalPayment for
-- StudentId (paid by bank on PaymentDate, CourseTerm in the remarks).
CREATE OR REPLACE PROCEDURE dbo.UploadBankFeeExcel(
  IN StudentId BIGINT, IN PaymentDate VARCHAR(50), IN CourseTerm VARCHAR(100), IN BankName VARCHAR(200), IN LateFeePaid VARCHAR(50),
  IN TotalPayment VARCHAR(50), IN SCHOOLFEE VARCHAR(50), IN SCHOOLFEEPREVIOUSBALANCE VARCHAR(50), IN SCHOOLFEETUITIONFEE VARCHAR(50),
  IN Remarks VARCHAR(500), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT DEFAULT (SELECT s.BranchId FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId);
  DECLARE vNo INT;
  IF vBranchId IS NULL THEN
    SET rcode = 0, rmessage = 'Student not found';
  ELSEIF NOT (IFNULL(TotalPayment, '') REGEXP '^[0-9]+(\\.[0-9]+)?$') THEN
    SET rcode = 0, rmessage = 'Invalid total payment';
  ELSE
    INSERT INTO dbo.BankFeeUpload (StudentId, PaymentDate, CourseTerm, BankName, LateFeePaid, TotalPayment, SCHOOLFEE, SCHOOLFEEPREVIOUSBALANCE,
           SCHOOLFEETUITIONFEE, Remarks)
    VALUES (StudentId, PaymentDate, CourseTerm, BankName, LateFeePaid, TotalPayment, SCHOOLFEE, SCHOOLFEEPREVIOUSBALANCE, SCHOOLFEETUITIONFEE, Remarks);
    SET vNo = fee.NextReceiptNo(vBranchId);
    INSERT INTO fee.FeeReceipt (BranchId, StudentId, Amount, ReceiptDate, IsActive, ReceiptNo, ReceiptType, NetPayable, PreviousBalance,
           LateFine, PaidStatus, PaymentMode, BankName, Remarks)
    VALUES (vBranchId, StudentId, TotalPayment, IFNULL(fee.ToDate(PaymentDate), CURDATE()), 1, vNo, 'Receipt', ROUND(TotalPayment),
            ROUND(IFNULL(NULLIF(SCHOOLFEEPREVIOUSBALANCE, ''), 0)), ROUND(IFNULL(NULLIF(LateFeePaid, ''), 0)), 'Paid', 'Bank', BankName,
            CONCAT_WS(' ', CourseTerm, Remarks));
    SET rcode = 1, rmessage = CONCAT('Receipt ', vNo, ' saved');
  END IF;
END //

-- Makes StudentId of BranchId inactive (the student took a school leaving certificate).
CREATE OR REPLACE PROCEDURE dbo.DeactiveStudentFromSLC(IN BranchId INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  UPDATE dbo.StudentMaster s SET s.IsActive = 0 WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId AND s.IsActive = 1;
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = 'Student deactivated successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Active student not found';
  END IF;
END //

DELIMITER ;
