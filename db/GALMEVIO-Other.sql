-- GALMEVIO-Other: admit card exams, meeting agenda follow-up and MOM reports, careers (vacancies,
-- candidates), certificate records, contact numbers and school messages, fee certificates, branch
-- details and lesson lists, in-charge staff, income/expense transactions and their reports, school
-- calendar, treatment report, hostel daily attendance, ranks and subject totals, final report,
-- school leaving certificates (SLC) and security cheques, tender companies.
--
-- Receipts are fee.FeeReceipt / fee.FeeReceiptDetail of the fee collection (GALMEVIO-Collection.sql);
-- career (dbo.Career_Vacancy, dbo.Career_Candidate_Reg, dbo.Career_Vacancy_Applied), tender company
-- (dbo.tb_Company_Reg), meeting and agenda tables are those of VALRIVEX-Other.sql, VALRIVEX-Staff-2.sql
-- and GALMEVIO-FeeSetup.sql; lesson plans are dbo.LessonPlanner / dbo.LessonPlannerDate
-- (RALVINEX-TestMarks-Homework.sql); treatments dbo.StudentMedicalHistory (VALRIVEX-Student-2.sql);
-- hostel students hostel.AssignBed and their beds hostel.BedLocation (Hostel.sql).

ALTER TABLE dbo.BranchMaster
  ADD COLUMN IF NOT EXISTS DisplayBranchName VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS AddressLine1 VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS AddressLine2 VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS AddressLine3 VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS MobileNo1 VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS MobileNo2 VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS EmailId VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS BranchLogo VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS AffilatedBy VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS AffiliationNo VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS BranchRegistrationNo VARCHAR(100) NULL,
  ADD COLUMN IF NOT EXISTS SchoolCode VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS SchoolId INT NULL,
  ADD COLUMN IF NOT EXISTS CityId INT NOT NULL DEFAULT 0;

-- Exams printed on admit cards.
CREATE TABLE IF NOT EXISTS dbo.AdmitCardExamMaster (
  ExamId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ExamName VARCHAR(200) NOT NULL,
  ExamTime VARCHAR(100) NULL,
  ExaminationCenter VARCHAR(300) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Certificates issued to students, and those that carry subject marks.
CREATE TABLE IF NOT EXISTS dbo.CertificatesRecords (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL DEFAULT 0,
  SectionId INT NOT NULL DEFAULT 0,
  StudentId INT NOT NULL,
  RefNo VARCHAR(100) NULL,
  CertificateType VARCHAR(100) NOT NULL,
  DateofIssue DATE NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.CertificatesSubjectsMarksRecords (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL DEFAULT 0,
  SectionId INT NOT NULL DEFAULT 0,
  StudentId INT NOT NULL,
  RefNo VARCHAR(100) NULL,
  Term VARCHAR(50) NULL,
  Session VARCHAR(20) NULL,
  SrNo1 VARCHAR(10) NULL, Subject1 VARCHAR(100) NULL, Marks1 VARCHAR(20) NULL,
  SrNo2 VARCHAR(10) NULL, Subject2 VARCHAR(100) NULL, Marks2 VARCHAR(20) NULL,
  SrNo3 VARCHAR(10) NULL, Subject3 VARCHAR(100) NULL, Marks3 VARCHAR(20) NULL,
  SrNo4 VARCHAR(10) NULL, Subject4 VARCHAR(100) NULL, Marks4 VARCHAR(20) NULL,
  SrNo5 VARCHAR(10) NULL, Subject5 VARCHAR(100) NULL, Marks5 VARCHAR(20) NULL,
  SrNo6 VARCHAR(10) NULL, Subject6 VARCHAR(100) NULL, Marks6 VARCHAR(20) NULL,
  CertificateType VARCHAR(100) NOT NULL,
  DateofIssue DATE NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- Contact numbers of a school (company) and the messages of its heads (principal, chairman ...).
CREATE TABLE IF NOT EXISTS examptc.ContactDetails (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL,
  Designation VARCHAR(200) NOT NULL,
  PhoneNo VARCHAR(50) NULL,
  EmailId VARCHAR(200) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS examptc.MessageBySchool (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL,
  CompanyCode VARCHAR(50) NULL,
  Designation VARCHAR(200) NOT NULL,
  Message TEXT NULL,
  Name VARCHAR(200) NULL,
  DesignationPhoto VARCHAR(500) NULL,
  MessagePhoto VARCHAR(500) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Each fee certificate issued gets the next letter number.
CREATE TABLE IF NOT EXISTS fee.FeeCertificateLetter (
  LetterNo INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  CertificateName VARCHAR(100) NOT NULL,
  IssuedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Requests of students to change a subject / stream (with the challan amount to pay).
CREATE TABLE IF NOT EXISTS dbo.ShiftSubjectAndStream (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  ClassId INT NOT NULL DEFAULT 0,
  SectionId INT NOT NULL DEFAULT 0,
  SubjectToChange VARCHAR(200) NULL,
  ChangedSubject VARCHAR(200) NULL,
  ChallanAmount VARCHAR(50) NULL,
  Value VARCHAR(100) NULL,
  CreatedBy VARCHAR(50) NULL,
  UpdatedBy VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);

-- Income and expense transactions of a branch (ModeId 1 income, 2 expense; heads in fee.IncomeExpenseHead).
CREATE TABLE IF NOT EXISTS fee.IncomeExpenseTransaction (
  TransactionId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  BranchTransactionId INT NOT NULL,
  ModeId INT NOT NULL,
  CategoryId INT NOT NULL DEFAULT 0,
  HeadId INT NOT NULL,
  Amount INT NOT NULL DEFAULT 0,
  TransactionDate DATE NOT NULL,
  CheckTransactionDate DATE NULL,
  ReceiptNoRemarks VARCHAR(500) NULL,
  Narration VARCHAR(1000) NULL,
  FirmId INT NOT NULL DEFAULT 0,
  BillNo VARCHAR(100) NULL,
  BillDocument VARCHAR(500) NULL,
  PaymentMode VARCHAR(50) NULL,
  BankName VARCHAR(200) NULL,
  ChequeTransNo VARCHAR(100) NULL,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- Ranks of students (percentage and marks of the year's result) and their subject totals of a term.
CREATE TABLE IF NOT EXISTS fee.StudentRank (
  StudentId INT PRIMARY KEY,
  Percentage DECIMAL(6,2) NOT NULL DEFAULT 0,
  Marks DECIMAL(10,2) NOT NULL DEFAULT 0,
  Attendance VARCHAR(50) NULL,
  UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE IF NOT EXISTS fee.StudentSubjectTotal (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Session VARCHAR(20) NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  Term VARCHAR(50) NOT NULL,
  StudentId INT NOT NULL,
  SubjectId INT NOT NULL,
  Marks DECIMAL(10,2) NOT NULL DEFAULT 0,
  ClassName VARCHAR(100) NULL,
  UNIQUE KEY (StudentId, SubjectId, Term)
);

-- The final (year-end) report of each student: PTMs, fee problems, transport and remarks.
CREATE TABLE IF NOT EXISTS examptc.FinalReport (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL UNIQUE,
  Ptm1 VARCHAR(200) NULL, Ptm2 VARCHAR(200) NULL, Ptm3 VARCHAR(200) NULL,
  FeeProblem VARCHAR(500) NULL,
  Transport VARCHAR(200) NULL,
  Descriptions VARCHAR(1000) NULL,
  Academic VARCHAR(500) NULL,
  Attendance VARCHAR(200) NULL,
  Remarks VARCHAR(1000) NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- School leaving certificates (one table for every school's form; blocked ones have IsActive 0).
CREATE TABLE IF NOT EXISTS fee.Slc (
  SlcId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  TCNumber VARCHAR(50) NULL, SRNNumber VARCHAR(50) NULL, PEN VARCHAR(50) NULL, Admissionno VARCHAR(50) NULL,
  Name VARCHAR(200) NULL, Mname VARCHAR(200) NULL, Fname VARCHAR(200) NULL, Nationality VARCHAR(100) NULL,
  ScheduleCaste VARCHAR(100) NULL, FirstAdmissiondateWithClass VARCHAR(200) NULL, Dob VARCHAR(30) NULL,
  DobInWords VARCHAR(300) NULL, Lastclass VARCHAR(100) NULL, LastclassInWords VARCHAR(200) NULL,
  Lastschool VARCHAR(300) NULL, Failedclass VARCHAR(100) NULL, Subjects VARCHAR(1000) NULL,
  QualifiedPromotion VARCHAR(100) NULL, PromotionclassInFigures VARCHAR(50) NULL, PromotionclassInWords VARCHAR(100) NULL,
  MonthUptoPaid VARCHAR(100) NULL, Concessionname VARCHAR(200) NULL, Workingdays VARCHAR(20) NULL,
  Presentdays VARCHAR(20) NULL, Nccdetail VARCHAR(300) NULL, Games VARCHAR(300) NULL, Generalconduct VARCHAR(200) NULL,
  AadharNumber VARCHAR(20) NULL, RegistrationXI VARCHAR(50) NULL, RegistrationNoix VARCHAR(50) NULL,
  DeactivateDate VARCHAR(30) NULL, Religion VARCHAR(100) NULL, PermanentEduNo VARCHAR(50) NULL,
  ProofofDOB VARCHAR(200) NULL, IsSchoolUnderGovt VARCHAR(50) NULL,
  Applicationdate DATE NULL, Issuedate DATE NULL, Reason VARCHAR(500) NULL,
  ChallanNo VARCHAR(50) NULL, Remarks VARCHAR(1000) NULL,
  CreatedBy INT NOT NULL DEFAULT 0, IsActive INT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, UpdatedOn DATETIME NULL, IpAddress VARCHAR(50) NULL
);

-- Security cheques returned to students who leave.
CREATE TABLE IF NOT EXISTS dbo.SecurityCheckDetails (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StudentId INT NOT NULL UNIQUE,
  SecurityChequeNo VARCHAR(50) NULL,
  SecurityChequeIssuedTo VARCHAR(200) NULL,
  SecurityChequeAmount VARCHAR(50) NULL,
  SecurityChequeReceiverName VARCHAR(200) NULL,
  SecurityChequeIssueDate DATE NULL,
  SecurityChequeReceiveDate DATE NULL,
  UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //

-- ============================== helpers ==============================
-- The active session name of a branch.
CREATE OR REPLACE FUNCTION fee.BranchSession(pBranchId INT) RETURNS VARCHAR(50)
  RETURN (SELECT x.SessionName FROM dbo.SessionMaster x WHERE x.BranchId = pBranchId AND x.IsActive = 1 ORDER BY x.SessionId DESC LIMIT 1) //

-- 1 when calendar month m lies in the months pFrom..pTo (which may wrap past December); all months when either is 0.
CREATE OR REPLACE FUNCTION fee.InMonthRange(m INT, pFrom INT, pTo INT) RETURNS INT DETERMINISTIC
  RETURN IF(IFNULL(pFrom, 0) = 0 OR IFNULL(pTo, 0) = 0, 1, IF(pFrom <= pTo, m BETWEEN pFrom AND pTo, m >= pFrom OR m <= pTo)) //

-- ============================== admit card exams ==============================
-- Action: GET lists the branch's admit card exams.
CREATE OR REPLACE PROCEDURE dbo.AdmitCardExamMasterNew(IN Action VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT e.BranchId, e.ExamId, e.ExamName, e.ExamTime, e.ExaminationCenter
    FROM dbo.AdmitCardExamMaster e WHERE e.BranchId = BranchId AND e.IsActive = 1 ORDER BY e.ExamId;
END //

-- Action: SAVE adds an exam (ExamName required), UPDATE changes ExamId, DELETE removes ExamId.
-- Each returns the branch's exams.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateAdmitCardExamMaster(IN Action VARCHAR(20), IN BranchId INT, IN ExamId INT, IN ExamName VARCHAR(200),
  IN ExamTime VARCHAR(100), IN ExaminationCenter VARCHAR(300), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1;
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(ExamName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Exam name is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.AdmitCardExamMaster (BranchId, ExamName, ExamTime, ExaminationCenter) VALUES (BranchId, TRIM(ExamName), ExamTime, ExaminationCenter);
    SET Rmessage = 'Exam saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.AdmitCardExamMaster e SET e.ExamName = TRIM(ExamName), e.ExamTime = ExamTime, e.ExaminationCenter = ExaminationCenter
     WHERE e.ExamId = ExamId AND e.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Exam updated successfully', 'Exam not found');
  ELSEIF Action = 'DELETE' THEN
    DELETE e FROM dbo.AdmitCardExamMaster e WHERE e.ExamId = ExamId AND e.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Exam deleted successfully', 'Exam not found');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT e.BranchId, e.ExamId, e.ExamName, e.ExamTime, e.ExaminationCenter
    FROM dbo.AdmitCardExamMaster e WHERE e.BranchId = BranchId AND e.IsActive = 1 ORDER BY e.ExamId;
END //

-- ============================== meeting agenda (MOM) ==============================
-- Action: GET lists the staff that the agenda points of AgendaId (examptc.AssignedAgenda) are assigned to.
CREATE OR REPLACE PROCEDURE examptc.GetAgendaFollowUpStaffList(IN Action VARCHAR(20), IN BranchId INT, IN AgendaId INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT DISTINCT CAST(a.AssignTo AS INT) AS AssignTo, s.StaffName AS AssignToStaff
    FROM examptc.AssignedAgenda a JOIN dbo.StaffMaster s ON s.StaffMasterId = CAST(a.AssignTo AS INT)
   WHERE Action = 'GET' AND a.BranchId = BranchId AND a.AgendaId = AgendaId
   ORDER BY s.StaffName;
END //

-- The follow-ups of agenda point AgendaId.
CREATE OR REPLACE PROCEDURE examptc.FollowUpsOf(IN pAgendaId INT)
BEGIN
  SELECT f.Id, DATE_FORMAT(f.FolowUpDate, '%d-%m-%Y') AS FolowUpDate, f.WorkingDone, f.Status
    FROM dbo.AgendaFollowUp f WHERE f.AgendaId = pAgendaId ORDER BY f.FolowUpDate, f.Id;
END //

-- Action: GET lists the follow-ups of agenda point Id; UPDATE changes follow-up Id (date, work done,
-- status); DELETE removes follow-up Id. UPDATE and DELETE return the follow-ups of its agenda point.
CREATE OR REPLACE PROCEDURE examptc.GetUpdateDeleteAgendaFollowUpMOM(IN Id INT, IN Action VARCHAR(20), IN FolowUpDate VARCHAR(30),
  IN WorkingDone VARCHAR(2000), IN Status VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vAgendaId INT DEFAULT IF(Action = 'GET', Id, (SELECT f.AgendaId FROM dbo.AgendaFollowUp f WHERE f.Id = Id));
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('UPDATE', 'DELETE') AND vAgendaId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Follow up not found';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.AgendaFollowUp f SET f.FolowUpDate = dbo.ParseDate(FolowUpDate), f.WorkingDone = WorkingDone, f.Status = Status WHERE f.Id = Id;
    SET Rmessage = 'Follow up updated successfully';
  ELSEIF Action = 'DELETE' THEN
    DELETE f FROM dbo.AgendaFollowUp f WHERE f.Id = Id;
    SET Rmessage = 'Follow up deleted successfully';
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL examptc.FollowUpsOf(vAgendaId);
END //

-- Action: GET lists the agenda points of meeting Id; UPDATE changes agenda point Id (Agenda,
-- AgendaDescription); DELETE removes agenda point Id. UPDATE and DELETE return its meeting's points.
CREATE OR REPLACE PROCEDURE examptc.GetUpdateDeleteAgendaMOM(IN Id INT, IN Action VARCHAR(20), IN Agenda VARCHAR(500),
  IN AgendaDescription VARCHAR(2000), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vMeetingId INT DEFAULT IF(Action = 'GET', Id, (SELECT a.MeetingMasterId FROM dbo.MeetingAgenda a WHERE a.Id = Id));
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('UPDATE', 'DELETE') AND vMeetingId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Agenda not found';
  ELSEIF Action = 'UPDATE' THEN
    IF IFNULL(TRIM(Agenda), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Agenda is required';
    ELSE
      UPDATE dbo.MeetingAgenda a SET a.Agenda = TRIM(Agenda), a.AgendaDescription = AgendaDescription WHERE a.Id = Id;
      SET Rmessage = 'Agenda updated successfully';
    END IF;
  ELSEIF Action = 'DELETE' THEN
    DELETE f FROM dbo.AgendaFollowUp f WHERE f.AgendaId = Id;
    DELETE a FROM dbo.MeetingAgenda a WHERE a.Id = Id;
    SET Rmessage = 'Agenda deleted successfully';
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT a.Id, a.Agenda, a.AgendaDescription FROM dbo.MeetingAgenda a WHERE a.MeetingMasterId = vMeetingId ORDER BY a.IndexNo, a.Id;
END //

-- The agenda points of AgendaId with the staff they are assigned to, their follow-up count and latest status.
CREATE OR REPLACE PROCEDURE dbo.AgendaWiseReport(IN BranchId INT, IN AgendaId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT a.Id, a.AgendaId, a.Agenda, a.AgendaTimeFrame, a.AssignTo, s.StaffName AS AssignToStaff, b.StaffName AS AssignByStaff,
         (SELECT COUNT(*) FROM dbo.AgendaFollowUp f WHERE f.AgendaId = a.AgendaId AND f.StaffId = s.StaffMasterId) AS TotalFollowUp,
         (SELECT f.Status FROM dbo.AgendaFollowUp f WHERE f.AgendaId = a.AgendaId AND f.StaffId = s.StaffMasterId
           ORDER BY f.FolowUpDate DESC, f.Id DESC LIMIT 1) AS LastStatus
    FROM examptc.AssignedAgenda a
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = CAST(a.AssignTo AS INT)
    LEFT JOIN dbo.StaffMaster b ON b.StaffMasterId = CAST(a.AssignBy AS INT)
   WHERE a.BranchId = BranchId AND a.AgendaId = AgendaId ORDER BY a.Id;
END //

-- For staff AssignToId: each meeting (AgendaId) whose points they are assigned, with the count of points.
CREATE OR REPLACE PROCEDURE dbo.MeetingWiseReport(IN BranchId INT, IN AssignToId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT a.AgendaId, m.MeetingPurpose, DATE_FORMAT(m.MeetingDate, '%d-%m-%Y') AS MeetingDate, COUNT(*) AS TotalAgenda
    FROM examptc.AssignedAgenda a LEFT JOIN dbo.MeetingMaster m ON m.MeetingMasterId = a.AgendaId
   WHERE a.BranchId = BranchId AND CAST(a.AssignTo AS INT) = AssignToId
   GROUP BY a.AgendaId, m.MeetingPurpose, m.MeetingDate ORDER BY a.AgendaId;
END //

-- The agenda points assigned to staff AssignTo with their latest follow-up.
CREATE OR REPLACE PROCEDURE dbo.PersonWiseReport(IN BranchId INT, IN AssignTo INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT a.Id, a.AgendaId, a.Agenda, a.AgendaTimeFrame, s.StaffName AS AssignToStaff,
         (SELECT f.WorkingDone FROM dbo.AgendaFollowUp f WHERE f.AgendaId = a.AgendaId AND f.StaffId = s.StaffMasterId
           ORDER BY f.FolowUpDate DESC, f.Id DESC LIMIT 1) AS LastWorkingDone,
         (SELECT f.Status FROM dbo.AgendaFollowUp f WHERE f.AgendaId = a.AgendaId AND f.StaffId = s.StaffMasterId
           ORDER BY f.FolowUpDate DESC, f.Id DESC LIMIT 1) AS LastStatus
    FROM examptc.AssignedAgenda a JOIN dbo.StaffMaster s ON s.StaffMasterId = CAST(a.AssignTo AS INT)
   WHERE a.BranchId = BranchId AND s.StaffMasterId = AssignTo ORDER BY a.Id;
END //

-- Per staff member of the branch with agenda points: points assigned, follow-ups written, follow-ups completed.
CREATE OR REPLACE PROCEDURE dbo.WorkReportMOM(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StaffMasterId AS StaffId, s.StaffName, COUNT(*) AS TotalAgenda,
         (SELECT COUNT(*) FROM dbo.AgendaFollowUp f WHERE f.BranchId = BranchId AND f.StaffId = s.StaffMasterId) AS TotalFollowUp,
         (SELECT COUNT(*) FROM dbo.AgendaFollowUp f WHERE f.BranchId = BranchId AND f.StaffId = s.StaffMasterId AND f.Status = 'Completed') AS Completed
    FROM examptc.AssignedAgenda a JOIN dbo.StaffMaster s ON s.StaffMasterId = CAST(a.AssignTo AS INT)
   WHERE a.BranchId = BranchId
   GROUP BY s.StaffMasterId, s.StaffName ORDER BY s.StaffName;
END //

-- The staff placed under in-charge StaffMasterId (dbo.StaffInchargeAssign).
CREATE OR REPLACE PROCEDURE dbo.GetInchargeStaffWise(IN StaffMasterId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT i.StaffInchargeId AS InchargeStaffId, i.StaffId AS UnderStaffId, s.StaffName
    FROM dbo.StaffInchargeAssign i JOIN dbo.StaffMaster s ON s.StaffMasterId = i.StaffId
   WHERE i.StaffInchargeId = StaffMasterId ORDER BY s.StaffName;
END //

-- ============================== careers ==============================
-- Action: GET lists the candidates registered at BranchId or who applied to its vacancies (with Status
-- when given); ACTIVATED / DEACTIVATED sets candidate Candidate_Reg_ID's status and returns it.
CREATE OR REPLACE PROCEDURE fee.GetCandidateRegistration(IN Action VARCHAR(20), IN Candidate_Reg_ID INT, IN BranchId INT, IN Status VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('ACTIVATED', 'DEACTIVATED') THEN
    UPDATE dbo.Career_Candidate_Reg c SET c.Status = IF(Action = 'ACTIVATED', 'Activated', 'Deactivated') WHERE c.Candidate_Reg_ID = Candidate_Reg_ID;
    IF NOT EXISTS (SELECT 1 FROM dbo.Career_Candidate_Reg c WHERE c.Candidate_Reg_ID = Candidate_Reg_ID) THEN
      SET Rcode = 0, Rmessage = 'Candidate not found';
    ELSE
      SET Rmessage = IF(Action = 'ACTIVATED', 'Candidate activated', 'Candidate deactivated');
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT c.Candidate_Reg_ID, c.BranchId, c.Name, c.FName, c.MName, IFNULL(c.GenderID, 0) AS GenderID,
         CASE c.GenderID WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' END AS GenderName, DATE_FORMAT(c.DOB, '%d-%m-%Y') AS DOB,
         c.Nationality, c.MaritalStatus, c.MobileNo, c.Email, c.SpouseName, c.CorrespondenceAddress, c.PermanentAddress,
         c.SpouseAcademicQual, c.SpouseProfessionalQul, c.SpousePresentlyEmployed, c.CandidateSignature, c.CandidatePhoto,
         c.ChildOneName, c.ChildOneGender, c.ChildOneAge, c.ChildOneClass, c.ChildOneSchoolName,
         c.ChildTwoName, c.ChildTwoGender, c.ChildTwoAge, c.ChildTwoClass, c.ChildTwoSchoolName,
         c.ChildThreeName, c.ChildThreeGender, c.ChildThreeAge, c.ChildThreeClass, c.ChildThreeSchoolName,
         c.MatricYear, c.MatricBoard, c.MatricSubject, c.MatricPercentMarks, c.AISSCTwelvethYear, c.AISSCTwelvethBoard,
         c.AISSCTwelvethSubject, c.AISSCTwelvethPercentMarks, c.GraduateYear, c.GraduateBoard, c.GraduateSubject, c.GraduatePercentMarks,
         c.PGYear, c.PGBoard, c.PGSubject, c.PGPercentMarks, c.BEDYear, c.BEDBoard, c.BEDSubject, c.BEDPercentMarks,
         c.MEDYear, c.MEDBoard, c.MEDSubject, c.MEDPercentMarks, c.PHDYear, c.PHDBoard, c.PHDSubject, c.PHDPercentMarks,
         c.OtherQualYear, c.OtherQualBoard, c.OtherQualSubject, c.OtherQualPercentMarks, c.SchoolCollegeAttended, c.SchoolCollegeDuration,
         c.AchievementsSports, c.AchievementsCoCurricular, c.AchievementsOther, c.NCCNSS,
         c.JobFirstPost, c.JobFirstAddress, c.JobFirstDuration, c.JobFirstChangeReason,
         c.JobSecondPost, c.JobSecondAddress, c.JobSecondDuration, c.JobSecondChangeReason,
         c.JobThirdPost, c.JobThirdAddress, c.JobThirdDuration, c.JobThirdChangeReason,
         c.JobFourthPost, c.JobFourthAddress, c.JobFourthDuration, c.JobFourthChangeReason, c.Username, c.Status
    FROM dbo.Career_Candidate_Reg c
   WHERE (Action IN ('ACTIVATED', 'DEACTIVATED') AND c.Candidate_Reg_ID = Candidate_Reg_ID)
      OR (Action = 'GET' AND (IFNULL(TRIM(Status), '') = '' OR c.Status = Status)
          AND (c.BranchId = BranchId OR EXISTS (SELECT 1 FROM dbo.Career_Vacancy_Applied a JOIN dbo.Career_Vacancy v ON v.Vacancy_ID = a.Vacancy_ID
                                                 WHERE a.Candidate_Reg_ID = c.Candidate_Reg_ID AND v.BranchID = BranchId)))
   ORDER BY c.Candidate_Reg_ID;
END //

-- Action: SAVE (or any) marks the applications of tpSaveCandidateforNextRound ([{Vacancy_Applied_ID}])
-- selected for the next round; REJECT clears the mark.
CREATE OR REPLACE PROCEDURE dbo.SP_AddCandidateforNextRound(IN Action VARCHAR(20), IN tpSaveCandidateforNextRound LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.Career_Vacancy_Applied a
    JOIN JSON_TABLE(IFNULL(tpSaveCandidateforNextRound, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.Vacancy_Applied_ID')) j
      ON a.Vacancy_Applied_ID = CAST(NULLIF(TRIM(j.Id), '') AS INT)
     SET a.SelectedForNextRound = IF(Action = 'REJECT', 0, 1);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Candidates saved for next round', 'No application found');
END //

-- Action: SAVE adds a vacancy (title required), UPDATE changes Vacancy_ID, STATUSCHANGE sets its Status,
-- GET lists. Each returns the branch's vacancies.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetCareerVacancy(IN Action VARCHAR(20), IN Vacancy_ID INT, IN BranchId INT, IN VacancyTitle VARCHAR(200),
  IN VacancyDes VARCHAR(2000), IN Post VARCHAR(100), IN Subject VARCHAR(100), IN TotalVacancy VARCHAR(50), IN QualExp VARCHAR(1000),
  IN PayScale VARCHAR(200), IN Elegibility VARCHAR(1000), IN Age VARCHAR(50), IN TermCondition VARCHAR(2000), IN OtherInfo VARCHAR(2000),
  IN LastDate VARCHAR(30), IN Attachment VARCHAR(500), IN Status VARCHAR(50), IN CreatedBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(VacancyTitle), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Vacancy title is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.Career_Vacancy (BranchID, VacancyTitle, VacancyDes, Post, Subject, TotalVacancy, QualExp, PayScale, Elegibility, Age,
           TermCondition, OtherInfo, LastDate, Attachment, Status, CreatedBy)
    VALUES (BranchId, TRIM(VacancyTitle), VacancyDes, Post, Subject, TotalVacancy, QualExp, PayScale, Elegibility, Age, TermCondition, OtherInfo,
            dbo.ParseDate(LastDate), Attachment, IFNULL(NULLIF(Status, ''), 'Active'), IFNULL(CreatedBy, 0));
    SET Rmessage = 'Vacancy saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.Career_Vacancy v SET v.VacancyTitle = TRIM(VacancyTitle), v.VacancyDes = VacancyDes, v.Post = Post, v.Subject = Subject,
           v.TotalVacancy = TotalVacancy, v.QualExp = QualExp, v.PayScale = PayScale, v.Elegibility = Elegibility, v.Age = Age,
           v.TermCondition = TermCondition, v.OtherInfo = OtherInfo, v.LastDate = dbo.ParseDate(LastDate), v.Attachment = Attachment,
           v.Status = IFNULL(NULLIF(Status, ''), v.Status)
     WHERE v.Vacancy_ID = Vacancy_ID AND v.BranchID = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Vacancy updated successfully', 'Vacancy not found or unchanged');
  ELSEIF Action = 'STATUSCHANGE' THEN
    UPDATE dbo.Career_Vacancy v SET v.Status = Status WHERE v.Vacancy_ID = Vacancy_ID AND v.BranchID = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Status changed successfully', 'Vacancy not found or unchanged');
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT v.Vacancy_ID, v.BranchID, b.BranchName, v.VacancyTitle, v.VacancyDes, v.Post, v.Subject, v.TotalVacancy, v.QualExp, v.PayScale,
         v.Elegibility, v.Age, v.TermCondition, v.OtherInfo, DATE_FORMAT(v.LastDate, '%d-%m-%Y') AS LastDate, v.Attachment, v.Status,
         v.CreatedBy, DATE_FORMAT(v.CreatedOn, '%d-%m-%Y') AS CreatedOn
    FROM dbo.Career_Vacancy v JOIN dbo.BranchMaster b ON b.BranchId = v.BranchID
   WHERE v.BranchID = BranchId ORDER BY v.Vacancy_ID;
END //

-- ============================== tender companies ==============================
-- Action: GET lists the companies registered at BranchId (with Status when given); STATUS sets company
-- CompanyId's Status and returns it.
CREATE OR REPLACE PROCEDURE fee.GetTender_Company_Registration(IN Action VARCHAR(20), IN Status VARCHAR(50), IN BranchId INT, IN CompanyId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'STATUS' THEN
    UPDATE dbo.tb_Company_Reg c SET c.Status = Status WHERE c.Company_Reg_Id = CompanyId;
    IF NOT EXISTS (SELECT 1 FROM dbo.tb_Company_Reg c WHERE c.Company_Reg_Id = CompanyId) THEN
      SET Rcode = 0, Rmessage = 'Company not found';
    ELSE
      SET Rmessage = 'Status updated successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT c.Company_Reg_Id AS Company_Reg_ID, c.BranchId, c.Company_Name, c.Company_Type, c.Owner_Name, c.GST, c.PAN, c.TAN, c.MobilleNo,
         c.Email, c.Address, c.HeadOffice, c.username AS Username, c.Password, c.Status
    FROM dbo.tb_Company_Reg c
   WHERE (Action = 'STATUS' AND c.Company_Reg_Id = CompanyId)
      OR (Action = 'GET' AND c.BranchId = BranchId AND (IFNULL(TRIM(Status), '') = '' OR c.Status = Status))
   ORDER BY c.Company_Reg_Id;
END //

-- ============================== certificate records ==============================
-- Action: SAVE records a certificate issued to StudentId (certificate type required); GET lists the
-- branch's certificates (of ClassId / SectionId / StudentId / CertificateType when given).
CREATE OR REPLACE PROCEDURE dbo.SaveGetCertificatesRecords(IN Action VARCHAR(20), IN BranchId INT, IN ClassId INT, IN SectionId INT, IN StudentId INT,
  IN RefNo VARCHAR(100), IN CertificateType VARCHAR(100), IN DateofIssue VARCHAR(30), IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(CertificateType), '') = '' OR NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Student and certificate type are required';
    ELSE
      INSERT INTO dbo.CertificatesRecords (BranchId, ClassId, SectionId, StudentId, RefNo, CertificateType, DateofIssue, CreatedBy, IpAddress)
      VALUES (BranchId, IFNULL(ClassId, 0), IFNULL(SectionId, 0), StudentId, RefNo, TRIM(CertificateType), IFNULL(dbo.ParseDate(DateofIssue), CURDATE()),
              IFNULL(CreatedBy, 0), IpAddress);
      SET Rmessage = 'Certificate saved successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT r.Id, r.BranchId, r.ClassId, r.SectionId, r.StudentId, r.RefNo, r.CertificateType, DATE_FORMAT(r.DateofIssue, '%d-%m-%Y') AS DateofIssue,
         DATE_FORMAT(r.CreatedOn, '%d-%m-%Y') AS CreatedOn, r.CreatedBy, r.IpAddress, s.StudentName
    FROM dbo.CertificatesRecords r LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
   WHERE r.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR r.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR r.SectionId = SectionId)
     AND (IFNULL(StudentId, 0) = 0 OR r.StudentId = StudentId)
     AND (Action = 'SAVE' OR IFNULL(TRIM(CertificateType), '') = '' OR r.CertificateType = CertificateType)
   ORDER BY r.Id;
END //

-- Action: SAVE records a certificate with up to six subjects and marks; GET lists as SaveGetCertificatesRecords.
CREATE OR REPLACE PROCEDURE dbo.SaveGetCertificatesSubjectsMarksRecords(IN Action VARCHAR(20), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN StudentId INT, IN RefNo VARCHAR(100), IN Term VARCHAR(50), IN Session VARCHAR(20),
  IN SrNo1 VARCHAR(10), IN Subject1 VARCHAR(100), IN Marks1 VARCHAR(20), IN SrNo2 VARCHAR(10), IN Subject2 VARCHAR(100), IN Marks2 VARCHAR(20),
  IN SrNo3 VARCHAR(10), IN Subject3 VARCHAR(100), IN Marks3 VARCHAR(20), IN SrNo4 VARCHAR(10), IN Subject4 VARCHAR(100), IN Marks4 VARCHAR(20),
  IN SrNo5 VARCHAR(10), IN Subject5 VARCHAR(100), IN Marks5 VARCHAR(20), IN SrNo6 VARCHAR(10), IN Subject6 VARCHAR(100), IN Marks6 VARCHAR(20),
  IN CertificateType VARCHAR(100), IN DateofIssue VARCHAR(30), IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(CertificateType), '') = '' OR NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Student and certificate type are required';
    ELSE
      INSERT INTO dbo.CertificatesSubjectsMarksRecords (BranchId, ClassId, SectionId, StudentId, RefNo, Term, Session, SrNo1, Subject1, Marks1,
             SrNo2, Subject2, Marks2, SrNo3, Subject3, Marks3, SrNo4, Subject4, Marks4, SrNo5, Subject5, Marks5, SrNo6, Subject6, Marks6,
             CertificateType, DateofIssue, CreatedBy, IpAddress)
      VALUES (BranchId, IFNULL(ClassId, 0), IFNULL(SectionId, 0), StudentId, RefNo, Term, Session, SrNo1, Subject1, Marks1, SrNo2, Subject2, Marks2,
              SrNo3, Subject3, Marks3, SrNo4, Subject4, Marks4, SrNo5, Subject5, Marks5, SrNo6, Subject6, Marks6, TRIM(CertificateType),
              IFNULL(dbo.ParseDate(DateofIssue), CURDATE()), IFNULL(CreatedBy, 0), IpAddress);
      SET Rmessage = 'Certificate saved successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT r.Id, r.BranchId, r.ClassId, r.SectionId, r.StudentId, r.RefNo, r.Term, r.Session, r.SrNo1, r.Subject1, r.Marks1, r.SrNo2, r.Subject2,
         r.Marks2, r.SrNo3, r.Subject3, r.Marks3, r.SrNo4, r.Subject4, r.Marks4, r.SrNo5, r.Subject5, r.Marks5, r.SrNo6, r.Subject6, r.Marks6,
         r.CertificateType, DATE_FORMAT(r.DateofIssue, '%d-%m-%Y') AS DateofIssue, DATE_FORMAT(r.CreatedOn, '%d-%m-%Y') AS CreatedOn,
         r.CreatedBy, r.IpAddress
    FROM dbo.CertificatesSubjectsMarksRecords r
   WHERE r.BranchId = BranchId AND (IFNULL(ClassId, 0) = 0 OR r.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR r.SectionId = SectionId)
     AND (IFNULL(StudentId, 0) = 0 OR r.StudentId = StudentId)
     AND (Action = 'SAVE' OR IFNULL(TRIM(CertificateType), '') = '' OR r.CertificateType = CertificateType)
   ORDER BY r.Id;
END //

-- ============================== contacts and messages of a school ==============================
-- Action: SAVE adds a contact of school CompanyMasterId (designation required), UPDATE changes contact Id,
-- GET lists. Each returns the school's contacts.
CREATE OR REPLACE PROCEDURE examptc.SaveGetContactNo(IN CompanyMasterId INT, IN Action VARCHAR(20), IN Id INT, IN Designation VARCHAR(200),
  IN PhoneNo VARCHAR(50), IN EmailId VARCHAR(200), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(Designation), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Designation is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO examptc.ContactDetails (SchoolId, Designation, PhoneNo, EmailId) VALUES (CompanyMasterId, TRIM(Designation), PhoneNo, EmailId);
    SET Rmessage = 'Contact saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE examptc.ContactDetails c SET c.Designation = TRIM(Designation), c.PhoneNo = PhoneNo, c.EmailId = EmailId
     WHERE c.Id = Id AND c.SchoolId = CompanyMasterId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Contact updated successfully', 'Contact not found or unchanged');
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT c.Id, c.SchoolId, c.Designation, c.PhoneNo, c.EmailId FROM examptc.ContactDetails c WHERE c.SchoolId = CompanyMasterId ORDER BY c.Id;
END //

-- Action: SAVE adds a message of school SchoolId (designation required), UPDATE changes message Id,
-- GET lists. Each returns the school's messages.
CREATE OR REPLACE PROCEDURE examptc.SaveGetMessageBySchool(IN Action VARCHAR(20), IN Id INT, IN CompanyCode VARCHAR(50), IN SchoolId INT,
  IN Designation VARCHAR(200), IN Message TEXT, IN Name VARCHAR(200), IN DesignationPhoto VARCHAR(500), IN MessagePhoto VARCHAR(500),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(Designation), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Designation is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO examptc.MessageBySchool (SchoolId, CompanyCode, Designation, Message, Name, DesignationPhoto, MessagePhoto)
    VALUES (SchoolId, CompanyCode, TRIM(Designation), Message, Name, DesignationPhoto, MessagePhoto);
    SET Rmessage = 'Message saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE examptc.MessageBySchool m SET m.CompanyCode = CompanyCode, m.Designation = TRIM(Designation), m.Message = Message, m.Name = Name,
           m.DesignationPhoto = DesignationPhoto, m.MessagePhoto = MessagePhoto
     WHERE m.Id = Id AND m.SchoolId = SchoolId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Message updated successfully', 'Message not found or unchanged');
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT m.Id, m.SchoolId, m.Designation, m.Message, m.Name, m.DesignationPhoto, m.MessagePhoto
    FROM examptc.MessageBySchool m WHERE m.SchoolId = SchoolId ORDER BY m.Id;
END //

-- ============================== branch details, lessons, calendar, treatments ==============================
-- The branch BranchId (every branch when 0) with its active session.
CREATE OR REPLACE PROCEDURE dbo.GetAllBranchDetails(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT b.BranchId AS BranchMasterId, b.BranchName, b.AddressLine1, b.AddressLine2, b.BranchLogo, b.AffiliationNo, b.MobileNo1, b.MobileNo2,
         IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName, fee.BranchSession(b.BranchId) AS Session
    FROM dbo.BranchMaster b WHERE IFNULL(BranchId, 0) = 0 OR b.BranchId = BranchId ORDER BY b.BranchId;
END //

-- The dates from Fromdate to Todate on which the branch has lessons planned.
CREATE OR REPLACE PROCEDURE examptc.Getstudentlist13june2023(IN BranchId INT, IN Fromdate VARCHAR(30), IN Todate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT DISTINCT DATE_FORMAT(d.LessonDate, '%d-%m-%Y') AS `Date`, d.LessonDate
    FROM dbo.LessonPlannerDate d JOIN dbo.LessonPlanner m ON m.Id = d.LessonMasterId
   WHERE m.BranchId = BranchId AND d.LessonDate BETWEEN dbo.ParseDate(Fromdate) AND dbo.ParseDate(Todate)
   ORDER BY d.LessonDate;
END //

-- The lessons from Fromdate to Todate of a teacher's class, section and subject.
CREATE OR REPLACE PROCEDURE examptc.Getstudentlist13june2023new(IN TeacherId INT, IN SubjectId INT, IN SectionId INT, IN ClassId INT, IN BranchId INT,
  IN Fromdate VARCHAR(30), IN Todate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT d.LessonMasterId, d.Id, DATE_FORMAT(d.LessonDate, '%d-%m-%Y') AS `Date`, m.TeacherId, d.Description, d.Remarks, d.ChapterName
    FROM dbo.LessonPlannerDate d JOIN dbo.LessonPlanner m ON m.Id = d.LessonMasterId
   WHERE m.BranchId = BranchId AND m.ClassId = ClassId AND m.SectionId = SectionId AND m.SubjectId = SubjectId AND m.TeacherId = TeacherId
     AND d.LessonDate BETWEEN dbo.ParseDate(Fromdate) AND dbo.ParseDate(Todate)
   ORDER BY d.LessonDate, d.Id;
END //

-- The school calendar of the branch and staff category for the month of FromDate.
CREATE OR REPLACE PROCEDURE dbo.GetSchoolCalenderNew(IN BranchId INT, IN StaffCategoryId INT, IN FromDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT dbo.ParseDate(FromDate);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT k.Day_Status, DATE_FORMAT(k.`Date`, '%d-%m-%Y') AS `Date`, k.AbsentMinHours, k.halfDayMinHours, k.PresentMinHours, k.TotalWorkingHours,
         k.Intime, k.Outtime, k.description
    FROM dbo.SchoolCalender k
   WHERE k.BranchId = BranchId AND k.StaffCategoryId = StaffCategoryId
     AND k.`Date` BETWEEN DATE_FORMAT(vDate, '%Y-%m-01') AND LAST_DAY(vDate)
   ORDER BY k.`Date`;
END //

-- The treatments given to the branch's students from Fromdate to Todate.
CREATE OR REPLACE PROCEDURE dbo.spTreatmentReport(IN BranchId INT, IN Fromdate VARCHAR(30), IN Todate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT t.Id, t.TodayDisease, t.Medician, DATE_FORMAT(t.UploadDate, '%d-%m-%Y') AS UploadDate, s.StudentName, c.ClassName,
         se.SectionName AS Section, s.RollNo, s.BloodGroup
    FROM dbo.StudentMedicalHistory t JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
   WHERE t.BranchId = BranchId AND DATE(t.UploadDate) BETWEEN dbo.ParseDate(Fromdate) AND dbo.ParseDate(Todate)
   ORDER BY t.UploadDate, t.Id;
END //

-- ============================== fee certificates ==============================
-- The two sets of a fee certificate of StudentId: the student with the branch (and, when pLetter, a
-- newly issued LetterNo), and the paid fee lines of the months FromMonthValue..ToMonthValue (calendar
-- months) of the student's active receipts; pHostel keeps only hostel fee heads, pGrouped totals the
-- lines per fee head. Rcode 0 when the student is not in the branch.
CREATE OR REPLACE PROCEDURE fee.FeeCertificateSets(IN pBranchId INT, IN pStudentId INT, IN pFrom INT, IN pTo INT, IN pName VARCHAR(100),
  IN pLetter INT, IN pHostel INT, IN pGrouped INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vLetter INT DEFAULT 0;
  DECLARE vFound INT DEFAULT (SELECT COUNT(*) FROM dbo.StudentMaster s WHERE s.StudentMasterId = pStudentId AND s.BranchId = pBranchId);
  IF vFound = 0 THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSE
    SET Rcode = 1, Rmessage = 'Success';
    IF pLetter = 1 THEN
      INSERT INTO fee.FeeCertificateLetter (BranchId, StudentId, CertificateName) VALUES (pBranchId, pStudentId, pName);
      SET vLetter = LAST_INSERT_ID();
    END IF;
  END IF;
  SELECT b.BranchId, b.BranchName, b.AddressLine1 AS BranchAddressLine1, b.AddressLine2 AS BranchAddressLine2, b.MobileNo1 AS BranchMobile1,
         b.MobileNo2 AS BranchMobile2, b.AddressLine3 AS BranchAddressLine3, bc.CityName AS BranchAddressLine4, b.AffilatedBy AS AffilationIdBy,
         b.BranchRegistrationNo, c.ClassName AS ClassMasterName, se.SectionName, s.StudentName, s.FatherName, s.MotherName, s.AdmissionNumber,
         s.HostelNo, s.EnrollmentNo, s.MobileNo1, s.AddressLine1, s.AddressLine2, s.StudentMasterId AS StudentId, b.BranchLogo, b.AffiliationNo,
         b.SchoolCode, CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' END AS Gender, DATE_FORMAT(CURDATE(), '%d-%m-%Y') AS `Date`,
         ci.CityName, fee.BranchSession(b.BranchId) AS Session, vLetter AS LetterNo
    FROM dbo.StudentMaster s JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN dbo.CityMaster ci ON ci.CityId = s.CityId LEFT JOIN dbo.CityMaster bc ON bc.CityId = b.CityId
   WHERE s.StudentMasterId = pStudentId AND s.BranchId = pBranchId;
  CREATE OR REPLACE TEMPORARY TABLE tCertLines AS
    SELECT r.BranchId, r.ReceiptNo AS Receiptno, d.StudentId, d.MonthId, d.FeeId, f.FeeName, d.GrossPayable, d.Paid
      FROM fee.FeeReceiptDetail d JOIN fee.FeeReceipt r ON r.ReceiptId = d.ReceiptId AND r.IsActive = 1
      LEFT JOIN fee.FeeMaster f ON f.FeeId = d.FeeId
     WHERE vFound > 0 AND d.StudentId = pStudentId AND r.BranchId = pBranchId AND fee.InMonthRange(d.MonthId, pFrom, pTo) = 1
       AND (pHostel = 0 OR f.FeeName LIKE '%hostel%');
  IF pGrouped = 1 THEN
    SELECT t.FeeId, t.FeeName, SUM(t.Paid) AS Paid FROM tCertLines t GROUP BY t.FeeId, t.FeeName ORDER BY t.FeeId;
  ELSE
    SELECT t.BranchId, t.Receiptno, t.StudentId, t.MonthId, t.FeeId, t.FeeName, t.GrossPayable, t.Paid,
           (SELECT SUM(x.Paid) DIV GREATEST(COUNT(DISTINCT x.MonthId), 1) FROM tCertLines x) AS PerMonthIncome,
           dbo.NumberToWords((SELECT SUM(x.Paid) FROM tCertLines x)) AS PaidInWords
      FROM tCertLines t ORDER BY t.Receiptno, t.MonthId, t.FeeId;
  END IF;
  DROP TEMPORARY TABLE tCertLines;
END //

-- Fee certificate (with a letter number). Action: any value.
CREATE OR REPLACE PROCEDURE fee.FeeCertificate(IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN FromMonthValue INT, IN ToMonthValue INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.FeeCertificateSets(BranchId, StudentId, FromMonthValue, ToMonthValue, 'FeeCertificate', 1, 0, 0, Rcode, Rmessage) //

-- Fee certificate of what was payable and paid. Action: any value.
CREATE OR REPLACE PROCEDURE fee.FeeCertificate_Payable(IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN FromMonthValue INT,
  IN ToMonthValue INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.FeeCertificateSets(BranchId, StudentId, FromMonthValue, ToMonthValue, 'Payable', 0, 0, 0, Rcode, Rmessage) //

-- Hostel fee certificate: only the hostel fee heads.
CREATE OR REPLACE PROCEDURE fee.HostelFeeCertificate(IN BranchId INT, IN StudentId INT, IN FromMonthValue INT, IN ToMonthValue INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.FeeCertificateSets(BranchId, StudentId, FromMonthValue, ToMonthValue, 'Hostel', 0, 1, 0, Rcode, Rmessage) //

-- Fee certificate with the income per month. Action: any value.
CREATE OR REPLACE PROCEDURE fee.FeeCertificateBradavex(IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN FromMonthValue INT,
  IN ToMonthValue INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.FeeCertificateSets(BranchId, StudentId, FromMonthValue, ToMonthValue, 'Bradavex', 0, 0, 0, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE fee.FeeCertificateCyteria2024(IN BranchId INT, IN StudentId INT, IN FromMonthValue INT, IN ToMonthValue INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.FeeCertificateSets(BranchId, StudentId, FromMonthValue, ToMonthValue, 'Cyteria', 0, 0, 0, Rcode, Rmessage) //

-- Fee certificate totalled per fee head, with a letter number.
CREATE OR REPLACE PROCEDURE fee.FeeCertificateGalnebex(IN BranchId INT, IN StudentId INT, IN FromMonthValue INT, IN ToMonthValue INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.FeeCertificateSets(BranchId, StudentId, FromMonthValue, ToMonthValue, 'Galnebex', 1, 0, 1, Rcode, Rmessage) //

-- Fee certificates with the amount paid in words. Action: any value.
CREATE OR REPLACE PROCEDURE fee.FeeCertificateLandeTia(IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN FromMonthValue INT,
  IN ToMonthValue INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.FeeCertificateSets(BranchId, StudentId, FromMonthValue, ToMonthValue, 'LandeTia', 0, 0, 0, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE fee.FeeCertificateZENRATIA(IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN FromMonthValue INT,
  IN ToMonthValue INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.FeeCertificateSets(BranchId, StudentId, FromMonthValue, ToMonthValue, 'ZENRATIA', 0, 0, 0, Rcode, Rmessage) //

-- Annexure: the student with the total paid per fee head over all active receipts.
CREATE OR REPLACE PROCEDURE fee.AnnexureCertificateSOLROTIA(IN BranchId INT, IN StudentId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = IF(EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId), 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Success', 'Student not found');
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.AdmissionNumber, c.ClassName, b.BranchName,
         fee.BranchSession(b.BranchId) AS Session, d.FeeId, f.FeeName, SUM(d.Paid) AS Paid
    FROM dbo.StudentMaster s JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN fee.FeeReceiptDetail d ON d.StudentId = s.StudentMasterId
    JOIN fee.FeeReceipt r ON r.ReceiptId = d.ReceiptId AND r.IsActive = 1 AND r.BranchId = s.BranchId
    LEFT JOIN fee.FeeMaster f ON f.FeeId = d.FeeId
   WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId
   GROUP BY s.StudentMasterId, s.StudentName, s.FatherName, s.AdmissionNumber, c.ClassName, b.BranchName, b.BranchId, d.FeeId, f.FeeName
   ORDER BY d.FeeId;
END //

-- Certificate rows of the students tAdmno (admission numbers) of the branch, with their age today.
CREATE OR REPLACE PROCEDURE examptc.GameEventsRows(IN pBranchId INT)
BEGIN
  SELECT s.StudentName, s.FatherName, s.MotherName, s.AddressLine1, DATE_FORMAT(s.AdmissionDate, '%d-%m-%Y') AS AdmissionDate,
         TIMESTAMPDIFF(YEAR, s.DOB, CURDATE()) AS `Year`, MOD(TIMESTAMPDIFF(MONTH, s.DOB, CURDATE()), 12) AS `Month`,
         DATEDIFF(CURDATE(), DATE_ADD(s.DOB, INTERVAL TIMESTAMPDIFF(MONTH, s.DOB, CURDATE()) MONTH)) AS Days,
         DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, s.AadharNumber, s.SRNNo, s.ClassId AS CurrentClassId, s.AdmissionNumber, s.MobileNo1,
         b.BranchId, b.BranchName, b.AddressLine1 AS BranchAddress, b.MobileNo1 AS BranchMobile, IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName, c.ClassName,
         se.SectionName, b.MobileNo2 AS BranchPhoneNo, DATE_FORMAT(CURDATE(), '%d-%m-%Y') AS `date`, s.ImagePath AS StudentImage, b.BranchLogo,
         s.FatherJobName AS FatherJob, s.FatherMaxQualificationName AS FatherMaxQualification, s.MotherJobName AS MotherJob,
         s.MotherMaxQualificationName AS MotherMaxQualification, CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' END AS Gender,
         s.FatherAadharNo, s.MotherAadharNo, s.BloodGroup, cat.CategoryName, s.PermanentEducationNum, s.StudentMasterId AS LetterNo,
         IFNULL(s.FeeGroupId, 0) AS FeeGroupId, DATE_FORMAT(s.AdmissionDate, '%d-%m-%Y') AS ClassDate
    FROM dbo.StudentMaster s JOIN examptc.tAdmno t ON t.Admno = s.AdmissionNumber
    JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN dbo.CategoryMaster cat ON cat.CategoryId = s.CategoryId
   WHERE s.BranchId = pBranchId ORDER BY s.StudentName;
END //

-- The certificate row of the student with admission number Admno.
CREATE OR REPLACE PROCEDURE dbo.GameEventsCertificate(IN BranchId INT, IN Admno VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE examptc.tAdmno AS SELECT CAST(Admno AS CHAR(50)) AS Admno;
  SET Rcode = IF(EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.AdmissionNumber = Admno AND s.BranchId = BranchId), 1, 0);
  SET Rmessage = IF(Rcode = 1, 'Success', 'Student not found');
  CALL examptc.GameEventsRows(BranchId);
  DROP TEMPORARY TABLE examptc.tAdmno;
END //

-- The certificate rows of the students of Admno ([{Admno}]).
CREATE OR REPLACE PROCEDURE examptc.GameEventsCertificateNew(IN BranchId INT, IN Admno LONGTEXT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE examptc.tAdmno AS
    SELECT DISTINCT j.Admno FROM JSON_TABLE(IFNULL(Admno, '[]'), '$[*]' COLUMNS (Admno VARCHAR(50) PATH '$.Admno')) j WHERE j.Admno IS NOT NULL;
  SET Rcode = 1, Rmessage = 'Success';
  CALL examptc.GameEventsRows(BranchId);
  DROP TEMPORARY TABLE examptc.tAdmno;
END //

-- Action: SAVE adds a subject/stream change of StudentId, UPDATE changes request Id, DELETE removes
-- request Id, GETALL lists. Returns the branch and the branch's requests (of StudentId when given).
CREATE OR REPLACE PROCEDURE dbo.GetSaveShiftSubjectandStream(IN Action VARCHAR(20), IN BranchId INT, IN StudentId INT, IN ClassId INT, IN SectionId INT,
  IN SubjectToChange VARCHAR(200), IN ChangedSubject VARCHAR(200), IN ChallanAmount VARCHAR(50), IN Value VARCHAR(100), IN CreatedBy VARCHAR(50),
  IN UpdatedBy VARCHAR(50), IN Id VARCHAR(20), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Student not found';
    ELSE
      INSERT INTO dbo.ShiftSubjectAndStream (BranchId, StudentId, ClassId, SectionId, SubjectToChange, ChangedSubject, ChallanAmount, Value, CreatedBy)
      VALUES (BranchId, StudentId, IFNULL(ClassId, 0), IFNULL(SectionId, 0), SubjectToChange, ChangedSubject, ChallanAmount, Value, CreatedBy);
      SET Rmessage = 'Saved successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.ShiftSubjectAndStream x SET x.SubjectToChange = SubjectToChange, x.ChangedSubject = ChangedSubject, x.ChallanAmount = ChallanAmount,
           x.Value = Value, x.UpdatedBy = UpdatedBy, x.UpdatedOn = NOW()
     WHERE x.Id = CAST(Id AS INT) AND x.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Updated successfully', 'Record not found');
  ELSEIF Action = 'DELETE' THEN
    DELETE x FROM dbo.ShiftSubjectAndStream x WHERE x.Id = CAST(Id AS INT) AND x.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Deleted successfully', 'Record not found');
  ELSEIF Action <> 'GETALL' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT b.BranchId, b.BranchName, b.AddressLine1, b.BranchLogo, b.MobileNo1, fee.BranchSession(b.BranchId) AS Session
    FROM dbo.BranchMaster b WHERE b.BranchId = BranchId;
  SELECT x.Id, x.BranchId, x.StudentId, s.StudentName, s.AdmissionNumber, c.ClassName, se.SectionName, x.SubjectToChange, x.ChangedSubject,
         x.ChallanAmount, x.Value, x.CreatedBy, x.UpdatedBy, DATE_FORMAT(x.CreatedOn, '%d-%m-%Y') AS CreatedOn
    FROM dbo.ShiftSubjectAndStream x JOIN dbo.StudentMaster s ON s.StudentMasterId = x.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
   WHERE x.BranchId = BranchId AND (Action IN ('GETALL', 'UPDATE', 'DELETE') OR IFNULL(StudentId, 0) = 0 OR x.StudentId = StudentId)
   ORDER BY x.Id;
END //

-- ============================== income / expense ==============================
-- The name of firm Id (stockinventory.FirmMaster).
CREATE OR REPLACE FUNCTION fee.FirmName(pId INT) RETURNS VARCHAR(200)
  RETURN (SELECT f.FirmName FROM stockinventory.FirmMaster f WHERE f.Id = pId) //

DELIMITER ;
-- A transaction with its head, category, firm, branch and who last changed it.
CREATE OR REPLACE VIEW fee.IncomeExpenseTransactionDetail AS
SELECT t.BranchId, t.CategoryId, t.ModeId, IF(t.ModeId = 1, 'Income', 'Expense') AS ModeName, t.HeadId, h.HeadName, c.CategoryName,
       t.TransactionId, t.BranchTransactionId, t.Amount, DATE_FORMAT(t.TransactionDate, '%d-%m-%Y') AS TransactionDate, t.TransactionDate AS TDate,
       t.Narration, t.FirmId, fee.FirmName(t.FirmId) AS FirmName, t.BillNo, t.BillDocument, t.PaymentMode, t.BankName, t.ChequeTransNo,
       DATE_FORMAT(t.CheckTransactionDate, '%d-%m-%Y') AS CheckTransactionDate, t.ReceiptNoRemarks, t.CreatedBy, t.IsActive,
       DATE_FORMAT(t.CreatedOn, '%d-%m-%Y') AS CreatedOn, b.BranchName, b.AddressLine1, b.AddressLine2,
       IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName, fee.BranchSession(t.BranchId) AS Session,
       IF(t.PaymentMode = 'Cash', t.Amount, 0) AS Cash, IF(t.PaymentMode = 'Cash', 0, t.Amount) AS Online,
       st.StaffName AS Staffname, DATE_FORMAT(t.UpdatedOn, '%d-%m-%Y') AS UpdatedOn
  FROM fee.IncomeExpenseTransaction t
  JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
  LEFT JOIN fee.IncomeExpenseHead h ON h.HeadId = t.HeadId
  LEFT JOIN fee.IncomeExpenseCategory c ON c.CategoryId = t.CategoryId
  LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = t.UpdatedBy;
DELIMITER //

-- Saves a transaction (amount > 0 and a head of the branch required) with the branch's next number.
CREATE OR REPLACE PROCEDURE fee.SaveIncomeExpenseTransaction(IN pBranchId INT, IN pModeId INT, IN pCategoryId INT, IN pHeadId INT, IN pAmount INT,
  IN pDate VARCHAR(30), IN pCheckDate VARCHAR(30), IN pRemarks VARCHAR(500), IN pNarration VARCHAR(1000), IN pFirmId INT, IN pBillNo VARCHAR(100),
  IN pBillDocument VARCHAR(500), IN pPaymentMode VARCHAR(50), IN pBankName VARCHAR(200), IN pChequeTransNo VARCHAR(100), IN pCreatedBy INT,
  IN pIsActive INT, IN pIp VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500), OUT vId INT)
BEGIN
  SET vId = 0;
  IF IFNULL(pAmount, 0) <= 0 THEN
    SET Rcode = 0, Rmessage = 'Amount is required';
  ELSEIF NOT EXISTS (SELECT 1 FROM fee.IncomeExpenseHead h WHERE h.HeadId = pHeadId AND h.BranchId = pBranchId) THEN
    SET Rcode = 0, Rmessage = 'Head not found';
  ELSE
    INSERT INTO fee.IncomeExpenseTransaction (BranchId, BranchTransactionId, ModeId, CategoryId, HeadId, Amount, TransactionDate, CheckTransactionDate,
           ReceiptNoRemarks, Narration, FirmId, BillNo, BillDocument, PaymentMode, BankName, ChequeTransNo, IsActive, CreatedBy, IpAddress)
    SELECT pBranchId, IFNULL(MAX(x.BranchTransactionId), 0) + 1,
           IF(IFNULL(pModeId, 0) = 0, (SELECT h.ModeId FROM fee.IncomeExpenseHead h WHERE h.HeadId = pHeadId), pModeId),
           IF(IFNULL(pCategoryId, 0) = 0, (SELECT h.CategoryId FROM fee.IncomeExpenseHead h WHERE h.HeadId = pHeadId), pCategoryId),
           pHeadId, pAmount, IFNULL(dbo.ParseDate(pDate), CURDATE()), dbo.ParseDate(pCheckDate), pRemarks, pNarration, IFNULL(pFirmId, 0),
           pBillNo, pBillDocument, pPaymentMode, pBankName, pChequeTransNo, IFNULL(pIsActive, 1), IFNULL(pCreatedBy, 0), pIp
      FROM fee.IncomeExpenseTransaction x WHERE x.BranchId = pBranchId;
    SET vId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Transaction saved successfully';
  END IF;
END //

-- Cancels transaction pId of the branch (IsActive 0, by pBy).
CREATE OR REPLACE PROCEDURE fee.CancelIncomeExpenseTransaction(IN pBranchId INT, IN pId INT, IN pBy INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE fee.IncomeExpenseTransaction t SET t.IsActive = 0, t.UpdatedBy = pBy, t.UpdatedOn = NOW()
   WHERE t.TransactionId = pId AND t.BranchId = pBranchId AND t.IsActive = 1;
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Transaction cancelled successfully', 'Transaction not found');
END //

-- Action: SAVE adds a transaction and returns it; GETPARTICULAR returns TransactionId; GET lists the
-- branch's active transactions; CANCEL cancels TransactionId and returns it.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetIncomeExpenseTransaction(IN Action VARCHAR(20), IN TransactionId INT, IN ModeId INT, IN CategoryId INT,
  IN HeadId INT, IN BranchId INT, IN Amount INT, IN TransactionDate VARCHAR(30), IN Narration VARCHAR(1000), IN FirmId INT, IN BillNo VARCHAR(100),
  IN BillDocument VARCHAR(500), IN PaymentMode VARCHAR(50), IN BankName VARCHAR(200), IN ChequeTransNo VARCHAR(100), IN CreatedBy INT,
  IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT TransactionId;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    CALL fee.SaveIncomeExpenseTransaction(BranchId, ModeId, CategoryId, HeadId, Amount, TransactionDate, NULL, NULL, Narration, FirmId, BillNo,
         BillDocument, PaymentMode, BankName, ChequeTransNo, CreatedBy, IsActive, ipAddress, Rcode, Rmessage, vId);
  ELSEIF Action = 'CANCEL' THEN
    CALL fee.CancelIncomeExpenseTransaction(BranchId, TransactionId, CreatedBy, Rcode, Rmessage);
  ELSEIF Action NOT IN ('GET', 'GETPARTICULAR') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT * FROM fee.IncomeExpenseTransactionDetail d
   WHERE d.BranchId = BranchId AND ((Action = 'GET' AND d.IsActive = 1) OR (Action <> 'GET' AND d.TransactionId = vId))
   ORDER BY d.TDate, d.TransactionId;
END //

-- As AddUpdateGetIncomeExpenseTransaction, with the cheque date and the receipt number remarks.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetIncomeExpenseTransactionDalhouise(IN Action VARCHAR(20), IN ReceiptNoRemarks VARCHAR(500),
  IN TransactionId INT, IN ModeId INT, IN CategoryId INT, IN HeadId INT, IN BranchId INT, IN Amount INT, IN TransactionDate VARCHAR(30),
  IN CheckTransactionDate VARCHAR(30), IN Narration VARCHAR(1000), IN FirmId INT, IN BillNo VARCHAR(100), IN BillDocument VARCHAR(500),
  IN PaymentMode VARCHAR(50), IN BankName VARCHAR(200), IN ChequeTransNo VARCHAR(100), IN CreatedBy INT, IN IsActive INT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT TransactionId;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    CALL fee.SaveIncomeExpenseTransaction(BranchId, ModeId, CategoryId, HeadId, Amount, TransactionDate, CheckTransactionDate, ReceiptNoRemarks,
         Narration, FirmId, BillNo, BillDocument, PaymentMode, BankName, ChequeTransNo, CreatedBy, IsActive, ipAddress, Rcode, Rmessage, vId);
  ELSEIF Action = 'CANCEL' THEN
    CALL fee.CancelIncomeExpenseTransaction(BranchId, TransactionId, CreatedBy, Rcode, Rmessage);
  ELSEIF Action NOT IN ('GET', 'GETPARTICULAR') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT * FROM fee.IncomeExpenseTransactionDetail d
   WHERE d.BranchId = BranchId AND ((Action = 'GET' AND d.IsActive = 1) OR (Action <> 'GET' AND d.TransactionId = vId))
   ORDER BY d.TDate, d.TransactionId;
END //

-- Action: UPDATE changes transaction TransactionId of the branch (amount > 0 required).
CREATE OR REPLACE PROCEDURE fee.UpdateIncomeExpenseTransaction(IN Action VARCHAR(20), IN TransactionId INT, IN BranchId INT, IN Amount INT,
  IN TransactionDate VARCHAR(30), IN Narration VARCHAR(1000), IN HeadName VARCHAR(200), IN HeadId INT, IN BillNo VARCHAR(100),
  IN BillDocument VARCHAR(500), IN PaymentMode VARCHAR(50), IN BankName VARCHAR(200), IN ChequeTransNo VARCHAR(100), IN CreatedBy INT,
  IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'UPDATE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF IFNULL(Amount, 0) <= 0 THEN
    SET Rcode = 0, Rmessage = 'Amount is required';
  ELSE
    UPDATE fee.IncomeExpenseTransaction t
       SET t.Amount = Amount, t.TransactionDate = IFNULL(dbo.ParseDate(TransactionDate), t.TransactionDate), t.Narration = Narration,
           t.HeadId = IF(IFNULL(HeadId, 0) = 0, t.HeadId, HeadId), t.BillNo = BillNo, t.BillDocument = BillDocument, t.PaymentMode = PaymentMode,
           t.BankName = BankName, t.ChequeTransNo = ChequeTransNo, t.IsActive = IFNULL(IsActive, t.IsActive), t.UpdatedBy = CreatedBy, t.UpdatedOn = NOW()
     WHERE t.TransactionId = TransactionId AND t.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Transaction updated successfully', 'Transaction not found');
  END IF;
END //

-- The next transaction number of the branch.
CREATE OR REPLACE PROCEDURE dbo.GetIncomeTransactionReciptNo(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT IFNULL(MAX(t.BranchTransactionId), 0) + 1 AS BranchTransactionId FROM fee.IncomeExpenseTransaction t WHERE t.BranchId = BranchId;
END //

-- The cancelled transactions of the branch, with who cancelled them and when.
CREATE OR REPLACE PROCEDURE fee.GetDeleteIncomeExpenseTransaction(IN Schoolid INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT * FROM fee.IncomeExpenseTransactionDetail d WHERE d.BranchId = BranchId AND d.IsActive = 0 ORDER BY d.TDate, d.TransactionId;
END //

-- Action: GET lists the active transactions from Date to EndDate (of ModeId / HeadId when not 0).
CREATE OR REPLACE PROCEDURE fee.GetIncomeExpenseReport(IN Action VARCHAR(20), IN ModeId INT, IN BranchId INT, IN HeadId BIGINT, IN `Date` VARCHAR(30),
  IN EndDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT * FROM fee.IncomeExpenseTransactionDetail d
   WHERE Action = 'GET' AND d.BranchId = BranchId AND d.IsActive = 1 AND (IFNULL(ModeId, 0) = 0 OR d.ModeId = ModeId)
     AND (IFNULL(HeadId, 0) = 0 OR d.HeadId = HeadId)
     AND d.TDate BETWEEN IFNULL(dbo.ParseDate(`Date`), '1900-01-01') AND IFNULL(dbo.ParseDate(EndDate), IFNULL(dbo.ParseDate(`Date`), CURDATE()))
   ORDER BY d.TDate, d.TransactionId;
END //

-- Action: GET lists the active transactions from FromDate to ToDate with their cash / online amounts.
CREATE OR REPLACE PROCEDURE fee.GetIncomeExpenseReportTwo(IN Action VARCHAR(20), IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT * FROM fee.IncomeExpenseTransactionDetail d
   WHERE Action = 'GET' AND d.BranchId = BranchId AND d.IsActive = 1 AND d.TDate BETWEEN dbo.ParseDate(FromDate) AND dbo.ParseDate(ToDate)
   ORDER BY d.TDate, d.TransactionId;
END //

-- Action: GET totals, from FromDate to ToDate, the fee collected (active receipts), the other income
-- and the expenses, in cash and online, and what is in hand.
CREATE OR REPLACE PROCEDURE fee.GetDailyCashTotalReport(IN Action VARCHAR(20), IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT dbo.ParseDate(FromDate);
  DECLARE vTo DATE DEFAULT dbo.ParseDate(ToDate);
  SET Rcode = 1, Rmessage = 'Success';
  SELECT x.FeeCollectionCash, x.OtherIncomeCash, x.ExpenseCash, x.FeeCollectionCash + x.OtherIncomeCash - x.ExpenseCash AS CashinHand,
         x.FeeCollectionOnline, x.OtherIncomeOnline, x.ExpenseOnline, x.FeeCollectionOnline + x.OtherIncomeOnline - x.ExpenseOnline AS OnlineinHand,
         x.FeeCollectionCash + x.FeeCollectionOnline AS FeeCollection, x.OtherIncomeCash + x.OtherIncomeOnline AS OtherIncome,
         x.ExpenseCash + x.ExpenseOnline AS Expense,
         x.FeeCollectionCash + x.FeeCollectionOnline + x.OtherIncomeCash + x.OtherIncomeOnline - x.ExpenseCash - x.ExpenseOnline AS Total
    FROM (SELECT
      CAST(IFNULL((SELECT SUM(r.Amount) FROM fee.FeeReceipt r WHERE r.BranchId = BranchId AND r.IsActive = 1 AND r.PaymentMode = 'Cash'
                     AND r.ReceiptDate BETWEEN vFrom AND vTo), 0) AS INT) AS FeeCollectionCash,
      CAST(IFNULL((SELECT SUM(r.Amount) FROM fee.FeeReceipt r WHERE r.BranchId = BranchId AND r.IsActive = 1 AND IFNULL(r.PaymentMode, '') <> 'Cash'
                     AND r.ReceiptDate BETWEEN vFrom AND vTo), 0) AS INT) AS FeeCollectionOnline,
      IFNULL((SELECT SUM(t.Amount) FROM fee.IncomeExpenseTransaction t WHERE t.BranchId = BranchId AND t.IsActive = 1 AND t.ModeId = 1
                AND t.PaymentMode = 'Cash' AND t.TransactionDate BETWEEN vFrom AND vTo), 0) AS OtherIncomeCash,
      IFNULL((SELECT SUM(t.Amount) FROM fee.IncomeExpenseTransaction t WHERE t.BranchId = BranchId AND t.IsActive = 1 AND t.ModeId = 1
                AND IFNULL(t.PaymentMode, '') <> 'Cash' AND t.TransactionDate BETWEEN vFrom AND vTo), 0) AS OtherIncomeOnline,
      IFNULL((SELECT SUM(t.Amount) FROM fee.IncomeExpenseTransaction t WHERE t.BranchId = BranchId AND t.IsActive = 1 AND t.ModeId = 2
                AND t.PaymentMode = 'Cash' AND t.TransactionDate BETWEEN vFrom AND vTo), 0) AS ExpenseCash,
      IFNULL((SELECT SUM(t.Amount) FROM fee.IncomeExpenseTransaction t WHERE t.BranchId = BranchId AND t.IsActive = 1 AND t.ModeId = 2
                AND IFNULL(t.PaymentMode, '') <> 'Cash' AND t.TransactionDate BETWEEN vFrom AND vTo), 0) AS ExpenseOnline) x
   WHERE Action = 'GET';
END //

-- The active transactions from Fromdate to Todate, and the branch's categories.
CREATE OR REPLACE PROCEDURE dbo.IncomeExpenseLedgerReport(IN BranchId INT, IN Todate VARCHAR(30), IN Fromdate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT * FROM fee.IncomeExpenseTransactionDetail d
   WHERE d.BranchId = BranchId AND d.IsActive = 1 AND d.TDate BETWEEN dbo.ParseDate(Fromdate) AND dbo.ParseDate(Todate)
   ORDER BY d.CategoryId, d.TDate, d.TransactionId;
  SELECT c.BranchId, c.CategoryName, c.CategoryId FROM fee.IncomeExpenseCategory c WHERE c.BranchId = BranchId AND c.IsActive = 1 ORDER BY c.CategoryName;
END //

-- Per category and head: the income and expense of the active transactions from Fromdate to Todate.
CREATE OR REPLACE PROCEDURE dbo.IncomeExpenseLedgerReportNewOne(IN BranchId INT, IN Todate VARCHAR(30), IN Fromdate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT d.CategoryId, d.CategoryName, d.HeadId, d.HeadName, SUM(IF(d.ModeId = 1, d.Amount, 0)) AS Income, SUM(IF(d.ModeId = 2, d.Amount, 0)) AS Expense
    FROM fee.IncomeExpenseTransactionDetail d
   WHERE d.BranchId = BranchId AND d.IsActive = 1 AND d.TDate BETWEEN dbo.ParseDate(Fromdate) AND dbo.ParseDate(Todate)
   GROUP BY d.CategoryId, d.CategoryName, d.HeadId, d.HeadName ORDER BY d.CategoryName, d.HeadName;
END //

-- ============================== hostel daily attendance ==============================
-- Per hostel (building) of the branch: its students and how many are in / out by today's last entry.
CREATE OR REPLACE PROCEDURE examptc.GetStudentHostelDailyAttendance(IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT x.BuildingId, x.BuildingName, COUNT(*) AS TotalStudent, SUM(x.LastStatus = 'In') AS PresentStudent, SUM(x.LastStatus = 'Out') AS OutStudent,
         SUM(x.LastStatus IS NULL) AS NotMarked, DATE_FORMAT(CURDATE(), '%d-%m-%Y') AS `Date`
    FROM (SELECT bm.BuildingId, bm.BuildingName,
                 (SELECT e.EntryStatus FROM hostel.StudentEntry e WHERE e.StudentId = s.StudentMasterId AND e.EntryDate = CURDATE()
                   ORDER BY e.EntryId DESC LIMIT 1) AS LastStatus
            FROM hostel.AssignBed h JOIN dbo.StudentMaster s ON s.StudentMasterId = h.StudentId AND s.IsActive = 1
            JOIN hostel.BedLocation bm ON bm.BedId = h.BedId
           WHERE h.IsActive = 1 AND s.BranchId = BranchId) x
   GROUP BY x.BuildingId, x.BuildingName ORDER BY x.BuildingName;
END //

-- Action: HOSTEL counts the branch's active hostel students per hostel, HOUSE its active students per house.
CREATE OR REPLACE PROCEDURE dbo.StrengthDalhousie(IN Action VARCHAR(20), IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = IF(Action IN ('HOSTEL', 'HOUSE'), 1, 0), Rmessage = IF(Action IN ('HOSTEL', 'HOUSE'), 'Success', 'Unknown action');
  IF Action = 'HOUSE' THEN
    SELECT IFNULL(s.HouseName, '') AS Name, COUNT(*) AS TotalStudent,
           SUM(s.GenderId = 1) AS Boys, SUM(s.GenderId = 2) AS Girls
      FROM dbo.StudentMaster s WHERE s.BranchId = BranchId AND s.IsActive = 1 GROUP BY s.HouseName ORDER BY s.HouseName;
  ELSE
    SELECT bm.BuildingName AS Name, COUNT(*) AS TotalStudent, SUM(s.GenderId = 1) AS Boys, SUM(s.GenderId = 2) AS Girls
      FROM hostel.AssignBed h JOIN dbo.StudentMaster s ON s.StudentMasterId = h.StudentId AND s.IsActive = 1
      JOIN hostel.BedLocation bm ON bm.BedId = h.BedId
     WHERE Action = 'HOSTEL' AND h.IsActive = 1 AND s.BranchId = BranchId GROUP BY bm.BuildingName ORDER BY bm.BuildingName;
  END IF;
END //

-- ============================== ranks, subject totals, final report ==============================
-- Saves the percentage and marks (and attendance) of the students of RankList ([{StudentId, Percentage,
-- Marks[, Attendance]}]) in place of what they had.
CREATE OR REPLACE PROCEDURE fee.SaveRankRows(IN pRankList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO fee.StudentRank (StudentId, Percentage, Marks, Attendance)
  SELECT s.StudentMasterId, IFNULL(j.Percentage, 0), IFNULL(j.Marks, 0), j.Attendance
    FROM JSON_TABLE(IFNULL(pRankList, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', Percentage DECIMAL(6,2) PATH '$.Percentage',
         Marks DECIMAL(10,2) PATH '$.Marks', Attendance VARCHAR(50) PATH '$.Attendance')) j
    JOIN dbo.StudentMaster s ON s.StudentMasterId = CAST(NULLIF(TRIM(j.StudentId), '') AS INT)
  ON DUPLICATE KEY UPDATE Percentage = VALUES(Percentage), Marks = VALUES(Marks), Attendance = IFNULL(VALUES(Attendance), fee.StudentRank.Attendance),
     UpdatedOn = NOW();
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Rank saved successfully', 'No student to rank');
END //

CREATE OR REPLACE PROCEDURE fee.SaveRank(IN RankList LONGTEXT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.SaveRankRows(RankList, Rcode, Rmessage) //
CREATE OR REPLACE PROCEDURE fee.SaveRank2223(IN RankList LONGTEXT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.SaveRankRows(RankList, Rcode, Rmessage) //
CREATE OR REPLACE PROCEDURE fee.SaveRank2324(IN RankList LONGTEXT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.SaveRankRows(RankList, Rcode, Rmessage) //
CREATE OR REPLACE PROCEDURE fee.SaveRank2324att(IN RankList LONGTEXT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
  CALL fee.SaveRankRows(RankList, Rcode, Rmessage) //

-- The ranked students of ClassId: rank in the class and in the section by percentage.
CREATE OR REPLACE PROCEDURE fee.Getrank(IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.RollNo, s.AdmissionNumber, c.ClassName, s.ImagePath, se.SectionName,
         RANK() OVER (ORDER BY r.Percentage DESC) AS ClassRank, r.Percentage, r.Marks,
         RANK() OVER (PARTITION BY s.SectionId ORDER BY r.Percentage DESC) AS SectionRank
    FROM fee.StudentRank r JOIN dbo.StudentMaster s ON s.StudentMasterId = r.StudentId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
   WHERE s.ClassId = ClassId AND s.IsActive = 1
   ORDER BY ClassRank, s.StudentName;
END //

-- Saves the subject marks of SubjectTotal ([{StudentId, Marks, SubjectId, BranchId, Session, SectionId, ClassId, Term, classname}]).
CREATE OR REPLACE PROCEDURE fee.SaveSubjectTotal(IN SubjectTotal LONGTEXT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  INSERT INTO fee.StudentSubjectTotal (BranchId, Session, ClassId, SectionId, Term, StudentId, SubjectId, Marks, ClassName)
  SELECT j.BranchId, j.Session, j.ClassId, j.SectionId, j.Term, j.StudentId, j.SubjectId, IFNULL(j.Marks, 0), j.classname
    FROM JSON_TABLE(IFNULL(SubjectTotal, '[]'), '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', Marks DECIMAL(10,2) PATH '$.Marks',
         SubjectId INT PATH '$.SubjectId', BranchId INT PATH '$.BranchId', Session VARCHAR(20) PATH '$.Session', SectionId INT PATH '$.SectionId',
         ClassId INT PATH '$.ClassId', Term VARCHAR(50) PATH '$.Term', classname VARCHAR(100) PATH '$.classname')) j
   WHERE j.StudentId IS NOT NULL AND j.SubjectId IS NOT NULL AND j.Term IS NOT NULL
  ON DUPLICATE KEY UPDATE Marks = VALUES(Marks), Session = VALUES(Session), ClassName = VALUES(ClassName);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Subject total saved successfully', 'No marks given');
END //

-- The branch, and per subject of the class / section / term: the students and how many scored
-- above 90, 80, ... 33 and below 33.
CREATE OR REPLACE PROCEDURE fee.getStudentSubjectTotal(IN ClassId INT, IN BranchId INT, IN SectionId INT, IN Term VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT b.BranchId, IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName, b.BranchName AS BranchCode, b.MobileNo1, b.MobileNo2,
         b.AddressLine1, b.AddressLine2, b.BranchName AS SocityName, b.AffilatedBy, b.AffiliationNo, b.SchoolCode, b.EmailId,
         NULL AS WebsiteUrl, b.BranchLogo, ci.CityName AS Palace, DATE_FORMAT(CURDATE(), '%d-%m-%Y') AS Releasingdate, NULL AS TeacherSignaturePath
    FROM dbo.BranchMaster b LEFT JOIN dbo.CityMaster ci ON ci.CityId = b.CityId WHERE b.BranchId = BranchId;
  SELECT t.BranchId AS Branchid, sb.SubjectName, COUNT(*) AS TotalStudent, SUM(t.Marks > 90) AS Above90, SUM(t.Marks > 80) AS Above80,
         SUM(t.Marks > 70) AS Above70, SUM(t.Marks > 60) AS Above60, SUM(t.Marks > 50) AS Above50, SUM(t.Marks > 40) AS Above40,
         SUM(t.Marks >= 33) AS Above33, SUM(t.Marks < 33) AS below33, c.ClassName AS Class, t.Term, MAX(t.Session) AS Session, se.SectionName AS Section
    FROM fee.StudentSubjectTotal t LEFT JOIN dbo.SubjectMaster sb ON sb.SubjectId = t.SubjectId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = t.ClassId LEFT JOIN dbo.SectionMaster se ON se.SectionId = t.SectionId
   WHERE t.BranchId = BranchId AND t.ClassId = ClassId AND t.SectionId = SectionId AND t.Term = Term
   GROUP BY t.BranchId, t.SubjectId, sb.SubjectName, c.ClassName, t.Term, se.SectionName ORDER BY sb.SubjectName;
END //

-- The final report rows of the class / section's students.
CREATE OR REPLACE PROCEDURE examptc.FinalReportRows(IN pBranchId INT, IN pClassId INT, IN pSectionId INT)
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, c.ClassName, se.SectionName, f.Ptm1, f.Ptm2, f.Ptm3, f.FeeProblem,
         f.Transport, f.Descriptions, f.Academic, f.Attendance, f.Remarks
    FROM dbo.StudentMaster s JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId
    LEFT JOIN examptc.FinalReport f ON f.StudentId = s.StudentMasterId
   WHERE s.BranchId = pBranchId AND s.ClassId = pClassId AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId) AND s.IsActive = 1
   ORDER BY s.StudentName;
END //

-- Action: SAVE writes the rows of FinalReport ([{BranchId, StudentId, Ptm1, ...}]) in place of the
-- students' reports; GET changes nothing. Both return the class / section's rows.
CREATE OR REPLACE PROCEDURE examptc.sp_FinalReport(IN FinalReport LONGTEXT, IN Action VARCHAR(20), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN CreatedBy INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    INSERT INTO examptc.FinalReport (BranchId, StudentId, Ptm1, Ptm2, Ptm3, FeeProblem, Transport, Descriptions, Academic, Attendance, Remarks, CreatedBy)
    SELECT s.BranchId, s.StudentMasterId, j.Ptm1, j.Ptm2, j.Ptm3, j.FeeProblem, j.Transport, j.Descriptions, j.Academic, j.Attendance, j.Remarks,
           IFNULL(CreatedBy, 0)
      FROM JSON_TABLE(IFNULL(FinalReport, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', Ptm1 VARCHAR(200) PATH '$.Ptm1',
           Ptm2 VARCHAR(200) PATH '$.Ptm2', Ptm3 VARCHAR(200) PATH '$.Ptm3', FeeProblem VARCHAR(500) PATH '$.FeeProblem',
           Transport VARCHAR(200) PATH '$.Transport', Descriptions VARCHAR(1000) PATH '$.Descriptions', Academic VARCHAR(500) PATH '$.Academic',
           Attendance VARCHAR(200) PATH '$.Attendance', Remarks VARCHAR(1000) PATH '$.Remarks')) j
      JOIN dbo.StudentMaster s ON s.StudentMasterId = CAST(NULLIF(TRIM(j.StudentId), '') AS INT) AND s.BranchId = BranchId
    ON DUPLICATE KEY UPDATE Ptm1 = VALUES(Ptm1), Ptm2 = VALUES(Ptm2), Ptm3 = VALUES(Ptm3), FeeProblem = VALUES(FeeProblem), Transport = VALUES(Transport),
       Descriptions = VALUES(Descriptions), Academic = VALUES(Academic), Attendance = VALUES(Attendance), Remarks = VALUES(Remarks);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Final report saved successfully', 'No student of the branch given');
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL examptc.FinalReportRows(BranchId, ClassId, SectionId);
END //

-- The final report of the class / section.
CREATE OR REPLACE PROCEDURE dbo.FinalReport(IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  CALL examptc.FinalReportRows(BranchId, ClassId, SectionId);
END //

-- ============================== school leaving certificates ==============================
-- An SLC with its student and branch, as every SLC caller reads it.
DELIMITER ;
CREATE OR REPLACE VIEW fee.SlcDetail AS
SELECT s.ClassId, s.ClassId AS CurrentClassId, s.HouseName, sl.BranchId, sl.SlcId, sl.SRNNumber, sl.PEN AS PermanentEduNoSent,
       IFNULL(sl.PermanentEduNo, sl.PEN) AS PermanentEduNo, IFNULL(sl.PEN, sl.PermanentEduNo) AS PermanentEducationNum, sl.TCNumber,
       sl.StudentId, sl.Admissionno, sl.Name, sl.Mname, sl.Fname, sl.Nationality, sl.ScheduleCaste, sl.FirstAdmissiondateWithClass, sl.Dob,
       sl.DobInWords, sl.Lastclass, sl.LastclassInWords, sl.Lastschool, sl.Failedclass, sl.Subjects, sl.QualifiedPromotion,
       sl.PromotionclassInFigures, sl.PromotionclassInWords, sl.MonthUptoPaid, sl.Concessionname, sl.Workingdays, sl.Presentdays,
       sl.Nccdetail, sl.Games, sl.Generalconduct, sl.AadharNumber, sl.RegistrationXI, sl.RegistrationNoix, sl.DeactivateDate, sl.Religion,
       sl.ProofofDOB, sl.IsSchoolUnderGovt, sl.Applicationdate, sl.Issuedate, sl.Reason, sl.Remarks, sl.CreatedBy, sl.IsActive,
       sl.CreatedOn, DATE(sl.CreatedOn) AS CreatedDate, sl.UpdatedOn,
       b.BranchName, CONCAT_WS(', ', b.AddressLine1, b.AddressLine2) AS BranchAddress, b.MobileNo1 AS BranchPhoneNo, b.EmailId AS BranchEmail,
       b.AffiliationNo, b.SchoolCode, b.BranchLogo, sl.ChallanNo,
       IF(IFNULL(sl.ChallanNo, '') = '', 'Not Generated',
          IF(EXISTS (SELECT 1 FROM fee.FeeReceipt r WHERE r.StudentId = sl.StudentId AND r.IsActive = 1 AND CAST(r.ReceiptNo AS CHAR) = sl.ChallanNo),
             'Paid', 'Unpaid')) AS ChallanStatus,
       s.SectionId, se.SectionName, c.ClassName AS ClassMasterName
  FROM fee.Slc sl JOIN dbo.BranchMaster b ON b.BranchId = sl.BranchId
  LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = sl.StudentId
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId LEFT JOIN dbo.SectionMaster se ON se.SectionId = s.SectionId;
DELIMITER //

-- Action: SAVE issues an SLC to StudentId (a student of the branch, one active SLC each), UPDATE
-- changes SlcId, BLOCK blocks SlcId (IsActive 0), GET lists. SAVE / UPDATE / BLOCK return the SLC,
-- GET the branch's SLCs.
CREATE OR REPLACE PROCEDURE fee.SlcDo(IN pAction VARCHAR(20), IN pSlcId INT, IN pBranchId INT, IN pTCNumber VARCHAR(50), IN pSRNNumber VARCHAR(50),
  IN pPEN VARCHAR(50), IN pStudentId INT, IN pAdmissionno VARCHAR(50), IN pName VARCHAR(200), IN pMname VARCHAR(200), IN pFname VARCHAR(200),
  IN pNationality VARCHAR(100), IN pScheduleCaste VARCHAR(100), IN pFirstAdmission VARCHAR(200), IN pDob VARCHAR(30), IN pDobInWords VARCHAR(300),
  IN pLastclass VARCHAR(100), IN pLastclassInWords VARCHAR(200), IN pLastschool VARCHAR(300), IN pFailedclass VARCHAR(100), IN pSubjects VARCHAR(1000),
  IN pQualifiedPromotion VARCHAR(100), IN pPromotionFig VARCHAR(50), IN pPromotionWords VARCHAR(100), IN pMonthUptoPaid VARCHAR(100),
  IN pConcessionname VARCHAR(200), IN pWorkingdays VARCHAR(20), IN pPresentdays VARCHAR(20), IN pNccdetail VARCHAR(300), IN pGames VARCHAR(300),
  IN pGeneralconduct VARCHAR(200), IN pAadharNumber VARCHAR(20), IN pRegistrationXI VARCHAR(50), IN pRegistrationNoix VARCHAR(50),
  IN pDeactivateDate VARCHAR(30), IN pReligion VARCHAR(100), IN pPermanentEduNo VARCHAR(50), IN pProofofDOB VARCHAR(200), IN pIsSchoolUnderGovt VARCHAR(50),
  IN pApplicationdate VARCHAR(30), IN pIssuedate VARCHAR(30), IN pReason VARCHAR(500), IN pChallanNo VARCHAR(50), IN pRemarks VARCHAR(1000),
  IN pCreatedBy INT, IN pIsActive INT, IN pIp VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT pSlcId;
  SET Rcode = 1, Rmessage = 'Success';
  IF pAction = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = pStudentId AND s.BranchId = pBranchId) THEN
      SET Rcode = 0, Rmessage = 'Student not found';
    ELSEIF EXISTS (SELECT 1 FROM fee.Slc x WHERE x.StudentId = pStudentId AND x.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'SLC already issued to this student';
    ELSE
      INSERT INTO fee.Slc (BranchId, StudentId, TCNumber, SRNNumber, PEN, Admissionno, Name, Mname, Fname, Nationality, ScheduleCaste,
             FirstAdmissiondateWithClass, Dob, DobInWords, Lastclass, LastclassInWords, Lastschool, Failedclass, Subjects, QualifiedPromotion,
             PromotionclassInFigures, PromotionclassInWords, MonthUptoPaid, Concessionname, Workingdays, Presentdays, Nccdetail, Games,
             Generalconduct, AadharNumber, RegistrationXI, RegistrationNoix, DeactivateDate, Religion, PermanentEduNo, ProofofDOB, IsSchoolUnderGovt,
             Applicationdate, Issuedate, Reason, ChallanNo, Remarks, CreatedBy, IsActive, IpAddress)
      VALUES (pBranchId, pStudentId, pTCNumber, pSRNNumber, pPEN, pAdmissionno, pName, pMname, pFname, pNationality, pScheduleCaste, pFirstAdmission,
              pDob, pDobInWords, pLastclass, pLastclassInWords, pLastschool, pFailedclass, pSubjects, pQualifiedPromotion, pPromotionFig, pPromotionWords,
              pMonthUptoPaid, pConcessionname, pWorkingdays, pPresentdays, pNccdetail, pGames, pGeneralconduct, pAadharNumber, pRegistrationXI,
              pRegistrationNoix, pDeactivateDate, pReligion, pPermanentEduNo, pProofofDOB, pIsSchoolUnderGovt, dbo.ParseDate(pApplicationdate), dbo.ParseDate(pIssuedate), pReason,
              pChallanNo, pRemarks, IFNULL(pCreatedBy, 0), 1, pIp);
      SET vId = LAST_INSERT_ID(), Rmessage = 'SLC saved successfully';
    END IF;
  ELSEIF pAction = 'UPDATE' THEN
    UPDATE fee.Slc x SET x.TCNumber = pTCNumber, x.SRNNumber = pSRNNumber, x.PEN = pPEN, x.Admissionno = pAdmissionno, x.Name = pName, x.Mname = pMname,
           x.Fname = pFname, x.Nationality = pNationality, x.ScheduleCaste = pScheduleCaste, x.FirstAdmissiondateWithClass = pFirstAdmission,
           x.Dob = pDob, x.DobInWords = pDobInWords, x.Lastclass = pLastclass, x.LastclassInWords = pLastclassInWords, x.Lastschool = pLastschool,
           x.Failedclass = pFailedclass, x.Subjects = pSubjects, x.QualifiedPromotion = pQualifiedPromotion, x.PromotionclassInFigures = pPromotionFig,
           x.PromotionclassInWords = pPromotionWords, x.MonthUptoPaid = pMonthUptoPaid, x.Concessionname = pConcessionname,
           x.Workingdays = pWorkingdays, x.Presentdays = pPresentdays, x.Nccdetail = pNccdetail, x.Games = pGames, x.Generalconduct = pGeneralconduct,
           x.AadharNumber = pAadharNumber, x.RegistrationXI = pRegistrationXI, x.RegistrationNoix = pRegistrationNoix,
           x.DeactivateDate = pDeactivateDate, x.Religion = pReligion, x.PermanentEduNo = pPermanentEduNo, x.ProofofDOB = pProofofDOB,
           x.IsSchoolUnderGovt = pIsSchoolUnderGovt, x.Applicationdate = dbo.ParseDate(pApplicationdate), x.Issuedate = dbo.ParseDate(pIssuedate), x.Reason = pReason,
           x.ChallanNo = pChallanNo, x.Remarks = pRemarks, x.UpdatedOn = NOW()
     WHERE x.SlcId = pSlcId AND x.BranchId = pBranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'SLC updated successfully', 'SLC not found');
  ELSEIF pAction = 'BLOCK' THEN
    UPDATE fee.Slc x SET x.IsActive = 0, x.UpdatedOn = NOW() WHERE x.SlcId = pSlcId AND x.BranchId = pBranchId AND x.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'SLC blocked successfully', 'SLC not found');
  ELSEIF pAction <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT * FROM fee.SlcDetail d
   WHERE d.BranchId = pBranchId AND ((pAction = 'GET' AND d.IsActive = 1) OR (pAction <> 'GET' AND d.SlcId = vId))
   ORDER BY d.SlcId;
END //

-- Action: SAVE, UPDATE, BLOCK, GET (see fee.SlcDo).
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetSlc(IN Action VARCHAR(20), IN SlcId INT, IN BranchId INT, IN TCNumber VARCHAR(50), IN SRNNumber VARCHAR(50),
  IN PEN VARCHAR(50), IN StudentId INT, IN Admissionno VARCHAR(50), IN Name VARCHAR(200), IN Mname VARCHAR(200), IN Fname VARCHAR(200),
  IN Nationality VARCHAR(100), IN ScheduleCaste VARCHAR(100), IN FirstAdmissiondateWithClass VARCHAR(200), IN Dob VARCHAR(30), IN DobInWords VARCHAR(300),
  IN Lastclass VARCHAR(100), IN LastclassInWords VARCHAR(200), IN Lastschool VARCHAR(300), IN Failedclass VARCHAR(100), IN Subjects VARCHAR(1000),
  IN QualifiedPromotion VARCHAR(100), IN PromotionclassInFigures VARCHAR(50), IN PromotionclassInWords VARCHAR(100), IN MonthUptoPaid VARCHAR(100),
  IN Concessionname VARCHAR(200), IN Workingdays VARCHAR(20), IN Presentdays VARCHAR(20), IN Nccdetail VARCHAR(300), IN Games VARCHAR(300),
  IN Generalconduct VARCHAR(200), IN Applicationdate VARCHAR(30), IN Issuedate VARCHAR(30), IN Reason VARCHAR(500), IN ChallanNo VARCHAR(50),
  IN Remarks VARCHAR(1000), IN CreatedBy INT, IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL fee.SlcDo(Action, SlcId, BranchId, TCNumber, SRNNumber, PEN, StudentId, Admissionno, Name, Mname, Fname, Nationality, ScheduleCaste,
       FirstAdmissiondateWithClass, Dob, DobInWords, Lastclass, LastclassInWords, Lastschool, Failedclass, Subjects, QualifiedPromotion,
       PromotionclassInFigures, PromotionclassInWords, MonthUptoPaid, Concessionname, Workingdays, Presentdays, Nccdetail, Games, Generalconduct,
       NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, Applicationdate, Issuedate, Reason, ChallanNo, Remarks, CreatedBy, IsActive, ipAddress,
       Rcode, Rmessage) //

-- Action: SAVE, UPDATE, BLOCK, GET (see fee.SlcDo).
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetSlc_ZENRATIA(IN Action VARCHAR(20), IN SlcId INT, IN BranchId INT, IN TCNumber VARCHAR(50), IN SRNNumber VARCHAR(50),
  IN PEN VARCHAR(50), IN StudentId INT, IN Admissionno VARCHAR(50), IN Name VARCHAR(200), IN Mname VARCHAR(200), IN Fname VARCHAR(200),
  IN Nationality VARCHAR(100), IN ScheduleCaste VARCHAR(100), IN FirstAdmissiondateWithClass VARCHAR(200), IN Dob VARCHAR(30), IN DobInWords VARCHAR(300),
  IN Lastclass VARCHAR(100), IN LastclassInWords VARCHAR(200), IN Lastschool VARCHAR(300), IN Failedclass VARCHAR(100), IN Subjects VARCHAR(1000),
  IN QualifiedPromotion VARCHAR(100), IN PromotionclassInFigures VARCHAR(50), IN PromotionclassInWords VARCHAR(100), IN MonthUptoPaid VARCHAR(100),
  IN Concessionname VARCHAR(200), IN Workingdays VARCHAR(20), IN Presentdays VARCHAR(20), IN Nccdetail VARCHAR(300), IN Games VARCHAR(300),
  IN Generalconduct VARCHAR(200), IN Applicationdate VARCHAR(30), IN Issuedate VARCHAR(30), IN Reason VARCHAR(500), IN ChallanNo VARCHAR(50),
  IN Remarks VARCHAR(1000), IN CreatedBy INT, IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL fee.SlcDo(Action, SlcId, BranchId, TCNumber, SRNNumber, PEN, StudentId, Admissionno, Name, Mname, Fname, Nationality, ScheduleCaste,
       FirstAdmissiondateWithClass, Dob, DobInWords, Lastclass, LastclassInWords, Lastschool, Failedclass, Subjects, QualifiedPromotion,
       PromotionclassInFigures, PromotionclassInWords, MonthUptoPaid, Concessionname, Workingdays, Presentdays, Nccdetail, Games, Generalconduct,
       NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, Applicationdate, Issuedate, Reason, ChallanNo, Remarks, CreatedBy, IsActive, ipAddress,
       Rcode, Rmessage) //

-- Action: SAVE, UPDATE, BLOCK, GET (see fee.SlcDo); with Aadhaar, registration numbers, religion, PEN.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetSlcPSM2(IN Action VARCHAR(20), IN SlcId INT, IN BranchId INT, IN TCNumber VARCHAR(50), IN SRNNumber VARCHAR(50),
  IN StudentId INT, IN Admissionno VARCHAR(50), IN Name VARCHAR(200), IN Mname VARCHAR(200), IN Fname VARCHAR(200),
  IN Nationality VARCHAR(100), IN ScheduleCaste VARCHAR(100), IN FirstAdmissiondateWithClass VARCHAR(200), IN Dob VARCHAR(30), IN DobInWords VARCHAR(300),
  IN Lastclass VARCHAR(100), IN LastclassInWords VARCHAR(200), IN Lastschool VARCHAR(300), IN Failedclass VARCHAR(100), IN Subjects VARCHAR(1000),
  IN QualifiedPromotion VARCHAR(100), IN PromotionclassInFigures VARCHAR(50), IN PromotionclassInWords VARCHAR(100), IN MonthUptoPaid VARCHAR(100),
  IN Concessionname VARCHAR(200), IN Workingdays VARCHAR(20), IN Presentdays VARCHAR(20), IN Nccdetail VARCHAR(300), IN Games VARCHAR(300),
  IN Generalconduct VARCHAR(200), IN AadharNumber VARCHAR(20), IN RegistrationXI VARCHAR(50), IN RegistrationNoix VARCHAR(50),
  IN DeactivateDate VARCHAR(30), IN Religion VARCHAR(100), IN PermanentEduNo VARCHAR(50), IN Applicationdate VARCHAR(30), IN Issuedate VARCHAR(30),
  IN Reason VARCHAR(500), IN ChallanNo VARCHAR(50), IN Remarks VARCHAR(1000), IN CreatedBy INT, IN IsActive INT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL fee.SlcDo(Action, SlcId, BranchId, TCNumber, SRNNumber, NULL, StudentId, Admissionno, Name, Mname, Fname, Nationality, ScheduleCaste,
       FirstAdmissiondateWithClass, Dob, DobInWords, Lastclass, LastclassInWords, Lastschool, Failedclass, Subjects, QualifiedPromotion,
       PromotionclassInFigures, PromotionclassInWords, MonthUptoPaid, Concessionname, Workingdays, Presentdays, Nccdetail, Games, Generalconduct,
       AadharNumber, RegistrationXI, RegistrationNoix, DeactivateDate, Religion, PermanentEduNo, NULL, NULL, Applicationdate, Issuedate, Reason,
       ChallanNo, Remarks, CreatedBy, IsActive, ipAddress, Rcode, Rmessage) //

-- Action: SAVE, UPDATE, BLOCK, GET (see fee.SlcDo); with proof of birth date and PEN.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetSlcGRIS(IN Action VARCHAR(20), IN SlcId INT, IN BranchId INT, IN TCNumber VARCHAR(50), IN SRNNumber VARCHAR(50),
  IN StudentId INT, IN Admissionno VARCHAR(50), IN Name VARCHAR(200), IN Mname VARCHAR(200), IN Fname VARCHAR(200),
  IN Nationality VARCHAR(100), IN ScheduleCaste VARCHAR(100), IN FirstAdmissiondateWithClass VARCHAR(200), IN Dob VARCHAR(30), IN DobInWords VARCHAR(300),
  IN Lastclass VARCHAR(100), IN LastclassInWords VARCHAR(200), IN Lastschool VARCHAR(300), IN Failedclass VARCHAR(100), IN Subjects VARCHAR(1000),
  IN QualifiedPromotion VARCHAR(100), IN PromotionclassInFigures VARCHAR(50), IN PromotionclassInWords VARCHAR(100), IN MonthUptoPaid VARCHAR(100),
  IN Concessionname VARCHAR(200), IN Workingdays VARCHAR(20), IN Presentdays VARCHAR(20), IN Nccdetail VARCHAR(300), IN Games VARCHAR(300),
  IN Generalconduct VARCHAR(200), IN Applicationdate VARCHAR(30), IN Issuedate VARCHAR(30), IN Reason VARCHAR(500), IN ChallanNo VARCHAR(50),
  IN ProofofDOB VARCHAR(200), IN IsSchoolUnderGovt VARCHAR(50), IN PermanentEduNo VARCHAR(50), IN Remarks VARCHAR(1000), IN CreatedBy INT,
  IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL fee.SlcDo(Action, SlcId, BranchId, TCNumber, SRNNumber, NULL, StudentId, Admissionno, Name, Mname, Fname, Nationality, ScheduleCaste,
       FirstAdmissiondateWithClass, Dob, DobInWords, Lastclass, LastclassInWords, Lastschool, Failedclass, Subjects, QualifiedPromotion,
       PromotionclassInFigures, PromotionclassInWords, MonthUptoPaid, Concessionname, Workingdays, Presentdays, Nccdetail, Games, Generalconduct,
       NULL, NULL, NULL, NULL, NULL, PermanentEduNo, ProofofDOB, IsSchoolUnderGovt, Applicationdate, Issuedate, Reason, ChallanNo, Remarks,
       CreatedBy, IsActive, ipAddress, Rcode, Rmessage) //

-- Action: SAVE, UPDATE, BLOCK, GET (see fee.SlcDo); with Aadhaar, registration numbers, deactivation date.
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetSlcCopy(IN Action VARCHAR(20), IN SlcId INT, IN BranchId INT, IN TCNumber VARCHAR(50), IN SRNNumber VARCHAR(50),
  IN StudentId INT, IN Admissionno VARCHAR(50), IN Name VARCHAR(200), IN Mname VARCHAR(200), IN Fname VARCHAR(200),
  IN Nationality VARCHAR(100), IN ScheduleCaste VARCHAR(100), IN FirstAdmissiondateWithClass VARCHAR(200), IN Dob VARCHAR(30), IN DobInWords VARCHAR(300),
  IN Lastclass VARCHAR(100), IN LastclassInWords VARCHAR(200), IN Lastschool VARCHAR(300), IN Failedclass VARCHAR(100), IN Subjects VARCHAR(1000),
  IN QualifiedPromotion VARCHAR(100), IN PromotionclassInFigures VARCHAR(50), IN PromotionclassInWords VARCHAR(100), IN MonthUptoPaid VARCHAR(100),
  IN Concessionname VARCHAR(200), IN Workingdays VARCHAR(20), IN Presentdays VARCHAR(20), IN Nccdetail VARCHAR(300), IN Games VARCHAR(300),
  IN Generalconduct VARCHAR(200), IN AadharNumber VARCHAR(20), IN RegistrationXI VARCHAR(50), IN RegistrationNoix VARCHAR(50),
  IN DeactivateDate VARCHAR(30), IN Applicationdate VARCHAR(30), IN Issuedate VARCHAR(30), IN Reason VARCHAR(500), IN ChallanNo VARCHAR(50),
  IN Remarks VARCHAR(1000), IN CreatedBy INT, IN IsActive INT, IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL fee.SlcDo(Action, SlcId, BranchId, TCNumber, SRNNumber, NULL, StudentId, Admissionno, Name, Mname, Fname, Nationality, ScheduleCaste,
       FirstAdmissiondateWithClass, Dob, DobInWords, Lastclass, LastclassInWords, Lastschool, Failedclass, Subjects, QualifiedPromotion,
       PromotionclassInFigures, PromotionclassInWords, MonthUptoPaid, Concessionname, Workingdays, Presentdays, Nccdetail, Games, Generalconduct,
       AadharNumber, RegistrationXI, RegistrationNoix, DeactivateDate, NULL, NULL, NULL, NULL, Applicationdate, Issuedate, Reason, ChallanNo, Remarks,
       CreatedBy, IsActive, ipAddress, Rcode, Rmessage) //

-- The active SLC of StudentId (the website's view). Action: GET (any value).
CREATE OR REPLACE PROCEDURE fee.AddUpdateGetSlcforWebsite(IN Action VARCHAR(20), IN BranchId INT, IN ClassId INT, IN StudentId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT * FROM fee.SlcDetail d WHERE d.BranchId = BranchId AND d.StudentId = StudentId AND d.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR d.ClassId = ClassId) ORDER BY d.SlcId;
END //

-- The active SLCs issued from FromDate to ToDate to the students of ClassId (every class when 0).
CREATE OR REPLACE PROCEDURE dbo.GetSlcReport(IN BranchId INT, IN ClassId INT, IN ToDate VARCHAR(30), IN FromDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT d.BranchId, d.SlcId, d.SRNNumber, d.StudentId, d.Admissionno, d.Name, d.Fname, d.SectionName, d.ClassMasterName, d.Reason
    FROM fee.SlcDetail d
   WHERE d.BranchId = BranchId AND d.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR d.ClassId = ClassId)
     AND d.CreatedDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
   ORDER BY d.SlcId;
END //

-- Action: SAVE records the security cheque returned to StudentId (in place of an earlier one) and returns it.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateSecurityCheckDetails(IN Action VARCHAR(20), IN StudentId INT, IN SecurityChequeNo VARCHAR(50),
  IN SecurityChequeIssuedTo VARCHAR(200), IN SecurityChequeAmount VARCHAR(50), IN SecurityChequeReceiverName VARCHAR(200),
  IN SecurityChequeIssueDate VARCHAR(30), IN SecurityChequeReceiveDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSE
    INSERT INTO dbo.SecurityCheckDetails (StudentId, SecurityChequeNo, SecurityChequeIssuedTo, SecurityChequeAmount, SecurityChequeReceiverName,
           SecurityChequeIssueDate, SecurityChequeReceiveDate)
    VALUES (StudentId, SecurityChequeNo, SecurityChequeIssuedTo, SecurityChequeAmount, SecurityChequeReceiverName, dbo.ParseDate(SecurityChequeIssueDate),
            dbo.ParseDate(SecurityChequeReceiveDate))
    ON DUPLICATE KEY UPDATE SecurityChequeNo = VALUES(SecurityChequeNo), SecurityChequeIssuedTo = VALUES(SecurityChequeIssuedTo),
       SecurityChequeAmount = VALUES(SecurityChequeAmount), SecurityChequeReceiverName = VALUES(SecurityChequeReceiverName),
       SecurityChequeIssueDate = VALUES(SecurityChequeIssueDate), SecurityChequeReceiveDate = VALUES(SecurityChequeReceiveDate), UpdatedOn = NOW();
    SET Rcode = 1, Rmessage = 'Security cheque saved successfully';
  END IF;
  SELECT c.Id, c.StudentId, c.SecurityChequeNo, c.SecurityChequeIssuedTo, c.SecurityChequeAmount, c.SecurityChequeReceiverName,
         DATE_FORMAT(c.SecurityChequeIssueDate, '%d-%m-%Y') AS SecurityChequeIssueDate, DATE_FORMAT(c.SecurityChequeReceiveDate, '%d-%m-%Y') AS SecurityChequeReceiveDate
    FROM dbo.SecurityCheckDetails c WHERE c.StudentId = StudentId;
END //

-- The active SLCs of the class issued from FromDate to ToDate, with the security cheque returned.
CREATE OR REPLACE PROCEDURE dbo.GetSecuritySlcReportModel(IN BranchId INT, IN ClassId INT, IN ToDate VARCHAR(30), IN FromDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT d.SlcId, d.StudentId, d.Admissionno, d.Name, d.Fname, d.ClassMasterName, d.SectionName, d.Reason, c.SecurityChequeNo,
         c.SecurityChequeIssuedTo, c.SecurityChequeAmount, c.SecurityChequeReceiverName,
         DATE_FORMAT(c.SecurityChequeIssueDate, '%d-%m-%Y') AS SecurityChequeIssueDate, DATE_FORMAT(c.SecurityChequeReceiveDate, '%d-%m-%Y') AS SecurityChequeReceiveDate
    FROM fee.SlcDetail d LEFT JOIN dbo.SecurityCheckDetails c ON c.StudentId = d.StudentId
   WHERE d.BranchId = BranchId AND d.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR d.ClassId = ClassId)
     AND d.CreatedDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
   ORDER BY d.SlcId;
END //

DELIMITER ;
