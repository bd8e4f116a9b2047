-- GALMEVIO fee reports: cash summaries, balances and pending lists, head-wise summaries, fee
-- consolidation and reconciliation, counter reports, route/hostel reports, admit cards.
-- The reports read the fee set-up (db/GALMEVIO-FeeSetup.sql) and the receipts of fee collection:
-- fee.FeeReceipt (one row a receipt or challan) and fee.FeeReceiptDetail (its month/fee-head
-- lines), as GALMEVIO-Collection names them. A receipt counts as money received when IsActive = 1.

-- Tables of other files that the reports read: fee.FeeReceipt, fee.FeeReceiptDetail
-- (GALMEVIO-Collection.sql), fee.FeePriority (GALMEVIO-FeeSetup.sql), fee.IncomeExpenseTransaction and
-- the admit card exams dbo.AdmitCardExamMaster (GALMEVIO-Other.sql), ralvinex.Homework
-- (RALVINEX-TestMarks-Homework.sql), transport.RouteMaster (Common.sql), the hostel's beds
-- (hostel.AssignBed, hostel.BedLocation, hostel.StaffRoomAssignment: Hostel.sql).

-- The date sheet of an admit card exam (class, subject, date).
CREATE TABLE IF NOT EXISTS dbo.AdmitCardDateSheet (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ExamId INT NOT NULL,
  ClassId INT NOT NULL,
  SubjectId INT NOT NULL,
  ExamDate DATE NOT NULL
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
       (SELECT GROUP_CONCAT(DISTINCT IFNULL(m.Months, MONTHNAME(MAKEDATE(2000, 1) + INTERVAL d.MonthId - 1 MONTH)) ORDER BY IFNULL(m.MonthOrder, d.MonthId) SEPARATOR ', ')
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

-- ============================== Balances and pending fees ==============================
-- Students of a branch (or school), class, section and fee group (0 = all) whose fee lines of
-- month orders pFrom..pTo (0 = open) still owe more than pMin: what they owe, over which months,
-- what they were asked and what they paid. pAdmFrom..pAdmTo filters admission numbers (0 = open).
CREATE OR REPLACE PROCEDURE fee.RptBalanceList(IN pBranchId INT, IN pSchoolId INT, IN pClassId INT, IN pSecId INT, IN pFeeGroupId INT,
  IN pFrom INT, IN pTo INT, IN pMin INT, IN pAdmFrom INT, IN pAdmTo INT)
BEGIN
  SELECT p.BranchId, p.StudentId, p.StudentName, p.StudentName AS Name, p.FatherName, p.MotherName, p.ClassId, p.SectionId,
         p.ClassName AS ClassMasterName, p.ClassName, p.ClassName AS Class, p.SectionName, p.SectionName AS Section,
         p.EnrollmentNo, p.AdmissionNumber, p.AdmissionNumber AS Adm, p.AdmissionStatus, p.BranchCode, p.ConcessionName, p.RollNo,
         p.MobileNo1 AS MobileNo, p.AddressLine1 AS Address, p.HostelNo, p.HostelNo AS HostelName, p.RouteName, p.FeeGroupId,
         GROUP_CONCAT(DISTINCT IF(l.Balance > 0, l.Months, NULL) ORDER BY l.MonthOrder SEPARATOR ', ') AS BalanceMonths,
         SUBSTRING_INDEX(GROUP_CONCAT(IF(l.Balance > 0, l.Months, NULL) ORDER BY l.MonthOrder SEPARATOR ','), ',', 1) AS StartMonth,
         SUBSTRING_INDEX(GROUP_CONCAT(IF(l.Balance > 0, l.Months, NULL) ORDER BY l.MonthOrder SEPARATOR ','), ',', -1) AS TillMonth,
         CAST(SUM(l.Payable) AS SIGNED) AS Payable, CAST(SUM(l.Concession) AS SIGNED) AS Concession,
         CAST(SUM(l.Paid + l.Discount) AS SIGNED) AS PaidAmt, CAST(SUM(l.Balance) AS SIGNED) AS BalanceAmt,
         CAST(SUM(l.Balance) AS SIGNED) AS BalanceAmts,
         CAST(IFNULL((SELECT SUM(r.Amount) FROM fee.FeeReceipt r WHERE r.StudentId = p.StudentId AND r.IsActive = 1), 0) AS SIGNED) AS TotalPaid,
         (SELECT DATE_FORMAT(MAX(r.ReceiptDate), '%d-%m-%Y') FROM fee.FeeReceipt r WHERE r.StudentId = p.StudentId AND r.IsActive = 1) AS LastPaidDate
    FROM fee.RptStudent p
    JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE fee.RptInBranch(p.BranchId, p.SchoolId, pBranchId, pSchoolId) AND p.IsActive = 1
     AND (IFNULL(pClassId, 0) = 0 OR p.ClassId = pClassId) AND (IFNULL(pSecId, 0) = 0 OR p.SectionId = pSecId)
     AND (IFNULL(pFeeGroupId, 0) = 0 OR p.FeeGroupId = pFeeGroupId)
     AND (IFNULL(pFrom, 0) = 0 OR l.MonthOrder >= pFrom) AND (IFNULL(pTo, 0) = 0 OR l.MonthOrder <= pTo)
     AND (IFNULL(pAdmFrom, 0) = 0 OR CAST(p.AdmissionNumber AS SIGNED) >= pAdmFrom)
     AND (IFNULL(pAdmTo, 0) = 0 OR CAST(p.AdmissionNumber AS SIGNED) <= pAdmTo)
   GROUP BY p.StudentId
  HAVING SUM(l.Balance) > IFNULL(pMin, 0)
   ORDER BY p.ClassName, p.SectionName, p.StudentName;
END //

-- Action: GET (any value) lists the students owing more than Amount (0 = any balance). Status is
-- the student state (0 = active ones; the list holds active students only).
CREATE OR REPLACE PROCEDURE fee.FeeBalance(IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN Status INT, IN SecId INT,
  IN MonthOrderFrom INT, IN MonthOrderTo INT, IN Action VARCHAR(50), IN Amount INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptBalanceList(BranchId, SchoolId, ClassId, SecId, 0, MonthOrderFrom, MonthOrderTo, Amount, 0, 0);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE fee.FeeBalance2(IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN SecId INT,
  IN MonthOrderFrom INT, IN MonthOrderTo INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptBalanceList(BranchId, SchoolId, ClassId, SecId, 0, MonthOrderFrom, MonthOrderTo, 0, 0, 0);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Action: GET (any value): the balance of each student, fee head by fee head and month.
CREATE OR REPLACE PROCEDURE fee.FeeBalanceDetails(IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN SecId INT,
  IN MonthOrderFrom INT, IN MonthOrderTo INT, IN Action VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.StudentName, p.FatherName, p.AdmissionNumber, p.ClassName, p.SectionName, l.FeeId, l.FeeName, l.Months,
         l.MonthOrder, l.Payable, l.Concession, l.Paid, l.Discount, l.Balance
    FROM fee.RptStudent p
    JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE fee.RptInBranch(p.BranchId, p.SchoolId, BranchId, SchoolId) AND l.Balance > 0
     AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SecId, 0) = 0 OR p.SectionId = SecId)
     AND (IFNULL(MonthOrderFrom, 0) = 0 OR l.MonthOrder >= MonthOrderFrom) AND (IFNULL(MonthOrderTo, 0) = 0 OR l.MonthOrder <= MonthOrderTo)
   ORDER BY p.ClassName, p.SectionName, p.StudentName, l.MonthOrder, l.FeeName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Balances of the branches BranchId (comma list) for the classes of ClassIdList (JSON rows with
-- ClassId; none = every class) up to month order MonthOrderFrom: [0] students, [1] class totals,
-- [2] branch totals. Action: GET (any value).
CREATE OR REPLACE PROCEDURE fee.FeeBalanceJalriTor(IN BranchId VARCHAR(500), IN SchoolId INT, IN ClassIdList LONGTEXT,
  IN MonthOrderFrom VARCHAR(20), IN Action VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpJalBal;
  CREATE TEMPORARY TABLE tmpJalBal AS
  SELECT p.BranchId, p.BranchName, p.StudentId, p.StudentName, p.FatherName, p.AdmissionNumber, p.ClassId, p.ClassName, p.SectionName,
         GROUP_CONCAT(DISTINCT l.Months ORDER BY l.MonthOrder SEPARATOR ', ') AS BalanceMonths, CAST(SUM(l.Balance) AS SIGNED) AS BalanceAmt
    FROM fee.RptStudent p
    JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE FIND_IN_SET(p.BranchId, REPLACE(BranchId, ' ', '')) AND l.Balance > 0
     AND (IFNULL(CAST(NULLIF(MonthOrderFrom, '') AS SIGNED), 0) = 0 OR l.MonthOrder <= CAST(MonthOrderFrom AS SIGNED))
     AND (IFNULL(JSON_LENGTH(ClassIdList), 0) = 0
          OR p.ClassId IN (SELECT j.ClassId FROM JSON_TABLE(ClassIdList, '$[*]' COLUMNS (ClassId INT PATH '$.ClassId')) j))
   GROUP BY p.StudentId;
  SELECT t.* FROM tmpJalBal t ORDER BY t.BranchId, t.ClassName, t.StudentName;
  SELECT t.BranchId, t.ClassId, t.ClassName, COUNT(*) AS Students, SUM(t.BalanceAmt) AS BalanceAmt FROM tmpJalBal t GROUP BY t.BranchId, t.ClassId, t.ClassName;
  SELECT t.BranchId, MIN(t.BranchName) AS BranchName, COUNT(*) AS Students, SUM(t.BalanceAmt) AS BalanceAmt FROM tmpJalBal t GROUP BY t.BranchId;
  SELECT COUNT(*) INTO @jalRows FROM tmpJalBal;
  CALL fee.RptCode(@jalRows, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE fee.FeeBalanceSOLROTIA(IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN SecId INT, IN MonthOrderFrom INT,
  IN FeeGroupId INT, IN MonthOrderTo INT, IN FromAdmission INT, IN ToAdmission INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptBalanceList(BranchId, SchoolId, ClassId, SecId, FeeGroupId, MonthOrderFrom, MonthOrderTo, 0, FromAdmission, ToAdmission);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Balances of the hostel students in the care of warden StaffId (0 = every hostel student).
CREATE OR REPLACE PROCEDURE fee.FeeBalanceSOLROTIAForHostelStudent(IN BranchId INT, IN StaffId INT, IN MonthOrderFrom INT,
  IN MonthOrderTo INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.StudentName AS Name, p.HostelNo, p.ClassName AS Class, p.SectionName AS Section,
         CAST(SUM(l.Balance) AS SIGNED) AS BalanceAmt, p.FatherName, p.MotherName
    FROM fee.RptStudent p
    JOIN hostel.AssignBed h ON h.StudentId = p.StudentId AND h.IsActive = 1
    JOIN hostel.BedLocation bl ON bl.BedId = h.BedId
    JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE p.BranchId = BranchId
     AND (IFNULL(StaffId, 0) = 0 OR EXISTS (SELECT 1 FROM hostel.StaffRoomAssignment sr
          WHERE sr.StaffId = StaffId AND sr.RoomId = bl.RoomId AND sr.IsActive = 1))
     AND (IFNULL(MonthOrderFrom, 0) = 0 OR l.MonthOrder >= MonthOrderFrom) AND (IFNULL(MonthOrderTo, 0) = 0 OR l.MonthOrder <= MonthOrderTo)
   GROUP BY p.StudentId
  HAVING SUM(l.Balance) > 0
   ORDER BY p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- A student's statement up to month order MonthOrderTo: [0] the student, [1] the fee lines month
-- by month, [2] the receipts.
CREATE OR REPLACE PROCEDURE fee.GetStudentFeeStatement(IN BranchId INT, IN SchoolId INT, IN StudentId INT, IN MonthOrderTo INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.StudentName, p.FatherName, p.MotherName, p.AdmissionNumber, p.ClassName, p.SectionName, p.BranchName,
         p.ConcessionName, p.MobileNo1
    FROM fee.RptStudent p WHERE p.StudentId = StudentId AND p.BranchId = BranchId;
  SET @stRows = FOUND_ROWS();
  SELECT l.Months, l.MonthOrder, l.FeeName, l.Payable, l.Concession, l.Paid, l.Discount, l.Balance
    FROM fee.RptFeeLine l
   WHERE l.StudentId = StudentId AND l.BranchId = BranchId AND (IFNULL(MonthOrderTo, 0) = 0 OR l.MonthOrder <= MonthOrderTo)
   ORDER BY l.MonthOrder, l.FeeName;
  SELECT v.Receiptno, v.PaidDate, v.Months, v.GrossPayable, v.BothDiscount, v.NetPayable, v.Paid, v.Balance, v.PaymentMode, v.PaidStatus
    FROM fee.RptReceipt v WHERE v.StudentId = StudentId AND v.IsActive = 1 ORDER BY v.ReceiptDate, v.Receiptno;
  CALL fee.RptCode(@stRows, Rcode, Rmessage);
END //

-- Statements of several students: the students of the branch with admission number FromAdm to ToAdm
-- (0 = open); Action is not used. [0] students, [1] fee lines, [2] receipts.
CREATE OR REPLACE PROCEDURE fee.GetStudentFeeStatementMulti8July2024(IN Action VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN MonthOrderTo INT, IN FromAdm INT, IN ToAdm INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpStmt;
  CREATE TEMPORARY TABLE tmpStmt AS
  SELECT p.StudentId, p.StudentName, p.FatherName, p.AdmissionNumber, p.ClassName, p.SectionName
    FROM fee.RptStudent p
   WHERE fee.RptInBranch(p.BranchId, p.SchoolId, BranchId, SchoolId) AND p.IsActive = 1
     AND (IFNULL(FromAdm, 0) = 0 OR IF(p.AdmissionNumber REGEXP '^[0-9]+$', CAST(p.AdmissionNumber AS SIGNED), NULL) >= FromAdm)
     AND (IFNULL(ToAdm, 0) = 0 OR IF(p.AdmissionNumber REGEXP '^[0-9]+$', CAST(p.AdmissionNumber AS SIGNED), NULL) <= ToAdm);
  SELECT t.* FROM tmpStmt t ORDER BY t.AdmissionNumber;
  SELECT l.StudentId, l.Months, l.MonthOrder, l.FeeName, l.Payable, l.Concession, l.Paid, l.Discount, l.Balance
    FROM fee.RptFeeLine l JOIN tmpStmt t ON t.StudentId = l.StudentId
   WHERE IFNULL(MonthOrderTo, 0) = 0 OR l.MonthOrder <= MonthOrderTo
   ORDER BY l.StudentId, l.MonthOrder, l.FeeName;
  SELECT v.StudentId, v.Receiptno, v.PaidDate, v.Months, v.Paid, v.PaymentMode
    FROM fee.RptReceipt v JOIN tmpStmt t ON t.StudentId = v.StudentId WHERE v.IsActive = 1 ORDER BY v.StudentId, v.ReceiptDate;
  SELECT COUNT(*) INTO @stRows FROM tmpStmt;
  CALL fee.RptCode(@stRows, Rcode, Rmessage);
END //

-- Receipts of a school's branches by kind: all, made on their own date, back-dated, advance-dated,
-- modified afterwards, cancelled.
CREATE OR REPLACE PROCEDURE fee.GetFeeReceiptCounts(IN SchoolId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT COUNT(*) AS TotalCount, IFNULL(SUM(r.ReceiptDate = DATE(r.CreatedOn)), 0) AS SameDateReceipts,
         IFNULL(SUM(r.ReceiptDate > DATE(r.CreatedOn)), 0) AS AdvanceDateReceipt, IFNULL(SUM(r.PaidStatus = 'Cancel'), 0) AS CanceledReceipt,
         IFNULL(SUM(r.ReceiptDate < DATE(r.CreatedOn)), 0) AS BackDateReceipt, IFNULL(SUM(r.ModifiedOn IS NOT NULL), 0) AS UpdatedReceipt
    FROM fee.FeeReceipt r JOIN dbo.BranchMaster b ON b.BranchId = r.BranchId
   WHERE b.SchoolId = SchoolId AND r.ReceiptType = 'Receipt';
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The receipts of one kind (Action: 'SameDate', 'BackDate', 'AdvanceDate', 'Updated', 'Cancelled';
-- anything else = all) of a branch of the school: [0] the receipts, [1] their count and total.
CREATE OR REPLACE PROCEDURE fee.GetFeeReceiptCountsDetailsWithBranch(IN SchoolId INT, IN BranchId INT, IN Action VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpCnt;
  CREATE TEMPORARY TABLE tmpCnt AS
  SELECT v.StudentId, v.BranchId, v.AdmissionNumber, v.StudentName, v.FatherName, v.MobileNo, v.Paid, v.PaymentMode,
         v.Receiptno AS ReceiptNo, v.PaidStatus AS paidStatus, v.PaidDate
    FROM fee.RptReceipt v JOIN fee.FeeReceipt r ON r.ReceiptId = v.ReceiptId
   WHERE fee.RptInBranch(v.BranchId, v.SchoolId, BranchId, SchoolId) AND r.ReceiptType = 'Receipt'
     AND CASE LOWER(Action) WHEN 'samedate' THEN r.ReceiptDate = DATE(r.CreatedOn) WHEN 'backdate' THEN r.ReceiptDate < DATE(r.CreatedOn)
           WHEN 'advancedate' THEN r.ReceiptDate > DATE(r.CreatedOn) WHEN 'updated' THEN r.ModifiedOn IS NOT NULL
           WHEN 'cancelled' THEN r.PaidStatus = 'Cancel' ELSE 1 END;
  SELECT t.* FROM tmpCnt t ORDER BY t.ReceiptNo;
  SELECT COUNT(*) AS TotalCount, IFNULL(SUM(t.Paid), 0) AS Paid FROM tmpCnt t;
  SELECT COUNT(*) INTO @cRows FROM tmpCnt;
  CALL fee.RptCode(@cRows, Rcode, Rmessage);
END //

-- The receipts of a student in the date range: [0] the receipts, [1] their total.
CREATE OR REPLACE PROCEDURE fee.GetStudentReceiptList(IN StudentId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT v.StudentId, v.BranchId, v.AdmissionNumber, v.StudentName, v.FatherName, v.MobileNo, v.Paid, v.PaymentMode,
         v.Receiptno AS ReceiptNo, v.PaidStatus AS paidStatus, v.PaidDate
    FROM fee.RptReceipt v
   WHERE v.StudentId = StudentId AND v.ReceiptType = 'Receipt' AND fee.RptInDates(v.ReceiptDate, FromDate, ToDate)
   ORDER BY v.ReceiptDate, v.Receiptno;
  SET @rRows = FOUND_ROWS();
  SELECT COUNT(*) AS TotalCount, IFNULL(SUM(v.Paid), 0) AS Paid
    FROM fee.RptReceipt v WHERE v.StudentId = StudentId AND v.IsActive = 1 AND fee.RptInDates(v.ReceiptDate, FromDate, ToDate);
  CALL fee.RptCode(@rRows, Rcode, Rmessage);
END //

-- Students (class, section, fee group, admission number range) with their route and transport.
CREATE OR REPLACE PROCEDURE fee.getStudentRecordForBus(IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN SecId INT, IN FeeGroupId INT,
  IN FromAdmission INT, IN ToAdmission INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.StudentName, p.FatherName, p.AdmissionNumber, p.ClassName, p.SectionName, p.RouteId, p.RouteName,
         p.UseTransport, p.MobileNo1, p.FeeGroupId
    FROM fee.RptStudent p
   WHERE fee.RptInBranch(p.BranchId, p.SchoolId, BranchId, SchoolId) AND p.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SecId, 0) = 0 OR p.SectionId = SecId)
     AND (IFNULL(FeeGroupId, 0) = 0 OR p.FeeGroupId = FeeGroupId)
     AND (IFNULL(FromAdmission, 0) = 0 OR CAST(p.AdmissionNumber AS SIGNED) >= FromAdmission)
     AND (IFNULL(ToAdmission, 0) = 0 OR CAST(p.AdmissionNumber AS SIGNED) <= ToAdmission)
   ORDER BY p.ClassName, p.SectionName, p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Class-wise balance: Action 'classwise' = one row a class with its students and balance; any
-- other value = the students (as FeeBalance). StaffId, Status: not used for filtering.
CREATE OR REPLACE PROCEDURE fee.FeeBalanceClassWise11July2024(IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN SecId INT, IN Status INT,
  IN StaffId INT, IN MonthOrderFrom INT, IN MonthOrderTo INT, IN Action VARCHAR(50), IN Amount INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF LOWER(Action) = 'classwise' THEN
    SELECT p.ClassId, p.ClassName, COUNT(DISTINCT IF(l.Balance > 0, p.StudentId, NULL)) AS Students,
           CAST(SUM(l.Payable) AS SIGNED) AS Payable, CAST(SUM(l.Paid + l.Discount) AS SIGNED) AS Paid, CAST(SUM(l.Balance) AS SIGNED) AS BalanceAmt
      FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
     WHERE fee.RptInBranch(p.BranchId, p.SchoolId, BranchId, SchoolId)
       AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SecId, 0) = 0 OR p.SectionId = SecId)
       AND (IFNULL(MonthOrderFrom, 0) = 0 OR l.MonthOrder >= MonthOrderFrom) AND (IFNULL(MonthOrderTo, 0) = 0 OR l.MonthOrder <= MonthOrderTo)
     GROUP BY p.ClassId, p.ClassName ORDER BY p.ClassName;
  ELSE
    CALL fee.RptBalanceList(BranchId, SchoolId, ClassId, SecId, 0, MonthOrderFrom, MonthOrderTo, Amount, 0, 0);
  END IF;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Balances summed by family (Acid; a student without one is a family alone), over Amount.
CREATE OR REPLACE PROCEDURE fee.FeeBalanceFamilyWise(IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN Status INT, IN SecId INT,
  IN MonthOrderFrom INT, IN MonthOrderTo INT, IN Action VARCHAR(50), IN Amount INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT IF(p.Acid > 0, p.Acid, -p.StudentId) AS FamilyId, MIN(p.FatherName) AS FatherName, MIN(p.MobileNo1) AS MobileNo,
         GROUP_CONCAT(DISTINCT CONCAT(p.StudentName, ' (', p.ClassName, ')') SEPARATOR ', ') AS Students, CAST(SUM(l.Balance) AS SIGNED) AS BalanceAmt
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE fee.RptInBranch(p.BranchId, p.SchoolId, BranchId, SchoolId) AND p.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SecId, 0) = 0 OR p.SectionId = SecId)
     AND (IFNULL(MonthOrderFrom, 0) = 0 OR l.MonthOrder >= MonthOrderFrom) AND (IFNULL(MonthOrderTo, 0) = 0 OR l.MonthOrder <= MonthOrderTo)
   GROUP BY IF(p.Acid > 0, p.Acid, -p.StudentId)
  HAVING SUM(l.Balance) > IFNULL(Amount, 0);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Pending fee of hostel students, hostel (building) by hostel.
CREATE OR REPLACE PROCEDURE fee.GetHostelWisePending(IN BranchId INT, IN MonthOrderFrom INT, IN MonthOrderTo INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT bl.BuildingId, bl.BuildingName, COUNT(DISTINCT p.StudentId) AS Students, CAST(SUM(l.Balance) AS SIGNED) AS BalanceAmt
    FROM fee.RptStudent p
    JOIN hostel.AssignBed h ON h.StudentId = p.StudentId AND h.IsActive = 1
    JOIN hostel.BedLocation bl ON bl.BedId = h.BedId
    JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId AND l.Balance > 0
   WHERE p.BranchId = BranchId
     AND (IFNULL(MonthOrderFrom, 0) = 0 OR l.MonthOrder >= MonthOrderFrom) AND (IFNULL(MonthOrderTo, 0) = 0 OR l.MonthOrder <= MonthOrderTo)
   GROUP BY bl.BuildingId, bl.BuildingName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Siblings of the branch (dbo.StudentSibling pairs) with each one's concession.
CREATE OR REPLACE PROCEDURE ptcsms.GetSiblinglistWithConcession(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.StudentName, p.ClassName, p.SectionName, p.AdmissionNumber, p.ConcessionName,
         q.StudentId AS SiblingId, q.StudentName AS SiblingName, q.ClassName AS SiblingClass, q.ConcessionName AS SiblingConcession
    FROM dbo.StudentSibling ss
    JOIN fee.RptStudent p ON p.StudentId = ss.StudentId
    JOIN fee.RptStudent q ON q.StudentId = ss.PartnerId
   WHERE ss.BranchId = BranchId
   ORDER BY p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- ============================== Balance SMS / notifications ==============================
-- Action: GET (any value): students owing fee in the month-order range, with mobile and last payment.
CREATE OR REPLACE PROCEDURE fee.FeeBalance_30nov(IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN SecId INT, IN MonthOrderFrom INT,
  IN MonthOrderTo INT, IN Action VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL fee.RptBalanceList(BranchId, SchoolId, ClassId, SecId, 0, MonthOrderFrom, MonthOrderTo, 0, 0, 0);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- As FeeBalance_30nov, for a fee group (0 = all) and over Amount; with address and hostel.
CREATE OR REPLACE PROCEDURE fee.FeeBalanceNotification(IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN SecId INT, IN MonthOrderFrom INT,
  IN MonthOrderTo INT, IN Action VARCHAR(50), IN FeeGroupId INT, IN Amount INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL fee.RptBalanceList(BranchId, SchoolId, ClassId, SecId, FeeGroupId, MonthOrderFrom, MonthOrderTo, Amount, 0, 0);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- The fee SMS / notifications sent (examptc.FeeSMSReport) to students of a class and section
-- (0 = all) in the date range; Action = the report type ('' = every type).
CREATE OR REPLACE PROCEDURE dbo.GetNotificationReport(IN BranchId INT, IN ClassId INT, IN SecId INT, IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20), IN Action VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT f.Id, f.ReportType, f.StudentId, p.StudentName, p.ClassName, p.SectionName, p.AdmissionNumber, f.MobileNo, f.Title, f.Message,
         f.Amount, f.SentSMS, f.SentNotification, DATE_FORMAT(f.CreateOn, '%d-%m-%Y %H:%i') AS SentOn
    FROM examptc.FeeSMSReport f
    JOIN fee.RptStudent p ON p.StudentId = f.StudentId
   WHERE p.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SecId, 0) = 0 OR p.SectionId = SecId)
     AND fee.RptInDates(DATE(f.CreateOn), FromDate, ToDate) AND (IFNULL(Action, '') = '' OR f.ReportType = Action)
   ORDER BY f.CreateOn DESC;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- ============================== Consolidation / reconciliation ==============================
-- The challans and receipts of a class and section (0 = all): [0] the students, [1] one row a
-- challan/receipt with its amount under each fee head's name, [2] the remarks written on them.
CREATE OR REPLACE PROCEDURE fee.RptConsolidate(IN pBranchId INT, IN pClassId INT, IN pSecId INT)
BEGIN
  SELECT p.BranchId, p.StudentId, p.StudentName, p.ClassId, p.SectionId, p.ClassName AS ClassMasterName, p.SectionName, p.FatherName,
         p.AdmissionNumber, p.IsActive
    FROM fee.RptStudent p
   WHERE p.BranchId = pBranchId AND (IFNULL(pClassId, 0) = 0 OR p.ClassId = pClassId) AND (IFNULL(pSecId, 0) = 0 OR p.SectionId = pSecId)
   ORDER BY p.ClassName, p.SectionName, p.StudentName;
  SELECT r.StudentId, p.ClassId AS Classid, p.SectionId AS sectionid, p.ClassName AS ClassMasterName, p.SectionName,
         (SELECT GROUP_CONCAT(DISTINCT IFNULL(m.Months, d2.MonthId) SEPARATOR ', ') FROM fee.FeeReceiptDetail d2
            LEFT JOIN fee.FeeMonthMaster m ON m.BranchId = d2.BranchId AND m.MonthValue = d2.MonthId WHERE d2.ReceiptId = r.ReceiptId) AS Months,
         r.ReceiptType AS ChallanType, p.AdmissionNumber, r.QuarterId, IFNULL(r.ChallanNo, r.ReceiptNo) AS Challan,
         IF(r.IsActive = 1, DATE_FORMAT(r.ReceiptDate, '%d-%m-%Y'), '') AS PaidDate, DATE_FORMAT(r.ClearDate, '%d-%m-%Y') AS ClearDate,
         r.TransactionId, r.ChequeDDCardNo AS ChequeNo,
         SUM(IF(f.FeeName = 'Admission Fee', d.NetPayable, 0)) AS `Admission Fee`, SUM(IF(f.FeeName = 'Arrear', d.NetPayable, 0)) AS Arrear,
         SUM(IF(f.FeeName = 'Bonafide', d.NetPayable, 0)) AS Bonafide,
         SUM(IF(f.FeeName = 'Diary and ID card Charges', d.NetPayable, 0)) AS `Diary and ID card Charges`, MAX(r.LateFine) AS `Late Fine`,
         SUM(IF(f.FeeName = 'Migration', d.NetPayable, 0)) AS Migration, SUM(IF(f.FeeName = 'MISC', d.NetPayable, 0)) AS MISC,
         SUM(IF(f.FeeName = 'Other', d.NetPayable, 0)) AS Other, SUM(IF(f.FeeName = 'Preliminary', d.NetPayable, 0)) AS Preliminary,
         SUM(IF(f.FeeName = 'Prospectus Fee', d.NetPayable, 0)) AS `Prospectus Fee`,
         SUM(IF(f.FeeName = 'Registration Fee', d.NetPayable, 0)) AS `Registration Fee`,
         SUM(IF(f.FeeName = 'Running & Maintenance Charges', d.NetPayable, 0)) AS `Running & Maintenance Charges`,
         SUM(IF(f.FeeName = 'Security(Ref.)', d.NetPayable, 0)) AS `Security(Ref.)`,
         SUM(IF(f.FeeName = 'Student Activity Fee', d.NetPayable, 0)) AS `Student Activity Fee`,
         SUM(IF(f.FeeName = 'Transfer Certificate', d.NetPayable, 0)) AS `Transfer Certificate`,
         SUM(IF(f.FeeName = 'Transport', d.NetPayable, 0)) AS Transport, SUM(IF(f.FeeName = 'Transport Fee', d.NetPayable, 0)) AS `Transport Fee`,
         SUM(IF(f.FeeName = 'Tuition Fee', d.NetPayable, 0)) AS `Tuition Fee`,
         CAST(r.Amount AS SIGNED) AS Total, IFNULL(SUM(d.NetPayable), 0) + MAX(r.LateFine) AS TotalDue
    FROM fee.FeeReceipt r
    JOIN fee.RptStudent p ON p.StudentId = r.StudentId
    LEFT JOIN fee.FeeReceiptDetail d ON d.ReceiptId = r.ReceiptId
    LEFT JOIN fee.FeeMaster f ON f.FeeId = d.FeeId
   WHERE r.BranchId = pBranchId AND (IFNULL(pClassId, 0) = 0 OR p.ClassId = pClassId) AND (IFNULL(pSecId, 0) = 0 OR p.SectionId = pSecId)
     AND IFNULL(r.PaidStatus, '') NOT IN ('Cancel', 'Deleted')
   GROUP BY r.ReceiptId
   ORDER BY p.StudentName, r.ReceiptId;
  SELECT r.StudentId AS Studentid, IFNULL(r.ChallanNo, r.ReceiptNo) AS ChallanNo, r.Remarks
    FROM fee.FeeReceipt r JOIN fee.RptStudent p ON p.StudentId = r.StudentId
   WHERE r.BranchId = pBranchId AND IFNULL(r.Remarks, '') <> ''
     AND (IFNULL(pClassId, 0) = 0 OR p.ClassId = pClassId) AND (IFNULL(pSecId, 0) = 0 OR p.SectionId = pSecId);
END //

CREATE OR REPLACE PROCEDURE fee.FeeConsolidate(IN BranchId INT, IN ClassId INT, IN SecId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptConsolidate(BranchId, ClassId, SecId);
  SET Rcode = 1, Rmessage = 'Success';
END //

CREATE OR REPLACE PROCEDURE fee.feeconsolidateClassWise(IN BranchId INT, IN ClassId INT, IN SecId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptConsolidate(BranchId, ClassId, SecId);
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Bank statement rows (Feetvp: ChallanNo, PaidAmount, PaidDate, ClearDate; dates yyyy-MM-dd or
-- dd-MM-yyyy) against the branch's challans. Action: CHECK returns [0] the rows whose amount is not
-- the challan's (with ChallanPaidAmt = what the challan asks) and [1] the rows whose challan is
-- not found; SAVE also marks each matching unpaid challan paid (amount, paid and clear dates).
CREATE OR REPLACE PROCEDURE fee.Feereconciliation(IN Action VARCHAR(20), IN BranchId INT, IN Feetvp LONGTEXT, IN CreatedBy VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpRecon;
  CREATE TEMPORARY TABLE tmpRecon AS
  SELECT j.ChallanNo, CAST(NULLIF(j.PaidAmount, '') AS SIGNED) AS PaidAmount,
         gatepass.ToDate(j.PaidDate) AS PaidDate,
         gatepass.ToDate(j.ClearDate) AS ClearDate,
         (SELECT r.ReceiptId FROM fee.FeeReceipt r WHERE r.BranchId = BranchId AND r.ReceiptType = 'Challan' AND r.ChallanNo = j.ChallanNo
           ORDER BY r.ReceiptId DESC LIMIT 1) AS ReceiptId
    FROM JSON_TABLE(IFNULL(Feetvp, '[]'), '$[*]' COLUMNS (ChallanNo VARCHAR(50) PATH '$.ChallanNo', PaidAmount VARCHAR(20) PATH '$.PaidAmount',
         PaidDate VARCHAR(20) PATH '$.PaidDate', ClearDate VARCHAR(20) PATH '$.ClearDate')) j;
  IF LOWER(Action) = 'save' THEN
    UPDATE fee.FeeReceipt r JOIN tmpRecon t ON t.ReceiptId = r.ReceiptId
       SET r.Amount = t.PaidAmount, r.ReceiptDate = IFNULL(t.PaidDate, r.ReceiptDate), r.ClearDate = t.ClearDate, r.PaidStatus = 'Paid',
           r.IsActive = 1, r.ModifiedOn = NOW()
     WHERE r.IsActive = 0 AND IFNULL(r.PaidStatus, '') = 'Unpaid' AND t.PaidAmount = r.NetPayable;
  END IF;
  SELECT r.ReceiptNo AS Receiptno, t.ChallanNo, t.PaidAmount, DATE_FORMAT(t.PaidDate, '%d-%m-%Y') AS PaidDate,
         DATE_FORMAT(t.ClearDate, '%d-%m-%Y') AS ClearDate, r.NetPayable AS ChallanPaidAmt
    FROM tmpRecon t JOIN fee.FeeReceipt r ON r.ReceiptId = t.ReceiptId WHERE t.PaidAmount <> r.NetPayable;
  SELECT '' AS Receiptno, t.ChallanNo, IFNULL(t.PaidAmount, 0) AS PaidAmount, DATE_FORMAT(t.PaidDate, '%d-%m-%Y') AS PaidDate,
         DATE_FORMAT(t.ClearDate, '%d-%m-%Y') AS ClearDate, '' AS ChallanPaidAmt
    FROM tmpRecon t WHERE t.ReceiptId IS NULL;
  SET Rcode = 1, Rmessage = IF(LOWER(Action) = 'save', 'Saved Successfully', 'Success');
END //

-- ============================== Pending / excel ==============================
CREATE OR REPLACE PROCEDURE fee.ScholarsPending(IN BranchId INT, IN SchoolId INT, IN ClassId INT, IN SecId INT, IN MonthOrderFrom INT,
  IN MonthOrderTo INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptBalanceList(BranchId, SchoolId, ClassId, SecId, 0, MonthOrderFrom, MonthOrderTo, 0, 0, 0);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Payable, paid and balance of each student of a fee group (0 = all) for quarter QuaterId
-- (months 3*(Q-1)+1 .. 3*Q of the session order; 0 = the whole session).
CREATE OR REPLACE PROCEDURE fee.GenerateExcel(IN BranchId INT, IN FeegroupId INT, IN QuaterId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, p.FatherName, p.ClassName, p.SectionName, p.MobileNo1 AS MobileNo,
         CAST(SUM(l.Payable - l.Concession) AS SIGNED) AS Payable, CAST(SUM(l.Paid + l.Discount) AS SIGNED) AS Paid, CAST(SUM(l.Balance) AS SIGNED) AS Balance
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE p.BranchId = BranchId AND (IFNULL(FeegroupId, 0) = 0 OR p.FeeGroupId = FeegroupId)
     AND (IFNULL(QuaterId, 0) = 0 OR l.MonthOrder BETWEEN 3 * QuaterId - 2 AND 3 * QuaterId)
   GROUP BY p.StudentId ORDER BY p.ClassName, p.SectionName, p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE fee.GenerateExcelSolrotia(IN BranchId INT, IN FeeGroupId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.GenerateExcel(BranchId, FeeGroupId, 0, Rmessage, Rcode);
END //

-- ============================== Counter reports ==============================
-- The days of FromDate..ToDate (a missing end = today), for the day-by-day reports.
CREATE OR REPLACE PROCEDURE fee.RptDays(IN pFrom VARCHAR(20), IN pTo VARCHAR(20))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpDays;
  CREATE TEMPORARY TABLE tmpDays AS
  SELECT DATE(IFNULL(NULLIF(pFrom, ''), CURDATE())) + INTERVAL q.seq DAY AS D
    FROM fee.seq_0_to_400 q
   WHERE DATE(IFNULL(NULLIF(pFrom, ''), CURDATE())) + INTERVAL q.seq DAY <= DATE(IFNULL(NULLIF(pTo, ''), CURDATE()));
END //

-- Action: FEE / INCOME / EXPENSE / NETCASH = [0] day-wise Cash, Cheque, Online, Total (fee
-- receipts; income or expense entries; fee + income - expense) and [1] the total; FEEDETAILS =
-- [0] the receipts (PaymentMode filters when given), [1] the total; INCOMEDETAILS /
-- EXPENSEDETAILS = the entries; STUDENTATTENDANCE / STAFFATTENDANCE = day-wise present, absent,
-- leave, holiday, not marked; ATTENDANCEMARKSTATUS (+DETAILS) = sections marked per day;
-- HOMEWORKSENDSTATUS (+DETAILS) = sections given homework per day; RECEIPT = receipts per day by
-- kind (same date, back date, advance date, updated, cancelled). Status: for the DETAILS actions,
-- 'Marked'/'Sent' or 'Not Marked'/'Not Sent' keeps only those rows.
CREATE OR REPLACE PROCEDURE fee.GetFeeCounterReport(IN Action VARCHAR(50), IN PaymentMode VARCHAR(50), IN Status VARCHAR(50), IN BranchId INT,
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vAction VARCHAR(50) DEFAULT LOWER(IFNULL(Action, ''));
  DECLARE vStatus VARCHAR(50) DEFAULT IFNULL(Status, '');
  CALL fee.RptDays(FromDate, ToDate);
  IF vAction IN ('fee', 'income', 'expense', 'netcash') THEN
    DROP TEMPORARY TABLE IF EXISTS tmpMoney;
    CREATE TEMPORARY TABLE tmpMoney AS
    SELECT r.ReceiptDate AS D, 1 AS Sign, r.PaymentMode AS Mode, r.Amount FROM fee.FeeReceipt r
     WHERE r.BranchId = BranchId AND r.IsActive = 1 AND vAction IN ('fee', 'netcash')
    UNION ALL
    SELECT t.TransactionDate, IF(h.ModeId = 2, -1, 1), t.PaymentMode, t.Amount FROM fee.IncomeExpenseTransaction t
      JOIN fee.IncomeExpenseHead h ON h.HeadId = t.HeadId
     WHERE t.BranchId = BranchId AND t.IsActive = 1
       AND ((vAction = 'income' AND h.ModeId <> 2) OR (vAction = 'expense' AND h.ModeId = 2) OR vAction = 'netcash');
    UPDATE tmpMoney m SET m.Sign = 1 WHERE vAction = 'expense';
    SELECT BranchId AS BranchId, DATE_FORMAT(m.D, '%d-%m-%Y') AS PaidDate, CAST(SUM(IF(m.Mode = 'Cash', m.Sign * m.Amount, 0)) AS SIGNED) AS Cash,
           CAST(SUM(IF(m.Mode IN ('Cheque', 'DD'), m.Sign * m.Amount, 0)) AS SIGNED) AS Cheque,
           CAST(SUM(IF(m.Mode IN ('Cash', 'Cheque', 'DD'), 0, m.Sign * m.Amount)) AS SIGNED) AS Online, CAST(SUM(m.Sign * m.Amount) AS SIGNED) AS Total
      FROM tmpMoney m JOIN tmpDays d ON d.D = m.D GROUP BY m.D ORDER BY m.D;
    SET @fcRows = FOUND_ROWS();
    SELECT CAST(IFNULL(SUM(m.Sign * m.Amount), 0) AS SIGNED) AS Total FROM tmpMoney m JOIN tmpDays d ON d.D = m.D;
  ELSEIF vAction = 'feedetails' THEN
    SELECT v.BranchId, v.StudentName, v.AdmissionNumber, v.Class, v.Section, v.PaidDate, v.Receiptno AS ReceiptNo, v.Paid AS Amount, v.PaymentMode
      FROM fee.RptReceipt v JOIN tmpDays d ON d.D = v.ReceiptDate
     WHERE v.BranchId = BranchId AND v.IsActive = 1 AND (IFNULL(PaymentMode, '') = '' OR v.PaymentMode = PaymentMode)
     ORDER BY v.ReceiptDate, v.Receiptno;
    SET @fcRows = FOUND_ROWS();
    SELECT CAST(IFNULL(SUM(v.Paid), 0) AS SIGNED) AS Total FROM fee.RptReceipt v JOIN tmpDays d ON d.D = v.ReceiptDate
     WHERE v.BranchId = BranchId AND v.IsActive = 1 AND (IFNULL(PaymentMode, '') = '' OR v.PaymentMode = PaymentMode);
  ELSEIF vAction IN ('incomedetails', 'expensedetails') THEN
    SELECT t.BranchId, h.HeadName, t.Narration, DATE_FORMAT(t.TransactionDate, '%d-%m-%Y') AS TransactionDate, t.TransactionId, t.Amount,
           t.PaymentMode, IF(h.ModeId = 2, 'Expense', 'Income') AS ModeName
      FROM fee.IncomeExpenseTransaction t JOIN fee.IncomeExpenseHead h ON h.HeadId = t.HeadId JOIN tmpDays d ON d.D = t.TransactionDate
     WHERE t.BranchId = BranchId AND t.IsActive = 1 AND (h.ModeId = 2) = (vAction = 'expensedetails')
     ORDER BY t.TransactionDate, t.TransactionId;
    SET @fcRows = FOUND_ROWS();
  ELSEIF vAction = 'studentattendance' THEN
    SELECT DATE_FORMAT(d.D, '%d-%m-%Y') AS UploadDate, BranchId AS BranchId,
           (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.BranchId = BranchId AND s.IsActive = 1) AS Total,
           IFNULL(SUM(a.Persent), 0) AS Present, IFNULL(SUM(a.Absent), 0) AS Absent, IFNULL(SUM(a.`Leave`), 0) AS `Leave`,
           IFNULL(SUM(a.Holiday), 0) AS Holiday,
           (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.BranchId = BranchId AND s.IsActive = 1) - COUNT(DISTINCT a.StudentId) AS NotMark
      FROM tmpDays d
      LEFT JOIN ralvinex.StudentAttendance a ON a.AttendanceDate = d.D AND a.BranchId = BranchId AND a.AttendanceType = 'Day'
     GROUP BY d.D ORDER BY d.D;
    SET @fcRows = FOUND_ROWS();
  ELSEIF vAction = 'staffattendance' THEN
    SELECT DATE_FORMAT(d.D, '%d-%m-%Y') AS UploadDate, BranchId AS BranchId,
           (SELECT COUNT(*) FROM dbo.StaffMaster s WHERE s.BranchId = BranchId AND s.IsActive = 1) AS Total,
           IFNULL(SUM(a.Present), 0) AS Present, IFNULL(SUM(a.Absent), 0) AS Absent, IFNULL(SUM(a.`Leave`), 0) AS `Leave`,
           IFNULL(SUM(a.Holiday), 0) AS Holiday,
           (SELECT COUNT(*) FROM dbo.StaffMaster s WHERE s.BranchId = BranchId AND s.IsActive = 1) - COUNT(DISTINCT a.StaffId) AS NotMark
      FROM tmpDays d LEFT JOIN dbo.StaffAttendance a ON a.AttendanceDate = d.D AND a.BranchId = BranchId
     GROUP BY d.D ORDER BY d.D;
    SET @fcRows = FOUND_ROWS();
  ELSEIF vAction IN ('attendancemarkstatus', 'attendancemarkstatusdetails', 'homeworksendstatus', 'homeworksendstatusdetails') THEN
    DROP TEMPORARY TABLE IF EXISTS tmpMark;
    CREATE TEMPORARY TABLE tmpMark AS
    SELECT d.D, c.ClassId, c.ClassName, sec.SectionId, sec.SectionName,
           IF(vAction LIKE 'attendance%',
              EXISTS (SELECT 1 FROM ralvinex.StudentAttendance a WHERE a.BranchId = BranchId AND a.SectionId = sec.SectionId AND a.AttendanceDate = d.D),
              EXISTS (SELECT 1 FROM ralvinex.Homework h WHERE h.BranchId = BranchId AND h.SectionId = sec.SectionId AND DATE(h.CreatedOn) = d.D AND h.IsActive = 1)) AS Done
      FROM tmpDays d JOIN dbo.ClassMaster c ON c.BranchId = BranchId JOIN dbo.SectionMaster sec ON sec.ClassId = c.ClassId;
    IF vAction = 'attendancemarkstatus' THEN
      SELECT DATE_FORMAT(m.D, '%d-%m-%Y') AS Date, COUNT(*) AS Total, SUM(m.Done) AS Mark, COUNT(*) - SUM(m.Done) AS NotMark
        FROM tmpMark m GROUP BY m.D ORDER BY m.D;
    ELSEIF vAction = 'homeworksendstatus' THEN
      SELECT DATE_FORMAT(m.D, '%d-%m-%Y') AS Date, COUNT(*) AS Total, SUM(m.Done) AS Send, COUNT(*) - SUM(m.Done) AS NotSend
        FROM tmpMark m GROUP BY m.D ORDER BY m.D;
    ELSE
      SELECT DATE_FORMAT(m.D, '%d-%m-%Y') AS Date, m.ClassName AS Class, m.SectionName AS Section,
             IF(vAction LIKE 'attendance%', IF(m.Done, 'Marked', 'Not Marked'), IF(m.Done, 'Sent', 'Not Sent')) AS Status, m.ClassId, m.SectionId
        FROM tmpMark m
       WHERE vStatus = '' OR vStatus = IF(vAction LIKE 'attendance%', IF(m.Done, 'Marked', 'Not Marked'), IF(m.Done, 'Sent', 'Not Sent'))
       ORDER BY m.D, m.ClassName, m.SectionName;
    END IF;
    SET @fcRows = FOUND_ROWS();
  ELSEIF vAction = 'receipt' THEN
    SELECT DATE_FORMAT(d.D, '%d-%m-%Y') AS ReceiptDate, COUNT(r.ReceiptId) AS TotalCount,
           IFNULL(SUM(r.ReceiptDate = DATE(r.CreatedOn)), 0) AS SameDateReceipt, IFNULL(SUM(r.ReceiptDate < DATE(r.CreatedOn)), 0) AS BackDateReceipt,
           IFNULL(SUM(r.ReceiptDate > DATE(r.CreatedOn)), 0) AS AdvanceDateReceipt, IFNULL(SUM(r.ModifiedOn IS NOT NULL), 0) AS UpdatedReceipt,
           IFNULL(SUM(r.PaidStatus = 'Cancel'), 0) AS CancelledReceipt
      FROM tmpDays d JOIN fee.FeeReceipt r ON r.ReceiptDate = d.D AND r.BranchId = BranchId AND r.ReceiptType = 'Receipt'
     GROUP BY d.D ORDER BY d.D;
    SET @fcRows = FOUND_ROWS();
  ELSE
    SELECT BranchId AS BranchId, '' AS PaidDate, 0 AS Total LIMIT 0;
    SET @fcRows = 0;
  END IF;
  SET Rcode = IF(@fcRows > 0, 1, 0), Rmessage = IF(@fcRows > 0, 'Success', IF(vAction = '', 'Action is required', 'No Record Found'));
END //

-- Action: TRANSPORT = students using a route; MEAL = students taking cafeteria meals; CONCESSION =
-- students with a concession and its amount over the session.
CREATE OR REPLACE PROCEDURE fee.CounterDetails(IN Action VARCHAR(50), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT p.BranchId, p.ClassName, p.ClassId, p.SectionName, p.SectionId, p.StudentId, p.StudentName, p.AdmissionNumber, p.RollNo,
         p.FatherName, p.MotherName, p.RouteName, p.ConcessionName,
         CAST(IFNULL((SELECT SUM(l.Concession) FROM fee.RptFeeLine l WHERE l.StudentId = p.StudentId), 0) AS SIGNED) AS ConcessionAmount
    FROM fee.RptStudent p JOIN dbo.StudentMaster s ON s.StudentMasterId = p.StudentId
   WHERE p.BranchId = BranchId AND p.IsActive = 1
     AND CASE LOWER(Action) WHEN 'transport' THEN p.RouteId > 0 WHEN 'meal' THEN s.UseCafeteria = 'Yes' WHEN 'concession' THEN p.Cid > 0 ELSE 0 END
   ORDER BY p.ClassName, p.SectionName, p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Action as CounterDetails (TRANSPORT, MEAL, CONCESSION) for a class and section (0 = all):
-- [0] the students, [1] their count class by class, [2] section by section.
CREATE OR REPLACE PROCEDURE fee.CounterReport(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpCounter;
  CREATE TEMPORARY TABLE tmpCounter AS
  SELECT p.BranchId, p.ClassName, p.ClassId, p.SectionName, p.SectionId, p.StudentId, p.StudentName, p.AdmissionNumber, p.RollNo,
         p.FatherName, p.MotherName, IFNULL(p.RouteName, '') AS RouteName, IFNULL(p.ConcessionName, '') AS ConcessionName,
         CAST(IFNULL((SELECT SUM(l.Concession) FROM fee.RptFeeLine l WHERE l.StudentId = p.StudentId), 0) AS SIGNED) AS ConcessionAmt
    FROM fee.RptStudent p JOIN dbo.StudentMaster s ON s.StudentMasterId = p.StudentId
   WHERE p.BranchId = BranchId AND p.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR p.SectionId = SectionId)
     AND CASE LOWER(Action) WHEN 'transport' THEN p.RouteId > 0 WHEN 'meal' THEN s.UseCafeteria = 'Yes' WHEN 'concession' THEN p.Cid > 0 ELSE 0 END;
  SELECT t.* FROM tmpCounter t ORDER BY t.ClassName, t.SectionName, t.StudentName;
  SELECT MIN(t.BranchId) AS BranchId, t.ClassName, t.ClassId, '' AS SectionName, 0 AS SectionId, 0 AS StudentId, '' AS StudentName,
         '' AS AdmissionNumber, 0 AS RollNo, '' AS FatherName, '' AS MotherName, COUNT(*) AS Count, '' AS ConcessionName, SUM(t.ConcessionAmt) AS ConcessionAmt
    FROM tmpCounter t GROUP BY t.ClassId, t.ClassName ORDER BY t.ClassName;
  SELECT MIN(t.BranchId) AS BranchId, t.ClassName, t.ClassId, t.SectionName, t.SectionId, 0 AS StudentId, '' AS StudentName,
         '' AS AdmissionNumber, 0 AS RollNo, '' AS FatherName, '' AS MotherName, COUNT(*) AS Count, '' AS ConcessionName, SUM(t.ConcessionAmt) AS ConcessionAmt
    FROM tmpCounter t GROUP BY t.ClassId, t.ClassName, t.SectionId, t.SectionName ORDER BY t.ClassName, t.SectionName;
  SELECT COUNT(*) INTO @cRows FROM tmpCounter;
  CALL fee.RptCode(@cRows, Rcode, Rmessage);
END //

-- Action: STUDENTWISE = each student's balance and months; CLASSWISE / SECTIONWISE = the
-- balance summed by class / section (Total).
CREATE OR REPLACE PROCEDURE fee.GetFeeBalanceForApp(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN MonthOrderFrom INT, IN MonthOrderTo INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF LOWER(Action) = 'studentwise' THEN
    CALL fee.RptBalanceList(BranchId, SchoolId, ClassId, SectionId, 0, MonthOrderFrom, MonthOrderTo, 0, 0, 0);
  ELSE
    SELECT MIN(p.BranchId) AS BranchId, p.ClassName, p.ClassId, IF(LOWER(Action) = 'sectionwise', p.SectionName, '') AS SectionName,
           IF(LOWER(Action) = 'sectionwise', p.SectionId, 0) AS SectionId, 0 AS StudentId, '' AS StudentName, '' AS AdmissionNumber,
           0 AS RollNo, '' AS FatherName, '' AS MotherName, CAST(SUM(l.Balance) AS SIGNED) AS Total
      FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
     WHERE fee.RptInBranch(p.BranchId, p.SchoolId, BranchId, SchoolId) AND p.IsActive = 1
       AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR p.SectionId = SectionId)
       AND (IFNULL(MonthOrderFrom, 0) = 0 OR l.MonthOrder >= MonthOrderFrom) AND (IFNULL(MonthOrderTo, 0) = 0 OR l.MonthOrder <= MonthOrderTo)
       AND LOWER(Action) IN ('classwise', 'sectionwise')
     GROUP BY p.ClassId, p.ClassName, IF(LOWER(Action) = 'sectionwise', p.SectionId, 0), IF(LOWER(Action) = 'sectionwise', p.SectionName, '')
    HAVING SUM(l.Balance) > 0
     ORDER BY p.ClassName;
  END IF;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Action: STUDENTWISE = students, STAFFWISE = staff, whose birthday (day and month) falls in
-- FromDate..ToDate (dd-MM-yyyy or yyyy-MM-dd; none = today).
CREATE OR REPLACE PROCEDURE fee.Sp_BirthdayAPI(IN Action VARCHAR(50), IN BranchId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT IFNULL(COALESCE(STR_TO_DATE(NULLIF(FromDate, ''), '%d-%m-%Y'), STR_TO_DATE(NULLIF(FromDate, ''), '%Y-%m-%d')), CURDATE());
  DECLARE vTo DATE DEFAULT IFNULL(COALESCE(STR_TO_DATE(NULLIF(ToDate, ''), '%d-%m-%Y'), STR_TO_DATE(NULLIF(ToDate, ''), '%Y-%m-%d')), vFrom);
  IF LOWER(Action) = 'staffwise' THEN
    SELECT DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, s.BranchId, s.StaffName, s.StaffMasterId AS StaffId, IFNULL(s.DesignationId, 0) AS DesignationId,
           d.DesignationName, s.ImagePath, c.StaffCategory AS StaffCategory, s.MobileNo1, s.MobileNo2, '' AS Frameimage
      FROM dbo.StaffMaster s
      LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = s.DesignationId
      LEFT JOIN dbo.StaffCategoryMaster c ON c.StaffCategoryId = s.StaffCategoryId
     WHERE s.BranchId = BranchId AND s.IsActive = 1 AND s.DOB IS NOT NULL
       AND DATE_FORMAT(s.DOB, '%m%d') BETWEEN DATE_FORMAT(vFrom, '%m%d') AND DATE_FORMAT(vTo, '%m%d')
     ORDER BY DATE_FORMAT(s.DOB, '%m%d'), s.StaffName;
  ELSE
    SELECT DATE_FORMAT(p.DOB, '%d-%m-%Y') AS DOB, p.BranchId, p.RollNo, p.AdmissionNumber, p.StudentId, p.StudentName, p.ClassName, p.ClassId,
           p.SectionName, p.SectionId, p.FatherName, p.MotherName, p.ImagePath, p.MobileNo1, p.MobileNo2, '' AS Frameimage
      FROM fee.RptStudent p
     WHERE p.BranchId = BranchId AND p.IsActive = 1 AND p.DOB IS NOT NULL AND LOWER(Action) = 'studentwise'
       AND DATE_FORMAT(p.DOB, '%m%d') BETWEEN DATE_FORMAT(vFrom, '%m%d') AND DATE_FORMAT(vTo, '%m%d')
     ORDER BY DATE_FORMAT(p.DOB, '%m%d'), p.StudentName;
  END IF;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Action: PAGELOAD = students of a class and section with a concession and its total amount;
-- MONTHWISE = StudentId's concession month by month.
CREATE OR REPLACE PROCEDURE fee.ConcessionReport(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN StudentId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT p.BranchId, p.ClassName, p.ClassId, p.SectionName, p.SectionId, p.StudentId, p.StudentName, p.AdmissionNumber, p.RollNo,
         p.FatherName, p.MotherName, IFNULL(p.ConcessionName, '') AS ConcessionName, IF(LOWER(Action) = 'monthwise', l.Months, '') AS Months,
         CAST(SUM(l.Concession) AS SIGNED) AS ConcessionAmt
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE p.BranchId = BranchId
     AND IF(LOWER(Action) = 'monthwise', p.StudentId = StudentId,
            LOWER(Action) = 'pageload' AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR p.SectionId = SectionId))
   GROUP BY p.StudentId, IF(LOWER(Action) = 'monthwise', l.MonthOrder, 0), IF(LOWER(Action) = 'monthwise', l.Months, '')
  HAVING SUM(l.Concession) > 0
   ORDER BY p.ClassName, p.SectionName, p.StudentName, MIN(l.MonthOrder);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- ============================== Head-wise pending ==============================
-- Each student's fee lines of a class and section (0 = all) up to month order pTill (0 = all),
-- for quarter pQuarter (0 = all), fee head by fee head: payable, concession, paid, balance.
CREATE OR REPLACE PROCEDURE fee.RptHeadwise(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pTill INT, IN pQuarter INT, IN pOnlyDue INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, p.FatherName, p.ClassName, p.SectionName, l.FeeId, l.FeeName,
         CAST(SUM(l.Payable) AS SIGNED) AS Payable, CAST(SUM(l.Concession) AS SIGNED) AS Concession,
         CAST(SUM(l.Paid + l.Discount) AS SIGNED) AS Paid, CAST(SUM(l.Balance) AS SIGNED) AS Balance
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE p.BranchId = pBranchId AND (IFNULL(pClassId, 0) = 0 OR p.ClassId = pClassId) AND (IFNULL(pSectionId, 0) = 0 OR p.SectionId = pSectionId)
     AND (IFNULL(pTill, 0) = 0 OR l.MonthOrder <= pTill) AND (IFNULL(pQuarter, 0) = 0 OR l.MonthOrder BETWEEN 3 * pQuarter - 2 AND 3 * pQuarter)
   GROUP BY p.StudentId, l.FeeId, l.FeeName
  HAVING pOnlyDue = 0 OR SUM(l.Balance) > 0
   ORDER BY p.ClassName, p.SectionName, p.StudentName, l.FeeName;
END //

CREATE OR REPLACE PROCEDURE fee.HeadwiseBalance(IN BranchId INT, IN TillMonth INT, IN ClassId INT, IN SectionId INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptHeadwise(BranchId, ClassId, SectionId, TillMonth, 0, 1);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- StatusId 1 = the heads still due only, else every head; QuarterId limits to a quarter.
CREATE OR REPLACE PROCEDURE fee.HeadwisePendingModel(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN TillMonth INT, IN StatusId INT,
  IN QuarterId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptHeadwise(BranchId, ClassId, SectionId, TillMonth, QuarterId, IFNULL(StatusId, 0) = 1);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE fee.HeadwisePendingAmerican(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN TillMonth INT, IN StatusId INT,
  IN QuarterId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptHeadwise(BranchId, ClassId, SectionId, TillMonth, QuarterId, IFNULL(StatusId, 0) = 1);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Each student's concession fee head by fee head.
CREATE OR REPLACE PROCEDURE fee.HeadwiseConcession(IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, p.ClassName, p.SectionName, p.ConcessionName, l.FeeName,
         CAST(SUM(l.Concession) AS SIGNED) AS Concession
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE p.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR p.SectionId = SectionId)
   GROUP BY p.StudentId, l.FeeId, l.FeeName
  HAVING SUM(l.Concession) > 0
   ORDER BY p.ClassName, p.StudentName, l.FeeName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Comma lists of branches, classes, sections and fee heads ('' = all): [0] each student's balance
-- head by head up to month order TillMonth, [1] the balance of each head.
CREATE OR REPLACE PROCEDURE fee.`HeadwiseBalanceHolyChild-28-may-2024`(IN BranchId VARCHAR(500), IN TillMonth VARCHAR(20), IN ClassId VARCHAR(1000),
  IN SectionId VARCHAR(1000), IN FeeStructureselectedValues VARCHAR(1000), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpHoly;
  CREATE TEMPORARY TABLE tmpHoly AS
  SELECT p.BranchId, p.StudentId, p.AdmissionNumber, p.StudentName, p.ClassName, p.SectionName, l.FeeId, l.FeeName,
         CAST(SUM(l.Balance) AS SIGNED) AS Balance
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE FIND_IN_SET(p.BranchId, REPLACE(BranchId, ' ', ''))
     AND (IFNULL(ClassId, '') IN ('', '0') OR FIND_IN_SET(p.ClassId, REPLACE(ClassId, ' ', '')))
     AND (IFNULL(SectionId, '') IN ('', '0') OR FIND_IN_SET(p.SectionId, REPLACE(SectionId, ' ', '')))
     AND (IFNULL(FeeStructureselectedValues, '') = '' OR FIND_IN_SET(l.FeeId, REPLACE(FeeStructureselectedValues, ' ', '')))
     AND (IFNULL(CAST(NULLIF(TillMonth, '') AS SIGNED), 0) = 0 OR l.MonthOrder <= CAST(TillMonth AS SIGNED))
   GROUP BY p.StudentId, l.FeeId, l.FeeName
  HAVING SUM(l.Balance) > 0;
  SELECT t.* FROM tmpHoly t ORDER BY t.ClassName, t.StudentName, t.FeeName;
  SELECT t.FeeId, t.FeeName, SUM(t.Balance) AS Balance FROM tmpHoly t GROUP BY t.FeeId, t.FeeName ORDER BY t.FeeName;
  SELECT COUNT(*) INTO @hRows FROM tmpHoly;
  CALL fee.RptCode(@hRows, Rcode, Rmessage);
END //

-- Students of the branch, class and section (comma lists; '' = all) with what the session's fee
-- structure asks of them, for the confirmation letter.
CREATE OR REPLACE PROCEDURE dbo.GetStudentDataForConfermationLetter(IN BranchId VARCHAR(500), IN ClassId VARCHAR(500), IN SectionId VARCHAR(500),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, p.FatherName, p.MotherName, p.ClassName, p.SectionName, p.AddressLine1, p.MobileNo1,
         p.BranchName, CAST(IFNULL(SUM(l.Payable - l.Concession), 0) AS SIGNED) AS TotalFee
    FROM fee.RptStudent p LEFT JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE FIND_IN_SET(p.BranchId, REPLACE(BranchId, ' ', '')) AND p.IsActive = 1
     AND (IFNULL(ClassId, '') IN ('', '0') OR FIND_IN_SET(p.ClassId, REPLACE(ClassId, ' ', '')))
     AND (IFNULL(SectionId, '') IN ('', '0') OR FIND_IN_SET(p.SectionId, REPLACE(SectionId, ' ', '')))
   GROUP BY p.StudentId ORDER BY p.ClassName, p.SectionName, p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- ============================== Head-wise receipt summaries ==============================
-- What the counted receipts of the date range paid, fee head by fee head, in branches pBranches
-- (comma list), receipt modes pModes, fee heads pFees and users pUsers ('' = all), class and
-- section (0 = all), quarter (0 = all), PaidStatus ('' = all), bank ('' = all).
CREATE OR REPLACE PROCEDURE fee.RptHeadPaid(IN pBranches VARCHAR(1000), IN pClassId INT, IN pSectionId INT, IN pQuarter INT, IN pModes VARCHAR(1000),
  IN pPaidStatus VARCHAR(50), IN pBank VARCHAR(200), IN pFees VARCHAR(1000), IN pUsers VARCHAR(1000), IN pFrom VARCHAR(20), IN pTo VARCHAR(20))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpHeadPaid;
  CREATE TEMPORARY TABLE tmpHeadPaid AS
  SELECT v.BranchId, v.ReceiptId, v.Receiptno, v.PaidDate, v.ReceiptDate, v.StudentId, v.AdmissionNumber, v.StudentName, v.ClassMasterName,
         v.SectionName, v.PaymentMode, v.UserName, d.MonthId, d.FeeId, f.FeeName, d.Paid, d.DirectDiscount, d.Concession
    FROM fee.RptReceipt v
    JOIN fee.FeeReceiptDetail d ON d.ReceiptId = v.ReceiptId
    JOIN fee.FeeMaster f ON f.FeeId = d.FeeId
   WHERE v.IsActive = 1 AND FIND_IN_SET(v.BranchId, REPLACE(pBranches, ' ', '')) AND fee.RptInDates(v.ReceiptDate, pFrom, pTo)
     AND (IFNULL(pClassId, 0) = 0 OR v.ClassId = pClassId) AND (IFNULL(pSectionId, 0) = 0 OR v.SectionId = pSectionId)
     AND (IFNULL(pQuarter, 0) = 0 OR v.QuarterId = pQuarter)
     AND (IFNULL(pModes, '') = '' OR FIND_IN_SET(v.PaymentMode, REPLACE(pModes, ', ', ',')))
     AND (IFNULL(pPaidStatus, '') = '' OR v.PaidStatus = pPaidStatus) AND (IFNULL(pBank, '') = '' OR v.BankName = pBank)
     AND (IFNULL(pFees, '') = '' OR FIND_IN_SET(d.FeeId, REPLACE(pFees, ' ', '')))
     AND (IFNULL(pUsers, '') = '' OR FIND_IN_SET(v.CreatedBy, REPLACE(pUsers, ' ', '')));
END //

-- One row a fee head: what the receipts paid on it. PaymentType / SearchBy: not used for filtering.
CREATE OR REPLACE PROCEDURE fee.HeadwiseReceiptSummary(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN QuarterId INT, IN SessionId INT,
  IN PaymentMode VARCHAR(50), IN PaymentType VARCHAR(50), IN PaidStatus VARCHAR(50), IN SearchBy VARCHAR(50), IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptHeadPaid(BranchId, ClassId, SectionId, QuarterId, PaymentMode, PaidStatus, NULL, NULL, NULL, FromDate, ToDate);
  SELECT t.FeeId, t.FeeName, COUNT(DISTINCT t.ReceiptId) AS Receipts, SUM(t.Paid) AS Paid, SUM(t.DirectDiscount) AS Discount
    FROM tmpHeadPaid t GROUP BY t.FeeId, t.FeeName ORDER BY t.FeeName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- One row a receipt and fee head (with BankName as a filter).
CREATE OR REPLACE PROCEDURE fee.HeadwiseReceiptSummaryModel(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN QuarterId INT, IN SessionId INT,
  IN PaymentType VARCHAR(50), IN PaidStatus VARCHAR(50), IN SearchBy VARCHAR(50), IN BankName VARCHAR(200), IN FromDate VARCHAR(20),
  IN ToDate VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptHeadPaid(BranchId, ClassId, SectionId, QuarterId, NULL, PaidStatus, BankName, NULL, NULL, FromDate, ToDate);
  SELECT t.Receiptno, t.PaidDate, t.AdmissionNumber, t.StudentName, t.ClassMasterName, t.SectionName, t.PaymentMode, t.FeeName, SUM(t.Paid) AS Paid
    FROM tmpHeadPaid t GROUP BY t.ReceiptId, t.FeeId ORDER BY t.ReceiptDate, t.Receiptno, t.FeeName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- [0] one row a receipt and fee head, [1] the total of each head, [2] the total of each mode.
CREATE OR REPLACE PROCEDURE fee.`HeadwiseReceiptSummaryHoly29-March-2024bakas30mar`(IN BranchselectedValues VARCHAR(1000),
  IN ReceiptModeselectedValues VARCHAR(1000), IN FeeStructureselectedValues VARCHAR(1000), IN FeeUserselectedValues VARCHAR(1000),
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptHeadPaid(BranchselectedValues, 0, 0, 0, ReceiptModeselectedValues, NULL, NULL, FeeStructureselectedValues, FeeUserselectedValues, FromDate, ToDate);
  SELECT t.BranchId, t.Receiptno, t.PaidDate, t.AdmissionNumber, t.StudentName, t.ClassMasterName, t.SectionName, t.PaymentMode, t.UserName,
         t.FeeName, SUM(t.Paid) AS Paid
    FROM tmpHeadPaid t GROUP BY t.ReceiptId, t.FeeId ORDER BY t.ReceiptDate, t.Receiptno, t.FeeName;
  SET @hpRows = FOUND_ROWS();
  SELECT t.FeeName, SUM(t.Paid) AS Paid FROM tmpHeadPaid t GROUP BY t.FeeId, t.FeeName ORDER BY t.FeeName;
  SELECT t.PaymentMode, SUM(t.Paid) AS Paid FROM tmpHeadPaid t GROUP BY t.PaymentMode ORDER BY t.PaymentMode;
  CALL fee.RptCode(@hpRows, Rcode, Rmessage);
END //

-- [0] the total of each fee head, [1] the total of each receipt mode.
CREATE OR REPLACE PROCEDURE fee.FeeSummaryHoly(IN BranchselectedValues VARCHAR(1000), IN ReceiptModeselectedValues VARCHAR(1000),
  IN FeeStructureselectedValues VARCHAR(1000), IN FeeUserselectedValues VARCHAR(1000), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptHeadPaid(BranchselectedValues, 0, 0, 0, ReceiptModeselectedValues, NULL, NULL, FeeStructureselectedValues, FeeUserselectedValues, FromDate, ToDate);
  SELECT t.FeeName, COUNT(DISTINCT t.ReceiptId) AS Receipts, SUM(t.Paid) AS Paid FROM tmpHeadPaid t GROUP BY t.FeeId, t.FeeName ORDER BY t.FeeName;
  SET @hpRows = FOUND_ROWS();
  SELECT t.PaymentMode, COUNT(DISTINCT t.ReceiptId) AS Receipts, SUM(t.Paid) AS Paid FROM tmpHeadPaid t GROUP BY t.PaymentMode;
  CALL fee.RptCode(@hpRows, Rcode, Rmessage);
END //

-- Students of the branches (comma list) with a concession: its name and the amount over the session.
CREATE OR REPLACE PROCEDURE fee.FeeConcessionReport(IN BranchselectedValues VARCHAR(1000), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.BranchName, p.StudentId, p.AdmissionNumber, p.StudentName, p.ClassName, p.SectionName, p.ConcessionName,
         CAST(SUM(l.Concession) AS SIGNED) AS ConcessionAmt
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE FIND_IN_SET(p.BranchId, REPLACE(BranchselectedValues, ' ', ''))
   GROUP BY p.StudentId
  HAVING SUM(l.Concession) > 0
   ORDER BY p.BranchName, p.ClassName, p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- The students of a branch charged fee head NCodeId (a FeeId): payable, paid and balance on it.
CREATE OR REPLACE PROCEDURE fee.GetCodeWiseReport(IN BranchId VARCHAR(20), IN NCodeId VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, p.ClassName, p.SectionName, l.FeeName,
         CAST(SUM(l.Payable - l.Concession) AS SIGNED) AS Payable, CAST(SUM(l.Paid + l.Discount) AS SIGNED) AS Paid, CAST(SUM(l.Balance) AS SIGNED) AS Balance
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE p.BranchId = CAST(BranchId AS SIGNED) AND l.FeeId = CAST(NCodeId AS SIGNED)
   GROUP BY p.StudentId, l.FeeName ORDER BY p.ClassName, p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- What each student of a class and section paid, month by month, in the date range.
CREATE OR REPLACE PROCEDURE fee.StudentMonthlyReport(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN QuarterId INT, IN SessionId INT,
  IN PaymentType VARCHAR(50), IN PaidStatus VARCHAR(50), IN SearchBy VARCHAR(50), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptHeadPaid(BranchId, ClassId, SectionId, QuarterId, NULL, PaidStatus, NULL, NULL, NULL, FromDate, ToDate);
  SELECT t.StudentId, t.AdmissionNumber, t.StudentName, t.ClassMasterName, t.SectionName,
         IFNULL(m.Months, MONTHNAME(MAKEDATE(2000, 1) + INTERVAL t.MonthId - 1 MONTH)) AS Months, SUM(t.Paid) AS Paid
    FROM tmpHeadPaid t LEFT JOIN fee.FeeMonthMaster m ON m.BranchId = t.BranchId AND m.MonthValue = t.MonthId
   GROUP BY t.StudentId, t.MonthId ORDER BY t.StudentName, MIN(IFNULL(m.MonthOrder, t.MonthId));
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Each student's payable, paid and balance head by head for month orders FromMonth..ToMonth;
-- IsActive: not used (the fee lines are those of active students).
CREATE OR REPLACE PROCEDURE fee.GetHeadwiseDetailReport(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN FromMonth INT, IN ToMonth INT,
  IN IsActive VARCHAR(10), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, p.ClassName, p.SectionName, l.FeeName,
         CAST(SUM(l.Payable) AS SIGNED) AS Payable, CAST(SUM(l.Concession) AS SIGNED) AS Concession,
         CAST(SUM(l.Paid + l.Discount) AS SIGNED) AS Paid, CAST(SUM(l.Balance) AS SIGNED) AS Balance
    FROM fee.RptStudent p
    JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE p.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR p.SectionId = SectionId)
     AND (IFNULL(FromMonth, 0) = 0 OR l.MonthOrder >= FromMonth) AND (IFNULL(ToMonth, 0) = 0 OR l.MonthOrder <= ToMonth)
   GROUP BY p.StudentId, l.FeeId, l.FeeName ORDER BY p.ClassName, p.StudentName, l.FeeName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- ============================== Admit cards, priorities, cancel check, transport ==============================
-- Admit cards of a class and section (0 = all) for exam ExamId: [0] the students with the exam,
-- [1] the exam's date sheet for the class.
CREATE OR REPLACE PROCEDURE dbo.PrintAdmitCard(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN ExamId INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL dbo.PrintAdmitCardNew(BranchId, ClassId, '', SectionId, ExamId, Rmessage, Rcode);
END //

-- As PrintAdmitCard; StudentId: a comma list of students ('' / '0' = all of the class section).
CREATE OR REPLACE PROCEDURE dbo.PrintAdmitCardNew(IN BranchId INT, IN ClassId INT, IN StudentId VARCHAR(2000), IN SectionId INT, IN ExamId INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.EmailId, p.MobileNo1, p.AddressLine1, p.StudentName, p.FatherName, p.MotherName, DATE_FORMAT(p.DOB, '%d-%m-%Y') AS DOB,
         p.AdmissionNumber, p.ClassName AS ClassMasterName, p.SectionName, p.BranchId, e.ExamName AS ExaminationName, e.ExaminationCenter,
         e.ExamTime, p.ImagePath, p.RollNo, b.BranchLogo, p.BranchName AS DisplayBranchName, '' AS TeacherSignaturePath,
         (SELECT ss.SessionName FROM dbo.SessionMaster ss WHERE ss.BranchId = p.BranchId AND ss.IsActive = 1 ORDER BY ss.SessionId DESC LIMIT 1) AS `Session`
    FROM fee.RptStudent p
    JOIN dbo.AdmitCardExamMaster e ON e.ExamId = ExamId AND e.BranchId = p.BranchId AND e.IsActive = 1
    JOIN dbo.BranchMaster b ON b.BranchId = p.BranchId
   WHERE p.BranchId = BranchId AND p.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR p.SectionId = SectionId) AND p.IsActive = 1
     AND (IFNULL(StudentId, '') IN ('', '0') OR FIND_IN_SET(p.StudentId, REPLACE(StudentId, ' ', '')))
   ORDER BY p.RollNo, p.StudentName;
  SET @acRows = FOUND_ROWS();
  SELECT sm.SubjectName AS Subject, DATE_FORMAT(ds.ExamDate, '%d-%m-%Y') AS `date`, DAYNAME(ds.ExamDate) AS DayName
    FROM dbo.AdmitCardDateSheet ds JOIN dbo.SubjectMaster sm ON sm.SubjectId = ds.SubjectId
   WHERE ds.ExamId = ExamId AND ds.ClassId = ClassId
   ORDER BY ds.ExamDate;
  CALL fee.RptCode(@acRows, Rcode, Rmessage);
END //

-- Action: SAVE adds FeeId's priority number (one a fee head: an existing one is changed), UPDATE
-- changes PriorityId's number and state, GET lists the branch's priorities. Every action then
-- lists them.
CREATE OR REPLACE PROCEDURE dbo.FeePriorityNo(IN Action VARCHAR(20), IN FeeId INT, IN PriorityId INT, IN BranchId INT, IN PriorityNumber INT,
  IN CreatedBy INT, IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF LOWER(Action) = 'save' THEN
    IF IFNULL(FeeId, 0) = 0 OR NOT EXISTS (SELECT 1 FROM fee.FeeMaster f WHERE f.FeeId = FeeId AND f.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Fee head not found';
    ELSEIF EXISTS (SELECT 1 FROM fee.FeePriority fp WHERE fp.BranchId = BranchId AND fp.FeeId = FeeId) THEN
      UPDATE fee.FeePriority fp SET fp.PriorityOrder = PriorityNumber, fp.IsActive = IsActive WHERE fp.BranchId = BranchId AND fp.FeeId = FeeId;
      SET Rmessage = 'Updated Successfully';
    ELSE
      INSERT INTO fee.FeePriority (BranchId, FeeId, PriorityOrder, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, FeeId, PriorityNumber, IFNULL(IsActive, 1), CreatedBy, ipAddress);
      SET Rmessage = 'Saved Successfully';
    END IF;
  ELSEIF LOWER(Action) = 'update' THEN
    UPDATE fee.FeePriority fp SET fp.PriorityOrder = PriorityNumber, fp.IsActive = IsActive, fp.FeeId = IFNULL(NULLIF(FeeId, 0), fp.FeeId)
     WHERE fp.Id = PriorityId AND fp.BranchId = BranchId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM fee.FeePriority fp WHERE fp.Id = PriorityId AND fp.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Priority not found';
    ELSE
      SET Rmessage = 'Updated Successfully';
    END IF;
  END IF;
  SELECT fp.BranchId, fp.FeeId, f.FeeName, fp.Id AS PriorityId, fp.PriorityOrder AS PriorityNumber, fp.IsActive,
         DATE_FORMAT(fp.CreatedOn, '%d-%m-%Y') AS CreatedOn
    FROM fee.FeePriority fp JOIN fee.FeeMaster f ON f.FeeId = fp.FeeId
   WHERE fp.BranchId = BranchId
   ORDER BY fp.PriorityOrder;
END //

-- Action: GET = receipt Receiptno of the branch (before it is cancelled): its amounts and student.
CREATE OR REPLACE PROCEDURE fee.ReceiptCancelCheckDetail(IN Action VARCHAR(20), IN BranchId INT, IN Receiptno INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT v.BranchId, v.StudentId, v.Receiptno, v.PaidDate, v.GrossPayable, v.Concession, v.DirectDiscount, v.NetPayable, v.Paid,
         v.Balance AS Balalnce, v.AdmissionNumber, v.StudentName
    FROM fee.RptReceipt v
   WHERE v.BranchId = BranchId AND v.Receiptno = Receiptno AND v.ReceiptType = 'Receipt' AND LOWER(Action) = 'get';
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Puts the student's present route and terminal on the months of pMonths (comma list of months
-- 1..12) in the student's transport fee settings (added where a month has none).
CREATE OR REPLACE PROCEDURE fee.RptReviseTransport(IN pBranchId INT, IN pStudentId INT, IN pMonths VARCHAR(200), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vRoute INT;
  DECLARE vTerminal INT;
  SELECT IFNULL(NULLIF(s.RouteId, 0), s.TransportId), s.TerminalId INTO vRoute, vTerminal
    FROM dbo.StudentMaster s WHERE s.StudentMasterId = pStudentId AND s.BranchId = pBranchId;
  IF vRoute IS NULL OR vRoute = 0 THEN
    SET Rcode = 0, Rmessage = 'Student has no route';
  ELSEIF IFNULL(pMonths, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Month is required';
  ELSE
    INSERT INTO fee.StudentTransportFeeSetting (BranchId, StudentId, MonthId, TransportFeeType, RouteId, TerminalId)
    SELECT pBranchId, pStudentId, q.seq, 'Revised', vRoute, vTerminal
      FROM fee.seq_1_to_12 q WHERE FIND_IN_SET(q.seq, REPLACE(pMonths, ' ', ''))
    ON DUPLICATE KEY UPDATE RouteId = vRoute, TerminalId = vTerminal, TransportFeeType = 'Revised';
    SET Rcode = 1, Rmessage = 'Transport amount revised';
  END IF;
END //

-- From MonthId to the end of the session (month order), the student's present route.
CREATE OR REPLACE PROCEDURE fee.RevisedTransportAmt(IN BranchId INT, IN StudentId INT, IN MonthId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vMonths VARCHAR(200);
  DECLARE vFrom INT DEFAULT IFNULL((SELECT m.MonthOrder FROM fee.FeeMonthMaster m WHERE m.BranchId = BranchId AND m.MonthValue = MonthId), (MonthId + 8) MOD 12 + 1);
  SELECT GROUP_CONCAT(q.seq) INTO vMonths FROM fee.seq_1_to_12 q
   WHERE IFNULL((SELECT m.MonthOrder FROM fee.FeeMonthMaster m WHERE m.BranchId = BranchId AND m.MonthValue = q.seq), (q.seq + 8) MOD 12 + 1) >= vFrom
     AND IFNULL(MonthId, 0) BETWEEN 1 AND 12;
  CALL fee.RptReviseTransport(BranchId, StudentId, vMonths, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE fee.RevisedTransportAmtMulti(IN BranchId INT, IN StudentId INT, IN MonthIdList VARCHAR(200), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptReviseTransport(BranchId, StudentId, MonthIdList, Rcode, Rmessage);
END //

-- ============================== Route, hostel, ledger, totals ==============================
-- Action: DETAILS = the students using transport (of class CurrentClassId and route TransportId;
-- 0 = all), any other value = their count route by route and class by class.
CREATE OR REPLACE PROCEDURE fee.RptRouteClass(IN pBranchId INT, IN pClassId INT, IN pRouteId INT, IN pAction VARCHAR(50), IN pBusNo VARCHAR(50))
BEGIN
  IF LOWER(pAction) = 'details' THEN
    SELECT p.RouteName, s.BusNo, p.ClassName, p.SectionName, p.StudentId, p.AdmissionNumber, p.StudentName, p.FatherName, p.MobileNo1
      FROM fee.RptStudent p JOIN dbo.StudentMaster s ON s.StudentMasterId = p.StudentId
     WHERE p.BranchId = pBranchId AND p.IsActive = 1 AND p.RouteId > 0
       AND (IFNULL(pClassId, 0) = 0 OR p.ClassId = pClassId) AND (IFNULL(pRouteId, 0) = 0 OR p.RouteId = pRouteId)
       AND (IFNULL(pBusNo, '') = '' OR s.BusNo = pBusNo)
     ORDER BY p.RouteName, p.ClassName, p.StudentName;
  ELSE
    SELECT p.RouteId, p.RouteName, p.ClassId, p.ClassName, COUNT(*) AS Students
      FROM fee.RptStudent p JOIN dbo.StudentMaster s ON s.StudentMasterId = p.StudentId
     WHERE p.BranchId = pBranchId AND p.IsActive = 1 AND p.RouteId > 0
       AND (IFNULL(pClassId, 0) = 0 OR p.ClassId = pClassId) AND (IFNULL(pRouteId, 0) = 0 OR p.RouteId = pRouteId)
       AND (IFNULL(pBusNo, '') = '' OR s.BusNo = pBusNo)
     GROUP BY p.RouteId, p.RouteName, p.ClassId, p.ClassName ORDER BY p.RouteName, p.ClassName;
  END IF;
END //

CREATE OR REPLACE PROCEDURE fee.GetRouteWiseClassWiseDetails(IN BranchId INT, IN CurrentClassId INT, IN TransportId INT, IN Action VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptRouteClass(BranchId, CurrentClassId, TransportId, Action, NULL);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- As GetRouteWiseClassWiseDetails, for bus BusNo ('' = any).
CREATE OR REPLACE PROCEDURE fee.GetRouteWiseClassWiseDetailsWithBusNo(IN BranchId INT, IN CurrentClassId INT, IN TransportId INT, IN Action VARCHAR(50),
  IN BusNo VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptRouteClass(BranchId, CurrentClassId, TransportId, Action, BusNo);
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Payable, paid and balance for month orders FromMonth..ToMonth, class by class.
CREATE OR REPLACE PROCEDURE fee.PayablePaidBalance(IN BranchId INT, IN FromMonth INT, IN ToMonth INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.ClassId, p.ClassName, COUNT(DISTINCT p.StudentId) AS Students, CAST(SUM(l.Payable) AS SIGNED) AS Payable,
         CAST(SUM(l.Concession) AS SIGNED) AS Concession, CAST(SUM(l.Paid + l.Discount) AS SIGNED) AS Paid, CAST(SUM(l.Balance) AS SIGNED) AS Balance
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE p.BranchId = BranchId AND (IFNULL(FromMonth, 0) = 0 OR l.MonthOrder >= FromMonth) AND (IFNULL(ToMonth, 0) = 0 OR l.MonthOrder <= ToMonth)
   GROUP BY p.ClassId, p.ClassName ORDER BY p.ClassName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- The same for the students of class ClassId, student by student.
CREATE OR REPLACE PROCEDURE fee.PayablePaidBalClasswise(IN BranchId INT, IN ClassId INT, IN FromMonth INT, IN ToMonth INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, p.FatherName, p.SectionName, CAST(SUM(l.Payable) AS SIGNED) AS Payable,
         CAST(SUM(l.Concession) AS SIGNED) AS Concession, CAST(SUM(l.Paid + l.Discount) AS SIGNED) AS Paid, CAST(SUM(l.Balance) AS SIGNED) AS Balance
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE p.BranchId = BranchId AND p.ClassId = ClassId
     AND (IFNULL(FromMonth, 0) = 0 OR l.MonthOrder >= FromMonth) AND (IFNULL(ToMonth, 0) = 0 OR l.MonthOrder <= ToMonth)
   GROUP BY p.StudentId ORDER BY p.SectionName, p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- The transport fee (fee heads named like 'Transport') of the students of route RouteId (0 = all
-- routes) for month orders FromMonthId..ToMonthId: payable, paid, balance.
CREATE OR REPLACE PROCEDURE fee.RouteWiseCollection(IN BranchId INT, IN FromMonthId INT, IN ToMonthId INT, IN RouteId INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.RouteName, p.StudentId, p.AdmissionNumber, p.StudentName, p.ClassName, p.SectionName,
         CAST(SUM(l.Payable - l.Concession) AS SIGNED) AS Payable, CAST(SUM(l.Paid + l.Discount) AS SIGNED) AS Paid, CAST(SUM(l.Balance) AS SIGNED) AS Balance
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId AND l.FeeName LIKE '%Transport%'
   WHERE p.BranchId = BranchId AND p.RouteId > 0 AND (IFNULL(RouteId, 0) = 0 OR p.RouteId = RouteId)
     AND (IFNULL(FromMonthId, 0) = 0 OR l.MonthOrder >= FromMonthId) AND (IFNULL(ToMonthId, 0) = 0 OR l.MonthOrder <= ToMonthId)
   GROUP BY p.StudentId ORDER BY p.RouteName, p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- The fee lines of a student (or of a class and section when StudentId is 0) up to month order TillMonth.
CREATE OR REPLACE PROCEDURE fee.HeadwiseStudentFeeStructure(IN BranchId INT, IN ClassId INT, IN SecId INT, IN StudentId INT, IN TillMonth INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, l.Months, l.MonthOrder, l.FeeName, l.Payable, l.Concession, l.Paid, l.Discount, l.Balance
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE p.BranchId = BranchId AND IF(IFNULL(StudentId, 0) > 0, p.StudentId = StudentId,
         (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SecId, 0) = 0 OR p.SectionId = SecId))
     AND (IFNULL(TillMonth, 0) = 0 OR l.MonthOrder <= TillMonth)
   ORDER BY p.StudentName, l.MonthOrder, l.FeeName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Day attendance of a class and section in calendar month Month: each student's present,
-- absent, leave and marked days.
CREATE OR REPLACE PROCEDURE ptcsms.AttendanceReport(IN BranchId INT, IN ClassId INT, IN SecId INT, IN Month INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.RollNo, p.StudentName, COUNT(a.AttendanceId) AS Marked, IFNULL(SUM(a.Persent), 0) AS Present,
         IFNULL(SUM(a.Absent), 0) AS Absent, IFNULL(SUM(a.`Leave`), 0) AS `Leave`
    FROM fee.RptStudent p
    LEFT JOIN ralvinex.StudentAttendance a ON a.StudentId = p.StudentId AND a.AttendanceType = 'Day' AND MONTH(a.AttendanceDate) = Month
   WHERE p.BranchId = BranchId AND p.ClassId = ClassId AND (IFNULL(SecId, 0) = 0 OR p.SectionId = SecId) AND p.IsActive = 1
   GROUP BY p.StudentId ORDER BY p.RollNo, p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Optional fee head FeeId (0 = every optional head) of the students it is assigned to, month
-- orders FromMonth..ToMonth: payable, paid, balance.
CREATE OR REPLACE PROCEDURE fee.PayablePaidBalanceOptionalFee(IN BranchId INT, IN FromMonth INT, IN ToMonth INT, IN FeeId INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, p.ClassName, p.SectionName, l.FeeName,
         CAST(SUM(l.Payable - l.Concession) AS SIGNED) AS Payable, CAST(SUM(l.Paid + l.Discount) AS SIGNED) AS Paid, CAST(SUM(l.Balance) AS SIGNED) AS Balance
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId AND l.Optional = 'Yes'
   WHERE p.BranchId = BranchId AND (IFNULL(FeeId, 0) = 0 OR l.FeeId = FeeId)
     AND (IFNULL(FromMonth, 0) = 0 OR l.MonthOrder >= FromMonth) AND (IFNULL(ToMonth, 0) = 0 OR l.MonthOrder <= ToMonth)
   GROUP BY p.StudentId, l.FeeId, l.FeeName ORDER BY p.ClassName, p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Hostel attendance (AttendanceType 'Hostel') of the students of a class, section, building and
-- block (0 = all) in calendar month Month.
CREATE OR REPLACE PROCEDURE ptcsms.HostelAttendanceReport(IN BranchId INT, IN ClassId INT, IN SecId INT, IN BuildingId INT, IN BlockId INT,
  IN Month INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, p.ClassName, p.SectionName, p.HostelNo, COUNT(a.AttendanceId) AS Marked,
         IFNULL(SUM(a.Persent), 0) AS Present, IFNULL(SUM(a.Absent), 0) AS Absent, IFNULL(SUM(a.`Leave`), 0) AS `Leave`
    FROM fee.RptStudent p
    JOIN hostel.AssignBed h ON h.StudentId = p.StudentId AND h.IsActive = 1
    JOIN hostel.BedLocation bl ON bl.BedId = h.BedId
    LEFT JOIN ralvinex.StudentAttendance a ON a.StudentId = p.StudentId AND a.AttendanceType = 'Hostel' AND MONTH(a.AttendanceDate) = Month
   WHERE p.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SecId, 0) = 0 OR p.SectionId = SecId)
     AND (IFNULL(BuildingId, 0) = 0 OR bl.BuildingId = BuildingId) AND (IFNULL(BlockId, 0) = 0 OR bl.BlockId = BlockId)
   GROUP BY p.StudentId ORDER BY p.StudentName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Hostel staff attendance (IsHostel = 1) of the branch in calendar month Month, staff by staff.
CREATE OR REPLACE PROCEDURE ptcsms.HostelStaffAttendanceReport(IN BranchId INT, IN Month INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, COUNT(*) AS Marked, SUM(a.Present) AS Present, SUM(a.Absent) AS Absent, SUM(a.`Leave`) AS `Leave`
    FROM dbo.StaffAttendance a JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffId
   WHERE a.BranchId = BranchId AND a.IsHostel = 1 AND MONTH(a.AttendanceDate) = Month
   GROUP BY s.StaffMasterId, s.StaffName ORDER BY s.StaffName;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- Each student of a class and section, month by month: payable, concession, paid, balance.
CREATE OR REPLACE PROCEDURE dbo.StudentMonthlyLedger(IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT p.StudentId, p.AdmissionNumber, p.StudentName, l.Months, CAST(SUM(l.Payable) AS SIGNED) AS Payable,
         CAST(SUM(l.Concession) AS SIGNED) AS Concession, CAST(SUM(l.Paid + l.Discount) AS SIGNED) AS Paid, CAST(SUM(l.Balance) AS SIGNED) AS Balance
    FROM fee.RptStudent p JOIN fee.RptFeeLine l ON l.StudentId = p.StudentId
   WHERE p.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR p.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR p.SectionId = SectionId)
   GROUP BY p.StudentId, l.MonthOrder, l.Months ORDER BY p.StudentName, l.MonthOrder;
  CALL fee.RptCode(FOUND_ROWS(), Rcode, Rmessage);
END //

-- [0] the receipts of the date range (as CashSummary), [1] the mode totals day by day
-- (Particulars = the date) and a last row 'Total'.
CREATE OR REPLACE PROCEDURE fee.TotalSummary(IN BranchId INT, IN SchoolId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.RptCashList(BranchId, SchoolId, 0, FromDate, ToDate, 0, 0, 0);
  SET @tsRows = FOUND_ROWS();
  SELECT IFNULL(DATE_FORMAT(v.ReceiptDate, '%d-%m-%Y'), 'Total') AS Particulars, SUM(v.Cash) AS Cash, SUM(v.Cheque) AS Cheque, SUM(v.Swipe) AS Swipe,
         SUM(v.Online + v.Gateway) AS Online, SUM(v.UPI) AS UPI, SUM(v.BankTransfer) AS BankTransfer, SUM(v.Paid) AS Paid
    FROM fee.RptReceipt v
   WHERE fee.RptInBranch(v.BranchId, v.SchoolId, BranchId, SchoolId) AND fee.RptInDates(v.ReceiptDate, FromDate, ToDate) AND v.IsActive = 1
   GROUP BY v.ReceiptDate WITH ROLLUP;
  CALL fee.RptCode(@tsRows, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE fee.TotalSummaryScholar(IN BranchId INT, IN SchoolId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL fee.TotalSummary(BranchId, SchoolId, FromDate, ToDate, Rmessage, Rcode);
END //
DELIMITER ;
