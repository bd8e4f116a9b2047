-- VALRIVEX-Other: alumni registrations and events, batches, business relations, career
-- vacancies, games, online transactions, periods, online-exam questions, the school calendar,
-- tenders and tender news, terminals and routes, the time table, WhatsApp messages.

-- Columns read on tables that other files create first.
ALTER TABLE dbo.PeriodMaster
  ADD COLUMN IF NOT EXISTS CreatedBy INT NULL,
  ADD COLUMN IF NOT EXISTS CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ADD COLUMN IF NOT EXISTS IPAddress VARCHAR(50) NULL;

-- Games assigned to students: dbo.StudentGame (db/VALRIVEX-Student-1.sql), GameId the game master's id.

-- Alumni who registered themselves, and the alumni events of a branch.
CREATE TABLE IF NOT EXISTS dbo.Alumni_Registration (
  Alumni_Reg_ID INT AUTO_INCREMENT PRIMARY KEY,
  BranchID INT NOT NULL,
  AdmNo VARCHAR(50) NULL,
  PassoutYear VARCHAR(20) NULL,
  PassoutClass VARCHAR(100) NULL,
  PassoutSection VARCHAR(100) NULL,
  Name VARCHAR(200) NOT NULL,
  FName VARCHAR(200) NULL,
  MName VARCHAR(200) NULL,
  GenderID INT NULL,
  DOB DATE NULL,
  Email VARCHAR(200) NULL,
  MobileNo VARCHAR(20) NULL,
  TelResidence VARCHAR(20) NULL,
  TelOffice VARCHAR(20) NULL,
  PresentOccupation VARCHAR(200) NULL,
  Designation VARCHAR(200) NULL,
  ResidentialAddress VARCHAR(500) NULL,
  OfficialAddress VARCHAR(500) NULL,
  AcademicAchievements VARCHAR(1000) NULL,
  OtherAchievements VARCHAR(1000) NULL,
  ProfileImage VARCHAR(500) NULL,
  Username VARCHAR(100) NULL,
  Password VARCHAR(100) NULL,
  Status VARCHAR(50) NOT NULL DEFAULT 'Pending',
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.Alumni_Event (
  Alumni_Event_ID INT AUTO_INCREMENT PRIMARY KEY,
  BranchID INT NOT NULL,
  EventYear VARCHAR(20) NULL,
  EventName VARCHAR(200) NOT NULL,
  Des VARCHAR(2000) NULL,
  `Date` DATE NULL,
  `Time` VARCHAR(20) NULL,
  Fee VARCHAR(50) NULL,
  Attachment VARCHAR(500) NULL,
  Status VARCHAR(50) NOT NULL DEFAULT 'Active',
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Batches (academic years); the active one is the current batch.
CREATE TABLE IF NOT EXISTS dbo.BatchMaster (
  BatchMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BatchNo VARCHAR(50) NOT NULL,
  IsActive INT NOT NULL DEFAULT 0,
  UpdatedBy VARCHAR(50) NULL,
  UpdatedOn DATETIME NULL,
  IPAddress VARCHAR(50) NULL
);

-- Business relations (vendors, partners ...) and their types.
CREATE TABLE IF NOT EXISTS dbo.BRTypeMaster (
  BRTypeId INT AUTO_INCREMENT PRIMARY KEY,
  BRTypeName VARCHAR(100) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.BusinessRelation (
  BRId INT AUTO_INCREMENT PRIMARY KEY,
  BRTypeId INT NOT NULL,
  BRName VARCHAR(200) NOT NULL,
  CP1Name VARCHAR(200) NULL,
  CP1No VARCHAR(20) NULL,
  CP1Email VARCHAR(200) NULL,
  CP2Name VARCHAR(200) NULL,
  CP2No VARCHAR(20) NULL,
  CP2Email VARCHAR(200) NULL,
  PanNo VARCHAR(20) NULL,
  AccountNo VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IPAddress VARCHAR(50) NULL
);

-- Career: vacancies of a branch, candidates, and the applications of candidates to vacancies.
CREATE TABLE IF NOT EXISTS dbo.Career_Vacancy (
  Vacancy_ID INT AUTO_INCREMENT PRIMARY KEY,
  BranchID INT NOT NULL,
  VacancyTitle VARCHAR(200) NOT NULL,
  VacancyDes VARCHAR(2000) NULL,
  Post VARCHAR(100) NULL,
  Subject VARCHAR(100) NULL,
  LastDate DATE NULL,
  IsActive INT NOT NULL DEFAULT 1,
  TotalVacancy VARCHAR(50) NULL,
  QualExp VARCHAR(1000) NULL,
  PayScale VARCHAR(200) NULL,
  Elegibility VARCHAR(1000) NULL,
  Age VARCHAR(50) NULL,
  TermCondition VARCHAR(2000) NULL,
  OtherInfo VARCHAR(2000) NULL,
  Attachment VARCHAR(500) NULL,
  Status VARCHAR(50) NOT NULL DEFAULT 'Active',
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A candidate's registration form (the long text fields are TEXT: as VARCHARs the row is wider than
-- InnoDB allows).
CREATE TABLE IF NOT EXISTS dbo.Career_Candidate_Reg (
  Candidate_Reg_ID INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  MobileNo VARCHAR(20) NULL,
  GenderID INT NULL,
  Email VARCHAR(200) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  BranchId INT NOT NULL DEFAULT 0,
  FName TEXT NULL,
  MName TEXT NULL,
  DOB DATE NULL,
  Nationality VARCHAR(100) NULL,
  MaritalStatus VARCHAR(50) NULL,
  SpouseName TEXT NULL,
  CorrespondenceAddress TEXT NULL,
  PermanentAddress TEXT NULL,
  SpouseAcademicQual TEXT NULL,
  SpouseProfessionalQul TEXT NULL,
  SpousePresentlyEmployed TEXT NULL,
  CandidateSignature TEXT NULL,
  CandidatePhoto TEXT NULL,
  ChildOneName TEXT NULL, ChildOneGender VARCHAR(20) NULL,
  ChildOneAge VARCHAR(20) NULL, ChildOneClass VARCHAR(50) NULL,
  ChildOneSchoolName TEXT NULL,
  ChildTwoName TEXT NULL, ChildTwoGender VARCHAR(20) NULL,
  ChildTwoAge VARCHAR(20) NULL, ChildTwoClass VARCHAR(50) NULL,
  ChildTwoSchoolName TEXT NULL,
  ChildThreeName TEXT NULL, ChildThreeGender VARCHAR(20) NULL,
  ChildThreeAge VARCHAR(20) NULL, ChildThreeClass VARCHAR(50) NULL,
  ChildThreeSchoolName TEXT NULL,
  MatricYear VARCHAR(10) NULL, MatricBoard TEXT NULL,
  MatricSubject TEXT NULL, MatricPercentMarks VARCHAR(20) NULL,
  AISSCTwelvethYear VARCHAR(10) NULL, AISSCTwelvethBoard TEXT NULL,
  AISSCTwelvethSubject TEXT NULL, AISSCTwelvethPercentMarks VARCHAR(20) NULL,
  GraduateYear VARCHAR(10) NULL, GraduateBoard TEXT NULL,
  GraduateSubject TEXT NULL, GraduatePercentMarks VARCHAR(20) NULL,
  PGYear VARCHAR(10) NULL, PGBoard TEXT NULL,
  PGSubject TEXT NULL, PGPercentMarks VARCHAR(20) NULL,
  BEDYear VARCHAR(10) NULL, BEDBoard TEXT NULL,
  BEDSubject TEXT NULL, BEDPercentMarks VARCHAR(20) NULL,
  MEDYear VARCHAR(10) NULL, MEDBoard TEXT NULL,
  MEDSubject TEXT NULL, MEDPercentMarks VARCHAR(20) NULL,
  PHDYear VARCHAR(10) NULL, PHDBoard TEXT NULL,
  PHDSubject TEXT NULL, PHDPercentMarks VARCHAR(20) NULL,
  OtherQualYear VARCHAR(10) NULL, OtherQualBoard TEXT NULL,
  OtherQualSubject TEXT NULL, OtherQualPercentMarks VARCHAR(20) NULL,
  SchoolCollegeAttended TEXT NULL, SchoolCollegeDuration VARCHAR(100) NULL,
  AchievementsSports TEXT NULL, AchievementsCoCurricular TEXT NULL,
  AchievementsOther TEXT NULL, NCCNSS TEXT NULL,
  JobFirstPost TEXT NULL, JobFirstAddress TEXT NULL,
  JobFirstDuration VARCHAR(100) NULL, JobFirstChangeReason TEXT NULL,
  JobSecondPost TEXT NULL, JobSecondAddress TEXT NULL,
  JobSecondDuration VARCHAR(100) NULL, JobSecondChangeReason TEXT NULL,
  JobThirdPost TEXT NULL, JobThirdAddress TEXT NULL,
  JobThirdDuration VARCHAR(100) NULL, JobThirdChangeReason TEXT NULL,
  JobFourthPost TEXT NULL, JobFourthAddress TEXT NULL,
  JobFourthDuration VARCHAR(100) NULL, JobFourthChangeReason TEXT NULL,
  Username VARCHAR(100) NULL,
  Status VARCHAR(50) NOT NULL DEFAULT 'Activated'
);

CREATE TABLE IF NOT EXISTS dbo.Career_Vacancy_Applied (
  Vacancy_Applied_ID INT AUTO_INCREMENT PRIMARY KEY,
  Vacancy_ID INT NOT NULL,
  Candidate_Reg_ID INT NOT NULL,
  BranchPreference1 VARCHAR(200) NULL,
  BranchPreference2 VARCHAR(200) NULL,
  BranchPreference3 VARCHAR(200) NULL,
  BranchPreference4 VARCHAR(200) NULL,
  BranchPreference5 VARCHAR(200) NULL,
  Status VARCHAR(50) NOT NULL DEFAULT 'Applied',
  SelectedForNextRound INT NOT NULL DEFAULT 0,
  AppliedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Games of a school.
CREATE TABLE IF NOT EXISTS dbo.GameMaster (
  GameId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL,
  GameName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Online (gateway) fee payments of students: dbo.OnlineTransaction (GALMEVIO-Collection.sql).

-- Online exams: dbo.ExamMaster (Common.sql), its modules, questions and the students' answers
-- (dbo.ModuleMaster, dbo.QuestionMaster, dbo.StudentAnswer: db/VALRIVEX-Exam.sql).

-- The school calendar: each day of a branch for a staff category, its status and hours.
CREATE TABLE IF NOT EXISTS dbo.SchoolCalender (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffCategoryId INT NOT NULL DEFAULT 0,
  `Date` DATE NOT NULL,
  Day_Status VARCHAR(50) NULL,
  description VARCHAR(500) NULL,
  TotalWorkingHours VARCHAR(20) NULL,
  PresentMinHours VARCHAR(20) NULL,
  halfDayMinHours VARCHAR(20) NULL,
  AbsentMinHours VARCHAR(20) NULL,
  Intime VARCHAR(20) NULL,
  Outtime VARCHAR(20) NULL,
  CreatedBy VARCHAR(50) NULL,
  CreateOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL,
  UpdateCount INT NOT NULL DEFAULT 0,
  UNIQUE KEY (BranchId, StaffCategoryId, `Date`)
);

-- Tenders of a branch, the companies registered to bid, their applications, and tender news.
CREATE TABLE IF NOT EXISTS dbo.tb_Tender (
  Tender_Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  TenderName VARCHAR(200) NOT NULL,
  TenderDes VARCHAR(2000) NULL,
  AdvNo VARCHAR(50) NULL,
  ItemNo VARCHAR(50) NULL,
  ItemPrice VARCHAR(50) NULL,
  OtherInfo VARCHAR(1000) NULL,
  Attachment VARCHAR(500) NULL,
  Status VARCHAR(50) NOT NULL DEFAULT 'Open',
  LastDate DATE NULL,
  CreateOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.tb_Company_Reg (
  Company_Reg_Id INT AUTO_INCREMENT PRIMARY KEY,
  Company_Name VARCHAR(200) NOT NULL,
  Company_Type VARCHAR(100) NULL,
  Owner_Name VARCHAR(200) NULL,
  GST VARCHAR(50) NULL,
  PAN VARCHAR(20) NULL,
  TAN VARCHAR(20) NULL,
  MobilleNo VARCHAR(20) NULL,
  Email VARCHAR(200) NULL,
  Address VARCHAR(500) NULL,
  HeadOffice VARCHAR(200) NULL,
  username VARCHAR(100) NULL,
  Status VARCHAR(50) NOT NULL DEFAULT 'Active',
  BranchId INT NOT NULL DEFAULT 0,
  Password VARCHAR(200) NULL
);

CREATE TABLE IF NOT EXISTS dbo.tb_Tender_Applied (
  Tender_Applied_Id INT AUTO_INCREMENT PRIMARY KEY,
  Tender_Id INT NOT NULL,
  Company_Reg_Id INT NOT NULL,
  TenderPrice VARCHAR(50) NULL,
  EstCompleteTime VARCHAR(100) NULL,
  Status VARCHAR(50) NOT NULL DEFAULT 'Applied',
  AppliedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.Tender_News (
  Tender_News_ID INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  CategoryCode INT NOT NULL DEFAULT 0,
  Title VARCHAR(200) NOT NULL,
  Des VARCHAR(2000) NULL,
  `Date` DATE NULL,
  Status VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- WhatsApp: messages received from the site's pages, bulk messages sent to parents, templates.
CREATE TABLE IF NOT EXISTS dbo.WhatsappMessage (
  WhatsappId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  MessageFromPage VARCHAR(200) NULL,
  FromMobile VARCHAR(20) NULL,
  Message VARCHAR(4000) NOT NULL,
  Status VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.WhatsappMessageBulk (
  WhatsappId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  AdminMobile VARCHAR(20) NULL,
  ParentsMobile VARCHAR(20) NULL,
  StudentName VARCHAR(200) NULL,
  ClassId INT NOT NULL DEFAULT 0,
  Message VARCHAR(4000) NOT NULL,
  Attachment VARCHAR(500) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.WhatsappMessageTemplate (
  WhatsappId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Message VARCHAR(4000) NOT NULL,
  Status VARCHAR(50) NOT NULL DEFAULT 'Active',
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A date given as yyyy-MM-dd or dd-MM-yyyy (NULL when empty).
CREATE OR REPLACE FUNCTION dbo.OtherDate(s VARCHAR(30)) RETURNS DATE
  RETURN CASE WHEN IFNULL(TRIM(s), '') = '' THEN NULL
              WHEN TRIM(s) REGEXP '^[0-9]{4}-' THEN STR_TO_DATE(LEFT(TRIM(s), 10), '%Y-%m-%d')
              ELSE STR_TO_DATE(LEFT(TRIM(s), 10), '%d-%m-%Y') END;

DELIMITER //

-- ===================================================== Alumni
-- The alumni registrations of BranchId, only those of Status when it is given.
CREATE OR REPLACE PROCEDURE dbo.GetAlumniRegistration(IN Status VARCHAR(50), IN BranchId VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.Alumni_Reg_ID, a.BranchID, a.AdmNo, a.PassoutYear, a.PassoutClass, a.PassoutSection, a.Name, a.FName, a.MName,
         IFNULL(a.GenderID, 0) AS GenderID,
         COALESCE(g.Gender, CASE a.GenderID WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' END) AS GenderName,
         DATE_FORMAT(a.DOB, '%d-%m-%Y') AS DOB, a.Email, a.MobileNo, a.TelResidence, a.TelOffice, a.PresentOccupation,
         a.Designation, a.ResidentialAddress, a.OfficialAddress, a.AcademicAchievements, a.OtherAchievements,
         a.ProfileImage, a.Username, a.Password, a.Status
    FROM dbo.Alumni_Registration a LEFT JOIN dbo.GenderMaster g ON g.GenderId = a.GenderID
   WHERE a.BranchID = BranchId AND (IFNULL(Status, '') = '' OR a.Status = Status)
   ORDER BY a.Alumni_Reg_ID;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Sets the status (Approved, Rejected ...) of one registration; Rcode 0 for an unknown id or an
-- empty status.
CREATE OR REPLACE PROCEDURE dbo.UpdateAlumniRegistrationStatus(IN Status VARCHAR(50), IN Alumni_Reg_ID VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(Status), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Status is required';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.Alumni_Registration a WHERE a.Alumni_Reg_ID = Alumni_Reg_ID) THEN
    SET Rcode = 0, Rmessage = 'Registration not found';
  ELSE
    UPDATE dbo.Alumni_Registration a SET a.Status = Status WHERE a.Alumni_Reg_ID = Alumni_Reg_ID;
    SET Rcode = 1, Rmessage = 'Status updated successfully';
  END IF;
END //

-- Action: GET lists the events of BranchId; SAVE adds one (EventName required); UPDATE changes
-- EventId; STATUS sets its Status. Every action returns the branch's events afterwards.
CREATE OR REPLACE PROCEDURE dbo.SP_GetUpdateSaveAlumniEvent(IN Action VARCHAR(20), IN BranchId INT, IN EventId INT,
  IN EventYear VARCHAR(20), IN EventName VARCHAR(200), IN Des VARCHAR(2000), IN `Date` VARCHAR(20), IN `Time` VARCHAR(20),
  IN Fee VARCHAR(50), IN Attachment VARCHAR(500), IN Status VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFound INT DEFAULT (SELECT COUNT(*) FROM dbo.Alumni_Event e WHERE e.Alumni_Event_ID = EventId AND e.BranchID = BranchId);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(EventName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Event name is required';
    ELSE
      INSERT INTO dbo.Alumni_Event (BranchID, EventYear, EventName, Des, `Date`, `Time`, Fee, Attachment)
      VALUES (BranchId, EventYear, EventName, Des, dbo.OtherDate(`Date`), `Time`, Fee, Attachment);
      SET Rmessage = 'Event saved successfully';
    END IF;
  ELSEIF Action IN ('UPDATE', 'STATUS') AND vFound = 0 THEN
    SET Rcode = 0, Rmessage = 'Event not found';
  ELSEIF Action = 'UPDATE' THEN
    IF IFNULL(TRIM(EventName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Event name is required';
    ELSE
      UPDATE dbo.Alumni_Event e SET e.EventYear = EventYear, e.EventName = EventName, e.Des = Des,
             e.`Date` = dbo.OtherDate(`Date`), e.`Time` = `Time`, e.Fee = Fee, e.Attachment = Attachment
       WHERE e.Alumni_Event_ID = EventId;
      SET Rmessage = 'Event updated successfully';
    END IF;
  ELSEIF Action = 'STATUS' THEN
    UPDATE dbo.Alumni_Event e SET e.Status = Status WHERE e.Alumni_Event_ID = EventId;
    SET Rmessage = 'Status updated successfully';
  END IF;
  SELECT e.Alumni_Event_ID, e.BranchID, e.EventYear, b.BranchName, e.EventName, e.Des, e.`Date`, e.`Time`, e.Fee,
         e.Attachment, e.Status
    FROM dbo.Alumni_Event e JOIN dbo.BranchMaster b ON b.BranchId = e.BranchID
   WHERE e.BranchID = BranchId ORDER BY e.Alumni_Event_ID;
END //

-- ===================================================== Batches
-- All batches, or only BatchMasterId when it is given.
CREATE OR REPLACE PROCEDURE dbo.SP_GETBatchList(IN BatchMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT b.BatchMasterId, b.BatchNo, b.IsActive FROM dbo.BatchMaster b
   WHERE IFNULL(BatchMasterId, 0) = 0 OR b.BatchMasterId = BatchMasterId ORDER BY b.BatchNo;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Makes BatchMasterId the current (only active) batch; Rcode 0 for an unknown batch.
CREATE OR REPLACE PROCEDURE dbo.SP_CHANGEBatch(IN BatchMasterId INT, IN IPAddress VARCHAR(50), IN InsertedUserID VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.BatchMaster b WHERE b.BatchMasterId = BatchMasterId) THEN
    SET Rcode = 0, Rmessage = 'Batch not found';
  ELSE
    UPDATE dbo.BatchMaster b SET b.IsActive = IF(b.BatchMasterId = BatchMasterId, 1, 0),
           b.UpdatedBy = InsertedUserID, b.UpdatedOn = NOW(), b.IPAddress = IPAddress;
    SET Rcode = 1, Rmessage = 'Batch changed successfully';
  END IF;
END //

-- Moves the students of StudentIdList (comma-separated ids) to class ToClass of their branch,
-- into its section of the same name (0 when it has none). Rcode 0 when the class is unknown or
-- no student of its branch is in the list.
CREATE OR REPLACE PROCEDURE dbo.SP_MoveStudentClasswise(IN StudentIdList VARCHAR(4000), IN ToClass INT, IN IPAddress VARCHAR(50),
  IN InsertedUserID VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranch INT DEFAULT (SELECT c.BranchId FROM dbo.ClassMaster c WHERE c.ClassId = ToClass);
  IF vBranch IS NULL THEN
    SET Rcode = 0, Rmessage = 'Class not found';
  ELSE
    UPDATE dbo.StudentMaster s
       SET s.SectionId = IFNULL((SELECT MIN(n.SectionId) FROM dbo.SectionMaster o JOIN dbo.SectionMaster n
                                   ON n.ClassId = ToClass AND n.SectionName = o.SectionName WHERE o.SectionId = s.SectionId), 0),
           s.ClassId = ToClass, s.IPAddress = IPAddress, s.UpdatedOn = NOW()
     WHERE s.BranchId = vBranch AND FIND_IN_SET(s.StudentMasterId, REPLACE(IFNULL(StudentIdList, ''), ' ', '')) > 0;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'No student of the class''s branch in the list';
    ELSE
      SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' student(s) moved successfully');
    END IF;
  END IF;
END //

-- ===================================================== Business relations
-- Adds (BRId 0) or updates a business relation; BRId comes back. Rcode 0 when the name is
-- empty, the type unknown, the name already taken, or BRId unknown.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateBusinessRelation(INOUT BRId INT, IN BRType INT, IN BRName VARCHAR(200),
  IN CP1Name VARCHAR(200), IN CP1No VARCHAR(20), IN CP1Email VARCHAR(200), IN CP2Name VARCHAR(200), IN CP2No VARCHAR(20),
  IN CP2Email VARCHAR(200), IN PanNo VARCHAR(20), IN AccountNo VARCHAR(50), IN InsertedUserID INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(BRId, 0);
  IF IFNULL(TRIM(BRName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Name is required';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.BRTypeMaster t WHERE t.BRTypeId = BRType) THEN
    SET Rcode = 0, Rmessage = 'Business relation type not found';
  ELSEIF EXISTS (SELECT 1 FROM dbo.BusinessRelation r WHERE r.BRName = TRIM(BRName) AND r.BRId <> vId AND r.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Business relation already exists';
  ELSEIF vId > 0 AND NOT EXISTS (SELECT 1 FROM dbo.BusinessRelation r WHERE r.BRId = vId) THEN
    SET Rcode = 0, Rmessage = 'Business relation not found';
  ELSEIF vId = 0 THEN
    INSERT INTO dbo.BusinessRelation (BRTypeId, BRName, CP1Name, CP1No, CP1Email, CP2Name, CP2No, CP2Email, PanNo, AccountNo, CreatedBy, IPAddress)
    VALUES (BRType, TRIM(BRName), CP1Name, CP1No, CP1Email, CP2Name, CP2No, CP2Email, PanNo, AccountNo, InsertedUserID, IPAddress);
    SET BRId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Business relation saved successfully';
  ELSE
    UPDATE dbo.BusinessRelation r SET r.BRTypeId = BRType, r.BRName = TRIM(BRName), r.CP1Name = CP1Name, r.CP1No = CP1No,
           r.CP1Email = CP1Email, r.CP2Name = CP2Name, r.CP2No = CP2No, r.CP2Email = CP2Email, r.PanNo = PanNo,
           r.AccountNo = AccountNo, r.UpdatedBy = InsertedUserID, r.UpdatedOn = NOW(), r.IPAddress = IPAddress
     WHERE r.BRId = vId;
    SET Rcode = 1, Rmessage = 'Business relation updated successfully';
  END IF;
END //

-- Action: GET (and any other value, e.g. the drop-down's) lists the active relations, or only
-- BRId when given; DELETE deactivates BRId (Rcode 0 when unknown) and lists the rest.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelBRList(IN Action VARCHAR(20), IN BRId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'DELETE' THEN
    UPDATE dbo.BusinessRelation r SET r.IsActive = 0 WHERE r.BRId = BRId AND r.IsActive = 1;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Business relation not found';
    ELSE
      SET Rmessage = 'Business relation deleted successfully';
    END IF;
  END IF;
  SELECT r.BRId, r.BRName, t.BRTypeName, r.BRTypeId, r.CP1Name, r.CP1No, r.CP1Email, r.CP2Name, r.CP2No, r.CP2Email,
         r.PanNo, r.AccountNo, r.IsActive
    FROM dbo.BusinessRelation r LEFT JOIN dbo.BRTypeMaster t ON t.BRTypeId = r.BRTypeId
   WHERE r.IsActive = 1 AND (Action = 'DELETE' OR IFNULL(BRId, 0) = 0 OR r.BRId = BRId)
   ORDER BY r.BRName;
END //

-- The business relation types, or only BRTypeId when given.
CREATE OR REPLACE PROCEDURE dbo.SP_GETBRTypeList(IN BRTypeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.BRTypeId, t.BRTypeName, t.IsActive FROM dbo.BRTypeMaster t
   WHERE IFNULL(BRTypeId, 0) = 0 OR t.BRTypeId = BRTypeId ORDER BY t.BRTypeName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================================================== Career
-- Applications with their candidate and vacancy; each filter narrows when given (> 0):
-- SelectedForNextRound 1 keeps only those selected for the next round.
CREATE OR REPLACE PROCEDURE dbo.GetCareer_Vacancy_AppliedwithCandidate(IN SelectedForNextRound INT, IN Candidate_Reg_ID INT,
  IN Vacancy_ID INT, IN BranchID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.Vacancy_Applied_ID, v.BranchID, a.Vacancy_ID, a.BranchPreference1, a.BranchPreference2, a.BranchPreference3,
         a.BranchPreference4, a.BranchPreference5, a.Status, a.Candidate_Reg_ID, c.Name, c.MobileNo,
         CASE c.GenderID WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' END AS GenderName,
         v.VacancyTitle, v.VacancyDes, v.Post, v.Subject, DATE_FORMAT(v.LastDate, '%d-%m-%Y') AS LastDate
    FROM dbo.Career_Vacancy_Applied a
    JOIN dbo.Career_Vacancy v ON v.Vacancy_ID = a.Vacancy_ID
    JOIN dbo.Career_Candidate_Reg c ON c.Candidate_Reg_ID = a.Candidate_Reg_ID
   WHERE (IFNULL(SelectedForNextRound, 0) = 0 OR a.SelectedForNextRound = SelectedForNextRound)
     AND (IFNULL(Candidate_Reg_ID, 0) = 0 OR a.Candidate_Reg_ID = Candidate_Reg_ID)
     AND (IFNULL(Vacancy_ID, 0) = 0 OR a.Vacancy_ID = Vacancy_ID)
     AND (IFNULL(BranchID, 0) = 0 OR v.BranchID = BranchID)
   ORDER BY a.Vacancy_Applied_ID;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================================================== Games
-- The active games of SchoolId; with Adm (an admission number) only the games that student plays.
CREATE OR REPLACE PROCEDURE dbo.GetGameNameAndId(IN SchoolId INT, IN Adm VARCHAR(50), OUT Rcode INT, OUT RMessage VARCHAR(500))
BEGIN
  SELECT g.GameId, g.GameName FROM dbo.GameMaster g
   WHERE g.SchoolId = SchoolId AND g.IsActive = 1
     AND (IFNULL(TRIM(Adm), '') = '' OR EXISTS (SELECT 1 FROM dbo.StudentGame sg JOIN dbo.StudentMaster s ON s.StudentMasterId = sg.StudentId
                                                 WHERE sg.GameId = g.GameId AND sg.IsActive = 1 AND s.AdmissionNumber = TRIM(Adm)))
   ORDER BY g.GameName;
  SET Rcode = 1, RMessage = 'Success';
END //

-- The students of BranchId (class / section / game when given) who play a game, for their
-- certificates. Rcode 0 when there is none.
CREATE OR REPLACE PROCEDURE dbo.GetStudentGameCertificate(IN BranchId INT, IN ClassId INT, IN GameId INT, IN SectionId INT,
  OUT Rcode INT, OUT RMessage VARCHAR(500))
BEGIN
  SELECT s.StudentName, s.SRNNo, s.AadharNumber, s.FatherName, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, s.MotherName,
         s.AdmissionNumber, DATE_FORMAT(s.AdmissionDate, '%d-%m-%Y') AS AdmissionDate, b.BranchName, s.AddressLine1,
         c.ClassName AS ClassMasterName, sg.GameName
    FROM dbo.StudentGame sg
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sg.StudentId
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
   WHERE sg.IsActive = 1 AND s.IsActive = 1 AND s.BranchId = BranchId
     AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND (IFNULL(GameId, 0) = 0 OR sg.GameId = GameId)
   ORDER BY s.StudentName, sg.GameName;
  IF FOUND_ROWS() = 0 THEN
    SET Rcode = 0, RMessage = 'No student found';
  ELSE
    SET Rcode = 1, RMessage = 'Success';
  END IF;
END //

-- Assigns games to students (lstStudentGameList: [{IndexNo, StudentId, GameId}]); a student's
-- active game is not assigned twice. Rcode 0 when no row names a known student and game.
CREATE OR REPLACE PROCEDURE dbo.sp_StudentGameAssignment(IN lstStudentGameList LONGTEXT, IN CreatedBy VARCHAR(50), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT RMessage VARCHAR(500))
BEGIN
  DECLARE vValid INT;
  SELECT COUNT(*) INTO vValid
    FROM JSON_TABLE(IFNULL(lstStudentGameList, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', GameId INT PATH '$.GameId')) j
    JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId
    JOIN dbo.GameMaster g ON g.GameId = j.GameId AND g.IsActive = 1;
  IF vValid = 0 THEN
    SET Rcode = 0, RMessage = 'No student or game found';
  ELSE
    INSERT INTO dbo.StudentGame (BranchId, StudentId, GameName, GameId, CreatedBy, IpAddress)
    SELECT DISTINCT s.BranchId, s.StudentMasterId, g.GameName, g.GameId, CreatedBy, IpAddress
      FROM JSON_TABLE(lstStudentGameList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', GameId INT PATH '$.GameId')) j
      JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId
      JOIN dbo.GameMaster g ON g.GameId = j.GameId AND g.IsActive = 1
     WHERE NOT EXISTS (SELECT 1 FROM dbo.StudentGame x WHERE x.StudentId = s.StudentMasterId AND x.GameId = g.GameId AND x.IsActive = 1);
    SET Rcode = 1, RMessage = 'Game assigned successfully';
  END IF;
END //

-- Action: SAVE adds game Game to SchoolId, UPDATE renames GameId, DELETE deactivates it, GET
-- lists the games of SchoolId. Rcode 0 for an empty or already used name, or an unknown GameId.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGame(IN Action VARCHAR(20), IN SchoolId INT, IN Game VARCHAR(200), IN CreatedBy INT,
  IN IpAddress VARCHAR(50), IN GameId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(GameId, 0);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(Game), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Game name is required';
  ELSEIF Action IN ('UPDATE', 'DELETE') AND NOT EXISTS (SELECT 1 FROM dbo.GameMaster g WHERE g.GameId = vId AND g.SchoolId = SchoolId) THEN
    SET Rcode = 0, Rmessage = 'Game not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM dbo.GameMaster g WHERE g.SchoolId = SchoolId AND g.GameName = TRIM(Game)
                                                    AND g.IsActive = 1 AND g.GameId <> vId) THEN
    SET Rcode = 0, Rmessage = 'Game already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.GameMaster (SchoolId, GameName, CreatedBy, IpAddress) VALUES (SchoolId, TRIM(Game), CreatedBy, IpAddress);
    SET Rmessage = 'Game saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.GameMaster g SET g.GameName = TRIM(Game), g.IpAddress = IpAddress WHERE g.GameId = vId;
    UPDATE dbo.StudentGame sg SET sg.GameName = TRIM(Game) WHERE sg.GameId = vId;
    SET Rmessage = 'Game updated successfully';
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.GameMaster g SET g.IsActive = 0 WHERE g.GameId = vId;
    SET Rmessage = 'Game deleted successfully';
  ELSEIF Action = 'GET' THEN
    SELECT g.GameId, g.GameName, g.IsActive FROM dbo.GameMaster g WHERE g.SchoolId = SchoolId AND g.IsActive = 1 ORDER BY g.GameName;
  END IF;
END //

-- ===================================================== Online transactions
-- The online payments of the students of BranchId, of FromDate..ToDate (yyyy-MM-dd) when given.
CREATE OR REPLACE PROCEDURE dbo.GetOnlinetransactionReport(IN BranchId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.StudentId, s.StudentName, s.FatherName, t.RecieptNo, t.ChalanNo, t.order_status, t.response_code, s.BranchId,
         t.billing_name, DATE_FORMAT(t.CreatedOn, '%d-%m-%Y %H:%i') AS RequestSentdate, t.tracking_id, t.mer_amount,
         t.Amount, t.bank_ref_no, t.trans_date AS Trans_date, s.MobileNo1, t.payment_mode, t.card_name, t.status_message,
         s.AdmissionNumber, c.ClassName AS ClassMasterName, se.SectionName
    FROM dbo.OnlineTransaction t
    JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
   WHERE s.BranchId = BranchId
     AND (dbo.OtherDate(FromDate) IS NULL OR DATE(t.CreatedOn) >= dbo.OtherDate(FromDate))
     AND (dbo.OtherDate(ToDate) IS NULL OR DATE(t.CreatedOn) <= dbo.OtherDate(ToDate))
   ORDER BY t.CreatedOn, t.Id;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================================================== Periods
-- The periods of BranchId: only the active ones when IsActive is 1, else all.
CREATE OR REPLACE PROCEDURE dbo.spGetPeriod(IN BranchId INT, IN IsActive INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT p.PeriodId, p.PeriodName FROM dbo.PeriodMaster p
   WHERE p.BranchId = BranchId AND (IFNULL(IsActive, 0) <> 1 OR p.IsActive = 1) ORDER BY p.PeriodId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Adds (PeriodMasterId 0) or updates a period of BranchId. Rcode 0 for an empty name, a name the
-- branch already has, or an unknown PeriodMasterId.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdatePeriodMaster(IN PeriodMasterId INT, IN BranchId INT, IN PeriodMasterName VARCHAR(100),
  IN StartTime VARCHAR(20), IN EndTime VARCHAR(20), IN InsertedUserID INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(PeriodMasterId, 0);
  IF IFNULL(TRIM(PeriodMasterName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Period name is required';
  ELSEIF vId > 0 AND NOT EXISTS (SELECT 1 FROM dbo.PeriodMaster p WHERE p.PeriodId = vId AND p.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Period not found';
  ELSEIF EXISTS (SELECT 1 FROM dbo.PeriodMaster p WHERE p.BranchId = BranchId AND p.PeriodName = TRIM(PeriodMasterName) AND p.PeriodId <> vId) THEN
    SET Rcode = 0, Rmessage = 'Period already exists';
  ELSEIF vId = 0 THEN
    INSERT INTO dbo.PeriodMaster (BranchId, PeriodName, FromTime, ToTime, CreatedBy, IPAddress)
    VALUES (BranchId, TRIM(PeriodMasterName), StartTime, EndTime, InsertedUserID, IPAddress);
    SET Rcode = 1, Rmessage = 'Period saved successfully';
  ELSE
    UPDATE dbo.PeriodMaster p SET p.PeriodName = TRIM(PeriodMasterName), p.FromTime = StartTime, p.ToTime = EndTime, p.IPAddress = IPAddress
     WHERE p.PeriodId = vId;
    SET Rcode = 1, Rmessage = 'Period updated successfully';
  END IF;
END //

-- Action: GET lists the periods of BranchId (or only PeriodMasterId); DELETE removes
-- PeriodMasterId unless a time table uses it (Rcode 0 then, or when it is unknown) and lists the rest.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelPeriodMasterList(IN Action VARCHAR(20), IN PeriodMasterId INT, IN BranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'DELETE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.PeriodMaster p WHERE p.PeriodId = PeriodMasterId AND p.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Period not found';
    ELSEIF EXISTS (SELECT 1 FROM dbo.TeacherTimeTable t WHERE t.PeriodId = PeriodMasterId AND t.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Period is used in the time table';
    ELSE
      DELETE p FROM dbo.PeriodMaster p WHERE p.PeriodId = PeriodMasterId;
      SET Rmessage = 'Period deleted successfully';
    END IF;
  END IF;
  SELECT p.PeriodId, p.PeriodName, p.FromTime AS StartTime, p.ToTime AS EndTime, p.BranchId, b.BranchName, p.IsActive,
         IFNULL(b.SchoolId, 0) AS SchoolId, sc.SchoolName
    FROM dbo.PeriodMaster p JOIN dbo.BranchMaster b ON b.BranchId = p.BranchId
    LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = b.SchoolId
   WHERE p.BranchId = BranchId AND (Action = 'DELETE' OR IFNULL(PeriodMasterId, 0) = 0 OR p.PeriodId = PeriodMasterId)
   ORDER BY p.PeriodId;
END //

-- ===================================================== Online-exam questions
-- Adds (QuestionID 0) or updates an objective question of ModuleID. Rcode 0 for an empty
-- question, an unknown module or question, or a module whose exam is finalized.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateQuestion(IN ModuleID INT, IN QuestionID VARCHAR(20), IN Question VARCHAR(4000),
  IN AnswerOption1 VARCHAR(1000), IN AnswerOption2 VARCHAR(1000), IN AnswerOption3 VARCHAR(1000), IN AnswerOption4 VARCHAR(1000),
  IN CorrectOption VARCHAR(50), IN QuestionImage VARCHAR(500), IN InsertedUserID VARCHAR(50), IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(QuestionID, 0);
  DECLARE vFinal INT DEFAULT (SELECT IF(e.ExamStatus = 'Finalized', 1, 0) FROM dbo.ModuleMaster m JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId WHERE m.ModuleId = ModuleID);
  IF IFNULL(TRIM(Question), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Question is required';
  ELSEIF vFinal IS NULL THEN
    SET Rcode = 0, Rmessage = 'Module not found';
  ELSEIF vFinal = 1 THEN
    SET Rcode = 0, Rmessage = 'Exam is finalized';
  ELSEIF vId > 0 AND NOT EXISTS (SELECT 1 FROM dbo.QuestionMaster q WHERE q.QuestionID = vId AND q.ModuleID = ModuleID AND q.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Question not found';
  ELSEIF vId = 0 THEN
    INSERT INTO dbo.QuestionMaster (ModuleID, Question, AnswerOption1, AnswerOption2, AnswerOption3, AnswerOption4, CorrectOption,
                                    QuestionImage, InsertedUserID, IPAddress)
    VALUES (ModuleID, Question, AnswerOption1, AnswerOption2, AnswerOption3, AnswerOption4, CorrectOption, QuestionImage, NULLIF(InsertedUserID, ''), IPAddress);
    SET Rcode = 1, Rmessage = 'Question saved successfully';
  ELSE
    UPDATE dbo.QuestionMaster q SET q.Question = Question, q.AnswerOption1 = AnswerOption1, q.AnswerOption2 = AnswerOption2,
           q.AnswerOption3 = AnswerOption3, q.AnswerOption4 = AnswerOption4, q.CorrectOption = CorrectOption,
           q.QuestionImage = IFNULL(QuestionImage, q.QuestionImage), q.IPAddress = IPAddress
     WHERE q.QuestionID = vId;
    SET Rcode = 1, Rmessage = 'Question updated successfully';
  END IF;
END //

-- As SP_AddUpdateQuestion, for a subjective question with its marks (QuestionMark).
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateQuestionSubjective(IN ModuleID INT, IN QuestionID VARCHAR(20), IN Question VARCHAR(4000),
  IN QuestionImage VARCHAR(500), IN QuestionMark INT, IN InsertedUserID VARCHAR(50), IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(QuestionID, 0);
  DECLARE vFinal INT DEFAULT (SELECT IF(e.ExamStatus = 'Finalized', 1, 0) FROM dbo.ModuleMaster m JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId WHERE m.ModuleId = ModuleID);
  IF IFNULL(TRIM(Question), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Question is required';
  ELSEIF vFinal IS NULL THEN
    SET Rcode = 0, Rmessage = 'Module not found';
  ELSEIF vFinal = 1 THEN
    SET Rcode = 0, Rmessage = 'Exam is finalized';
  ELSEIF vId > 0 AND NOT EXISTS (SELECT 1 FROM dbo.QuestionMaster q WHERE q.QuestionID = vId AND q.ModuleID = ModuleID AND q.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Question not found';
  ELSEIF vId = 0 THEN
    INSERT INTO dbo.QuestionMaster (ModuleID, Question, QuestionImage, QuestionMarks, InsertedUserID, IPAddress)
    VALUES (ModuleID, Question, QuestionImage, IFNULL(QuestionMark, 0), NULLIF(InsertedUserID, ''), IPAddress);
    SET Rcode = 1, Rmessage = 'Question saved successfully';
  ELSE
    UPDATE dbo.QuestionMaster q SET q.Question = Question, q.QuestionImage = IFNULL(QuestionImage, q.QuestionImage),
           q.QuestionMarks = IFNULL(QuestionMark, 0), q.IPAddress = IPAddress
     WHERE q.QuestionID = vId;
    SET Rcode = 1, Rmessage = 'Question updated successfully';
  END IF;
END //

-- Action: GET lists the active questions (or only QuestionID); DELETE removes QuestionID (Rcode 0
-- when unknown or its exam is finalized) and lists the rest of its module.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelQuestionList(IN Action VARCHAR(20), IN QuestionID INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vModule INT DEFAULT (SELECT q.ModuleID FROM dbo.QuestionMaster q WHERE q.QuestionID = QuestionID AND q.IsActive = 1);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'DELETE' THEN
    IF vModule IS NULL THEN
      SET Rcode = 0, Rmessage = 'Question not found';
    ELSEIF EXISTS (SELECT 1 FROM dbo.ModuleMaster m JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId WHERE m.ModuleId = vModule AND e.ExamStatus = 'Finalized') THEN
      SET Rcode = 0, Rmessage = 'Exam is finalized';
    ELSE
      UPDATE dbo.QuestionMaster q SET q.IsActive = 0 WHERE q.QuestionID = QuestionID;
      SET Rmessage = 'Question deleted successfully';
    END IF;
  END IF;
  SELECT q.QuestionID, q.ModuleID, e.ExamName, m.ModuleTitle, q.Question, q.AnswerOption1, q.AnswerOption2, q.AnswerOption3,
         q.AnswerOption4, q.CorrectOption
    FROM dbo.QuestionMaster q JOIN dbo.ModuleMaster m ON m.ModuleId = q.ModuleID JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
   WHERE q.IsActive = 1 AND (IF(Action = 'DELETE', q.ModuleID = vModule, IFNULL(QuestionID, 0) = 0 OR q.QuestionID = QuestionID))
   ORDER BY q.QuestionID;
END //

-- Removes the questions of selectedid (comma-separated ids) whose exam is not finalized and lists
-- the rest of their modules. Rcode 0 when none was removed.
CREATE OR REPLACE PROCEDURE dbo.SP_DeleteSelectedQuestionList(IN selectedid VARCHAR(4000), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vList VARCHAR(4000) DEFAULT REPLACE(IFNULL(selectedid, ''), ' ', '');
  CREATE OR REPLACE TEMPORARY TABLE SelectedModule AS
    SELECT DISTINCT q.ModuleID FROM dbo.QuestionMaster q WHERE FIND_IN_SET(q.QuestionID, vList) > 0;
  UPDATE dbo.QuestionMaster q JOIN dbo.ModuleMaster m ON m.ModuleId = q.ModuleID JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
     SET q.IsActive = 0
   WHERE FIND_IN_SET(q.QuestionID, vList) > 0 AND q.IsActive = 1 AND e.ExamStatus <> 'Finalized';
  IF ROW_COUNT() = 0 THEN
    SET Rcode = 0, Rmessage = 'No question deleted';
  ELSE
    SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' question(s) deleted successfully');
  END IF;
  SELECT q.QuestionID, q.ModuleID, e.ExamName, m.ModuleTitle, q.Question, q.AnswerOption1, q.AnswerOption2, q.AnswerOption3,
         q.AnswerOption4, q.CorrectOption
    FROM dbo.QuestionMaster q JOIN SelectedModule sm ON sm.ModuleID = q.ModuleID
    JOIN dbo.ModuleMaster m ON m.ModuleId = q.ModuleID JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
   WHERE q.IsActive = 1 ORDER BY q.QuestionID;
  DROP TEMPORARY TABLE SelectedModule;
END //

-- Action: GET lists the active modules of ExamId (or only ModuleId); DELETE removes ModuleId and
-- its questions (Rcode 0 when unknown or its exam is finalized) and lists the rest of its exam.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelModuleList(IN Action VARCHAR(20), IN ModuleId INT, IN ExamId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vExam INT DEFAULT (SELECT m.ExamId FROM dbo.ModuleMaster m WHERE m.ModuleId = ModuleId AND m.IsActive = 1);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'DELETE' THEN
    IF vExam IS NULL THEN
      SET Rcode = 0, Rmessage = 'Module not found';
    ELSEIF EXISTS (SELECT 1 FROM dbo.ExamMaster e WHERE e.ExamId = vExam AND e.ExamStatus = 'Finalized') THEN
      SET Rcode = 0, Rmessage = 'Exam is finalized';
    ELSE
      UPDATE dbo.ModuleMaster m SET m.IsActive = 0 WHERE m.ModuleId = ModuleId;
      UPDATE dbo.QuestionMaster q SET q.IsActive = 0 WHERE q.ModuleID = ModuleId;
      SET Rmessage = 'Module deleted successfully';
    END IF;
  END IF;
  SELECT m.ModuleId AS ModuleID, m.ModuleTitle, IF(m.ModuleType = 2, 'Subjective', 'Objective') AS ModuleType
    FROM dbo.ModuleMaster m
   WHERE m.IsActive = 1 AND (IF(Action = 'DELETE', m.ExamId = vExam,
                               (IFNULL(ExamId, 0) = 0 OR m.ExamId = ExamId) AND (IFNULL(ModuleId, 0) = 0 OR m.ModuleId = ModuleId)))
   ORDER BY m.ModuleId;
END //

-- The active questions of ModuleId with their exam and branch.
CREATE OR REPLACE PROCEDURE dbo.SP_GETQuestionListModuleWise(IN ModuleId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.BranchId, b.BranchName, e.ExamId, q.ModuleID, e.ExamName, m.ModuleTitle, q.Question, q.QuestionID, q.AnswerOption1,
         q.AnswerOption2, q.AnswerOption3, q.AnswerOption4, q.CorrectOption, q.QuestionImage, q.QuestionMarks
    FROM dbo.QuestionMaster q JOIN dbo.ModuleMaster m ON m.ModuleId = q.ModuleID JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
    JOIN dbo.BranchMaster b ON b.BranchId = e.BranchId
   WHERE q.ModuleID = ModuleId AND q.IsActive = 1 ORDER BY q.QuestionID;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The active questions of ModuleId.
CREATE OR REPLACE PROCEDURE dbo.SP_GetQuestionList(IN ModuleId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT q.ModuleID, q.Question, q.QuestionID, q.AnswerOption1, q.AnswerOption2, q.AnswerOption3, q.AnswerOption4, q.CorrectOption,
         q.QuestionImage, q.QuestionMarks
    FROM dbo.QuestionMaster q WHERE q.ModuleID = ModuleId AND q.IsActive = 1 ORDER BY q.QuestionID;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Finalizes (ExamStatus 1 / Finalize) or reopens (any other value) ExamId, with the reason and
-- the user. Rcode 0 for an unknown exam, or one already in that state.
CREATE OR REPLACE PROCEDURE dbo.SP_Finalizeunfinalizeexam(IN ExamId INT, IN ExamStatus VARCHAR(20), IN Reason VARCHAR(500), IN UserId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vStatus INT DEFAULT IF(ExamStatus IN ('1', 'Finalize', 'Finalized', 'Final'), 1, 0);
  DECLARE vNow INT DEFAULT (SELECT IF(e.ExamStatus = 'Finalized', 1, 0) FROM dbo.ExamMaster e WHERE e.ExamId = ExamId);
  IF vNow IS NULL THEN
    SET Rcode = 0, Rmessage = 'Exam not found';
  ELSEIF vNow = vStatus THEN
    SET Rcode = 0, Rmessage = IF(vStatus = 1, 'Exam is already finalized', 'Exam is not finalized');
  ELSE
    UPDATE dbo.ExamMaster e SET e.ExamStatus = IF(vStatus = 1, 'Finalized', 'Pending'), e.FinalizeReason = Reason, e.FinalizedBy = UserId, e.FinalizedOn = NOW()
     WHERE e.ExamId = ExamId;
    SET Rcode = 1, Rmessage = IF(vStatus = 1, 'Exam finalized successfully', 'Exam unfinalized successfully');
  END IF;
END //

-- Imports objective questions (lstExcel: [{Question, AnswerOption1..4, CorrectOption}]) into
-- module moduleid of exam examid; rows without a question are skipped. Rcode 0 when the module
-- is not of the exam, the exam is finalized, or no row has a question.
CREATE OR REPLACE PROCEDURE dbo.sp_ImportQuestionare(IN lstExcel LONGTEXT, IN examid VARCHAR(20), IN moduleid VARCHAR(20),
  IN InsertedUserID VARCHAR(50), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFinal INT DEFAULT (SELECT IF(e.ExamStatus = 'Finalized', 1, 0) FROM dbo.ModuleMaster m JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
                               WHERE m.ModuleId = moduleid AND m.ExamId = examid AND m.IsActive = 1);
  IF vFinal IS NULL THEN
    SET Rcode = 0, Rmessage = 'Module not found in the exam';
  ELSEIF vFinal = 1 THEN
    SET Rcode = 0, Rmessage = 'Exam is finalized';
  ELSE
    INSERT INTO dbo.QuestionMaster (ModuleID, Question, AnswerOption1, AnswerOption2, AnswerOption3, AnswerOption4, CorrectOption, InsertedUserID, IPAddress)
    SELECT moduleid, TRIM(j.Question), j.AnswerOption1, j.AnswerOption2, j.AnswerOption3, j.AnswerOption4, j.CorrectOption, NULLIF(InsertedUserID, ''), IPAddress
      FROM JSON_TABLE(IFNULL(lstExcel, '[]'), '$[*]' COLUMNS (Question VARCHAR(4000) PATH '$.Question',
             AnswerOption1 VARCHAR(1000) PATH '$.AnswerOption1', AnswerOption2 VARCHAR(1000) PATH '$.AnswerOption2',
             AnswerOption3 VARCHAR(1000) PATH '$.AnswerOption3', AnswerOption4 VARCHAR(1000) PATH '$.AnswerOption4',
             CorrectOption VARCHAR(50) PATH '$.CorrectOption')) j
     WHERE IFNULL(TRIM(j.Question), '') <> '';
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'No question to import';
    ELSE
      SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' question(s) imported successfully');
    END IF;
  END IF;
END //

-- As sp_ImportQuestionare, for subjective questions (lstExcel: [{Question, QuestionMarks}]).
CREATE OR REPLACE PROCEDURE dbo.sp_ImportQuestionareSubjective(IN lstExcel LONGTEXT, IN examid VARCHAR(20), IN moduleid VARCHAR(20),
  IN InsertedUserID VARCHAR(50), IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFinal INT DEFAULT (SELECT IF(e.ExamStatus = 'Finalized', 1, 0) FROM dbo.ModuleMaster m JOIN dbo.ExamMaster e ON e.ExamId = m.ExamId
                               WHERE m.ModuleId = moduleid AND m.ExamId = examid AND m.IsActive = 1);
  IF vFinal IS NULL THEN
    SET Rcode = 0, Rmessage = 'Module not found in the exam';
  ELSEIF vFinal = 1 THEN
    SET Rcode = 0, Rmessage = 'Exam is finalized';
  ELSE
    INSERT INTO dbo.QuestionMaster (ModuleID, Question, QuestionMarks, InsertedUserID, IPAddress)
    SELECT moduleid, TRIM(j.Question), IFNULL(j.QuestionMarks, 0), NULLIF(InsertedUserID, ''), IPAddress
      FROM JSON_TABLE(IFNULL(lstExcel, '[]'), '$[*]' COLUMNS (Question VARCHAR(4000) PATH '$.Question', QuestionMarks INT PATH '$.QuestionMarks')) j
     WHERE IFNULL(TRIM(j.Question), '') <> '';
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'No question to import';
    ELSE
      SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' question(s) imported successfully');
    END IF;
  END IF;
END //

-- Clears StudentId's attempt at ModuleId (its start and submission, the current question) and the
-- answers given in it so the student can sit it again; Rcode 0 when there were no answers.
CREATE OR REPLACE PROCEDURE dbo.SP_ResetExamStudentwise(IN StudentId INT, IN ModuleId VARCHAR(20), IN InsertedUserID VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DELETE t FROM dbo.StudentModuleAttempt t WHERE t.StudentId = StudentId AND t.ModuleId = ModuleId;
  DELETE q FROM dbo.ModuleCurrentQuestion q WHERE q.StudentID = StudentId AND q.ModuleID = ModuleId;
  DELETE a FROM dbo.StudentAnswer a WHERE a.StudentId = StudentId AND a.ModuleId = ModuleId;
  IF ROW_COUNT() = 0 THEN
    SET Rcode = 0, Rmessage = 'Student has not attempted the module';
  ELSE
    SET Rcode = 1, Rmessage = 'Exam reset successfully';
  END IF;
END //

-- The active modules of the exams of BranchId, with the exam's class and subject, and a summary
-- of their questions (count and marks).
CREATE OR REPLACE PROCEDURE dbo.SP_GetExamModuleList(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.ExamId, e.ExamName, sub.SubjectName, c.ClassName, DATE_FORMAT(e.ExamStartDate, '%d-%m-%Y') AS NewExamStartDate,
         IF(e.ExamStatus = 'Finalized', 1, 0) AS ExamFinalStatus, m.ModuleId AS ModuleID, m.ModuleTitle, m.ModuleType AS ModuleTypeId,
         CONCAT((SELECT COUNT(*) FROM dbo.QuestionMaster q WHERE q.ModuleID = m.ModuleId AND q.IsActive = 1), ' Questions, ',
                (SELECT IFNULL(SUM(q.QuestionMarks), 0) FROM dbo.QuestionMaster q WHERE q.ModuleID = m.ModuleId AND q.IsActive = 1), ' Marks') AS QuestionSummery
    FROM dbo.ExamMaster e JOIN dbo.ModuleMaster m ON m.ExamId = e.ExamId AND m.IsActive = 1
    LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = e.ClassSubjectId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = cs.ClassId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
   WHERE e.BranchId = BranchId AND e.IsActive = 1
   ORDER BY e.ExamId, m.ModuleId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================================================== School calendar
-- Saves the days of tpSchoolCalender ([{Id, StaffCategoryId, Date (yyyy-MM-dd or dd-MM-yyyy),
-- Day_Status, description, TotalWorkingHours, PresentMinHours, halfDayMinHours, AbsentMinHours,
-- Intime, Outtime}]) for BranchId: a day already saved for the category is updated (UpdateCount
-- goes up). Rcode 0 when no row has a date.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateSchoolCalender(IN tpSchoolCalender LONGTEXT, IN BranchId VARCHAR(20), IN CreatedBy VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE CalendarRow AS
    SELECT IFNULL(j.StaffCategoryId, 0) AS StaffCategoryId, dbo.OtherDate(j.DayDate) AS DayDate, j.Day_Status, j.description,
           j.TotalWorkingHours, j.PresentMinHours, j.halfDayMinHours, j.AbsentMinHours, j.Intime, j.Outtime
      FROM JSON_TABLE(IFNULL(tpSchoolCalender, '[]'), '$[*]' COLUMNS (StaffCategoryId INT PATH '$.StaffCategoryId',
             DayDate VARCHAR(30) PATH '$.Date', Day_Status VARCHAR(50) PATH '$.Day_Status', description VARCHAR(500) PATH '$.description',
             TotalWorkingHours VARCHAR(20) PATH '$.TotalWorkingHours', PresentMinHours VARCHAR(20) PATH '$.PresentMinHours',
             halfDayMinHours VARCHAR(20) PATH '$.halfDayMinHours', AbsentMinHours VARCHAR(20) PATH '$.AbsentMinHours',
             Intime VARCHAR(20) PATH '$.Intime', Outtime VARCHAR(20) PATH '$.Outtime')) j;
  DELETE r FROM CalendarRow r WHERE r.DayDate IS NULL;
  IF (SELECT COUNT(*) FROM CalendarRow) = 0 THEN
    SET Rcode = 0, Rmessage = 'No day to save';
  ELSE
    INSERT INTO dbo.SchoolCalender (BranchId, StaffCategoryId, `Date`, Day_Status, description, TotalWorkingHours, PresentMinHours,
                                    halfDayMinHours, AbsentMinHours, Intime, Outtime, CreatedBy)
    SELECT BranchId, r.StaffCategoryId, r.DayDate, r.Day_Status, r.description, r.TotalWorkingHours, r.PresentMinHours,
           r.halfDayMinHours, r.AbsentMinHours, r.Intime, r.Outtime, CreatedBy
      FROM CalendarRow r
    ON DUPLICATE KEY UPDATE Day_Status = VALUES(Day_Status), description = VALUES(description),
      TotalWorkingHours = VALUES(TotalWorkingHours), PresentMinHours = VALUES(PresentMinHours),
      halfDayMinHours = VALUES(halfDayMinHours), AbsentMinHours = VALUES(AbsentMinHours), Intime = VALUES(Intime),
      Outtime = VALUES(Outtime), UpdatedOn = NOW(), UpdateCount = UpdateCount + 1;
    SET Rcode = 1, Rmessage = CONCAT((SELECT COUNT(*) FROM CalendarRow), ' day(s) saved successfully');
  END IF;
  DROP TEMPORARY TABLE CalendarRow;
END //

-- The calendar days of Branchid (of StaffCategoryId when given, of FromDate..ToDate when given).
CREATE OR REPLACE PROCEDURE dbo.GetSchoolCalander(IN Branchid INT, IN StaffCategoryId INT, IN FromDate VARCHAR(20), IN ToDate VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT k.StaffCategoryId, sc.StaffCategory, k.BranchId, DAYNAME(k.`Date`) AS WeekDayName, DATE_FORMAT(k.`Date`, '%d-%m-%Y') AS `Date`,
         k.Day_Status, k.description, k.TotalWorkingHours, k.PresentMinHours, k.halfDayMinHours, k.AbsentMinHours, k.Intime,
         k.Outtime, DATE_FORMAT(k.CreateOn, '%d-%m-%Y %H:%i') AS CreateOn, DATE_FORMAT(k.UpdatedOn, '%d-%m-%Y %H:%i') AS UpdatedOn,
         k.UpdateCount
    FROM dbo.SchoolCalender k LEFT JOIN dbo.StaffCategoryMaster sc ON sc.StaffCategoryId = k.StaffCategoryId
   WHERE k.BranchId = Branchid AND (IFNULL(StaffCategoryId, 0) = 0 OR k.StaffCategoryId = StaffCategoryId)
     AND (dbo.OtherDate(FromDate) IS NULL OR k.`Date` >= dbo.OtherDate(FromDate))
     AND (dbo.OtherDate(ToDate) IS NULL OR k.`Date` <= dbo.OtherDate(ToDate))
   ORDER BY k.`Date`, k.StaffCategoryId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================================================== Tenders
-- Action: SAVE adds a tender to BranchId (TenderName required), UPDATE changes Tender_Id,
-- UPDATESTATUS sets its Status, DELETE removes it with its applications, GET lists. Every action
-- returns the tenders of BranchId. Rcode 0 for an empty name or an unknown Tender_Id.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGettb_Tender(IN Action VARCHAR(20), IN TenderName VARCHAR(200), IN Tender_Id INT, IN BranchId INT,
  IN AdvNo VARCHAR(50), IN TenderDes VARCHAR(2000), IN ItemNo VARCHAR(50), IN ItemPrice VARCHAR(50), IN OtherInfo VARCHAR(1000),
  IN Attachment VARCHAR(500), IN Status VARCHAR(50), IN LastDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFound INT DEFAULT (SELECT COUNT(*) FROM dbo.tb_Tender t WHERE t.Tender_Id = Tender_Id AND t.BranchId = BranchId);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(TenderName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Tender name is required';
  ELSEIF Action IN ('UPDATE', 'UPDATESTATUS', 'DELETE') AND vFound = 0 THEN
    SET Rcode = 0, Rmessage = 'Tender not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.tb_Tender (BranchId, TenderName, TenderDes, AdvNo, ItemNo, ItemPrice, OtherInfo, Attachment, Status, LastDate)
    VALUES (BranchId, TRIM(TenderName), TenderDes, AdvNo, ItemNo, ItemPrice, OtherInfo, Attachment, IFNULL(NULLIF(Status, ''), 'Open'), dbo.OtherDate(LastDate));
    SET Rmessage = 'Tender saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.tb_Tender t SET t.TenderName = TRIM(TenderName), t.TenderDes = TenderDes, t.AdvNo = AdvNo, t.ItemNo = ItemNo,
           t.ItemPrice = ItemPrice, t.OtherInfo = OtherInfo, t.Attachment = Attachment, t.LastDate = dbo.OtherDate(LastDate)
     WHERE t.Tender_Id = Tender_Id;
    SET Rmessage = 'Tender updated successfully';
  ELSEIF Action = 'UPDATESTATUS' THEN
    UPDATE dbo.tb_Tender t SET t.Status = Status WHERE t.Tender_Id = Tender_Id;
    SET Rmessage = 'Status updated successfully';
  ELSEIF Action = 'DELETE' THEN
    DELETE a FROM dbo.tb_Tender_Applied a WHERE a.Tender_Id = Tender_Id;
    DELETE t FROM dbo.tb_Tender t WHERE t.Tender_Id = Tender_Id;
    SET Rmessage = 'Tender deleted successfully';
  END IF;
  SELECT t.Tender_Id, t.BranchId, b.BranchName, t.TenderName, t.TenderDes, t.AdvNo, t.ItemNo, t.ItemPrice, t.OtherInfo,
         t.Attachment, t.Status, DATE_FORMAT(t.CreateOn, '%d-%m-%Y') AS CreateOn, DATE_FORMAT(t.LastDate, '%d-%m-%Y') AS LastDate
    FROM dbo.tb_Tender t JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
   WHERE t.BranchId = BranchId ORDER BY t.Tender_Id;
END //

-- Two sets for the tenders of BranchId (only Tender_Id when given): the applications made to them,
-- with the companies' details; and the tenders that no company has applied to yet.
CREATE OR REPLACE PROCEDURE dbo.gettb_Tender_AppliedCompany(IN BranchId INT, IN Tender_Id INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.Tender_Id, t.TenderName, t.TenderDes, t.AdvNo, t.ItemNo, t.ItemPrice, t.OtherInfo, t.Attachment, t.Status AS tenderStatus,
         DATE_FORMAT(t.CreateOn, '%d-%m-%Y') AS CreateOn, DATE_FORMAT(t.LastDate, '%d-%m-%Y') AS LastDate, a.Tender_Applied_Id,
         a.TenderPrice, a.EstCompleteTime, a.Status AS AppliedCompanyStatus, c.Company_Reg_Id, c.Company_Name, c.Company_Type,
         c.Owner_Name, c.GST, c.PAN, c.TAN, c.MobilleNo, c.Email, c.Address, c.HeadOffice, c.username, c.Status AS CompanyStatus
    FROM dbo.tb_Tender t JOIN dbo.tb_Tender_Applied a ON a.Tender_Id = t.Tender_Id
    JOIN dbo.tb_Company_Reg c ON c.Company_Reg_Id = a.Company_Reg_Id
   WHERE t.BranchId = BranchId AND (IFNULL(Tender_Id, 0) = 0 OR t.Tender_Id = Tender_Id)
   ORDER BY t.Tender_Id, a.Tender_Applied_Id;
  SELECT t.Tender_Id, t.TenderName, t.TenderDes, t.AdvNo, t.ItemNo, t.ItemPrice, t.OtherInfo, t.Attachment, t.Status AS tenderStatus,
         DATE_FORMAT(t.CreateOn, '%d-%m-%Y') AS CreateOn, DATE_FORMAT(t.LastDate, '%d-%m-%Y') AS LastDate, NULL AS Tender_Applied_Id,
         NULL AS AppliedCompanyStatus, NULL AS Company_Reg_Id, NULL AS Company_Name, NULL AS Company_Type, NULL AS Owner_Name,
         NULL AS GST, NULL AS PAN, NULL AS TAN, NULL AS MobilleNo, NULL AS Email, NULL AS Address, NULL AS HeadOffice,
         NULL AS username, NULL AS CompanyStatus
    FROM dbo.tb_Tender t
   WHERE t.BranchId = BranchId AND (IFNULL(Tender_Id, 0) = 0 OR t.Tender_Id = Tender_Id)
     AND NOT EXISTS (SELECT 1 FROM dbo.tb_Tender_Applied a WHERE a.Tender_Id = t.Tender_Id)
   ORDER BY t.Tender_Id;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: SAVE adds a news item (Title required), UPDATE changes Tender_News_ID (Rcode 0 when
-- unknown), GET (any other value) lists. Every action returns the news of BranchId, of
-- CategoryCode when it is given.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetTender_News(IN Action VARCHAR(20), IN CategoryCode INT, IN BranchId INT, IN Tender_News_ID INT,
  IN Title VARCHAR(200), IN Des VARCHAR(2000), IN `Date` VARCHAR(20), IN Status VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(Title), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Title is required';
  ELSEIF Action = 'UPDATE' AND NOT EXISTS (SELECT 1 FROM dbo.Tender_News n WHERE n.Tender_News_ID = Tender_News_ID AND n.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'News not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.Tender_News (BranchId, CategoryCode, Title, Des, `Date`, Status)
    VALUES (BranchId, IFNULL(CategoryCode, 0), TRIM(Title), Des, dbo.OtherDate(`Date`), Status);
    SET Rmessage = 'News saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.Tender_News n SET n.CategoryCode = IFNULL(CategoryCode, n.CategoryCode), n.Title = TRIM(Title), n.Des = Des,
           n.`Date` = dbo.OtherDate(`Date`), n.Status = Status
     WHERE n.Tender_News_ID = Tender_News_ID;
    SET Rmessage = 'News updated successfully';
  END IF;
  SELECT n.Tender_News_ID, n.BranchId, n.Title, b.BranchName, n.Des, DATE_FORMAT(n.`Date`, '%d-%m-%Y') AS `Date`, n.Status, n.CategoryCode
    FROM dbo.Tender_News n JOIN dbo.BranchMaster b ON b.BranchId = n.BranchId
   WHERE n.BranchId = BranchId AND (IFNULL(CategoryCode, 0) = 0 OR n.CategoryCode = CategoryCode)
   ORDER BY n.Tender_News_ID;
END //

-- ===================================================== Routes and terminals
-- Action: GET lists the active routes (TransportId = RouteId), or only TransportId; DELETE
-- deactivates TransportId (Rcode 0 when unknown) and lists the rest.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelTransportList(IN Action VARCHAR(20), IN TransportId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'DELETE' THEN
    UPDATE transport.RouteMaster r SET r.IsActive = 0 WHERE r.RouteId = TransportId AND r.IsActive = 1;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Route not found';
    ELSE
      SET Rmessage = 'Route deleted successfully';
    END IF;
  END IF;
  SELECT r.RouteId AS TransportId, r.RouteName AS TransportName FROM transport.RouteMaster r
   WHERE r.IsActive = 1 AND (Action = 'DELETE' OR IFNULL(TransportId, 0) = 0 OR r.RouteId = TransportId)
   ORDER BY r.RouteName;
END //

-- Action: GET lists the terminals of route TransportId (or only TerminalId; all terminals when
-- neither is given); DELETE takes TerminalId off route TransportId (Rcode 0 when it is not on it)
-- and lists the route's other terminals.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelTerminalList(IN Action VARCHAR(20), IN TransportId INT, IN TerminalId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'DELETE' THEN
    UPDATE transport.RouteTerminalRelation x SET x.IsActive = 0
     WHERE x.RouteMasterId = TransportId AND x.TerminalMasterId = TerminalId AND x.IsActive = 1;
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Terminal not found on the route';
    ELSE
      SET Rmessage = 'Terminal removed successfully';
    END IF;
  END IF;
  SELECT t.TerminalId, t.TerminalName FROM transport.TerminalMaster t
   WHERE (IFNULL(TransportId, 0) = 0 OR EXISTS (SELECT 1 FROM transport.RouteTerminalRelation x
                                                 WHERE x.RouteMasterId = TransportId AND x.TerminalMasterId = t.TerminalId AND x.IsActive = 1))
     AND (Action = 'DELETE' OR IFNULL(TerminalId, 0) = 0 OR t.TerminalId = TerminalId)
   ORDER BY t.TerminalName;
END //

-- ===================================================== Time table
-- The periods taught in BranchId on day DayCode (1 Monday .. 7 Sunday): class, section, period,
-- subject and teacher. Rcode 0 when there is none.
CREATE OR REPLACE PROCEDURE dbo.TimeTableDayWise(IN BranchId INT, IN DayCode INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT c.ClassName, se.SectionName, p.PeriodName, p.FromTime, p.ToTime, sub.SubjectName, s.StaffName,
         ELT(d.DayCode, 'Monday', 'Tuesday', 'Wednesday', 'Thursday', 'Friday', 'Saturday', 'Sunday') AS DayName
    FROM dbo.TeacherTimeTable t
    JOIN dbo.TeacherTimeTableDay d ON d.TeacherTimeTableId = t.TeacherTimeTableId
    JOIN dbo.PeriodMaster p ON p.PeriodId = t.PeriodId
    JOIN dbo.StaffMaster s ON s.StaffMasterId = t.StaffId
    JOIN dbo.SectionMaster se ON se.SectionId = t.ClassSectionId
    JOIN dbo.ClassMaster c ON c.ClassId = se.ClassId
    LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = t.ClassSubjectId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
   WHERE t.IsActive = 1 AND p.BranchId = BranchId AND d.DayCode = DayCode
   ORDER BY c.ClassName, se.SectionName, p.PeriodId;
  IF FOUND_ROWS() = 0 THEN
    SET Rcode = 0, Rmessage = 'Time table not created';
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
  END IF;
END //

-- The staff of BranchId (of staff category categoryId when given; only the active ones when
-- IsActive is 1, else all).
CREATE OR REPLACE PROCEDURE dbo.spGetStaffTimetable(IN BranchId INT, IN IsActive INT, IN categoryId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.BranchId, s.StaffType, d.DesignationName, IFNULL(s.StaffCategoryId, 0) AS StaffCategoryId,
         sc.StaffCategory
    FROM dbo.StaffMaster s LEFT JOIN dbo.DesignationMaster d ON d.DesignationId = s.DesignationId
    LEFT JOIN dbo.StaffCategoryMaster sc ON sc.StaffCategoryId = s.StaffCategoryId
   WHERE s.BranchId = BranchId AND (IFNULL(IsActive, 0) <> 1 OR s.IsActive = 1)
     AND (IFNULL(categoryId, 0) = 0 OR s.StaffCategoryId = categoryId)
   ORDER BY s.StaffName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The periods StaffId teaches, one row a day.
CREATE OR REPLACE PROCEDURE dbo.spGetTimetableDetail(IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.TeacherTimeTableId, t.StaffId, s.StaffName, c.ClassId, c.ClassName, IFNULL(cs.SubjectId, 0) AS SubjectId, sub.SubjectName,
         se.SectionId, se.SectionName, p.PeriodId, p.PeriodName, d.DayCode,
         ELT(d.DayCode, 'Monday', 'Tuesday', 'Wednesday', 'Thursday', 'Friday', 'Saturday', 'Sunday') AS DayName
    FROM dbo.TeacherTimeTable t
    JOIN dbo.TeacherTimeTableDay d ON d.TeacherTimeTableId = t.TeacherTimeTableId
    JOIN dbo.StaffMaster s ON s.StaffMasterId = t.StaffId
    JOIN dbo.PeriodMaster p ON p.PeriodId = t.PeriodId
    JOIN dbo.SectionMaster se ON se.SectionId = t.ClassSectionId
    JOIN dbo.ClassMaster c ON c.ClassId = se.ClassId
    LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassSubjectId = t.ClassSubjectId
    LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = cs.SubjectId
   WHERE t.StaffId = StaffId AND t.IsActive = 1
   ORDER BY d.DayCode, p.PeriodId;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- ===================================================== WhatsApp
-- Action: SAVE records a message received (Message required); UPDATE changes WhatsappId;
-- STATUSUPDATE sets its Status (both return that message; Rcode 0 when unknown); GET lists the
-- messages of BranchId received FromDate..ToDate.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetWhatsappMessage(IN Action VARCHAR(20), IN WhatsappId INT, IN BranchId INT,
  IN MessageFromPage VARCHAR(200), IN FromMobile VARCHAR(20), IN Message VARCHAR(4000), IN Status VARCHAR(50),
  IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(WhatsappId, 0);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(Message), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Message is required';
  ELSEIF Action IN ('UPDATE', 'STATUSUPDATE') AND NOT EXISTS (SELECT 1 FROM dbo.WhatsappMessage w WHERE w.WhatsappId = vId) THEN
    SET Rcode = 0, Rmessage = 'Message not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.WhatsappMessage (BranchId, MessageFromPage, FromMobile, Message, Status)
    VALUES (BranchId, MessageFromPage, FromMobile, Message, IFNULL(NULLIF(Status, ''), 'Pending'));
    SET vId = LAST_INSERT_ID(), Rmessage = 'Message saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.WhatsappMessage w SET w.BranchId = BranchId, w.MessageFromPage = MessageFromPage, w.FromMobile = FromMobile,
           w.Message = Message, w.Status = IFNULL(Status, w.Status)
     WHERE w.WhatsappId = vId;
    SET Rmessage = 'Message updated successfully';
  ELSEIF Action = 'STATUSUPDATE' THEN
    UPDATE dbo.WhatsappMessage w SET w.Status = Status WHERE w.WhatsappId = vId;
    SET Rmessage = 'Status updated successfully';
  END IF;
  SELECT w.WhatsappId, w.BranchId, b.BranchName, w.MessageFromPage, w.FromMobile, w.Message, w.Status,
         DATE_FORMAT(w.CreatedOn, '%d-%m-%Y %H:%i') AS CreatedOn
    FROM dbo.WhatsappMessage w JOIN dbo.BranchMaster b ON b.BranchId = w.BranchId
   WHERE IF(Action IN ('SAVE', 'UPDATE', 'STATUSUPDATE'), Rcode = 1 AND w.WhatsappId = vId,
            w.BranchId = BranchId AND (dbo.OtherDate(FromDate) IS NULL OR DATE(w.CreatedOn) >= dbo.OtherDate(FromDate))
            AND (dbo.OtherDate(ToDate) IS NULL OR DATE(w.CreatedOn) <= dbo.OtherDate(ToDate)))
   ORDER BY w.WhatsappId DESC;
END //

-- Action: GET (any value) lists the messages of BranchId, of every branch when it is 0.
CREATE OR REPLACE PROCEDURE dbo.GetAdminWhatsappMessage(IN Action VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT w.WhatsappId, w.BranchId, b.BranchName, w.MessageFromPage, w.FromMobile, w.Message, w.Status,
         DATE_FORMAT(w.CreatedOn, '%d-%m-%Y %H:%i') AS CreatedOn
    FROM dbo.WhatsappMessage w JOIN dbo.BranchMaster b ON b.BranchId = w.BranchId
   WHERE IFNULL(BranchId, 0) = 0 OR w.BranchId = BranchId
   ORDER BY w.WhatsappId DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: SAVE records a bulk message sent to a parent (Message required) and returns it; GET
-- (any other value) lists the bulk messages of BranchId sent FromDate..ToDate.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetWhatsappMessageBulk(IN Action VARCHAR(20), IN WhatsappId INT, IN BranchId INT,
  IN AdminMobile VARCHAR(20), IN ParentsMobile VARCHAR(20), IN StudentName VARCHAR(200), IN ClassId INT, IN Message VARCHAR(4000),
  IN Attachment VARCHAR(500), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT 0;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(Message), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Message is required';
    ELSE
      INSERT INTO dbo.WhatsappMessageBulk (BranchId, AdminMobile, ParentsMobile, StudentName, ClassId, Message, Attachment)
      VALUES (BranchId, AdminMobile, ParentsMobile, StudentName, IFNULL(ClassId, 0), Message, Attachment);
      SET vId = LAST_INSERT_ID(), Rmessage = 'Message saved successfully';
    END IF;
  END IF;
  SELECT w.WhatsappId, w.BranchId, b.BranchName, w.AdminMobile, w.ParentsMobile, w.StudentName, w.ClassId, c.ClassName,
         w.Message, w.Attachment, DATE_FORMAT(w.CreatedOn, '%d-%m-%Y %H:%i') AS CreatedOn
    FROM dbo.WhatsappMessageBulk w JOIN dbo.BranchMaster b ON b.BranchId = w.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = w.ClassId
   WHERE IF(Action = 'SAVE', w.WhatsappId = vId,
            w.BranchId = BranchId AND (dbo.OtherDate(FromDate) IS NULL OR DATE(w.CreatedOn) >= dbo.OtherDate(FromDate))
            AND (dbo.OtherDate(ToDate) IS NULL OR DATE(w.CreatedOn) <= dbo.OtherDate(ToDate)))
   ORDER BY w.WhatsappId DESC;
END //

-- Action: GET (any value) lists the student enquiries of BranchId made FromDate..ToDate, of class
-- ClassId and admission type AdmissionType when given, or only StudentEnquiryMasterId.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetWhatsappMessageStudent(IN Action VARCHAR(20), IN StudentEnquiryMasterId INT, IN BranchId INT,
  IN ClassId INT, IN AdmissionType VARCHAR(50), IN FromDate VARCHAR(20), IN ToDate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT q.BranchId, b.BranchName, q.StudentEnquiryMasterId, q.StudentName, q.FatherName, q.MotherName, q.ClassIdEnquiryFor,
         c.ClassName AS ClassEnquiryFor, q.MobileNo1, DATE_FORMAT(q.InsertedOn, '%d-%m-%Y') AS CreatedOn, q.IsRegistration AS RegistrationStatus,
         q.AdmissionStatus
    FROM dbo.StudentEnquiryMaster q JOIN dbo.BranchMaster b ON b.BranchId = q.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = q.ClassIdEnquiryFor
   WHERE q.BranchId = BranchId AND q.IsActive = 1
     AND (IFNULL(StudentEnquiryMasterId, 0) = 0 OR q.StudentEnquiryMasterId = StudentEnquiryMasterId)
     AND (IFNULL(ClassId, 0) = 0 OR q.ClassIdEnquiryFor = ClassId)
     AND (IFNULL(AdmissionType, '') = '' OR q.AdmissionType = AdmissionType)
     AND (dbo.OtherDate(FromDate) IS NULL OR DATE(q.InsertedOn) >= dbo.OtherDate(FromDate))
     AND (dbo.OtherDate(ToDate) IS NULL OR DATE(q.InsertedOn) <= dbo.OtherDate(ToDate))
   ORDER BY q.StudentEnquiryMasterId DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Action: SAVE adds a template to BranchId (Message required), UPDATE changes WhatsappId's text,
-- STATUSUPDATE sets its Status (Rcode 0 when unknown), GET (any other value) lists. Every action
-- returns the templates of the branch (of the template's branch for STATUSUPDATE).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetWhatsappMessageTemplate(IN Action VARCHAR(20), IN WhatsappId INT, IN BranchId INT,
  IN Message VARCHAR(4000), IN Status VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranch INT DEFAULT IFNULL(BranchId, (SELECT w.BranchId FROM dbo.WhatsappMessageTemplate w WHERE w.WhatsappId = WhatsappId));
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(Message), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Message is required';
  ELSEIF Action IN ('UPDATE', 'STATUSUPDATE') AND NOT EXISTS (SELECT 1 FROM dbo.WhatsappMessageTemplate w WHERE w.WhatsappId = WhatsappId
                                                                AND w.BranchId = vBranch) THEN
    SET Rcode = 0, Rmessage = 'Template not found';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.WhatsappMessageTemplate (BranchId, Message, Status) VALUES (BranchId, Message, IFNULL(NULLIF(Status, ''), 'Active'));
    SET Rmessage = 'Template saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.WhatsappMessageTemplate w SET w.Message = Message WHERE w.WhatsappId = WhatsappId;
    SET Rmessage = 'Template updated successfully';
  ELSEIF Action = 'STATUSUPDATE' THEN
    UPDATE dbo.WhatsappMessageTemplate w SET w.Status = Status WHERE w.WhatsappId = WhatsappId;
    SET Rmessage = 'Status updated successfully';
  END IF;
  SELECT w.WhatsappId, w.BranchId, b.BranchName, w.Message, w.Status
    FROM dbo.WhatsappMessageTemplate w JOIN dbo.BranchMaster b ON b.BranchId = w.BranchId
   WHERE w.BranchId = vBranch ORDER BY w.WhatsappId;
END //

DELIMITER ;
