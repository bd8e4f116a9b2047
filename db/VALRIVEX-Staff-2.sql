-- VALRIVEX staff, second part: class teachers, designations, meetings and their agenda follow-ups,
-- app profiles (visiting cards), staff in the mess, past-date staff attendance, class/section/subject
-- and branch assignment of staff, staff login profiles, menu permissions, bus complaints, files
-- shared between staff and their notifications.
-- The staff row is dbo.StaffMaster (Common.sql); lookups, logins, branches, attendance and the
-- StaffDetail / StaffAttendanceDetail / StudentAttendanceDetail views are those of VALRIVEX-Staff-1.sql.

ALTER TABLE dbo.DesignationMaster ADD COLUMN IF NOT EXISTS DesignationCode INT NOT NULL DEFAULT 0;
ALTER TABLE dbo.DesignationMaster ADD COLUMN IF NOT EXISTS CreatedBy INT NULL;
ALTER TABLE dbo.DesignationMaster ADD COLUMN IF NOT EXISTS CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP;
ALTER TABLE dbo.DesignationMaster ADD COLUMN IF NOT EXISTS IPAddress VARCHAR(50) NULL;
ALTER TABLE dbo.StaffAttendance ADD COLUMN IF NOT EXISTS ShortLeave INT NOT NULL DEFAULT 0;

-- A staff member as class teacher (or another StaffType, e.g. co-class teacher) of a section;
-- ClassSubjectAssignmentId is the dbo.StaffClassSubjectAssignment row of the subject taught there.
CREATE TABLE IF NOT EXISTS dbo.ClassTeacherAssign (
  ClassTeacherAssignId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ClassId INT NOT NULL,
  SectionId INT NOT NULL,
  StaffId INT NOT NULL,
  ClassSubjectAssignmentId INT NULL,
  StaffType VARCHAR(50) NOT NULL DEFAULT 'Class Teacher',
  Session VARCHAR(20) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS dbo.MeetingMaster (
  MeetingMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  MeetingPurpose VARCHAR(500) NOT NULL,
  MeetingDate DATE NOT NULL,
  MeetingStartTime VARCHAR(20) NULL,
  MeetingEndTime VARCHAR(20) NULL,
  MeetingCalledBy VARCHAR(200) NULL,
  MeetingMembers VARCHAR(1000) NULL,
  MeetingIncharge INT NOT NULL DEFAULT 0,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.MeetingStaff (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MeetingMasterId INT NOT NULL,
  StaffId INT NOT NULL
);

CREATE TABLE IF NOT EXISTS dbo.MeetingAgenda (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  MeetingMasterId INT NOT NULL,
  IndexNo INT NOT NULL DEFAULT 0,
  Agenda VARCHAR(500) NULL,
  AgendaDescription VARCHAR(2000) NULL,
  Status VARCHAR(50) NULL,
  TimeFrame VARCHAR(100) NULL,
  FolowUp VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS dbo.AgendaFollowUp (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  AgendaId INT NOT NULL,
  StaffId INT NOT NULL,
  FolowUpDate DATE NOT NULL,
  WorkingDone VARCHAR(2000) NULL,
  Status VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The profiles (visiting cards) of an app login; one of them is the default.
CREATE TABLE IF NOT EXISTS examptc.ProfileTable (
  ProfileId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  AppAccessId INT NOT NULL,
  Name VARCHAR(200) NOT NULL,
  Designation VARCHAR(200) NULL,
  Institution VARCHAR(200) NULL,
  Photo VARCHAR(500) NULL,
  ProfileType VARCHAR(50) NULL,
  Logo VARCHAR(500) NULL,
  Email VARCHAR(200) NULL,
  Mobile VARCHAR(20) NULL,
  Website VARCHAR(200) NULL,
  Address VARCHAR(500) NULL,
  Detail1 VARCHAR(1000) NULL,
  Detail2 VARCHAR(1000) NULL,
  ByDefault INT NOT NULL DEFAULT 0,
  IsActive INT NOT NULL DEFAULT 1,
  IpAddress VARCHAR(50) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Menus (with their category dbo.MenuCategory, icons, app link, whether a top menu and their place,
-- which VALRIVEX-School's dashboards read) and the add/edit/delete rights of a staff member on them.
CREATE TABLE IF NOT EXISTS dbo.MenuMaster (
  MenuId INT AUTO_INCREMENT PRIMARY KEY,
  MenuName VARCHAR(200) NOT NULL,
  MenuUrl VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CategoryId INT NOT NULL DEFAULT 0,
  MenuIcon VARCHAR(200) NULL,
  AppURL VARCHAR(500) NULL,
  MenuAppIcon VARCHAR(200) NULL,
  IsTopMenu TINYINT NOT NULL DEFAULT 0,
  Priority INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS dbo.StaffMenuPermission (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StaffId INT NOT NULL,
  MenuId INT NOT NULL,
  CategoryId INT NOT NULL DEFAULT 0,
  AuthAdd INT NOT NULL DEFAULT 0,
  AuthEdit INT NOT NULL DEFAULT 0,
  AuthDelete INT NOT NULL DEFAULT 0
);

-- Complaints and suggestions about transport sent from the app.
CREATE TABLE IF NOT EXISTS dbo.BusComplaint (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  Type VARCHAR(50) NULL,
  Details VARCHAR(2000) NOT NULL,
  Complaint_Attachment VARCHAR(500) NULL,
  ComplaintBy VARCHAR(200) NULL,
  ComplaintStatus VARCHAR(20) NOT NULL DEFAULT 'Pending',
  AppliedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ViewDate DATETIME NULL,
  ActionDate DATETIME NULL,
  Action_Remarks VARCHAR(1000) NULL
);

-- Files one staff member shares with others.
CREATE TABLE IF NOT EXISTS dbo.StaffSharing (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  StaffId INT NOT NULL,
  FileTitle VARCHAR(500) NOT NULL,
  FileTypeName VARCHAR(100) NULL,
  FileDescription VARCHAR(2000) NULL,
  CreatedBy VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.StaffSharingFile (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StaffSharingId INT NOT NULL,
  FilePath VARCHAR(500) NOT NULL,
  FileType VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.StaffSharingStaff (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  StaffSharingId INT NOT NULL,
  StaffId INT NOT NULL,
  IsRead INT NOT NULL DEFAULT 0,
  ReadDate DATETIME NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A comma list of ids ("1,2", "[1,2]") as a JSON array.
CREATE OR REPLACE FUNCTION dbo.IdListJson(s VARCHAR(4000)) RETURNS VARCHAR(4002) DETERMINISTIC
  RETURN CONCAT('[', IFNULL(NULLIF(TRIM(BOTH ',' FROM REPLACE(REPLACE(REPLACE(IFNULL(s, ''), '[', ''), ']', ''), ' ', '')), ''), ''), ']');

-- A class teacher row with its names.
CREATE OR REPLACE VIEW dbo.ClassTeacherAssignDetail AS
SELECT t.ClassTeacherAssignId, t.BranchId, b.BranchName, t.ClassId, c.ClassName, t.SectionId, sec.SectionName, t.StaffId, s.StaffName,
       IFNULL(t.ClassSubjectAssignmentId, 0) AS ClassSubjectAssignmentId, sub.SubjectName, t.StaffType, t.Session, t.IsActive
  FROM dbo.ClassTeacherAssign t
  JOIN dbo.StaffMaster s ON s.StaffMasterId = t.StaffId
  LEFT JOIN dbo.BranchMaster b ON b.BranchId = t.BranchId
  LEFT JOIN dbo.ClassMaster c ON c.ClassId = t.ClassId
  LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = t.SectionId
  LEFT JOIN dbo.StaffClassSubjectAssignment csa ON csa.StaffClassSubjectAssignmentId = t.ClassSubjectAssignmentId
  LEFT JOIN dbo.SubjectMaster sub ON sub.SubjectId = csa.SubjectId;

DELIMITER //

-- ===================================== class teachers =====================================

-- Action: SAVE assigns StaffId as StaffType of SectionId (one staff member a section and type),
-- UPDATE changes ClassTeacherAssignId, GET (any other value) lists the assignments of BranchId.
-- SAVE and UPDATE list the branch's assignments after the change; a refused change returns no rows.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateGetAssignClassTeacher(IN Action VARCHAR(20), IN ClassTeacherAssignId INT, IN BranchId INT,
  IN ClassId INT, IN SectionId INT, IN StaffId INT, IN ClassSubjectAssignmentId INT, IN StaffType VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vType VARCHAR(50) DEFAULT IFNULL(NULLIF(TRIM(StaffType), ''), 'Class Teacher');
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSEIF NOT EXISTS (SELECT 1 FROM dbo.SectionMaster sec WHERE sec.SectionId = SectionId AND sec.ClassId = ClassId) THEN
      SET Rcode = 0, Rmessage = 'Select a class and section';
    ELSEIF EXISTS (SELECT 1 FROM dbo.ClassTeacherAssign t WHERE t.SectionId = SectionId AND t.StaffType = vType AND t.IsActive = 1
                     AND t.ClassTeacherAssignId <> IFNULL(ClassTeacherAssignId, 0)) THEN
      SET Rcode = 0, Rmessage = CONCAT('A ', vType, ' is already assigned to this section');
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO dbo.ClassTeacherAssign (BranchId, ClassId, SectionId, StaffId, ClassSubjectAssignmentId, StaffType)
      VALUES (BranchId, ClassId, SectionId, StaffId, NULLIF(ClassSubjectAssignmentId, 0), vType);
      SET Rmessage = 'Class teacher assigned successfully';
    ELSE
      UPDATE dbo.ClassTeacherAssign t
         SET t.BranchId = BranchId, t.ClassId = ClassId, t.SectionId = SectionId, t.StaffId = StaffId,
             t.ClassSubjectAssignmentId = NULLIF(ClassSubjectAssignmentId, 0), t.StaffType = vType
       WHERE t.ClassTeacherAssignId = ClassTeacherAssignId AND t.IsActive = 1;
      IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.ClassTeacherAssign t WHERE t.ClassTeacherAssignId = ClassTeacherAssignId AND t.IsActive = 1) THEN
        SET Rcode = 0, Rmessage = 'Assignment not found';
      ELSE
        SET Rmessage = 'Class teacher updated successfully';
      END IF;
    END IF;
  END IF;
  IF Rcode = 1 THEN
    SELECT d.ClassTeacherAssignId, d.BranchId, d.BranchName, d.ClassId, d.ClassName, d.SectionId, d.SectionName, d.StaffId, d.StaffName,
           d.ClassSubjectAssignmentId, d.SubjectName, d.StaffType
      FROM dbo.ClassTeacherAssignDetail d
     WHERE d.BranchId = BranchId AND d.IsActive = 1
     ORDER BY d.ClassName, d.SectionName, d.StaffType;
  END IF;
END //

-- Makes StaffId the class teacher of SectionId (in place of the one before) for Session, and
-- returns the staff member's id; an unknown staff member or section returns no row.
CREATE OR REPLACE PROCEDURE dbo.AssignClassTeacher(IN BranchId INT, IN ClassId INT, IN Session VARCHAR(20), IN SectionId INT, IN StaffId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.SectionMaster sec JOIN dbo.ClassMaster c ON c.ClassId = sec.ClassId
                      WHERE sec.SectionId = SectionId AND c.ClassId = ClassId AND c.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Class or section not found';
  ELSE
    UPDATE dbo.ClassTeacherAssign t SET t.IsActive = 0 WHERE t.SectionId = SectionId AND t.StaffType = 'Class Teacher' AND t.IsActive = 1;
    INSERT INTO dbo.ClassTeacherAssign (BranchId, ClassId, SectionId, StaffId, StaffType, Session)
    VALUES (BranchId, ClassId, SectionId, StaffId, 'Class Teacher', Session);
    UPDATE dbo.SectionMaster sec SET sec.ClassTeacherId = StaffId WHERE sec.SectionId = SectionId;
    SET Rcode = 1, Rmessage = 'Class teacher assigned successfully';
    SELECT t.StaffId FROM dbo.ClassTeacherAssign t WHERE t.ClassTeacherAssignId = LAST_INSERT_ID();
  END IF;
  IF Rcode = 0 THEN
    SELECT s.StaffMasterId AS StaffId FROM dbo.StaffMaster s WHERE 1 = 0;
  END IF;
END //

-- The class teachers of BranchId (of ClassId, SectionId when not 0).
CREATE OR REPLACE PROCEDURE examptc.ViewClassTeacher(IN BranchId INT, IN ClassId INT, IN SectionId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.StaffId, d.StaffName, d.ClassName, d.SectionName, d.ClassId, d.SectionId, d.BranchId
    FROM dbo.ClassTeacherAssignDetail d
   WHERE d.BranchId = BranchId AND d.IsActive = 1 AND d.StaffType = 'Class Teacher'
     AND (IFNULL(ClassId, 0) = 0 OR d.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR d.SectionId = SectionId)
   ORDER BY d.ClassName, d.SectionName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No class teacher found');
END //

-- Every assignment of BranchId (of ClassId, StaffId, SectionId when not 0).
CREATE OR REPLACE PROCEDURE examptc.GetAssignedClassTecherList(IN BranchId INT, IN ClassId INT, IN StaffId INT, IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.StaffId, d.StaffName, d.ClassName, d.SectionName, d.ClassId, d.SectionId, d.BranchId, d.ClassTeacherAssignId, d.StaffType
    FROM dbo.ClassTeacherAssignDetail d
   WHERE d.BranchId = BranchId AND d.IsActive = 1
     AND (IFNULL(ClassId, 0) = 0 OR d.ClassId = ClassId) AND (IFNULL(StaffId, 0) = 0 OR d.StaffId = StaffId)
     AND (IFNULL(SectionId, 0) = 0 OR d.SectionId = SectionId)
   ORDER BY d.ClassName, d.SectionName;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Removes the assignment ClassTeacherAssignId.
CREATE OR REPLACE PROCEDURE dbo.AddDeleteAssignTeacher(IN ClassTeacherAssignId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT CAST(NULLIF(TRIM(ClassTeacherAssignId), '') AS INT);
  UPDATE dbo.SectionMaster sec JOIN dbo.ClassTeacherAssign t ON t.SectionId = sec.SectionId AND t.StaffId = sec.ClassTeacherId
     SET sec.ClassTeacherId = NULL
   WHERE t.ClassTeacherAssignId = vId AND t.IsActive = 1 AND t.StaffType = 'Class Teacher';
  UPDATE dbo.ClassTeacherAssign t SET t.IsActive = 0 WHERE t.ClassTeacherAssignId = vId AND t.IsActive = 1;
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Class teacher removed successfully', 'Assignment not found');
END //

-- ===================================== designations =====================================

-- Action: SAVE adds DesignationName to BranchId (a name once a branch), UPDATE changes
-- DesignationId, GET lists the designations of BranchId (of every branch of SchoolId when BranchId
-- is 0), GETBYCATEGORY those of staff category CategoryId, CHANGESTATUS sets DesignationId's IsActive.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdategetDesignationMaster(IN Action VARCHAR(20), IN BranchId INT, IN SchoolId INT, IN CategoryId INT,
  IN DesignationId INT, IN DesignationCode INT, IN DesignationName VARCHAR(100), IN CreatedBy INT, IN IPAddress VARCHAR(50), IN IsActive INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') THEN
    IF IFNULL(TRIM(DesignationName), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Designation name is required';
    ELSEIF EXISTS (SELECT 1 FROM dbo.DesignationMaster d WHERE d.BranchId = BranchId AND d.DesignationName = TRIM(DesignationName)
                     AND d.DesignationId <> IFNULL(DesignationId, 0)) THEN
      SET Rcode = 0, Rmessage = 'Designation already exists';
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO dbo.DesignationMaster (BranchId, StaffCategoryId, DesignationName, DesignationCode, IsActive, CreatedBy, IPAddress)
      VALUES (BranchId, NULLIF(CategoryId, 0), TRIM(DesignationName), IFNULL(DesignationCode, 0), IFNULL(IsActive, 1), CreatedBy, IPAddress);
      SET Rmessage = 'Designation saved successfully';
    ELSE
      UPDATE dbo.DesignationMaster d
         SET d.BranchId = BranchId, d.StaffCategoryId = NULLIF(CategoryId, 0), d.DesignationName = TRIM(DesignationName),
             d.DesignationCode = IFNULL(DesignationCode, 0), d.IsActive = IFNULL(IsActive, d.IsActive)
       WHERE d.DesignationId = DesignationId;
      IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.DesignationMaster d WHERE d.DesignationId = DesignationId) THEN
        SET Rcode = 0, Rmessage = 'Designation not found';
      ELSE
        SET Rmessage = 'Designation updated successfully';
      END IF;
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE dbo.DesignationMaster d SET d.IsActive = IFNULL(IsActive, 0) WHERE d.DesignationId = DesignationId;
    IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM dbo.DesignationMaster d WHERE d.DesignationId = DesignationId) THEN
      SET Rcode = 0, Rmessage = 'Designation not found';
    ELSE
      SET Rmessage = 'Status changed successfully';
    END IF;
  ELSEIF Action IN ('GET', 'GETBYCATEGORY') THEN
    SELECT d.BranchId, b.BranchName, IFNULL(d.StaffCategoryId, 0) AS CategoryId, c.StaffCategory AS CategoryName, d.DesignationId,
           d.DesignationCode, d.DesignationName, IF(d.IsActive = 1, 'Active', 'Inactive') AS IsActive
      FROM dbo.DesignationMaster d
      LEFT JOIN dbo.BranchMaster b ON b.BranchId = d.BranchId
      LEFT JOIN dbo.StaffCategoryMaster c ON c.StaffCategoryId = d.StaffCategoryId
     WHERE (d.BranchId = BranchId OR (IFNULL(BranchId, 0) = 0 AND IFNULL(SchoolId, 0) > 0 AND b.SchoolId = SchoolId))
       AND (Action = 'GET' OR d.StaffCategoryId = CategoryId)
     ORDER BY b.BranchName, d.DesignationName;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- ===================================== meetings =====================================

-- The meetings of tMeetingIds as the three result sets the callers read: meetings, their staff,
-- their agenda.
CREATE OR REPLACE PROCEDURE dbo.MeetingSets()
BEGIN
  SELECT m.MeetingMasterId, m.MeetingPurpose, DATE_FORMAT(m.MeetingDate, '%d-%m-%Y') AS MeetingDate, m.MeetingStartTime, m.MeetingEndTime,
         m.MeetingCalledBy, m.MeetingMembers, m.MeetingIncharge
    FROM dbo.MeetingMaster m JOIN tMeetingIds t ON t.MeetingMasterId = m.MeetingMasterId
   ORDER BY m.MeetingDate, m.MeetingStartTime, m.MeetingMasterId;
  SELECT ms.MeetingMasterId, ms.Id, s.StaffName, ms.StaffId
    FROM dbo.MeetingStaff ms JOIN tMeetingIds t ON t.MeetingMasterId = ms.MeetingMasterId
    JOIN dbo.StaffMaster s ON s.StaffMasterId = ms.StaffId
   ORDER BY ms.MeetingMasterId, s.StaffName;
  SELECT a.MeetingMasterId, a.Id, a.Agenda, a.AgendaDescription, a.Status, a.TimeFrame, a.FolowUp
    FROM dbo.MeetingAgenda a JOIN tMeetingIds t ON t.MeetingMasterId = a.MeetingMasterId
   ORDER BY a.MeetingMasterId, a.IndexNo, a.Id;
END //

-- Saves a meeting of BranchId with its staff (StaffList: [{Id, StaffId}]) and agenda (AgendaList:
-- [{IndexNo, Id, Agenda, AgendaDescription, Status, TimeFrame, FolowUp}]) and returns it.
-- A purpose and a date (dd-MM-yyyy or yyyy-MM-dd) are required.
CREATE OR REPLACE PROCEDURE dbo.SpAddMeetingMaster(IN MeetingPurpose VARCHAR(500), IN MeetingDate VARCHAR(30), IN MeetingStartTime VARCHAR(20),
  IN MeetingEndTime VARCHAR(20), IN MeetingCalledBy VARCHAR(200), IN MeetingMembers VARCHAR(1000), IN MeetingIncharge INT,
  IN AgendaList LONGTEXT, IN StaffList LONGTEXT, IN CreatedBy INT, IN BranchId INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vId INT DEFAULT 0;
  DECLARE vDate DATE DEFAULT dbo.ParseDate(MeetingDate);
  IF IFNULL(TRIM(MeetingPurpose), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Meeting purpose is required';
  ELSEIF vDate IS NULL THEN
    SET Rcode = 0, Rmessage = 'Meeting date is required';
  ELSE
    INSERT INTO dbo.MeetingMaster (BranchId, MeetingPurpose, MeetingDate, MeetingStartTime, MeetingEndTime, MeetingCalledBy, MeetingMembers,
           MeetingIncharge, CreatedBy, IpAddress)
    VALUES (BranchId, TRIM(MeetingPurpose), vDate, MeetingStartTime, MeetingEndTime, MeetingCalledBy, MeetingMembers, IFNULL(MeetingIncharge, 0),
            CreatedBy, IpAddress);
    SET vId = LAST_INSERT_ID();
    INSERT INTO dbo.MeetingStaff (MeetingMasterId, StaffId)
    SELECT DISTINCT vId, s.StaffMasterId
      FROM JSON_TABLE(IFNULL(StaffList, '[]'), '$[*]' COLUMNS (StaffId VARCHAR(20) PATH '$.StaffId')) j
      JOIN dbo.StaffMaster s ON s.StaffMasterId = CAST(NULLIF(TRIM(j.StaffId), '') AS INT);
    INSERT INTO dbo.MeetingAgenda (MeetingMasterId, IndexNo, Agenda, AgendaDescription, Status, TimeFrame, FolowUp)
    SELECT vId, j.IndexNo, j.Agenda, j.AgendaDescription, j.Status, j.TimeFrame, j.FolowUp
      FROM JSON_TABLE(IFNULL(AgendaList, '[]'), '$[*]' COLUMNS (IndexNo INT PATH '$.IndexNo', Agenda VARCHAR(500) PATH '$.Agenda',
             AgendaDescription VARCHAR(2000) PATH '$.AgendaDescription', Status VARCHAR(50) PATH '$.Status',
             TimeFrame VARCHAR(100) PATH '$.TimeFrame', FolowUp VARCHAR(500) PATH '$.FolowUp')) j;
    SET Rcode = 1, Rmessage = 'Meeting saved successfully';
  END IF;
  CREATE OR REPLACE TEMPORARY TABLE tMeetingIds AS SELECT m.MeetingMasterId FROM dbo.MeetingMaster m WHERE m.MeetingMasterId = vId;
  CALL dbo.MeetingSets();
  DROP TEMPORARY TABLE tMeetingIds;
END //

-- Action: BETWEENDATE lists BranchId's meetings from MeetingStartDate to MeetingEndDate,
-- MEETINGDATE those of MeetingStartDate, ALL every meeting of the branch.
CREATE OR REPLACE PROCEDURE dbo.Sp_GetMeetingMaster(IN MeetingStartDate VARCHAR(30), IN MeetingEndDate VARCHAR(30), IN Action VARCHAR(20),
  IN BranchId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vFrom DATE DEFAULT dbo.ParseDate(MeetingStartDate);
  DECLARE vTo DATE DEFAULT IF(Action = 'MEETINGDATE', dbo.ParseDate(MeetingStartDate), dbo.ParseDate(MeetingEndDate));
  CREATE OR REPLACE TEMPORARY TABLE tMeetingIds AS
    SELECT m.MeetingMasterId FROM dbo.MeetingMaster m
     WHERE m.BranchId = BranchId AND Action IN ('ALL', 'BETWEENDATE', 'MEETINGDATE')
       AND (Action = 'ALL' OR m.MeetingDate BETWEEN vFrom AND vTo);
  SELECT COUNT(*) INTO Rcode FROM tMeetingIds;
  SET Rmessage = IF(Rcode > 0, 'Success', 'No meeting found'), Rcode = IF(Rcode > 0, 1, 0);
  CALL dbo.MeetingSets();
  DROP TEMPORARY TABLE tMeetingIds;
END //

-- Removes the meeting staff rows of StaffList ([{Id, StaffId}], by Id).
CREATE OR REPLACE PROCEDURE dbo.SP_DeleteStaffMemberFromMeeting(IN StaffList LONGTEXT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DELETE ms FROM dbo.MeetingStaff ms
    JOIN JSON_TABLE(IFNULL(StaffList, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.Id')) j ON ms.Id = CAST(NULLIF(TRIM(j.Id), '') AS INT);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Staff removed from the meeting', 'Meeting staff not found');
END //

-- Updates the agenda rows of AgendaList ([{IndexNo, Id, Agenda, AgendaDescription, Status, TimeFrame, FolowUp}], by Id).
CREATE OR REPLACE PROCEDURE dbo.Sp_UpdateMeetingAgenda(IN AgendaList LONGTEXT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  UPDATE dbo.MeetingAgenda a
    JOIN JSON_TABLE(IFNULL(AgendaList, '[]'), '$[*]' COLUMNS (Id VARCHAR(20) PATH '$.Id', Agenda VARCHAR(500) PATH '$.Agenda',
           AgendaDescription VARCHAR(2000) PATH '$.AgendaDescription', Status VARCHAR(50) PATH '$.Status',
           TimeFrame VARCHAR(100) PATH '$.TimeFrame', FolowUp VARCHAR(500) PATH '$.FolowUp')) j ON a.Id = CAST(NULLIF(TRIM(j.Id), '') AS INT)
     SET a.Agenda = j.Agenda, a.AgendaDescription = j.AgendaDescription, a.Status = j.Status, a.TimeFrame = j.TimeFrame, a.FolowUp = j.FolowUp;
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Agenda updated successfully', 'Agenda not found or unchanged');
END //

-- Action: SAVE adds StaffId's follow-up of agenda AgendaId, UPDATE changes the latest follow-up of
-- AgendaId, GET lists the follow-ups of AgendaId (of StaffId when not 0). Each returns the list.
CREATE OR REPLACE PROCEDURE dbo.SaveGetAgendaFollowUp(IN BranchId INT, IN Action VARCHAR(20), IN AgendaId VARCHAR(20), IN StaffId INT,
  IN FolowUpDate VARCHAR(30), IN WorkingDone VARCHAR(2000), IN Status VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vAgendaId INT DEFAULT CAST(NULLIF(TRIM(AgendaId), '') AS INT);
  DECLARE vStaffId INT DEFAULT IFNULL(StaffId, 0);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM dbo.MeetingAgenda a WHERE a.Id = vAgendaId) THEN
    SET Rcode = 0, Rmessage = 'Agenda not found';
  ELSEIF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = vStaffId) THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSE
      INSERT INTO dbo.AgendaFollowUp (BranchId, AgendaId, StaffId, FolowUpDate, WorkingDone, Status)
      VALUES (BranchId, vAgendaId, vStaffId, dbo.ParseDate(FolowUpDate), WorkingDone, Status);
      SET Rmessage = 'Follow up saved successfully';
    END IF;
    SET vStaffId = 0;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.AgendaFollowUp f SET f.FolowUpDate = dbo.ParseDate(FolowUpDate), f.WorkingDone = WorkingDone, f.Status = Status
     WHERE f.Id = (SELECT MAX(x.Id) FROM dbo.AgendaFollowUp x WHERE x.AgendaId = vAgendaId);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Follow up updated successfully', 'Follow up not found');
    SET vStaffId = 0;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT f.Id, f.BranchId, f.AgendaId, DATE_FORMAT(f.FolowUpDate, '%d-%m-%Y') AS FolowUpDate, f.WorkingDone, f.Status, f.StaffId, s.StaffName
    FROM dbo.AgendaFollowUp f LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = f.StaffId
   WHERE f.AgendaId = vAgendaId AND (vStaffId = 0 OR f.StaffId = vStaffId)
   ORDER BY f.FolowUpDate, f.Id;
END //

-- ===================================== app profiles =====================================

-- Writes a profile of AppAccessId. Action: NEW adds one (the login's first becomes its default),
-- UPDATE changes ProfileId, DEACTIVE deactivates ProfileId, BYDEFAULT makes ProfileId the default.
-- Other actions write nothing.
CREATE OR REPLACE PROCEDURE examptc.SaveProfile(IN Action VARCHAR(20), IN vBranchId INT, IN vAppAccessId INT, IN vProfileId INT,
  IN vName VARCHAR(200), IN vDesignation VARCHAR(200), IN vInstitution VARCHAR(200), IN vPhoto VARCHAR(500), IN vProfileType VARCHAR(50),
  IN vLogo VARCHAR(500), IN vEmail VARCHAR(200), IN vMobile VARCHAR(20), IN vWebsite VARCHAR(200), IN vAddress VARCHAR(500),
  IN vDetail1 VARCHAR(1000), IN vDetail2 VARCHAR(1000), IN vIpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('NEW', 'UPDATE') AND IFNULL(TRIM(vName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Name is required';
  ELSEIF Action = 'NEW' THEN
    INSERT INTO examptc.ProfileTable (BranchId, AppAccessId, Name, Designation, Institution, Photo, ProfileType, Logo, Email, Mobile, Website,
           Address, Detail1, Detail2, ByDefault, IpAddress)
    VALUES (vBranchId, vAppAccessId, TRIM(vName), vDesignation, vInstitution, vPhoto, vProfileType, vLogo, vEmail, vMobile, vWebsite,
            vAddress, vDetail1, vDetail2,
            IF(EXISTS (SELECT 1 FROM examptc.ProfileTable p WHERE p.AppAccessId = vAppAccessId AND p.IsActive = 1), 0, 1), vIpAddress);
    SET Rmessage = 'Profile saved successfully';
  ELSEIF Action IN ('UPDATE', 'DEACTIVE', 'BYDEFAULT')
         AND NOT EXISTS (SELECT 1 FROM examptc.ProfileTable p WHERE p.ProfileId = vProfileId AND p.AppAccessId = vAppAccessId) THEN
    SET Rcode = 0, Rmessage = 'Profile not found';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE examptc.ProfileTable p
       SET p.Name = TRIM(vName), p.Designation = vDesignation, p.Institution = vInstitution, p.Photo = IFNULL(vPhoto, p.Photo),
           p.Logo = IFNULL(vLogo, p.Logo), p.Email = IFNULL(vEmail, p.Email), p.Mobile = IFNULL(vMobile, p.Mobile),
           p.Website = IFNULL(vWebsite, p.Website), p.Address = IFNULL(vAddress, p.Address), p.Detail1 = IFNULL(vDetail1, p.Detail1),
           p.Detail2 = IFNULL(vDetail2, p.Detail2), p.IpAddress = vIpAddress
     WHERE p.ProfileId = vProfileId;
    SET Rmessage = 'Profile updated successfully';
  ELSEIF Action = 'DEACTIVE' THEN
    UPDATE examptc.ProfileTable p SET p.IsActive = 0, p.ByDefault = 0 WHERE p.ProfileId = vProfileId;
    SET Rmessage = 'Profile deactivated successfully';
  ELSEIF Action = 'BYDEFAULT' THEN
    UPDATE examptc.ProfileTable p SET p.ByDefault = IF(p.ProfileId = vProfileId, 1, 0) WHERE p.AppAccessId = vAppAccessId;
    SET Rmessage = 'Default profile set successfully';
  END IF;
END //

-- Action: NEW, UPDATE, DEACTIVE, BYDEFAULT (see examptc.SaveProfile), then the active profiles
-- of AppAccessId; GETALL lists them, GETDEFAULT only the default one.
CREATE OR REPLACE PROCEDURE examptc.AddUpdateGetProfileTable(IN Action VARCHAR(20), IN BranchId INT, IN AppAccessId INT, IN Name VARCHAR(200),
  IN Designation VARCHAR(200), IN Institution VARCHAR(200), IN PhotoPath VARCHAR(500), IN IpAddress VARCHAR(50), IN ProfileId INT,
  IN ByDefault INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action NOT IN ('NEW', 'UPDATE', 'GETALL', 'DEACTIVE', 'BYDEFAULT', 'GETDEFAULT') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSE
    CALL examptc.SaveProfile(Action, BranchId, AppAccessId, ProfileId, Name, Designation, Institution, PhotoPath, NULL, NULL, NULL, NULL,
      NULL, NULL, NULL, NULL, IpAddress, Rcode, Rmessage);
  END IF;
  SELECT p.BranchId, p.ProfileId, p.ByDefault, p.AppAccessId, p.Name, p.Designation, p.Institution, p.Photo
    FROM examptc.ProfileTable p
   WHERE p.AppAccessId = AppAccessId AND p.IsActive = 1 AND (Action <> 'GETDEFAULT' OR p.ByDefault = 1)
   ORDER BY p.ByDefault DESC, p.ProfileId;
END //

-- As AddUpdateGetProfileTable with the card's type, logo and contact details; GET lists the
-- profiles of ProfileType.
CREATE OR REPLACE PROCEDURE examptc.AddUpdateGetProfileTable2(IN Action VARCHAR(20), IN BranchId INT, IN AppAccessId INT, IN Name VARCHAR(200),
  IN Designation VARCHAR(200), IN Institution VARCHAR(200), IN PhotoPath VARCHAR(500), IN IpAddress VARCHAR(50), IN ProfileId INT,
  IN ByDefault INT, IN ProfileType VARCHAR(50), IN Logo VARCHAR(500), IN Email VARCHAR(200), IN Mobile VARCHAR(20), IN Website VARCHAR(200),
  IN Address VARCHAR(500), IN Detail1 VARCHAR(1000), IN Detail2 VARCHAR(1000), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action NOT IN ('NEW', 'UPDATE', 'GETALL', 'GET', 'DEACTIVE', 'BYDEFAULT', 'GETDEFAULT') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSE
    CALL examptc.SaveProfile(Action, BranchId, AppAccessId, ProfileId, Name, Designation, Institution, PhotoPath, ProfileType, Logo, Email,
      Mobile, Website, Address, Detail1, Detail2, IpAddress, Rcode, Rmessage);
  END IF;
  SELECT p.BranchId, p.ProfileId, p.ByDefault, p.AppAccessId, p.Name, p.Designation, p.Institution, p.Photo, p.ProfileType,
         p.IsActive AS isActive, p.Logo, p.Email, p.Mobile, p.Website, p.Address, p.Detail1, p.Detail2,
         CONCAT('#', REPLACE(p.Name, ' ', '')) AS HashTag
    FROM examptc.ProfileTable p
   WHERE p.AppAccessId = AppAccessId AND p.IsActive = 1 AND (Action <> 'GETDEFAULT' OR p.ByDefault = 1)
     AND (Action <> 'GET' OR IFNULL(ProfileType, '') = '' OR p.ProfileType = ProfileType)
   ORDER BY p.ByDefault DESC, p.ProfileId;
END //

-- ===================================== staff lists and login profiles =====================================

-- The staff list of SP_GETDelStaffList (same actions and result sets) of staff category CategoryId when not 0.
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelStaffList3june2024(IN Action VARCHAR(20), IN StaffId INT, IN IsActive VARCHAR(10), IN SchoolId INT,
  IN BranchId INT, IN CategoryId INT, IN StaffCode VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vIsActive VARCHAR(10) DEFAULT NULLIF(IsActive, '');
  DECLARE vStaffId INT DEFAULT IFNULL(StaffId, 0);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action <> 'GET' THEN
    UPDATE dbo.StaffMaster s SET s.IsActive = IF(Action = 'DELETE', 0, IFNULL(vIsActive, s.IsActive)), s.UpdatedOn = NOW()
     WHERE s.StaffMasterId = vStaffId;
    IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = vStaffId) THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSE
      SET Rmessage = IF(Action = 'DELETE', 'Staff deleted successfully', 'Staff updated successfully');
    END IF;
    SET vIsActive = NULL, vStaffId = IF(Action = 'DELETE', 0, vStaffId);
  END IF;
  CREATE OR REPLACE TEMPORARY TABLE tStaffIds AS
    SELECT s.StaffMasterId FROM dbo.StaffMaster s
     WHERE (s.BranchId = BranchId OR EXISTS (SELECT 1 FROM dbo.StaffBranch b WHERE b.StaffId = s.StaffMasterId AND b.BranchId = BranchId))
       AND (vIsActive IS NULL OR s.IsActive = vIsActive) AND (vStaffId = 0 OR s.StaffMasterId = vStaffId)
       AND (IFNULL(StaffCode, '') = '' OR s.StaffCode = StaffCode) AND (IFNULL(CategoryId, 0) = 0 OR s.StaffCategoryId = CategoryId);
  SELECT s.StaffMasterId, s.StaffName, s.StaffCode, IFNULL(s.JoiningDate, DATE(s.CreatedOn)) AS JoiningDate,
         s.ConfirmationDate AS confirmationdate, s.ImagePath, s.AadharPath AS AAdharPath, s.OtherDocPath, s.PanPath, s.AadharId,
         s.PanId, s.OtherDocId, s.IsActive, s.MobileNo1, s.MobileNo2, s.AddressLine1, s.AddressLine2, s.AadharNo, s.PanNo,
         s.OtherDocument, s.GenderId, s.Gender, s.CountryMasterId, s.CountryName, s.StateMasterId, s.StateName, s.CityId, s.CityName,
         s.HaveAppacces, s.EmergencyMobileNo, IFNULL(s.StaffCategoryId, 0) AS StaffCategoryId, s.StaffCategory,
         IFNULL(s.DesignationId, 0) AS DesignationId, s.DesignationName, s.DOB, s.RelieveDate, s.BankDetail, s.FatherName, s.MotherName,
         s.HusbandName, s.FamilyId, s.Qualification, s.EmailId, s.OtherDetails, s.StaffType, s.BloodGroup, s.EmpId,
         s.AssigndClass, s.AssigndSection, s.AppAccessType
    FROM dbo.StaffDetail s JOIN tStaffIds t ON t.StaffMasterId = s.StaffMasterId
   ORDER BY s.StaffName, s.StaffMasterId;
  SELECT sb.StaffId, b.BranchId, b.BranchName, IFNULL(b.SchoolId, 0) AS SchoolId, sc.SchoolName
    FROM dbo.StaffBranch sb JOIN tStaffIds t ON t.StaffMasterId = sb.StaffId
    JOIN dbo.BranchMaster b ON b.BranchId = sb.BranchId LEFT JOIN dbo.SchoolMaster sc ON sc.SchoolId = b.SchoolId
   ORDER BY sb.StaffId, b.BranchName;
  SELECT a.StaffMasterId, IFNULL(a.AppAccessTypeId, 0) AS AppAccessTypeId, ut.UserType, a.AppAccessID
    FROM dbo.StaffAppAccess a JOIN tStaffIds t ON t.StaffMasterId = a.StaffMasterId
    LEFT JOIN dbo.AppAccessTypeMaster ut ON ut.AppAccessTypeId = a.AppAccessTypeId
   WHERE a.IsActive = 1 ORDER BY a.AppAccessID;
  DROP TEMPORARY TABLE tStaffIds;
END //

-- The staff list of SP_GETDelStaffList (same actions and result sets).
CREATE OR REPLACE PROCEDURE dbo.SP_GETDelStaffListconcatcategory(IN Action VARCHAR(20), IN StaffId INT, IN IsActive VARCHAR(10), IN SchoolId INT,
  IN BranchId INT, IN StaffCode VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SP_GETDelStaffList3june2024(Action, StaffId, IsActive, SchoolId, BranchId, 0, StaffCode, Rcode, Rmessage);
END //

-- The active staff of BranchId of staff category CategoryId (0: all) and StaffType (empty: all).
CREATE OR REPLACE PROCEDURE dbo.GetStaffOnCategory(IN BranchId INT, IN CategoryId INT, IN StaffType VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName
    FROM dbo.StaffMaster s
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(CategoryId, 0) = 0 OR s.StaffCategoryId = CategoryId)
     AND (IFNULL(StaffType, '') = '' OR s.StaffType = StaffType)
   ORDER BY s.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

-- The staff member of app login AppAccessId (StaffId, BranchId when not 0): the row of the app profile.
CREATE OR REPLACE PROCEDURE dbo.StaffLoginProfile(IN vAppAccessId INT, IN vStaffId INT, IN vBranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId, s.StaffName, s.StaffCode, DATE_FORMAT(s.JoiningDate, '%d-%m-%Y') AS JoiningDate, s.ImagePath, s.Gender,
         s.StaffCategory, s.DesignationName, s.FatherName, IF(a.BrId <=> s.BranchId, 'No', 'Yes') AS PromoteStatus,
         IFNULL(a.BrId, s.BranchId) AS PromoteBranchId, IFNULL(a.AppAccessTypeId, 0) AS AppAccessTypeId, s.IsActive,
         CONCAT('#', REPLACE(s.StaffName, ' ', ''), s.StaffMasterId) AS HashTag, IFNULL(s.StateMasterId, 0) AS StateId,
         DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB, s.EmailId, s.CityName AS City, IFNULL(s.CityId, 0) AS CityId, s.StateName AS State,
         s.MobileNo1, s.AddressLine1, s.MotherName, s.PanNo, s.AadharNo, a.AppAccessID
    FROM dbo.StaffAppAccess a JOIN dbo.StaffDetail s ON s.StaffMasterId = a.StaffMasterId
   WHERE a.AppAccessID = vAppAccessId AND a.IsActive = 1 AND (IFNULL(vStaffId, 0) = 0 OR a.StaffMasterId = vStaffId)
     AND (IFNULL(vBranchId, 0) = 0 OR IFNULL(a.BrId, s.BranchId) = vBranchId);
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Staff login not found');
END //

CREATE OR REPLACE PROCEDURE dbo.GetStaffloginProfile(IN AppAccessId INT, IN StaffId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffLoginProfile(AppAccessId, StaffId, BranchId, Rcode, Rmessage);
END //

CREATE OR REPLACE PROCEDURE dbo.GetStaffloginProfileforApp(IN AppAccessId INT, IN StaffId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffLoginProfile(AppAccessId, StaffId, BranchId, Rcode, Rmessage);
END //

-- StaffId's profile for the web (of BranchId when not 0), with name and address in one line and today's date.
CREATE OR REPLACE PROCEDURE dbo.GetStaffloginProfileWeb(IN StaffId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId, s.StaffName, s.StaffCode, DATE_FORMAT(s.JoiningDate, '%d-%m-%Y') AS JoiningDate, s.DesignationName, s.FatherName,
         s.MobileNo1, s.MotherName, s.PanNo, s.AadharNo,
         CONCAT_WS(', ', s.StaffName, NULLIF(s.AddressLine1, ''), NULLIF(s.AddressLine2, ''), s.CityName, s.StateName) AS NameAndAddress,
         DATE_FORMAT(CURDATE(), '%d-%m-%Y') AS CurrentDate
    FROM dbo.StaffDetail s
   WHERE s.StaffMasterId = StaffId AND (IFNULL(BranchId, 0) = 0 OR s.BranchId = BranchId
         OR EXISTS (SELECT 1 FROM dbo.StaffBranch b WHERE b.StaffId = s.StaffMasterId AND b.BranchId = BranchId));
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Staff not found');
END //

CREATE OR REPLACE PROCEDURE dbo.UpdateStaffImageByApp(IN ImagePath VARCHAR(500), IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(TRIM(ImagePath), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Image is required';
  ELSE
    UPDATE dbo.StaffMaster s SET s.ImagePath = ImagePath, s.UpdatedOn = NOW() WHERE s.StaffMasterId = StaffId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Image updated successfully', 'Staff not found');
  END IF;
END //

-- Updates StaffId's address, mobile, blood group, parents, husband and Aadhaar number.
CREATE OR REPLACE PROCEDURE dbo.UpdateStaffInfo(IN Address VARCHAR(500), IN MobileNo VARCHAR(20), IN BloodGroup VARCHAR(20), IN MotherName VARCHAR(200),
  IN FatherName VARCHAR(200), IN HusbandName VARCHAR(200), IN Aadhaar VARCHAR(20), IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSE
    UPDATE dbo.StaffMaster s
       SET s.AddressLine1 = Address, s.MobileNo1 = MobileNo, s.BloodGroup = BloodGroup, s.MotherName = MotherName,
           s.FatherName = FatherName, s.HusbandName = HusbandName, s.AadharNo = Aadhaar, s.UpdatedOn = NOW()
     WHERE s.StaffMasterId = StaffId;
    SET Rcode = 1, Rmessage = 'Staff updated successfully';
  END IF;
END //

-- The active staff of BranchId of StaffCategoryId and DesignationId (each 0: all).
CREATE OR REPLACE PROCEDURE dbo.GetAllStaffbyBranchidandStaffcategoryId(IN StaffCategoryId INT, IN DesignationId INT, IN BranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId AS Staffid, s.StaffName, s.StaffCategory, s.DesignationName
    FROM dbo.StaffDetail s
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(StaffCategoryId, 0) = 0 OR s.StaffCategoryId = StaffCategoryId)
     AND (IFNULL(DesignationId, 0) = 0 OR s.DesignationId = DesignationId)
   ORDER BY s.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

-- The app logins of BranchId with their staff.
CREATE OR REPLACE PROCEDURE dbo.GetStaffListByBranchId(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.MobileNo1, IFNULL(a.AppAccessTypeId, 0) AS AppAccessType, a.AppAccessID AS AppAccessId
    FROM dbo.StaffAppAccess a JOIN dbo.StaffMaster s ON s.StaffMasterId = a.StaffMasterId
   WHERE IFNULL(a.BrId, s.BranchId) = BranchId AND a.IsActive = 1 AND s.IsActive = 1
   ORDER BY s.StaffName, a.AppAccessID;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

-- The app logins of BranchId's staff (isActive: the staff member's state; Category: staff category,
-- 0 all; SchoolCode: the login's school code when given).
CREATE OR REPLACE PROCEDURE dbo.SP_GetStaffLogin(IN BranchId INT, IN isActive INT, IN Category INT, IN SchoolCode VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.MobileNo1, a.SchoolCode, a.UserName, a.Password, s.StaffCode, s.DesignationName
    FROM dbo.StaffAppAccess a JOIN dbo.StaffDetail s ON s.StaffMasterId = a.StaffMasterId
   WHERE IFNULL(a.BrId, s.BranchId) = BranchId AND a.IsActive = 1 AND s.IsActive = IFNULL(isActive, 1)
     AND (IFNULL(Category, 0) = 0 OR s.StaffCategoryId = Category) AND (IFNULL(SchoolCode, '') = '' OR a.SchoolCode = SchoolCode)
   ORDER BY s.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff login found');
END //

-- ===================================== staff and branches =====================================

-- The branches of StaffId become those of BranchList ([{BranchId, StaffId}]).
CREATE OR REPLACE PROCEDURE examptc.StaffBranchAssignment_(IN BranchList LONGTEXT, INOUT StaffId INT, IN InsertedUserID INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM JSON_TABLE(IFNULL(BranchList, '[]'), '$[*]' COLUMNS (BranchId VARCHAR(20) PATH '$.BranchId')) j
                      JOIN dbo.BranchMaster b ON b.BranchId = CAST(NULLIF(j.BranchId, '') AS INT)) THEN
    SET Rcode = 0, Rmessage = 'Select a branch';
  ELSE
    DELETE FROM dbo.StaffBranch WHERE dbo.StaffBranch.StaffId = StaffId;
    INSERT INTO dbo.StaffBranch (StaffId, BranchId)
    SELECT DISTINCT StaffId, b.BranchId
      FROM JSON_TABLE(BranchList, '$[*]' COLUMNS (BranchId VARCHAR(20) PATH '$.BranchId')) j
      JOIN dbo.BranchMaster b ON b.BranchId = CAST(NULLIF(j.BranchId, '') AS INT);
    SET Rcode = 1, Rmessage = 'Branch assigned successfully';
  END IF;
END //

-- Adds the branch links of AssignStaffBranch ([{StaffId, BranchId}]) that a staff member does not have yet.
CREATE OR REPLACE PROCEDURE dbo.AssignUnassignedBranchToStaff(IN AssignStaffBranch LONGTEXT, IN IPAddress VARCHAR(50), IN InsertedUserID INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO dbo.StaffBranch (StaffId, BranchId)
  SELECT DISTINCT s.StaffMasterId, b.BranchId
    FROM JSON_TABLE(IFNULL(AssignStaffBranch, '[]'), '$[*]' COLUMNS (StaffId VARCHAR(20) PATH '$.StaffId', BranchId VARCHAR(20) PATH '$.BranchId')) j
    JOIN dbo.StaffMaster s ON s.StaffMasterId = CAST(NULLIF(j.StaffId, '') AS INT)
    JOIN dbo.BranchMaster b ON b.BranchId = CAST(NULLIF(j.BranchId, '') AS INT)
   WHERE NOT EXISTS (SELECT 1 FROM dbo.StaffBranch x WHERE x.StaffId = s.StaffMasterId AND x.BranchId = b.BranchId);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0),
      Rmessage = IF(ROW_COUNT() > 0, CONCAT(ROW_COUNT(), ' branch assignment(s) saved'), 'Nothing to assign');
END //

-- The staff of the branches of Schoolid (of StaffCategoryId when not 0).
CREATE OR REPLACE PROCEDURE dbo.SchoolStaffIds(IN vSchoolId INT, IN vStaffCategoryId INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tSchoolStaff AS
    SELECT s.StaffMasterId FROM dbo.StaffMaster s JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
     WHERE b.SchoolId = vSchoolId AND s.IsActive = 1 AND (IFNULL(vStaffCategoryId, 0) = 0 OR s.StaffCategoryId = vStaffCategoryId);
END //

-- Three result sets: the branches of Schoolid, its staff (of StaffCategoryId when not 0), and which
-- branches each of them is assigned to.
CREATE OR REPLACE PROCEDURE dbo.GetBranchStaffOrBranchstaffAssignment(IN Schoolid INT, IN StaffCategoryId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SchoolStaffIds(Schoolid, StaffCategoryId);
  SELECT b.BranchId, b.BranchName FROM dbo.BranchMaster b WHERE b.SchoolId = Schoolid ORDER BY b.BranchName;
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.StaffCode, s.BranchId, IFNULL(s.StaffCategoryId, 0) AS StaffCategoryId, s.StaffCategory,
         s.DesignationName
    FROM dbo.StaffDetail s JOIN tSchoolStaff t ON t.StaffMasterId = s.StaffMasterId ORDER BY s.StaffName;
  SELECT sb.StaffBranchId, sb.StaffId, sb.BranchId, b.BranchName
    FROM dbo.StaffBranch sb JOIN tSchoolStaff t ON t.StaffMasterId = sb.StaffId JOIN dbo.BranchMaster b ON b.BranchId = sb.BranchId
   ORDER BY sb.StaffId, b.BranchName;
  SET Rcode = IF((SELECT COUNT(*) FROM tSchoolStaff) > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Success', 'No staff found');
  DROP TEMPORARY TABLE tSchoolStaff;
END //

-- The staff of Schoolid (of StaffCategoryId when not 0) with the branches each is assigned to.
CREATE OR REPLACE PROCEDURE dbo.GetAssignDetailBranchToStaff(IN Schoolid INT, IN StaffCategoryId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SchoolStaffIds(Schoolid, StaffCategoryId);
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.StaffCategory, s.DesignationName,
         (SELECT GROUP_CONCAT(b.BranchName ORDER BY b.BranchName SEPARATOR ', ') FROM dbo.StaffBranch sb
            JOIN dbo.BranchMaster b ON b.BranchId = sb.BranchId WHERE sb.StaffId = s.StaffMasterId) AS BranchNames,
         (SELECT COUNT(*) FROM dbo.StaffBranch sb WHERE sb.StaffId = s.StaffMasterId) AS BranchCount
    FROM dbo.StaffDetail s JOIN tSchoolStaff t ON t.StaffMasterId = s.StaffMasterId ORDER BY s.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
  DROP TEMPORARY TABLE tSchoolStaff;
END //

-- ===================================== classes, sections, subjects of staff =====================================

-- Action: SAVE gives StaffId the subjects (SubjectArray) and sections (SectionIdList) of each class of
-- StaffSubjectClassList ([{ClassId, SubjectArray, SectionIdList}], comma lists of ids); the classes of
-- ClassIDListArray (a comma list, or else those of the list) lose what they had first. DELETE only
-- removes them. Returns StaffId's class subjects.
CREATE OR REPLACE PROCEDURE dbo.`AssignClassSectionSubjectToStaff-5-June-2024`(IN Action VARCHAR(20), IN BranchId INT,
  IN ClassIDListArray VARCHAR(4000), IN StaffId INT, IN StaffSubjectClassList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action NOT IN ('SAVE', 'DELETE') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSE
    CREATE OR REPLACE TEMPORARY TABLE tRows AS
      SELECT j.ClassId, dbo.IdListJson(j.SubjectArray) AS Subjects, dbo.IdListJson(j.SectionIdList) AS Sections
        FROM JSON_TABLE(IFNULL(StaffSubjectClassList, '[]'), '$[*]' COLUMNS (ClassId INT PATH '$.ClassId',
               SubjectArray VARCHAR(4000) PATH '$.SubjectArray', SectionIdList VARCHAR(4000) PATH '$.SectionIdList')) j
        JOIN dbo.ClassMaster c ON c.ClassId = j.ClassId AND c.BranchId = BranchId;
    CREATE OR REPLACE TEMPORARY TABLE tClasses AS
      SELECT j.ClassId FROM JSON_TABLE(dbo.IdListJson(ClassIDListArray), '$[*]' COLUMNS (ClassId INT PATH '$')) j
      UNION SELECT r.ClassId FROM tRows r;
    UPDATE dbo.StaffClassSubjectAssignment a JOIN tClasses t ON t.ClassId = a.ClassId SET a.IsActive = 0 WHERE a.StaffId = StaffId AND a.IsActive = 1;
    UPDATE dbo.StaffSectionAssign a JOIN tClasses t ON t.ClassId = a.ClassId SET a.IsActive = 0 WHERE a.StaffId = StaffId AND a.IsActive = 1;
    IF Action = 'SAVE' THEN
      INSERT INTO dbo.StaffClassSubjectAssignment (StaffId, ClassId, SubjectId)
      SELECT DISTINCT StaffId, r.ClassId, j.SubjectId FROM tRows r CROSS JOIN JSON_TABLE(r.Subjects, '$[*]' COLUMNS (SubjectId INT PATH '$')) j
        JOIN dbo.SubjectMaster sub ON sub.SubjectId = j.SubjectId;
      INSERT INTO dbo.StaffSectionAssign (StaffId, ClassId, SectionId)
      SELECT DISTINCT StaffId, r.ClassId, j.SectionId FROM tRows r CROSS JOIN JSON_TABLE(r.Sections, '$[*]' COLUMNS (SectionId INT PATH '$')) j
        JOIN dbo.SectionMaster sec ON sec.SectionId = j.SectionId AND sec.ClassId = r.ClassId;
    END IF;
    SET Rcode = 1, Rmessage = IF(Action = 'SAVE', 'Class, section and subject assigned successfully', 'Assignment removed successfully');
    DROP TEMPORARY TABLE tRows;
    DROP TEMPORARY TABLE tClasses;
  END IF;
  SELECT a.StaffClassSubjectAssignmentId, a.ClassId, c.ClassName, a.SubjectId, sub.SubjectName
    FROM dbo.StaffClassSubjectAssignment a JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
   WHERE a.StaffId = StaffId AND a.IsActive = 1 ORDER BY c.ClassName, sub.SubjectName;
END //

-- StaffId's class subjects, then their sections.
CREATE OR REPLACE PROCEDURE dbo.getClassSectionSubjectToStaff(IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.StaffClassSubjectAssignmentId, a.ClassId, c.ClassName, a.SubjectId, sub.SubjectName
    FROM dbo.StaffClassSubjectAssignment a JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
   WHERE a.StaffId = StaffId AND a.IsActive = 1 ORDER BY c.ClassName, sub.SubjectName;
  SELECT a.Id, a.ClassId, c.ClassName, a.SectionId, sec.SectionName
    FROM dbo.StaffSectionAssign a JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId JOIN dbo.SectionMaster sec ON sec.SectionId = a.SectionId
   WHERE a.StaffId = StaffId AND a.IsActive = 1 ORDER BY c.ClassName, sec.SectionName;
  SET Rcode = IF(EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId), 1, 0),
      Rmessage = IF(Rcode = 1, 'Success', 'Staff not found');
END //

-- Per staff member and class of BranchId (StaffId, ClassId when not 0): the sections and subjects assigned.
CREATE OR REPLACE PROCEDURE dbo.GetAssignDetailClassSectionSubjectToStaff(IN BranchId INT, IN StaffId INT, IN ClassId INT, IN SchoolId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT x.StaffId, s.StaffName, x.ClassId, c.ClassName,
         (SELECT GROUP_CONCAT(sec.SectionName ORDER BY sec.SectionName) FROM dbo.StaffSectionAssign a JOIN dbo.SectionMaster sec ON sec.SectionId = a.SectionId
           WHERE a.StaffId = x.StaffId AND a.ClassId = x.ClassId AND a.IsActive = 1) AS SectionName,
         (SELECT GROUP_CONCAT(sub.SubjectName ORDER BY sub.SubjectName) FROM dbo.StaffClassSubjectAssignment a JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
           WHERE a.StaffId = x.StaffId AND a.ClassId = x.ClassId AND a.IsActive = 1) AS SubjectName
    FROM (SELECT a.StaffId, a.ClassId FROM dbo.StaffClassSubjectAssignment a WHERE a.IsActive = 1
          UNION SELECT a.StaffId, a.ClassId FROM dbo.StaffSectionAssign a WHERE a.IsActive = 1) x
    JOIN dbo.StaffMaster s ON s.StaffMasterId = x.StaffId
    JOIN dbo.ClassMaster c ON c.ClassId = x.ClassId
   WHERE c.BranchId = BranchId AND (IFNULL(StaffId, 0) = 0 OR x.StaffId = StaffId) AND (IFNULL(ClassId, 0) = 0 OR x.ClassId = ClassId)
   ORDER BY s.StaffName, c.ClassName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No assignment found');
END //

-- The active staff of BranchId with the classes, sections and subjects assigned to them.
CREATE OR REPLACE PROCEDURE dbo.GetStaffClassSectionSubjectModuleDetails(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.DesignationName,
         (SELECT GROUP_CONCAT(DISTINCT c.ClassName ORDER BY c.ClassName) FROM dbo.StaffClassSubjectAssignment a JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId
           WHERE a.StaffId = s.StaffMasterId AND a.IsActive = 1) AS ClassName,
         s.AssigndSection AS SectionName,
         (SELECT GROUP_CONCAT(CONCAT(c.ClassName, '-', sub.SubjectName) ORDER BY c.ClassName, sub.SubjectName) FROM dbo.StaffClassSubjectAssignment a
            JOIN dbo.ClassMaster c ON c.ClassId = a.ClassId JOIN dbo.SubjectMaster sub ON sub.SubjectId = a.SubjectId
           WHERE a.StaffId = s.StaffMasterId AND a.IsActive = 1) AS SubjectName
    FROM dbo.StaffDetail s WHERE s.BranchId = BranchId AND s.IsActive = 1 ORDER BY s.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

-- ===================================== staff attendance =====================================

-- Every active staff member of vBranchId with the attendance of vDate (Pending when unmarked).
CREATE OR REPLACE PROCEDURE dbo.StaffPastDayAttendance(IN vBranchId INT, IN vDate DATE)
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.ImagePath, s.MobileNo1, s.MobileNo2, IFNULL(s.DesignationId, 0) AS DesignationId,
         s.DesignationName, IFNULL(a.Present, 0) AS Present, IFNULL(a.Absent, 0) AS Absent, IFNULL(a.Holiday, 0) AS Holiday,
         IFNULL(a.`Leave`, 0) AS `Leave`, a.LeaveResion, IFNULL(a.GameLeave, 0) AS GameLeave, IFNULL(a.SummerVacation, 0) AS SummerVacation,
         IFNULL(a.Pending, 1) AS Pending, IFNULL(a.ThreeFourth, 0) AS ThreeFourth, IFNULL(a.OneFourth, 0) AS OneFourth,
         IFNULL(a.HalfDay, 0) AS HalfDay, IFNULL(a.OnDuty, 0) AS OnDuty, IFNULL(a.ShortLeave, 0) AS ShortLeave,
         DATE_FORMAT(vDate, '%d-%m-%Y') AS UploadDate
    FROM dbo.StaffDetail s
    LEFT JOIN dbo.StaffAttendance a ON a.StaffId = s.StaffMasterId AND a.AttendanceDate = vDate AND a.IsHostel = 0
   WHERE s.BranchId = vBranchId AND s.IsActive = 1
   ORDER BY s.StaffName, s.StaffMasterId;
END //

-- The attendance of BranchId's staff on Date (today when not given).
CREATE OR REPLACE PROCEDURE dbo.SP_GetStaffAttendanceListForPastAttendance(IN SchoolId INT, IN BranchId INT, IN `Date` VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.StaffPastDayAttendance(BranchId, IFNULL(dbo.ParseDate(`Date`), CURDATE()));
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

-- Action: SAVE marks the rows of tpStaffMarkAttendanceHistory ([{StaffId, Present, Absent, Holiday,
-- GameLeave, SummerVacation, Pending, Leave, LeaveResion, ThreeFourth, OneFourth, HalfDay, OnDuty,
-- ShortLeave}]) on Date (a date before today or today) and lists that day; GET lists the day Date
-- (today when not given); DATE lists the marked days from FromDate to ToDate.
CREATE OR REPLACE PROCEDURE examptc.SP_AddStaffAttendanceForPastAttendance(IN Action VARCHAR(20), IN BranchId INT, IN CreatedBy INT,
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN IpAddress VARCHAR(50), IN tpStaffMarkAttendanceHistory LONGTEXT, IN `Date` VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDate DATE DEFAULT dbo.ParseDate(`Date`);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF vDate IS NULL THEN
      SET Rcode = 0, Rmessage = 'Select the attendance date';
    ELSEIF vDate > CURDATE() THEN
      SET Rcode = 0, Rmessage = 'Attendance cannot be marked for a future date';
    ELSEIF IFNULL(JSON_LENGTH(tpStaffMarkAttendanceHistory), 0) = 0 THEN
      SET Rcode = 0, Rmessage = 'No staff to mark';
    ELSE
      CALL dbo.MarkStaffAttendance(BranchId, vDate, 0, tpStaffMarkAttendanceHistory, CreatedBy, IpAddress, 'Manual');
      UPDATE dbo.StaffAttendance a
        JOIN JSON_TABLE(tpStaffMarkAttendanceHistory, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId', ShortLeave VARCHAR(10) PATH '$.ShortLeave')) j
          ON j.StaffId = a.StaffId
         SET a.ShortLeave = IFNULL(CAST(NULLIF(j.ShortLeave, '') AS INT), 0)
       WHERE a.AttendanceDate = vDate AND a.IsHostel = 0;
      SET Rmessage = 'Attendance saved successfully';
    END IF;
  ELSEIF Action NOT IN ('GET', 'DATE') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  IF Rcode = 1 AND Action = 'DATE' THEN
    SELECT s.StaffMasterId AS StaffId, s.StaffName, s.ImagePath, s.MobileNo1, s.MobileNo2, IFNULL(s.DesignationId, 0) AS DesignationId,
           s.DesignationName, a.Present, a.Absent, a.Holiday, a.`Leave`, a.LeaveResion, a.GameLeave, a.SummerVacation, a.Pending,
           a.ThreeFourth, a.OneFourth, a.HalfDay, a.OnDuty, a.ShortLeave, DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS UploadDate
      FROM dbo.StaffAttendance a JOIN dbo.StaffDetail s ON s.StaffMasterId = a.StaffId
     WHERE a.BranchId = BranchId AND a.IsHostel = 0
       AND a.AttendanceDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
     ORDER BY a.AttendanceDate, s.StaffName;
  ELSEIF Rcode = 1 THEN
    CALL dbo.StaffPastDayAttendance(BranchId, IFNULL(vDate, CURDATE()));
  ELSE
    SELECT s.StaffMasterId AS StaffId FROM dbo.StaffMaster s WHERE 1 = 0;
  END IF;
END //

-- The days of BranchId's staff from FromDate to ToDate (Type 2: the hostel register, else the
-- school's; staffId when not 0), then each staff member's totals over them.
CREATE OR REPLACE PROCEDURE dbo.GetStaffAttendanceRecordforDateBetween(IN BranchId VARCHAR(20), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  IN Type VARCHAR(20), IN staffId VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT DEFAULT CAST(NULLIF(TRIM(BranchId), '') AS INT);
  DECLARE vStaffId INT DEFAULT IFNULL(CAST(NULLIF(TRIM(staffId), '') AS INT), 0);
  DECLARE vHostel INT DEFAULT IF(TRIM(Type) = '2', 1, 0);
  DECLARE vFrom DATE DEFAULT IFNULL(dbo.ParseDate(FromDate), '1900-01-01');
  DECLARE vTo DATE DEFAULT IFNULL(dbo.ParseDate(ToDate), CURDATE());
  SELECT a.BranchId, a.StaffId, a.StaffName, a.StaffCategoryId, a.StaffCategory, a.Calenderdate AS UploadDate, a.ImagePath AS StaffImage,
         a.MobileNo1, a.DesignationId, a.DesignationName, a.Present, a.Absent, a.Holiday, a.`Leave`, a.LeaveResion, a.GameLeave, a.Pending,
         a.IsBiometricStatus AS IsBioMetricAttendance, a.Intime, a.OutTime
    FROM dbo.StaffAttendanceDetail a
   WHERE a.BranchId = vBranchId AND a.IsHostel = vHostel AND a.AttendanceDate BETWEEN vFrom AND vTo AND (vStaffId = 0 OR a.StaffId = vStaffId)
   ORDER BY a.AttendanceDate, a.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No attendance found');
  SELECT a.BranchId, a.StaffId, a.StaffName, a.StaffCategoryId, a.StaffCategory, a.ImagePath AS StaffImage, a.MobileNo1, a.DesignationId,
         a.DesignationName, SUM(a.Present) AS Present, SUM(a.Absent) AS Absent, SUM(a.Holiday) AS Holiday, SUM(a.`Leave`) AS `Leave`,
         SUM(a.GameLeave) AS GameLeave, SUM(a.Pending) AS Pending
    FROM dbo.StaffAttendanceDetail a
   WHERE a.BranchId = vBranchId AND a.IsHostel = vHostel AND a.AttendanceDate BETWEEN vFrom AND vTo AND (vStaffId = 0 OR a.StaffId = vStaffId)
   GROUP BY a.StaffId ORDER BY a.StaffName;
END //

-- ===================================== student attendance reports =====================================

-- Per day of BranchId's student register from FromDate to ToDate: how many students were marked
-- each way, how many were marked (Totalstudent) and how many came late (Attendance Late).
CREATE OR REPLACE PROCEDURE dbo.GetStudentAttendanceTotalCountreport(IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.Calenderdate AS UploadDate, SUM(a.Attendance = 'Present') AS Present, SUM(a.Attendance = 'Absent') AS Absent,
         SUM(a.Attendance = 'Holiday') AS Holiday, SUM(a.Attendance = 'Leave') AS `Leave`, SUM(a.Attendance = 'GameLeave') AS GameLeave,
         SUM(a.Attendance = 'SummerVacation') AS SummerVacation, SUM(a.Attendance = 'Pending') AS Pending, COUNT(*) AS Totalstudent,
         SUM(a.Attendance = 'Late') AS LateComer
    FROM dbo.StudentAttendanceDetail a
   WHERE a.BranchId = BranchId
     AND a.AttendanceDate BETWEEN IFNULL(dbo.ParseDate(FromDate), '1900-01-01') AND IFNULL(dbo.ParseDate(ToDate), CURDATE())
   GROUP BY a.AttendanceDate ORDER BY a.AttendanceDate;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No attendance found');
END //

-- Action: the students of BranchId marked so (Present, Absent, Leave, ...; ALL or empty: every mark) on AttendanceDate (today when not given).
CREATE OR REPLACE PROCEDURE dbo.GetStudentAttendanceByAttendanceStatus(IN BranchId INT, IN AttendanceDate VARCHAR(30), IN Action VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT a.Studentmasterid, a.StudentName, a.ClassName, a.SectionName, a.FatherName, a.ImagePath, a.MobileNo1, a.MobileNo2,
         a.IsBioMetricAttendance, a.CreateOn, a.Attendance, a.Reason
    FROM dbo.StudentAttendanceDetail a
   WHERE a.BranchId = BranchId AND a.AttendanceDate = IFNULL(dbo.ParseDate(AttendanceDate), CURDATE())
     AND (IFNULL(Action, '') IN ('', 'ALL') OR a.Attendance = Action)
   ORDER BY a.ClassName, a.SectionName, a.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No student found');
END //

-- ===================================== staff in the mess =====================================

-- The active staff of mess vMessId (vBranchId) with their meal in slot vSlotId on vDate (Present
-- when taken, Absent otherwise).
CREATE OR REPLACE PROCEDURE mess.StaffMessDay(IN vBranchId INT, IN vMessId INT, IN vSlotId INT, IN vDate DATE)
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, IFNULL(s.GenderId, 0) AS GenderId, s.Gender, s.MobileNo1,
         IFNULL(s.DesignationId, 0) AS DesignationId, s.DesignationName,
         IF(a.Id IS NULL, 0, 1) AS Present, IF(a.Id IS NULL, 1, 0) AS Absent, sm.MessId, m.MessName, sl.MessSlotId, sl.MessSlotName,
         sm.StaffMessId, DATE_FORMAT(vDate, '%d-%m-%Y') AS AttendanceDate
    FROM mess.StaffMess sm
    JOIN dbo.StaffDetail s ON s.StaffMasterId = sm.StaffId
    JOIN mess.MessMaster m ON m.MessId = sm.MessId
    JOIN mess.MessSlot sl ON sl.MessSlotId = vSlotId AND sl.MessId = sm.MessId
    LEFT JOIN mess.MessAttendance a ON a.UserType = 'Staff' AND a.UserId = sm.StaffId AND a.MessId = sm.MessId
         AND a.MessSlotId = vSlotId AND a.AttendanceDate = vDate
   WHERE sm.BranchId = vBranchId AND sm.MessId = vMessId AND sm.IsActive = 1
   ORDER BY s.StaffName;
END //

-- Action SAVE: today's meals in MessSlotId of MessId for the rows of tpStaffMarkAttendanceHistory
-- ([{StaffId, Present, Absent, StaffMessId}]; Present 1 takes the meal, else it is removed), then the list.
CREATE OR REPLACE PROCEDURE mess.AddStaffAttendance2Mess(IN Action VARCHAR(20), IN BranchId INT, IN MessId INT, IN MessSlotId INT, IN CreatedBy INT,
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN IpAddress VARCHAR(50), IN tpStaffMarkAttendanceHistory LONGTEXT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF NOT EXISTS (SELECT 1 FROM mess.MessSlot sl WHERE sl.MessSlotId = MessSlotId AND sl.MessId = MessId AND sl.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Mess slot not found';
  ELSE
    CREATE OR REPLACE TEMPORARY TABLE tMark AS
      SELECT sm.StaffId, IFNULL(CAST(NULLIF(j.Present, '') AS INT), 0) AS Present
        FROM JSON_TABLE(IFNULL(tpStaffMarkAttendanceHistory, '[]'), '$[*]' COLUMNS (StaffId VARCHAR(20) PATH '$.StaffId',
               Present VARCHAR(10) PATH '$.Present')) j
        JOIN mess.StaffMess sm ON sm.StaffId = CAST(NULLIF(j.StaffId, '') AS INT) AND sm.MessId = MessId AND sm.IsActive = 1;
    DELETE a FROM mess.MessAttendance a JOIN tMark t ON t.StaffId = a.UserId
     WHERE a.UserType = 'Staff' AND a.MessId = MessId AND a.MessSlotId = MessSlotId AND a.AttendanceDate = CURDATE();
    INSERT INTO mess.MessAttendance (BranchId, MessId, MessSlotId, UserType, UserId, AttendanceDate)
    SELECT BranchId, MessId, MessSlotId, 'Staff', t.StaffId, CURDATE() FROM tMark t WHERE t.Present = 1;
    SET Rcode = IF((SELECT COUNT(*) FROM tMark) > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Attendance saved successfully', 'No staff of this mess to mark');
    DROP TEMPORARY TABLE tMark;
  END IF;
  CALL mess.StaffMessDay(BranchId, MessId, MessSlotId, CURDATE());
END //

-- The staff of MessId with today's meals in MessSlotId.
CREATE OR REPLACE PROCEDURE mess.getstaffforAttendance(IN MessId INT, IN MessSlotId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL mess.StaffMessDay(BranchId, MessId, MessSlotId, CURDATE());
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff in this mess');
END //

-- The staff of MessId with the meals of AttendanceDate (today when not given) in MessSlotId.
CREATE OR REPLACE PROCEDURE mess.GetstaffforAttendanceNew(IN MessId INT, IN MessSlotId INT, IN AttendanceDate VARCHAR(30), IN BranchId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL mess.StaffMessDay(BranchId, MessId, MessSlotId, IFNULL(dbo.ParseDate(AttendanceDate), CURDATE()));
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff in this mess');
END //

-- Action GETREPORT: for each day from FromDate to ToDate on which staff meals of MessSlotId (0: every
-- slot) of MessId were marked, each staff member of the mess with Present or Absent; any other
-- action: the same for today.
CREATE OR REPLACE PROCEDURE mess.GetMessStaffAttendanceReport(IN Action VARCHAR(20), IN MessId INT, IN MessSlotId INT, IN FromDate VARCHAR(30),
  IN ToDate VARCHAR(30), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vFrom DATE DEFAULT IF(Action = 'GETREPORT', dbo.ParseDate(FromDate), CURDATE());
  DECLARE vTo DATE DEFAULT IF(Action = 'GETREPORT', dbo.ParseDate(ToDate), CURDATE());
  SELECT s.StaffMasterId AS StaffId, s.StaffName, IFNULL(s.GenderId, 0) AS GenderId, s.Gender, s.MobileNo1,
         IFNULL(s.DesignationId, 0) AS DesignationId, s.DesignationName,
         IF(EXISTS (SELECT 1 FROM mess.MessAttendance a WHERE a.UserType = 'Staff' AND a.UserId = sm.StaffId AND a.MessId = sm.MessId
                      AND a.MessSlotId = d.MessSlotId AND a.AttendanceDate = d.AttendanceDate), 'Present', 'Absent') AS Attendance,
         sm.MessId, m.MessName, d.MessSlotId, sl.MessSlotName, sm.StaffMessId, DATE_FORMAT(d.AttendanceDate, '%d-%m-%Y') AS UploadDate
    FROM (SELECT DISTINCT a.MessSlotId, a.AttendanceDate FROM mess.MessAttendance a
           WHERE a.UserType = 'Staff' AND a.MessId = MessId AND a.BranchId = BranchId AND (IFNULL(MessSlotId, 0) = 0 OR a.MessSlotId = MessSlotId)
             AND a.AttendanceDate BETWEEN vFrom AND vTo) d
    JOIN mess.StaffMess sm ON sm.MessId = MessId AND sm.BranchId = BranchId AND sm.IsActive = 1
    JOIN dbo.StaffDetail s ON s.StaffMasterId = sm.StaffId
    JOIN mess.MessMaster m ON m.MessId = sm.MessId
    JOIN mess.MessSlot sl ON sl.MessSlotId = d.MessSlotId
   ORDER BY d.AttendanceDate, sl.MessSlotName, s.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No attendance found');
END //

-- Action GET: the staff of BranchId (IsActive state when given, StaffId or StaffCode when given) who are in no mess yet.
CREATE OR REPLACE PROCEDURE mess.GETStaffListForMess(IN Action VARCHAR(20), IN StaffId INT, IN IsActive VARCHAR(10), IN SchoolId INT, IN BranchId INT,
  IN StaffCode VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId, s.StaffName, s.MobileNo1, IFNULL(s.GenderId, 0) AS GenderId, s.Gender, IFNULL(s.DesignationId, 0) AS DesignationId,
         s.DesignationName, s.StaffType
    FROM dbo.StaffDetail s
   WHERE s.BranchId = BranchId AND (IFNULL(IsActive, '') = '' OR s.IsActive = IsActive) AND (IFNULL(StaffId, 0) = 0 OR s.StaffMasterId = StaffId)
     AND (IFNULL(StaffCode, '') = '' OR s.StaffCode = StaffCode)
     AND NOT EXISTS (SELECT 1 FROM mess.StaffMess sm WHERE sm.StaffId = s.StaffMasterId AND sm.IsActive = 1)
   ORDER BY s.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

-- ===================================== staff saved with the relieving date =====================================

-- As dbo.SP_AddUpdateStaff (adds when StaffId is 0, else updates) with the relieving date.
CREATE OR REPLACE PROCEDURE examptc.InsertUpdateStaffNew(
  IN BranchList LONGTEXT, IN AppAccessList LONGTEXT, INOUT StaffId INT, IN StaffName VARCHAR(200), IN StaffCode VARCHAR(50),
  IN GenderId INT, IN CityId INT, IN MobileNo1 VARCHAR(20), IN MobileNo2 VARCHAR(20), IN AddressLine1 VARCHAR(500),
  IN AddressLine2 VARCHAR(500), IN ProfilePic VARCHAR(500), IN AadharNo VARCHAR(20), IN PanNo VARCHAR(20), IN AadharId VARCHAR(20),
  IN PanId VARCHAR(20), IN OtherId VARCHAR(20), IN AadharPath VARCHAR(500), IN PanPath VARCHAR(500), IN OtherDocPath VARCHAR(500),
  IN OtherDocumentName VARCHAR(200), IN ConfirmationDate VARCHAR(20), IN JoiningDate VARCHAR(20), IN DOB VARCHAR(20), IN RelieveDate VARCHAR(20),
  IN BankDetail VARCHAR(500), IN EmergencyMobileNo VARCHAR(20), IN StaffCategoryId INT, IN DesignationId INT, IN StaffType VARCHAR(50),
  IN InsertedUserID INT, IN FatherName VARCHAR(200), IN MotherName VARCHAR(200), IN HusbandName VARCHAR(200), IN FamilyId VARCHAR(50),
  IN Qualification VARCHAR(200), IN EmailId VARCHAR(200), IN OtherDetails VARCHAR(1000), IN BloodGroup VARCHAR(20),
  IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SaveStaff(BranchList, AppAccessList, StaffId, NULL, StaffName, StaffCode, GenderId, CityId, NULL, MobileNo1, MobileNo2,
    AddressLine1, AddressLine2, ProfilePic, AadharNo, PanNo, AadharId, PanId, OtherId, AadharPath, PanPath, OtherDocPath,
    OtherDocumentName, ConfirmationDate, JoiningDate, DOB, BankDetail, EmergencyMobileNo, StaffCategoryId, DesignationId, StaffType,
    InsertedUserID, FatherName, MotherName, HusbandName, FamilyId, Qualification, EmailId, OtherDetails, BloodGroup, NULL, NULL,
    IPAddress, Rcode, Rmessage);
  IF Rcode = 1 THEN
    UPDATE dbo.StaffMaster s SET s.RelieveDate = NULLIF(RelieveDate, '') WHERE s.StaffMasterId = StaffId;
  END IF;
END //

-- ===================================== menu permissions =====================================

-- Action save: the menu rights of StaffId become those of tvp ([{MenuId, CategoryId, AuthAdd,
-- AuthEdit, AuthDelete}]); any other action (get): StaffId's rights on the menu named MenuName or
-- at MenuUrl (every menu when neither is given). Both return the rights.
CREATE OR REPLACE PROCEDURE dbo.StaffPermissionsToCommandproc(IN Action VARCHAR(20), IN StaffId VARCHAR(20), IN tvp LONGTEXT,
  IN MenuName VARCHAR(200), IN MenuUrl VARCHAR(500), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vStaffId INT DEFAULT CAST(NULLIF(TRIM(StaffId), '') AS INT);
  SET Rcode = 1, Rmessage = 'Success';
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = vStaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF Action = 'SAVE' THEN
    DELETE FROM dbo.StaffMenuPermission WHERE dbo.StaffMenuPermission.StaffId = vStaffId;
    INSERT INTO dbo.StaffMenuPermission (StaffId, MenuId, CategoryId, AuthAdd, AuthEdit, AuthDelete)
    SELECT vStaffId, j.MenuId, IFNULL(j.CategoryId, 0), IFNULL(j.AuthAdd, 0), IFNULL(j.AuthEdit, 0), IFNULL(j.AuthDelete, 0)
      FROM JSON_TABLE(IFNULL(tvp, '[]'), '$[*]' COLUMNS (MenuId INT PATH '$.MenuId', CategoryId INT PATH '$.CategoryId',
             AuthAdd INT PATH '$.AuthAdd', AuthEdit INT PATH '$.AuthEdit', AuthDelete INT PATH '$.AuthDelete')) j
     WHERE j.MenuId IS NOT NULL;
    SET Rmessage = 'Permissions saved successfully';
  END IF;
  SELECT p.MenuId, p.StaffId, p.CategoryId, p.AuthAdd, p.AuthEdit, p.AuthDelete, m.MenuName, m.MenuUrl
    FROM dbo.StaffMenuPermission p LEFT JOIN dbo.MenuMaster m ON m.MenuId = p.MenuId
   WHERE p.StaffId = vStaffId AND Rcode = 1
     AND ((IFNULL(MenuName, '') = '' AND IFNULL(MenuUrl, '') = '') OR m.MenuName = MenuName OR m.MenuUrl = MenuUrl)
   ORDER BY p.MenuId;
END //

-- ===================================== bus complaints =====================================

-- Action: Save records a complaint (Details required) as Pending, View marks Id Viewed, Action marks
-- it Actioned with Action_Remarks; then (and for any other action, e.g. Get) the complaints of
-- BranchId in state ComplaintStatus (All or empty: every one).
CREATE OR REPLACE PROCEDURE dbo.SaveBusComplaint(IN Action VARCHAR(20), IN vBranchId INT, IN vId INT, IN vType VARCHAR(50),
  IN vDetails VARCHAR(2000), IN vAttachment VARCHAR(500), IN vComplaintBy VARCHAR(200), IN vRemarks VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(vDetails), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Complaint details are required';
    ELSE
      INSERT INTO dbo.BusComplaint (BranchId, Type, Details, Complaint_Attachment, ComplaintBy) VALUES (vBranchId, vType, TRIM(vDetails), vAttachment, vComplaintBy);
      SET Rmessage = 'Complaint saved successfully';
    END IF;
  ELSEIF Action IN ('VIEW', 'ACTION') THEN
    UPDATE dbo.BusComplaint c
       SET c.ComplaintStatus = IF(Action = 'VIEW', IF(c.ComplaintStatus = 'Pending', 'Viewed', c.ComplaintStatus), 'Actioned'),
           c.ViewDate = IFNULL(c.ViewDate, NOW()), c.ActionDate = IF(Action = 'ACTION', NOW(), c.ActionDate),
           c.Action_Remarks = IF(Action = 'ACTION', vRemarks, c.Action_Remarks)
     WHERE c.Id = vId AND c.BranchId = vBranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, IF(Action = 'VIEW', 'Complaint viewed', 'Action saved'), 'Complaint not found');
  END IF;
END //

CREATE OR REPLACE VIEW dbo.BusComplaintList AS
SELECT c.Id, c.BranchId, c.Type, c.Details, c.ComplaintBy, c.ComplaintStatus, DATE_FORMAT(c.ViewDate, '%d-%m-%Y %H:%i') AS ViewDate,
       DATE_FORMAT(c.AppliedDate, '%d-%m-%Y %H:%i') AS AppliedDate, DATE_FORMAT(c.ActionDate, '%d-%m-%Y %H:%i') AS ActionDate,
       c.Action_Remarks, c.Complaint_Attachment, c.AppliedDate AS AppliedOn, c.ViewDate AS ViewedOn, c.ActionDate AS ActionedOn
  FROM dbo.BusComplaint c //

CREATE OR REPLACE PROCEDURE dbo.BusComplaintInAPP(IN Action VARCHAR(20), IN ComplaintStatus VARCHAR(20), IN BranchId VARCHAR(20), IN Type VARCHAR(50),
  IN Details VARCHAR(2000), IN Complaint_Attachment VARCHAR(500), IN ComplaintBy VARCHAR(200), IN Id VARCHAR(20), IN Action_Remarks VARCHAR(1000),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT DEFAULT CAST(NULLIF(TRIM(BranchId), '') AS INT);
  CALL dbo.SaveBusComplaint(Action, vBranchId, CAST(NULLIF(TRIM(Id), '') AS INT), Type, Details, Complaint_Attachment, ComplaintBy,
    Action_Remarks, Rcode, Rmessage);
  SELECT c.Id, c.Type, c.Details, c.ComplaintBy, c.ComplaintStatus, c.ViewDate, c.AppliedDate, c.ActionDate, c.Action_Remarks, c.Complaint_Attachment
    FROM dbo.BusComplaintList c
   WHERE c.BranchId = vBranchId AND (IFNULL(ComplaintStatus, '') IN ('', 'All') OR c.ComplaintStatus = ComplaintStatus)
   ORDER BY c.AppliedOn DESC, c.Id DESC;
END //

-- As BusComplaintInAPP, with a first result set counting BranchId's complaints made, viewed and
-- actioned today and in all.
CREATE OR REPLACE PROCEDURE dbo.BusComplaintInAPPForAdmin(IN Action VARCHAR(20), IN ComplaintStatus VARCHAR(20), IN BranchId VARCHAR(20),
  IN Type VARCHAR(50), IN Details VARCHAR(2000), IN Complaint_Attachment VARCHAR(500), IN ComplaintBy VARCHAR(200), IN Id VARCHAR(20),
  IN Action_Remarks VARCHAR(1000), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBranchId INT DEFAULT CAST(NULLIF(TRIM(BranchId), '') AS INT);
  CALL dbo.SaveBusComplaint(Action, vBranchId, CAST(NULLIF(TRIM(Id), '') AS INT), Type, Details, Complaint_Attachment, ComplaintBy,
    Action_Remarks, Rcode, Rmessage);
  SELECT IFNULL(SUM(DATE(c.AppliedOn) = CURDATE()), 0) AS TodayComplained, COUNT(*) AS TotalComplained,
         IFNULL(SUM(DATE(c.AppliedOn) = CURDATE() AND c.ViewedOn IS NULL), 0) AS TodayNotViewed, IFNULL(SUM(c.ViewedOn IS NULL), 0) AS TotalNotViewed,
         IFNULL(SUM(DATE(c.ViewedOn) = CURDATE()), 0) AS TodayViewed, IFNULL(SUM(c.ViewedOn IS NOT NULL), 0) AS TotalViewed,
         IFNULL(SUM(DATE(c.ActionedOn) = CURDATE()), 0) AS TodayActioned, IFNULL(SUM(c.ActionedOn IS NOT NULL), 0) AS TotalActioned
    FROM dbo.BusComplaintList c WHERE c.BranchId = vBranchId;
  SELECT c.Id, c.Type, c.Details, c.ComplaintBy, c.ComplaintStatus, c.ViewDate, c.AppliedDate, c.ActionDate, c.Action_Remarks, c.Complaint_Attachment
    FROM dbo.BusComplaintList c
   WHERE c.BranchId = vBranchId AND (IFNULL(ComplaintStatus, '') IN ('', 'All') OR c.ComplaintStatus = ComplaintStatus)
   ORDER BY c.AppliedOn DESC, c.Id DESC;
END //

-- ===================================== files shared between staff =====================================

-- Shares FileList ([{FilePath, FileType}]) titled FileTitle from StaffId with StaffList ([{StaffId}]).
CREATE OR REPLACE PROCEDURE dbo.SaveStaffSharing(IN CreatedBy VARCHAR(50), IN BranchId INT, IN StaffId INT, IN FileTitle VARCHAR(500),
  IN FileTypeName VARCHAR(100), IN FileDescription VARCHAR(2000), IN FileList LONGTEXT, IN StaffList LONGTEXT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT;
  IF IFNULL(TRIM(FileTitle), '') = '' THEN
    SET Rcode = 0, Rmessage = 'File title is required';
  ELSEIF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster s WHERE s.StaffMasterId = StaffId) THEN
    SET Rcode = 0, Rmessage = 'Staff not found';
  ELSEIF NOT EXISTS (SELECT 1 FROM JSON_TABLE(IFNULL(StaffList, '[]'), '$[*]' COLUMNS (StaffId VARCHAR(20) PATH '$.StaffId')) j
                      JOIN dbo.StaffMaster s ON s.StaffMasterId = CAST(NULLIF(j.StaffId, '') AS INT)) THEN
    SET Rcode = 0, Rmessage = 'Select the staff to share with';
  ELSE
    INSERT INTO dbo.StaffSharing (BranchId, StaffId, FileTitle, FileTypeName, FileDescription, CreatedBy, IpAddress)
    VALUES (BranchId, StaffId, TRIM(FileTitle), FileTypeName, FileDescription, CreatedBy, ipAddress);
    SET vId = LAST_INSERT_ID();
    INSERT INTO dbo.StaffSharingFile (StaffSharingId, FilePath, FileType)
    SELECT vId, j.FilePath, j.FileType
      FROM JSON_TABLE(IFNULL(FileList, '[]'), '$[*]' COLUMNS (FilePath VARCHAR(500) PATH '$.FilePath', FileType VARCHAR(50) PATH '$.FileType')) j
     WHERE IFNULL(j.FilePath, '') <> '';
    INSERT INTO dbo.StaffSharingStaff (StaffSharingId, StaffId)
    SELECT DISTINCT vId, s.StaffMasterId
      FROM JSON_TABLE(StaffList, '$[*]' COLUMNS (StaffId VARCHAR(20) PATH '$.StaffId')) j
      JOIN dbo.StaffMaster s ON s.StaffMasterId = CAST(NULLIF(j.StaffId, '') AS INT);
    SET Rcode = 1, Rmessage = 'File shared successfully';
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.SaveStaffSharingForSchoolAPP(IN CreatedBy VARCHAR(50), IN BranchId INT, IN StaffId INT, IN FileTitle VARCHAR(500),
  IN FileTypeName VARCHAR(100), IN FileDescription VARCHAR(2000), IN FileList LONGTEXT, IN StaffList LONGTEXT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SaveStaffSharing(CreatedBy, BranchId, StaffId, FileTitle, FileTypeName, FileDescription, FileList, StaffList, ipAddress, Rcode, Rmessage);
END //

-- What StaffId shared (with file, recipient and read counts), then what was shared with StaffId.
CREATE OR REPLACE PROCEDURE dbo.GetStaffSharingFile(IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT sh.Id, sh.FileTitle, sh.FileDescription, DATE_FORMAT(sh.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate,
         IF(SUM(IFNULL(st.IsRead, 0)) = COUNT(st.Id) AND COUNT(st.Id) > 0, 'Read by all', 'Sent') AS Status,
         (SELECT COUNT(*) FROM dbo.StaffSharingFile f WHERE f.StaffSharingId = sh.Id) AS FileCount,
         COUNT(st.Id) AS SentToCount, IFNULL(SUM(st.IsRead), 0) AS ReadCount, COUNT(st.Id) - IFNULL(SUM(st.IsRead), 0) AS UnReadCount
    FROM dbo.StaffSharing sh LEFT JOIN dbo.StaffSharingStaff st ON st.StaffSharingId = sh.Id
   WHERE sh.StaffId = StaffId
   GROUP BY sh.Id ORDER BY sh.UploadDate DESC, sh.Id DESC;
  SELECT sh.Id, sh.FileTitle, sh.FileDescription, DATE_FORMAT(st.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate, s.StaffName AS SentBy,
         (SELECT COUNT(*) FROM dbo.StaffSharingFile f WHERE f.StaffSharingId = sh.Id) AS FilesCount, st.IsRead,
         DATE_FORMAT(st.ReadDate, '%d-%m-%Y %H:%i') AS ReadDate, st.StaffId
    FROM dbo.StaffSharingStaff st JOIN dbo.StaffSharing sh ON sh.Id = st.StaffSharingId
    LEFT JOIN dbo.StaffMaster s ON s.StaffMasterId = sh.StaffId
   WHERE st.StaffId = StaffId
   ORDER BY st.UploadDate DESC, sh.Id DESC;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- Deletes the share Id with its files and recipients.
CREATE OR REPLACE PROCEDURE dbo.DeleteStaffSharingReord(IN Id INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffSharing sh WHERE sh.Id = Id) THEN
    SET Rcode = 0, Rmessage = 'Record not found';
  ELSE
    DELETE FROM dbo.StaffSharingFile WHERE StaffSharingId = Id;
    DELETE FROM dbo.StaffSharingStaff WHERE StaffSharingId = Id;
    DELETE FROM dbo.StaffSharing WHERE dbo.StaffSharing.Id = Id;
    SET Rcode = 1, Rmessage = 'Record deleted successfully';
  END IF;
END //

CREATE OR REPLACE PROCEDURE dbo.GetStaffSharingFileListByStaffSharingId(IN Id INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT f.Id, f.FilePath, f.FileType FROM dbo.StaffSharingFile f WHERE f.StaffSharingId = Id ORDER BY f.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No file found');
END //

CREATE OR REPLACE PROCEDURE dbo.GetStaffSharingStaffListByStaffSharingId(IN Id INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT st.Id, st.StaffId, IF(st.IsRead = 1, 'Read', 'Unread') AS Status, s.StaffName, s.FatherName, s.MobileNo1, s.ImagePath, st.IsRead,
         DATE_FORMAT(st.ReadDate, '%d-%m-%Y %H:%i') AS ReadDate, DATE_FORMAT(st.UploadDate, '%d-%m-%Y %H:%i') AS UploadDate
    FROM dbo.StaffSharingStaff st JOIN dbo.StaffMaster s ON s.StaffMasterId = st.StaffId
   WHERE st.StaffSharingId = Id ORDER BY s.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

-- Marks the shares of tpStaffsharingIsReadrecord ([{StaffSharingid, StaffId, IsRead}]) read or unread by their staff.
CREATE OR REPLACE PROCEDURE dbo.SaveStaffSharingIsreadStatus(IN tpStaffsharingIsReadrecord LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE dbo.StaffSharingStaff st
    JOIN JSON_TABLE(IFNULL(tpStaffsharingIsReadrecord, '[]'), '$[*]' COLUMNS (StaffSharingid VARCHAR(20) PATH '$.StaffSharingid',
           StaffId VARCHAR(20) PATH '$.StaffId', IsRead VARCHAR(10) PATH '$.IsRead')) j
      ON st.StaffSharingId = CAST(NULLIF(j.StaffSharingid, '') AS INT) AND st.StaffId = CAST(NULLIF(j.StaffId, '') AS INT)
     SET st.IsRead = IFNULL(CAST(NULLIF(j.IsRead, '') AS INT), 0),
         st.ReadDate = IF(IFNULL(CAST(NULLIF(j.IsRead, '') AS INT), 0) = 1, IFNULL(st.ReadDate, NOW()), NULL);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Status saved successfully', 'Record not found');
END //

-- Forwards the share Staffsharingid to the staff of StaffList ([{StaffId}]) who do not have it yet.
CREATE OR REPLACE PROCEDURE dbo.AssignStaffSharinToStaff(IN Staffsharingid INT, IN StaffList LONGTEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM dbo.StaffSharing sh WHERE sh.Id = Staffsharingid) THEN
    SET Rcode = 0, Rmessage = 'Record not found';
  ELSE
    INSERT INTO dbo.StaffSharingStaff (StaffSharingId, StaffId)
    SELECT DISTINCT Staffsharingid, s.StaffMasterId
      FROM JSON_TABLE(IFNULL(StaffList, '[]'), '$[*]' COLUMNS (StaffId VARCHAR(20) PATH '$.StaffId')) j
      JOIN dbo.StaffMaster s ON s.StaffMasterId = CAST(NULLIF(j.StaffId, '') AS INT)
     WHERE NOT EXISTS (SELECT 1 FROM dbo.StaffSharingStaff x WHERE x.StaffSharingId = Staffsharingid AND x.StaffId = s.StaffMasterId);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'File forwarded successfully', 'Already shared with this staff');
  END IF;
END //

-- The staff of BranchId the app reaches: Action ALL every active staff member, any other action
-- those with an active app login. The staff id is the first column.
CREATE OR REPLACE PROCEDURE dbo.GetAllGreetingAppMembers(IN Action VARCHAR(20), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.StaffMasterId AS StaffId, s.StaffName, s.MobileNo1
    FROM dbo.StaffMaster s
   WHERE s.BranchId = BranchId AND s.IsActive = 1
     AND (Action = 'ALL' OR EXISTS (SELECT 1 FROM dbo.StaffAppAccess a WHERE a.StaffMasterId = s.StaffMasterId AND a.IsActive = 1))
   ORDER BY s.StaffName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No staff found');
END //

-- Records the notifications of ResponseList ([{StudentId (the staff id), ..., SentNotification,
-- NotificationResponse, message, SentMessageTemplate, Title}]) sent to BranchId's staff.
CREATE OR REPLACE PROCEDURE dbo.SaveNotifications(IN CreatedBy VARCHAR(50), IN BranchId INT, IN StaffId INT, IN FileTitle VARCHAR(500), IN PageUrl VARCHAR(500),
  IN FileTypeName VARCHAR(100), IN FileDescription VARCHAR(2000), IN ResponseList LONGTEXT, IN ipAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO dbo.StaffNotification (BranchId, StaffId, AppName, PageUrl, Title, Message, SentMessageTemplate, NotificationResponse)
  SELECT BranchId, s.StaffMasterId, 'app', PageUrl, IFNULL(NULLIF(j.Title, ''), FileTitle), j.message, j.SentMessageTemplate, j.NotificationResponse
    FROM JSON_TABLE(IFNULL(ResponseList, '[]'), '$[*]' COLUMNS (StudentId VARCHAR(20) PATH '$.StudentId', message TEXT PATH '$.message',
           SentMessageTemplate TEXT PATH '$.SentMessageTemplate', NotificationResponse TEXT PATH '$.NotificationResponse',
           Title VARCHAR(500) PATH '$.Title')) j
    JOIN dbo.StaffMaster s ON s.StaffMasterId = CAST(NULLIF(j.StudentId, '') AS INT);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Notification sent successfully', 'No staff to notify');
END //

-- Records the notifications of ResponseList ([{StaffId, StaffName, UsedApp, SentNotification,
-- NotificationResponse, message, Title}]) sent to BranchId's staff.
CREATE OR REPLACE PROCEDURE dbo.SaveNotificationsForStaff(IN PageUrl VARCHAR(500), IN BranchId INT, IN ResponseList LONGTEXT, IN CreatedBy VARCHAR(50),
  IN ipAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO dbo.StaffNotification (BranchId, StaffId, AppName, PageUrl, Title, Message, NotificationResponse)
  SELECT BranchId, s.StaffMasterId, 'app', PageUrl, j.Title, j.message, j.NotificationResponse
    FROM JSON_TABLE(IFNULL(ResponseList, '[]'), '$[*]' COLUMNS (StaffId VARCHAR(20) PATH '$.StaffId', message TEXT PATH '$.message',
           NotificationResponse TEXT PATH '$.NotificationResponse', Title VARCHAR(500) PATH '$.Title')) j
    JOIN dbo.StaffMaster s ON s.StaffMasterId = CAST(NULLIF(j.StaffId, '') AS INT);
  SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Notification saved successfully', 'No staff to notify');
END //

DELIMITER ;
