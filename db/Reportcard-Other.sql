-- Reportcard-Other: co-scholastic, discipline and grade-subject areas assigned to classes and the
-- students' term grades in them; primary-class subjects, sub-subjects, evaluations and marks;
-- evaluation tools assigned to staff; uploaded report-card test marks and co-scholastic marks and
-- the report card built from them; the award list (ZAD); report-card staff; the admit-card date
-- sheet.

-- Branch header columns the report cards print (Reportcard-Scholastic adds the same ones alike).
ALTER TABLE dbo.BranchMaster
  ADD COLUMN IF NOT EXISTS Pincode VARCHAR(10) NULL,
  ADD COLUMN IF NOT EXISTS SocityName VARCHAR(300) NULL,
  ADD COLUMN IF NOT EXISTS AffilatedBy VARCHAR(200) NULL;

-- Term-wise co-scholastic grades (AreaType 'CoScholastic'), discipline grades ('Discipline') and
-- grade-subject grades ('GradeSubject') of a student: one row an area value
-- (CommonMasterValueCode, CommonMasterValueName) and term. Reportcard-Scholastic's report cards
-- read these rows too.
CREATE TABLE IF NOT EXISTS reportcard.CoScholasticStudentMarks (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  AreaType VARCHAR(20) NOT NULL,
  TermName VARCHAR(100) NOT NULL,
  CommonMasterValueCode INT NOT NULL,
  CommonMasterValueName VARCHAR(200) NOT NULL,
  Marks VARCHAR(20) NULL,
  CreatedBy INT NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The values (CommonMasterValueCode of the common master CommonMasterCode, named in
-- dbo.CommonMasterValue) of an area (AreaType as above) that a class is graded in for a term.
CREATE TABLE IF NOT EXISTS reportcard.ClassAreaAssignment (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  AreaType VARCHAR(20) NOT NULL,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  CommonMasterCode INT NOT NULL,
  CommonMasterValueCode INT NOT NULL,
  TermName VARCHAR(100) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Primary classes: the subjects of a class in a term, the sub-subjects of a subject, the
-- evaluation heads of a sub-subject and the students' marks in them.
CREATE TABLE IF NOT EXISTS reportcard.PrimaryClassSubject (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SubjectId INT NOT NULL,
  TermName VARCHAR(100) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS reportcard.PrimarySubSubject (
  SubSubjectId INT AUTO_INCREMENT PRIMARY KEY,
  SubjectId INT NOT NULL,
  SubSubject VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS reportcard.PrimaryEvaluation (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  SubSubjectId INT NOT NULL,
  CommonMasterValueCode INT NOT NULL,
  CommonMasterValueName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS reportcard.PrimaryStudentMarks (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  ClassId INT NOT NULL,
  SubjectId INT NOT NULL,
  SubSubjectId INT NOT NULL,
  TermName VARCHAR(100) NOT NULL,
  CommonMasterValueCode INT NOT NULL,
  CommonMasterValueName VARCHAR(200) NULL,
  Marks VARCHAR(20) NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Report-card tools (reportcard.ExamTool) that a staff member evaluates in a class section.
CREATE TABLE IF NOT EXISTS reportcard.StaffToolAssignment (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ExamToolId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  StaffId INT NOT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Uploaded report-card marks: a student's marks in a subject for a test (PT1, SE1, NB1,
-- Half_Yearly, Yearly, PT2, SE2, NB2), and a student's co-scholastic grade in a named area.
CREATE TABLE IF NOT EXISTS reportcard.UploadedTestMarks (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  SubjectId INT NOT NULL,
  TestType VARCHAR(20) NOT NULL,
  MarksObtain VARCHAR(20) NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (StudentId)
);

CREATE TABLE IF NOT EXISTS reportcard.UploadedCoScholasticMarks (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StudentId INT NOT NULL,
  Subject VARCHAR(200) NOT NULL,
  Marks VARCHAR(20) NULL,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (StudentId)
);

-- Staff who sign report cards (the callers send no branch).
CREATE TABLE IF NOT EXISTS dbo.ReportcardStaffMaster (
  ReportcardStaffMasterId INT AUTO_INCREMENT PRIMARY KEY,
  ReportcardStaffName VARCHAR(200) NOT NULL,
  ReportcardStaffCode VARCHAR(50) NULL,
  GenderId INT NOT NULL DEFAULT 0,
  CityId INT NOT NULL DEFAULT 0,
  MobileNo1 VARCHAR(20) NULL,
  MobileNo2 VARCHAR(20) NULL,
  EmergencyMobileNo VARCHAR(20) NULL,
  AddressLine1 VARCHAR(500) NULL,
  AddressLine2 VARCHAR(500) NULL,
  ImagePath VARCHAR(500) NULL,
  AadharNo VARCHAR(20) NULL,
  PanNo VARCHAR(20) NULL,
  AadharId INT NULL,
  PanId INT NULL,
  OtherDocId INT NULL,
  AAdharPath VARCHAR(500) NULL,
  PanPath VARCHAR(500) NULL,
  OtherDocPath VARCHAR(500) NULL,
  OtherDocument VARCHAR(200) NULL,
  JoiningDate DATE NULL,
  StaffCategoryId INT NOT NULL DEFAULT 0,
  HaveAppacces INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  InsertedUserID INT NULL,
  IPAddress VARCHAR(50) NULL,
  InsertedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedOn DATETIME NULL
);

-- The name of value pValue of common master pCode (dbo.CommonMasterValue) for branch pBranch.
CREATE OR REPLACE FUNCTION reportcard.roValueName(pCode INT, pValue INT, pBranch INT) RETURNS VARCHAR(200)
  RETURN (SELECT v.CommonMasterValueName FROM dbo.CommonMasterValue v
           WHERE v.CommonMasterCode = CAST(pCode AS CHAR) AND v.CommonMasterValueCode = CAST(pValue AS CHAR)
             AND (v.BranchId IS NULL OR v.BranchId = pBranch) AND v.IsActive = 1
           ORDER BY v.BranchId DESC LIMIT 1);

DELIMITER //
-- ===================================================================== area assignment and grades
-- Assigns the values of pValues (RowNo, CommonMasterValueCode) of common master pCode to each
-- class of pClasses (RowNo, ClassId) of the branch for pTerm, in area pArea. The classes'
-- earlier values of pCode in the term are replaced. Rcode 0: no term, no class or no value, or a
-- class not of the branch.
CREATE OR REPLACE PROCEDURE reportcard.roAreaAssignSave(IN pArea VARCHAR(20), IN pBranchId INT, IN pCreatedBy INT, IN pCode INT,
  IN pTerm VARCHAR(100), IN pClasses LONGTEXT, IN pValues LONGTEXT, IN pIp VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(pTerm), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Term name is required';
  ELSEIF JSON_LENGTH(IFNULL(pClasses, '[]')) = 0 OR JSON_LENGTH(IFNULL(pValues, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'Select at least one class and one value';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(pClasses, '$[*]' COLUMNS (ClassId INT PATH '$.ClassId')) c
                 LEFT JOIN dbo.ClassMaster cm ON cm.ClassId = c.ClassId AND cm.BranchId = pBranchId
                 WHERE cm.ClassId IS NULL) THEN
    SET Rcode = 0, Rmessage = 'Class not found';
  ELSE
    DELETE a FROM reportcard.ClassAreaAssignment a
     WHERE a.AreaType = pArea AND a.BranchId = pBranchId AND a.CommonMasterCode = pCode AND a.TermName = TRIM(pTerm)
       AND a.ClassId IN (SELECT c.ClassId FROM JSON_TABLE(pClasses, '$[*]' COLUMNS (ClassId INT PATH '$.ClassId')) c);
    INSERT INTO reportcard.ClassAreaAssignment (AreaType, BranchId, ClassId, CommonMasterCode, CommonMasterValueCode, TermName, CreatedBy, IpAddress)
    SELECT DISTINCT pArea, pBranchId, c.ClassId, pCode, v.CommonMasterValueCode, TRIM(pTerm), pCreatedBy, pIp
      FROM JSON_TABLE(pClasses, '$[*]' COLUMNS (ClassId INT PATH '$.ClassId')) c
     CROSS JOIN JSON_TABLE(pValues, '$[*]' COLUMNS (CommonMasterValueCode INT PATH '$.CommonMasterValueCode')) v;
    SET Rcode = 1, Rmessage = 'Saved successfully';
  END IF;
END //

-- The values of area pArea assigned to the classes of the branch, narrowed by pClassId > 0,
-- pCode > 0 and a term.
CREATE OR REPLACE PROCEDURE reportcard.roAreaAssignGet(IN pArea VARCHAR(20), IN pBranchId INT, IN pClassId INT, IN pCode INT,
  IN pTerm VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.Id, a.CommonMasterCode, a.CommonMasterValueCode, a.ClassId,
         IFNULL(reportcard.roValueName(a.CommonMasterCode, a.CommonMasterValueCode, a.BranchId), '') AS CommonMasterValueName,
         c.ClassName, a.TermName, DATE_FORMAT(a.UploadDate, '%d-%m-%Y') AS UploadDate, a.IsActive
    FROM reportcard.ClassAreaAssignment a
    JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
   WHERE a.AreaType = pArea AND a.BranchId = pBranchId AND a.IsActive = 1
     AND (IFNULL(pClassId, 0) = 0 OR a.ClassId = pClassId)
     AND (IFNULL(pCode, 0) = 0 OR a.CommonMasterCode = pCode)
     AND (IFNULL(pTerm, '') = '' OR a.TermName = pTerm)
   ORDER BY c.ClassName, a.TermName, a.CommonMasterCode, a.CommonMasterValueCode;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Show Record'; ELSE SET Rcode = 0, Rmessage = 'Record not found'; END IF;
END //

-- The active students of a class section, each with the grade of area value pValue in pTerm
-- (empty for a student not graded yet).
CREATE OR REPLACE PROCEDURE reportcard.roAreaMarksGet(IN pArea VARCHAR(20), IN pClassId INT, IN pSectionId INT, IN pValue INT,
  IN pTerm VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.ClassId, s.SectionId, IFNULL(a.CommonMasterCode, 0) AS CommonMasterCode,
         pValue AS CommonMasterValueCode, s.StudentName, s.FatherName, s.AdmissionNumber, s.RollNo, s.MobileNo1, s.ImagePath,
         sec.SectionName,
         COALESCE(NULLIF(m.CommonMasterValueName, ''), reportcard.roValueName(a.CommonMasterCode, pValue, s.BranchId), '') AS CommonMasterValueName,
         c.ClassName, pTerm AS TermName, IFNULL(m.Marks, '') AS Marks, IFNULL(DATE_FORMAT(m.UploadDate, '%d-%m-%Y'), '') AS UploadDate
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN reportcard.ClassAreaAssignment a ON a.Id = (SELECT MAX(x.Id) FROM reportcard.ClassAreaAssignment x
         WHERE x.AreaType = pArea AND x.ClassId = s.ClassId AND x.CommonMasterValueCode = pValue AND x.TermName = pTerm AND x.IsActive = 1)
    LEFT JOIN reportcard.CoScholasticStudentMarks m ON m.Id = (SELECT MAX(y.Id) FROM reportcard.CoScholasticStudentMarks y
         WHERE y.StudentId = s.StudentMasterId AND y.AreaType = pArea AND y.CommonMasterValueCode = pValue AND y.TermName = pTerm)
   WHERE s.ClassId = pClassId AND s.SectionId = pSectionId AND s.IsActive = 1
   ORDER BY s.RollNo + 0, s.StudentName;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Show Record'; ELSE SET Rcode = 0, Rmessage = 'Record not found'; END IF;
END //

-- Saves the grades of pList (RowNo, StudentId, CommonMasterValueCode, CommonMasterValueName,
-- Marks) in area pArea for pTerm; a student's earlier grade of the same value and term is
-- replaced. Rcode 0: no term, an empty list, or a student not of the class of the branch.
CREATE OR REPLACE PROCEDURE reportcard.roAreaMarksSave(IN pArea VARCHAR(20), IN pBranchId INT, IN pCreatedBy INT, IN pClassId INT,
  IN pTerm VARCHAR(100), IN pList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(pTerm), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Term name is required';
  ELSEIF JSON_LENGTH(IFNULL(pList, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No marks to save';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(pList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) j
                 LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId AND s.BranchId = pBranchId AND s.ClassId = pClassId
                 WHERE s.StudentMasterId IS NULL) THEN
    SET Rcode = 0, Rmessage = 'Student not found in the class';
  ELSE
    DELETE m FROM reportcard.CoScholasticStudentMarks m
      JOIN JSON_TABLE(pList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', CommonMasterValueCode INT PATH '$.CommonMasterValueCode')) j
        ON j.StudentId = m.StudentId AND j.CommonMasterValueCode = m.CommonMasterValueCode
     WHERE m.AreaType = pArea AND m.TermName = TRIM(pTerm);
    INSERT INTO reportcard.CoScholasticStudentMarks (BranchId, StudentId, AreaType, TermName, CommonMasterValueCode, CommonMasterValueName, Marks, CreatedBy)
    SELECT pBranchId, j.StudentId, pArea, TRIM(pTerm), j.CommonMasterValueCode,
           COALESCE(NULLIF(j.CommonMasterValueName, ''),
                    (SELECT reportcard.roValueName(a.CommonMasterCode, a.CommonMasterValueCode, a.BranchId) FROM reportcard.ClassAreaAssignment a
                      WHERE a.AreaType = pArea AND a.BranchId = pBranchId AND a.ClassId = pClassId AND a.TermName = TRIM(pTerm)
                        AND a.CommonMasterValueCode = j.CommonMasterValueCode AND a.IsActive = 1 ORDER BY a.Id DESC LIMIT 1), ''),
           j.Marks, pCreatedBy
      FROM JSON_TABLE(pList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', CommonMasterValueCode INT PATH '$.CommonMasterValueCode',
                                              CommonMasterValueName VARCHAR(200) PATH '$.CommonMasterValueName', Marks VARCHAR(20) PATH '$.Marks')) j;
    SET Rcode = 1, Rmessage = 'Marks saved successfully';
  END IF;
END //

-- Co-scholastic areas (see the ro* procedures above).
CREATE OR REPLACE PROCEDURE reportcard.SaveCoscholasticClassAssignment(IN BranchId INT, IN CreatedBy INT, IN CommonMasterCode INT,
  IN TermName VARCHAR(100), IN CoscholasticClassList LONGTEXT, IN CoscholasticValueList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaAssignSave('CoScholastic', BranchId, CreatedBy, CommonMasterCode, TermName, CoscholasticClassList,
                                   CoscholasticValueList, IpAddress, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetCoscholasticClassAssignment(IN BranchId INT, IN ClassId INT, IN CommonMasterCode INT,
  IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaAssignGet('CoScholastic', BranchId, ClassId, CommonMasterCode, TermName, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetCoscholasticStudentMarksList(IN ClassId INT, IN SectionId INT, IN CommonMasterValueCode INT,
  IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaMarksGet('CoScholastic', ClassId, SectionId, CommonMasterValueCode, TermName, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.SaveCoscholasticStudentMarks(IN BranchId INT, IN CreatedBy INT, IN ClassId INT,
  IN TermName VARCHAR(100), IN CoscholasticStudentMarksList LONGTEXT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaMarksSave('CoScholastic', BranchId, CreatedBy, ClassId, TermName, CoscholasticStudentMarksList, Rcode, Rmessage) //

-- Discipline areas.
CREATE OR REPLACE PROCEDURE reportcard.SaveDisciplineClassAssignment(IN BranchId INT, IN CreatedBy INT, IN CommonMasterCode INT,
  IN TermName VARCHAR(100), IN CoscholasticClassList LONGTEXT, IN CoscholasticValueList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaAssignSave('Discipline', BranchId, CreatedBy, CommonMasterCode, TermName, CoscholasticClassList,
                                   CoscholasticValueList, IpAddress, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetDisciplineClassAssignment(IN BranchId INT, IN ClassId INT, IN CommonMasterCode INT,
  IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaAssignGet('Discipline', BranchId, ClassId, CommonMasterCode, TermName, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetDisciplineStudentMarks(IN ClassId INT, IN SectionId INT, IN CommonMasterValueCode INT,
  IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaMarksGet('Discipline', ClassId, SectionId, CommonMasterValueCode, TermName, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.SaveDisciplineStudentMarks(IN BranchId INT, IN CreatedBy INT, IN ClassId INT,
  IN TermName VARCHAR(100), IN CoscholasticStudentMarksList LONGTEXT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaMarksSave('Discipline', BranchId, CreatedBy, ClassId, TermName, CoscholasticStudentMarksList, Rcode, Rmessage) //

-- Grade subjects.
CREATE OR REPLACE PROCEDURE reportcard.SaveGradeSubjectClassAssignment(IN BranchId INT, IN CreatedBy INT, IN CommonMasterCode INT,
  IN TermName VARCHAR(100), IN CoscholasticClassList LONGTEXT, IN CoscholasticValueList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaAssignSave('GradeSubject', BranchId, CreatedBy, CommonMasterCode, TermName, CoscholasticClassList,
                                   CoscholasticValueList, IpAddress, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetGradeSubjectClassAssignment(IN BranchId INT, IN ClassId INT, IN CommonMasterCode INT,
  IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaAssignGet('GradeSubject', BranchId, ClassId, CommonMasterCode, TermName, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.GetGradeSubjectStudentMarks(IN ClassId INT, IN SectionId INT, IN CommonMasterValueCode INT,
  IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaMarksGet('GradeSubject', ClassId, SectionId, CommonMasterValueCode, TermName, Rcode, Rmessage) //

CREATE OR REPLACE PROCEDURE reportcard.SaveGradeSubjectStudentMarks(IN BranchId INT, IN CreatedBy INT, IN ClassId INT,
  IN TermName VARCHAR(100), IN CoscholasticStudentMarksList LONGTEXT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
  CALL reportcard.roAreaMarksSave('GradeSubject', BranchId, CreatedBy, ClassId, TermName, CoscholasticStudentMarksList, Rcode, Rmessage) //

-- ===================================================================== primary classes
-- The subjects of a primary class of the branch in a term (all terms when TermName is empty).
CREATE OR REPLACE PROCEDURE reportcard.ProcPrimaryClassReportcardSubjectAssignment(IN BranchId INT, IN ClassId INT,
  IN TermName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT p.Id, p.SubjectId, sub.SubjectName AS Subject, p.ClassId, c.ClassName, p.TermName,
         DATE_FORMAT(p.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM reportcard.PrimaryClassSubject p
    JOIN dbo.ClassMaster c ON c.ClassId = p.ClassId
    JOIN dbo.SubjectMaster sub ON sub.SubjectId = p.SubjectId
   WHERE p.BranchId = BranchId AND p.ClassId = ClassId AND p.IsActive = 1 AND (IFNULL(TermName, '') = '' OR p.TermName = TermName)
   ORDER BY sub.SubjectName;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Show Record'; ELSE SET Rcode = 0, Rmessage = 'Record not found'; END IF;
END //

-- The sub-subjects of a subject.
CREATE OR REPLACE PROCEDURE reportcard.ProcPrimaryClassReportcardSubSubjectAssignment(IN SubjectId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.SubjectId, s.SubSubjectId, s.SubSubject
    FROM reportcard.PrimarySubSubject s
   WHERE s.SubjectId = SubjectId AND s.IsActive = 1
   ORDER BY s.SubSubjectId;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Show Record'; ELSE SET Rcode = 0, Rmessage = 'Record not found'; END IF;
END //

-- The evaluation heads of a sub-subject of the subject.
CREATE OR REPLACE PROCEDURE reportcard.ProcPrimaryClassReportcardEvaluationAssignment(IN SubjectId INT, IN SubSubjectId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT e.SubSubjectId, e.CommonMasterValueCode, e.CommonMasterValueName
    FROM reportcard.PrimaryEvaluation e
    JOIN reportcard.PrimarySubSubject s ON s.SubSubjectId = e.SubSubjectId
   WHERE s.SubjectId = SubjectId AND e.SubSubjectId = SubSubjectId AND e.IsActive = 1
   ORDER BY e.CommonMasterValueCode;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Show Record'; ELSE SET Rcode = 0, Rmessage = 'Record not found'; END IF;
END //

-- The active students of a class section of the branch, each with the marks of evaluation
-- CommonMasterValueCode of the sub-subject in the term (empty when not entered yet).
CREATE OR REPLACE PROCEDURE reportcard.GetPrimaryStudentMarksList(IN branchid INT, IN ClassId INT, IN SectionId INT, IN TermName VARCHAR(100),
  IN SubjectId INT, IN SubSubjectId INT, IN CommonMasterValueCode INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.ClassId, s.SectionId, CommonMasterValueCode AS CommonMasterValueCode, s.StudentName,
         s.FatherName, s.AdmissionNumber, s.RollNo, sec.SectionName,
         COALESCE(NULLIF(m.CommonMasterValueName, ''),
                  (SELECT e.CommonMasterValueName FROM reportcard.PrimaryEvaluation e
                    WHERE e.SubSubjectId = SubSubjectId AND e.CommonMasterValueCode = CommonMasterValueCode AND e.IsActive = 1 LIMIT 1), '')
           AS CommonMasterValueName,
         c.ClassName, TermName AS TermName, IFNULL(m.Marks, '') AS Marks, IFNULL(DATE_FORMAT(m.UploadDate, '%d-%m-%Y'), '') AS UploadDate
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN reportcard.PrimaryStudentMarks m ON m.Id = (SELECT MAX(y.Id) FROM reportcard.PrimaryStudentMarks y
         WHERE y.StudentId = s.StudentMasterId AND y.SubjectId = SubjectId AND y.SubSubjectId = SubSubjectId
           AND y.CommonMasterValueCode = CommonMasterValueCode AND y.TermName = TermName)
   WHERE s.BranchId = branchid AND s.ClassId = ClassId AND s.SectionId = SectionId AND s.IsActive = 1
   ORDER BY s.RollNo + 0, s.StudentName;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Show Record'; ELSE SET Rcode = 0, Rmessage = 'Record not found'; END IF;
END //

-- Saves the marks of PrimaryStudentMarksList (RowNo, StudentId, CommonMasterValueCode,
-- CommonMasterValueName, Marks) in the sub-subject of the subject for the term; a student's
-- earlier marks of the same evaluation are replaced. Rcode 0: no term, no subject or
-- sub-subject, an empty list, or a student not of the class of the branch.
CREATE OR REPLACE PROCEDURE reportcard.SavePrimaryStudentMarks(IN BranchId INT, IN CreatedBy INT, IN ClassId INT, IN SubjectId INT,
  IN SubSubjectId INT, IN TermName VARCHAR(100), IN PrimaryStudentMarksList LONGTEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(TermName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Term name is required';
  ELSEIF NOT EXISTS (SELECT 1 FROM reportcard.PrimarySubSubject s WHERE s.SubSubjectId = SubSubjectId AND s.SubjectId = SubjectId) THEN
    SET Rcode = 0, Rmessage = 'Sub subject not found';
  ELSEIF JSON_LENGTH(IFNULL(PrimaryStudentMarksList, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No marks to save';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(PrimaryStudentMarksList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) j
                 LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId AND s.BranchId = BranchId AND s.ClassId = ClassId
                 WHERE s.StudentMasterId IS NULL) THEN
    SET Rcode = 0, Rmessage = 'Student not found in the class';
  ELSE
    DELETE m FROM reportcard.PrimaryStudentMarks m
      JOIN JSON_TABLE(PrimaryStudentMarksList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId',
                      CommonMasterValueCode INT PATH '$.CommonMasterValueCode')) j
        ON j.StudentId = m.StudentId AND j.CommonMasterValueCode = m.CommonMasterValueCode
     WHERE m.SubjectId = SubjectId AND m.SubSubjectId = SubSubjectId AND m.TermName = TRIM(TermName);
    INSERT INTO reportcard.PrimaryStudentMarks (BranchId, StudentId, ClassId, SubjectId, SubSubjectId, TermName, CommonMasterValueCode,
                                                CommonMasterValueName, Marks, CreatedBy, IpAddress)
    SELECT BranchId, j.StudentId, ClassId, SubjectId, SubSubjectId, TRIM(TermName), j.CommonMasterValueCode, j.CommonMasterValueName,
           j.Marks, CreatedBy, IpAddress
      FROM JSON_TABLE(PrimaryStudentMarksList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', CommonMasterValueCode INT PATH '$.CommonMasterValueCode',
                      CommonMasterValueName VARCHAR(200) PATH '$.CommonMasterValueName', Marks VARCHAR(20) PATH '$.Marks')) j;
    SET Rcode = 1, Rmessage = 'Marks saved successfully';
  END IF;
END //

-- ===================================================================== evaluation tools and staff
-- Action: GET (any value lists). The co-scholastic tools assigned to exam ExamId of a class
-- (ClassId > 0) of the branch.
CREATE OR REPLACE PROCEDURE reportcard.GetCoscholasticToolsForDropDown(IN Action VARCHAR(50), IN BranchId INT, IN ClassId INT,
  IN ExamId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DISTINCT t.ExamToolId, e.ExamId, t.ExamToolName, e.ExamName
    FROM reportcard.AssignExamTool a
    JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = 'CoScholastic'
    JOIN reportcard.Examination e ON e.ExamId = a.ExamId
   WHERE a.BranchId = BranchId AND a.ExamId = ExamId AND (IFNULL(ClassId, 0) = 0 OR a.ClassId = ClassId)
   ORDER BY t.ExamToolName;
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Show Record'; ELSE SET Rcode = 0, Rmessage = 'Record not found'; END IF;
END //

-- The tools assigned to staff StaffId (all staff of the branch when 0), with names.
CREATE OR REPLACE PROCEDURE reportcard.roStaffTools(IN pBranchId INT, IN pStaffId INT)
  SELECT a.Id, a.StaffId, st.StaffName, a.ExamToolId, t.ExamToolName, t.ToolType, a.ClassId, c.ClassName, a.SectionId, sec.SectionName
    FROM reportcard.StaffToolAssignment a
    JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId
    JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = a.SectionId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = a.StaffId
   WHERE a.BranchId = pBranchId AND (IFNULL(pStaffId, 0) = 0 OR a.StaffId = pStaffId)
   ORDER BY st.StaffName, c.ClassName, sec.SectionName, t.ExamToolName //

-- Action: SAVE replaces the tools assigned to StaffId with the rows of AssignList (ExamToolId,
-- ClassId, SectionId, StaffId; a row without StaffId is for StaffId), then lists them; GET lists
-- them. Rcode 0: no staff, a tool, class or section not of the branch, or an unknown action.
CREATE OR REPLACE PROCEDURE reportcard.SaveGetAssignEval4ToStaff(IN Action VARCHAR(50), IN BranchId INT, IN AssignList LONGTEXT,
  IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    IF IFNULL(StaffId, 0) = 0 THEN
      SET Rcode = 0, Rmessage = 'Select a staff member';
    ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(IFNULL(AssignList, '[]'), '$[*]' COLUMNS (ExamToolId INT PATH '$.ExamToolId',
                          ClassId INT PATH '$.ClassId', SectionId INT PATH '$.SectionId')) j
                   LEFT JOIN reportcard.ExamTool t ON t.ExamToolId = j.ExamToolId AND t.BranchId = BranchId
                   LEFT JOIN dbo.ClassMaster c ON c.ClassId = j.ClassId AND c.BranchId = BranchId
                   LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = j.SectionId AND sec.ClassId = j.ClassId
                   WHERE t.ExamToolId IS NULL OR c.ClassId IS NULL OR sec.SectionId IS NULL) THEN
      SET Rcode = 0, Rmessage = 'Tool, class or section not found';
    ELSE
      DELETE a FROM reportcard.StaffToolAssignment a WHERE a.BranchId = BranchId AND a.StaffId = StaffId;
      INSERT INTO reportcard.StaffToolAssignment (BranchId, ExamToolId, ClassId, SectionId, StaffId)
      SELECT DISTINCT BranchId, j.ExamToolId, j.ClassId, j.SectionId, IF(IFNULL(j.StaffId, 0) = 0, StaffId, j.StaffId)
        FROM JSON_TABLE(IFNULL(AssignList, '[]'), '$[*]' COLUMNS (ExamToolId INT PATH '$.ExamToolId', ClassId INT PATH '$.ClassId',
                        SectionId INT PATH '$.SectionId', StaffId INT PATH '$.StaffId')) j;
      SET Rcode = 1, Rmessage = 'Assigned successfully';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Show Record';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL reportcard.roStaffTools(BranchId, StaffId);
END //

-- [0] the tools assigned to StaffId, [1] the classes and sections of the branch, [2] the active
-- tools of the branch.
CREATE OR REPLACE PROCEDURE reportcard.GetAssignEval4toStaffData(IN BranchId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL reportcard.roStaffTools(BranchId, StaffId);
  SET @roRows = FOUND_ROWS();
  SELECT c.ClassId, c.ClassName, sec.SectionId, sec.SectionName
    FROM dbo.ClassMaster c JOIN dbo.SectionMaster sec ON sec.ClassId = c.ClassId
   WHERE c.BranchId = BranchId
   ORDER BY c.ClassName, sec.SectionName;
  SELECT t.ExamToolId, t.ExamToolName, t.ToolType, t.Session
    FROM reportcard.ExamTool t
   WHERE t.BranchId = BranchId AND t.ExamToolStatus = 'Active'
   ORDER BY t.ToolType, t.ExamToolName;
  IF @roRows > 0 THEN SET Rcode = 1, Rmessage = 'Show Record'; ELSE SET Rcode = 0, Rmessage = 'Record not found'; END IF;
END //

-- [0] the class sections where StaffId evaluates a tool assigned to exam ExamId, [1] those tools
-- with their class section.
CREATE OR REPLACE PROCEDURE reportcard.AssignEval2ToClassStaff(IN BranchId INT, IN ExamId INT, IN StaffId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT DISTINCT e.ExamId, e.ExamName, s.ClassId, c.ClassName, s.SectionId, sec.SectionName, s.StaffId
    FROM reportcard.StaffToolAssignment s
    JOIN reportcard.AssignExamTool a ON a.ExamToolId = s.ExamToolId AND a.ClassId = s.ClassId AND a.ExamId = ExamId
    JOIN reportcard.Examination e ON e.ExamId = a.ExamId
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.BranchId = BranchId AND s.StaffId = StaffId
   ORDER BY c.ClassName, sec.SectionName;
  SET @roRows = FOUND_ROWS();
  SELECT DISTINCT s.ExamToolId, t.ExamToolName, t.ToolType, s.ClassId, s.SectionId, a.ExamId
    FROM reportcard.StaffToolAssignment s
    JOIN reportcard.AssignExamTool a ON a.ExamToolId = s.ExamToolId AND a.ClassId = s.ClassId AND a.ExamId = ExamId
    JOIN reportcard.ExamTool t ON t.ExamToolId = s.ExamToolId
   WHERE s.BranchId = BranchId AND s.StaffId = StaffId
   ORDER BY s.ClassId, s.SectionId, t.ExamToolName;
  IF @roRows > 0 THEN SET Rcode = 1, Rmessage = 'Show Record'; ELSE SET Rcode = 0, Rmessage = 'Record not found'; END IF;
END //

-- ===================================================================== uploaded marks
-- The active students of a class section, one row a student and subject (the class's subjects
-- and any subject the student has uploaded marks in) with the marks of each test.
CREATE OR REPLACE PROCEDURE reportcard.roUploadedTestMarks(IN pClassId INT, IN pSectionId INT)
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MotherName, s.RollNo, s.AdmissionNumber,
         sub.SubjectName, sub.SubjectId AS SubjectMasterID,
         MAX(IF(m.TestType = 'PT1', m.MarksObtain, NULL)) AS PT1, MAX(IF(m.TestType = 'SE1', m.MarksObtain, NULL)) AS SE1,
         MAX(IF(m.TestType = 'NB1', m.MarksObtain, NULL)) AS NB1, MAX(IF(m.TestType = 'Half_Yearly', m.MarksObtain, NULL)) AS Half_Yearly,
         MAX(IF(m.TestType = 'Yearly', m.MarksObtain, NULL)) AS Yearly, MAX(IF(m.TestType = 'PT2', m.MarksObtain, NULL)) AS PT2,
         MAX(IF(m.TestType = 'SE2', m.MarksObtain, NULL)) AS SE2, MAX(IF(m.TestType = 'NB2', m.MarksObtain, NULL)) AS NB2
    FROM dbo.StudentMaster s
    JOIN (SELECT cs.SubjectId, st.StudentMasterId FROM dbo.ClassSubjectMaster cs
            JOIN dbo.StudentMaster st ON st.ClassId = cs.ClassId WHERE cs.ClassId = pClassId AND cs.IsActive = 1
          UNION
          SELECT u.SubjectId, u.StudentId FROM reportcard.UploadedTestMarks u) ss ON ss.StudentMasterId = s.StudentMasterId
    JOIN dbo.SubjectMaster sub ON sub.SubjectId = ss.SubjectId
    LEFT JOIN reportcard.UploadedTestMarks m ON m.StudentId = s.StudentMasterId AND m.SubjectId = ss.SubjectId
   WHERE s.ClassId = pClassId AND s.SectionId = pSectionId AND s.IsActive = 1
   GROUP BY s.StudentMasterId, s.StudentName, s.FatherName, s.MotherName, s.RollNo, s.AdmissionNumber, sub.SubjectName, sub.SubjectId
   ORDER BY s.RollNo + 0, s.StudentName, sub.SubjectName //

-- Action: GET (any value lists). See roUploadedTestMarks.
CREATE OR REPLACE PROCEDURE reportcard.GetStudentListForUploadReportCardMarks(IN Action VARCHAR(50), IN ClassId INT, IN SectionId INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  CALL reportcard.roUploadedTestMarks(ClassId, SectionId);
  IF FOUND_ROWS() > 0 THEN SET Rcode = 1, Rmessage = 'Show Record'; ELSE SET Rcode = 0, Rmessage = 'Record not found'; END IF;
END //

-- Action: UPLOAD (also SAVE) saves the marks of MarksDetals (StudentId, TestType, Subject: the
-- subject's name, MarksObtain), replacing a student's earlier marks of the same subject and test,
-- then lists the class section as GetStudentListForUploadReportCardMarks. Rcode 0: an empty
-- list, a student not of the class section, a subject the student's branch has not, a test other
-- than PT1, SE1, NB1, Half_Yearly, Yearly, PT2, SE2, NB2, or an unknown action.
CREATE OR REPLACE PROCEDURE reportcard.UploadReportCardTestMarksDetails(IN Action VARCHAR(50), IN ClassId INT, IN SectionId INT,
  IN MarksDetals LONGTEXT, IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action NOT IN ('UPLOAD', 'SAVE') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF JSON_LENGTH(IFNULL(MarksDetals, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No marks to upload';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(MarksDetals, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) j
                 LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId AND s.ClassId = ClassId AND s.SectionId = SectionId
                 WHERE s.StudentMasterId IS NULL) THEN
    SET Rcode = 0, Rmessage = 'Student not found in the class section';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(MarksDetals, '$[*]' COLUMNS (TestType VARCHAR(20) PATH '$.TestType')) j
                 WHERE IFNULL(j.TestType, '') NOT IN ('PT1', 'SE1', 'NB1', 'Half_Yearly', 'Yearly', 'PT2', 'SE2', 'NB2')) THEN
    SET Rcode = 0, Rmessage = 'Unknown test type';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(MarksDetals, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', Subject VARCHAR(200) PATH '$.Subject')) j
                 JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId
                 LEFT JOIN dbo.SubjectMaster sub ON sub.BranchId = s.BranchId AND sub.SubjectName = TRIM(j.Subject) AND sub.IsActive = 1
                 WHERE sub.SubjectId IS NULL) THEN
    SET Rcode = 0, Rmessage = 'Subject not found';
  ELSE
    DELETE m FROM reportcard.UploadedTestMarks m
      JOIN JSON_TABLE(MarksDetals, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', TestType VARCHAR(20) PATH '$.TestType',
                      Subject VARCHAR(200) PATH '$.Subject')) j ON j.StudentId = m.StudentId AND j.TestType = m.TestType
      JOIN dbo.SubjectMaster sub ON sub.SubjectId = m.SubjectId AND sub.SubjectName = TRIM(j.Subject);
    INSERT INTO reportcard.UploadedTestMarks (BranchId, StudentId, SubjectId, TestType, MarksObtain, CreatedBy, IpAddress)
    SELECT s.BranchId, j.StudentId,
           (SELECT MIN(sub.SubjectId) FROM dbo.SubjectMaster sub WHERE sub.BranchId = s.BranchId AND sub.SubjectName = TRIM(j.Subject) AND sub.IsActive = 1),
           j.TestType, j.MarksObtain, CreatedBy, IpAddress
      FROM JSON_TABLE(MarksDetals, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', TestType VARCHAR(20) PATH '$.TestType',
                      Subject VARCHAR(200) PATH '$.Subject', MarksObtain VARCHAR(20) PATH '$.MarksObtain')) j
      JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId;
    SET Rcode = 1, Rmessage = 'Marks uploaded successfully';
  END IF;
  CALL reportcard.roUploadedTestMarks(ClassId, SectionId);
END //

-- The active students of a class section with their uploaded co-scholastic grades, one row a
-- student and area (one row with an empty area for a student without grades).
CREATE OR REPLACE PROCEDURE reportcard.roUploadedCoScholastic(IN pClassId INT, IN pSectionId INT)
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MotherName, s.RollNo, s.AdmissionNumber,
         IFNULL(m.Subject, '') AS Subject, IFNULL(m.Marks, '') AS Marks
    FROM dbo.StudentMaster s
    LEFT JOIN reportcard.UploadedCoScholasticMarks m ON m.StudentId = s.StudentMasterId
   WHERE s.ClassId = pClassId AND s.SectionId = pSectionId AND s.IsActive = 1
   ORDER BY s.RollNo + 0, s.StudentName, m.Subject //

-- Action: SAVE saves the grades of Marks (Subject, Marks, StudentId), replacing a student's
-- earlier grade in the same area, then lists the class section; GET lists it. Rcode 0: an empty
-- list, an area without a name, a student not of the class section, or an unknown action.
CREATE OR REPLACE PROCEDURE reportcard.SaveGetTermSubbjectMarksDetails(IN Action VARCHAR(50), IN ClassId VARCHAR(20), IN SectionId VARCHAR(20),
  IN Marks LONGTEXT, IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Show Record';
  ELSEIF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF JSON_LENGTH(IFNULL(Marks, '[]')) = 0 THEN
    SET Rcode = 0, Rmessage = 'No marks to save';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(Marks, '$[*]' COLUMNS (Subject VARCHAR(200) PATH '$.Subject')) j WHERE IFNULL(TRIM(j.Subject), '') = '') THEN
    SET Rcode = 0, Rmessage = 'Subject is required';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(Marks, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) j
                 LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId AND s.ClassId = ClassId AND s.SectionId = SectionId
                 WHERE s.StudentMasterId IS NULL) THEN
    SET Rcode = 0, Rmessage = 'Student not found in the class section';
  ELSE
    DELETE m FROM reportcard.UploadedCoScholasticMarks m
      JOIN JSON_TABLE(Marks, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', Subject VARCHAR(200) PATH '$.Subject')) j
        ON j.StudentId = m.StudentId AND m.Subject = TRIM(j.Subject);
    INSERT INTO reportcard.UploadedCoScholasticMarks (BranchId, StudentId, Subject, Marks, CreatedBy, IpAddress)
    SELECT s.BranchId, j.StudentId, TRIM(j.Subject), j.Marks, CreatedBy, IpAddress
      FROM JSON_TABLE(Marks, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId', Subject VARCHAR(200) PATH '$.Subject',
                      Marks VARCHAR(20) PATH '$.Marks')) j
      JOIN dbo.StudentMaster s ON s.StudentMasterId = j.StudentId;
    SET Rcode = 1, Rmessage = 'Marks saved successfully';
  END IF;
  CALL reportcard.roUploadedCoScholastic(ClassId, SectionId);
END //

-- The report card of the uploaded marks: [0] the branch header (none for an unknown branch),
-- [1] the test marks of the class section (as GetStudentListForUploadReportCardMarks), [2] the
-- co-scholastic grades (students with grades only).
CREATE OR REPLACE PROCEDURE reportcard.GetFinalReportCard(IN ClassId INT, IN SectionId INT, IN BranchId INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SELECT b.BranchName, b.MobileNo1, b.Pincode, b.AddressLine1, b.AddressLine2, b.SocityName, b.AffilatedBy, b.EmailId,
         b.WebsiteUrl, b.WebsiteUrl AS WebURL, b.AffiliationNo AS RegistrationNumber, b.BranchLogo
    FROM dbo.BranchMaster b
   WHERE b.BranchId = BranchId AND EXISTS (SELECT 1 FROM dbo.ClassMaster c WHERE c.ClassId = ClassId AND c.BranchId = b.BranchId);
  CALL reportcard.roUploadedTestMarks(ClassId, SectionId);
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.FatherName, s.MotherName, s.RollNo, s.AdmissionNumber, m.Subject, m.Marks
    FROM dbo.StudentMaster s
    JOIN reportcard.UploadedCoScholasticMarks m ON m.StudentId = s.StudentMasterId
   WHERE s.ClassId = ClassId AND s.SectionId = SectionId AND s.IsActive = 1
   ORDER BY s.RollNo + 0, s.StudentName, m.Subject;
  SET Rcode = 1, Rmessage = 'Show Record';
END //

-- ===================================================================== award list (ZAD)
-- [0] the active students of a class section of the branch, [1] the branch header, [2] the
-- class's subjects with the number of scholastic tools assigned to each.
CREATE OR REPLACE PROCEDURE examptc.AwardlistZAD(IN BranchId INT, IN ClassId INT, IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StudentMasterId AS StudentId, s.StudentName, sec.SectionName, c.ClassName AS ClassMasterName,
         CAST(IF(s.RollNo REGEXP '^[0-9]+$', s.RollNo, '0') AS SIGNED) AS RollNo
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.BranchId = BranchId AND s.ClassId = ClassId AND s.SectionId = SectionId AND s.IsActive = 1
   ORDER BY s.RollNo + 0, s.StudentName;
  SET @roRows = FOUND_ROWS();
  SELECT b.BranchName, b.AddressLine1, b.MobileNo1, b.BranchLogo FROM dbo.BranchMaster b WHERE b.BranchId = BranchId;
  SELECT sub.SubjectId, sub.SubjectName, COUNT(DISTINCT a.ExamToolId) AS ToolCount
    FROM reportcard.AssignExamTool a
    JOIN reportcard.ExamTool t ON t.ExamToolId = a.ExamToolId AND t.ToolType = 'Exam'
    JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
   WHERE a.BranchId = BranchId AND a.ClassId = ClassId
   GROUP BY sub.SubjectId, sub.SubjectName
   ORDER BY sub.SubjectName;
  IF @roRows > 0 THEN SET Rcode = 1, Rmessage = 'Show Record'; ELSE SET Rcode = 0, Rmessage = 'Record not found'; END IF;
END //

-- ===================================================================== report-card staff
-- Action: GET lists the active report-card staff (only ReportCardStaffMasterId when > 0), DELETE
-- deactivates ReportCardStaffMasterId and lists the rest. Rcode 0: unknown staff or action.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelReportcardStaffList(IN Action VARCHAR(20), IN ReportCardStaffMasterId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(ReportCardStaffMasterId, 0);
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Show Record';
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.ReportcardStaffMaster r SET r.IsActive = 0, r.UpdatedOn = NOW() WHERE r.ReportcardStaffMasterId = vId AND r.IsActive = 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'Staff not found'; ELSE SET Rcode = 1, Rmessage = 'Staff deleted'; END IF;
    SET vId = 0;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT r.ReportcardStaffMasterId, r.ReportcardStaffName, r.ReportcardStaffCode, r.JoiningDate, r.ImagePath, r.AAdharPath,
         r.OtherDocPath, r.PanPath, r.AadharId, r.PanId, r.OtherDocId, r.IsActive, r.MobileNo1, r.MobileNo2, r.AddressLine1,
         r.AddressLine2, r.AadharNo, r.PanNo, r.OtherDocument, r.GenderId, IFNULL(g.Gender, '') AS Gender,
         co.CountryName, IFNULL(co.CountryMasterId, 0) AS CountryMasterId, st.StateName, IFNULL(st.StateMasterId, 0) AS StateMasterId,
         ci.CityName, r.CityId, r.HaveAppacces, r.EmergencyMobileNo, r.StaffCategoryId, sc.StaffCategory
    FROM dbo.ReportcardStaffMaster r
    LEFT JOIN dbo.GenderMaster g ON g.GenderId = r.GenderId
    LEFT JOIN dbo.CityMaster ci ON ci.CityId = r.CityId
    LEFT JOIN dbo.StateMaster st ON st.StateMasterId = ci.StateMasterId
    LEFT JOIN dbo.CountryMaster co ON co.CountryMasterId = st.CountryMasterId
    LEFT JOIN dbo.StaffCategoryMaster sc ON sc.StaffCategoryId = r.StaffCategoryId
   WHERE r.IsActive = 1 AND (vId = 0 OR r.ReportcardStaffMasterId = vId) AND Action IN ('GET', 'DELETE')
   ORDER BY r.ReportcardStaffName;
END //

-- ReportcardStaffId 0 adds a report-card staff member (ReportcardStaffId comes back with the new
-- id), else updates that one. Rcode 0: no name, a code another active staff member has, or an
-- unknown ReportcardStaffId.
CREATE OR REPLACE PROCEDURE dbo.SP_AddUpdateReportcardStaff(
  INOUT ReportcardStaffId INT, IN ReportcardStaffName VARCHAR(200), IN ReportcardStaffCode VARCHAR(50), IN GenderId INT, IN CityId INT,
  IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20), IN AddressLine1 VARCHAR(500), IN AddressLine2 VARCHAR(500),
  IN ProfilePic VARCHAR(500), IN AadharNo VARCHAR(20), IN PanNo VARCHAR(20), IN AadharId VARCHAR(20), IN PanId VARCHAR(20),
  IN OtherId VARCHAR(20), IN AadharPath VARCHAR(500), IN PanPath VARCHAR(500), IN OtherDocPath VARCHAR(500),
  IN OtherDocumentName VARCHAR(200), IN JoiningDate VARCHAR(30), IN EmergencyMobileNo VARCHAR(20), IN StaffCategoryId INT,
  IN InsertedUserID INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET ReportcardStaffId = IFNULL(ReportcardStaffId, 0);
  IF IFNULL(TRIM(ReportcardStaffName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Name is required';
  ELSEIF IFNULL(ReportcardStaffCode, '') <> '' AND EXISTS (SELECT 1 FROM dbo.ReportcardStaffMaster r WHERE r.IsActive = 1
           AND r.ReportcardStaffCode = ReportcardStaffCode AND r.ReportcardStaffMasterId <> ReportcardStaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff code already exists';
  ELSEIF ReportcardStaffId = 0 THEN
    INSERT INTO dbo.ReportcardStaffMaster (ReportcardStaffName, ReportcardStaffCode, GenderId, CityId, MobileNo1, MobileNo2, AddressLine1,
           AddressLine2, ImagePath, AadharNo, PanNo, AadharId, PanId, OtherDocId, AAdharPath, PanPath, OtherDocPath, OtherDocument,
           JoiningDate, EmergencyMobileNo, StaffCategoryId, InsertedUserID, IPAddress)
    VALUES (TRIM(ReportcardStaffName), ReportcardStaffCode, IFNULL(GenderId, 0), IFNULL(CityId, 0), MobileNo1, MobileNo2, AddressLine1,
           AddressLine2, ProfilePic, AadharNo, PanNo, NULLIF(AadharId, ''), NULLIF(PanId, ''), NULLIF(OtherId, ''), AadharPath, PanPath,
           OtherDocPath, OtherDocumentName, JoiningDate, EmergencyMobileNo, IFNULL(StaffCategoryId, 0), InsertedUserID, IPAddress);
    SET ReportcardStaffId = LAST_INSERT_ID(), Rcode = 1, Rmessage = 'Staff saved successfully';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.ReportcardStaffMaster r WHERE r.ReportcardStaffMasterId = ReportcardStaffId AND r.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSE
    UPDATE dbo.ReportcardStaffMaster r
       SET r.ReportcardStaffName = TRIM(ReportcardStaffName), r.ReportcardStaffCode = ReportcardStaffCode, r.GenderId = IFNULL(GenderId, 0),
           r.CityId = IFNULL(CityId, 0), r.MobileNo1 = MobileNo1, r.MobileNo2 = MobileNo2, r.AddressLine1 = AddressLine1,
           r.AddressLine2 = AddressLine2, r.ImagePath = IFNULL(ProfilePic, r.ImagePath), r.AadharNo = AadharNo, r.PanNo = PanNo,
           r.AadharId = NULLIF(AadharId, ''), r.PanId = NULLIF(PanId, ''), r.OtherDocId = NULLIF(OtherId, ''),
           r.AAdharPath = IFNULL(AadharPath, r.AAdharPath), r.PanPath = IFNULL(PanPath, r.PanPath),
           r.OtherDocPath = IFNULL(OtherDocPath, r.OtherDocPath), r.OtherDocument = OtherDocumentName, r.JoiningDate = JoiningDate,
           r.EmergencyMobileNo = EmergencyMobileNo, r.StaffCategoryId = IFNULL(StaffCategoryId, 0), r.InsertedUserID = InsertedUserID,
           r.IPAddress = IPAddress, r.UpdatedOn = NOW()
     WHERE r.ReportcardStaffMasterId = ReportcardStaffId;
    SET Rcode = 1, Rmessage = 'Staff updated successfully';
  END IF;
END //

-- ===================================================================== date sheet
-- The admit-card exams' date sheet (dbo.AdmitCardDateSheet of exams dbo.AdmitCardExamMaster).
-- Class: a class of the branch by id or name; Subject: a subject of the branch by id or name;
-- Date: dd-mm-yyyy or yyyy-mm-dd. Rows list Class and Subject by name, Date as dd-mm-yyyy.
-- Action: SAVE adds Subject's date for Class in exam ExamId, UPDATE changes row Id, DELETE
-- removes row Id; each then lists the exam's date sheet for the class. GET lists the branch's
-- date sheet, narrowed by Id > 0, ExamId > 0 and Class. Rcode 0: an unknown exam, class, subject
-- or row, no valid date, a subject already in the exam's date sheet for the class, or an
-- unknown action.
CREATE OR REPLACE PROCEDURE dbo.ManageDatesheetRecord(IN Action VARCHAR(20), IN Id INT, IN Class VARCHAR(100), IN ExamId INT,
  IN BranchId INT, IN Subject VARCHAR(200), IN `Date` VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vClass INT DEFAULT (SELECT MIN(c.ClassId) FROM dbo.ClassMaster c
                               WHERE c.BranchId = BranchId AND (CAST(c.ClassId AS CHAR) = TRIM(Class) OR c.ClassName = TRIM(Class)));
  DECLARE vSubject INT DEFAULT (SELECT MIN(s.SubjectId) FROM dbo.SubjectMaster s
                                 WHERE s.BranchId = BranchId AND (CAST(s.SubjectId AS CHAR) = TRIM(Subject) OR s.SubjectName = TRIM(Subject)));
  DECLARE vDate DATE DEFAULT CASE WHEN `Date` REGEXP '^[0-9]{1,2}-[0-9]{1,2}-[0-9]{4}$' THEN STR_TO_DATE(`Date`, '%d-%m-%Y')
                                  WHEN `Date` REGEXP '^[0-9]{4}-[0-9]{1,2}-[0-9]{1,2}' THEN STR_TO_DATE(LEFT(`Date`, 10), '%Y-%m-%d') END;
  DECLARE vExam INT DEFAULT ExamId;
  DECLARE vId INT DEFAULT IFNULL(Id, 0);
  IF Action IN ('UPDATE', 'DELETE') THEN
    SELECT d.ExamId, d.ClassId INTO vExam, vClass FROM dbo.AdmitCardDateSheet d
      JOIN dbo.AdmitCardExamMaster e ON e.ExamId = d.ExamId AND e.BranchId = BranchId WHERE d.Id = vId;
    IF Action = 'UPDATE' AND IFNULL(ExamId, 0) > 0 THEN SET vExam = ExamId; END IF;
    IF Action = 'UPDATE' AND IFNULL(Class, '') <> '' THEN
      SET vClass = (SELECT MIN(c.ClassId) FROM dbo.ClassMaster c
                     WHERE c.BranchId = BranchId AND (CAST(c.ClassId AS CHAR) = TRIM(Class) OR c.ClassName = TRIM(Class)));
    END IF;
  END IF;
  IF Action IN ('SAVE', 'UPDATE', 'DELETE') THEN
    IF Action <> 'SAVE' AND NOT EXISTS (SELECT 1 FROM dbo.AdmitCardDateSheet d JOIN dbo.AdmitCardExamMaster e ON e.ExamId = d.ExamId
                                         WHERE d.Id = vId AND e.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Record not found';
    ELSEIF Action = 'DELETE' THEN
      DELETE d FROM dbo.AdmitCardDateSheet d WHERE d.Id = vId;
      SET Rcode = 1, Rmessage = 'Deleted successfully';
    ELSEIF NOT EXISTS (SELECT 1 FROM dbo.AdmitCardExamMaster e WHERE e.ExamId = vExam AND e.BranchId = BranchId AND e.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Exam not found';
    ELSEIF vClass IS NULL THEN
      SET Rcode = 0, Rmessage = 'Class not found';
    ELSEIF vSubject IS NULL THEN
      SET Rcode = 0, Rmessage = 'Subject not found';
    ELSEIF vDate IS NULL THEN
      SET Rcode = 0, Rmessage = 'Date is required';
    ELSEIF EXISTS (SELECT 1 FROM dbo.AdmitCardDateSheet d WHERE d.ExamId = vExam AND d.ClassId = vClass AND d.SubjectId = vSubject AND d.Id <> vId) THEN
      SET Rcode = 0, Rmessage = 'Subject already in the date sheet';
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO dbo.AdmitCardDateSheet (ExamId, ClassId, SubjectId, ExamDate) VALUES (vExam, vClass, vSubject, vDate);
      SET Rcode = 1, Rmessage = 'Saved successfully';
    ELSE
      UPDATE dbo.AdmitCardDateSheet d SET d.ExamId = vExam, d.ClassId = vClass, d.SubjectId = vSubject, d.ExamDate = vDate WHERE d.Id = vId;
      SET Rcode = 1, Rmessage = 'Updated successfully';
    END IF;
    SET vId = 0;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Show Record';
    IF IFNULL(Class, '') <> '' AND vClass IS NULL THEN SET vClass = -1; END IF;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT e.BranchId, d.Id, c.ClassName AS Class, e.ExamName AS ExaminationName, e.ExamTime, e.ExaminationCenter,
         sub.SubjectName AS Subject, DATE_FORMAT(d.ExamDate, '%d-%m-%Y') AS `Date`
    FROM dbo.AdmitCardDateSheet d
    JOIN dbo.AdmitCardExamMaster e ON e.ExamId = d.ExamId
    JOIN dbo.ClassMaster c ON c.ClassId = d.ClassId
    JOIN dbo.SubjectMaster sub ON sub.SubjectId = d.SubjectId
   WHERE e.BranchId = BranchId AND Action IN ('SAVE', 'UPDATE', 'DELETE', 'GET')
     AND (vId = 0 OR d.Id = vId)
     AND (IFNULL(vExam, 0) = 0 OR d.ExamId = vExam)
     AND (vClass IS NULL OR d.ClassId = vClass)
   ORDER BY d.ExamDate, c.ClassName, sub.SubjectName;
END //
DELIMITER ;
