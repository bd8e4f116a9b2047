-- LMSAPP: the library (books, issue/return, fines, racks, floors, periodicals) and the app-menu assignment.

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
SELECT v.*, st.AdmissionNumber AS AdmissionNo, IFNULL(st.StudentMasterId, 0) AS StudentID, c.ClassName AS StudentClass, st.StudentName,
       st.AdmissionNumber AS EnrollmentNo, IFNULL(i.ActionTypeID, 0) AS ActionTypeID, IFNULL(i.ActionDate, '1900-01-01') AS IssueDate,
       DATE_FORMAT(i.DueDate, '%Y-%m-%d') AS DueDate, IFNULL(sf.StaffMasterId, 0) AS staffid, sf.StaffName,
       dg.DesignationName, a.ActionName, t.Name AS ActionTypeName, i.IDNum AS IssueID
  FROM library.vBook v
  LEFT JOIN library.BookIssueReturn i ON i.BookID = v.BookID AND i.ActionID = 1 AND i.IsClosed = 0 AND i.IsActive = 1
  LEFT JOIN dbo.StudentMaster st ON st.StudentMasterId = i.StudentID AND i.StudentID > 0
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = st.ClassId
  LEFT JOIN dbo.StaffMaster sf ON sf.StaffMasterId = i.StaffID AND i.StaffID > 0
  LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = sf.DesignationId
  LEFT JOIN library.BookAction a ON a.ActionID = i.ActionID
  LEFT JOIN library.BookIssueType t ON t.Value = i.ActionTypeID;

-- An issue, return or request row with its book and borrower.
CREATE OR REPLACE VIEW library.vIssue AS
SELECT r.IDNum AS BookIssueReturnID, r.IDNum, r.BookID, r.StudentID, r.StaffID AS staffid, r.ActionID, r.ActionDate,
       DATEDIFF(CASE WHEN r.ActionID = 2 THEN r.ActionDate ELSE IFNULL(ret.ActionDate, NOW()) END, IFNULL(iss.ActionDate, r.ActionDate)) AS IssuedDays,
       r.ActionTypeID, r.IsActive, r.CreatedOn, r.CreatedBy, b.Title AS BookName, b.UniqueBarcodeNo AS BookISBN, b.UniqueBarcodeNo,
       b.AccessionNumber, b.AccessionNo, b.Subject AS BookSubject, bc.ClassName AS BookClass, st.StudentName, st.AdmissionNumber AS AdmissionNo,
       st.AdmissionNumber, st.FatherName, st.MotherName, st.MobileNo1, IFNULL(st.ClassId, 0) AS ClassId,
       IFNULL(st.SectionId, 0) AS SectionId, c.ClassName, sf.StaffName, dg.DesignationName AS StaffDesignation, a.ActionName,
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
  LEFT JOIN dbo.DesignationMaster dg ON dg.DesignationId = sf.DesignationId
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
                     OR (IFNULL(pStudentID, 0) <= 0 AND s.AdmissionNumber = pAdmissionNo)) LIMIT 1), 0) //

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

-- Periodicals and other holdings: newspapers, magazines, printed journals, projects, CDs.
CREATE TABLE IF NOT EXISTS library.Newspaper (
  NewsPaperId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, SchoolId INT NULL, VendorID INT NULL,
  NewsPaperName VARCHAR(200) NULL,
  NewspaperPrice VARCHAR(50) NULL,
  NewspaperDate VARCHAR(30) NULL,
  NewsPaperLanguage VARCHAR(50) NULL,
  BillNo VARCHAR(50) NULL,
  NewspaperRemarks VARCHAR(500) NULL,
  NewspaperBillDate VARCHAR(30) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1, CreatedBy BIGINT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL, UpdatedOn DATETIME NULL);
CREATE TABLE IF NOT EXISTS library.Magazine (
  MagazineId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, SchoolId INT NULL, VendorID INT NULL,
  MagazineName VARCHAR(200) NULL,
  MagazinePrice VARCHAR(50) NULL,
  MagazineEditor VARCHAR(200) NULL,
  MagazinePublisher VARCHAR(200) NULL,
  MagazineQuantity BIGINT NULL,
  pages VARCHAR(50) NULL,
  MagazineEdition VARCHAR(50) NULL,
  TimePeriod VARCHAR(100) NULL,
  MagazineVolume VARCHAR(100) NULL,
  MagazineBillNo VARCHAR(100) NULL,
  MagazineBillDate VARCHAR(100) NULL,
  MagazineSubscriptionNo VARCHAR(100) NULL,
  MagazineSubject VARCHAR(100) NULL,
  MagazineEmail VARCHAR(100) NULL,
  MagazinePhoneNo VARCHAR(100) NULL,
  MagazineFromDate VARCHAR(100) NULL,
  MagazineToDate VARCHAR(100) NULL,
  MagazineMonth VARCHAR(100) NULL,
  MagazineYear VARCHAR(100) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1, CreatedBy BIGINT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL, UpdatedOn DATETIME NULL);
CREATE TABLE IF NOT EXISTS examptc.PrintedGeneral (
  PrintedGeneralId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, SchoolId INT NULL, VendorID INT NULL,
  PrintedGeneralName VARCHAR(200) NULL,
  PrintedGeneralPrice VARCHAR(50) NULL,
  PrintedGeneralEditor VARCHAR(200) NULL,
  PrintedGeneralPublisher VARCHAR(200) NULL,
  PrintedGeneralQuantity BIGINT NULL,
  pages VARCHAR(50) NULL,
  PrintedGeneralEdition VARCHAR(50) NULL,
  PrintedGeneralTimePeriod VARCHAR(100) NULL,
  PrintedGeneralVolume VARCHAR(100) NULL,
  PrintedGeneralBillNo VARCHAR(100) NULL,
  PrintedGeneralBillDate VARCHAR(100) NULL,
  PrintedGeneralSubscriptionNo VARCHAR(100) NULL,
  PrintedGeneralSubject VARCHAR(100) NULL,
  PrintedGeneralEmail VARCHAR(100) NULL,
  PrintedGeneralPhoneNo VARCHAR(100) NULL,
  PrintedGeneralFromDate VARCHAR(30) NULL,
  PrintedGeneralToDate VARCHAR(30) NULL,
  PrintedGeneralMonth VARCHAR(20) NULL,
  PrintedGeneralYear VARCHAR(20) NULL,
  PrintedGeneralAccessionNo VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1, CreatedBy BIGINT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL, UpdatedOn DATETIME NULL);
CREATE TABLE IF NOT EXISTS examptc.Project (
  ProjectId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, SchoolId INT NULL, VendorID INT NULL,
  ProjectName VARCHAR(200) NULL,
  ProjectPrice VARCHAR(50) NULL,
  ProjectEditor VARCHAR(200) NULL,
  ProjectPublisher VARCHAR(200) NULL,
  ProjectQuantity BIGINT NULL,
  pages VARCHAR(50) NULL,
  ProjectEdition VARCHAR(50) NULL,
  ProjectTimePeriod VARCHAR(100) NULL,
  ProjectVolume VARCHAR(100) NULL,
  ProjectBillNo VARCHAR(100) NULL,
  ProjectBillDate VARCHAR(100) NULL,
  ProjectSubscriptionNo VARCHAR(100) NULL,
  ProjectSubject VARCHAR(100) NULL,
  ProjectEmail VARCHAR(100) NULL,
  ProjectPhoneNo VARCHAR(100) NULL,
  ProjectFromDate VARCHAR(30) NULL,
  ProjectToDate VARCHAR(30) NULL,
  ProjectMonth VARCHAR(20) NULL,
  ProjectYear VARCHAR(20) NULL,
  ProjectAccessionNo VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1, CreatedBy BIGINT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL, UpdatedOn DATETIME NULL);
CREATE TABLE IF NOT EXISTS examptc.CD (
  CDId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, SchoolId INT NULL, VendorID INT NULL,
  CDName VARCHAR(200) NULL,
  CDPrice VARCHAR(50) NULL,
  CDEditor VARCHAR(200) NULL,
  CDPublisher VARCHAR(200) NULL,
  CDQuantity BIGINT NULL,
  pages VARCHAR(50) NULL,
  CDEdition VARCHAR(50) NULL,
  CDTimePeriod VARCHAR(100) NULL,
  CDVolume VARCHAR(100) NULL,
  CDBillNo VARCHAR(100) NULL,
  CDBillDate VARCHAR(100) NULL,
  CDSubscriptionNo VARCHAR(100) NULL,
  CDSubject VARCHAR(100) NULL,
  CDEmail VARCHAR(100) NULL,
  CDPhoneNo VARCHAR(100) NULL,
  CDFromDate VARCHAR(30) NULL,
  CDToDate VARCHAR(30) NULL,
  CDMonth VARCHAR(20) NULL,
  CDYear VARCHAR(20) NULL,
  CDAccessionNo VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1, CreatedBy BIGINT NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy BIGINT NULL, UpdatedOn DATETIME NULL);

DELIMITER //
-- Action: insert, update, delete, get. get lists the branch's active rows (or NewspaperId's) in FromDate..ToDate.
CREATE OR REPLACE PROCEDURE dbo.AddLibraryNewspaperDetails(
  IN Action VARCHAR(20),
  IN NewspaperId BIGINT,
  IN VendorId BIGINT,
  IN NewsPaperName VARCHAR(200),
  IN NewspaperPrice VARCHAR(50),
  IN NewspaperDate VARCHAR(30),
  IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30),
  IN loggedinuser INT,
  IN SchoolId INT,
  IN BranchId INT,
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vId BIGINT DEFAULT 0;
  IF Action = 'insert' THEN
    IF NULLIF(TRIM(NewsPaperName), '') IS NULL THEN
      SET rcode = 0, rmessage = 'NewsPaperName is required';
    ELSE
      INSERT INTO library.Newspaper (NewsPaperName, NewspaperPrice, NewspaperDate, VendorID, BranchId, SchoolId, CreatedBy) VALUES (NewsPaperName, NewspaperPrice, NewspaperDate, VendorId, BranchId, SchoolId, loggedinuser);
      SET rcode = 1, rmessage = 'Saved', vId = LAST_INSERT_ID();
    END IF;
  ELSEIF Action = 'update' THEN
    UPDATE library.Newspaper x SET x.NewsPaperName = IFNULL(NewsPaperName, x.NewsPaperName), x.NewspaperPrice = IFNULL(NewspaperPrice, x.NewspaperPrice), x.NewspaperDate = IFNULL(NewspaperDate, x.NewspaperDate), x.VendorID = IFNULL(NULLIF(VendorId, 0), x.VendorID), x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.NewsPaperId = NewspaperId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Updated', 'Record not found');
  ELSEIF Action = 'delete' THEN
    UPDATE library.Newspaper x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.NewsPaperId = NewspaperId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Deleted', 'Record not found');
  ELSEIF Action = 'get' THEN
    SET rcode = 1, rmessage = 'Success';
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
  IF Action = 'get' THEN
    SELECT x.NewsPaperId, x.NewsPaperName, x.NewspaperPrice, x.NewspaperDate, IFNULL(x.VendorID, 0) AS VendorID, vd.VendorName, x.UpdatedOn, x.CreatedOn
      FROM library.Newspaper x LEFT JOIN library.Vendor vd ON vd.VendorID = x.VendorID
     WHERE (x.BranchId = BranchId AND x.IsActive = 1 AND (IFNULL(NewspaperId, 0) = 0 OR x.NewsPaperId = NewspaperId) AND (NULLIF(FromDate, '') IS NULL OR x.NewspaperDate >= FromDate) AND (NULLIF(ToDate, '') IS NULL OR x.NewspaperDate <= ToDate)) OR (Action = 'insert' AND x.NewsPaperId = vId)
     ORDER BY x.NewsPaperId;
  END IF;
END //

-- Action: insert, update, delete, get. get lists the branch's active rows (or NewspaperId's).
CREATE OR REPLACE PROCEDURE dbo.AddLibraryNewspaperDetails2(
  IN Action VARCHAR(20),
  IN NewspaperId BIGINT,
  IN VendorId BIGINT,
  IN NewsPaperName VARCHAR(200),
  IN NewspaperPrice VARCHAR(50),
  IN NewspaperDate VARCHAR(30),
  IN NewsPaperLanguage VARCHAR(50),
  IN BillNo VARCHAR(50),
  IN NewspaperRemarks VARCHAR(500),
  IN NewspaperBillDate VARCHAR(30),
  IN loggedinuser INT,
  IN SchoolId INT,
  IN BranchId INT,
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vId BIGINT DEFAULT 0;
  IF Action = 'insert' THEN
    IF NULLIF(TRIM(NewsPaperName), '') IS NULL THEN
      SET rcode = 0, rmessage = 'NewsPaperName is required';
    ELSE
      INSERT INTO library.Newspaper (NewsPaperName, NewspaperPrice, NewspaperDate, NewsPaperLanguage, BillNo, NewspaperRemarks, NewspaperBillDate, VendorID, BranchId, SchoolId, CreatedBy) VALUES (NewsPaperName, NewspaperPrice, NewspaperDate, NewsPaperLanguage, BillNo, NewspaperRemarks, NewspaperBillDate, VendorId, BranchId, SchoolId, loggedinuser);
      SET rcode = 1, rmessage = 'Saved', vId = LAST_INSERT_ID();
    END IF;
  ELSEIF Action = 'update' THEN
    UPDATE library.Newspaper x SET x.NewsPaperName = IFNULL(NewsPaperName, x.NewsPaperName), x.NewspaperPrice = IFNULL(NewspaperPrice, x.NewspaperPrice), x.NewspaperDate = IFNULL(NewspaperDate, x.NewspaperDate), x.NewsPaperLanguage = IFNULL(NewsPaperLanguage, x.NewsPaperLanguage), x.BillNo = IFNULL(BillNo, x.BillNo), x.NewspaperRemarks = IFNULL(NewspaperRemarks, x.NewspaperRemarks), x.NewspaperBillDate = IFNULL(NewspaperBillDate, x.NewspaperBillDate), x.VendorID = IFNULL(NULLIF(VendorId, 0), x.VendorID), x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.NewsPaperId = NewspaperId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Updated', 'Record not found');
  ELSEIF Action = 'delete' THEN
    UPDATE library.Newspaper x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.NewsPaperId = NewspaperId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Deleted', 'Record not found');
  ELSEIF Action = 'get' THEN
    SET rcode = 1, rmessage = 'Success';
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
  IF Action = 'get' THEN
    SELECT x.NewsPaperId, x.NewsPaperName, x.NewspaperPrice, x.NewspaperDate, x.NewsPaperLanguage, x.BillNo, x.NewspaperRemarks, x.NewspaperBillDate, IFNULL(x.VendorID, 0) AS VendorID, vd.VendorName, x.UpdatedOn, x.CreatedOn
      FROM library.Newspaper x LEFT JOIN library.Vendor vd ON vd.VendorID = x.VendorID
     WHERE (x.BranchId = BranchId AND x.IsActive = 1 AND (IFNULL(NewspaperId, 0) = 0 OR x.NewsPaperId = NewspaperId) AND (1)) OR (Action = 'insert' AND x.NewsPaperId = vId)
     ORDER BY x.NewsPaperId;
  END IF;
END //

-- Action: insert, update, delete, get. get lists the branch's active rows (or MagazineId's) in FromDate..ToDate.
CREATE OR REPLACE PROCEDURE dbo.AddLibraryMagazineDetails(
  IN Action VARCHAR(20),
  IN MagazineId BIGINT,
  IN VendorId BIGINT,
  IN MagazineName VARCHAR(200),
  IN MagazinePrice VARCHAR(50),
  IN MagazineEditor VARCHAR(200),
  IN MagazinePublisher VARCHAR(200),
  IN MagazineQuantity BIGINT,
  IN pages VARCHAR(50),
  IN MagazineEdition VARCHAR(50),
  IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30),
  IN loggedinuser INT,
  IN SchoolId INT,
  IN BranchId INT,
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vId BIGINT DEFAULT 0;
  IF Action = 'insert' THEN
    IF NULLIF(TRIM(MagazineName), '') IS NULL THEN
      SET rcode = 0, rmessage = 'MagazineName is required';
    ELSE
      INSERT INTO library.Magazine (MagazineName, MagazinePrice, MagazineEditor, MagazinePublisher, MagazineQuantity, pages, MagazineEdition, VendorID, BranchId, SchoolId, CreatedBy) VALUES (MagazineName, MagazinePrice, MagazineEditor, MagazinePublisher, MagazineQuantity, pages, MagazineEdition, VendorId, BranchId, SchoolId, loggedinuser);
      SET rcode = 1, rmessage = 'Saved', vId = LAST_INSERT_ID();
    END IF;
  ELSEIF Action = 'update' THEN
    UPDATE library.Magazine x SET x.MagazineName = IFNULL(MagazineName, x.MagazineName), x.MagazinePrice = IFNULL(MagazinePrice, x.MagazinePrice), x.MagazineEditor = IFNULL(MagazineEditor, x.MagazineEditor), x.MagazinePublisher = IFNULL(MagazinePublisher, x.MagazinePublisher), x.MagazineQuantity = IFNULL(MagazineQuantity, x.MagazineQuantity), x.pages = IFNULL(pages, x.pages), x.MagazineEdition = IFNULL(MagazineEdition, x.MagazineEdition), x.VendorID = IFNULL(NULLIF(VendorId, 0), x.VendorID), x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.MagazineId = MagazineId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Updated', 'Record not found');
  ELSEIF Action = 'delete' THEN
    UPDATE library.Magazine x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.MagazineId = MagazineId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Deleted', 'Record not found');
  ELSEIF Action = 'get' THEN
    SET rcode = 1, rmessage = 'Success';
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
  IF Action = 'get' THEN
    SELECT x.MagazineId, x.MagazineName, x.MagazinePrice, x.MagazineEditor, x.MagazinePublisher, IFNULL(x.MagazineQuantity, 0) AS MagazineQuantity, x.pages, x.MagazineEdition, IFNULL(x.VendorID, 0) AS VendorID, vd.VendorName, x.UpdatedOn, x.CreatedOn
      FROM library.Magazine x LEFT JOIN library.Vendor vd ON vd.VendorID = x.VendorID
     WHERE (x.BranchId = BranchId AND x.IsActive = 1 AND (IFNULL(MagazineId, 0) = 0 OR x.MagazineId = MagazineId) AND (NULLIF(FromDate, '') IS NULL OR DATE(x.CreatedOn) >= FromDate) AND (NULLIF(ToDate, '') IS NULL OR DATE(x.CreatedOn) <= ToDate)) OR (Action = 'insert' AND x.MagazineId = vId)
     ORDER BY x.MagazineId;
  END IF;
END //

-- Action: insert, update, delete, get. get lists the branch's active rows (or MagazineId's).
CREATE OR REPLACE PROCEDURE dbo.AddLibraryMagazineDetails2(
  IN Action VARCHAR(20),
  IN MagazineId BIGINT,
  IN VendorId BIGINT,
  IN MagazineName VARCHAR(200),
  IN MagazinePrice VARCHAR(50),
  IN MagazineEditor VARCHAR(200),
  IN MagazinePublisher VARCHAR(200),
  IN MagazineQuantity BIGINT,
  IN pages VARCHAR(50),
  IN MagazineEdition VARCHAR(50),
  IN TimePeriod VARCHAR(100),
  IN MagazineVolume VARCHAR(100),
  IN MagazineBillNo VARCHAR(100),
  IN MagazineBillDate VARCHAR(100),
  IN MagazineSubscriptionNo VARCHAR(100),
  IN MagazineSubject VARCHAR(100),
  IN MagazineEmail VARCHAR(100),
  IN MagazinePhoneNo VARCHAR(100),
  IN MagazineFromDate VARCHAR(100),
  IN MagazineToDate VARCHAR(100),
  IN MagazineMonth VARCHAR(100),
  IN MagazineYear VARCHAR(100),
  IN loggedinuser INT,
  IN SchoolId INT,
  IN BranchId INT,
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vId BIGINT DEFAULT 0;
  IF Action = 'insert' THEN
    IF NULLIF(TRIM(MagazineName), '') IS NULL THEN
      SET rcode = 0, rmessage = 'MagazineName is required';
    ELSE
      INSERT INTO library.Magazine (MagazineName, MagazinePrice, MagazineEditor, MagazinePublisher, MagazineQuantity, pages, MagazineEdition, TimePeriod, MagazineVolume, MagazineBillNo, MagazineBillDate, MagazineSubscriptionNo, MagazineSubject, MagazineEmail, MagazinePhoneNo, MagazineFromDate, MagazineToDate, MagazineMonth, MagazineYear, VendorID, BranchId, SchoolId, CreatedBy) VALUES (MagazineName, MagazinePrice, MagazineEditor, MagazinePublisher, MagazineQuantity, pages, MagazineEdition, TimePeriod, MagazineVolume, MagazineBillNo, MagazineBillDate, MagazineSubscriptionNo, MagazineSubject, MagazineEmail, MagazinePhoneNo, MagazineFromDate, MagazineToDate, MagazineMonth, MagazineYear, VendorId, BranchId, SchoolId, loggedinuser);
      SET rcode = 1, rmessage = 'Saved', vId = LAST_INSERT_ID();
    END IF;
  ELSEIF Action = 'update' THEN
    UPDATE library.Magazine x SET x.MagazineName = IFNULL(MagazineName, x.MagazineName), x.MagazinePrice = IFNULL(MagazinePrice, x.MagazinePrice), x.MagazineEditor = IFNULL(MagazineEditor, x.MagazineEditor), x.MagazinePublisher = IFNULL(MagazinePublisher, x.MagazinePublisher), x.MagazineQuantity = IFNULL(MagazineQuantity, x.MagazineQuantity), x.pages = IFNULL(pages, x.pages), x.MagazineEdition = IFNULL(MagazineEdition, x.MagazineEdition), x.TimePeriod = IFNULL(TimePeriod, x.TimePeriod), x.MagazineVolume = IFNULL(MagazineVolume, x.MagazineVolume), x.MagazineBillNo = IFNULL(MagazineBillNo, x.MagazineBillNo), x.MagazineBillDate = IFNULL(MagazineBillDate, x.MagazineBillDate), x.MagazineSubscriptionNo = IFNULL(MagazineSubscriptionNo, x.MagazineSubscriptionNo), x.MagazineSubject = IFNULL(MagazineSubject, x.MagazineSubject), x.MagazineEmail = IFNULL(MagazineEmail, x.MagazineEmail), x.MagazinePhoneNo = IFNULL(MagazinePhoneNo, x.MagazinePhoneNo), x.MagazineFromDate = IFNULL(MagazineFromDate, x.MagazineFromDate), x.MagazineToDate = IFNULL(MagazineToDate, x.MagazineToDate), x.MagazineMonth = IFNULL(MagazineMonth, x.MagazineMonth), x.MagazineYear = IFNULL(MagazineYear, x.MagazineYear), x.VendorID = IFNULL(NULLIF(VendorId, 0), x.VendorID), x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.MagazineId = MagazineId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Updated', 'Record not found');
  ELSEIF Action = 'delete' THEN
    UPDATE library.Magazine x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.MagazineId = MagazineId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Deleted', 'Record not found');
  ELSEIF Action = 'get' THEN
    SET rcode = 1, rmessage = 'Success';
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
  IF Action = 'get' THEN
    SELECT x.MagazineId, x.MagazineName, x.MagazinePrice, x.MagazineEditor, x.MagazinePublisher, IFNULL(x.MagazineQuantity, 0) AS MagazineQuantity, x.pages, x.MagazineEdition, x.TimePeriod, x.MagazineVolume, x.MagazineBillNo, x.MagazineBillDate, x.MagazineSubscriptionNo, x.MagazineSubject, x.MagazineEmail, x.MagazinePhoneNo, x.MagazineFromDate, x.MagazineToDate, x.MagazineMonth, x.MagazineYear, IFNULL(x.VendorID, 0) AS VendorID, vd.VendorName, x.UpdatedOn, x.CreatedOn
      FROM library.Magazine x LEFT JOIN library.Vendor vd ON vd.VendorID = x.VendorID
     WHERE (x.BranchId = BranchId AND x.IsActive = 1 AND (IFNULL(MagazineId, 0) = 0 OR x.MagazineId = MagazineId) AND (1)) OR (Action = 'insert' AND x.MagazineId = vId)
     ORDER BY x.MagazineId;
  END IF;
END //

-- Action: insert, update, delete, get (each answers with the list). get lists the branch's active rows (or PrintedGeneralId's).
CREATE OR REPLACE PROCEDURE examptc.AddPrintedGeneralDetails(
  IN Action VARCHAR(20),
  IN PrintedGeneralId BIGINT,
  IN VendorId BIGINT,
  IN PrintedGeneralName VARCHAR(200),
  IN PrintedGeneralPrice VARCHAR(50),
  IN PrintedGeneralEditor VARCHAR(200),
  IN PrintedGeneralPublisher VARCHAR(200),
  IN PrintedGeneralQuantity BIGINT,
  IN pages VARCHAR(50),
  IN PrintedGeneralEdition VARCHAR(50),
  IN PrintedGeneralTimePeriod VARCHAR(100),
  IN PrintedGeneralVolume VARCHAR(100),
  IN PrintedGeneralBillNo VARCHAR(100),
  IN PrintedGeneralBillDate VARCHAR(100),
  IN PrintedGeneralSubscriptionNo VARCHAR(100),
  IN PrintedGeneralSubject VARCHAR(100),
  IN PrintedGeneralEmail VARCHAR(100),
  IN PrintedGeneralPhoneNo VARCHAR(100),
  IN PrintedGeneralFromdate VARCHAR(30),
  IN PrintedGeneralTodate VARCHAR(30),
  IN PrintedGeneralMonth VARCHAR(20),
  IN PrintedGeneralYear VARCHAR(20),
  IN PrintedGeneralAccessionNo VARCHAR(50),
  IN loggedinuser INT,
  IN SchoolId INT,
  IN BranchId INT,
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vId BIGINT DEFAULT 0;
  IF Action = 'insert' THEN
    IF NULLIF(TRIM(PrintedGeneralName), '') IS NULL THEN
      SET rcode = 0, rmessage = 'PrintedGeneralName is required';
    ELSE
      INSERT INTO examptc.PrintedGeneral (PrintedGeneralName, PrintedGeneralPrice, PrintedGeneralEditor, PrintedGeneralPublisher, PrintedGeneralQuantity, pages, PrintedGeneralEdition, PrintedGeneralTimePeriod, PrintedGeneralVolume, PrintedGeneralBillNo, PrintedGeneralBillDate, PrintedGeneralSubscriptionNo, PrintedGeneralSubject, PrintedGeneralEmail, PrintedGeneralPhoneNo, PrintedGeneralFromDate, PrintedGeneralToDate, PrintedGeneralMonth, PrintedGeneralYear, PrintedGeneralAccessionNo, VendorID, BranchId, SchoolId, CreatedBy) VALUES (PrintedGeneralName, PrintedGeneralPrice, PrintedGeneralEditor, PrintedGeneralPublisher, PrintedGeneralQuantity, pages, PrintedGeneralEdition, PrintedGeneralTimePeriod, PrintedGeneralVolume, PrintedGeneralBillNo, PrintedGeneralBillDate, PrintedGeneralSubscriptionNo, PrintedGeneralSubject, PrintedGeneralEmail, PrintedGeneralPhoneNo, PrintedGeneralFromdate, PrintedGeneralTodate, PrintedGeneralMonth, PrintedGeneralYear, PrintedGeneralAccessionNo, VendorId, BranchId, SchoolId, loggedinuser);
      SET rcode = 1, rmessage = 'Saved', vId = LAST_INSERT_ID();
    END IF;
  ELSEIF Action = 'update' THEN
    UPDATE examptc.PrintedGeneral x SET x.PrintedGeneralName = IFNULL(PrintedGeneralName, x.PrintedGeneralName), x.PrintedGeneralPrice = IFNULL(PrintedGeneralPrice, x.PrintedGeneralPrice), x.PrintedGeneralEditor = IFNULL(PrintedGeneralEditor, x.PrintedGeneralEditor), x.PrintedGeneralPublisher = IFNULL(PrintedGeneralPublisher, x.PrintedGeneralPublisher), x.PrintedGeneralQuantity = IFNULL(PrintedGeneralQuantity, x.PrintedGeneralQuantity), x.pages = IFNULL(pages, x.pages), x.PrintedGeneralEdition = IFNULL(PrintedGeneralEdition, x.PrintedGeneralEdition), x.PrintedGeneralTimePeriod = IFNULL(PrintedGeneralTimePeriod, x.PrintedGeneralTimePeriod), x.PrintedGeneralVolume = IFNULL(PrintedGeneralVolume, x.PrintedGeneralVolume), x.PrintedGeneralBillNo = IFNULL(PrintedGeneralBillNo, x.PrintedGeneralBillNo), x.PrintedGeneralBillDate = IFNULL(PrintedGeneralBillDate, x.PrintedGeneralBillDate), x.PrintedGeneralSubscriptionNo = IFNULL(PrintedGeneralSubscriptionNo, x.PrintedGeneralSubscriptionNo), x.PrintedGeneralSubject = IFNULL(PrintedGeneralSubject, x.PrintedGeneralSubject), x.PrintedGeneralEmail = IFNULL(PrintedGeneralEmail, x.PrintedGeneralEmail), x.PrintedGeneralPhoneNo = IFNULL(PrintedGeneralPhoneNo, x.PrintedGeneralPhoneNo), x.PrintedGeneralFromDate = IFNULL(PrintedGeneralFromdate, x.PrintedGeneralFromDate), x.PrintedGeneralToDate = IFNULL(PrintedGeneralTodate, x.PrintedGeneralToDate), x.PrintedGeneralMonth = IFNULL(PrintedGeneralMonth, x.PrintedGeneralMonth), x.PrintedGeneralYear = IFNULL(PrintedGeneralYear, x.PrintedGeneralYear), x.PrintedGeneralAccessionNo = IFNULL(PrintedGeneralAccessionNo, x.PrintedGeneralAccessionNo), x.VendorID = IFNULL(NULLIF(VendorId, 0), x.VendorID), x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.PrintedGeneralId = PrintedGeneralId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Updated', 'Record not found');
  ELSEIF Action = 'delete' THEN
    UPDATE examptc.PrintedGeneral x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.PrintedGeneralId = PrintedGeneralId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Deleted', 'Record not found');
  ELSEIF Action = 'get' THEN
    SET rcode = 1, rmessage = 'Success';
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
  IF Action IN ('insert', 'update', 'delete', 'get') THEN
    SELECT x.PrintedGeneralId, x.PrintedGeneralName, x.PrintedGeneralPrice, x.PrintedGeneralEditor, x.PrintedGeneralPublisher, IFNULL(x.PrintedGeneralQuantity, 0) AS PrintedGeneralQuantity, x.pages, x.PrintedGeneralEdition, x.PrintedGeneralTimePeriod, x.PrintedGeneralVolume, x.PrintedGeneralBillNo, x.PrintedGeneralBillDate, x.PrintedGeneralSubscriptionNo, x.PrintedGeneralSubject, x.PrintedGeneralEmail, x.PrintedGeneralPhoneNo, x.PrintedGeneralFromDate, x.PrintedGeneralToDate, x.PrintedGeneralMonth, x.PrintedGeneralYear, x.PrintedGeneralAccessionNo, IFNULL(x.VendorID, 0) AS VendorID, vd.VendorName, x.UpdatedOn, x.CreatedOn
      FROM examptc.PrintedGeneral x LEFT JOIN library.Vendor vd ON vd.VendorID = x.VendorID
     WHERE (x.BranchId = BranchId AND x.IsActive = 1 AND (IFNULL(PrintedGeneralId, 0) = 0 OR x.PrintedGeneralId = PrintedGeneralId) AND (1)) OR (Action = 'insert' AND x.PrintedGeneralId = vId)
     ORDER BY x.PrintedGeneralId;
  END IF;
END //

-- Action: insert, update, delete, get (each answers with the list). get lists the branch's active rows (or ProjectId's).
CREATE OR REPLACE PROCEDURE examptc.AddProjectDetails(
  IN Action VARCHAR(20),
  IN ProjectId BIGINT,
  IN VendorId BIGINT,
  IN ProjectName VARCHAR(200),
  IN ProjectPrice VARCHAR(50),
  IN ProjectEditor VARCHAR(200),
  IN ProjectPublisher VARCHAR(200),
  IN ProjectQuantity BIGINT,
  IN pages VARCHAR(50),
  IN ProjectEdition VARCHAR(50),
  IN ProjectTimePeriod VARCHAR(100),
  IN ProjectVolume VARCHAR(100),
  IN ProjectBillNo VARCHAR(100),
  IN ProjectBillDate VARCHAR(100),
  IN ProjectSubscriptionNo VARCHAR(100),
  IN ProjectSubject VARCHAR(100),
  IN ProjectEmail VARCHAR(100),
  IN ProjectPhoneNo VARCHAR(100),
  IN ProjectFromdate VARCHAR(30),
  IN ProjectTodate VARCHAR(30),
  IN ProjectMonth VARCHAR(20),
  IN ProjectYear VARCHAR(20),
  IN ProjectAccessionNo VARCHAR(50),
  IN loggedinuser INT,
  IN SchoolId INT,
  IN BranchId INT,
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vId BIGINT DEFAULT 0;
  IF Action = 'insert' THEN
    IF NULLIF(TRIM(ProjectName), '') IS NULL THEN
      SET rcode = 0, rmessage = 'ProjectName is required';
    ELSE
      INSERT INTO examptc.Project (ProjectName, ProjectPrice, ProjectEditor, ProjectPublisher, ProjectQuantity, pages, ProjectEdition, ProjectTimePeriod, ProjectVolume, ProjectBillNo, ProjectBillDate, ProjectSubscriptionNo, ProjectSubject, ProjectEmail, ProjectPhoneNo, ProjectFromDate, ProjectToDate, ProjectMonth, ProjectYear, ProjectAccessionNo, VendorID, BranchId, SchoolId, CreatedBy) VALUES (ProjectName, ProjectPrice, ProjectEditor, ProjectPublisher, ProjectQuantity, pages, ProjectEdition, ProjectTimePeriod, ProjectVolume, ProjectBillNo, ProjectBillDate, ProjectSubscriptionNo, ProjectSubject, ProjectEmail, ProjectPhoneNo, ProjectFromdate, ProjectTodate, ProjectMonth, ProjectYear, ProjectAccessionNo, VendorId, BranchId, SchoolId, loggedinuser);
      SET rcode = 1, rmessage = 'Saved', vId = LAST_INSERT_ID();
    END IF;
  ELSEIF Action = 'update' THEN
    UPDATE examptc.Project x SET x.ProjectName = IFNULL(ProjectName, x.ProjectName), x.ProjectPrice = IFNULL(ProjectPrice, x.ProjectPrice), x.ProjectEditor = IFNULL(ProjectEditor, x.ProjectEditor), x.ProjectPublisher = IFNULL(ProjectPublisher, x.ProjectPublisher), x.ProjectQuantity = IFNULL(ProjectQuantity, x.ProjectQuantity), x.pages = IFNULL(pages, x.pages), x.ProjectEdition = IFNULL(ProjectEdition, x.ProjectEdition), x.ProjectTimePeriod = IFNULL(ProjectTimePeriod, x.ProjectTimePeriod), x.ProjectVolume = IFNULL(ProjectVolume, x.ProjectVolume), x.ProjectBillNo = IFNULL(ProjectBillNo, x.ProjectBillNo), x.ProjectBillDate = IFNULL(ProjectBillDate, x.ProjectBillDate), x.ProjectSubscriptionNo = IFNULL(ProjectSubscriptionNo, x.ProjectSubscriptionNo), x.ProjectSubject = IFNULL(ProjectSubject, x.ProjectSubject), x.ProjectEmail = IFNULL(ProjectEmail, x.ProjectEmail), x.ProjectPhoneNo = IFNULL(ProjectPhoneNo, x.ProjectPhoneNo), x.ProjectFromDate = IFNULL(ProjectFromdate, x.ProjectFromDate), x.ProjectToDate = IFNULL(ProjectTodate, x.ProjectToDate), x.ProjectMonth = IFNULL(ProjectMonth, x.ProjectMonth), x.ProjectYear = IFNULL(ProjectYear, x.ProjectYear), x.ProjectAccessionNo = IFNULL(ProjectAccessionNo, x.ProjectAccessionNo), x.VendorID = IFNULL(NULLIF(VendorId, 0), x.VendorID), x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.ProjectId = ProjectId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Updated', 'Record not found');
  ELSEIF Action = 'delete' THEN
    UPDATE examptc.Project x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.ProjectId = ProjectId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Deleted', 'Record not found');
  ELSEIF Action = 'get' THEN
    SET rcode = 1, rmessage = 'Success';
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
  IF Action IN ('insert', 'update', 'delete', 'get') THEN
    SELECT x.ProjectId, x.ProjectName, x.ProjectPrice, x.ProjectEditor, x.ProjectPublisher, IFNULL(x.ProjectQuantity, 0) AS ProjectQuantity, x.pages, x.ProjectEdition, x.ProjectTimePeriod, x.ProjectVolume, x.ProjectBillNo, x.ProjectBillDate, x.ProjectSubscriptionNo, x.ProjectSubject, x.ProjectEmail, x.ProjectPhoneNo, x.ProjectFromDate, x.ProjectToDate, x.ProjectMonth, x.ProjectYear, x.ProjectAccessionNo, IFNULL(x.VendorID, 0) AS VendorID, vd.VendorName, x.UpdatedOn, x.CreatedOn
      FROM examptc.Project x LEFT JOIN library.Vendor vd ON vd.VendorID = x.VendorID
     WHERE (x.BranchId = BranchId AND x.IsActive = 1 AND (IFNULL(ProjectId, 0) = 0 OR x.ProjectId = ProjectId) AND (1)) OR (Action = 'insert' AND x.ProjectId = vId)
     ORDER BY x.ProjectId;
  END IF;
END //

-- Action: insert, update, delete, get (each answers with the list). get lists the branch's active rows (or CDId's).
CREATE OR REPLACE PROCEDURE examptc.AddCDDetails(
  IN Action VARCHAR(20),
  IN CDId BIGINT,
  IN VendorId BIGINT,
  IN CDName VARCHAR(200),
  IN CDPrice VARCHAR(50),
  IN CDEditor VARCHAR(200),
  IN CDPublisher VARCHAR(200),
  IN CDQuantity BIGINT,
  IN pages VARCHAR(50),
  IN CDEdition VARCHAR(50),
  IN CDTimePeriod VARCHAR(100),
  IN CDVolume VARCHAR(100),
  IN CDBillNo VARCHAR(100),
  IN CDBillDate VARCHAR(100),
  IN CDSubscriptionNo VARCHAR(100),
  IN CDSubject VARCHAR(100),
  IN CDEmail VARCHAR(100),
  IN CDPhoneNo VARCHAR(100),
  IN CDFromdate VARCHAR(30),
  IN CDTodate VARCHAR(30),
  IN CDMonth VARCHAR(20),
  IN CDYear VARCHAR(20),
  IN CDAccessionNo VARCHAR(50),
  IN loggedinuser INT,
  IN SchoolId INT,
  IN BranchId INT,
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vId BIGINT DEFAULT 0;
  IF Action = 'insert' THEN
    IF NULLIF(TRIM(CDName), '') IS NULL THEN
      SET rcode = 0, rmessage = 'CDName is required';
    ELSE
      INSERT INTO examptc.CD (CDName, CDPrice, CDEditor, CDPublisher, CDQuantity, pages, CDEdition, CDTimePeriod, CDVolume, CDBillNo, CDBillDate, CDSubscriptionNo, CDSubject, CDEmail, CDPhoneNo, CDFromDate, CDToDate, CDMonth, CDYear, CDAccessionNo, VendorID, BranchId, SchoolId, CreatedBy) VALUES (CDName, CDPrice, CDEditor, CDPublisher, CDQuantity, pages, CDEdition, CDTimePeriod, CDVolume, CDBillNo, CDBillDate, CDSubscriptionNo, CDSubject, CDEmail, CDPhoneNo, CDFromdate, CDTodate, CDMonth, CDYear, CDAccessionNo, VendorId, BranchId, SchoolId, loggedinuser);
      SET rcode = 1, rmessage = 'Saved', vId = LAST_INSERT_ID();
    END IF;
  ELSEIF Action = 'update' THEN
    UPDATE examptc.CD x SET x.CDName = IFNULL(CDName, x.CDName), x.CDPrice = IFNULL(CDPrice, x.CDPrice), x.CDEditor = IFNULL(CDEditor, x.CDEditor), x.CDPublisher = IFNULL(CDPublisher, x.CDPublisher), x.CDQuantity = IFNULL(CDQuantity, x.CDQuantity), x.pages = IFNULL(pages, x.pages), x.CDEdition = IFNULL(CDEdition, x.CDEdition), x.CDTimePeriod = IFNULL(CDTimePeriod, x.CDTimePeriod), x.CDVolume = IFNULL(CDVolume, x.CDVolume), x.CDBillNo = IFNULL(CDBillNo, x.CDBillNo), x.CDBillDate = IFNULL(CDBillDate, x.CDBillDate), x.CDSubscriptionNo = IFNULL(CDSubscriptionNo, x.CDSubscriptionNo), x.CDSubject = IFNULL(CDSubject, x.CDSubject), x.CDEmail = IFNULL(CDEmail, x.CDEmail), x.CDPhoneNo = IFNULL(CDPhoneNo, x.CDPhoneNo), x.CDFromDate = IFNULL(CDFromdate, x.CDFromDate), x.CDToDate = IFNULL(CDTodate, x.CDToDate), x.CDMonth = IFNULL(CDMonth, x.CDMonth), x.CDYear = IFNULL(CDYear, x.CDYear), x.CDAccessionNo = IFNULL(CDAccessionNo, x.CDAccessionNo), x.VendorID = IFNULL(NULLIF(VendorId, 0), x.VendorID), x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.CDId = CDId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Updated', 'Record not found');
  ELSEIF Action = 'delete' THEN
    UPDATE examptc.CD x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.CDId = CDId AND x.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Deleted', 'Record not found');
  ELSEIF Action = 'get' THEN
    SET rcode = 1, rmessage = 'Success';
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
  IF Action IN ('insert', 'update', 'delete', 'get') THEN
    SELECT x.CDId, x.CDName, x.CDPrice, x.CDEditor, x.CDPublisher, IFNULL(x.CDQuantity, 0) AS CDQuantity, x.pages, x.CDEdition, x.CDTimePeriod, x.CDVolume, x.CDBillNo, x.CDBillDate, x.CDSubscriptionNo, x.CDSubject, x.CDEmail, x.CDPhoneNo, x.CDFromDate, x.CDToDate, x.CDMonth, x.CDYear, x.CDAccessionNo, IFNULL(x.VendorID, 0) AS VendorID, vd.VendorName, x.UpdatedOn, x.CreatedOn
      FROM examptc.CD x LEFT JOIN library.Vendor vd ON vd.VendorID = x.VendorID
     WHERE (x.BranchId = BranchId AND x.IsActive = 1 AND (IFNULL(CDId, 0) = 0 OR x.CDId = CDId) AND (1)) OR (Action = 'insert' AND x.CDId = vId)
     ORDER BY x.CDId;
  END IF;
END //
DELIMITER ;

DELIMITER //
-- CallFor: book, rack, floor, class, finetype, vendor, newspaper, magazine: deactivates record MasterRecordID.
CREATE OR REPLACE PROCEDURE dbo.usp_DisableMasters(IN CallFor VARCHAR(30), IN MasterRecordID BIGINT, IN loggedinuser BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE n INT DEFAULT -1;
  CASE CallFor
    WHEN 'book' THEN UPDATE library.Book x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.BookID = MasterRecordID AND x.IsActive = 1; SET n = ROW_COUNT();
    WHEN 'rack' THEN UPDATE library.Rack x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.RackID = MasterRecordID AND x.IsActive = 1; SET n = ROW_COUNT();
    WHEN 'floor' THEN UPDATE library.Floor x SET x.IsActive = 0 WHERE x.FloorID = MasterRecordID AND x.IsActive = 1; SET n = ROW_COUNT();
    WHEN 'class' THEN UPDATE library.ClassIssueLimit x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.ClassId = MasterRecordID AND x.IsActive = 1; SET n = ROW_COUNT();
    WHEN 'finetype' THEN UPDATE library.FineType x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.FineID = MasterRecordID AND x.IsActive = 1; SET n = ROW_COUNT();
    WHEN 'vendor' THEN UPDATE library.Vendor x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.VendorID = MasterRecordID AND x.IsActive = 1; SET n = ROW_COUNT();
    WHEN 'newspaper' THEN UPDATE library.Newspaper x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.NewsPaperId = MasterRecordID AND x.IsActive = 1; SET n = ROW_COUNT();
    WHEN 'magazine' THEN UPDATE library.Magazine x SET x.IsActive = 0, x.UpdatedBy = loggedinuser, x.UpdatedOn = NOW() WHERE x.MagazineId = MasterRecordID AND x.IsActive = 1; SET n = ROW_COUNT();
    ELSE BEGIN END;
  END CASE;
  SET rcode = IF(n > 0, 1, 0), rmessage = CASE WHEN n > 0 THEN 'Record disabled' WHEN n = 0 THEN 'Record not found' ELSE 'Unknown master' END;
END //

-- The book issue types; only type bookIssueTypeID when it is a positive number.
CREATE OR REPLACE PROCEDURE dbo.usp_BindBookIssueType(IN bookIssueTypeID VARCHAR(30), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT t.Value, t.Name FROM library.BookIssueType t
   WHERE NOT (IFNULL(bookIssueTypeID, '') REGEXP '^[0-9]+$') OR bookIssueTypeID = '0' OR t.Value = bookIssueTypeID
   ORDER BY t.Value;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The book states; only statusID's when it is given.
CREATE OR REPLACE PROCEDURE dbo.usp_BindBookStatus(IN statusID INT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT s.Value, s.Name FROM library.BookStatus s WHERE IFNULL(statusID, 0) = 0 OR s.Value = statusID ORDER BY s.Value;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The active floors, or floor floorId.
CREATE OR REPLACE PROCEDURE dbo.usp_BindFloor(IN floorId VARCHAR(20), OUT Rcode SMALLINT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT f.FloorID, f.FloorName, f.FloorDesc, f.IsActive FROM library.Floor f
   WHERE f.IsActive = 1 AND (IFNULL(floorId, '0') IN ('', '0') OR f.FloorID = floorId) ORDER BY f.FloorID;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The active racks, or rack rackid, or those of floor floorID.
CREATE OR REPLACE PROCEDURE dbo.usp_BindRack(IN rackid BIGINT, IN floorID INT, OUT Rcode SMALLINT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT r.FloorID, r.RackID, r.RackNo, r.NumberOfRows, r.NumberOfBooks, f.FloorName, r.IsActive
    FROM library.Rack r JOIN library.Floor f ON f.FloorID = r.FloorID
   WHERE r.IsActive = 1 AND (IFNULL(rackid, 0) = 0 OR r.RackID = rackid) AND (IFNULL(floorID, 0) = 0 OR r.FloorID = floorID)
   ORDER BY r.RackID;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- calltype: insert (a rack number unique on its floor, on an active floor), update, delete.
-- rackid comes back with the rack's id.
CREATE OR REPLACE PROCEDURE dbo.usp_InsertUpdateDeleteRack(
  IN calltype VARCHAR(20), INOUT rackid INT, IN rackno VARCHAR(50), IN floorid INT, IN noofBooks INT, IN rowscount INT,
  IN loggedinuser BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF calltype IN ('insert', 'update') AND (NULLIF(TRIM(rackno), '') IS NULL
     OR NOT EXISTS (SELECT 1 FROM library.Floor f WHERE f.FloorID = floorid AND f.IsActive = 1)) THEN
    SET rcode = 0, rmessage = 'Rack number and an active floor are required';
  ELSEIF calltype IN ('insert', 'update') AND EXISTS (SELECT 1 FROM library.Rack r WHERE r.FloorID = floorid AND r.RackNo = rackno
     AND r.IsActive = 1 AND (calltype = 'insert' OR r.RackID <> rackid)) THEN
    SET rcode = 0, rmessage = 'Rack number already exists on this floor';
  ELSEIF calltype = 'insert' THEN
    INSERT INTO library.Rack (FloorID, RackNo, NumberOfRows, NumberOfBooks, CreatedBy)
    VALUES (floorid, rackno, IFNULL(rowscount, 1), IFNULL(noofBooks, 0), loggedinuser);
    SET rackid = LAST_INSERT_ID(), rcode = 1, rmessage = 'Rack saved';
  ELSEIF calltype = 'update' THEN
    UPDATE library.Rack r SET r.RackNo = rackno, r.FloorID = floorid, r.NumberOfRows = IFNULL(rowscount, r.NumberOfRows),
           r.NumberOfBooks = IFNULL(noofBooks, r.NumberOfBooks), r.UpdatedBy = loggedinuser, r.UpdatedOn = NOW()
     WHERE r.RackID = rackid AND r.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Rack updated', 'Rack not found');
  ELSEIF calltype = 'delete' THEN
    UPDATE library.Rack r SET r.IsActive = 0, r.UpdatedBy = loggedinuser, r.UpdatedOn = NOW() WHERE r.RackID = rackid AND r.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Rack deleted', 'Rack not found');
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
END //

-- The fine types of the branch, or fine fineID.
CREATE OR REPLACE PROCEDURE dbo.usp_BindFineTypeMaster(IN fineID BIGINT, IN BranchId BIGINT, IN Schoolid BIGINT, OUT Rcode SMALLINT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT f.FineID, f.FineTypeID, n.FineTypeName, n.ChargeType, CONCAT(f.Amount, ' ', n.ChargeType) AS Charge, f.Amount, f.Days, f.IsActive
    FROM library.FineType f JOIN library.FineTypeName n ON n.FineTypeID = f.FineTypeID
   WHERE f.BranchId = BranchId AND (IFNULL(fineID, 0) = 0 OR f.FineID = fineID) ORDER BY f.FineTypeID;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Sets the amount and days of fine fineID (or, when 0, of the branch's fine type fineType,
-- which is added when missing) and lists the branch's fine types.
CREATE OR REPLACE PROCEDURE dbo.usp_UpdateFineType(
  IN fineID BIGINT, IN Schoolid BIGINT, IN BranchId BIGINT, IN fineType BIGINT, IN Amount DECIMAL(12,2), IN days INT,
  IN loggedinuser BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Amount, 0) < 0 OR IFNULL(days, 0) < 0 THEN
    SET rcode = 0, rmessage = 'Amount and days cannot be negative';
  ELSEIF IFNULL(fineID, 0) > 0 THEN
    UPDATE library.FineType f SET f.Amount = IFNULL(Amount, f.Amount), f.Days = IFNULL(days, f.Days), f.IsActive = 1,
           f.UpdatedBy = loggedinuser, f.UpdatedOn = NOW()
     WHERE f.FineID = fineID AND f.BranchId = BranchId;
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Fine updated', 'Fine not found');
  ELSEIF NOT EXISTS (SELECT 1 FROM library.FineTypeName n WHERE n.FineTypeID = fineType) THEN
    SET rcode = 0, rmessage = 'Unknown fine type';
  ELSE
    UPDATE library.FineType f SET f.Amount = IFNULL(Amount, f.Amount), f.Days = IFNULL(days, f.Days), f.IsActive = 1,
           f.UpdatedBy = loggedinuser, f.UpdatedOn = NOW()
     WHERE f.BranchId = BranchId AND f.FineTypeID = fineType;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM library.FineType f WHERE f.BranchId = BranchId AND f.FineTypeID = fineType) THEN
      INSERT INTO library.FineType (BranchId, SchoolId, FineTypeID, Amount, Days, CreatedBy)
      VALUES (BranchId, Schoolid, fineType, IFNULL(Amount, 0), IFNULL(days, 0), loggedinuser);
    END IF;
    SET rcode = 1, rmessage = 'Fine updated';
  END IF;
  SELECT f.FineID, f.FineTypeID, n.FineTypeName, n.ChargeType, CONCAT(f.Amount, ' ', n.ChargeType) AS Charge, f.Amount, f.Days, f.IsActive
    FROM library.FineType f JOIN library.FineTypeName n ON n.FineTypeID = f.FineTypeID
   WHERE f.BranchId = BranchId ORDER BY f.FineTypeID;
END //

-- The classes (all, or class classid) with their issue limits and security amount.
CREATE OR REPLACE PROCEDURE dbo.usp_BindClass(IN classid BIGINT, OUT Rcode SMALLINT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.ClassId AS ClassMasterId, c.ClassName AS ClassMasterName, IFNULL(l.NormalIssueLimit, 0) AS NormalIssueLimit,
         IFNULL(l.BookBankIssueLimit, 0) AS BookBankIssueLimit, IFNULL(l.SecurityAmount, 0) AS SecurityAmount, IFNULL(l.IsActive, 1) AS IsActive
    FROM dbo.ClassMaster c LEFT JOIN library.ClassIssueLimit l ON l.ClassId = c.ClassId
   WHERE IFNULL(classid, 0) = 0 OR c.ClassId = classid ORDER BY c.ClassId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- calltype: insert (a class named classname with its limits; the class is added to
-- dbo.ClassMaster when classid is 0), update (limits and name of classid), delete (its limits
-- are turned off).
CREATE OR REPLACE PROCEDURE dbo.usp_InsertUpdateDeleteClass(
  IN calltype VARCHAR(20), IN classid INT, IN securityAmount DECIMAL(12,2), IN classname VARCHAR(100), IN normalIssueLimit INT,
  IN bookBankIssueLimit INT, IN loggedinuser BIGINT, OUT rcode VARCHAR(10), OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(classid, 0);
  IF calltype IN ('insert', 'update') AND (IFNULL(normalIssueLimit, 0) < 0 OR IFNULL(bookBankIssueLimit, 0) < 0) THEN
    SET rcode = '0', rmessage = 'Issue limits cannot be negative';
  ELSEIF calltype = 'insert' THEN
    IF vId = 0 THEN
      IF NULLIF(TRIM(classname), '') IS NULL THEN
        SET rcode = '0', rmessage = 'Class name is required';
      ELSE
        INSERT INTO dbo.ClassMaster (BranchId, ClassName) VALUES (0, classname);
        SET vId = LAST_INSERT_ID();
      END IF;
    END IF;
    IF vId > 0 AND EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.ClassId = vId) THEN
      INSERT INTO library.ClassIssueLimit (ClassId, NormalIssueLimit, BookBankIssueLimit, SecurityAmount, UpdatedBy, UpdatedOn)
      VALUES (vId, IFNULL(normalIssueLimit, 0), IFNULL(bookBankIssueLimit, 0), IFNULL(securityAmount, 0), loggedinuser, NOW())
      ON DUPLICATE KEY UPDATE NormalIssueLimit = VALUES(NormalIssueLimit), BookBankIssueLimit = VALUES(BookBankIssueLimit),
                              SecurityAmount = VALUES(SecurityAmount), IsActive = 1, UpdatedBy = VALUES(UpdatedBy), UpdatedOn = NOW();
      SET rcode = '1', rmessage = 'Class saved';
    ELSEIF vId > 0 THEN
      SET rcode = '0', rmessage = 'Class not found';
    END IF;
  ELSEIF calltype = 'update' THEN
    UPDATE dbo.ClassMaster c SET c.ClassName = IFNULL(NULLIF(classname, ''), c.ClassName) WHERE c.ClassId = vId;
    IF NOT EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.ClassId = vId) THEN
      SET rcode = '0', rmessage = 'Class not found';
    ELSE
      INSERT INTO library.ClassIssueLimit (ClassId, NormalIssueLimit, BookBankIssueLimit, SecurityAmount, UpdatedBy, UpdatedOn)
      VALUES (vId, IFNULL(normalIssueLimit, 0), IFNULL(bookBankIssueLimit, 0), IFNULL(securityAmount, 0), loggedinuser, NOW())
      ON DUPLICATE KEY UPDATE NormalIssueLimit = VALUES(NormalIssueLimit), BookBankIssueLimit = VALUES(BookBankIssueLimit),
                              SecurityAmount = VALUES(SecurityAmount), UpdatedBy = VALUES(UpdatedBy), UpdatedOn = NOW();
      SET rcode = '1', rmessage = 'Class updated';
    END IF;
  ELSEIF calltype = 'delete' THEN
    UPDATE library.ClassIssueLimit l SET l.IsActive = 0, l.UpdatedBy = loggedinuser, l.UpdatedOn = NOW() WHERE l.ClassId = vId AND l.IsActive = 1;
    SET rcode = IF(ROW_COUNT() > 0, '1', '0'), rmessage = IF(ROW_COUNT() > 0, 'Class deleted', 'Class not found');
  ELSE
    SET rcode = '0', rmessage = 'Unknown action';
  END IF;
END //

-- bindtype: MP lists the rows of rack rackid (all racks when 0) with the books placed in each
-- and the rack's capacity; P lists the books placed (in rackid / rowno when given); U lists the
-- active books placed nowhere. bookid narrows to one book when given.
CREATE OR REPLACE PROCEDURE dbo.usp_BindPlaceUnplaceBooks(
  IN rackid BIGINT, IN rowno INT, IN bookid VARCHAR(20), IN bindtype VARCHAR(10), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF bindtype = 'MP' THEN
    WITH RECURSIVE n AS (SELECT 1 AS RowNo UNION ALL SELECT n.RowNo + 1 FROM n WHERE n.RowNo < 100)
    SELECT r.RackID, n.RowNo, r.RackNo AS rackNo, r.FloorID, f.FloorName,
           (SELECT COUNT(*) FROM library.BookRackPlacement p WHERE p.RackID = r.RackID AND p.RowNo = n.RowNo AND p.IsActive = 1) AS PlacedBooks,
           r.NumberOfBooks AS NoofBooks, r.IsActive
      FROM library.Rack r JOIN library.Floor f ON f.FloorID = r.FloorID JOIN n ON n.RowNo <= r.NumberOfRows
     WHERE r.IsActive = 1 AND (IFNULL(rackid, 0) = 0 OR r.RackID = rackid) AND (IFNULL(rowno, 0) = 0 OR n.RowNo = rowno)
     ORDER BY r.RackID, n.RowNo;
  ELSEIF bindtype IN ('P', 'U') THEN
    SELECT b.BookID, IFNULL(p.RackID, 0) AS RackID, IFNULL(p.RowNo, 0) AS RowNo, b.Title AS BookName, b.ISBNNo AS ISBN, r.RackNo AS rackNo,
           IFNULL(r.FloorID, 0) AS FloorID, f.FloorName, b.Subject, c.ClassName AS Class, IFNULL(p.Idnum, 0) AS Idnum, b.IsActive
      FROM library.Book b
      LEFT JOIN library.BookRackPlacement p ON p.BookID = b.BookID AND p.IsActive = 1
      LEFT JOIN library.Rack r ON r.RackID = p.RackID
      LEFT JOIN library.Floor f ON f.FloorID = r.FloorID
      LEFT JOIN dbo.ClassMaster c ON c.ClassId = b.ClassID
     WHERE b.IsActive = 1 AND (IFNULL(bookid, '') IN ('', '0') OR b.BookID = bookid)
       AND IF(bindtype = 'U', p.Idnum IS NULL,
              p.Idnum IS NOT NULL AND (IFNULL(rackid, 0) = 0 OR p.RackID = rackid) AND (IFNULL(rowno, 0) = 0 OR p.RowNo = rowno))
     ORDER BY b.BookID;
  ELSE
    SET rcode = 0, rmessage = 'Unknown bind type';
  END IF;
  IF bindtype IN ('MP', 'P', 'U') THEN
    SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
  END IF;
END //

-- action: SAVE places the books of bookid ("3,7") in row rowno of rack rackid (moving them
-- from where they were), within the rack's capacity NumberOfBooks per row; DELETE takes
-- placement idnum (or the books of bookid) off the shelf.
CREATE OR REPLACE PROCEDURE dbo.usp_PlaceBookinRack(
  IN action VARCHAR(20), IN idnum BIGINT, IN bookid TEXT, IN rackid BIGINT, IN rowno BIGINT, IN loggedinuser BIGINT,
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  DECLARE vIds TEXT DEFAULT CONCAT('[', IFNULL(bookid, ''), ']');
  DECLARE vCap INT;
  DECLARE vRows INT;
  DECLARE vPlaced INT DEFAULT 0;
  DECLARE vNew INT DEFAULT 0;
  IF UPPER(action) = 'SAVE' THEN
    SELECT r.NumberOfBooks, r.NumberOfRows INTO vCap, vRows FROM library.Rack r WHERE r.RackID = rackid AND r.IsActive = 1;
    SELECT COUNT(*) INTO vPlaced FROM library.BookRackPlacement p WHERE p.RackID = rackid AND p.RowNo = rowno AND p.IsActive = 1;
    SELECT COUNT(*) INTO vNew FROM JSON_TABLE(vIds, '$[*]' COLUMNS (BookID INT PATH '$')) j
      JOIN library.Book b ON b.BookID = j.BookID AND b.IsActive = 1
     WHERE NOT EXISTS (SELECT 1 FROM library.BookRackPlacement p WHERE p.BookID = j.BookID AND p.RackID = rackid AND p.RowNo = rowno AND p.IsActive = 1);
    IF vCap IS NULL OR IFNULL(rowno, 0) < 1 OR rowno > vRows THEN
      SET rcode = 0, rmessage = 'Rack or row not found';
    ELSEIF vNew = 0 THEN
      SET rcode = 0, rmessage = 'No book to place';
    ELSEIF vCap > 0 AND vPlaced + vNew > vCap THEN
      SET rcode = 0, rmessage = CONCAT('Row holds only ', vCap, ' books');
    ELSE
      UPDATE library.BookRackPlacement p JOIN JSON_TABLE(vIds, '$[*]' COLUMNS (BookID INT PATH '$')) j ON j.BookID = p.BookID
         SET p.IsActive = 0
       WHERE p.IsActive = 1 AND NOT (p.RackID = rackid AND p.RowNo = rowno);
      INSERT INTO library.BookRackPlacement (BookID, RackID, RowNo, CreatedBy)
      SELECT b.BookID, rackid, rowno, loggedinuser
        FROM JSON_TABLE(vIds, '$[*]' COLUMNS (BookID INT PATH '$')) j JOIN library.Book b ON b.BookID = j.BookID AND b.IsActive = 1
       WHERE NOT EXISTS (SELECT 1 FROM library.BookRackPlacement p WHERE p.BookID = b.BookID AND p.IsActive = 1);
      SET rcode = 1, rmessage = CONCAT(vNew, ' book(s) placed');
    END IF;
  ELSEIF UPPER(action) = 'DELETE' THEN
    UPDATE library.BookRackPlacement p SET p.IsActive = 0
     WHERE p.IsActive = 1 AND (p.Idnum = idnum OR FIND_IN_SET(p.BookID, REPLACE(IFNULL(bookid, ''), ' ', '')));
    SET rcode = IF(ROW_COUNT() > 0, 1, 0), rmessage = IF(ROW_COUNT() > 0, 'Book(s) removed from rack', 'Placement not found');
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
END //

-- Books for the student's search; whereCondition is the WHERE clause the caller builds on
-- bks.title, bks.author, sub.SubjectName or cls.ClassMasterName (quotes doubled by the caller).
CREATE OR REPLACE PROCEDURE dbo.sp_getBooksForStudent(IN whereCondition TEXT, OUT rcode SMALLINT, OUT rmessage VARCHAR(500))
BEGIN
  SET @lmsBooksForStudent = CONCAT(
    'SELECT bks.Title, i.ActionDate, cls.ClassMasterName, IFNULL(sub.SubjectName, bks.Subject) AS SubjectName, i.DueDate AS EstimationDate, ',
    'r.RackNo AS rackNo, p.RowNo, s.Name AS Status ',
    'FROM library.Book bks JOIN library.BookStatus s ON s.Value = bks.Status ',
    'LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = bks.SubjectID ',
    'LEFT JOIN (SELECT c.ClassId, c.ClassName AS ClassMasterName FROM dbo.ClassMaster c) cls ON cls.ClassId = bks.ClassID ',
    'LEFT JOIN library.BookIssueReturn i ON i.BookID = bks.BookID AND i.ActionID = 1 AND i.IsClosed = 0 AND i.IsActive = 1 ',
    'LEFT JOIN library.BookRackPlacement p ON p.BookID = bks.BookID AND p.IsActive = 1 ',
    'LEFT JOIN library.Rack r ON r.RackID = p.RackID ',
    IFNULL(whereCondition, ''), IF(IFNULL(whereCondition, '') = '', ' WHERE ', ' AND '), 'bks.IsActive = 1 ORDER BY bks.Title, bks.BookID');
  PREPARE stmt FROM @lmsBooksForStudent;
  EXECUTE stmt;
  DEALLOCATE PREPARE stmt;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No book found');
END //
DELIMITER ;

DELIMITER //
-- Action: GET lists the active app access types (only AppAccessTypeId's when it is a positive number).
CREATE OR REPLACE PROCEDURE dbo.usp_BindAppAccessType(IN Action VARCHAR(20), IN AppAccessTypeId VARCHAR(20), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  IF UPPER(IFNULL(Action, 'GET')) = 'GET' THEN
    SELECT t.AppAccessTypeID, t.AppAccess FROM library.AppAccessType t
     WHERE t.IsActive = 1 AND (IFNULL(AppAccessTypeId, '0') IN ('', '0') OR t.AppAccessTypeID = AppAccessTypeId)
     ORDER BY t.AppAccessTypeID;
    SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
  ELSE
    SET rcode = 0, rmessage = 'Unknown action';
  END IF;
END //

-- The active menus of an access type, IsAssigned/IsTopMenu marking those assigned to the school and category.
CREATE OR REPLACE PROCEDURE library.MenusOf(IN pType INT, IN pSchool INT, IN pCategory INT, OUT oCode INT, OUT oMessage VARCHAR(500))
BEGIN
  SELECT m.MenuID, m.AppAccessTypeID, m.URL, IFNULL(a.Priority, m.Priority) AS Priority, t.AppAccess, m.MenuName,
         a.MenuAccessID IS NOT NULL AS IsAssigned, IFNULL(a.IsTopMenu, 0) AS IsTopMenu, m.IsActive
    FROM library.AppMenu m JOIN library.AppAccessType t ON t.AppAccessTypeID = m.AppAccessTypeID
    LEFT JOIN library.MenuAccess a ON a.MenuID = m.MenuID AND a.AppAccessTypeID = m.AppAccessTypeID
         AND a.SchoolId = IFNULL(pSchool, 0) AND a.CategoryId = IFNULL(pCategory, 0)
   WHERE m.AppAccessTypeID = pType AND m.IsActive = 1
   ORDER BY IFNULL(a.Priority, m.Priority), m.MenuID;
  SET oCode = IF(FOUND_ROWS() > 0, 1, 0), oMessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

CREATE OR REPLACE PROCEDURE dbo.usp_GetAssignMenu(IN appAccessTypeID INT, IN SchoolId INT, IN CategoryId INT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.MenusOf(appAccessTypeID, SchoolId, CategoryId, rcode, rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.usp_GetAssignMenu2(IN appAccessTypeID INT, IN SchoolId INT, IN CategoryId INT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.MenusOf(appAccessTypeID, SchoolId, CategoryId, rcode, rmessage);
END //

-- All active menus of an access type, IsAssigned marking those assigned to any school.
CREATE OR REPLACE PROCEDURE dbo.usp_GetAppAccessMenu(IN appAccessTypeID INT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT m.MenuID, m.AppAccessTypeID, m.URL, m.Priority, t.AppAccess, m.MenuName, m.IsActive,
         EXISTS (SELECT 1 FROM library.MenuAccess a WHERE a.MenuID = m.MenuID AND a.AppAccessTypeID = m.AppAccessTypeID) AS IsAssigned
    FROM library.AppMenu m JOIN library.AppAccessType t ON t.AppAccessTypeID = m.AppAccessTypeID
   WHERE m.AppAccessTypeID = appAccessTypeID AND m.IsActive = 1
   ORDER BY m.Priority, m.MenuID;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The menus assigned to the school and category, with StaffId's notification state of each.
CREATE OR REPLACE PROCEDURE dbo.GetAssignedMenuForNotification(
  IN appAccessTypeID INT, IN SchoolId INT, IN CategoryId INT, IN StaffId VARCHAR(20), OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  SELECT m.MenuID, m.AppAccessTypeID, m.URL, IFNULL(n.NotificationStatus, 0) AS NotificationStatus, t.AppAccess, m.MenuName, 1 AS IsAssigned
    FROM library.MenuAccess a JOIN library.AppMenu m ON m.MenuID = a.MenuID AND m.IsActive = 1
    JOIN library.AppAccessType t ON t.AppAccessTypeID = a.AppAccessTypeID
    LEFT JOIN library.StaffMenuNotification n ON n.MenuID = m.MenuID AND n.StaffId = StaffId
   WHERE a.AppAccessTypeID = appAccessTypeID AND a.SchoolId = IFNULL(SchoolId, 0) AND a.CategoryId = IFNULL(CategoryId, 0)
   ORDER BY a.Priority, m.MenuID;
  SET rcode = IF(FOUND_ROWS() > 0, 1, 0), rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Makes the menus of pMenus ("4,9", in priority order; those of the access type only) the
-- assignment of the access type, school and category, the ones in pTop marked top menus; lists it.
CREATE OR REPLACE PROCEDURE library.AssignMenus(
  IN pType INT, IN pSchool INT, IN pCategory INT, IN pMenus TEXT, IN pTop TEXT, IN pUser BIGINT, OUT oCode INT, OUT oMessage VARCHAR(500))
BEGIN
  DECLARE vIds TEXT DEFAULT CONCAT('[', IFNULL(pMenus, ''), ']');
  DECLARE vTop TEXT DEFAULT REPLACE(IFNULL(pTop, ''), ' ', '');
  IF NOT EXISTS (SELECT 1 FROM library.AppAccessType t WHERE t.AppAccessTypeID = pType) THEN
    SET oCode = 0, oMessage = 'Access type not found';
  ELSE
    DELETE a FROM library.MenuAccess a WHERE a.AppAccessTypeID = pType AND a.SchoolId = IFNULL(pSchool, 0) AND a.CategoryId = IFNULL(pCategory, 0);
    INSERT INTO library.MenuAccess (AppAccessTypeID, SchoolId, CategoryId, MenuID, IsTopMenu, Priority, CreatedBy)
    SELECT pType, IFNULL(pSchool, 0), IFNULL(pCategory, 0), m.MenuID, FIND_IN_SET(m.MenuID, vTop) > 0, j.Ord, pUser
      FROM JSON_TABLE(vIds, '$[*]' COLUMNS (Ord FOR ORDINALITY, MenuID INT PATH '$')) j
      JOIN library.AppMenu m ON m.MenuID = j.MenuID AND m.AppAccessTypeID = pType AND m.IsActive = 1;
    SET oCode = 1, oMessage = CONCAT(ROW_COUNT(), ' menu(s) assigned');
  END IF;
  SELECT a.MenuAccessID, a.AppAccessTypeID, CAST(a.MenuID AS CHAR) AS MenuIDs, a.Priority
    FROM library.MenuAccess a
   WHERE a.AppAccessTypeID = pType AND a.SchoolId = IFNULL(pSchool, 0) AND a.CategoryId = IFNULL(pCategory, 0)
   ORDER BY a.Priority;
END //

CREATE OR REPLACE PROCEDURE dbo.usp_AssignMenu(
  IN appAccessTypeID INT, IN SchoolId INT, IN CategoryId INT, IN menuid TEXT, IN loggedinuser BIGINT, OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.AssignMenus(appAccessTypeID, SchoolId, CategoryId, menuid, NULL, loggedinuser, rcode, rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.usp_AssignTopMenus(
  IN appAccessTypeID INT, IN SchoolId INT, IN CategoryId INT, IN menuid TEXT, IN topmenuid TEXT, IN loggedinuser BIGINT,
  OUT rcode INT, OUT rmessage VARCHAR(500))
BEGIN
  CALL library.AssignMenus(appAccessTypeID, SchoolId, CategoryId, menuid, topmenuid, loggedinuser, rcode, rmessage);
END //
DELIMITER ;
