-- Reportcard-Scholastic: report-card marks entry (term-wise test marks and exam-tool marks),
-- locks, ranks and the report cards built from them.

-- Branch header columns the report cards print (other files add the same ones alike).
ALTER TABLE dbo.BranchMaster
  ADD COLUMN IF NOT EXISTS LandlineNo VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS Pincode VARCHAR(10) NULL,
  ADD COLUMN IF NOT EXISTS SocityName VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS AffilatedBy VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS Palace VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS Releasingdate VARCHAR(30) NULL,
  ADD COLUMN IF NOT EXISTS TeacherSignaturePath VARCHAR(500) NULL;
-- The CBSE code of a subject.
ALTER TABLE dbo.SubjectMaster ADD COLUMN IF NOT EXISTS SubjectCode VARCHAR(50) NULL;

-- The test types, report-card exams, tools and their assignment are dbo.ReportCardTestType,
-- reportcard.Examination, ExamTool and AssignExamTool (db/RALVINEX-ReportCardTestType.sql); the
-- term-wise co-scholastic grades are reportcard.CoScholasticStudentMarks (db/Reportcard-Other.sql).

-- Term-wise marks: a student's marks in a subject for a test type (CommonMasterValueCode, TestType)
-- of a term.
CREATE TABLE IF NOT EXISTS reportcard.ScholasticStudentMarks (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  SubjectId INT NOT NULL,
  SubjectName VARCHAR(200) NULL,
  TermName VARCHAR(100) NOT NULL,
  CommonMasterValueCode INT NOT NULL,
  TestType VARCHAR(200) NULL,
  MaxMarks VARCHAR(20) NULL,
  MarksObtain VARCHAR(20) NULL,
  IsDisplayOnApp VARCHAR(10) NULL,
  CreatedBy INT NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL,
  KEY (StudentId, TermName)
);

-- Marks against exam tools. ToolType is the ToolType of the tool (reportcard.ExamTool): 'Exam'
-- (scholastic, with SubjectId), 'CoScholastic', 'Discipline', 'OtherDetails', 'GradeSubject',
-- 'SemiTool' (with SubjectId and ExamSemiToolId under ExamToolId), 'Remarks', 'Result'.
CREATE TABLE IF NOT EXISTS reportcard.ToolMarks (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ToolType VARCHAR(20) NOT NULL,
  BranchId INT NOT NULL,
  Session VARCHAR(50) NULL,
  StudentId INT NOT NULL,
  ClassId INT NULL,
  SubjectId INT NULL,
  ExamId INT NOT NULL,
  ExamToolId INT NULL,
  AssignExamToolId INT NULL,
  ExamSemiToolId INT NULL,
  AssignExamSemiToolId INT NULL,
  MarksObtain VARCHAR(500) NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UpdatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (ExamId, StudentId)
);

-- Descriptive attribute marks: the descriptive (DescriptiveId) chosen for a semi attribute.
CREATE TABLE IF NOT EXISTS reportcard.AttributeMarks (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  ExamId INT NOT NULL,
  ClassId INT NULL,
  SectionId INT NULL,
  SemiAttributeId INT NOT NULL,
  DescriptiveId INT NULL,
  CreatedBy INT NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Marks-entry lock of an exam for a class and section.
CREATE TABLE IF NOT EXISTS reportcard.LockUnLockRecord (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Session VARCHAR(50) NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  ExamId INT NOT NULL,
  IsLocked VARCHAR(10) NOT NULL,
  CreatedBy INT NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Term-wise evaluation lock of a class and section (TestTypeCode '' for the plain lock).
CREATE TABLE IF NOT EXISTS reportcard.ScholasticEvaluationLocking (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  TermName VARCHAR(100) NULL,
  SubTermName VARCHAR(100) NULL,
  TestTypeCode VARCHAR(50) NOT NULL DEFAULT '',
  IsLockecd VARCHAR(10) NOT NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A student's total and percentage of a term, from which ranks are taken.
CREATE TABLE IF NOT EXISTS reportcard.StudentRank (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  Term VARCHAR(50) NOT NULL,
  Total DECIMAL(10,2) NULL,
  Percentage DECIMAL(6,2) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //
-- ===================================================================== shared pieces
-- The branch header of the report cards.
CREATE OR REPLACE PROCEDURE reportcard.rcBranch(IN pBranchId INT)
  SELECT b.BranchId, b.BranchName, IFNULL(b.DisplayBranchName, b.BranchName) AS DisplayBranchName, b.BranchCode,
         b.MobileNo1, b.MobileNo2, b.LandlineNo, b.Pincode, b.AddressLine1, b.AddressLine2, b.AddressLine3, b.AddressLine4,
         b.SocityName, b.AffilatedBy, b.AffiliationNo, b.SchoolCode, b.EmailId, b.WebsiteUrl, b.BranchLogo,
         b.Palace, b.Releasingdate, b.TeacherSignaturePath
  FROM dbo.BranchMaster b WHERE b.BranchId = pBranchId //

-- Term-wise marks of the active students of a class and section (one student when pStudentId > 0;
-- one subject when pSubjectId > 0; one test type when pCode > 0), with each student's section
-- and class rank by the total of the term.
CREATE OR REPLACE PROCEDURE reportcard.rcTermMarks(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pStudentId INT,
  IN pTermName VARCHAR(100), IN pSubjectId INT, IN pCode INT)
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.ClassId, s.SectionId, m.SubjectId AS SubjectMasterID, IFNULL(tt.Id, 0) AS CommonMasterCode,
         m.CommonMasterValueCode, IFNULL(sub.SubjectName, m.SubjectName) AS SubjectName, IFNULL(sub.SubjectName, m.SubjectName) AS Subject,
         m.SubjectId AS SubjectID, 0 AS SubSubjectId, '' AS SubSubject,
         s.StudentName, s.FatherName, s.MotherName, s.AdmissionNumber, s.RollNo, s.MobileNo1, s.ImagePath, sec.SectionName,
         IFNULL(tt.TestType, m.TestType) AS CommonMasterValueName, c.ClassName, m.TermName, m.MaxMarks, m.MarksObtain,
         m.MarksObtain AS MarksGrade, DATE_FORMAT(m.UploadDate, '%d-%m-%Y') AS UploadDate,
         IFNULL(tt.AssignedMaximumMarks, '') AS AssignedMaximumMarks, s.AadharNumber, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB,
         s.BloodGroup, s.Height, s.Weight, s.RemarksTerm1, sub.SubjectCode AS CBSESubjectCode,
         IF(cs.ClassSubjectId IS NULL, 'Yes', 'No') AS Additional, IF(cs.ClassSubjectId IS NULL, 1, 0) AS IsAdditional,
         0 AS IsOptional, IF(cs.ClassSubjectId IS NULL, 0, 1) AS IsCompulsory,
         (SELECT COUNT(*) + 1 FROM (SELECT x.StudentId, SUM(x.MarksObtain + 0) AS Total FROM reportcard.ScholasticStudentMarks x
             WHERE x.TermName = pTermName GROUP BY x.StudentId) o JOIN dbo.StudentMaster os ON os.StudentMasterId = o.StudentId
           WHERE os.ClassId = s.ClassId AND os.SectionId = s.SectionId AND o.Total > IFNULL(st.Total, 0)) AS SectionRank,
         (SELECT COUNT(*) + 1 FROM (SELECT x.StudentId, SUM(x.MarksObtain + 0) AS Total FROM reportcard.ScholasticStudentMarks x
             WHERE x.TermName = pTermName GROUP BY x.StudentId) o JOIN dbo.StudentMaster os ON os.StudentMasterId = o.StudentId
           WHERE os.ClassId = s.ClassId AND o.Total > IFNULL(st.Total, 0)) AS ClassRank
  FROM dbo.StudentMaster s
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  JOIN reportcard.ScholasticStudentMarks m ON m.StudentId = s.StudentMasterId AND m.TermName = pTermName
  LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = m.SubjectId
  LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassId = s.ClassId AND cs.SubjectId = m.SubjectId AND cs.IsActive = 1
  LEFT JOIN dbo.ReportCardTestType tt ON tt.ClassId = s.ClassId AND tt.TermName = m.TermName AND tt.CommonMasterValueCode = m.CommonMasterValueCode
  LEFT JOIN (SELECT x.StudentId, SUM(x.MarksObtain + 0) AS Total FROM reportcard.ScholasticStudentMarks x
              WHERE x.TermName = pTermName GROUP BY x.StudentId) st ON st.StudentId = s.StudentMasterId
  WHERE s.BranchId = pBranchId AND s.ClassId = pClassId AND s.IsActive = 1
    AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
    AND (IFNULL(pStudentId, 0) = 0 OR s.StudentMasterId = pStudentId)
    AND (IFNULL(pSubjectId, 0) = 0 OR m.SubjectId = pSubjectId)
    AND (IFNULL(pCode, 0) = 0 OR m.CommonMasterValueCode = pCode)
  ORDER BY s.RollNo + 0, s.StudentName, m.SubjectId, m.CommonMasterValueCode;
END //

-- Term-wise co-scholastic or discipline grades (pArea) of the students of a class and section.
-- GradeTerm1/GradeTerm2 are the grades of the area in 'Term1'/'Term2' when pTermName is empty.
CREATE OR REPLACE PROCEDURE reportcard.rcTermArea(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pStudentId INT,
  IN pTermName VARCHAR(100), IN pArea VARCHAR(20))
  SELECT s.StudentMasterId AS StudentId, s.ClassId, s.SectionId, 0 AS CommonMasterCode, a.CommonMasterValueCode,
         s.StudentName, s.FatherName, s.AdmissionNumber, s.RollNo, s.MobileNo1, s.ImagePath, sec.SectionName,
         a.CommonMasterValueName, c.ClassName, a.TermName, a.Marks, DATE_FORMAT(a.UploadDate, '%d-%m-%Y') AS UploadDate,
         (SELECT g.Marks FROM reportcard.CoScholasticStudentMarks g WHERE g.StudentId = a.StudentId AND g.AreaType = a.AreaType
            AND g.CommonMasterValueCode = a.CommonMasterValueCode AND g.TermName = 'Term1' ORDER BY g.Id DESC LIMIT 1) AS GradeTerm1,
         (SELECT g.Marks FROM reportcard.CoScholasticStudentMarks g WHERE g.StudentId = a.StudentId AND g.AreaType = a.AreaType
            AND g.CommonMasterValueCode = a.CommonMasterValueCode AND g.TermName = 'Term2' ORDER BY g.Id DESC LIMIT 1) AS GradeTerm2
  FROM reportcard.CoScholasticStudentMarks a
  JOIN dbo.StudentMaster s ON s.StudentMasterId = a.StudentId
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  WHERE a.BranchId = pBranchId AND a.AreaType = pArea AND s.ClassId = pClassId AND s.IsActive = 1
    AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
    AND (IFNULL(pStudentId, 0) = 0 OR s.StudentMasterId = pStudentId)
    AND (IFNULL(pTermName, '') = '' OR a.TermName = pTermName)
  ORDER BY s.RollNo + 0, s.StudentName, a.CommonMasterValueCode //

-- Students of a class (and section) by the total of their term-wise marks, best first (pDesc 1)
-- or last first (pDesc 0), at most pLimit rows.
CREATE OR REPLACE PROCEDURE reportcard.rcTermTotals(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pTermName VARCHAR(100),
  IN pDesc INT, IN pLimit INT)
  SELECT s.BranchId, s.StudentMasterId, s.StudentName, s.ClassId AS ClassMasterId, c.ClassName AS ClassMasterName,
         s.SectionId AS Section, sec.SectionName, SUM(m.MarksObtain + 0) AS Total,
         ROUND(100 * SUM(m.MarksObtain + 0) / NULLIF(SUM(m.MaxMarks + 0), 0), 2) AS Percentage
  FROM reportcard.ScholasticStudentMarks m
  JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  WHERE s.BranchId = pBranchId AND s.ClassId = pClassId AND s.IsActive = 1 AND m.TermName = pTermName
    AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
  GROUP BY s.BranchId, s.StudentMasterId, s.StudentName, s.ClassId, c.ClassName, s.SectionId, sec.SectionName
  ORDER BY IF(pDesc = 1, -SUM(m.MarksObtain + 0), SUM(m.MarksObtain + 0)), s.StudentName
  LIMIT pLimit //

-- ===================================================================== term-wise marks
-- Students of ClassId/SectionId with their marks in SubjectId for the test type
-- CommonMasterValueCode of TermName (empty marks for a student who has none yet).
CREATE OR REPLACE PROCEDURE reportcard.GetScholasticStudentWithMarksCommon(IN ClassId INT, IN SectionId INT, IN SubjectId INT,
  IN CommonMasterValueCode INT, IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.ClassId, s.SectionId, sub.SubjectId AS SubjectMasterID, IFNULL(tt.Id, 0) AS CommonMasterCode,
         CommonMasterValueCode AS CommonMasterValueCode, sub.SubjectName, s.StudentName, s.FatherName, s.AdmissionNumber, s.RollNo,
         s.MobileNo1, s.ImagePath, sec.SectionName, IFNULL(tt.TestType, m.TestType) AS CommonMasterValueName, c.ClassName,
         TermName AS TermName, m.MaxMarks, m.MarksObtain, DATE_FORMAT(m.UploadDate, '%d-%m-%Y') AS UploadDate,
         IFNULL(tt.AssignedMaximumMarks, '') AS AssignedMaximumMarks
  FROM dbo.StudentMaster s
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  JOIN dbo.SubjectMaster sub ON sub.SubjectId = SubjectId
  LEFT JOIN dbo.ReportCardTestType tt ON tt.ClassId = s.ClassId AND tt.TermName = TermName AND tt.CommonMasterValueCode = CommonMasterValueCode
  LEFT JOIN reportcard.ScholasticStudentMarks m ON m.StudentId = s.StudentMasterId AND m.SubjectId = SubjectId
       AND m.TermName = TermName AND m.CommonMasterValueCode = CommonMasterValueCode
  WHERE s.ClassId = ClassId AND s.SectionId = SectionId AND s.IsActive = 1
  ORDER BY s.RollNo + 0, s.StudentName;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Saves term-wise marks of pList (RowNo, StudentId, SubjectName, SubjectId, MaxMarks, MarksObtain
-- and, for SaveScholasticStudentMarks1, TestType and CommonMasterValueCode a row); a row without
-- its own test type takes pCode/pTestType. A student's earlier marks for the same subject, term
-- and test type are replaced.
CREATE OR REPLACE PROCEDURE reportcard.rcSaveTermMarks(IN pBranchId INT, IN pCreatedBy INT, IN pTermName VARCHAR(100),
  IN pCode INT, IN pTestType VARCHAR(200), IN pIsDisplayOnApp VARCHAR(10), IN pList LONGTEXT, IN pIp VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpTermMarks;
  CREATE TEMPORARY TABLE tmpTermMarks AS
  SELECT r.StudentId + 0 AS StudentId, r.SubjectId + 0 AS SubjectId, r.SubjectName, r.MaxMarks, r.MarksObtain,
         IFNULL(NULLIF(r.CommonMasterValueCode, '') + 0, pCode) AS Code, IFNULL(NULLIF(r.TestType, ''), pTestType) AS TestType
  FROM JSON_TABLE(IFNULL(pList, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', SubjectId VARCHAR(20) PATH '$.SubjectId',
         SubjectName VARCHAR(200) PATH '$.SubjectName', MaxMarks VARCHAR(20) PATH '$.MaxMarks', MarksObtain VARCHAR(20) PATH '$.MarksObtain',
         CommonMasterValueCode VARCHAR(20) PATH '$.CommonMasterValueCode', TestType VARCHAR(200) PATH '$.TestType')) r
  WHERE IFNULL(r.StudentId, '') <> '';
  IF IFNULL(pTermName, '') = '' THEN
    SET Rcode = 0, Rmessage = 'Term is required';
  ELSEIF NOT EXISTS (SELECT 1 FROM tmpTermMarks) THEN
    SET Rcode = 0, Rmessage = 'No marks to save';
  ELSEIF EXISTS (SELECT 1 FROM tmpTermMarks t WHERE IFNULL(t.Code, 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'Test type is required';
  ELSE
    DELETE m FROM reportcard.ScholasticStudentMarks m JOIN tmpTermMarks t
      ON t.StudentId = m.StudentId AND t.SubjectId = m.SubjectId AND t.Code = m.CommonMasterValueCode
    WHERE m.TermName = pTermName;
    INSERT INTO reportcard.ScholasticStudentMarks (BranchId, StudentId, SubjectId, SubjectName, TermName, CommonMasterValueCode,
      TestType, MaxMarks, MarksObtain, IsDisplayOnApp, CreatedBy, IpAddress)
    SELECT pBranchId, t.StudentId, t.SubjectId, t.SubjectName, pTermName, t.Code, t.TestType, t.MaxMarks, t.MarksObtain,
           pIsDisplayOnApp, pCreatedBy, pIp
    FROM tmpTermMarks t;
    SET Rcode = 1, Rmessage = 'Marks saved successfully';
  END IF;
  DROP TEMPORARY TABLE IF EXISTS tmpTermMarks;
END //

CREATE OR REPLACE PROCEDURE reportcard.SaveScholasticStudentMarks(IN BranchId INT, IN CreatedBy INT, IN CommonMasterValueCode INT,
  IN TermName VARCHAR(100), IN TestType VARCHAR(200), IN IsDisplayOnApp VARCHAR(10), IN ScholasticMarksList LONGTEXT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcSaveTermMarks(BranchId, CreatedBy, TermName, CommonMasterValueCode, TestType, IsDisplayOnApp,
                                  ScholasticMarksList, IpAddress, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.SaveScholasticStudentMarks1(IN BranchId INT, IN CreatedBy INT, IN TermName VARCHAR(100),
  IN IsDisplayOnApp VARCHAR(10), IN ScholasticMarksList LONGTEXT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcSaveTermMarks(BranchId, CreatedBy, TermName, NULL, NULL, IsDisplayOnApp,
                                  ScholasticMarksList, IpAddress, Rcode, Rmessage) //

-- Award list of a subject in a term: the branch header, then the subject's marks of each test type.
CREATE OR REPLACE PROCEDURE reportcard.GetAwardList(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN SubjectId INT,
  IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcBranch(BranchId);
  CALL reportcard.rcTermMarks(BranchId, ClassId, SectionId, 0, TermName, IFNULL(SubjectId, -1), 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- The award list of all subjects: the branch header, then one row a student with a column a
-- subject and test type ("<Subject>_<TestType>") holding the marks.
CREATE OR REPLACE PROCEDURE reportcard.GetAwardListCommon(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN SubjectId INT,
  IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcBranch(BranchId);
  CALL reportcard.rcPivotTermMarks(BranchId, ClassId, SectionId, SubjectId, TermName);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- One row a student of a class and section with a column a subject and test type holding the
-- term's marks (of one subject when pSubjectId > 0).
CREATE OR REPLACE PROCEDURE reportcard.rcPivotTermMarks(IN pBranchId INT, IN pClassId INT, IN pSectionId INT, IN pSubjectId INT,
  IN pTermName VARCHAR(100))
BEGIN
  DECLARE vCols LONGTEXT;
  SET SESSION group_concat_max_len = 1000000;
  SELECT GROUP_CONCAT(DISTINCT CONCAT('MAX(IF(m.SubjectId = ', m.SubjectId, ' AND m.CommonMasterValueCode = ', m.CommonMasterValueCode,
           ', m.MarksObtain, NULL)) AS `', REPLACE(CONCAT(IFNULL(sub.SubjectName, m.SubjectName), '_', IFNULL(m.TestType, m.CommonMasterValueCode)), '`', ''), '`')
           ORDER BY m.SubjectId, m.CommonMasterValueCode)
    INTO vCols
  FROM reportcard.ScholasticStudentMarks m JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
  LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = m.SubjectId
  WHERE s.ClassId = pClassId AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId) AND m.TermName = pTermName
    AND (IFNULL(pBranchId, 0) = 0 OR s.BranchId = pBranchId) AND (IFNULL(pSubjectId, 0) = 0 OR m.SubjectId = pSubjectId);
  SET @rcSql = CONCAT('SELECT s.StudentMasterId AS StudentId, s.StudentName, s.AdmissionNumber, s.RollNo, s.FatherName',
    IF(vCols IS NULL, '', CONCAT(', ', vCols)),
    ' FROM dbo.StudentMaster s LEFT JOIN reportcard.ScholasticStudentMarks m ON m.StudentId = s.StudentMasterId AND m.TermName = ?',
    ' AND (? = 0 OR m.SubjectId = ?)',
    ' WHERE s.ClassId = ? AND (? = 0 OR s.SectionId = ?) AND (? = 0 OR s.BranchId = ?) AND s.IsActive = 1',
    ' GROUP BY s.StudentMasterId, s.StudentName, s.AdmissionNumber, s.RollNo, s.FatherName ORDER BY s.RollNo + 0, s.StudentName');
  SET @p1 = pTermName, @p2 = IFNULL(pSubjectId, 0), @p3 = pClassId, @p4 = IFNULL(pSectionId, 0), @p5 = IFNULL(pBranchId, 0);
  PREPARE rcStmt FROM @rcSql;
  EXECUTE rcStmt USING @p1, @p2, @p2, @p3, @p4, @p4, @p5, @p5;
  DEALLOCATE PREPARE rcStmt;
END //

-- Students of ClassId/SectionId with a column a subject and test type of TermName holding the
-- marks (of one subject when SubjectId > 0).
CREATE OR REPLACE PROCEDURE reportcard.GetScholasticStudentWithPivotMarks(IN ClassId INT, IN SectionId INT, IN SubjectId INT,
  IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcPivotTermMarks(0, ClassId, SectionId, SubjectId, TermName);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- The term report card: branch header, term-wise marks, co-scholastic grades, discipline grades.
CREATE OR REPLACE PROCEDURE reportcard.GetFinalReportCardReport(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN StudentId INT,
  IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcBranch(BranchId);
  CALL reportcard.rcTermMarks(BranchId, ClassId, SectionId, StudentId, TermName, 0, 0);
  CALL reportcard.rcTermArea(BranchId, ClassId, SectionId, StudentId, TermName, 'CoScholastic');
  CALL reportcard.rcTermArea(BranchId, ClassId, SectionId, StudentId, TermName, 'Discipline');
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- As GetFinalReportCardReport (the model of sector 4 prints the same sets).
CREATE OR REPLACE PROCEDURE reportcard.GetFinalReportCardReportModelSector4(IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN StudentId INT, IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.GetFinalReportCardReport(BranchId, ClassId, SectionId, StudentId, TermName, Rcode, Rmessage) //

-- The dynamic report card: branch header, term marks, co-scholastic grades, grade-subject grades
-- (AreaType 'GradeSubject'), discipline grades; GradeTerm1/GradeTerm2 give both terms' grades.
CREATE OR REPLACE PROCEDURE reportcard.GetFinalReportCardReportDynamic(IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN StudentId INT, IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcBranch(BranchId);
  CALL reportcard.rcTermMarks(BranchId, ClassId, SectionId, StudentId, TermName, 0, 0);
  CALL reportcard.rcTermArea(BranchId, ClassId, SectionId, StudentId, TermName, 'CoScholastic');
  CALL reportcard.rcTermArea(BranchId, ClassId, SectionId, StudentId, TermName, 'GradeSubject');
  CALL reportcard.rcTermArea(BranchId, ClassId, SectionId, StudentId, TermName, 'Discipline');
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- The primary report card: branch header, term marks (as grades), co-scholastic and discipline grades.
CREATE OR REPLACE PROCEDURE reportcard.GetFinalReportCardPrimary(IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN StudentId INT, IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcBranch(BranchId);
  CALL reportcard.rcTermMarks(BranchId, ClassId, SectionId, StudentId, TermName, 0, 0);
  CALL reportcard.rcTermArea(BranchId, ClassId, SectionId, StudentId, TermName, 'CoScholastic');
  CALL reportcard.rcTermArea(BranchId, ClassId, SectionId, StudentId, TermName, 'Discipline');
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- The class XI report card: as the term report card, then the section's top 5 and last 5 by
-- total, and the number of students and of those at 75 % or above.
CREATE OR REPLACE PROCEDURE reportcard.GetFinalReportCardReportXI(IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN StudentId INT, IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.GetFinalReportCardReport(BranchId, ClassId, SectionId, StudentId, TermName, Rcode, Rmessage);
  CALL reportcard.rcTermTotals(BranchId, ClassId, SectionId, TermName, 1, 5);
  CALL reportcard.rcTermTotals(BranchId, ClassId, SectionId, TermName, 0, 5);
  SELECT COUNT(*) AS TotalStudent, SUM(t.Pct >= 75) AS percentageBetween
  FROM (SELECT m.StudentId, 100 * SUM(m.MarksObtain + 0) / NULLIF(SUM(m.MaxMarks + 0), 0) AS Pct
        FROM reportcard.ScholasticStudentMarks m JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
        WHERE s.BranchId = BranchId AND s.ClassId = ClassId AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
          AND m.TermName = TermName GROUP BY m.StudentId) t;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- The evaluation lock of classes and sections for a term (and sub term). Action: SAVE stores the
-- IsLockecd of each row of ClassIdSectionIdLockStatus (RowNo, ClassId, SectionId, IsLockecd),
-- replacing the earlier state; GET lists the locks of the branch (of ClassId/SectionId when > 0).
CREATE OR REPLACE PROCEDURE reportcard.rcEvaluationLocking(IN pBranchId INT, IN pClassId INT, IN pSectionId INT,
  IN pSubTermName VARCHAR(100), IN pCode VARCHAR(50), IN pTermName VARCHAR(100), IN pAction VARCHAR(20), IN pList LONGTEXT,
  IN pCreatedBy INT, IN pIp VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF pAction = 'SAVE' THEN
    DROP TEMPORARY TABLE IF EXISTS tmpLock;
    CREATE TEMPORARY TABLE tmpLock AS
    SELECT r.ClassId + 0 AS ClassId, r.SectionId + 0 AS SectionId, r.IsLockecd
    FROM JSON_TABLE(IFNULL(pList, '[]'), '$[*]' COLUMNS (ClassId VARCHAR(20) PATH '$.ClassId', SectionId VARCHAR(20) PATH '$.SectionId',
           IsLockecd VARCHAR(10) PATH '$.IsLockecd')) r
    WHERE IFNULL(r.ClassId, '') <> '';
    IF NOT EXISTS (SELECT 1 FROM tmpLock) THEN
      SET Rcode = 0, Rmessage = 'No class selected';
    ELSE
      DELETE l FROM reportcard.ScholasticEvaluationLocking l JOIN tmpLock t ON t.ClassId = l.ClassId AND t.SectionId = l.SectionId
      WHERE l.BranchId = pBranchId AND l.TermName <=> pTermName AND l.SubTermName <=> pSubTermName AND l.TestTypeCode = IFNULL(pCode, '');
      INSERT INTO reportcard.ScholasticEvaluationLocking (BranchId, ClassId, SectionId, TermName, SubTermName, TestTypeCode, IsLockecd, CreatedBy, IpAddress)
      SELECT pBranchId, t.ClassId, t.SectionId, pTermName, pSubTermName, IFNULL(pCode, ''), IFNULL(t.IsLockecd, '0'), pCreatedBy, pIp FROM tmpLock t;
      SET Rcode = 1, Rmessage = 'Lock status saved successfully';
    END IF;
    DROP TEMPORARY TABLE IF EXISTS tmpLock;
  ELSE
    SET Rcode = 1, Rmessage = 'Show Record';
  END IF;
  SELECT l.ClassId, c.ClassName, l.SectionId, sec.SectionName, l.TermName, l.SubTermName, l.IsLockecd,
         DATE_FORMAT(l.UploadDate, '%d-%m-%Y') AS UploadDate
  FROM reportcard.ScholasticEvaluationLocking l
  JOIN dbo.ClassMaster c ON c.ClassId = l.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = l.SectionId
  WHERE l.BranchId = pBranchId AND l.TestTypeCode = IFNULL(pCode, '')
    AND (IFNULL(pClassId, 0) = 0 OR l.ClassId = pClassId) AND (IFNULL(pSectionId, 0) = 0 OR l.SectionId = pSectionId)
    AND (IFNULL(pTermName, '') = '' OR l.TermName = pTermName)
    AND (IFNULL(pSubTermName, '') = '' OR l.SubTermName = pSubTermName)
  ORDER BY c.ClassName, sec.SectionName;
END //

-- Action: SAVE, GET (see rcEvaluationLocking). Branchd is the caller's name for the branch.
CREATE OR REPLACE PROCEDURE reportcard.SaveGetScholasticEvaluationLockingRecord(IN Branchd INT, IN ClassId INT, IN SectionId INT,
  IN SubTermName VARCHAR(100), IN TermName VARCHAR(100), IN Action VARCHAR(20), IN ClassIdSectionIdLockStatus LONGTEXT,
  IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcEvaluationLocking(Branchd, ClassId, SectionId, SubTermName, '', TermName, Action, ClassIdSectionIdLockStatus,
                                      CreatedBy, IpAddress, Rcode, Rmessage) //

-- Action: SAVE, GET, as above for one test type (TestTypeCode).
CREATE OR REPLACE PROCEDURE reportcard.SaveGetScholasticEvaluationLockingRecordCommon(IN Branchd INT, IN ClassId INT, IN SectionId INT,
  IN SubTermName VARCHAR(100), IN TestTypeCode VARCHAR(50), IN TermName VARCHAR(100), IN Action VARCHAR(20),
  IN ClassIdSectionIdLockStatus LONGTEXT, IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcEvaluationLocking(Branchd, ClassId, SectionId, SubTermName, TestTypeCode, TermName, Action, ClassIdSectionIdLockStatus,
                                      CreatedBy, IpAddress, Rcode, Rmessage) //
DELIMITER ;

-- Test marks (one row a student a test) are ptcsms.TestMarks (db/RALVINEX-TestMarks-Homework.sql).

DELIMITER //
-- ===================================================================== exam-tool marks
-- Whether pStudentId is in pStudents (a JSON array [{studentId}]); every student when pStudents is NULL.
CREATE OR REPLACE FUNCTION reportcard.rcInList(pStudents LONGTEXT, pStudentId INT) RETURNS INT
  RETURN pStudents IS NULL OR EXISTS (SELECT 1 FROM JSON_TABLE(pStudents, '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.studentId')) j
                                       WHERE j.Id + 0 = pStudentId) //

-- A single student as a list for rcInList (NULL, every student, when pStudentId is 0).
CREATE OR REPLACE FUNCTION reportcard.rcOne(pStudentId BIGINT) RETURNS LONGTEXT
  RETURN IF(IFNULL(pStudentId, 0) = 0, NULL, CONCAT('[{"studentId":"', pStudentId, '"}]')) //

-- Students of a class (and section) against the tools of pType assigned to their exams (of
-- pExamId, pSubjectId, pExamToolId when > 0), with the marks entered. pPending 1 keeps only the
-- rows without marks. Ranks are by the total of the scholastic marks of the session's exams.
CREATE OR REPLACE PROCEDURE reportcard.rcToolEntry(IN pType VARCHAR(20), IN pBranchId INT, IN pSession VARCHAR(50), IN pClassId INT,
  IN pSectionId INT, IN pSubjectId INT, IN pExamId BIGINT, IN pExamToolId BIGINT, IN pStudents LONGTEXT, IN pPending INT)
  SELECT s.BranchId, s.StudentMasterId AS StudentId, s.StudentMasterId, s.StudentName, s.AdmissionNumber, s.FatherName, s.MotherName,
         s.RollNo, s.ClassId, c.ClassName, s.SectionId, sec.SectionName, s.MobileNo1, s.ImagePath, s.AadharNumber,
         DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, s.BloodGroup, s.Height, s.Weight, s.AddressLine1,
         s.GenderId AS Gender, s.HouseName,
         s.RegistrationNox, s.RegistrationNoix, s.SRNNo,
         IFNULL(a.SubjectId, 0) AS SubjectMasterID, IFNULL(a.SubjectId, 0) AS SubjectId, IFNULL(sub.SubjectName, '') AS SubjectName,
         sub.SubjectCode AS CBSESubjectCode, IF(cs.ClassSubjectId IS NULL AND a.SubjectId IS NOT NULL, 1, 0) AS IsAdditional,
         0 AS IsOptional, IF(cs.ClassSubjectId IS NULL, 0, 1) AS IsCompulsory,
         (SELECT COUNT(DISTINCT a2.SubjectId) FROM reportcard.AssignExamTool a2 JOIN reportcard.ExamTool t2 ON t2.ExamToolId = a2.ExamToolId
           WHERE a2.ExamId = a.ExamId AND a2.ClassId = s.ClassId AND t2.ToolType = 'Exam' AND a2.ExamSemiToolId IS NULL) AS assignedSubjects,
         e.ExamId, e.ExamName, e.ExamMonth, e.ExamCategory, t.ExamToolId, t.ExamToolName, a.AssignExamToolId,
         m.MarksObtain, m.MarksObtain AS Marks, IFNULL(a.AssignedMaxMarks, '') AS AssignedMaxMarks, IFNULL(m.CreatedBy, 0) AS CreatedBy,
         IFNULL(st.StaffName, '') AS StaffName, DATE_FORMAT(m.UpdatedOn, '%d-%m-%Y %H:%i') AS UpdatedOn, a.Session,
         (SELECT COUNT(*) + 1 FROM (SELECT x.StudentId, x.Session, SUM(x.MarksObtain + 0) AS Total FROM reportcard.ToolMarks x
             WHERE x.ToolType = 'Exam' AND x.ClassId = pClassId GROUP BY x.StudentId, x.Session) o
           JOIN dbo.StudentMaster os ON os.StudentMasterId = o.StudentId
           WHERE o.Session <=> a.Session AND os.SectionId = s.SectionId AND o.Total > IFNULL((SELECT SUM(x.MarksObtain + 0) FROM reportcard.ToolMarks x
             WHERE x.ToolType = 'Exam' AND x.StudentId = s.StudentMasterId AND x.Session <=> a.Session), 0)) AS SectionRank,
         (SELECT COUNT(*) + 1 FROM (SELECT x.StudentId, x.Session, SUM(x.MarksObtain + 0) AS Total FROM reportcard.ToolMarks x
             WHERE x.ToolType = 'Exam' AND x.ClassId = pClassId GROUP BY x.StudentId, x.Session) o
           WHERE o.Session <=> a.Session AND o.Total > IFNULL((SELECT SUM(x.MarksObtain + 0) FROM reportcard.ToolMarks x
             WHERE x.ToolType = 'Exam' AND x.StudentId = s.StudentMasterId AND x.Session <=> a.Session), 0)) AS ClassRank
  FROM dbo.StudentMaster s
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  JOIN reportcard.AssignExamTool a ON a.ClassId = s.ClassId AND a.BranchId = s.BranchId AND a.ExamSemiToolId IS NULL
  JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = pType
  JOIN reportcard.Examination e ON e.ExamId = a.ExamId
  LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
  LEFT JOIN dbo.ClassSubjectMaster cs ON cs.ClassId = s.ClassId AND cs.SubjectId = a.SubjectId AND cs.IsActive = 1
  LEFT JOIN reportcard.ToolMarks m ON m.ToolType = pType AND m.StudentId = s.StudentMasterId AND m.ExamId = a.ExamId
       AND m.ExamToolId = a.ExamToolId AND m.SubjectId <=> a.SubjectId AND m.ExamSemiToolId IS NULL
  LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = m.CreatedBy
  WHERE s.BranchId = pBranchId AND s.ClassId = pClassId AND s.IsActive = 1
    AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
    AND (IFNULL(pSession, '') = '' OR a.Session = pSession)
    AND (IFNULL(pExamId, 0) = 0 OR a.ExamId = pExamId)
    AND (IFNULL(pSubjectId, 0) = 0 OR a.SubjectId = pSubjectId)
    AND (IFNULL(pExamToolId, 0) = 0 OR a.ExamToolId = pExamToolId)
    AND reportcard.rcInList(pStudents, s.StudentMasterId)
    AND (IFNULL(pPending, 0) = 0 OR IFNULL(m.MarksObtain, '') = '')
  ORDER BY s.RollNo + 0, s.StudentName, e.ExamId, sub.SubjectName, t.ExamToolId //

-- The tools of pType assigned to the exams of a class (of pExamId, pSubjectId, pExamToolId when > 0).
CREATE OR REPLACE PROCEDURE reportcard.rcToolList(IN pType VARCHAR(20), IN pBranchId INT, IN pSession VARCHAR(50), IN pClassId INT,
  IN pSubjectId INT, IN pExamId BIGINT, IN pExamToolId BIGINT)
  SELECT a.ClassId, IFNULL(sub.SubjectName, '') AS SubjectName, IFNULL(a.SubjectId, 0) AS SubjectId, e.ExamName, e.ExamId,
         e.ExamCategory, t.ExamToolName, t.ExamToolId, a.AssignExamToolId, IFNULL(a.AssignedMaxMarks, '') AS AssignedMaxMarks
  FROM reportcard.AssignExamTool a
  JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = pType
  JOIN reportcard.Examination e ON e.ExamId = a.ExamId
  LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
  WHERE a.BranchId = pBranchId AND a.ClassId = pClassId AND a.ExamSemiToolId IS NULL
    AND (IFNULL(pSession, '') = '' OR a.Session = pSession)
    AND (IFNULL(pExamId, 0) = 0 OR a.ExamId = pExamId)
    AND (IFNULL(pSubjectId, 0) = 0 OR a.SubjectId = pSubjectId)
    AND (IFNULL(pExamToolId, 0) = 0 OR a.ExamToolId = pExamToolId)
  ORDER BY e.ExamId, sub.SubjectName, t.ExamToolId //

-- The distinct tools of pType assigned to an exam of a class, for a drop-down.
CREATE OR REPLACE PROCEDURE reportcard.rcToolDropDown(IN pType VARCHAR(20), IN pBranchId INT, IN pClassId INT, IN pExamId BIGINT)
  SELECT DISTINCT t.ExamToolId, e.ExamId, t.ExamToolName, e.ExamName
  FROM reportcard.AssignExamTool a
  JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = pType
  JOIN reportcard.Examination e ON e.ExamId = a.ExamId
  WHERE a.BranchId = pBranchId AND a.ClassId = pClassId AND a.ExamSemiToolId IS NULL
    AND (IFNULL(pExamId, 0) = 0 OR a.ExamId = pExamId)
  ORDER BY t.ExamToolId //

-- Marks of the tools of pType of the students of a class (and section), one row a mark: for the
-- report cards' co-scholastic, discipline, other, grade, remarks and result sets.
CREATE OR REPLACE PROCEDURE reportcard.rcToolMarks(IN pType VARCHAR(20), IN pBranchId INT, IN pSession VARCHAR(50), IN pClassId INT,
  IN pSectionId INT, IN pExamId BIGINT, IN pStudents LONGTEXT)
  SELECT m.BranchId, m.StudentId, s.ClassId, s.SectionId, m.ExamId, e.ExamName, e.ExamCategory, IFNULL(t.ExamToolName, '') AS ExamToolName,
         IFNULL(m.ExamToolId, 0) AS ExamToolId, IFNULL(m.AssignExamToolId, 0) AS AssignExamToolId, m.MarksObtain, m.MarksObtain AS Marks, m.Session
  FROM reportcard.ToolMarks m
  JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
  JOIN reportcard.Examination e ON e.ExamId = m.ExamId
  LEFT JOIN reportcard.ExamTool t ON t.ExamToolId = m.ExamToolId
  WHERE m.ToolType = pType AND m.BranchId = pBranchId AND s.ClassId = pClassId
    AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
    AND (IFNULL(pSession, '') = '' OR m.Session = pSession)
    AND (IFNULL(pExamId, 0) = 0 OR m.ExamId = pExamId)
    AND reportcard.rcInList(pStudents, m.StudentId)
  ORDER BY m.StudentId, m.ExamId, t.ExamToolId //

-- Saves the marks of pList (RowNo, StudentId, ClassId, [SubjectId], ExamId, [ExamToolId,
-- AssignExamToolId, ExamSemiToolId, AssignExamSemiToolId], Session, BranchId, CreatedBy,
-- MarksObtain) as marks of pType; a student's earlier mark for the same exam, tool (and subject,
-- semi tool) is replaced. Nothing is saved when the list is empty or the marks entry of a row's
-- exam is locked for the student's section (reportcard.LockUnLockRecord).
CREATE OR REPLACE PROCEDURE reportcard.rcSaveToolMarks(IN pType VARCHAR(20), IN pList LONGTEXT, IN pIp VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpToolMarks;
  CREATE TEMPORARY TABLE tmpToolMarks AS
  SELECT r.StudentId + 0 AS StudentId, NULLIF(r.ClassId, '') + 0 AS ClassId, NULLIF(NULLIF(r.SubjectId, ''), '0') + 0 AS SubjectId,
         r.ExamId + 0 AS ExamId, NULLIF(NULLIF(r.ExamToolId, ''), '0') + 0 AS ExamToolId, NULLIF(r.AssignExamToolId, '') + 0 AS AssignExamToolId,
         NULLIF(NULLIF(r.ExamSemiToolId, ''), '0') + 0 AS ExamSemiToolId, NULLIF(r.AssignExamSemiToolId, '') + 0 AS AssignExamSemiToolId,
         r.Session, r.BranchId + 0 AS BranchId, NULLIF(r.CreatedBy, '') + 0 AS CreatedBy, r.MarksObtain
  FROM JSON_TABLE(IFNULL(pList, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', ClassId VARCHAR(20) PATH '$.ClassId',
         SubjectId VARCHAR(20) PATH '$.SubjectId', ExamId VARCHAR(20) PATH '$.ExamId', ExamToolId VARCHAR(20) PATH '$.ExamToolId',
         AssignExamToolId VARCHAR(20) PATH '$.AssignExamToolId', ExamSemiToolId VARCHAR(20) PATH '$.ExamSemiToolId',
         AssignExamSemiToolId VARCHAR(20) PATH '$.AssignExamSemiToolId', Session VARCHAR(50) PATH '$.Session',
         BranchId VARCHAR(20) PATH '$.BranchId', CreatedBy VARCHAR(20) PATH '$.CreatedBy', MarksObtain VARCHAR(500) PATH '$.MarksObtain')) r
  WHERE IFNULL(r.StudentId, '') <> '' AND IFNULL(r.ExamId, '') <> '';
  IF NOT EXISTS (SELECT 1 FROM tmpToolMarks) THEN
    SET Rcode = 0, Rmessage = 'No marks to save';
  ELSEIF EXISTS (SELECT 1 FROM tmpToolMarks t JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId
                 JOIN reportcard.LockUnLockRecord l ON l.ExamId = t.ExamId AND l.ClassId = s.ClassId AND l.SectionId = s.SectionId
                 WHERE l.IsLocked IN ('1', 'true', 'True', 'Locked')) THEN
    SET Rcode = 0, Rmessage = 'Marks entry is locked';
  ELSE
    DELETE m FROM reportcard.ToolMarks m JOIN tmpToolMarks t ON t.StudentId = m.StudentId AND t.ExamId = m.ExamId
       AND t.ExamToolId <=> m.ExamToolId AND t.SubjectId <=> m.SubjectId AND t.ExamSemiToolId <=> m.ExamSemiToolId
    WHERE m.ToolType = pType;
    INSERT INTO reportcard.ToolMarks (ToolType, BranchId, Session, StudentId, ClassId, SubjectId, ExamId, ExamToolId, AssignExamToolId,
      ExamSemiToolId, AssignExamSemiToolId, MarksObtain, CreatedBy, IpAddress)
    SELECT pType, t.BranchId, t.Session, t.StudentId, t.ClassId, t.SubjectId, t.ExamId, t.ExamToolId, t.AssignExamToolId,
           t.ExamSemiToolId, t.AssignExamSemiToolId, t.MarksObtain, t.CreatedBy, pIp
    FROM tmpToolMarks t;
    SET Rcode = 1, Rmessage = 'Marks saved successfully';
  END IF;
  DROP TEMPORARY TABLE IF EXISTS tmpToolMarks;
END //

-- ---- scholastic (exam) tools. Action: any value lists (GET).
CREATE OR REPLACE PROCEDURE reportcard.GetScholasticMarksEntryDetails(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN ExamId BIGINT, IN StudentId BIGINT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('Exam', BranchId, Session, ClassId, SectionId, IFNULL(SubjectId, 0), ExamId, 0, reportcard.rcOne(StudentId), 0);
  CALL reportcard.rcToolList('Exam', BranchId, Session, ClassId, IFNULL(SubjectId, 0), ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.SaveScholasticMarksDetails(IN ScholasticMarksList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcSaveToolMarks('Exam', ScholasticMarksList, IpAddress, Rcode, Rmessage) //

-- Action: any value lists (GET). The scholastic tools of an exam and subject of a class.
CREATE OR REPLACE PROCEDURE reportcard.GetExamAndSubjectWiseScholasticTools(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT,
  IN SubjectId INT, IN ExamId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolList('Exam', BranchId, NULL, ClassId, IFNULL(SubjectId, 0), ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: any value lists (GET). The scholastic marks still to be entered for an exam.
CREATE OR REPLACE PROCEDURE reportcard.ViewPendingMarksEntry(IN Action VARCHAR(50), IN BranchId INT, IN Session VARCHAR(50),
  IN ClassId INT, IN SectionId INT, IN ExamId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('Exam', BranchId, Session, ClassId, SectionId, 0, ExamId, 0, NULL, 1);
  CALL reportcard.rcToolList('Exam', BranchId, Session, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: any value lists (GET). Award list of a subject in an exam: branch header, marks, tools.
CREATE OR REPLACE PROCEDURE reportcard.GetAwardListSubjectwise(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN ExamId BIGINT, IN StudentId BIGINT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcBranch(BranchId);
  CALL reportcard.rcToolEntry('Exam', BranchId, Session, ClassId, SectionId, IFNULL(SubjectId, 0), ExamId, 0, reportcard.rcOne(StudentId), 0);
  CALL reportcard.rcToolList('Exam', BranchId, Session, ClassId, IFNULL(SubjectId, 0), ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- ---- co-scholastic, discipline, other-details and grade-subject tools. Action: any value lists (GET).
CREATE OR REPLACE PROCEDURE reportcard.GetCoScholasticDetailsForMarksEntry(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN ExamId BIGINT, IN StudentId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('CoScholastic', BranchId, Session, ClassId, SectionId, 0, ExamId, 0, reportcard.rcOne(StudentId), 0);
  CALL reportcard.rcToolList('CoScholastic', BranchId, Session, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.GetCoScholasticDetailsForMarksEntryToolWise(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT,
  IN SectionId INT, IN ExamId BIGINT, IN ExamToolId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('CoScholastic', BranchId, NULL, ClassId, SectionId, 0, ExamId, ExamToolId, NULL, 0);
  CALL reportcard.rcToolList('CoScholastic', BranchId, NULL, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.SaveCoScholasticMarksDetails(IN CoScholasticMarksList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcSaveToolMarks('CoScholastic', CoScholasticMarksList, IpAddress, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetDisciplineMarksEntryDetails(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN ExamId BIGINT, IN StudentId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('Discipline', BranchId, Session, ClassId, SectionId, 0, ExamId, 0, reportcard.rcOne(StudentId), 0);
  CALL reportcard.rcToolList('Discipline', BranchId, Session, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.GetDisciplineMarksEntryDetailsToolWise(IN Action VARCHAR(50), IN BranchId INT, IN Session VARCHAR(50),
  IN ClassId INT, IN SectionId INT, IN ExamId BIGINT, IN ExamToolId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('Discipline', BranchId, Session, ClassId, SectionId, 0, ExamId, ExamToolId, NULL, 0);
  CALL reportcard.rcToolList('Discipline', BranchId, Session, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.GetDisciplaneToolsForDropDown(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT,
  IN ExamId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolDropDown('Discipline', BranchId, ClassId, ExamId);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.SaveDisciplineMarksDetails(IN CoScholasticMarksList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcSaveToolMarks('Discipline', CoScholasticMarksList, IpAddress, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetOtherMarksEntryDetails(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN ExamId BIGINT, IN StudentId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('OtherDetails', BranchId, Session, ClassId, SectionId, 0, ExamId, 0, reportcard.rcOne(StudentId), 0);
  CALL reportcard.rcToolList('OtherDetails', BranchId, Session, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.GetOtherMarksEntryDetailsToolWise(IN Action VARCHAR(50), IN BranchId INT, IN Session VARCHAR(50),
  IN ClassId INT, IN SectionId INT, IN ExamId BIGINT, IN ExamToolId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('OtherDetails', BranchId, Session, ClassId, SectionId, 0, ExamId, ExamToolId, NULL, 0);
  CALL reportcard.rcToolList('OtherDetails', BranchId, Session, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.GetOtherMarksEntryToolsForDropDown(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT,
  IN ExamId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolDropDown('OtherDetails', BranchId, ClassId, ExamId);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.SaveOtherMarksDetails(IN CoScholasticMarksList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcSaveToolMarks('OtherDetails', CoScholasticMarksList, IpAddress, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetGradeSubjectsForMarksEntry(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN ExamId BIGINT, IN StudentId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('GradeSubject', BranchId, Session, ClassId, SectionId, 0, ExamId, 0, reportcard.rcOne(StudentId), 0);
  CALL reportcard.rcToolList('GradeSubject', BranchId, Session, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.GetGradeSubjectsForMarksEntryToolWise(IN Action VARCHAR(50), IN BranchId INT, IN Session VARCHAR(50),
  IN ClassId INT, IN SectionId INT, IN ExamId BIGINT, IN ExamToolId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('GradeSubject', BranchId, Session, ClassId, SectionId, 0, ExamId, ExamToolId, NULL, 0);
  CALL reportcard.rcToolList('GradeSubject', BranchId, Session, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.GetGradeSubjectsToolsForDropDown(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT,
  IN ExamId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolDropDown('GradeSubject', BranchId, ClassId, ExamId);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.SaveGradeSubjectDetails(IN CoScholasticMarksList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcSaveToolMarks('GradeSubject', CoScholasticMarksList, IpAddress, Rcode, Rmessage) //

-- ---- remarks and result (one text an exam and student, under the exam's Remarks/Result tools).
-- Action: any value lists (GET): the students with their text, then the tools of the exam.
CREATE OR REPLACE PROCEDURE reportcard.rcTextEntry(IN pType VARCHAR(20), IN pBranchId INT, IN pSession VARCHAR(50), IN pClassId INT,
  IN pSectionId INT, IN pExamId BIGINT, IN pStudentId BIGINT)
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.AdmissionNumber, s.FatherName, s.RollNo, s.ClassId, c.ClassName,
         s.SectionId, sec.SectionName, e.ExamName, e.ExamId, m.MarksObtain, IFNULL(m.CreatedBy, 0) AS CreatedBy,
         DATE_FORMAT(m.UpdatedOn, '%d-%m-%Y %H:%i') AS UpdatedOn
  FROM dbo.StudentMaster s
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  JOIN reportcard.Examination e ON e.ExamId = pExamId AND e.ClassId = s.ClassId
  LEFT JOIN reportcard.ToolMarks m ON m.ToolType = pType AND m.StudentId = s.StudentMasterId AND m.ExamId = e.ExamId
  WHERE s.BranchId = pBranchId AND s.ClassId = pClassId AND s.IsActive = 1
    AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
    AND (IFNULL(pStudentId, 0) = 0 OR s.StudentMasterId = pStudentId)
  ORDER BY s.RollNo + 0, s.StudentName;
  SELECT DISTINCT t.ExamToolName, t.ExamToolId
  FROM reportcard.AssignExamTool a JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = pType
  WHERE a.BranchId = pBranchId AND a.ClassId = pClassId AND a.ExamId = pExamId
    AND (IFNULL(pSession, '') = '' OR a.Session = pSession)
  ORDER BY t.ExamToolId;
END //

CREATE OR REPLACE PROCEDURE reportcard.GetRemarksForMarksEntry(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN ExamId BIGINT, IN StudentId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcTextEntry('Remarks', BranchId, Session, ClassId, SectionId, ExamId, StudentId);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.GetResultForMarksEntry(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN ExamId BIGINT, IN StudentId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcTextEntry('Result', BranchId, Session, ClassId, SectionId, ExamId, StudentId);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.SaveRemarksMarksDetails(IN ReMarksTableList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcSaveToolMarks('Remarks', ReMarksTableList, IpAddress, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.SaveResultMarksDetails(IN ReMarksTableList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcSaveToolMarks('Result', ReMarksTableList, IpAddress, Rcode, Rmessage) //

-- ---- semi tools (parts of a scholastic tool of a subject)
-- Students against the semi tools assigned under the scholastic tools of their exams, with marks.
CREATE OR REPLACE PROCEDURE reportcard.rcSemiEntry(IN pBranchId INT, IN pSession VARCHAR(50), IN pClassId INT, IN pSectionId INT,
  IN pSubjectId INT, IN pExamId BIGINT, IN pExamToolId BIGINT, IN pStudents LONGTEXT)
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.AdmissionNumber, s.RollNo, s.ClassId, c.ClassName, s.SectionId, sec.SectionName,
         IFNULL(sub.SubjectName, '') AS SubjectName, IFNULL(a.SubjectId, 0) AS SubjectId, e.ExamName, e.ExamId, t.ExamToolName, t.ExamToolId,
         st.ExamToolName AS ExamSemiToolName, st.ExamToolId AS ExamSemiToolId, a.AssignExamToolId, m.MarksObtain AS Marks,
         s.BranchId, s.FatherName, s.MotherName, s.MobileNo1, s.ImagePath, s.AadharNumber, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB,
         s.GenderId AS Gender, sub.SubjectCode AS CBSESubjectCode,
         s.RegistrationNox, s.RegistrationNoix, s.SRNNo, s.AddressLine1, s.HouseName
  FROM dbo.StudentMaster s
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  JOIN reportcard.AssignExamTool a ON a.ClassId = s.ClassId AND a.BranchId = s.BranchId AND a.ExamSemiToolId IS NOT NULL
  JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId
  JOIN reportcard.ExamTool st ON st.ExamToolId = a.ExamSemiToolId
  JOIN reportcard.Examination e ON e.ExamId = a.ExamId
  LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
  LEFT JOIN reportcard.ToolMarks m ON m.ToolType = 'SemiTool' AND m.StudentId = s.StudentMasterId AND m.ExamId = a.ExamId
       AND m.ExamToolId = a.ExamToolId AND m.ExamSemiToolId = a.ExamSemiToolId AND m.SubjectId <=> a.SubjectId
  WHERE s.BranchId = pBranchId AND s.ClassId = pClassId AND s.IsActive = 1
    AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
    AND (IFNULL(pSession, '') = '' OR a.Session = pSession)
    AND (IFNULL(pExamId, 0) = 0 OR a.ExamId = pExamId)
    AND (IFNULL(pSubjectId, 0) = 0 OR a.SubjectId = pSubjectId)
    AND (IFNULL(pExamToolId, 0) = 0 OR a.ExamToolId = pExamToolId)
    AND reportcard.rcInList(pStudents, s.StudentMasterId)
  ORDER BY s.RollNo + 0, s.StudentName, e.ExamId, sub.SubjectName, t.ExamToolId, st.ExamToolId //

-- Action: any value lists (GET). Students with their semi-tool marks, then the semi tools.
CREATE OR REPLACE PROCEDURE reportcard.GetSemiToolsForMarksEntry(IN Action VARCHAR(50), IN SchoolId INT, IN BranchId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN SubjectId INT, IN ExamId BIGINT, IN StudentId BIGINT,
  IN ExamToolId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcSemiEntry(BranchId, Session, ClassId, SectionId, SubjectId, ExamId, ExamToolId, reportcard.rcOne(StudentId));
  SELECT a.ExamId, t.ExamToolName, st.ExamToolName AS ExamSemiToolName, st.ExamToolId AS ExamSemiToolId, a.AssignExamToolId
  FROM reportcard.AssignExamTool a
  JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId
  JOIN reportcard.ExamTool st ON st.ExamToolId = a.ExamSemiToolId
  WHERE a.BranchId = BranchId AND a.ClassId = ClassId AND a.ExamSemiToolId IS NOT NULL
    AND (IFNULL(ExamId, 0) = 0 OR a.ExamId = ExamId) AND (IFNULL(SubjectId, 0) = 0 OR a.SubjectId = SubjectId)
    AND (IFNULL(ExamToolId, 0) = 0 OR a.ExamToolId = ExamToolId)
  ORDER BY a.ExamId, t.ExamToolId, st.ExamToolId;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

CREATE OR REPLACE PROCEDURE reportcard.SaveSemiToolMarksDetails(IN ScholasticMarksList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.rcSaveToolMarks('SemiTool', ScholasticMarksList, IpAddress, Rcode, Rmessage) //

-- Action: any value lists (GET). Semi-tool report card: semi-tool marks, other-details marks,
-- branch header, remarks.
CREATE OR REPLACE PROCEDURE reportcard.GetSemiToolsForReportCard(IN Action VARCHAR(50), IN BranchId INT, IN Session VARCHAR(50),
  IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcSemiEntry(BranchId, Session, ClassId, SectionId, 0, 0, 0, NULL);
  CALL reportcard.rcToolMarks('OtherDetails', BranchId, Session, ClassId, SectionId, 0, NULL);
  CALL reportcard.rcBranch(BranchId);
  CALL reportcard.rcToolMarks('Remarks', BranchId, Session, ClassId, SectionId, 0, NULL);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: any value lists (GET). As GetSemiToolsForReportCard with the co-scholastic marks in place
-- of the remarks.
CREATE OR REPLACE PROCEDURE reportcard.GetSemiToolsForReportCardwithCoscholastic(IN Action VARCHAR(50), IN BranchId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcSemiEntry(BranchId, Session, ClassId, SectionId, 0, 0, 0, NULL);
  CALL reportcard.rcToolMarks('OtherDetails', BranchId, Session, ClassId, SectionId, 0, NULL);
  CALL reportcard.rcBranch(BranchId);
  CALL reportcard.rcToolMarks('CoScholastic', BranchId, Session, ClassId, SectionId, 0, NULL);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: any value lists (GET). As GetSemiToolsForReportCard for the students of studentId
-- ([{studentId}]).
CREATE OR REPLACE PROCEDURE reportcard.GetSemiToolsForReportCardForParticularStudent(IN Action VARCHAR(50), IN BranchId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN studentId LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcSemiEntry(BranchId, Session, ClassId, SectionId, 0, 0, 0, IFNULL(studentId, '[]'));
  CALL reportcard.rcToolMarks('OtherDetails', BranchId, Session, ClassId, SectionId, 0, IFNULL(studentId, '[]'));
  CALL reportcard.rcBranch(BranchId);
  CALL reportcard.rcToolMarks('Remarks', BranchId, Session, ClassId, SectionId, 0, IFNULL(studentId, '[]'));
  SET Rcode = 1, Rmessage = 'Show Record';
END //
DELIMITER ;

DELIMITER //
-- ===================================================================== exam-tool report cards
-- Students of a class (and section) by the total of their scholastic tool marks of the session,
-- best first (pDesc 1) or last first (pDesc 0), at most pLimit rows.
CREATE OR REPLACE PROCEDURE reportcard.rcToolTotals(IN pBranchId INT, IN pSession VARCHAR(50), IN pClassId INT, IN pSectionId INT,
  IN pDesc INT, IN pLimit INT)
  SELECT s.BranchId, s.StudentMasterId, s.StudentName, s.ClassId AS ClassMasterId, c.ClassName AS ClassMasterName,
         s.SectionId AS Section, sec.SectionName, SUM(m.MarksObtain + 0) AS Total,
         ROUND(100 * SUM(m.MarksObtain + 0) / NULLIF(SUM(a.AssignedMaxMarks + 0), 0), 2) AS Percentage
  FROM reportcard.ToolMarks m
  JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  LEFT JOIN reportcard.AssignExamTool a ON a.AssignExamToolId = m.AssignExamToolId
  WHERE m.ToolType = 'Exam' AND s.BranchId = pBranchId AND s.ClassId = pClassId AND s.IsActive = 1
    AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId) AND (IFNULL(pSession, '') = '' OR m.Session = pSession)
  GROUP BY s.BranchId, s.StudentMasterId, s.StudentName, s.ClassId, c.ClassName, s.SectionId, sec.SectionName
  ORDER BY IF(pDesc = 1, -SUM(m.MarksObtain + 0), SUM(m.MarksObtain + 0)), s.StudentName
  LIMIT pLimit //

-- Girls, boys and students of a class (and section), and how many are at 75 % or above.
CREATE OR REPLACE PROCEDURE reportcard.rcToolStats(IN pBranchId INT, IN pSession VARCHAR(50), IN pClassId INT, IN pSectionId INT)
  SELECT IFNULL(SUM(s.GenderId = 2), 0) AS Girls, COUNT(*) AS TotalStudent, IFNULL(SUM(IFNULL(p.Pct, 0) >= 75), 0) AS percentageBetween,
         IFNULL(SUM(s.GenderId = 1), 0) AS Boys
  FROM dbo.StudentMaster s
  LEFT JOIN (SELECT m.StudentId, 100 * SUM(m.MarksObtain + 0) / NULLIF(SUM(a.AssignedMaxMarks + 0), 0) AS Pct
             FROM reportcard.ToolMarks m LEFT JOIN reportcard.AssignExamTool a ON a.AssignExamToolId = m.AssignExamToolId
             WHERE m.ToolType = 'Exam' AND (IFNULL(pSession, '') = '' OR m.Session = pSession) GROUP BY m.StudentId) p
    ON p.StudentId = s.StudentMasterId
  WHERE s.BranchId = pBranchId AND s.ClassId = pClassId AND s.IsActive = 1 AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId) //

-- The report card of the session's exams: branch header, scholastic marks, scholastic tools,
-- co-scholastic, discipline, other-details and grade-subject marks, top 5, last 5, class figures,
-- remarks, result (and, with pAttributes 1, the descriptive attributes).
CREATE OR REPLACE PROCEDURE reportcard.rcReportCard(IN pBranchId INT, IN pSession VARCHAR(50), IN pClassId INT, IN pSectionId INT,
  IN pStudents LONGTEXT, IN pAttributes INT)
BEGIN
  CALL reportcard.rcBranch(pBranchId);
  CALL reportcard.rcToolEntry('Exam', pBranchId, pSession, pClassId, pSectionId, 0, 0, 0, pStudents, 0);
  CALL reportcard.rcToolList('Exam', pBranchId, pSession, pClassId, 0, 0, 0);
  CALL reportcard.rcToolMarks('CoScholastic', pBranchId, pSession, pClassId, pSectionId, 0, pStudents);
  CALL reportcard.rcToolMarks('Discipline', pBranchId, pSession, pClassId, pSectionId, 0, pStudents);
  CALL reportcard.rcToolMarks('OtherDetails', pBranchId, pSession, pClassId, pSectionId, 0, pStudents);
  CALL reportcard.rcToolMarks('GradeSubject', pBranchId, pSession, pClassId, pSectionId, 0, pStudents);
  CALL reportcard.rcToolTotals(pBranchId, pSession, pClassId, pSectionId, 1, 5);
  CALL reportcard.rcToolTotals(pBranchId, pSession, pClassId, pSectionId, 0, 5);
  CALL reportcard.rcToolStats(pBranchId, pSession, pClassId, pSectionId);
  CALL reportcard.rcToolMarks('Remarks', pBranchId, pSession, pClassId, pSectionId, 0, pStudents);
  CALL reportcard.rcToolMarks('Result', pBranchId, pSession, pClassId, pSectionId, 0, pStudents);
  IF pAttributes = 1 THEN
    SELECT am.StudentId, am.ExamId, am.SemiAttributeId, am.DescriptiveId
    FROM reportcard.AttributeMarks am JOIN dbo.StudentMaster s ON s.StudentMasterId = am.StudentId
    WHERE am.BranchId = pBranchId AND s.ClassId = pClassId AND (IFNULL(pSectionId, 0) = 0 OR s.SectionId = pSectionId)
      AND reportcard.rcInList(pStudents, am.StudentId)
    ORDER BY am.StudentId, am.ExamId, am.SemiAttributeId;
  END IF;
END //

-- Action: any value lists (GET). Of one student when StudentId > 0.
CREATE OR REPLACE PROCEDURE reportcard.GetReportCard2022Backup(IN Action VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcReportCard(BranchId, Session, ClassId, SectionId, reportcard.rcOne(StudentId), 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: any value lists (GET). As GetReportCard2022Backup, with the attribute list last.
CREATE OR REPLACE PROCEDURE reportcard.GetReportCard2024ZENRATIA(IN Action VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcReportCard(BranchId, Session, ClassId, SectionId, reportcard.rcOne(StudentId), 1);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: any value lists (GET). The report card of the students of studentId ([{studentId}]):
-- branch header, scholastic marks, tools, co-scholastic, discipline, other, grade marks, remarks.
CREATE OR REPLACE PROCEDURE reportcard.GetReportCard2022ForParticularStudents(IN Action VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN studentId LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vList LONGTEXT DEFAULT IFNULL(studentId, '[]');
  CALL reportcard.rcBranch(BranchId);
  CALL reportcard.rcToolEntry('Exam', BranchId, Session, ClassId, SectionId, 0, 0, 0, vList, 0);
  CALL reportcard.rcToolList('Exam', BranchId, Session, ClassId, 0, 0, 0);
  CALL reportcard.rcToolMarks('CoScholastic', BranchId, Session, ClassId, SectionId, 0, vList);
  CALL reportcard.rcToolMarks('Discipline', BranchId, Session, ClassId, SectionId, 0, vList);
  CALL reportcard.rcToolMarks('OtherDetails', BranchId, Session, ClassId, SectionId, 0, vList);
  CALL reportcard.rcToolMarks('GradeSubject', BranchId, Session, ClassId, SectionId, 0, vList);
  CALL reportcard.rcToolMarks('Remarks', BranchId, Session, ClassId, SectionId, 0, vList);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- ===================================================================== compile sheets
-- Action: any value lists (GET). Scholastic marks of an exam (every exam when ExamId is 0), the
-- scholastic tools, and the co-scholastic tools.
CREATE OR REPLACE PROCEDURE reportcard.CompilelistForReportcard(IN Action VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN ExamId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('Exam', BranchId, Session, ClassId, SectionId, 0, ExamId, 0, NULL, 0);
  CALL reportcard.rcToolList('Exam', BranchId, Session, ClassId, 0, ExamId, 0);
  CALL reportcard.rcToolList('CoScholastic', BranchId, Session, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: any value lists (GET). As CompilelistForReportcard for one scholastic tool (ExamtoolId,
-- every tool when 0) of ExamId (every exam of the session when 0).
CREATE OR REPLACE PROCEDURE reportcard.CompilelistForReportcardToolWise(IN Action VARCHAR(50), IN BranchId INT, IN SchoolId INT,
  IN Session VARCHAR(50), IN ClassId INT, IN SectionId INT, IN ExamtoolId INT, IN ExamId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('Exam', BranchId, Session, ClassId, SectionId, 0, ExamId, ExamtoolId, NULL, 0);
  CALL reportcard.rcToolList('Exam', BranchId, Session, ClassId, 0, ExamId, ExamtoolId);
  CALL reportcard.rcToolList('CoScholastic', BranchId, Session, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: any value lists (GET). Scholastic marks of every exam of a class and section, the
-- scholastic tools, and the number of tools a subject has.
CREATE OR REPLACE PROCEDURE reportcard.CompilesheetForZENRATIA(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.rcToolEntry('Exam', BranchId, NULL, ClassId, SectionId, 0, 0, 0, NULL, 0);
  CALL reportcard.rcToolList('Exam', BranchId, NULL, ClassId, 0, 0, 0);
  SELECT a.SubjectId, sub.SubjectName, a.ExamId, COUNT(*) AS ToolCount
  FROM reportcard.AssignExamTool a JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = 'Exam'
  JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
  WHERE a.BranchId = BranchId AND a.ClassId = ClassId AND a.ExamSemiToolId IS NULL
  GROUP BY a.SubjectId, sub.SubjectName, a.ExamId ORDER BY a.ExamId, sub.SubjectName;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: any value lists (GET). Four sets: each student's total a subject in the exam
-- (ListData), the students, the subjects, the scholastic tools.
CREATE OR REPLACE PROCEDURE reportcard.GetCompileListforSubjectTotal(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT,
  IN SectionId INT, IN ExamId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT m.StudentId, s.StudentName, m.SubjectId, sub.SubjectName, SUM(m.MarksObtain + 0) AS Total,
         SUM(a.AssignedMaxMarks + 0) AS MaxMarks
  FROM reportcard.ToolMarks m
  JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
  JOIN dbo.SubjectMaster sub ON sub.SubjectId = m.SubjectId
  LEFT JOIN reportcard.AssignExamTool a ON a.AssignExamToolId = m.AssignExamToolId
  WHERE m.ToolType = 'Exam' AND m.ExamId = ExamId AND s.BranchId = BranchId AND s.ClassId = ClassId
    AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
  GROUP BY m.StudentId, s.StudentName, m.SubjectId, sub.SubjectName
  ORDER BY s.StudentName, sub.SubjectName;
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.AdmissionNumber, s.RollNo, s.FatherName
  FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId AND s.ClassId = ClassId AND s.IsActive = 1 AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
  ORDER BY s.RollNo + 0, s.StudentName;
  SELECT DISTINCT a.SubjectId, sub.SubjectName
  FROM reportcard.AssignExamTool a JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = 'Exam'
  JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
  WHERE a.BranchId = BranchId AND a.ClassId = ClassId AND a.ExamId = ExamId AND a.ExamSemiToolId IS NULL
  ORDER BY sub.SubjectName;
  CALL reportcard.rcToolList('Exam', BranchId, NULL, ClassId, 0, ExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Action: eval6 compiles every exam of the class; any other value (GET) the exam ExamId.
-- Scholastic marks, then the scholastic tools.
CREATE OR REPLACE PROCEDURE examptc.AllCompileRecord(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN ExamId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vExamId BIGINT DEFAULT IF(Action = 'eval6', 0, IFNULL(ExamId, 0));
  CALL reportcard.rcToolEntry('Exam', BranchId, NULL, ClassId, SectionId, 0, vExamId, 0, NULL, 0);
  CALL reportcard.rcToolList('Exam', BranchId, NULL, ClassId, 0, vExamId, 0);
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- ===================================================================== attributes
-- The students of a class and section, then the attribute marks saved for ExamId.
CREATE OR REPLACE PROCEDURE reportcard.GetAttributesMarksEntry(IN SchoolId INT, IN BranchId INT, IN ClassId INT, IN SectionId INT,
  IN ExamId BIGINT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.AdmissionNumber, s.RollNo, s.FatherName, s.ClassId, s.SectionId
  FROM dbo.StudentMaster s
  WHERE s.BranchId = BranchId AND s.ClassId = ClassId AND s.SectionId = SectionId AND s.IsActive = 1
  ORDER BY s.RollNo + 0, s.StudentName;
  SELECT am.StudentId, am.ExamId, am.SemiAttributeId, am.DescriptiveId, am.CreatedBy
  FROM reportcard.AttributeMarks am
  WHERE am.BranchId = BranchId AND am.ClassId = ClassId AND am.SectionId = SectionId AND am.ExamId = ExamId
  ORDER BY am.StudentId, am.SemiAttributeId;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Saves the rows of AttributeMarks (RowNo, StudentId, BranchId, ExamId, ClassId, SectionId,
-- SemiAttributeId, DescriptiveId, CreatedBy); a student's earlier choice for the same exam and
-- attribute is replaced.
CREATE OR REPLACE PROCEDURE reportcard.SaveAttributeMarksEntry(IN AttributeMarks LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpAttr;
  CREATE TEMPORARY TABLE tmpAttr AS
  SELECT r.StudentId + 0 AS StudentId, r.BranchId + 0 AS BranchId, r.ExamId + 0 AS ExamId, NULLIF(r.ClassId, '') + 0 AS ClassId,
         NULLIF(r.SectionId, '') + 0 AS SectionId, r.SemiAttributeId + 0 AS SemiAttributeId, NULLIF(r.DescriptiveId, '') + 0 AS DescriptiveId,
         NULLIF(r.CreatedBy, '') + 0 AS CreatedBy
  FROM JSON_TABLE(IFNULL(AttributeMarks, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', BranchId VARCHAR(20) PATH '$.BranchId',
         ExamId VARCHAR(20) PATH '$.ExamId', ClassId VARCHAR(20) PATH '$.ClassId', SectionId VARCHAR(20) PATH '$.SectionId',
         SemiAttributeId VARCHAR(20) PATH '$.SemiAttributeId', DescriptiveId VARCHAR(20) PATH '$.DescriptiveId',
         CreatedBy VARCHAR(20) PATH '$.CreatedBy')) r
  WHERE IFNULL(r.StudentId, '') <> '' AND IFNULL(r.SemiAttributeId, '') <> '';
  IF NOT EXISTS (SELECT 1 FROM tmpAttr) THEN
    SET Rcode = 0, Rmessage = 'No marks to save';
  ELSE
    DELETE am FROM reportcard.AttributeMarks am JOIN tmpAttr t
      ON t.StudentId = am.StudentId AND t.ExamId = am.ExamId AND t.SemiAttributeId = am.SemiAttributeId;
    INSERT INTO reportcard.AttributeMarks (BranchId, StudentId, ExamId, ClassId, SectionId, SemiAttributeId, DescriptiveId, CreatedBy)
    SELECT t.BranchId, t.StudentId, t.ExamId, t.ClassId, t.SectionId, t.SemiAttributeId, t.DescriptiveId, t.CreatedBy FROM tmpAttr t;
    SET Rcode = 1, Rmessage = 'Marks saved successfully';
  END IF;
  DROP TEMPORARY TABLE IF EXISTS tmpAttr;
END //

-- ===================================================================== locks, ranks, tools, students
-- Action: SAVE stores IsLocked of each row of LockUnLockStatusList (RowNo, BranchId, Session,
-- ClassId, SectionId, ExamId, CreatedBy, IsLocked), replacing the earlier state; GET lists the
-- locks of the branch (of ClassId, SectionId, ExamId when given). Either way the locks are listed.
CREATE OR REPLACE PROCEDURE reportcard.SaveGetLockUnLockRecord(IN Action VARCHAR(20), IN BranchId INT, IN Session VARCHAR(50),
  IN ClassId VARCHAR(20), IN SectionId VARCHAR(20), IN ExamId VARCHAR(20), IN ExamName VARCHAR(200), IN LockUnLockStatusList LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    DROP TEMPORARY TABLE IF EXISTS tmpLockRows;
    CREATE TEMPORARY TABLE tmpLockRows AS
    SELECT IFNULL(NULLIF(r.BranchId, '') + 0, BranchId) AS BranchId, IFNULL(NULLIF(r.Session, ''), Session) AS Session,
           r.ClassId + 0 AS ClassId, r.SectionId + 0 AS SectionId, r.ExamId + 0 AS ExamId, NULLIF(r.CreatedBy, '') + 0 AS CreatedBy,
           IFNULL(r.IsLocked, 'False') AS IsLocked
    FROM JSON_TABLE(IFNULL(LockUnLockStatusList, '[]'), '$[*]' COLUMNS (BranchId VARCHAR(20) PATH '$.BranchId', Session VARCHAR(50) PATH '$.Session',
           ClassId VARCHAR(20) PATH '$.ClassId', SectionId VARCHAR(20) PATH '$.SectionId', ExamId VARCHAR(20) PATH '$.ExamId',
           CreatedBy VARCHAR(20) PATH '$.CreatedBy', IsLocked VARCHAR(10) PATH '$.IsLocked')) r
    WHERE IFNULL(r.ClassId, '') <> '' AND IFNULL(r.SectionId, '') <> '' AND IFNULL(r.ExamId, '') <> '';
    IF NOT EXISTS (SELECT 1 FROM tmpLockRows) THEN
      SET Rcode = 0, Rmessage = 'No class selected';
    ELSE
      DELETE l FROM reportcard.LockUnLockRecord l JOIN tmpLockRows t
        ON t.ClassId = l.ClassId AND t.SectionId = l.SectionId AND t.ExamId = l.ExamId AND t.BranchId = l.BranchId;
      INSERT INTO reportcard.LockUnLockRecord (BranchId, Session, ClassId, SectionId, ExamId, IsLocked, CreatedBy)
      SELECT t.BranchId, t.Session, t.ClassId, t.SectionId, t.ExamId, t.IsLocked, t.CreatedBy FROM tmpLockRows t;
      SET Rcode = 1, Rmessage = 'Lock status saved successfully';
    END IF;
    DROP TEMPORARY TABLE IF EXISTS tmpLockRows;
  ELSE
    SET Rcode = 1, Rmessage = 'Show Record';
  END IF;
  SELECT l.BranchId, l.Session, l.ClassId, c.ClassName, l.SectionId, sec.SectionName, l.ExamId, e.ExamName, l.IsLocked,
         DATE_FORMAT(l.UploadDate, '%d-%m-%Y') AS UploadDate
  FROM reportcard.LockUnLockRecord l
  JOIN dbo.ClassMaster c ON c.ClassId = l.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = l.SectionId
  JOIN reportcard.Examination e ON e.ExamId = l.ExamId
  WHERE l.BranchId = BranchId AND (IFNULL(Session, '') = '' OR l.Session = Session)
    AND (IFNULL(ClassId, '') IN ('', '0') OR l.ClassId = ClassId + 0)
    AND (IFNULL(SectionId, '') IN ('', '0') OR l.SectionId = SectionId + 0)
    AND (IFNULL(ExamId, '') IN ('', '0') OR l.ExamId = ExamId + 0)
  ORDER BY c.ClassName, sec.SectionName, e.ExamName;
END //

-- Action: SAVE stores the Total and Percentage of each row of RankList (StudentId, ClassId,
-- SectionId, Term, BranchId, Total, Percentage) for Term, replacing the earlier figures; GET only
-- lists. Either way the students of ClassId (and SectionId) with figures for Term are listed
-- with their section and class rank by Percentage.
CREATE OR REPLACE PROCEDURE reportcard.StudentRankForReportcardproc(IN Action VARCHAR(20), IN BranchId INT, IN ClassId INT,
  IN SectionId INT, IN Term VARCHAR(50), IN RankList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    DROP TEMPORARY TABLE IF EXISTS tmpRank;
    CREATE TEMPORARY TABLE tmpRank AS
    SELECT r.StudentId + 0 AS StudentId, IFNULL(NULLIF(r.ClassId, '') + 0, ClassId) AS ClassId, IFNULL(NULLIF(r.SectionId, '') + 0, SectionId) AS SectionId,
           IFNULL(NULLIF(r.Term, ''), Term) AS Term, IFNULL(NULLIF(r.BranchId, '') + 0, BranchId) AS BranchId,
           NULLIF(r.Total, '') + 0 AS Total, NULLIF(r.Percentage, '') + 0 AS Percentage
    FROM JSON_TABLE(IFNULL(RankList, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', ClassId VARCHAR(20) PATH '$.ClassId',
           SectionId VARCHAR(20) PATH '$.SectionId', Term VARCHAR(50) PATH '$.Term', BranchId VARCHAR(20) PATH '$.BranchId',
           Total VARCHAR(20) PATH '$.Total', Percentage VARCHAR(20) PATH '$.Percentage')) r
    WHERE IFNULL(r.StudentId, '') NOT IN ('', '0');
    IF NOT EXISTS (SELECT 1 FROM tmpRank) THEN
      SET Rcode = 0, Rmessage = 'No student to rank';
    ELSE
      DELETE k FROM reportcard.StudentRank k JOIN tmpRank t ON t.StudentId = k.StudentId AND t.Term = k.Term;
      INSERT INTO reportcard.StudentRank (BranchId, StudentId, ClassId, SectionId, Term, Total, Percentage)
      SELECT t.BranchId, t.StudentId, t.ClassId, t.SectionId, t.Term, t.Total, t.Percentage FROM tmpRank t;
      SET Rcode = 1, Rmessage = 'Rank saved successfully';
    END IF;
    DROP TEMPORARY TABLE IF EXISTS tmpRank;
  ELSE
    SET Rcode = 1, Rmessage = 'Show Record';
  END IF;
  SELECT k.StudentId, s.StudentName, k.ClassId, k.SectionId, k.Term, k.Total, k.Percentage,
         (SELECT COUNT(*) + 1 FROM reportcard.StudentRank o WHERE o.Term = k.Term AND o.ClassId = k.ClassId AND o.SectionId = k.SectionId
            AND o.BranchId = k.BranchId AND o.Percentage > k.Percentage) AS SectionRank,
         (SELECT COUNT(*) + 1 FROM reportcard.StudentRank o WHERE o.Term = k.Term AND o.ClassId = k.ClassId
            AND o.BranchId = k.BranchId AND o.Percentage > k.Percentage) AS ClassRank
  FROM reportcard.StudentRank k JOIN dbo.StudentMaster s ON s.StudentMasterId = k.StudentId
  WHERE k.BranchId = BranchId AND k.ClassId = ClassId AND k.Term = Term AND (IFNULL(SectionId, 0) = 0 OR k.SectionId = SectionId)
  ORDER BY k.Percentage DESC, s.StudentName;
END //

-- The last page of the consolidated report: the top 5 and last 5 of a class (and section) by
-- the Percentage saved for Term, then all its ranked students.
CREATE OR REPLACE PROCEDURE reportcard.ConsolidateReportLastPage(IN BranchId INT, IN ClassId INT, IN SectionId INT, IN Term INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpConsolidate;
  CREATE TEMPORARY TABLE tmpConsolidate AS
  SELECT k.BranchId, k.StudentId AS StudentMasterId, s.StudentName, k.ClassId AS ClassMasterId, c.ClassName AS ClassMasterName,
         k.SectionId AS Section, sec.SectionName, k.Total, k.Percentage
  FROM reportcard.StudentRank k
  JOIN dbo.StudentMaster s ON s.StudentMasterId = k.StudentId
  JOIN dbo.ClassMaster c ON c.ClassId = k.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = k.SectionId
  WHERE k.BranchId = BranchId AND k.ClassId = ClassId AND k.Term = CAST(Term AS CHAR) AND (IFNULL(SectionId, 0) = 0 OR k.SectionId = SectionId);
  SELECT * FROM tmpConsolidate ORDER BY Percentage DESC, StudentName LIMIT 5;
  SELECT * FROM tmpConsolidate ORDER BY Percentage, StudentName LIMIT 5;
  SELECT * FROM tmpConsolidate ORDER BY Percentage DESC, StudentName;
  DROP TEMPORARY TABLE IF EXISTS tmpConsolidate;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- Copies the tools named in Transfer ([{ExamToolName}]) from the other branches of SchoolId into
-- BranchId for Session (a tool the branch already has in the session is kept), then lists the
-- branch's tools of those names.
CREATE OR REPLACE PROCEDURE reportcard.TransferTooltoCurrentBranch(IN BranchId VARCHAR(20), IN Session VARCHAR(50), IN SchoolId VARCHAR(20),
  IN Transfer LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS tmpTransfer;
  CREATE TEMPORARY TABLE tmpTransfer AS
  SELECT DISTINCT TRIM(r.ExamToolName) AS ExamToolName
  FROM JSON_TABLE(IFNULL(Transfer, '[]'), '$[*]' COLUMNS (ExamToolName VARCHAR(200) PATH '$.ExamToolName')) r
  WHERE IFNULL(TRIM(r.ExamToolName), '') <> '';
  IF NOT EXISTS (SELECT 1 FROM tmpTransfer) THEN
    SET Rcode = 0, Rmessage = 'No tool selected';
  ELSE
    INSERT INTO reportcard.ExamTool (ToolType, SchoolId, BranchId, Session, ExamToolName)
    SELECT IFNULL((SELECT t.ToolType FROM reportcard.ExamTool t JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
                    WHERE t.ExamToolName = x.ExamToolName AND t.BranchId <> BranchId + 0
                      AND (IFNULL(SchoolId, '') IN ('', '0') OR b.SchoolId = SchoolId + 0) ORDER BY t.ExamToolId DESC LIMIT 1), 'Exam'),
           NULLIF(SchoolId, '') + 0, BranchId + 0, Session, x.ExamToolName
    FROM tmpTransfer x
    WHERE NOT EXISTS (SELECT 1 FROM reportcard.ExamTool t WHERE t.BranchId = BranchId + 0 AND t.Session <=> Session
                        AND t.ExamToolName = x.ExamToolName);
    SET Rcode = 1, Rmessage = 'Tools transferred successfully';
  END IF;
  SELECT t.BranchId AS Branchid, t.ExamToolName, t.ExamToolId
  FROM reportcard.ExamTool t JOIN tmpTransfer x ON x.ExamToolName = t.ExamToolName
  WHERE t.BranchId = BranchId + 0 AND t.Session <=> Session
  ORDER BY t.ExamToolId;
  DROP TEMPORARY TABLE IF EXISTS tmpTransfer;
END //

-- A student's branch, class, section and the branch's active session.
CREATE OR REPLACE PROCEDURE reportcard.GetStudentDetails(IN StudentId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.BranchId, b.BranchName, s.StudentMasterId AS StudentId,
         (SELECT se.SessionName FROM dbo.SessionMaster se WHERE se.BranchId = s.BranchId AND se.IsActive = 1
           ORDER BY se.SessionId DESC LIMIT 1) AS Session,
         c.ClassName, s.ClassId, sec.SectionName, s.SectionId
  FROM dbo.StudentMaster s
  JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
  JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
  JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
  WHERE s.StudentMasterId = StudentId + 0;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Show Record', 'Record not found');
END //

-- ===================================================================== class test marks (ptcsms.TestMarks)
-- The marks of the tests of TestType held on Testdate in a class and section.
CREATE OR REPLACE PROCEDURE examptc.TestRecordDatewise(IN BranchId VARCHAR(20), IN ClassId VARCHAR(20), IN SectionId INT,
  IN TestType VARCHAR(200), IN Testdate VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT tm.Id, tm.StudentId, s.StudentName, s.RollNo, s.AdmissionNumber, tm.TestType, tm.Subject, tm.Title,
         DATE_FORMAT(tm.TestDate, '%d-%m-%Y') AS TestDate, tm.MaxMarks, tm.MarksObtain
  FROM ptcsms.TestMarks tm JOIN dbo.StudentMaster s ON s.StudentMasterId = tm.StudentId
  WHERE tm.BranchId = BranchId + 0 AND tm.ClassId = ClassId + 0 AND tm.SectionId = SectionId
    AND tm.TestType = TestType AND tm.TestDate = Testdate
  ORDER BY s.RollNo + 0, s.StudentName, tm.Subject;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- One row a student of a class and section with a column a subject holding the marks of the
-- latest test of TestType in that subject.
CREATE OR REPLACE PROCEDURE dbo.GetTestmarksreportWithPivot(IN ClassId VARCHAR(20), IN SectionId INT, IN TestType VARCHAR(200),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCols LONGTEXT;
  SET SESSION group_concat_max_len = 1000000;
  SELECT GROUP_CONCAT(DISTINCT CONCAT('MAX(IF(tm.Subject = ', QUOTE(tm.Subject), ', tm.MarksObtain, NULL)) AS `',
           REPLACE(tm.Subject, '`', ''), '`') ORDER BY tm.Subject)
    INTO vCols
  FROM ptcsms.TestMarks tm
  WHERE tm.ClassId = ClassId + 0 AND tm.SectionId = SectionId AND tm.TestType = TestType;
  SET @rcSql = CONCAT('SELECT s.StudentMasterId AS StudentId, s.StudentName, s.RollNo, s.AdmissionNumber',
    IF(vCols IS NULL, '', CONCAT(', ', vCols)),
    ' FROM dbo.StudentMaster s JOIN ptcsms.TestMarks tm ON tm.StudentId = s.StudentMasterId AND tm.TestType = ?',
    ' AND NOT EXISTS (SELECT 1 FROM ptcsms.TestMarks n WHERE n.StudentId = tm.StudentId AND n.TestType = tm.TestType',
    ' AND n.Subject <=> tm.Subject AND (n.TestDate > tm.TestDate OR (n.TestDate <=> tm.TestDate AND n.Id > tm.Id)))',
    ' WHERE s.ClassId = ? AND s.SectionId = ? AND s.IsActive = 1',
    ' GROUP BY s.StudentMasterId, s.StudentName, s.RollNo, s.AdmissionNumber ORDER BY s.RollNo + 0, s.StudentName');
  SET @p1 = TestType, @p2 = ClassId + 0, @p3 = SectionId;
  PREPARE rcStmt FROM @rcSql;
  EXECUTE rcStmt USING @p1, @p2, @p3;
  DEALLOCATE PREPARE rcStmt;
  SET Rcode = 1, Rmessage = 'Show Record';
END //
DELIMITER ;
