-- Small-modules / HR: job openings, job seekers who apply to them, shortlists and mails to seekers.
CREATE TABLE IF NOT EXISTS dbo.NewJob (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  BranchJobId INT NOT NULL,
  NoOfvacancies INT NOT NULL DEFAULT 0,
  JobTitle VARCHAR(300) NOT NULL,
  Description TEXT NULL,
  Experience VARCHAR(200) NULL,
  Salary DECIMAL(18,2) NULL,
  InterViewTiming VARCHAR(200) NULL,
  Qualification VARCHAR(300) NULL,
  Location VARCHAR(300) NULL,
  JobValidDate DATE NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IsActive INT NOT NULL DEFAULT 1,
  CreatedBy INT NOT NULL DEFAULT 0,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.JobSeeker (
  JobSeekerId INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(200) NOT NULL,
  MobileNo VARCHAR(20) NOT NULL,
  Email VARCHAR(200) NULL,
  MobileNo2 VARCHAR(20) NULL,
  Gender VARCHAR(20) NULL,
  ExperienceInYear INT NOT NULL DEFAULT 0,
  ExperienceInMonth INT NOT NULL DEFAULT 0,
  CurrentCity VARCHAR(200) NULL,
  Password VARCHAR(200) NULL,
  ResumeFilePath VARCHAR(500) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.JobApply (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  JobId INT NOT NULL,
  BranchId INT NOT NULL,
  JobSeekerId INT NOT NULL,
  AppliedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.JobShortList (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  JobId INT NOT NULL,
  JobSeekerId INT NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.JobSeekerMailHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  JobId INT NOT NULL,
  JobSeekerId INT NOT NULL,
  Title VARCHAR(500) NULL,
  MailMessage TEXT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

DELIMITER //
-- Action: UPDATE changes job Id, CHANGESTATUS sets only its IsActive, any other value (SAVE)
-- adds a job to BranchId, numbered within the branch (BranchJobId).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateNewJob(
  IN BranchId INT, IN Id INT, IN NoOfvacancies INT, IN CreatedBy INT, IN JobTitle VARCHAR(300), IN Description TEXT,
  IN Experience VARCHAR(200), IN Salary DOUBLE, IN InterViewTiming VARCHAR(200), IN Qualification VARCHAR(300),
  IN Location VARCHAR(300), IN JobValidDate VARCHAR(30), IN Action VARCHAR(50), IN IsActive VARCHAR(10),
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'CHANGESTATUS' THEN
    UPDATE dbo.NewJob j SET j.IsActive = IsActive, j.IpAddress = IpAddress WHERE j.Id = Id AND j.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Status changed successfully', 'Job not found');
  ELSEIF IFNULL(TRIM(JobTitle), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Job title is required';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.NewJob j
       SET j.NoOfvacancies = NoOfvacancies, j.JobTitle = JobTitle, j.Description = Description, j.Experience = Experience,
           j.Salary = Salary, j.InterViewTiming = InterViewTiming, j.Qualification = Qualification, j.Location = Location,
           j.JobValidDate = JobValidDate, j.IsActive = IsActive, j.IpAddress = IpAddress
     WHERE j.Id = Id AND j.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM dbo.NewJob j WHERE j.Id = Id AND j.BranchId = BranchId), 1, 0);
    SET Rmessage = IF(Rcode = 1, 'Job updated successfully', 'Job not found');
  ELSE
    INSERT INTO dbo.NewJob (BranchId, BranchJobId, NoOfvacancies, JobTitle, Description, Experience, Salary, InterViewTiming,
                            Qualification, Location, JobValidDate, IsActive, CreatedBy, IpAddress)
    SELECT BranchId, IFNULL(MAX(j.BranchJobId), 0) + 1, NoOfvacancies, JobTitle, Description, Experience, Salary, InterViewTiming,
           Qualification, Location, JobValidDate, IsActive, IFNULL(CreatedBy, 0), IpAddress
      FROM dbo.NewJob j WHERE j.BranchId = BranchId;
    SET Rcode = 1, Rmessage = 'Job saved successfully';
  END IF;
END //

-- Action: BYBETWEENDATE lists the jobs of BranchId uploaded from FromDate to Todate, any other
-- value (GET) all the jobs of BranchId; newest first.
CREATE OR REPLACE PROCEDURE dbo.GetNewJob(
  IN BranchId INT, IN Action VARCHAR(50), IN FromDate VARCHAR(30), IN Todate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT j.BranchId, b.BranchName, j.Id, j.BranchJobId, j.NoOfvacancies, j.JobTitle, j.Description, j.Experience, j.Salary,
         j.InterViewTiming, j.Qualification, j.Location, j.JobValidDate, j.UploadDate, j.IsActive
    FROM dbo.NewJob j
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = j.BranchId
   WHERE j.BranchId = BranchId
     AND (Action <> 'BYBETWEENDATE' OR DATE(j.UploadDate) BETWEEN FromDate AND Todate)
   ORDER BY j.Id DESC;
END //

-- The jobs of BranchId with the number of seekers who applied (TotalAppler) and who are
-- shortlisted (TotalShortList).
CREATE OR REPLACE PROCEDURE dbo.GetJobListWithTotalJobSeekerandShortList(
  IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT j.BranchId, j.Id, j.BranchJobId, j.NoOfvacancies, j.JobTitle, j.Description, j.Experience, j.Salary, j.InterViewTiming,
         j.Qualification, j.Location, j.JobValidDate, j.UploadDate,
         (SELECT COUNT(DISTINCT a.JobSeekerId) FROM dbo.JobApply a WHERE a.JobId = j.Id) AS TotalAppler,
         (SELECT COUNT(DISTINCT s.JobSeekerId) FROM dbo.JobShortList s WHERE s.JobId = j.Id) AS TotalShortList
    FROM dbo.NewJob j
   WHERE j.BranchId = BranchId
   ORDER BY j.Id DESC;
END //

-- Action: SHORTLIST lists the shortlisted seekers of JobId, UNSHORTLIST those who applied and are
-- not shortlisted, any other value (APPLY) every seeker who applied.
CREATE OR REPLACE PROCEDURE dbo.GetApplyForJobUserDetails(
  IN JobId INT, IN Action VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT a.BranchId, a.Id, a.JobId, a.JobSeekerId, j.JobTitle, s.Name, s.CurrentCity, s.Email, s.Gender, s.MobileNo, s.MobileNo2,
         s.ResumeFilePath, CONCAT(s.ExperienceInYear, ' Year ', s.ExperienceInMonth, ' Month') AS Experience
    FROM dbo.JobApply a
    JOIN dbo.JobSeeker s ON s.JobSeekerId = a.JobSeekerId
    JOIN dbo.NewJob j ON j.Id = a.JobId
   WHERE a.JobId = JobId
     AND (IFNULL(Action, '') NOT IN ('SHORTLIST', 'UNSHORTLIST')
          OR (Action = 'SHORTLIST') = EXISTS (SELECT 1 FROM dbo.JobShortList l WHERE l.JobId = a.JobId AND l.JobSeekerId = a.JobSeekerId))
   ORDER BY a.Id;
END //

-- Saves a seeker's profile (new when JobSeekerId is 0, matched by MobileNo when it is already
-- there) and applies for each job of JobIdList ([{JobId, BranchId}]) not yet applied for.
CREATE OR REPLACE PROCEDURE dbo.SaveJobSeekerProfileandApplyForJob(
  IN JobSeekerId INT, IN JobIdList JSON, IN Name VARCHAR(200), IN MobileNo VARCHAR(20), IN Email VARCHAR(200),
  IN MobileNo2 VARCHAR(20), IN Gender VARCHAR(20), IN ExperienceInYear INT, IN ExperienceInMonth INT, IN CurrentCity VARCHAR(200),
  IN Password VARCHAR(200), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT IFNULL(JobSeekerId, 0);
  IF IFNULL(TRIM(Name), '') = '' OR IFNULL(TRIM(MobileNo), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Name and mobile number are required';
  ELSE
    IF vId = 0 THEN
      SET vId = IFNULL((SELECT MAX(s.JobSeekerId) FROM dbo.JobSeeker s WHERE s.MobileNo = MobileNo), 0);
    END IF;
    IF vId = 0 THEN
      INSERT INTO dbo.JobSeeker (Name, MobileNo, Email, MobileNo2, Gender, ExperienceInYear, ExperienceInMonth, CurrentCity, Password, IpAddress)
      VALUES (Name, MobileNo, Email, MobileNo2, Gender, IFNULL(ExperienceInYear, 0), IFNULL(ExperienceInMonth, 0), CurrentCity, Password, IpAddress);
      SET vId = LAST_INSERT_ID();
    ELSE
      UPDATE dbo.JobSeeker s
         SET s.Name = Name, s.MobileNo = MobileNo, s.Email = Email, s.MobileNo2 = MobileNo2, s.Gender = Gender,
             s.ExperienceInYear = IFNULL(ExperienceInYear, 0), s.ExperienceInMonth = IFNULL(ExperienceInMonth, 0),
             s.CurrentCity = CurrentCity, s.Password = IFNULL(Password, s.Password), s.IpAddress = IpAddress
       WHERE s.JobSeekerId = vId;
    END IF;
    INSERT INTO dbo.JobApply (JobId, BranchId, JobSeekerId, IpAddress)
    SELECT DISTINCT t.JobId, t.BranchId, vId, IpAddress
      FROM JSON_TABLE(IFNULL(JobIdList, '[]'), '$[*]' COLUMNS (JobId INT PATH '$.JobId', BranchId INT PATH '$.BranchId')) t
      JOIN dbo.NewJob j ON j.Id = t.JobId
     WHERE NOT EXISTS (SELECT 1 FROM dbo.JobApply a WHERE a.JobId = t.JobId AND a.JobSeekerId = vId);
    SET Rcode = 1, Rmessage = 'Profile saved and applied successfully';
  END IF;
END //

-- Shortlists each seeker of JobShortListUser ([{JobId, JobSeekerId}]) who applied for the job and
-- is not shortlisted yet.
CREATE OR REPLACE PROCEDURE dbo.SaveShortListJobSeekerForJob(
  IN JobShortListUser JSON, IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO dbo.JobShortList (JobId, JobSeekerId, CreatedBy, IpAddress)
  SELECT DISTINCT t.JobId, t.JobSeekerId, IFNULL(CreatedBy, 0), IpAddress
    FROM JSON_TABLE(IFNULL(JobShortListUser, '[]'), '$[*]' COLUMNS (JobId INT PATH '$.JobId', JobSeekerId INT PATH '$.JobSeekerId')) t
   WHERE EXISTS (SELECT 1 FROM dbo.JobApply a WHERE a.JobId = t.JobId AND a.JobSeekerId = t.JobSeekerId)
     AND NOT EXISTS (SELECT 1 FROM dbo.JobShortList s WHERE s.JobId = t.JobId AND s.JobSeekerId = t.JobSeekerId);
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = 'Shortlisted successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'No job seeker to shortlist';
  END IF;
END //

-- Records each mail of JobSeekerMailHistory ([{JobId, JobSeekerId, Title, MailMessage}]).
CREATE OR REPLACE PROCEDURE dbo.SaveMailHistoryOfJobSeeker(
  IN JobSeekerMailHistory JSON, IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  INSERT INTO dbo.JobSeekerMailHistory (JobId, JobSeekerId, Title, MailMessage, CreatedBy, IpAddress)
  SELECT t.JobId, t.JobSeekerId, t.Title, t.MailMessage, IFNULL(CreatedBy, 0), IpAddress
    FROM JSON_TABLE(IFNULL(JobSeekerMailHistory, '[]'), '$[*]' COLUMNS (JobId INT PATH '$.JobId', JobSeekerId INT PATH '$.JobSeekerId',
         Title VARCHAR(500) PATH '$.Title', MailMessage TEXT PATH '$.MailMessage')) t
    JOIN dbo.JobSeeker s ON s.JobSeekerId = t.JobSeekerId;
  IF ROW_COUNT() > 0 THEN
    SET Rcode = 1, Rmessage = 'Mail history saved successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'No mail to save';
  END IF;
END //
DELIMITER ;
