-- ChattingApp: groups, group members, group messages, personal messages.
CREATE TABLE IF NOT EXISTS chattingapp.ChattingGroup (
  GroupId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  GroupName VARCHAR(200) NOT NULL,
  GroupImage VARCHAR(500) NULL,
  GroupDiscription VARCHAR(1000) NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IPAddress VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS chattingapp.GroupMember (
  GroupMemberId INT AUTO_INCREMENT PRIMARY KEY,
  GroupId INT NOT NULL,
  MemberId INT NOT NULL,
  MemberType VARCHAR(20) NOT NULL,
  BranchId INT NOT NULL,
  CreatedBy INT NOT NULL DEFAULT 0,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NOT NULL DEFAULT 0,
  UpdatedOn DATETIME NULL,
  IPAddress VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS chattingapp.GroupMessage (
  MessageId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  GroupId INT NOT NULL,
  SenderId INT NOT NULL,
  SenderType VARCHAR(20) NOT NULL,
  Message TEXT NULL,
  FilePath VARCHAR(500) NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IPAddress VARCHAR(50) NULL,
  IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS chattingapp.PersonalMessage (
  MessageId INT AUTO_INCREMENT PRIMARY KEY,
  SenderId INT NOT NULL,
  SenderType VARCHAR(20) NOT NULL,
  ReciverId INT NOT NULL,
  ReciverType VARCHAR(20) NOT NULL,
  Message TEXT NULL,
  FilePath VARCHAR(500) NULL,
  SentDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  DeleteDate DATETIME NULL,
  IPAddress VARCHAR(50) NULL,
  IsActive TINYINT(1) NOT NULL DEFAULT 1
);

-- The name of a student or staff member.
CREATE OR REPLACE FUNCTION chattingapp.MemberName(MemberType VARCHAR(20), MemberId INT) RETURNS VARCHAR(200)
  RETURN IF(MemberType = 'Staff',
    (SELECT s.StaffName FROM dbo.StaffMaster s WHERE s.StaffMasterId = MemberId),
    (SELECT s.StudentName FROM dbo.StudentMaster s WHERE s.StudentMasterId = MemberId));

DELIMITER //
-- Action: CREATE makes a group (its creator, MemberType/MemberId, becomes its first member),
-- UPDATE changes its name, image, description and state, GET lists the active groups of
-- BranchId, or only those that MemberId belongs to when MemberId is given.
CREATE OR REPLACE PROCEDURE chattingapp.CreateChattingGroup(
  IN Action VARCHAR(20), IN GroupId INT, IN MemberType VARCHAR(20), IN MemberId INT,
  IN GroupName VARCHAR(200), IN CreatedBy INT, IN updatedBy INT, IN GroupImage VARCHAR(500),
  IN IpAddress VARCHAR(50), IN GroupDiscription VARCHAR(1000), IN BranchId INT, IN IsActive INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vGroupId INT DEFAULT GroupId;
  IF Action = 'CREATE' THEN
    INSERT INTO chattingapp.ChattingGroup (BranchId, GroupName, GroupImage, GroupDiscription, CreatedBy, IPAddress, IsActive)
    VALUES (BranchId, GroupName, GroupImage, GroupDiscription, CreatedBy, IpAddress, IFNULL(IsActive, 1));
    SET vGroupId = LAST_INSERT_ID();
    IF IFNULL(MemberId, 0) > 0 THEN
      INSERT INTO chattingapp.GroupMember (GroupId, MemberId, MemberType, BranchId, CreatedBy, IPAddress)
      VALUES (vGroupId, MemberId, MemberType, BranchId, CreatedBy, IpAddress);
    END IF;
    SET Rcode = 1, Rmessage = 'Group created successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE chattingapp.ChattingGroup g
       SET g.GroupName = IFNULL(GroupName, g.GroupName), g.GroupImage = IFNULL(GroupImage, g.GroupImage),
           g.GroupDiscription = IFNULL(GroupDiscription, g.GroupDiscription), g.IsActive = IFNULL(IsActive, g.IsActive),
           g.UpdatedBy = updatedBy, g.UpdatedOn = NOW(), g.IPAddress = IpAddress
     WHERE g.GroupId = vGroupId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Group updated successfully', 'Group not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT g.GroupId, g.BranchId, g.GroupName, g.GroupImage, g.GroupDiscription, g.CreatedBy, g.CreatedOn,
         g.IPAddress, g.IsActive,
         (SELECT m.Message FROM chattingapp.GroupMessage m WHERE m.GroupId = g.GroupId AND m.IsActive = 1
           ORDER BY m.MessageId DESC LIMIT 1) AS Message
    FROM chattingapp.ChattingGroup g
   WHERE (Action = 'GET' AND g.BranchId = BranchId AND g.IsActive = 1
          AND (IFNULL(MemberId, 0) = 0 OR EXISTS (SELECT 1 FROM chattingapp.GroupMember gm
               WHERE gm.GroupId = g.GroupId AND gm.MemberId = MemberId AND gm.MemberType = MemberType AND gm.IsActive = 1)))
      OR (Action <> 'GET' AND g.GroupId = vGroupId)
   ORDER BY g.GroupId;
END //

-- Action: SAVE adds the members in tvp ([{MemberId, MemberType}]) to GroupId (a member that
-- is already there is made active again), GET lists the group's active members.
CREATE OR REPLACE PROCEDURE chattingapp.AddGroupMember(
  IN Action VARCHAR(20), IN tvp JSON, IN GroupId INT, IN BranchId INT, IN CreatedBy INT,
  IN IsActive INT, IN UpdatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    UPDATE chattingapp.GroupMember gm
      JOIN JSON_TABLE(tvp, '$[*]' COLUMNS (MemberId INT PATH '$.MemberId', MemberType VARCHAR(20) PATH '$.MemberType')) t
        ON gm.MemberId = t.MemberId AND gm.MemberType = t.MemberType
       SET gm.IsActive = IFNULL(IsActive, 1), gm.UpdatedBy = IFNULL(UpdatedBy, 0), gm.UpdatedOn = NOW()
     WHERE gm.GroupId = GroupId;
    INSERT INTO chattingapp.GroupMember (GroupId, MemberId, MemberType, BranchId, CreatedBy, IPAddress, IsActive)
    SELECT GroupId, t.MemberId, t.MemberType, BranchId, IFNULL(CreatedBy, 0), IpAddress, IFNULL(IsActive, 1)
      FROM JSON_TABLE(tvp, '$[*]' COLUMNS (MemberId INT PATH '$.MemberId', MemberType VARCHAR(20) PATH '$.MemberType')) t
     WHERE NOT EXISTS (SELECT 1 FROM chattingapp.GroupMember gm
                        WHERE gm.GroupId = GroupId AND gm.MemberId = t.MemberId AND gm.MemberType = t.MemberType);
    SET Rcode = 1, Rmessage = 'Members added successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT gm.GroupMemberId, gm.GroupId, gm.MemberId, gm.MemberType, gm.BranchId, gm.CreatedBy, gm.CreatedOn,
         gm.UpdatedBy, gm.UpdatedOn, gm.IPAddress, gm.IsActive, chattingapp.MemberName(gm.MemberType, gm.MemberId) AS MemberName
    FROM chattingapp.GroupMember gm
   WHERE gm.GroupId = GroupId AND gm.IsActive = 1
   ORDER BY gm.GroupMemberId;
END //

-- Action: SAVE posts Message (and FilePath) from SenderId to GroupId, GET lists the group's
-- active messages, oldest first.
CREATE OR REPLACE PROCEDURE chattingapp.ChattingGroupMsg(
  IN Action VARCHAR(20), IN IsActive INT, IN BranchId INT, IN GroupId INT, IN SenderId INT,
  IN SenderType VARCHAR(20), IN FilePath VARCHAR(500), IN Message TEXT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    INSERT INTO chattingapp.GroupMessage (BranchId, GroupId, SenderId, SenderType, Message, FilePath, IPAddress, IsActive)
    VALUES (BranchId, GroupId, SenderId, SenderType, Message, FilePath, IpAddress, IFNULL(IsActive, 1));
    SET Rcode = 1, Rmessage = 'Message sent successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT m.BranchId, m.GroupId, m.SenderId, m.SenderType, m.MessageId, m.Message, m.CreatedOn, m.IPAddress,
         m.IsActive, m.FilePath, IF(IFNULL(m.FilePath, '') = '', 0, m.MessageId) AS FileId,
         chattingapp.MemberName(m.SenderType, m.SenderId) AS SenderName
    FROM chattingapp.GroupMessage m
   WHERE m.GroupId = GroupId AND m.IsActive = 1
   ORDER BY m.MessageId;
END //

-- Action: SAVE sends Msg (and FilePath) from SenderId to ReciverId, GET lists the active
-- messages between the two, oldest first, DELETE withdraws MessageId.
CREATE OR REPLACE PROCEDURE chattingapp.SaveGetDeletePersonalMsg(
  IN Action VARCHAR(20), IN Msg TEXT, IN SenderType VARCHAR(20), IN FilePath VARCHAR(500),
  IN ReciverType VARCHAR(20), IN ReciverId INT, IN SenderId INT, IN IpAddress VARCHAR(50),
  IN MessageId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'SAVE' THEN
    INSERT INTO chattingapp.PersonalMessage (SenderId, SenderType, ReciverId, ReciverType, Message, FilePath, IPAddress)
    VALUES (SenderId, SenderType, ReciverId, ReciverType, Msg, FilePath, IpAddress);
    SET Rcode = 1, Rmessage = 'Message sent successfully';
  ELSEIF Action = 'DELETE' THEN
    UPDATE chattingapp.PersonalMessage p SET p.IsActive = 0, p.DeleteDate = NOW()
     WHERE p.MessageId = MessageId AND p.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Message deleted successfully', 'Message not found');
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT p.SenderId, p.ReciverId, p.ReciverType, p.SenderType, p.FilePath, p.Message, p.SentDate,
         p.DeleteDate, p.IsActive AS isActive, p.MessageId
    FROM chattingapp.PersonalMessage p
   WHERE p.IsActive = 1
     AND ((p.SenderId = SenderId AND p.SenderType = SenderType AND p.ReciverId = ReciverId AND p.ReciverType = ReciverType)
       OR (p.SenderId = ReciverId AND p.SenderType = ReciverType AND p.ReciverId = SenderId AND p.ReciverType = SenderType))
   ORDER BY p.MessageId;
END //

-- Action: GROUP withdraws the group messages whose ids are in MessageId ([{MessageId}]),
-- PERSONAL the personal ones.
CREATE OR REPLACE PROCEDURE chattingapp.DeleteMessages(
  IN Action VARCHAR(20), IN MessageId JSON, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCount INT DEFAULT 0;
  IF Action = 'GROUP' THEN
    UPDATE chattingapp.GroupMessage m
      JOIN JSON_TABLE(MessageId, '$[*]' COLUMNS (Id INT PATH '$.MessageId')) t ON m.MessageId = t.Id
       SET m.IsActive = 0
     WHERE m.IsActive = 1;
    SET vCount = ROW_COUNT();
  ELSEIF Action = 'PERSONAL' THEN
    UPDATE chattingapp.PersonalMessage p
      JOIN JSON_TABLE(MessageId, '$[*]' COLUMNS (Id INT PATH '$.MessageId')) t ON p.MessageId = t.Id
       SET p.IsActive = 0, p.DeleteDate = NOW()
     WHERE p.IsActive = 1;
    SET vCount = ROW_COUNT();
  END IF;
  SET Rcode = IF(vCount > 0, 1, 0),
      Rmessage = IF(vCount > 0, CONCAT(vCount, ' message(s) deleted'), 'No message deleted');
END //

-- The active students of ClassId and SectionId, each with the number of messages the staff
-- member StaffMasterId received from the student and the last message between the two.
CREATE OR REPLACE PROCEDURE chattingapp.GetAllStudentsChats(
  IN StaffMasterId VARCHAR(20), IN SectionId INT, IN ClassId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.ClassId, s.SectionId, s.StudentMasterId, c.ClassName, sec.SectionName, s.StudentName,
         (SELECT COUNT(*) FROM chattingapp.PersonalMessage p
           WHERE p.IsActive = 1 AND p.SenderType = 'Student' AND p.SenderId = s.StudentMasterId
             AND p.ReciverType = 'Staff' AND p.ReciverId = StaffMasterId) AS RecivedMessages,
         l.Message AS lastMessage, IFNULL(l.SenderId, 0) AS SenderId, l.FilePath, l.SentDate
    FROM dbo.StudentMaster s
    JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN chattingapp.PersonalMessage l ON l.MessageId = (
         SELECT MAX(p.MessageId) FROM chattingapp.PersonalMessage p
          WHERE p.IsActive = 1
            AND ((p.SenderType = 'Student' AND p.SenderId = s.StudentMasterId AND p.ReciverType = 'Staff' AND p.ReciverId = StaffMasterId)
              OR (p.SenderType = 'Staff' AND p.SenderId = StaffMasterId AND p.ReciverType = 'Student' AND p.ReciverId = s.StudentMasterId)))
   WHERE s.ClassId = ClassId AND s.SectionId = SectionId AND s.IsActive = 1
   ORDER BY s.StudentName;
  SET Rcode = 1, Rmessage = 'Success';
END //
DELIMITER ;
