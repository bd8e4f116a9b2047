-- CommonClass: tokens.
CREATE TABLE IF NOT EXISTS dbo.TokenMaster (
  TokenId INT AUTO_INCREMENT PRIMARY KEY,
  TokenKey TEXT NOT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //
-- Action: CREATE stores the token; ISVALID answers Rcode 1 when the token was stored, else 0.
CREATE OR REPLACE PROCEDURE dbo.SP_CreateValidateToken(
  IN Action VARCHAR(20), IN TokenKey TEXT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'CREATE' THEN
    INSERT INTO dbo.TokenMaster (TokenKey) VALUES (TokenKey);
    SET Rcode = 1, Rmessage = 'Token created';
  ELSEIF Action = 'ISVALID' THEN
    IF EXISTS (SELECT 1 FROM dbo.TokenMaster t WHERE t.TokenKey = TokenKey) THEN
      SET Rcode = 1, Rmessage = 'Valid token';
    ELSE
      SET Rcode = 0, Rmessage = 'Invalid token';
    END IF;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //
DELIMITER ;
