-- LMSAPP: the library (books, issue/return, fines, racks, floors, periodicals) and the app-menu assignment.
ALTER TABLE dbo.StudentMaster ADD COLUMN IF NOT EXISTS AdmissionNo VARCHAR(50) NULL;
ALTER TABLE dbo.StudentMaster ADD COLUMN IF NOT EXISTS FatherName VARCHAR(200) NULL;
ALTER TABLE dbo.StudentMaster ADD COLUMN IF NOT EXISTS MotherName VARCHAR(200) NULL;
ALTER TABLE dbo.StudentMaster ADD COLUMN IF NOT EXISTS MobileNo1 VARCHAR(20) NULL;
ALTER TABLE dbo.StaffMaster ADD COLUMN IF NOT EXISTS Designation VARCHAR(100) NULL;

-- Lookups: book status (as LMSEnum.BookStatus), issue type, issue action, fine type.
CREATE TABLE IF NOT EXISTS library.BookStatus (Value INT PRIMARY KEY, Name VARCHAR(50) NOT NULL);
INSERT IGNORE INTO library.BookStatus VALUES (1, 'Available'), (2, 'Issued'), (3, 'Lost'), (4, 'Damage'), (5, 'WriteOff');
CREATE TABLE IF NOT EXISTS library.BookIssueType (Value INT PRIMARY KEY, Name VARCHAR(50) NOT NULL);
INSERT IGNORE INTO library.BookIssueType VALUES (1, 'Normal'), (2, 'Book Bank');
CREATE TABLE IF NOT EXISTS library.BookAction (ActionID INT PRIMARY KEY, ActionName VARCHAR(50) NOT NULL);
INSERT IGNORE INTO library.BookAction VALUES (1, 'Issue'), (2, 'Return'), (3, 'Request');
CREATE TABLE IF NOT EXISTS library.FineTypeName (FineTypeID INT PRIMARY KEY, FineTypeName VARCHAR(50) NOT NULL, ChargeType VARCHAR(50) NOT NULL);
INSERT IGNORE INTO library.FineTypeName VALUES (1, 'Late', 'Per day'), (2, 'Lost', 'Fixed'), (3, 'Damage', 'Fixed');

CREATE TABLE IF NOT EXISTS library.FineType (
  FineID INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, SchoolId INT NULL, FineTypeID INT NOT NULL,
  Amount DECIMAL(12,2) NOT NULL DEFAULT 0, Days INT NOT NULL DEFAULT 0, IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy BIGINT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, UpdatedBy BIGINT NULL, UpdatedOn DATETIME NULL);

CREATE TABLE IF NOT EXISTS library.Floor (
  FloorID INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NULL, FloorName VARCHAR(100) NOT NULL, FloorDesc VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1);

CREATE TABLE IF NOT EXISTS library.Rack (
  RackID INT AUTO_INCREMENT PRIMARY KEY, FloorID INT NOT NULL, RackNo VARCHAR(50) NOT NULL, NumberOfRows INT NOT NULL DEFAULT 1,
  NumberOfBooks INT NOT NULL DEFAULT 0, IsActive TINYINT NOT NULL DEFAULT 1, CreatedBy BIGINT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, UpdatedBy BIGINT NULL, UpdatedOn DATETIME NULL);

-- Issue limits and security amount of a class (dbo.ClassMaster).
CREATE TABLE IF NOT EXISTS library.ClassIssueLimit (
  ClassId INT PRIMARY KEY, NormalIssueLimit INT NOT NULL DEFAULT 0, BookBankIssueLimit INT NOT NULL DEFAULT 0,
  SecurityAmount DECIMAL(12,2) NOT NULL DEFAULT 0, IsActive TINYINT NOT NULL DEFAULT 1, UpdatedBy BIGINT NULL, UpdatedOn DATETIME NULL);

CREATE TABLE IF NOT EXISTS library.Book (
  BookID INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, SchoolId INT NULL,
  Title VARCHAR(500) NULL, Author VARCHAR(300) NULL, Publisher VARCHAR(300) NULL, PublisherId INT NULL,
  Subject VARCHAR(200) NULL, SubSubject VARCHAR(200) NULL, BookType VARCHAR(100) NULL, Pages VARCHAR(50) NULL,
  Volume VARCHAR(50) NULL, Edition VARCHAR(50) NULL, Price DECIMAL(12,2) NOT NULL DEFAULT 0, PurchaseDate DATE NULL,
  Status INT NOT NULL DEFAULT 1, BookStatus VARCHAR(100) NULL, DamageDescription VARCHAR(500) NULL, Location VARCHAR(200) NULL,
  AccessionDate DATE NULL, AccessionNumber INT NOT NULL DEFAULT 0, AccessionNo VARCHAR(50) NULL, LibraryType VARCHAR(50) NULL,
  BookStatusSession VARCHAR(50) NULL, Source VARCHAR(100) NULL, BillNo VARCHAR(50) NULL, BillDate VARCHAR(30) NULL,
  CallNo VARCHAR(50) NULL, ISBNNo VARCHAR(50) NULL, UniqueBarcodeNo VARCHAR(50) NULL, ClassID INT NOT NULL DEFAULT 0,
  SubjectID INT NOT NULL DEFAULT 0, IsActive TINYINT NOT NULL DEFAULT 1, CreatedBy BIGINT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, UpdatedBy BIGINT NULL, UpdatedOn DATETIME NULL);

CREATE TABLE IF NOT EXISTS library.BookRackPlacement (
  Idnum INT AUTO_INCREMENT PRIMARY KEY, BookID INT NOT NULL, RackID INT NOT NULL, RowNo INT NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1, CreatedBy BIGINT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

-- One row per issue (ActionID 1), return (2) or request (3). An issue or request is open while IsClosed = 0.
CREATE TABLE IF NOT EXISTS library.BookIssueReturn (
  IDNum INT AUTO_INCREMENT PRIMARY KEY, BatchId BIGINT NULL, BookID INT NOT NULL, StudentID INT NOT NULL DEFAULT 0,
  StaffID INT NOT NULL DEFAULT 0, ActionID INT NOT NULL, ActionTypeID INT NOT NULL DEFAULT 1,
  ActionDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, DueDate DATE NULL, IssueID INT NULL, IsClosed TINYINT NOT NULL DEFAULT 0,
  IsFinePaid TINYINT NOT NULL DEFAULT 0, TotalFine DECIMAL(12,2) NOT NULL DEFAULT 0, Remarks VARCHAR(500) NULL,
  BranchId INT NOT NULL, SchoolId INT NULL, IsActive TINYINT NOT NULL DEFAULT 1, CreatedBy BIGINT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS library.Vendor (
  VendorID INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, SchoolId INT NULL, VendorName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1, CreatedBy BIGINT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL, UpdatedOn DATETIME NULL);

-- Names of the newspapers and magazines a vendor supplies (saveUpdateGetNewspaper / saveUpdateGetmagazine).
CREATE TABLE IF NOT EXISTS library.NewspaperName (
  NewsPaperId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, NewsPaper VARCHAR(200) NOT NULL, VenderId INT NULL);
CREATE TABLE IF NOT EXISTS library.MagazineName (
  magazineId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, magazine VARCHAR(200) NOT NULL, VenderId INT NULL);

CREATE TABLE IF NOT EXISTS library.BookBarcodePrint (
  Id INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, SchoolId INT NULL, BookId INT NOT NULL, Author VARCHAR(300) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

-- App menus and their assignment to an access type, school and category.
CREATE TABLE IF NOT EXISTS library.AppAccessType (AppAccessTypeID INT AUTO_INCREMENT PRIMARY KEY, AppAccess VARCHAR(100) NOT NULL, IsActive TINYINT NOT NULL DEFAULT 1);
CREATE TABLE IF NOT EXISTS library.AppMenu (
  MenuID INT AUTO_INCREMENT PRIMARY KEY, AppAccessTypeID INT NOT NULL, MenuName VARCHAR(200) NOT NULL, URL VARCHAR(500) NULL,
  Priority INT NOT NULL DEFAULT 0, IsActive TINYINT NOT NULL DEFAULT 1);
CREATE TABLE IF NOT EXISTS library.MenuAccess (
  MenuAccessID INT AUTO_INCREMENT PRIMARY KEY, AppAccessTypeID INT NOT NULL, SchoolId INT NOT NULL DEFAULT 0,
  CategoryId INT NOT NULL DEFAULT 0, MenuID INT NOT NULL, IsTopMenu TINYINT NOT NULL DEFAULT 0, Priority INT NOT NULL DEFAULT 0,
  CreatedBy BIGINT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);
-- Notification state of an assigned menu for one staff member.
CREATE TABLE IF NOT EXISTS library.StaffMenuNotification (
  Id INT AUTO_INCREMENT PRIMARY KEY, StaffId BIGINT NOT NULL, MenuID INT NOT NULL, NotificationStatus INT NOT NULL DEFAULT 0);

-- A book with the names its callers read.
CREATE OR REPLACE VIEW library.vBook AS
SELECT b.BookID, b.BranchId, b.SchoolId, b.BranchId AS BookBranchId, IFNULL(b.SchoolId, 0) AS BookSchoolId,
       b.UniqueBarcodeNo, b.ISBNNo, b.Title, b.Author, b.Publisher, IFNULL(NULLIF(b.BookStatus, ''), s.Name) AS BookStatus,
       b.Subject AS LIBRARYSUBJECT, b.SubSubject AS LIBRARYSUBSUBJECT, b.BookType AS BOOKTYPE, b.Volume, b.Pages, b.Edition,
       b.Price, b.Location AS location, b.PurchaseDate AS BookPurchasedate, b.AccessionDate, b.AccessionNumber, b.AccessionNo,
       b.DamageDescription, br.BranchName, b.BookStatusSession, b.Status, b.Status AS BOOKSTATUSID, s.Name AS StatusName,
       b.IsActive, b.LibraryType, b.CallNo, b.Source, b.BillNo, b.BillDate, b.ClassID AS Class, b.SubjectID, b.CreatedOn
  FROM library.Book b
  LEFT JOIN library.BookStatus s ON s.Value = b.Status
  LEFT JOIN dbo.BranchMaster br ON br.BranchId = b.BranchId;

-- A book with the student or staff member who holds it now (zeros and 1900-01-01 when nobody does).
CREATE OR REPLACE VIEW library.vBookHolder AS
SELECT v.*, st.AdmissionNo, IFNULL(st.StudentMasterId, 0) AS StudentID, c.ClassName AS StudentClass, st.StudentName,
       st.AdmissionNo AS EnrollmentNo, IFNULL(i.ActionTypeID, 0) AS ActionTypeID, IFNULL(i.ActionDate, '1900-01-01') AS IssueDate,
       DATE_FORMAT(i.DueDate, '%Y-%m-%d') AS DueDate, IFNULL(sf.StaffMasterId, 0) AS staffid, sf.StaffName,
       sf.Designation AS DesignationName, a.ActionName, t.Name AS ActionTypeName, i.IDNum AS IssueID
  FROM library.vBook v
  LEFT JOIN library.BookIssueReturn i ON i.BookID = v.BookID AND i.ActionID = 1 AND i.IsClosed = 0 AND i.IsActive = 1
  LEFT JOIN dbo.StudentMaster st ON st.StudentMasterId = i.StudentID AND i.StudentID > 0
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = st.ClassId
  LEFT JOIN dbo.StaffMaster sf ON sf.StaffMasterId = i.StaffID AND i.StaffID > 0
  LEFT JOIN library.BookAction a ON a.ActionID = i.ActionID
  LEFT JOIN library.BookIssueType t ON t.Value = i.ActionTypeID;

-- An issue, return or request row with its book and borrower.
CREATE OR REPLACE VIEW library.vIssue AS
SELECT r.IDNum AS BookIssueReturnID, r.IDNum, r.BookID, r.StudentID, r.StaffID AS staffid, r.ActionID, r.ActionDate,
       DATEDIFF(CASE WHEN r.ActionID = 2 THEN r.ActionDate ELSE IFNULL(ret.ActionDate, NOW()) END, IFNULL(iss.ActionDate, r.ActionDate)) AS IssuedDays,
       r.ActionTypeID, r.IsActive, r.CreatedOn, r.CreatedBy, b.Title AS BookName, b.UniqueBarcodeNo AS BookISBN, b.UniqueBarcodeNo,
       b.AccessionNumber, b.AccessionNo, b.Subject AS BookSubject, bc.ClassName AS BookClass, st.StudentName, st.AdmissionNo,
       st.AdmissionNo AS AdmissionNumber, st.FatherName, st.MotherName, st.MobileNo1, IFNULL(st.ClassId, 0) AS ClassId,
       IFNULL(st.SectionId, 0) AS SectionId, c.ClassName, sf.StaffName, sf.Designation AS StaffDesignation, a.ActionName,
       t.Name AS ActionTypeName, t.Name AS BookIssueType, DATE_FORMAT(r.DueDate, '%Y-%m-%d') AS DueDate, r.DueDate AS DueDay,
       CASE WHEN r.ActionID <> 1 THEN a.ActionName WHEN r.IsClosed = 1 THEN 'Returned'
            WHEN r.DueDate < CURDATE() THEN 'Overdue' ELSE 'Within due date' END AS DueDateStatus,
       CASE WHEN r.ActionID = 1 AND r.IsClosed = 0 THEN 'Issued' WHEN r.ActionID = 1 THEN 'Returned' ELSE a.ActionName END AS Status,
       r.IsClosed, r.IsFinePaid, r.TotalFine, r.Remarks, r.BranchId, r.SchoolId, b.Author, b.Publisher, b.Status AS BookStatusId
  FROM library.BookIssueReturn r
  JOIN library.Book b ON b.BookID = r.BookID
  LEFT JOIN library.BookIssueReturn iss ON iss.IDNum = r.IssueID
  LEFT JOIN library.BookIssueReturn ret ON ret.IssueID = r.IDNum AND ret.ActionID = 2
  LEFT JOIN dbo.ClassMaster bc ON bc.ClassId = b.ClassID
  LEFT JOIN dbo.StudentMaster st ON st.StudentMasterId = r.StudentID AND r.StudentID > 0
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = st.ClassId
  LEFT JOIN dbo.StaffMaster sf ON sf.StaffMasterId = r.StaffID AND r.StaffID > 0
  LEFT JOIN library.BookAction a ON a.ActionID = r.ActionID
  LEFT JOIN library.BookIssueType t ON t.Value = r.ActionTypeID;

DELIMITER //
-- Issues (pActionID 1) or returns (2) the books of pBookIDs ("3,7") to or from one student
-- (pStudentID) or staff member (pStaffID); the rows made are marked with pBatch. An issue takes
-- only available books of the branch, within the class's issue limit (NormalIssueLimit for
-- issue type 1, BookBankIssueLimit for 2), due after the Late fine type's Days (7 when unset),
-- and closes the borrower's open request for the book. A return closes the borrower's open
-- issue of the book and carries the fine (on the first book).
CREATE OR REPLACE PROCEDURE library.IssueReturn(
  IN pBatch BIGINT, IN pBookIDs TEXT, IN pStudentID INT, IN pStaffID INT, IN pActionID INT, IN pActionTypeID INT,
  IN pFinePaid TINYINT, IN pFine DECIMAL(12,2), IN pRemarks VARCHAR(500), IN pUser BIGINT, IN pBranch INT, IN pSchool INT,
  OUT oCode INT, OUT oMessage VARCHAR(500))
proc: BEGIN
  DECLARE vLimit INT DEFAULT 0;
  DECLARE vOpen INT DEFAULT 0;
  DECLARE vNew INT DEFAULT 0;
  DECLARE vDays INT DEFAULT 0;
  DECLARE vDone INT DEFAULT 0;
  DECLARE vIds TEXT DEFAULT CONCAT('[', IFNULL(pBookIDs, ''), ']');
  SET pStudentID = IFNULL(pStudentID, 0), pStaffID = IFNULL(pStaffID, 0), pActionTypeID = IFNULL(NULLIF(pActionTypeID, 0), 1);
  IF pStudentID <= 0 AND pStaffID <= 0 THEN
    SET oCode = 0, oMessage = 'Student or staff not found';
    LEAVE proc;
  END IF;
  IF pActionID = 1 THEN
    IF pStudentID > 0 THEN
      SELECT IF(pActionTypeID = 2, l.BookBankIssueLimit, l.NormalIssueLimit) INTO vLimit
        FROM dbo.StudentMaster s JOIN library.ClassIssueLimit l ON l.ClassId = s.ClassId AND l.IsActive = 1
       WHERE s.StudentMasterId = pStudentID;
      SELECT COUNT(*) INTO vOpen FROM library.BookIssueReturn i
       WHERE i.StudentID = pStudentID AND i.ActionID = 1 AND i.IsClosed = 0 AND i.IsActive = 1 AND i.ActionTypeID = pActionTypeID;
      SELECT COUNT(*) INTO vNew FROM JSON_TABLE(vIds, '$[*]' COLUMNS (BookID INT PATH '$')) j
        JOIN library.Book b ON b.BookID = j.BookID AND b.BranchId = pBranch AND b.Status = 1 AND b.IsActive = 1;
      IF IFNULL(vLimit, 0) > 0 AND vOpen + vNew > vLimit THEN
        SET oCode = 0, oMessage = CONCAT('Issue limit of ', vLimit, ' books exceeded');
        LEAVE proc;
      END IF;
    END IF;
    SELECT f.Days INTO vDays FROM library.FineType f WHERE f.BranchId = pBranch AND f.FineTypeID = 1 AND f.IsActive = 1 LIMIT 1;
    INSERT INTO library.BookIssueReturn (BatchId, BookID, StudentID, StaffID, ActionID, ActionTypeID, DueDate, Remarks, BranchId, SchoolId, CreatedBy)
    SELECT pBatch, b.BookID, pStudentID, pStaffID, 1, pActionTypeID, CURDATE() + INTERVAL IFNULL(NULLIF(vDays, 0), 7) DAY,
           pRemarks, pBranch, pSchool, IFNULL(pUser, 0)
      FROM JSON_TABLE(vIds, '$[*]' COLUMNS (BookID INT PATH '$')) j
      JOIN library.Book b ON b.BookID = j.BookID AND b.BranchId = pBranch AND b.Status = 1 AND b.IsActive = 1;
    UPDATE library.Book b JOIN library.BookIssueReturn r ON r.BookID = b.BookID AND r.BatchId = pBatch AND r.ActionID = 1
       SET b.Status = 2, b.UpdatedBy = pUser, b.UpdatedOn = NOW();
    UPDATE library.BookIssueReturn q JOIN library.BookIssueReturn r
        ON r.BatchId = pBatch AND r.ActionID = 1 AND q.BookID = r.BookID AND q.StudentID = r.StudentID AND q.StaffID = r.StaffID
       SET q.IsClosed = 1
     WHERE q.ActionID = 3 AND q.IsClosed = 0;
  ELSEIF pActionID = 2 THEN
    INSERT INTO library.BookIssueReturn (BatchId, BookID, StudentID, StaffID, ActionID, ActionTypeID, IssueID, IsClosed, IsFinePaid, TotalFine, Remarks, BranchId, SchoolId, CreatedBy)
    SELECT pBatch, i.BookID, i.StudentID, i.StaffID, 2, i.ActionTypeID, i.IDNum, 1, IFNULL(pFinePaid, 0),
           IF(j.Ord = 1, IFNULL(pFine, 0), 0), pRemarks, pBranch, pSchool, IFNULL(pUser, 0)
      FROM JSON_TABLE(vIds, '$[*]' COLUMNS (Ord FOR ORDINALITY, BookID INT PATH '$')) j
      JOIN library.BookIssueReturn i ON i.BookID = j.BookID AND i.ActionID = 1 AND i.IsClosed = 0 AND i.IsActive = 1
       AND i.StudentID = pStudentID AND i.StaffID = pStaffID AND i.BranchId = pBranch;
    UPDATE library.BookIssueReturn i JOIN library.BookIssueReturn r ON r.IssueID = i.IDNum AND r.BatchId = pBatch
       SET i.IsClosed = 1;
    UPDATE library.Book b JOIN library.BookIssueReturn r ON r.BookID = b.BookID AND r.BatchId = pBatch AND r.ActionID = 2
       SET b.Status = 1, b.UpdatedBy = pUser, b.UpdatedOn = NOW()
     WHERE b.Status = 2;
  ELSE
    SET oCode = 0, oMessage = 'Unknown action';
    LEAVE proc;
  END IF;
  SELECT COUNT(*) INTO vDone FROM library.BookIssueReturn r WHERE r.BatchId = pBatch AND r.ActionID = pActionID;
  IF vDone > 0 THEN
    SET oCode = 1, oMessage = CONCAT(vDone, IF(pActionID = 1, ' book(s) issued', ' book(s) returned'));
  ELSE
    SET oCode = 0, oMessage = IF(pActionID = 1, 'Book not available', 'Book is not issued to this borrower');
  END IF;
END //

-- The calltype/Action of the issue procedures: insert or save does ActionID (1 issue, 2
-- return), issue and return name it, delete cancels the row IDNum (an open issue gives its
-- book back to the shelf). Returns the BookID of each book issued or returned.
CREATE OR REPLACE PROCEDURE library.RunIssueCall(
  IN pCall VARCHAR(20), IN pIDNum BIGINT, IN pBookIDs TEXT, IN pStudentID INT, IN pStaffID INT, IN pActionID INT,
  IN pActionTypeID INT, IN pFinePaid TINYINT, IN pFine DECIMAL(12,2), IN pRemarks VARCHAR(500), IN pUser BIGINT,
  IN pBranch INT, IN pSchool INT, OUT oCode INT, OUT oMessage VARCHAR(500))
BEGIN
  DECLARE vBatch BIGINT DEFAULT UUID_SHORT();
  IF pCall IN ('insert', 'save', 'issue', 'return') THEN
    CALL library.IssueReturn(vBatch, pBookIDs, pStudentID, pStaffID,
      CASE pCall WHEN 'issue' THEN 1 WHEN 'return' THEN 2 ELSE pActionID END,
      pActionTypeID, pFinePaid, pFine, pRemarks, pUser, pBranch, pSchool, oCode, oMessage);
  ELSEIF pCall = 'delete' THEN
    UPDATE library.Book b JOIN library.BookIssueReturn r ON r.BookID = b.BookID
       SET b.Status = 1
     WHERE r.IDNum = pIDNum AND r.ActionID = 1 AND r.IsClosed = 0 AND r.IsActive = 1 AND b.Status = 2;
    UPDATE library.BookIssueReturn r SET r.IsActive = 0, r.BatchId = vBatch WHERE r.IDNum = pIDNum AND r.IsActive = 1;
    SET oCode = IF(ROW_COUNT() > 0, 1, 0), oMessage = IF(ROW_COUNT() > 0, 'Record deleted', 'Record not found');
  ELSE
    SET oCode = 0, oMessage = 'Unknown action';
  END IF;
  SELECT r.BookID FROM library.BookIssueReturn r WHERE r.BatchId = vBatch ORDER BY r.IDNum;
END //

-- The student of an admission number (or id) in a branch.
CREATE OR REPLACE FUNCTION library.StudentOf(pAdmissionNo VARCHAR(50), pStudentID INT, pBranch INT) RETURNS INT
  RETURN IFNULL((SELECT s.StudentMasterId FROM dbo.StudentMaster s
                  WHERE s.BranchId = pBranch AND ((IFNULL(pStudentID, 0) > 0 AND s.StudentMasterId = pStudentID)
                     OR (IFNULL(pStudentID, 0) <= 0 AND s.AdmissionNo = pAdmissionNo)) LIMIT 1), 0) //

CREATE OR REPLACE FUNCTION library.StaffOf(pStaffID INT, pBranch INT) RETURNS INT
  RETURN IFNULL((SELECT s.StaffMasterId FROM dbo.StaffMaster s WHERE s.StaffMasterId = pStaffID AND s.BranchId = pBranch), 0) //

-- calltype: insert, save, issue, return, delete (see library.RunIssueCall); student by AdmissionNo.
CREATE OR REPLACE PROCEDURE dbo.usp_InsertBookIssueReturn(
  IN calltype VARCHAR(20), IN IDNum BIGINT, IN BookID TEXT, IN AdmissionNo VARCHAR(50), IN ActionID BIGINT, IN ActionTypeID BIGINT,
  IN isFinePaid TINYINT, IN TotalFine DECIMAL(12,2), IN Remarks VARCHAR(500), IN loggedinuser BIGINT, IN BranchId BIGINT,
  IN SchoolId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.RunIssueCall(calltype, IDNum, BookID, library.StudentOf(AdmissionNo, 0, BranchId), 0, ActionID, ActionTypeID,
    isFinePaid, TotalFine, Remarks, loggedinuser, BranchId, SchoolId, rcode, rmessage);
END //

-- calltype: as usp_InsertBookIssueReturn; student by StudentID, else AdmissionNo.
CREATE OR REPLACE PROCEDURE dbo.usp_InsertBookIssueReturn2(
  IN calltype VARCHAR(20), IN IDNum BIGINT, IN BookID TEXT, IN AdmissionNo VARCHAR(50), IN StudentID VARCHAR(20), IN ActionID BIGINT,
  IN ActionTypeID BIGINT, IN isFinePaid TINYINT, IN TotalFine DECIMAL(12,2), IN Remarks VARCHAR(500), IN loggedinuser BIGINT,
  IN BranchId BIGINT, IN SchoolId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.RunIssueCall(calltype, IDNum, BookID, library.StudentOf(AdmissionNo, StudentID, BranchId), 0, ActionID, ActionTypeID,
    isFinePaid, TotalFine, Remarks, loggedinuser, BranchId, SchoolId, rcode, rmessage);
END //

-- calltype: as usp_InsertBookIssueReturn; for a staff member.
CREATE OR REPLACE PROCEDURE dbo.usp_InsertBookIssueReturnStaff(
  IN calltype VARCHAR(20), IN IDNum BIGINT, IN BookID TEXT, IN StaffID BIGINT, IN ActionID BIGINT, IN ActionTypeID BIGINT,
  IN isFinePaid TINYINT, IN TotalFine DECIMAL(12,2), IN Remarks VARCHAR(500), IN loggedinuser BIGINT, IN BranchId BIGINT,
  IN SchoolId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.RunIssueCall(calltype, IDNum, BookID, 0, library.StaffOf(StaffID, BranchId), ActionID, ActionTypeID,
    isFinePaid, TotalFine, Remarks, loggedinuser, BranchId, SchoolId, rcode, rmessage);
END //

-- Action: insert, save, issue, return (see library.RunIssueCall); student by StudentID.
CREATE OR REPLACE PROCEDURE library.IssueReturnBook(
  IN Action VARCHAR(20), IN BookID TEXT, IN StudentID VARCHAR(20), IN ActionID BIGINT, IN isFinePaid TINYINT, IN TotalFine DECIMAL(12,2),
  IN Remarks VARCHAR(500), IN CreatedBy BIGINT, IN BranchId BIGINT, IN SchoolId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.RunIssueCall(Action, 0, BookID, library.StudentOf(NULL, StudentID, BranchId), 0, ActionID, 1,
    isFinePaid, TotalFine, Remarks, CreatedBy, BranchId, SchoolId, rcode, rmessage);
END //

-- Action: insert, save, issue, return (see library.RunIssueCall); for a staff member.
CREATE OR REPLACE PROCEDURE library.IssueReturnBookStaff(
  IN Action VARCHAR(20), IN BookID TEXT, IN StaffID VARCHAR(20), IN ActionID BIGINT, IN isFinePaid TINYINT, IN TotalFine DECIMAL(12,2),
  IN Remarks VARCHAR(500), IN CreatedBy BIGINT, IN BranchId BIGINT, IN SchoolId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.RunIssueCall(Action, 0, BookID, 0, library.StaffOf(StaffID, BranchId), ActionID, 1,
    isFinePaid, TotalFine, Remarks, CreatedBy, BranchId, SchoolId, rcode, rmessage);
END //

-- calltype: insert or save (each row of InsertStudentBook [{RowNo, StudentId, AdmissionNo,
-- AccessionNo, BookStatus}] issues or returns the book of AccessionNo to its student; BookStatus
-- issue/return names the action of the row, else ActionID), issue, return. Returns the BookIDs done.
CREATE OR REPLACE PROCEDURE dbo.usp_InsertBookIssueReturnMultiStudent(
  IN calltype VARCHAR(20), IN IDNum BIGINT, IN InsertStudentBook JSON, IN ActionID BIGINT, IN ActionTypeID BIGINT,
  IN isFinePaid TINYINT, IN TotalFine DECIMAL(12,2), IN Remarks VARCHAR(500), IN loggedinuser BIGINT, IN BranchId BIGINT,
  IN SchoolId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vBatch BIGINT DEFAULT UUID_SHORT();
  DECLARE vEnd INT DEFAULT 0;
  DECLARE vDone INT DEFAULT 0;
  DECLARE vStudent INT;
  DECLARE vBook INT;
  DECLARE vAction INT;
  DECLARE vCode INT;
  DECLARE vMessage VARCHAR(500);
  DECLARE cur CURSOR FOR
    SELECT library.StudentOf(t.AdmissionNo, t.StudentId, BranchId),
           (SELECT b.BookID FROM library.Book b WHERE b.BranchId = BranchId AND b.AccessionNo = t.AccessionNo AND b.IsActive = 1 LIMIT 1),
           CASE LOWER(IFNULL(t.BookStatus, '')) WHEN 'issue' THEN 1 WHEN 'return' THEN 2
                ELSE CASE calltype WHEN 'issue' THEN 1 WHEN 'return' THEN 2 ELSE ActionID END END
      FROM JSON_TABLE(InsertStudentBook, '$[*]' COLUMNS (RowNo INT PATH '$.RowNo', StudentId INT PATH '$.StudentId',
           AdmissionNo VARCHAR(50) PATH '$.AdmissionNo', AccessionNo VARCHAR(50) PATH '$.AccessionNo',
           BookStatus VARCHAR(20) PATH '$.BookStatus')) t
     ORDER BY t.RowNo;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET vEnd = 1;
  IF calltype IN ('insert', 'save', 'issue', 'return') THEN
    OPEN cur;
    rowloop: LOOP
      FETCH cur INTO vStudent, vBook, vAction;
      IF vEnd = 1 THEN LEAVE rowloop; END IF;
      IF vBook IS NOT NULL THEN
        CALL library.IssueReturn(vBatch, vBook, vStudent, 0, vAction, ActionTypeID, isFinePaid, 0, Remarks, loggedinuser, BranchId, SchoolId, vCode, vMessage);
      END IF;
    END LOOP;
    CLOSE cur;
    SELECT COUNT(*) INTO vDone FROM library.BookIssueReturn r WHERE r.BatchId = vBatch;
    SET rcode = IF(vDone > 0, 1, 0), rmessage = IF(vDone > 0, CONCAT(vDone, ' book(s) done'), 'No book was issued or returned');
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
  SELECT r.BookID FROM library.BookIssueReturn r WHERE r.BatchId = vBatch ORDER BY r.IDNum;
END //

-- The fine due now on the open issue of the book named by pInput (barcode, accession or ISBN
-- number): Late (fine type 1) = days past the due date x Amount, Lost (2) and Damage (3) = Amount.
CREATE OR REPLACE PROCEDURE library.CalcFine(
  IN pInput VARCHAR(100), IN pFineType INT, IN pBranch INT, IN pStaff TINYINT,
  OUT oFine DECIMAL(12,2), OUT oCode INT, OUT oMessage VARCHAR(500))
BEGIN
  DECLARE vDue DATE;
  DECLARE vIssue INT;
  DECLARE vAmount DECIMAL(12,2);
  SELECT i.IDNum, i.DueDate INTO vIssue, vDue
    FROM library.BookIssueReturn i JOIN library.Book b ON b.BookID = i.BookID
   WHERE i.ActionID = 1 AND i.IsClosed = 0 AND i.IsActive = 1 AND b.BranchId = pBranch
     AND (b.UniqueBarcodeNo = pInput OR b.AccessionNo = pInput OR b.ISBNNo = pInput)
     AND IF(pStaff = 1, i.StaffID > 0, i.StudentID > 0)
   LIMIT 1;
  IF vIssue IS NULL THEN
    SET oFine = 0, oCode = 0, oMessage = 'No issued book found';
  ELSE
    SELECT f.Amount INTO vAmount FROM library.FineType f
     WHERE f.BranchId = pBranch AND f.FineTypeID = pFineType AND f.IsActive = 1 LIMIT 1;
    SET oFine = IF(pFineType = 1, GREATEST(DATEDIFF(CURDATE(), vDue), 0), 1) * IFNULL(vAmount, 0),
        oCode = 1, oMessage = 'Fine calculated';
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.usp_CalculateFine(
  IN inputparam VARCHAR(100), IN fineTypeID INT, IN BranchId INT, IN SchoolId INT,
  OUT totalFine DECIMAL(12,2), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.CalcFine(inputparam, fineTypeID, BranchId, 0, totalFine, rcode, rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.usp_CalculateFineStaff(
  IN inputparam VARCHAR(100), IN fineTypeID INT, IN BranchId INT, IN SchoolId INT,
  OUT totalFine DECIMAL(12,2), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.CalcFine(inputparam, fineTypeID, BranchId, 1, totalFine, rcode, rmessage);
END //

-- Student issue/return rows of the branch; each filter applies when given (id, action, issue type, ActionDate range).
CREATE OR REPLACE PROCEDURE dbo.usp_BindBookIssueReturn(
  IN bookIssueReturnID BIGINT, IN actionID BIGINT, IN actionTypeID BIGINT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN BranchId BIGINT, IN SchoolId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vIssue v
   WHERE v.BranchId = BranchId AND v.StudentID > 0 AND v.IsActive = 1
     AND (IFNULL(bookIssueReturnID, 0) = 0 OR v.IDNum = bookIssueReturnID)
     AND (IFNULL(actionID, 0) = 0 OR v.ActionID = actionID)
     AND (IFNULL(actionTypeID, 0) = 0 OR v.ActionTypeID = actionTypeID)
     AND (NULLIF(FromDate, '') IS NULL OR DATE(v.ActionDate) >= FromDate)
     AND (NULLIF(ToDate, '') IS NULL OR DATE(v.ActionDate) <= ToDate)
   ORDER BY v.IDNum;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Staff issue/return rows of the branch; filters as usp_BindBookIssueReturn.
CREATE OR REPLACE PROCEDURE dbo.usp_BindBookIssueReturnTeacher(
  IN bookIssueReturnID BIGINT, IN actionID BIGINT, IN actionTypeID BIGINT, IN BranchId BIGINT, IN SchoolId BIGINT,
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vIssue v
   WHERE v.BranchId = BranchId AND v.staffid > 0 AND v.IsActive = 1
     AND (IFNULL(bookIssueReturnID, 0) = 0 OR v.IDNum = bookIssueReturnID)
     AND (IFNULL(actionID, 0) = 0 OR v.ActionID = actionID)
     AND (IFNULL(actionTypeID, 0) = 0 OR v.ActionTypeID = actionTypeID)
   ORDER BY v.IDNum;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The books a student (by admission number) holds now.
CREATE OR REPLACE PROCEDURE dbo.usp_BindStudentIssuedBooks(IN admissionNumber VARCHAR(50), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vIssue v
   WHERE v.AdmissionNo = admissionNumber AND v.ActionID = 1 AND v.IsClosed = 0 AND v.IsActive = 1
   ORDER BY v.IDNum;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No book issued');
END //

-- Student rows of one action (all when 0) in an ActionDate range.
CREATE OR REPLACE PROCEDURE library.BookIssueReturnList(
  IN actionID BIGINT, IN BranchId BIGINT, IN SchoolId BIGINT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vIssue v
   WHERE v.BranchId = BranchId AND v.StudentID > 0 AND v.IsActive = 1
     AND (IFNULL(actionID, 0) = 0 OR v.ActionID = actionID)
     AND (NULLIF(FromDate, '') IS NULL OR DATE(v.ActionDate) >= FromDate)
     AND (NULLIF(ToDate, '') IS NULL OR DATE(v.ActionDate) <= ToDate)
   ORDER BY v.IDNum;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Staff rows of one action (all when 0) in an ActionDate range.
CREATE OR REPLACE PROCEDURE library.BindBookIssueReturnTeacher(
  IN actionID BIGINT, IN BranchId BIGINT, IN SchoolId BIGINT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vIssue v
   WHERE v.BranchId = BranchId AND v.staffid > 0 AND v.IsActive = 1
     AND (IFNULL(actionID, 0) = 0 OR v.ActionID = actionID)
     AND (NULLIF(FromDate, '') IS NULL OR DATE(v.ActionDate) >= FromDate)
     AND (NULLIF(ToDate, '') IS NULL OR DATE(v.ActionDate) <= ToDate)
   ORDER BY v.IDNum;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The open rows of action Action (3: the pending book requests) of the branch.
CREATE OR REPLACE PROCEDURE library.GetRequestBook(IN Action BIGINT, IN BranchId BIGINT, IN SchoolId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.BookID, v.BookName, v.AccessionNumber, v.AccessionNo, v.UniqueBarcodeNo, v.StudentID AS StudentId, v.StudentName,
         v.AdmissionNumber, v.ClassName, v.ActionDate
    FROM library.vIssue v
   WHERE v.BranchId = BranchId AND v.ActionID = Action AND v.IsClosed = 0 AND v.IsActive = 1
   ORDER BY v.IDNum;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Students of the branch (and class/section when given) who hold a book now, one row a book.
CREATE OR REPLACE PROCEDURE dbo.GetIssuedBookOnly(
  IN BranchId BIGINT, IN SchoolId BIGINT, IN ClassId BIGINT, IN SectionId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.StudentID, v.StudentName, v.AdmissionNo, v.AccessionNo, v.FatherName, v.MotherName, v.ClassName, v.MobileNo1
    FROM library.vIssue v
   WHERE v.BranchId = BranchId AND v.StudentID > 0 AND v.ActionID = 1 AND v.IsClosed = 0 AND v.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR v.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR v.SectionId = SectionId)
   ORDER BY v.StudentName, v.AccessionNo;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //
DELIMITER ;

DELIMITER //
-- calltype: insert adds Quantity copies (at least one) numbered from AccessionNumber (next free
-- number of the branch when 0), update changes book bookid, delete deactivates it.
CREATE OR REPLACE PROCEDURE library.SaveBook(
  IN pCall VARCHAR(20), IN pBookID BIGINT, IN pTitle VARCHAR(500), IN pAuthor VARCHAR(300), IN pPublisher VARCHAR(300),
  IN pSubject VARCHAR(200), IN pSubSubject VARCHAR(200), IN pBookType VARCHAR(100), IN pPages VARCHAR(50), IN pVolume VARCHAR(50),
  IN pEdition VARCHAR(50), IN pPrice DECIMAL(12,2), IN pPurchaseDate DATE, IN pStatus INT, IN pDamage VARCHAR(500), IN pUser BIGINT,
  IN pSchool INT, IN pBranch INT, IN pBookStatus VARCHAR(100), IN pBookStatusId INT, IN pPublisherId INT, IN pLocation VARCHAR(200),
  IN pAccessionDate DATE, IN pAccessionNumber BIGINT, IN pAccessionNo VARCHAR(50), IN pLibraryType VARCHAR(50), IN pQuantity INT,
  IN pSession VARCHAR(50), IN pSource VARCHAR(100), IN pBillNo VARCHAR(50), IN pBillDate VARCHAR(30), IN pCallNo VARCHAR(50),
  OUT oCode INT, OUT oMessage VARCHAR(500))
BEGIN
  DECLARE i INT DEFAULT 0;
  DECLARE vNo BIGINT;
  DECLARE vStatus INT DEFAULT IFNULL(NULLIF(pStatus, 0), IFNULL(NULLIF(pBookStatusId, 0), 1));
  IF pCall = 'insert' THEN
    IF NULLIF(TRIM(pTitle), '') IS NULL THEN
      SET oCode = 0, oMessage = 'Title is required';
    ELSE
      SET vNo = IFNULL(NULLIF(pAccessionNumber, 0),
                (SELECT IFNULL(MAX(b.AccessionNumber), 0) + 1 FROM library.Book b WHERE b.BranchId = pBranch));
      WHILE i < GREATEST(IFNULL(pQuantity, 1), 1) DO
        INSERT INTO library.Book (BranchId, SchoolId, Title, Author, Publisher, PublisherId, Subject, SubSubject, BookType, Pages, Volume,
          Edition, Price, PurchaseDate, Status, BookStatus, DamageDescription, Location, AccessionDate, AccessionNumber, AccessionNo,
          LibraryType, BookStatusSession, Source, BillNo, BillDate, CallNo, CreatedBy)
        VALUES (pBranch, pSchool, pTitle, pAuthor, pPublisher, pPublisherId, pSubject, pSubSubject, pBookType, pPages, pVolume,
          pEdition, IFNULL(pPrice, 0), pPurchaseDate, vStatus, pBookStatus, pDamage, pLocation, IFNULL(pAccessionDate, CURDATE()), vNo + i,
          IF(i = 0 AND NULLIF(pAccessionNo, '') IS NOT NULL, pAccessionNo, CAST(vNo + i AS CHAR)),
          pLibraryType, pSession, pSource, pBillNo, pBillDate, pCallNo, pUser);
        SET i = i + 1;
      END WHILE;
      SET oCode = 1, oMessage = CONCAT(i, ' book(s) saved');
    END IF;
  ELSEIF pCall = 'update' THEN
    UPDATE library.Book b
       SET b.Title = IFNULL(pTitle, b.Title), b.Author = IFNULL(pAuthor, b.Author), b.Publisher = IFNULL(pPublisher, b.Publisher),
           b.PublisherId = IFNULL(pPublisherId, b.PublisherId), b.Subject = IFNULL(pSubject, b.Subject),
           b.SubSubject = IFNULL(pSubSubject, b.SubSubject), b.BookType = IFNULL(pBookType, b.BookType), b.Pages = IFNULL(pPages, b.Pages),
           b.Volume = IFNULL(pVolume, b.Volume), b.Edition = IFNULL(pEdition, b.Edition), b.Price = IFNULL(pPrice, b.Price),
           b.PurchaseDate = IFNULL(pPurchaseDate, b.PurchaseDate), b.Status = IF(IFNULL(pStatus, 0) = 0 AND IFNULL(pBookStatusId, 0) = 0, b.Status, vStatus),
           b.BookStatus = IFNULL(pBookStatus, b.BookStatus), b.DamageDescription = IFNULL(pDamage, b.DamageDescription),
           b.Location = IFNULL(pLocation, b.Location), b.AccessionDate = IFNULL(pAccessionDate, b.AccessionDate),
           b.AccessionNumber = IFNULL(NULLIF(pAccessionNumber, 0), b.AccessionNumber), b.AccessionNo = IFNULL(NULLIF(pAccessionNo, ''), b.AccessionNo),
           b.LibraryType = IFNULL(pLibraryType, b.LibraryType), b.BookStatusSession = IFNULL(pSession, b.BookStatusSession),
           b.Source = IFNULL(pSource, b.Source), b.BillNo = IFNULL(pBillNo, b.BillNo), b.BillDate = IFNULL(pBillDate, b.BillDate),
           b.CallNo = IFNULL(pCallNo, b.CallNo), b.UpdatedBy = pUser, b.UpdatedOn = NOW()
     WHERE b.BookID = pBookID AND b.IsActive = 1;
    SET oCode = IF(ROW_COUNT() > 0, 1, 0), oMessage = IF(ROW_COUNT() > 0, 'Book updated', 'Book not found');
  ELSEIF pCall = 'delete' THEN
    UPDATE library.Book b SET b.IsActive = 0, b.UpdatedBy = pUser, b.UpdatedOn = NOW() WHERE b.BookID = pBookID AND b.IsActive = 1;
    SET oCode = IF(ROW_COUNT() > 0, 1, 0), oMessage = IF(ROW_COUNT() > 0, 'Book deleted', 'Book not found');
  ELSE
    SET oCode = 0, oMessage = 'Unknown action';
  END IF;
END //

-- calltype: insert, update, delete (library.SaveBook).
CREATE OR REPLACE PROCEDURE dbo.usp_InsertUpdateDeleteBook2(
  IN calltype VARCHAR(20), IN bookid BIGINT, IN title VARCHAR(500), IN author VARCHAR(300), IN Publisher VARCHAR(300), IN subject VARCHAR(200),
  IN SubSubject VARCHAR(200), IN BookType VARCHAR(100), IN pages VARCHAR(50), IN volume VARCHAR(50), IN edition VARCHAR(50), IN price DECIMAL(12,2),
  IN PurchaseDate DATE, IN status INT, IN damagedescription VARCHAR(500), IN loggedinuser INT, IN SchoolId INT, IN BranchId INT,
  IN BookStatus VARCHAR(100), IN BookStatusId INT, IN publisherId INT, IN location VARCHAR(200), IN AccessionDate DATE,
  IN AccessionNumber BIGINT, IN LibraryType VARCHAR(50), IN Quantity INT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.SaveBook(calltype, bookid, title, author, Publisher, subject, SubSubject, BookType, pages, volume, edition, price,
    PurchaseDate, status, damagedescription, loggedinuser, SchoolId, BranchId, BookStatus, BookStatusId, publisherId, location,
    AccessionDate, AccessionNumber, NULL, LibraryType, Quantity, NULL, NULL, NULL, NULL, NULL, rcode, rmessage);
END //

-- calltype: insert, update, delete (library.SaveBook), with AccessionNo, session, source and bill.
CREATE OR REPLACE PROCEDURE dbo.InsertUpdateDeleteBookMaster2(
  IN calltype VARCHAR(20), IN bookid BIGINT, IN title VARCHAR(500), IN author VARCHAR(300), IN Publisher VARCHAR(300), IN subject VARCHAR(200),
  IN SubSubject VARCHAR(200), IN BookType VARCHAR(100), IN pages VARCHAR(50), IN volume VARCHAR(50), IN edition VARCHAR(50), IN price DECIMAL(12,2),
  IN PurchaseDate DATE, IN status INT, IN damagedescription VARCHAR(500), IN loggedinuser INT, IN SchoolId INT, IN BranchId INT,
  IN BookStatus VARCHAR(100), IN BookStatusId INT, IN publisherId INT, IN location VARCHAR(200), IN AccessionDate DATE,
  IN AccessionNumber BIGINT, IN AccessionNo VARCHAR(50), IN LibraryType VARCHAR(50), IN Quantity INT, IN BookStatusSession VARCHAR(50),
  IN Source VARCHAR(100), IN BillNo VARCHAR(50), IN Date VARCHAR(30), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.SaveBook(calltype, bookid, title, author, Publisher, subject, SubSubject, BookType, pages, volume, edition, price,
    PurchaseDate, status, damagedescription, loggedinuser, SchoolId, BranchId, BookStatus, BookStatusId, publisherId, location,
    AccessionDate, AccessionNumber, AccessionNo, LibraryType, Quantity, BookStatusSession, Source, BillNo, Date, NULL, rcode, rmessage);
END //

-- calltype: insert, update, delete (library.SaveBook), with AccessionNo and CallNo.
CREATE OR REPLACE PROCEDURE dbo.InsertUpdateDeleteBookMasterZENRATIA(
  IN calltype VARCHAR(20), IN bookid BIGINT, IN title VARCHAR(500), IN author VARCHAR(300), IN Publisher VARCHAR(300), IN subject VARCHAR(200),
  IN SubSubject VARCHAR(200), IN BookType VARCHAR(100), IN pages VARCHAR(50), IN volume VARCHAR(50), IN edition VARCHAR(50), IN price DECIMAL(12,2),
  IN PurchaseDate DATE, IN status INT, IN damagedescription VARCHAR(500), IN loggedinuser INT, IN SchoolId INT, IN BranchId INT,
  IN BookStatus VARCHAR(100), IN BookStatusId INT, IN publisherId INT, IN location VARCHAR(200), IN AccessionDate DATE,
  IN AccessionNumber BIGINT, IN AccessionNo VARCHAR(50), IN LibraryType VARCHAR(50), IN Quantity INT, IN CallNo VARCHAR(50),
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.SaveBook(calltype, bookid, title, author, Publisher, subject, SubSubject, BookType, pages, volume, edition, price,
    PurchaseDate, status, damagedescription, loggedinuser, SchoolId, BranchId, BookStatus, BookStatusId, publisherId, location,
    AccessionDate, AccessionNumber, AccessionNo, LibraryType, Quantity, NULL, NULL, NULL, NULL, CallNo, rcode, rmessage);
END //

-- The active books of the branch, or book bookid.
CREATE OR REPLACE PROCEDURE dbo.usp_BindBooks1(IN bookid BIGINT, IN SchoolId BIGINT, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vBook v
   WHERE v.BranchId = BranchId AND v.IsActive = 1 AND (IFNULL(bookid, 0) = 0 OR v.BookID = bookid)
   ORDER BY v.AccessionNumber, v.BookID;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- FilterCategory: Title, Author, Publisher, Subject, AccessionNo, Barcode (FilterTxt contained
-- in it); none lists all the active books of the branch (or book bookid).
CREATE OR REPLACE PROCEDURE dbo.usp_BindBooksByFilter(
  IN bookid BIGINT, IN SchoolId BIGINT, IN BranchId BIGINT, IN FilterCategory VARCHAR(50), IN FilterTxt VARCHAR(200),
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE t VARCHAR(210) DEFAULT CONCAT('%', IFNULL(FilterTxt, ''), '%');
  SELECT v.* FROM library.vBook v
   WHERE v.BranchId = BranchId AND v.IsActive = 1 AND (IFNULL(bookid, 0) = 0 OR v.BookID = bookid)
     AND CASE UPPER(IFNULL(FilterCategory, ''))
           WHEN '' THEN 1 WHEN 'TITLE' THEN v.Title LIKE t WHEN 'AUTHOR' THEN v.Author LIKE t
           WHEN 'PUBLISHER' THEN v.Publisher LIKE t WHEN 'SUBJECT' THEN v.LIBRARYSUBJECT LIKE t
           WHEN 'ACCESSIONNO' THEN v.AccessionNo LIKE t WHEN 'BARCODE' THEN v.UniqueBarcodeNo LIKE t ELSE 0 END
   ORDER BY v.AccessionNumber, v.BookID;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The active book whose ISBN, barcode or accession number is IsbnBarcode, with its holder.
CREATE OR REPLACE PROCEDURE dbo.usp_BindBooksByISBNBarCode(IN IsbnBarcode VARCHAR(100), IN Schoolid BIGINT, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vBookHolder v
   WHERE v.BranchId = BranchId AND v.IsActive = 1
     AND (v.ISBNNo = IsbnBarcode OR v.UniqueBarcodeNo = IsbnBarcode OR v.AccessionNo = IsbnBarcode)
   ORDER BY v.BookID;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Book not found');
END //

-- As usp_BindBooksByISBNBarCode for a comma list of numbers.
CREATE OR REPLACE PROCEDURE dbo.usp_BindBooksByISBNBarCodeMultiple(IN IsbnBarcode TEXT, IN Schoolid BIGINT, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE l TEXT DEFAULT REPLACE(IFNULL(IsbnBarcode, ''), ' ', '');
  SELECT v.* FROM library.vBookHolder v
   WHERE v.BranchId = BranchId AND v.IsActive = 1
     AND (FIND_IN_SET(v.ISBNNo, l) OR FIND_IN_SET(v.UniqueBarcodeNo, l) OR FIND_IN_SET(v.AccessionNo, l))
   ORDER BY v.BookID;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Book not found');
END //

-- The active books whose barcode lies from IsbnBarcodeStart to IsbnBarcodeEnd.
CREATE OR REPLACE PROCEDURE dbo.usp_GetBulkISBNBarCode(
  IN IsbnBarcodeStart VARCHAR(100), IN IsbnBarcodeEnd VARCHAR(100), IN Schoolid BIGINT, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vBookHolder v
   WHERE v.BranchId = BranchId AND v.IsActive = 1 AND v.UniqueBarcodeNo BETWEEN IsbnBarcodeStart AND IsbnBarcodeEnd
   ORDER BY v.UniqueBarcodeNo;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Book not found');
END //

-- A book (ISBN, barcode or accession number) with the staff member who holds it.
CREATE OR REPLACE PROCEDURE dbo.Library_BindBooksByISBNBarCodeStaff(IN IsbnBarcode VARCHAR(100), IN Schoolid BIGINT, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vBookHolder v
   WHERE v.BranchId = BranchId AND v.IsActive = 1 AND v.StudentID = 0
     AND (v.ISBNNo = IsbnBarcode OR v.UniqueBarcodeNo = IsbnBarcode OR v.AccessionNo = IsbnBarcode)
   ORDER BY v.BookID;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Book not found');
END //

-- Action: ISSUE finds the book of AccessionNo only when it is available, RETURN only when a
-- student holds it, GET in any state.
CREATE OR REPLACE PROCEDURE library.BindLibraryBooksByAccessionNo(IN Action VARCHAR(20), IN AccessionNo VARCHAR(50), IN Schoolid BIGINT, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vBookHolder v
   WHERE v.BranchId = BranchId AND v.IsActive = 1 AND v.AccessionNo = AccessionNo
     AND CASE UPPER(IFNULL(Action, 'GET')) WHEN 'ISSUE' THEN v.Status = 1 WHEN 'RETURN' THEN v.StudentID > 0 WHEN 'GET' THEN 1 ELSE 0 END;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Book not found');
END //

-- Action: ISSUE (available), RETURN (held by a staff member), GET (any state).
CREATE OR REPLACE PROCEDURE library.BindLibraryBooksByAccessionNoStaff(IN Action VARCHAR(20), IN AccessionNo VARCHAR(50), IN Schoolid BIGINT, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vBookHolder v
   WHERE v.BranchId = BranchId AND v.IsActive = 1 AND v.AccessionNo = AccessionNo
     AND CASE UPPER(IFNULL(Action, 'GET')) WHEN 'ISSUE' THEN v.Status = 1 WHEN 'RETURN' THEN v.staffid > 0 WHEN 'GET' THEN 1 ELSE 0 END;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Book not found');
END //

-- Adds the books of lstExcel2 ([{IndexNo, Title, Author, ClassID, SubjectID, ISBNNo,
-- UniqueBarcodeNo, Pages, Volume, Edition, Price}]) to the branch, numbered on from its last
-- accession number; rows without a title or with a barcode already in the branch are skipped.
CREATE OR REPLACE PROCEDURE dbo.usp_ImportBookByExcel(
  IN lstExcel2 JSON, IN BookBranchID BIGINT, IN BookSchoolid BIGINT, IN loggedinuser BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vLast INT DEFAULT (SELECT IFNULL(MAX(b.AccessionNumber), 0) FROM library.Book b WHERE b.BranchId = BookBranchID);
  INSERT INTO library.Book (BranchId, SchoolId, Title, Author, ClassID, SubjectID, ISBNNo, UniqueBarcodeNo, Pages, Volume, Edition, Price,
                            AccessionDate, AccessionNumber, AccessionNo, CreatedBy)
  SELECT BookBranchID, BookSchoolid, t.Title, t.Author, IFNULL(t.ClassID, 0), IFNULL(t.SubjectID, 0), t.ISBNNo, t.UniqueBarcodeNo,
         t.Pages, t.Volume, t.Edition, IFNULL(t.Price, 0), CURDATE(), vLast + t.Ord, CAST(vLast + t.Ord AS CHAR), loggedinuser
    FROM JSON_TABLE(lstExcel2, '$[*]' COLUMNS (Ord FOR ORDINALITY, Title VARCHAR(500) PATH '$.Title', Author VARCHAR(300) PATH '$.Author',
         ClassID INT PATH '$.ClassID', SubjectID INT PATH '$.SubjectID', ISBNNo VARCHAR(50) PATH '$.ISBNNo',
         UniqueBarcodeNo VARCHAR(50) PATH '$.UniqueBarcodeNo', Pages VARCHAR(50) PATH '$.Pages', Volume VARCHAR(50) PATH '$.Volume',
         Edition VARCHAR(50) PATH '$.Edition', Price DECIMAL(12,2) PATH '$.Price')) t
   WHERE NULLIF(TRIM(t.Title), '') IS NOT NULL
     AND NOT EXISTS (SELECT 1 FROM library.Book b WHERE b.BranchId = BookBranchID AND b.UniqueBarcodeNo = t.UniqueBarcodeNo);
  SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, CONCAT(ROW_COUNT(), ' book(s) imported'), 'No book imported');
END //

-- Action: GET all fines of the branch, STUDENT or STAFF only theirs; returns with a fine in the date range.
CREATE OR REPLACE PROCEDURE dbo.LibraryFineReport(
  IN Action VARCHAR(20), IN SchoolId BIGINT, IN BranchId BIGINT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF UPPER(IFNULL(Action, 'GET')) NOT IN ('GET', 'STUDENT', 'STAFF') THEN
    SET rcode = 0, rmessage = 'Unknown action';
  ELSE
    SELECT v.StudentName, v.ClassName AS classname, v.AdmissionNumber, v.UniqueBarcodeNo, v.BookName AS Title, v.TotalFine,
           IF(v.IsFinePaid = 1, v.TotalFine, 0) AS AmountPaid, IF(v.IsFinePaid = 1, 'Cash', NULL) AS PaymentMode,
           IF(v.IsFinePaid = 1, DATE_FORMAT(v.ActionDate, '%Y-%m-%d'), NULL) AS PaymentDate,
           CASE v.BookStatusId WHEN 3 THEN 'Lost' WHEN 4 THEN 'Damage' ELSE 'Late' END AS FineType, v.StaffName AS staffname
      FROM library.vIssue v
     WHERE v.BranchId = BranchId AND v.ActionID = 2 AND v.TotalFine > 0 AND v.IsActive = 1
       AND (UPPER(IFNULL(Action, 'GET')) = 'GET' OR (UPPER(Action) = 'STUDENT' AND v.StudentID > 0) OR (UPPER(Action) = 'STAFF' AND v.staffid > 0))
       AND (NULLIF(FromDate, '') IS NULL OR DATE(v.ActionDate) >= FromDate)
       AND (NULLIF(ToDate, '') IS NULL OR DATE(v.ActionDate) <= ToDate)
     ORDER BY v.IDNum;
    SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
  END IF;
END //

-- Action: GET all active books of the branch accessioned in the date range; AVAILABLE, ISSUED,
-- LOST, DAMAGE, WRITEOFF only the books in that state.
CREATE OR REPLACE PROCEDURE dbo.LibraryBindBookReport(
  IN Action VARCHAR(20), IN SchoolId BIGINT, IN BranchId BIGINT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vBook v
   WHERE v.BranchId = BranchId AND v.IsActive = 1
     AND (UPPER(IFNULL(Action, 'GET')) = 'GET' OR UPPER(v.StatusName) = UPPER(Action))
     AND (NULLIF(FromDate, '') IS NULL OR v.AccessionDate >= FromDate)
     AND (NULLIF(ToDate, '') IS NULL OR v.AccessionDate <= ToDate)
   ORDER BY v.AccessionNumber;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action as LibraryBindBookReport; books with accession numbers FromAccession to ToAccession.
CREATE OR REPLACE PROCEDURE dbo.LibraryBindBookReportWithAccession(
  IN Action VARCHAR(20), IN SchoolId BIGINT, IN BranchId BIGINT, IN FromAccession BIGINT, IN ToAccession BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT v.* FROM library.vBook v
   WHERE v.BranchId = BranchId AND v.IsActive = 1
     AND (UPPER(IFNULL(Action, 'GET')) = 'GET' OR UPPER(v.StatusName) = UPPER(Action))
     AND (IFNULL(FromAccession, 0) = 0 OR v.AccessionNumber >= FromAccession)
     AND (IFNULL(ToAccession, 0) = 0 OR v.AccessionNumber <= ToAccession)
   ORDER BY v.AccessionNumber;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Open issues of students (pStaff 0) or staff (1) due in the date range (pOverdue: already overdue).
CREATE OR REPLACE PROCEDURE library.DueList(IN pBranch BIGINT, IN pFrom VARCHAR(30), IN pTo VARCHAR(30), IN pStaff TINYINT, IN pOverdue TINYINT, OUT oCode INT, OUT oMessage VARCHAR(500))
BEGIN
  SELECT v.StudentName AS studentname, v.AdmissionNumber, v.StaffName, v.StaffDesignation, v.BookName AS Title, v.Author,
         v.UniqueBarcodeNo, v.Publisher, DATE_FORMAT(v.ActionDate, '%Y-%m-%d') AS IssuedDate, v.DueDate
    FROM library.vIssue v
   WHERE v.BranchId = pBranch AND v.ActionID = 1 AND v.IsClosed = 0 AND v.IsActive = 1
     AND IF(pStaff = 1, v.staffid > 0, v.StudentID > 0)
     AND (pOverdue = 0 OR v.DueDay < CURDATE())
     AND (NULLIF(pFrom, '') IS NULL OR v.DueDay >= pFrom) AND (NULLIF(pTo, '') IS NULL OR v.DueDay <= pTo)
   ORDER BY v.DueDay, v.IDNum;
  SET oCode = IF(FOUND_ROWS() > 0, 1, 0), oMessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE dbo.LibraryDueDate(IN SchoolId BIGINT, IN BranchId BIGINT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.DueList(BranchId, FromDate, ToDate, 0, 0, rcode, rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.LibraryDueDateStaff(IN SchoolId BIGINT, IN BranchId BIGINT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.DueList(BranchId, FromDate, ToDate, 1, 0, rcode, rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.LibraryDueDateDashboard(IN SchoolId BIGINT, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.DueList(BranchId, NULL, NULL, 0, 1, rcode, rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.LibraryDueDateStaffDashboard(IN SchoolId BIGINT, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.DueList(BranchId, NULL, NULL, 1, 1, rcode, rmessage);
END //

-- Counts of the branch's active books by state.
CREATE OR REPLACE PROCEDURE dbo.LibraryDashboardBookSummary(IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT IFNULL(SUM(b.Status = 1), 0) AS Available, IFNULL(SUM(b.Status = 5), 0) AS WriteOff,
         IFNULL(SUM(b.Status = 3), 0) AS Lost, IFNULL(SUM(b.Status = 4), 0) AS Damage
    FROM library.Book b WHERE b.BranchId = BranchId AND b.IsActive = 1;
  SET rcode = 1, rmessage = 'Success';
END //

-- Fines taken on returns in the branch, by the state the book is in (lost, damaged, else late).
CREATE OR REPLACE PROCEDURE dbo.LibraryDashboardFineSummary(IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT IFNULL(SUM(IF(b.Status NOT IN (3, 4), r.TotalFine, 0)), 0) AS LateFine,
         IFNULL(SUM(IF(b.Status = 3, r.TotalFine, 0)), 0) AS LostFine,
         IFNULL(SUM(IF(b.Status = 4, r.TotalFine, 0)), 0) AS DamageFine
    FROM library.BookIssueReturn r JOIN library.Book b ON b.BookID = r.BookID
   WHERE r.BranchId = BranchId AND r.ActionID = 2 AND r.IsActive = 1;
  SET rcode = 1, rmessage = 'Success';
END //

-- The highest accession number of the branch.
CREATE OR REPLACE PROCEDURE dbo.BindLastAccessionNumber(IN SchoolId BIGINT, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT CAST(IFNULL(MAX(b.AccessionNumber), 0) AS CHAR) AS AccessionNo FROM library.Book b WHERE b.BranchId = BranchId;
  SET rcode = 1, rmessage = 'Success';
END //

-- The accession number of the branch's last entered book.
CREATE OR REPLACE PROCEDURE dbo.BindLastAccessionNumber2(IN SchoolId BIGINT, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT IFNULL((SELECT b.AccessionNo FROM library.Book b WHERE b.BranchId = BranchId ORDER BY b.BookID DESC LIMIT 1), '0') AS AccessionNo;
  SET rcode = 1, rmessage = 'Success';
END //

-- calltype: insert records StudentId's request for book bookid (it must exist in the branch and
-- not be requested by them already), delete withdraws it.
CREATE OR REPLACE PROCEDURE library.RequestBook(
  IN calltype VARCHAR(20), IN StudentId BIGINT, IN bookid BIGINT, IN title VARCHAR(500), IN author VARCHAR(300), IN Publisher VARCHAR(300),
  IN subject VARCHAR(200), IN SubSubject VARCHAR(200), IN BookType VARCHAR(100), IN pages VARCHAR(50), IN volume VARCHAR(50),
  IN edition VARCHAR(50), IN price DECIMAL(12,2), IN PurchaseDate DATE, IN status INT, IN damagedescription VARCHAR(500),
  IN loggedinuser INT, IN SchoolId INT, IN BranchId INT, IN BookStatus VARCHAR(100), IN BookStatusId INT, IN publisherId INT,
  IN location VARCHAR(200), IN AccessionDate DATE, IN AccessionNumber BIGINT, IN AccessionNo VARCHAR(50), IN LibraryType VARCHAR(50),
  IN Quantity INT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF calltype = 'insert' THEN
    IF NOT EXISTS (SELECT 1 FROM library.Book b WHERE b.BookID = bookid AND b.BranchId = BranchId AND b.IsActive = 1)
       OR library.StudentOf(NULL, StudentId, BranchId) = 0 THEN
      SET rcode = 0, rmessage = 'Book or student not found';
    ELSEIF EXISTS (SELECT 1 FROM library.BookIssueReturn r WHERE r.BookID = bookid AND r.StudentID = StudentId AND r.ActionID = 3 AND r.IsClosed = 0 AND r.IsActive = 1) THEN
      SET rcode = 0, rmessage = 'Book already requested';
    ELSE
      INSERT INTO library.BookIssueReturn (BookID, StudentID, ActionID, BranchId, SchoolId, CreatedBy)
      VALUES (bookid, StudentId, 3, BranchId, SchoolId, IFNULL(loggedinuser, 0));
      SET rcode = 1, rmessage = 'Book requested';
    END IF;
  ELSEIF calltype = 'delete' THEN
    UPDATE library.BookIssueReturn r SET r.IsActive = 0
     WHERE r.BookID = bookid AND r.StudentID = StudentId AND r.ActionID = 3 AND r.IsClosed = 0 AND r.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Request withdrawn', 'Request not found');
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
END //

-- Action: getsubjectlist (the active books of Subject), getsubjectcount (per subject: copies and
-- distinct titles), gettitlelist (per subject and title: copies; only Subject's when given).
CREATE OR REPLACE PROCEDURE dbo.usp_LibrarySubjectList(IN Action VARCHAR(30), IN Subject VARCHAR(200), IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF Action = 'getsubjectlist' THEN
    SELECT v.* FROM library.vBook v WHERE v.BranchId = BranchId AND v.IsActive = 1 AND v.LIBRARYSUBJECT = Subject ORDER BY v.AccessionNumber;
  ELSEIF Action = 'getsubjectcount' THEN
    SELECT b.Subject AS LIBRARYSUBJECT, COUNT(*) AS SUBJECTCOUNT, COUNT(DISTINCT b.Title) AS TOTALTTITLECOUNT
      FROM library.Book b WHERE b.BranchId = BranchId AND b.IsActive = 1 GROUP BY b.Subject ORDER BY b.Subject;
  ELSEIF Action = 'gettitlelist' THEN
    SELECT b.Subject, b.Title, COUNT(*) AS TitleCount
      FROM library.Book b WHERE b.BranchId = BranchId AND b.IsActive = 1 AND (NULLIF(Subject, '') IS NULL OR b.Subject = Subject)
     GROUP BY b.Subject, b.Title ORDER BY b.Subject, b.Title;
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
  IF Action IN ('getsubjectlist', 'getsubjectcount', 'gettitlelist') THEN
    SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
  END IF;
END //

-- Action: SAVE queues the books of Barcode ([{Branchid, SchoolId, BookId, Author}]) for barcode
-- printing and lists the branch's queue, GET lists it.
CREATE OR REPLACE PROCEDURE dbo.SaveGetBookBarcodeList(IN Action VARCHAR(20), IN Barcode JSON, IN BranchId BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF UPPER(Action) = 'SAVE' THEN
    INSERT INTO library.BookBarcodePrint (BranchId, SchoolId, BookId, Author)
    SELECT IFNULL(t.Branchid, BranchId), t.SchoolId, t.BookId, t.Author
      FROM JSON_TABLE(Barcode, '$[*]' COLUMNS (Branchid INT PATH '$.Branchid', SchoolId INT PATH '$.SchoolId',
           BookId INT PATH '$.BookId', Author VARCHAR(300) PATH '$.Author')) t
      JOIN library.Book b ON b.BookID = t.BookId AND b.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Saved', 'No book saved');
  ELSEIF UPPER(Action) = 'GET' THEN
    SET rcode = 1, rmessage = 'Success';
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
  SELECT p.BookId, b.Title, IFNULL(p.Author, b.Author) AS Author, b.UniqueBarcodeNo, b.AccessionNumber, p.BranchId,
         DATE_FORMAT(p.CreatedOn, '%Y-%m-%d') AS Date
    FROM library.BookBarcodePrint p JOIN library.Book b ON b.BookID = p.BookId
   WHERE p.BranchId = BranchId AND UPPER(Action) IN ('SAVE', 'GET')
   ORDER BY p.Id;
END //

-- Saves NewsPaper for the branch (a name already there gets vendor VenderId) and lists the branch's newspapers.
CREATE OR REPLACE PROCEDURE library.saveUpdateGetNewspaper(IN NewsPaper VARCHAR(200), IN VenderId BIGINT, IN BranchId INT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF NULLIF(TRIM(NewsPaper), '') IS NOT NULL THEN
    UPDATE library.NewspaperName n SET n.VenderId = VenderId WHERE n.BranchId = BranchId AND n.NewsPaper = NewsPaper;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM library.NewspaperName n WHERE n.BranchId = BranchId AND n.NewsPaper = NewsPaper) THEN
      INSERT INTO library.NewspaperName (BranchId, NewsPaper, VenderId) VALUES (BranchId, NewsPaper, VenderId);
    END IF;
    SET rcode = 1, rmessage = 'Saved';
  ELSE
    SET rcode = 1, rmessage = 'Success';
  END IF;
  SELECT IFNULL(n.VenderId, 0) AS VenderId, n.NewsPaper, n.NewsPaperId FROM library.NewspaperName n WHERE n.BranchId = BranchId ORDER BY n.NewsPaper;
END //

CREATE OR REPLACE PROCEDURE library.saveUpdateGetmagazine(IN magazine VARCHAR(200), IN VenderId BIGINT, IN BranchId INT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF NULLIF(TRIM(magazine), '') IS NOT NULL THEN
    UPDATE library.MagazineName n SET n.VenderId = VenderId WHERE n.BranchId = BranchId AND n.magazine = magazine;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM library.MagazineName n WHERE n.BranchId = BranchId AND n.magazine = magazine) THEN
      INSERT INTO library.MagazineName (BranchId, magazine, VenderId) VALUES (BranchId, magazine, VenderId);
    END IF;
    SET rcode = 1, rmessage = 'Saved';
  ELSE
    SET rcode = 1, rmessage = 'Success';
  END IF;
  SELECT IFNULL(n.VenderId, 0) AS VenderId, n.magazine, n.magazineId FROM library.MagazineName n WHERE n.BranchId = BranchId ORDER BY n.magazine;
END //

-- Action: insert, update, delete, get (the branch's active vendors, or VendorId's).
CREATE OR REPLACE PROCEDURE dbo.AddLibraryNewspaperVendor(
  IN Action VARCHAR(20), IN VendorId BIGINT, IN VendorName VARCHAR(200), IN loggedinuser INT, IN SchoolId INT, IN BranchId INT,
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF Action = 'insert' THEN
    IF NULLIF(TRIM(VendorName), '') IS NULL THEN
      SET rcode = 0, rmessage = 'Vendor name is required';
    ELSE
      INSERT INTO library.Vendor (BranchId, SchoolId, VendorName, CreatedBy) VALUES (BranchId, SchoolId, VendorName, loggedinuser);
      SET rcode = 1, rmessage = 'Vendor saved';
    END IF;
  ELSEIF Action = 'update' THEN
    UPDATE library.Vendor v SET v.VendorName = VendorName, v.UpdatedBy = loggedinuser, v.UpdatedOn = NOW() WHERE v.VendorID = VendorId AND v.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Vendor updated', 'Vendor not found');
  ELSEIF Action = 'delete' THEN
    UPDATE library.Vendor v SET v.IsActive = 0, v.UpdatedBy = loggedinuser, v.UpdatedOn = NOW() WHERE v.VendorID = VendorId AND v.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Vendor deleted', 'Vendor not found');
  ELSEIF Action = 'get' THEN
    SELECT v.VendorID, v.VendorName FROM library.Vendor v
     WHERE v.BranchId = BranchId AND v.IsActive = 1 AND (IFNULL(VendorId, 0) = 0 OR v.VendorID = VendorId) ORDER BY v.VendorName;
    SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
END //
DELIMITER ;
