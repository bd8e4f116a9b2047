-- Mess: messes, slots, categories, units, items, recipes, roles, documents, guests, menus,
-- vendors, orders, purchase bills (the store), kitchen stock, students and staff of a mess,
-- mess attendance, dashboard and diet cost.

CREATE TABLE IF NOT EXISTS mess.MessMaster (
  MessId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, MessName VARCHAR(200) NOT NULL,
  MessLocation VARCHAR(200) NULL, IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.MessSlot (
  MessSlotId INT AUTO_INCREMENT PRIMARY KEY, MessId INT NOT NULL, BranchId INT NOT NULL, MessSlotName VARCHAR(100) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.CategoryMaster (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, CategoryName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.UnitMaster (
  UnitId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, UnitName VARCHAR(100) NOT NULL,
  UnitDescription VARCHAR(500) NULL, IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.ItemMaster (
  ItemId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, CategoryId INT NOT NULL, UnitId INT NOT NULL,
  ItemName VARCHAR(200) NOT NULL, MinValue VARCHAR(50) NULL, IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL,
  IPAddress VARCHAR(50) NULL, UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.RecipeMaster (
  RecipeId INT AUTO_INCREMENT PRIMARY KEY, MessId INT NOT NULL, BranchId INT NOT NULL, RecipeName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.RoleMaster (
  RoleId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, RoleName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.DocumentMaster (
  DocId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, DocName VARCHAR(200) NOT NULL,
  IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.GuestMaster (
  GuestId INT AUTO_INCREMENT PRIMARY KEY, MessId INT NOT NULL, BranchId INT NOT NULL, GuestName VARCHAR(200) NOT NULL,
  ReferenceBy VARCHAR(200) NULL, Cost DECIMAL(12,2) NOT NULL DEFAULT 0, FromDate DATE NULL, ToDate DATE NULL,
  IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.MenuMaster (
  MenuId INT AUTO_INCREMENT PRIMARY KEY, MessId INT NOT NULL, SlotId INT NOT NULL, BranchId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IPAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

-- The recipes of a menu and the week days (1 = served) they are served on.
CREATE TABLE IF NOT EXISTS mess.MenuItem (
  MenuItemId INT AUTO_INCREMENT PRIMARY KEY, MenuId INT NOT NULL, RecipeId INT NOT NULL,
  Sunday INT NOT NULL DEFAULT 0, Monday INT NOT NULL DEFAULT 0, Tuesday INT NOT NULL DEFAULT 0, Wednesday INT NOT NULL DEFAULT 0,
  Thursday INT NOT NULL DEFAULT 0, Friday INT NOT NULL DEFAULT 0, Saturday INT NOT NULL DEFAULT 0);

CREATE TABLE IF NOT EXISTS mess.VendorMaster (
  Id INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, VendorName VARCHAR(200) NOT NULL, OwnerName VARCHAR(200) NULL,
  MobileNo VARCHAR(20) NULL, ProfilePic VARCHAR(500) NULL, OtherContactNo VARCHAR(20) NULL, State VARCHAR(100) NULL,
  City VARCHAR(100) NULL, Address VARCHAR(500) NULL, GSTNo VARCHAR(50) NULL, PanNo VARCHAR(50) NULL,
  RegistrationNo VARCHAR(50) NULL, WebSite VARCHAR(200) NULL, MailId VARCHAR(200) NULL, OtherDetails VARCHAR(1000) NULL,
  IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IpAddress VARCHAR(50) NULL,
  UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.VendorDocument (
  Id INT AUTO_INCREMENT PRIMARY KEY, VendorId INT NOT NULL, DocId INT NULL, DocName VARCHAR(200) NULL, DocPath VARCHAR(500) NULL);

CREATE TABLE IF NOT EXISTS mess.OrderMaster (
  OrderNo INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, VendorId INT NOT NULL, TotalAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  EstimateRecieveDate DATE NULL, OrderDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, OrderRecieveDate DATETIME NULL,
  OrderCompleteStatus INT NOT NULL DEFAULT 0, IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IpAddress VARCHAR(50) NULL);

CREATE TABLE IF NOT EXISTS mess.OrderItem (
  Id INT AUTO_INCREMENT PRIMARY KEY, OrderNo INT NOT NULL, ItemId INT NOT NULL, UnitId INT NULL,
  Price DECIMAL(12,2) NOT NULL DEFAULT 0, Quantity DECIMAL(12,3) NOT NULL DEFAULT 0, TotalAmount DECIMAL(12,2) NOT NULL DEFAULT 0);

-- A vendor's bill: what came into the store.
CREATE TABLE IF NOT EXISTS mess.PurchaseBill (
  Id INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, VendorId INT NOT NULL, BillNo VARCHAR(50) NOT NULL,
  BillImage VARCHAR(500) NULL, BillDate DATE NOT NULL, TotalPaidAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  PaidAmount DECIMAL(12,2) NOT NULL DEFAULT 0, Balance DECIMAL(12,2) NOT NULL DEFAULT 0, PaidMode VARCHAR(50) NULL,
  Remarks VARCHAR(500) NULL, CreatedBy INT NULL, IpAddress VARCHAR(50) NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.PurchaseBillItem (
  PurchaseItemBillId INT AUTO_INCREMENT PRIMARY KEY, BillId INT NOT NULL, CategoryId INT NULL, ItemId INT NOT NULL,
  UnitId INT NULL, PurchasePrice DECIMAL(12,2) NOT NULL DEFAULT 0, Quantity DECIMAL(12,3) NOT NULL DEFAULT 0,
  TotalAmount DECIMAL(12,2) NOT NULL DEFAULT 0, Remarks VARCHAR(500) NULL);

-- Kitchen stock moves of a mess: StockIn = issued from the store (negative when returned to it),
-- StockOut = consumed.
CREATE TABLE IF NOT EXISTS mess.KitchenStock (
  Id INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, MessId INT NOT NULL, CategoryId INT NULL, ItemId INT NOT NULL,
  UnitId INT NULL, StockIn DECIMAL(12,3) NOT NULL DEFAULT 0, StockOut DECIMAL(12,3) NOT NULL DEFAULT 0, IssueDate DATE NOT NULL,
  EntryType VARCHAR(20) NOT NULL, CreatedBy INT NULL, IpAddress VARCHAR(50) NULL, CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.StudentMess (
  StudentMessId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, MessId INT NOT NULL, StudentId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IpAddress VARCHAR(50) NULL, UploadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS mess.StaffMess (
  StaffMessId INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, MessId INT NOT NULL, StaffId INT NOT NULL,
  IsActive INT NOT NULL DEFAULT 1, CreatedBy INT NULL, IpAddress VARCHAR(50) NULL, IssueDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP);

-- One meal taken: a student or staff member (UserType) in a slot of a mess on a day.
CREATE TABLE IF NOT EXISTS mess.MessAttendance (
  Id INT AUTO_INCREMENT PRIMARY KEY, BranchId INT NOT NULL, MessId INT NOT NULL, MessSlotId INT NOT NULL,
  UserType VARCHAR(20) NOT NULL, UserId INT NOT NULL, AttendanceDate DATE NOT NULL);

CREATE OR REPLACE FUNCTION mess.StatusText(IsActive INT) RETURNS VARCHAR(10) DETERMINISTIC
  RETURN IF(IsActive = 1, 'Active', 'InActive');

DELIMITER //
-- Action: SAVE adds each mess of List ([{MessName, MessLocation}]) to BranchId; Rcode 0 when a
-- name is empty or already in the branch. Returns the messes saved.
CREATE OR REPLACE PROCEDURE mess.AddMess(
  IN Action VARCHAR(50), IN MessId INT, IN List JSON, IN BranchId INT, IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF IFNULL(JSON_LENGTH(List), 0) = 0 OR EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (MessName VARCHAR(200) PATH '$.MessName')) t
           WHERE IFNULL(TRIM(t.MessName), '') = '') THEN
    SET Rcode = 0, Rmessage = 'Mess name is required';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (MessName VARCHAR(200) PATH '$.MessName')) t
           JOIN mess.MessMaster m ON m.MessName = t.MessName AND m.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Mess already exists';
  ELSE
    INSERT INTO mess.MessMaster (BranchId, MessName, MessLocation, IsActive, CreatedBy, IPAddress)
    SELECT BranchId, t.MessName, t.MessLocation, IFNULL(IsActive, 1), CreatedBy, IPAddress
      FROM JSON_TABLE(List, '$[*]' COLUMNS (MessName VARCHAR(200) PATH '$.MessName', MessLocation VARCHAR(200) PATH '$.MessLocation')) t;
    SET Rcode = 1, Rmessage = 'Mess saved successfully';
  END IF;
  SELECT m.MessId, m.MessName, m.MessLocation FROM mess.MessMaster m
   WHERE Rcode = 1 AND m.BranchId = BranchId AND m.MessName IN (SELECT t.MessName FROM JSON_TABLE(List, '$[*]' COLUMNS (MessName VARCHAR(200) PATH '$.MessName')) t);
END //

-- Action: GET lists the messes of BranchId, UPDATE changes MessId (name required, unique in the
-- branch), CHANGESTATUS sets its IsActive. Each returns the branch's messes.
CREATE OR REPLACE PROCEDURE mess.GetUpdateMess(
  IN Action VARCHAR(50), IN MessId INT, IN MessName VARCHAR(200), IN MessLocation VARCHAR(200), IN BranchId INT, IN IsActive INT,
  IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('UPDATE', 'CHANGESTATUS') AND NOT EXISTS (SELECT 1 FROM mess.MessMaster m WHERE m.MessId = MessId AND m.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Mess not found';
  ELSEIF Action = 'UPDATE' AND IFNULL(TRIM(MessName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Mess name is required';
  ELSEIF Action = 'UPDATE' AND EXISTS (SELECT 1 FROM mess.MessMaster m WHERE m.BranchId = BranchId AND m.MessName = MessName AND m.MessId <> MessId) THEN
    SET Rcode = 0, Rmessage = 'Mess already exists';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE mess.MessMaster m SET m.MessName = MessName, m.MessLocation = MessLocation, m.IsActive = IFNULL(IsActive, m.IsActive),
           m.CreatedBy = CreatedBy, m.IPAddress = IPAddress WHERE m.MessId = MessId;
    SET Rcode = 1, Rmessage = 'Mess updated successfully';
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.MessMaster m SET m.IsActive = IsActive WHERE m.MessId = MessId;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT m.MessId, m.MessName, m.MessLocation, m.BranchId, mess.StatusText(m.IsActive) AS IsActive,
         DATE_FORMAT(m.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM mess.MessMaster m WHERE m.BranchId = BranchId ORDER BY m.MessId;
END //

-- Action: SAVE adds each slot of List ([{MessId, SlotName}]); Rcode 2627 when the mess has it already.
CREATE OR REPLACE PROCEDURE mess.AddSlots(
  IN Action VARCHAR(50), IN List JSON, IN BranchId INT, IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF IFNULL(JSON_LENGTH(List), 0) = 0 OR EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (SlotName VARCHAR(100) PATH '$.SlotName')) t
           WHERE IFNULL(TRIM(t.SlotName), '') = '') THEN
    SET Rcode = 0, Rmessage = 'Slot name is required';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (MessId INT PATH '$.MessId', SlotName VARCHAR(100) PATH '$.SlotName')) t
           JOIN mess.MessSlot s ON s.MessId = t.MessId AND s.MessSlotName = t.SlotName) THEN
    SET Rcode = 2627, Rmessage = 'Slot already exists';
  ELSE
    INSERT INTO mess.MessSlot (MessId, BranchId, MessSlotName, IsActive, CreatedBy, IPAddress)
    SELECT t.MessId, BranchId, t.SlotName, IFNULL(IsActive, 1), CreatedBy, IPAddress
      FROM JSON_TABLE(List, '$[*]' COLUMNS (MessId INT PATH '$.MessId', SlotName VARCHAR(100) PATH '$.SlotName')) t;
    SET Rcode = 1, Rmessage = 'Slot saved successfully';
  END IF;
END //

-- Action: GET lists the slots of BranchId (only MessId's when given), UPDATE changes MessSlotId
-- (name required, unique in its mess), CHANGESTATUS sets its IsActive. Each returns the list.
CREATE OR REPLACE PROCEDURE mess.GetUpdateMessSlot(
  IN Action VARCHAR(50), IN MessId INT, IN MessSlotId INT, IN MessSlotName VARCHAR(100), IN BranchId INT, IN IsActive INT,
  IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('UPDATE', 'CHANGESTATUS') AND NOT EXISTS (SELECT 1 FROM mess.MessSlot s WHERE s.MessSlotId = MessSlotId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Slot not found';
  ELSEIF Action = 'UPDATE' AND IFNULL(TRIM(MessSlotName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Slot name is required';
  ELSEIF Action = 'UPDATE' AND EXISTS (SELECT 1 FROM mess.MessSlot s WHERE s.MessId = MessId AND s.MessSlotName = MessSlotName AND s.MessSlotId <> MessSlotId) THEN
    SET Rcode = 0, Rmessage = 'Slot already exists';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE mess.MessSlot s SET s.MessId = MessId, s.MessSlotName = MessSlotName, s.CreatedBy = CreatedBy, s.IPAddress = IPAddress
     WHERE s.MessSlotId = MessSlotId;
    SET Rcode = 1, Rmessage = 'Slot updated successfully';
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.MessSlot s SET s.IsActive = IsActive WHERE s.MessSlotId = MessSlotId;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT s.MessId, m.MessName, s.MessSlotId, s.MessSlotName, s.BranchId, b.BranchName, mess.StatusText(s.IsActive) AS IsActive,
         DATE_FORMAT(s.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM mess.MessSlot s
    JOIN mess.MessMaster m ON m.MessId = s.MessId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = s.BranchId
   WHERE s.BranchId = BranchId AND (Action <> 'GET' OR IFNULL(MessId, 0) = 0 OR s.MessId = MessId)
   ORDER BY s.MessSlotId;
END //

-- Action: SAVE adds each category of List ([{CategoryName}]) to BranchId; Rcode 2627 when one is there already.
CREATE OR REPLACE PROCEDURE mess.AddCategory(
  IN Action VARCHAR(50), IN List JSON, IN BranchId INT, IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF IFNULL(JSON_LENGTH(List), 0) = 0 OR EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (CategoryName VARCHAR(200) PATH '$.CategoryName')) t
           WHERE IFNULL(TRIM(t.CategoryName), '') = '') THEN
    SET Rcode = 0, Rmessage = 'Category name is required';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (CategoryName VARCHAR(200) PATH '$.CategoryName')) t
           JOIN mess.CategoryMaster c ON c.CategoryName = t.CategoryName AND c.BranchId = BranchId) THEN
    SET Rcode = 2627, Rmessage = 'Category already exists';
  ELSE
    INSERT INTO mess.CategoryMaster (BranchId, CategoryName, IsActive, CreatedBy, IPAddress)
    SELECT BranchId, t.CategoryName, IFNULL(IsActive, 1), CreatedBy, IPAddress
      FROM JSON_TABLE(List, '$[*]' COLUMNS (CategoryName VARCHAR(200) PATH '$.CategoryName')) t;
    SET Rcode = 1, Rmessage = 'Category saved successfully';
  END IF;
END //

-- Action: SAVE adds each unit of List ([{UnitName, UnitDescription}]) to BranchId; Rcode 2627 when one is there already.
CREATE OR REPLACE PROCEDURE mess.AddUnit(
  IN Action VARCHAR(50), IN List JSON, IN BranchId INT, IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF IFNULL(JSON_LENGTH(List), 0) = 0 OR EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (UnitName VARCHAR(100) PATH '$.UnitName')) t
           WHERE IFNULL(TRIM(t.UnitName), '') = '') THEN
    SET Rcode = 0, Rmessage = 'Unit name is required';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (UnitName VARCHAR(100) PATH '$.UnitName')) t
           JOIN mess.UnitMaster u ON u.UnitName = t.UnitName AND u.BranchId = BranchId) THEN
    SET Rcode = 2627, Rmessage = 'Unit already exists';
  ELSE
    INSERT INTO mess.UnitMaster (BranchId, UnitName, UnitDescription, IsActive, CreatedBy, IPAddress)
    SELECT BranchId, t.UnitName, t.UnitDescription, IFNULL(IsActive, 1), CreatedBy, IPAddress
      FROM JSON_TABLE(List, '$[*]' COLUMNS (UnitName VARCHAR(100) PATH '$.UnitName', UnitDescription VARCHAR(500) PATH '$.UnitDescription')) t;
    SET Rcode = 1, Rmessage = 'Unit saved successfully';
  END IF;
END //

-- Action: GET lists the units of BranchId, UPDATE changes UnitId (name required, unique in the
-- branch), CHANGESTATUS sets its IsActive. Each returns the branch's units.
CREATE OR REPLACE PROCEDURE mess.AddUpdateGetUnit(
  IN Action VARCHAR(50), IN UnitId INT, IN UnitName VARCHAR(100), IN UnitDescription VARCHAR(500), IN BranchId INT, IN IsActive INT,
  IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('UPDATE', 'CHANGESTATUS') AND NOT EXISTS (SELECT 1 FROM mess.UnitMaster u WHERE u.UnitId = UnitId AND u.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Unit not found';
  ELSEIF Action = 'UPDATE' AND IFNULL(TRIM(UnitName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Unit name is required';
  ELSEIF Action = 'UPDATE' AND EXISTS (SELECT 1 FROM mess.UnitMaster u WHERE u.BranchId = BranchId AND u.UnitName = UnitName AND u.UnitId <> UnitId) THEN
    SET Rcode = 0, Rmessage = 'Unit already exists';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE mess.UnitMaster u SET u.UnitName = UnitName, u.UnitDescription = UnitDescription, u.IsActive = IFNULL(IsActive, u.IsActive),
           u.CreatedBy = CreatedBy, u.IPAddress = IPAddress WHERE u.UnitId = UnitId;
    SET Rcode = 1, Rmessage = 'Unit updated successfully';
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.UnitMaster u SET u.IsActive = IsActive WHERE u.UnitId = UnitId;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT u.UnitId, u.UnitName, u.UnitDescription, u.BranchId, b.BranchName, mess.StatusText(u.IsActive) AS IsActive,
         DATE_FORMAT(u.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM mess.UnitMaster u LEFT JOIN dbo.BranchMaster b ON b.BranchId = u.BranchId
   WHERE u.BranchId = BranchId ORDER BY u.UnitId;
END //

-- Action: SAVE adds each item of List ([{BranchId, CategoryId, ItemName, MinValue, UnitId}]);
-- Rcode 2627 when the branch has the item name already.
CREATE OR REPLACE PROCEDURE mess.AddItem(
  IN Action VARCHAR(50), IN List JSON, IN BranchId INT, IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF IFNULL(JSON_LENGTH(List), 0) = 0 OR EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (ItemName VARCHAR(200) PATH '$.ItemName')) t
           WHERE IFNULL(TRIM(t.ItemName), '') = '') THEN
    SET Rcode = 0, Rmessage = 'Item name is required';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (ItemName VARCHAR(200) PATH '$.ItemName')) t
           JOIN mess.ItemMaster i ON i.ItemName = t.ItemName AND i.BranchId = BranchId) THEN
    SET Rcode = 2627, Rmessage = 'Item already exists';
  ELSE
    INSERT INTO mess.ItemMaster (BranchId, CategoryId, UnitId, ItemName, MinValue, IsActive, CreatedBy, IPAddress)
    SELECT IFNULL(t.BranchId, BranchId), t.CategoryId, t.UnitId, t.ItemName, t.MinValue, IFNULL(IsActive, 1), CreatedBy, IPAddress
      FROM JSON_TABLE(List, '$[*]' COLUMNS (BranchId INT PATH '$.BranchId', CategoryId INT PATH '$.CategoryId', ItemName VARCHAR(200) PATH '$.ItemName',
           MinValue VARCHAR(50) PATH '$.MinValue', UnitId INT PATH '$.UnitId')) t;
    SET Rcode = 1, Rmessage = 'Item saved successfully';
  END IF;
END //

-- Action: GET lists the items of BranchId (only CategoryId's when given), GETBYLIST those of the
-- categories in CategoryIdList ('1,2,3'), UPDATE changes ItemId (name required, unique in the
-- branch), CHANGESTATUS sets its IsActive (and UPDATE/CHANGESTATUS return the branch's items).
CREATE OR REPLACE PROCEDURE mess.AddUpdateGetItem(
  IN Action VARCHAR(50), IN BranchId INT, IN CategoryId INT, IN CategoryIdList VARCHAR(1000), IN UnitId INT, IN ItemId INT,
  IN ItemName VARCHAR(200), IN MinValue VARCHAR(50), IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('UPDATE', 'CHANGESTATUS') AND NOT EXISTS (SELECT 1 FROM mess.ItemMaster i WHERE i.ItemId = ItemId AND i.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Item not found';
  ELSEIF Action = 'UPDATE' AND IFNULL(TRIM(ItemName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Item name is required';
  ELSEIF Action = 'UPDATE' AND EXISTS (SELECT 1 FROM mess.ItemMaster i WHERE i.BranchId = BranchId AND i.ItemName = ItemName AND i.ItemId <> ItemId) THEN
    SET Rcode = 0, Rmessage = 'Item already exists';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE mess.ItemMaster i SET i.CategoryId = CategoryId, i.UnitId = UnitId, i.ItemName = ItemName, i.MinValue = MinValue,
           i.IsActive = IFNULL(IsActive, i.IsActive), i.CreatedBy = CreatedBy, i.IPAddress = IPAddress WHERE i.ItemId = ItemId;
    SET Rcode = 1, Rmessage = 'Item updated successfully';
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.ItemMaster i SET i.IsActive = IsActive WHERE i.ItemId = ItemId;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action IN ('GET', 'GETBYLIST') THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT i.ItemId, i.UnitId, u.UnitName, i.CategoryId, c.CategoryName, i.ItemName, i.MinValue, i.BranchId, b.BranchName,
         mess.StatusText(i.IsActive) AS IsActive, DATE_FORMAT(i.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM mess.ItemMaster i
    LEFT JOIN mess.UnitMaster u ON u.UnitId = i.UnitId
    LEFT JOIN mess.CategoryMaster c ON c.CategoryId = i.CategoryId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = i.BranchId
   WHERE i.BranchId = BranchId
     AND (Action <> 'GET' OR IFNULL(CategoryId, 0) = 0 OR i.CategoryId = CategoryId)
     AND (Action <> 'GETBYLIST' OR FIND_IN_SET(i.CategoryId, REPLACE(IFNULL(CategoryIdList, ''), ' ', '')) > 0)
   ORDER BY i.ItemId;
END //

-- Action: SAVE adds each recipe of List ([{MessId, RecipeName}]); Rcode 2627 when the mess has it already.
CREATE OR REPLACE PROCEDURE mess.AddRecipe(
  IN Action VARCHAR(50), IN List JSON, IN BranchId INT, IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF IFNULL(JSON_LENGTH(List), 0) = 0 OR EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (RecipeName VARCHAR(200) PATH '$.RecipeName')) t
           WHERE IFNULL(TRIM(t.RecipeName), '') = '') THEN
    SET Rcode = 0, Rmessage = 'Recipe name is required';
  ELSEIF EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (MessId INT PATH '$.MessId', RecipeName VARCHAR(200) PATH '$.RecipeName')) t
           JOIN mess.RecipeMaster r ON r.MessId = t.MessId AND r.RecipeName = t.RecipeName) THEN
    SET Rcode = 2627, Rmessage = 'Recipe already exists';
  ELSE
    INSERT INTO mess.RecipeMaster (MessId, BranchId, RecipeName, IsActive, CreatedBy, IPAddress)
    SELECT t.MessId, BranchId, t.RecipeName, IFNULL(IsActive, 1), CreatedBy, IPAddress
      FROM JSON_TABLE(List, '$[*]' COLUMNS (MessId INT PATH '$.MessId', RecipeName VARCHAR(200) PATH '$.RecipeName')) t;
    SET Rcode = 1, Rmessage = 'Recipe saved successfully';
  END IF;
END //

-- Action: SAVE adds recipe RecipeName to MessId, GET lists the recipes of BranchId (only MessId's
-- when given), UPDATE changes RecipeId, CHANGESTATUS sets its IsActive. Name required and unique
-- in the mess. Each returns the list.
CREATE OR REPLACE PROCEDURE mess.AddUpdateGetRecipe(
  IN Action VARCHAR(50), IN RecipeId INT, IN MessId INT, IN RecipeName VARCHAR(200), IN BranchId INT, IN IsActive INT,
  IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('UPDATE', 'CHANGESTATUS') AND NOT EXISTS (SELECT 1 FROM mess.RecipeMaster r WHERE r.RecipeId = RecipeId AND r.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Recipe not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(RecipeName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Recipe name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM mess.RecipeMaster r WHERE r.MessId = MessId AND r.RecipeName = RecipeName
           AND r.RecipeId <> IFNULL(RecipeId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Recipe already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO mess.RecipeMaster (MessId, BranchId, RecipeName, IsActive, CreatedBy, IPAddress)
    VALUES (MessId, BranchId, RecipeName, IFNULL(IsActive, 1), CreatedBy, IPAddress);
    SET Rcode = 1, Rmessage = 'Recipe saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE mess.RecipeMaster r SET r.MessId = MessId, r.RecipeName = RecipeName, r.IsActive = IFNULL(IsActive, r.IsActive),
           r.CreatedBy = CreatedBy, r.IPAddress = IPAddress WHERE r.RecipeId = RecipeId;
    SET Rcode = 1, Rmessage = 'Recipe updated successfully';
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.RecipeMaster r SET r.IsActive = IsActive WHERE r.RecipeId = RecipeId;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT r.RecipeId, r.MessId, m.MessName, r.RecipeName, r.BranchId, b.BranchName, mess.StatusText(r.IsActive) AS IsActive,
         DATE_FORMAT(r.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM mess.RecipeMaster r
    LEFT JOIN mess.MessMaster m ON m.MessId = r.MessId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = r.BranchId
   WHERE r.BranchId = BranchId AND (IFNULL(MessId, 0) = 0 OR r.MessId = MessId)
   ORDER BY r.RecipeId;
END //

-- Action: SAVE adds role RoleName to BranchId, GET lists the branch's roles, UPDATE changes
-- RoleId, CHANGESTATUS sets its IsActive. Name required and unique in the branch. Each returns the list.
CREATE OR REPLACE PROCEDURE mess.AddUpdateGetRole(
  IN Action VARCHAR(50), IN RoleId INT, IN RoleName VARCHAR(200), IN BranchId INT, IN IsActive INT, IN CreatedBy INT,
  IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('UPDATE', 'CHANGESTATUS') AND NOT EXISTS (SELECT 1 FROM mess.RoleMaster r WHERE r.RoleId = RoleId AND r.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Role not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(RoleName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Role name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM mess.RoleMaster r WHERE r.BranchId = BranchId AND r.RoleName = RoleName
           AND r.RoleId <> IFNULL(RoleId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Role already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO mess.RoleMaster (BranchId, RoleName, IsActive, CreatedBy, IPAddress) VALUES (BranchId, RoleName, IFNULL(IsActive, 1), CreatedBy, IPAddress);
    SET Rcode = 1, Rmessage = 'Role saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE mess.RoleMaster r SET r.RoleName = RoleName, r.IsActive = IFNULL(IsActive, r.IsActive), r.CreatedBy = CreatedBy,
           r.IPAddress = IPAddress WHERE r.RoleId = RoleId;
    SET Rcode = 1, Rmessage = 'Role updated successfully';
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.RoleMaster r SET r.IsActive = IsActive WHERE r.RoleId = RoleId;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT r.RoleId, r.RoleName, r.BranchId, mess.StatusText(r.IsActive) AS IsActive, DATE_FORMAT(r.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM mess.RoleMaster r WHERE r.BranchId = BranchId ORDER BY r.RoleId;
END //

-- Action: SAVE adds document type DocName to BranchId, GET lists the branch's documents, UPDATE
-- changes DocId, CHANGESTATUS sets its IsActive. Name required and unique in the branch. Each returns the list.
CREATE OR REPLACE PROCEDURE mess.AddUpdateGetDocument(
  IN Action VARCHAR(50), IN DocId INT, IN DocName VARCHAR(200), IN BranchId INT, IN IsActive INT, IN CreatedBy INT,
  IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('UPDATE', 'CHANGESTATUS') AND NOT EXISTS (SELECT 1 FROM mess.DocumentMaster d WHERE d.DocId = DocId AND d.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Document not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(DocName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Document name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM mess.DocumentMaster d WHERE d.BranchId = BranchId AND d.DocName = DocName
           AND d.DocId <> IFNULL(DocId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Document already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO mess.DocumentMaster (BranchId, DocName, IsActive, CreatedBy, IPAddress) VALUES (BranchId, DocName, IFNULL(IsActive, 1), CreatedBy, IPAddress);
    SET Rcode = 1, Rmessage = 'Document saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE mess.DocumentMaster d SET d.DocName = DocName, d.IsActive = IFNULL(IsActive, d.IsActive), d.CreatedBy = CreatedBy,
           d.IPAddress = IPAddress WHERE d.DocId = DocId;
    SET Rcode = 1, Rmessage = 'Document updated successfully';
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.DocumentMaster d SET d.IsActive = IsActive WHERE d.DocId = DocId;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT d.DocId, d.DocName, d.BranchId, mess.StatusText(d.IsActive) AS IsActive, DATE_FORMAT(d.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM mess.DocumentMaster d WHERE d.BranchId = BranchId ORDER BY d.DocId;
END //

-- Action: SAVE adds guest GuestName to MessId for FromDate..ToDate, UPDATE changes GuestId,
-- CHANGESTATUS deactivates it (IsActive 0), GET lists the guests of BranchId (only MessId's when
-- given) whose stay meets FromDate..ToDate (all when no dates), GETREPORT the same but active only.
CREATE OR REPLACE PROCEDURE mess.SaveUpdateGetGuest(
  IN Action VARCHAR(50), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN GuestId INT, IN MessId INT, IN GuestName VARCHAR(200),
  IN RefBy VARCHAR(200), IN Cost DECIMAL(12,2), IN BranchId INT, IN IsActive INT, IN CreatedBy INT, IN IPAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('UPDATE', 'CHANGESTATUS') AND NOT EXISTS (SELECT 1 FROM mess.GuestMaster g WHERE g.GuestId = GuestId AND g.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Guest not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(GuestName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Guest name is required';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO mess.GuestMaster (MessId, BranchId, GuestName, ReferenceBy, Cost, FromDate, ToDate, IsActive, CreatedBy, IPAddress)
    VALUES (MessId, BranchId, GuestName, RefBy, IFNULL(Cost, 0), FromDate, ToDate, IFNULL(IsActive, 1), CreatedBy, IPAddress);
    SET Rcode = 1, Rmessage = 'Guest saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE mess.GuestMaster g SET g.MessId = MessId, g.GuestName = GuestName, g.ReferenceBy = RefBy, g.Cost = IFNULL(Cost, 0),
           g.FromDate = IFNULL(FromDate, g.FromDate), g.ToDate = IFNULL(ToDate, g.ToDate), g.CreatedBy = CreatedBy, g.IPAddress = IPAddress
     WHERE g.GuestId = GuestId;
    SET Rcode = 1, Rmessage = 'Guest updated successfully';
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.GuestMaster g SET g.IsActive = IsActive WHERE g.GuestId = GuestId;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action IN ('GET', 'GETREPORT') THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT g.GuestId, g.MessId, m.MessName, g.GuestName, g.ReferenceBy, g.Cost, g.BranchId, b.BranchName,
         mess.StatusText(g.IsActive) AS IsActive, DATE_FORMAT(g.UploadDate, '%d-%m-%Y') AS UploadDate,
         DATE_FORMAT(g.FromDate, '%d-%m-%Y') AS FromDate, DATE_FORMAT(g.ToDate, '%d-%m-%Y') AS ToDate
    FROM mess.GuestMaster g
    LEFT JOIN mess.MessMaster m ON m.MessId = g.MessId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = g.BranchId
   WHERE g.BranchId = BranchId AND (IFNULL(MessId, 0) = 0 OR g.MessId = MessId)
     AND (Action NOT IN ('GET', 'GETREPORT') OR ((ToDate IS NULL OR IFNULL(g.FromDate, DATE(g.UploadDate)) <= ToDate)
          AND (FromDate IS NULL OR IFNULL(g.ToDate, IFNULL(g.FromDate, DATE(g.UploadDate))) >= FromDate)))
     AND (Action <> 'GETREPORT' OR g.IsActive = 1)
   ORDER BY g.GuestId;
END //

-- Action: SAVE makes the menu of slot SlotId of MessId (one a slot; Rcode 0 when there is one)
-- with the recipes and week days of ListItems ([{RecipeId, Sunday, ..., Saturday}]), UPDATE
-- replaces MenuId's slot, state and recipes, CHANGESTATUS sets MenuId's IsActive, GET lists.
-- Each returns the menus of BranchId (only MessId's when given) and their recipes.
CREATE OR REPLACE PROCEDURE mess.AddUpdateGetMenu1(
  IN Action VARCHAR(50), IN MenuId INT, IN MessId INT, IN SlotId INT, IN BranchId INT, IN ListItems JSON, IN IsActive INT,
  IN CreatedBy INT, IN IPAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vMenuId INT DEFAULT MenuId;
  IF Action IN ('UPDATE', 'CHANGESTATUS') AND NOT EXISTS (SELECT 1 FROM mess.MenuMaster m WHERE m.MenuId = MenuId AND m.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Menu not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND NOT EXISTS (SELECT 1 FROM mess.MessSlot s WHERE s.MessSlotId = SlotId AND s.MessId = MessId) THEN
    SET Rcode = 0, Rmessage = 'Slot not found in the mess';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM mess.MenuMaster m WHERE m.MessId = MessId AND m.SlotId = SlotId
           AND m.MenuId <> IFNULL(MenuId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Menu of the slot already exists';
  ELSEIF Action IN ('SAVE', 'UPDATE') THEN
    IF Action = 'SAVE' THEN
      INSERT INTO mess.MenuMaster (MessId, SlotId, BranchId, IsActive, CreatedBy, IPAddress) VALUES (MessId, SlotId, BranchId, IFNULL(IsActive, 1), CreatedBy, IPAddress);
      SET vMenuId = LAST_INSERT_ID();
    ELSE
      UPDATE mess.MenuMaster m SET m.SlotId = SlotId, m.IsActive = IFNULL(IsActive, m.IsActive), m.CreatedBy = CreatedBy, m.IPAddress = IPAddress
       WHERE m.MenuId = vMenuId;
      DELETE FROM mess.MenuItem WHERE mess.MenuItem.MenuId = vMenuId;
    END IF;
    INSERT INTO mess.MenuItem (MenuId, RecipeId, Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday)
    SELECT vMenuId, t.RecipeId, IFNULL(t.Sunday, 0), IFNULL(t.Monday, 0), IFNULL(t.Tuesday, 0), IFNULL(t.Wednesday, 0),
           IFNULL(t.Thursday, 0), IFNULL(t.Friday, 0), IFNULL(t.Saturday, 0)
      FROM JSON_TABLE(ListItems, '$[*]' COLUMNS (RecipeId INT PATH '$.RecipeId', Sunday INT PATH '$.Sunday', Monday INT PATH '$.Monday',
           Tuesday INT PATH '$.Tuesday', Wednesday INT PATH '$.Wednesday', Thursday INT PATH '$.Thursday', Friday INT PATH '$.Friday',
           Saturday INT PATH '$.Saturday')) t;
    SET Rcode = 1, Rmessage = IF(Action = 'SAVE', 'Menu saved successfully', 'Menu updated successfully');
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.MenuMaster m SET m.IsActive = IsActive WHERE m.MenuId = MenuId;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT m.MenuId, m.MessId, ms.MessName, m.SlotId, s.MessSlotName, m.BranchId, b.BranchName, mess.StatusText(m.IsActive) AS IsActive,
         DATE_FORMAT(m.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM mess.MenuMaster m
    LEFT JOIN mess.MessMaster ms ON ms.MessId = m.MessId
    LEFT JOIN mess.MessSlot s ON s.MessSlotId = m.SlotId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = m.BranchId
   WHERE m.BranchId = BranchId AND (IFNULL(MessId, 0) = 0 OR m.MessId = MessId)
   ORDER BY m.MenuId;
  SELECT i.MenuId, i.RecipeId, r.RecipeName, i.Sunday, i.Monday, i.Tuesday, i.Wednesday, i.Thursday, i.Friday, i.Saturday
    FROM mess.MenuItem i
    JOIN mess.MenuMaster m ON m.MenuId = i.MenuId
    LEFT JOIN mess.RecipeMaster r ON r.RecipeId = i.RecipeId
   WHERE m.BranchId = BranchId AND (IFNULL(MessId, 0) = 0 OR m.MessId = MessId)
   ORDER BY i.MenuId, i.MenuItemId;
END //

-- The active recipes of MessId (Table 0) and the recipes of menu MenuId (Table 1). Action: GET.
CREATE OR REPLACE PROCEDURE mess.GetRecipeAndMenuList(
  IN Action VARCHAR(50), IN BranchId INT, IN MessId INT, IN MenuId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = IF(Action = 'GET', 1, 0), Rmessage = IF(Action = 'GET', 'Success', 'Unknown action');
  SELECT r.MessId, m.MessName, r.BranchId, b.BranchName, r.RecipeId, r.RecipeName, mess.StatusText(r.IsActive) AS IsActive
    FROM mess.RecipeMaster r
    LEFT JOIN mess.MessMaster m ON m.MessId = r.MessId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = r.BranchId
   WHERE Action = 'GET' AND r.BranchId = BranchId AND r.MessId = MessId AND r.IsActive = 1
   ORDER BY r.RecipeId;
  SELECT i.MenuId, i.RecipeId, r.RecipeName, i.Sunday, i.Monday, i.Tuesday, i.Wednesday, i.Thursday, i.Friday, i.Saturday
    FROM mess.MenuItem i LEFT JOIN mess.RecipeMaster r ON r.RecipeId = i.RecipeId
   WHERE Action = 'GET' AND i.MenuId = MenuId
   ORDER BY i.MenuItemId;
END //

-- Vendors of a branch with their documents: the two result sets of the vendor procedures.
CREATE OR REPLACE PROCEDURE mess.ListVendors(IN BranchId INT, IN Documents INT)
BEGIN
  SELECT v.Id, v.BranchId, b.BranchName, v.VendorName, v.OwnerName, v.MobileNo, v.ProfilePic, v.OtherContactNo, v.State,
         v.State AS StateName, v.City, v.City AS CityName, v.Address, v.GSTNo, v.PanNo, v.RegistrationNo, v.WebSite, v.MailId,
         v.OtherDetails, CAST(v.IsActive AS CHAR) AS IsActive
    FROM mess.VendorMaster v LEFT JOIN dbo.BranchMaster b ON b.BranchId = v.BranchId
   WHERE v.BranchId = BranchId ORDER BY v.Id;
  IF Documents = 1 THEN
    SELECT d.VendorId, IFNULL(d.DocId, 0) AS DocId, d.DocName, d.DocPath
      FROM mess.VendorDocument d JOIN mess.VendorMaster v ON v.Id = d.VendorId
     WHERE v.BranchId = BranchId ORDER BY d.VendorId, d.Id;
  END IF;
END //

-- Action: SAVE adds a vendor (name required, unique in the branch: Rcode 2627) with the documents
-- of List ([{DocId, DocName, DocPath}]), UPDATE changes vendor Id and replaces its documents.
-- Returns the branch's vendors and their documents.
CREATE OR REPLACE PROCEDURE mess.AddVendor(
  IN Action VARCHAR(50), IN CreatedBy INT, IN List JSON, IN Id INT, IN BranchId INT, IN VendorName VARCHAR(200), IN OwnerName VARCHAR(200),
  IN MobileNo VARCHAR(20), IN ProfilePic VARCHAR(500), IN OtherContactNo VARCHAR(20), IN State VARCHAR(100), IN City VARCHAR(100),
  IN Address VARCHAR(500), IN GSTNo VARCHAR(50), IN PanNo VARCHAR(50), IN RegistrationNo VARCHAR(50), IN WebSite VARCHAR(200),
  IN MailId VARCHAR(200), IN OtherDetails VARCHAR(1000), IN IsActive INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vId INT DEFAULT Id;
  IF Action = 'UPDATE' AND NOT EXISTS (SELECT 1 FROM mess.VendorMaster v WHERE v.Id = Id AND v.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Vendor not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(VendorName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Vendor name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM mess.VendorMaster v WHERE v.BranchId = BranchId AND v.VendorName = VendorName
           AND v.Id <> IFNULL(Id, 0)) THEN
    SET Rcode = 2627, Rmessage = 'Vendor already exists';
  ELSEIF Action IN ('SAVE', 'UPDATE') THEN
    IF Action = 'SAVE' THEN
      INSERT INTO mess.VendorMaster (BranchId, VendorName, OwnerName, MobileNo, ProfilePic, OtherContactNo, State, City, Address, GSTNo,
             PanNo, RegistrationNo, WebSite, MailId, OtherDetails, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, VendorName, OwnerName, MobileNo, ProfilePic, OtherContactNo, State, City, Address, GSTNo, PanNo, RegistrationNo,
             WebSite, MailId, OtherDetails, IFNULL(IsActive, 1), CreatedBy, IpAddress);
      SET vId = LAST_INSERT_ID();
    ELSE
      UPDATE mess.VendorMaster v SET v.VendorName = VendorName, v.OwnerName = OwnerName, v.MobileNo = MobileNo, v.ProfilePic = ProfilePic,
             v.OtherContactNo = OtherContactNo, v.State = State, v.City = City, v.Address = Address, v.GSTNo = GSTNo, v.PanNo = PanNo,
             v.RegistrationNo = RegistrationNo, v.WebSite = WebSite, v.MailId = MailId, v.OtherDetails = OtherDetails,
             v.IsActive = IFNULL(IsActive, v.IsActive), v.IpAddress = IpAddress
       WHERE v.Id = vId;
      DELETE FROM mess.VendorDocument WHERE mess.VendorDocument.VendorId = vId;
    END IF;
    INSERT INTO mess.VendorDocument (VendorId, DocId, DocName, DocPath)
    SELECT vId, t.DocId, t.DocName, t.DocPath
      FROM JSON_TABLE(IFNULL(List, '[]'), '$[*]' COLUMNS (DocId INT PATH '$.DocId', DocName VARCHAR(200) PATH '$.DocName', DocPath VARCHAR(500) PATH '$.DocPath')) t;
    SET Rcode = 1, Rmessage = IF(Action = 'SAVE', 'Vendor saved successfully', 'Vendor updated successfully');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL mess.ListVendors(BranchId, 1);
END //

-- Action: SAVE adds a vendor (name required, unique in the branch), UPDATE changes vendor Id,
-- CHANGESTATUS sets its IsActive, GET lists. Each returns the branch's vendors and their documents.
CREATE OR REPLACE PROCEDURE mess.AddUpdateGetVendorMaster(
  IN Action VARCHAR(50), IN CreatedBy INT, IN Id INT, IN BranchId INT, IN VendorName VARCHAR(200), IN OwnerName VARCHAR(200),
  IN MobileNo VARCHAR(20), IN ProfilePic VARCHAR(500), IN OtherContactNo VARCHAR(20), IN State VARCHAR(100), IN City VARCHAR(100),
  IN Address VARCHAR(500), IN GSTNo VARCHAR(50), IN PanNo VARCHAR(50), IN RegistrationNo VARCHAR(50), IN WebSite VARCHAR(200),
  IN MailId VARCHAR(200), IN OtherDetails VARCHAR(1000), IN IsActive INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action IN ('UPDATE', 'CHANGESTATUS') AND NOT EXISTS (SELECT 1 FROM mess.VendorMaster v WHERE v.Id = Id AND v.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Vendor not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(VendorName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Vendor name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM mess.VendorMaster v WHERE v.BranchId = BranchId AND v.VendorName = VendorName
           AND v.Id <> IFNULL(Id, 0)) THEN
    SET Rcode = 0, Rmessage = 'Vendor already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO mess.VendorMaster (BranchId, VendorName, OwnerName, MobileNo, ProfilePic, OtherContactNo, State, City, Address, GSTNo,
           PanNo, RegistrationNo, WebSite, MailId, OtherDetails, IsActive, CreatedBy, IpAddress)
    VALUES (BranchId, VendorName, OwnerName, MobileNo, ProfilePic, OtherContactNo, State, City, Address, GSTNo, PanNo, RegistrationNo,
           WebSite, MailId, OtherDetails, IFNULL(IsActive, 1), CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Vendor saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE mess.VendorMaster v SET v.VendorName = VendorName, v.OwnerName = OwnerName, v.MobileNo = MobileNo,
           v.ProfilePic = IFNULL(ProfilePic, v.ProfilePic), v.OtherContactNo = OtherContactNo, v.State = State, v.City = City,
           v.Address = Address, v.GSTNo = GSTNo, v.PanNo = PanNo, v.RegistrationNo = RegistrationNo, v.WebSite = WebSite,
           v.MailId = MailId, v.OtherDetails = OtherDetails, v.IsActive = IFNULL(IsActive, v.IsActive), v.IpAddress = IpAddress
     WHERE v.Id = Id;
    SET Rcode = 1, Rmessage = 'Vendor updated successfully';
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.VendorMaster v SET v.IsActive = IsActive WHERE v.Id = Id;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL mess.ListVendors(BranchId, 1);
END //

-- The same actions as mess.AddUpdateGetVendorMaster, returning the vendors only.
CREATE OR REPLACE PROCEDURE mess.AddUpdateGetSaveVendorMaster(
  IN Action VARCHAR(50), IN CreatedBy INT, IN Id INT, IN BranchId INT, IN VendorName VARCHAR(200), IN OwnerName VARCHAR(200),
  IN MobileNo VARCHAR(20), IN OtherContactNo VARCHAR(20), IN State VARCHAR(100), IN City VARCHAR(100),
  IN Address VARCHAR(500), IN GSTNo VARCHAR(50), IN PanNo VARCHAR(50), IN RegistrationNo VARCHAR(50), IN WebSite VARCHAR(200),
  IN MailId VARCHAR(200), IN OtherDetails VARCHAR(1000), IN IsActive INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action IN ('UPDATE', 'CHANGESTATUS') AND NOT EXISTS (SELECT 1 FROM mess.VendorMaster v WHERE v.Id = Id AND v.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Vendor not found';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND IFNULL(TRIM(VendorName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Vendor name is required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM mess.VendorMaster v WHERE v.BranchId = BranchId AND v.VendorName = VendorName
           AND v.Id <> IFNULL(Id, 0)) THEN
    SET Rcode = 0, Rmessage = 'Vendor already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO mess.VendorMaster (BranchId, VendorName, OwnerName, MobileNo, OtherContactNo, State, City, Address, GSTNo,
           PanNo, RegistrationNo, WebSite, MailId, OtherDetails, IsActive, CreatedBy, IpAddress)
    VALUES (BranchId, VendorName, OwnerName, MobileNo, OtherContactNo, State, City, Address, GSTNo, PanNo, RegistrationNo,
           WebSite, MailId, OtherDetails, IFNULL(IsActive, 1), CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Vendor saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE mess.VendorMaster v SET v.VendorName = VendorName, v.OwnerName = OwnerName, v.MobileNo = MobileNo,
           v.OtherContactNo = OtherContactNo, v.State = State, v.City = City, v.Address = Address, v.GSTNo = GSTNo, v.PanNo = PanNo,
           v.RegistrationNo = RegistrationNo, v.WebSite = WebSite, v.MailId = MailId, v.OtherDetails = OtherDetails,
           v.IsActive = IFNULL(IsActive, v.IsActive), v.IpAddress = IpAddress
     WHERE v.Id = Id;
    SET Rcode = 1, Rmessage = 'Vendor updated successfully';
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.VendorMaster v SET v.IsActive = IsActive WHERE v.Id = Id;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL mess.ListVendors(BranchId, 0);
END //

-- Action: SAVE places an order with VendorId (a vendor of BranchId) for the items of ItemList
-- ([{ItemId, UnitId, PurchasePrice, Quantity, TotalAmount}], at least one), ORDERSTATUS sets
-- OrderNo's OrderCompleteStatus (1 = received now), GET lists. Each returns the branch's orders
-- with their vendor (Table 0) and their items (Table 1).
CREATE OR REPLACE PROCEDURE mess.AddUpdateGetOrderMaster(
  IN IsActive INT, IN VendorId INT, IN TotalAmount DOUBLE, IN EstimateRecieveDate VARCHAR(30), IN OrderCompleteStatus INT,
  IN ItemList JSON, IN OrderNo INT, IN Action VARCHAR(50), IN CreatedBy INT, IN BranchId INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vOrderNo INT;
  IF Action = 'SAVE' AND NOT EXISTS (SELECT 1 FROM mess.VendorMaster v WHERE v.Id = VendorId AND v.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Vendor not found';
  ELSEIF Action = 'SAVE' AND IFNULL(JSON_LENGTH(ItemList), 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'No items in the order';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO mess.OrderMaster (BranchId, VendorId, TotalAmount, EstimateRecieveDate, IsActive, CreatedBy, IpAddress)
    VALUES (BranchId, VendorId, IFNULL(TotalAmount, 0), EstimateRecieveDate, IFNULL(IsActive, 1), CreatedBy, IpAddress);
    SET vOrderNo = LAST_INSERT_ID();
    INSERT INTO mess.OrderItem (OrderNo, ItemId, UnitId, Price, Quantity, TotalAmount)
    SELECT vOrderNo, t.ItemId, t.UnitId, IFNULL(t.PurchasePrice, 0), IFNULL(t.Quantity, 0), IFNULL(t.TotalAmount, 0)
      FROM JSON_TABLE(ItemList, '$[*]' COLUMNS (ItemId INT PATH '$.ItemId', UnitId INT PATH '$.UnitId', PurchasePrice DOUBLE PATH '$.PurchasePrice',
           Quantity DOUBLE PATH '$.Quantity', TotalAmount DOUBLE PATH '$.TotalAmount')) t;
    SET Rcode = 1, Rmessage = 'Order saved successfully';
  ELSEIF Action = 'ORDERSTATUS' THEN
    IF EXISTS (SELECT 1 FROM mess.OrderMaster o WHERE o.OrderNo = OrderNo AND o.BranchId = BranchId) THEN
      UPDATE mess.OrderMaster o SET o.OrderCompleteStatus = IFNULL(OrderCompleteStatus, 0),
             o.OrderRecieveDate = IF(IFNULL(OrderCompleteStatus, 0) = 1, NOW(), NULL)
       WHERE o.OrderNo = OrderNo;
      SET Rcode = 1, Rmessage = 'Order status changed successfully';
    ELSE
      SET Rcode = 0, Rmessage = 'Order not found';
    END IF;
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT o.OrderNo AS Id, o.VendorId AS FirmId, v.VendorName, v.OwnerName, v.MobileNo, v.State, v.State AS StateName, v.City,
         v.City AS CityName, v.RegistrationNo, o.BranchId, b.BranchName, mess.StatusText(o.IsActive) AS IsActive, v.MailId, v.Address,
         b.AddressLine1, DATE_FORMAT(o.OrderRecieveDate, '%d-%m-%Y') AS OrderRecieveDate,
         DATE_FORMAT(o.EstimateRecieveDate, '%d-%m-%Y') AS EstimateRecieveDate, DATE_FORMAT(o.OrderDate, '%d-%m-%Y') AS OrderDate,
         o.OrderNo, o.TotalAmount, o.OrderCompleteStatus
    FROM mess.OrderMaster o
    LEFT JOIN mess.VendorMaster v ON v.Id = o.VendorId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = o.BranchId
   WHERE o.BranchId = BranchId ORDER BY o.OrderNo;
  SELECT oi.OrderNo, oi.ItemId, i.ItemName, IFNULL(oi.UnitId, 0) AS UnitId, u.UnitName, oi.Quantity, oi.Price, oi.TotalAmount
    FROM mess.OrderItem oi
    JOIN mess.OrderMaster o ON o.OrderNo = oi.OrderNo
    LEFT JOIN mess.ItemMaster i ON i.ItemId = oi.ItemId
    LEFT JOIN mess.UnitMaster u ON u.UnitId = oi.UnitId
   WHERE o.BranchId = BranchId ORDER BY oi.OrderNo, oi.Id;
END //

-- Action: SAVE records bill BillNo of VendorId (a vendor of BranchId; the bill number unique for
-- the vendor) with the items of ItemList ([{CategoryId, ItemId, PurchasePrice, Quantity, UnitId,
-- TotalAmount, Remarks}], at least one) that come into the store, GET lists. Each returns the
-- branch's bills dated FromDate..ToDate (all when no dates) (Table 0) and their items (Table 1).
CREATE OR REPLACE PROCEDURE mess.SaveGetItemPurchaseBillDetail(
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN VendorId INT, IN BillNo VARCHAR(50), IN BillImage VARCHAR(500), IN BillDate VARCHAR(30),
  IN TotalPaidAmount DOUBLE, IN Balance DOUBLE, IN PaidMode VARCHAR(50), IN Remarks VARCHAR(500), IN PaidAmount DOUBLE, IN ItemList JSON,
  IN Action VARCHAR(50), IN CreatedBy INT, IN BranchId INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vBillId INT;
  IF Action = 'SAVE' AND NOT EXISTS (SELECT 1 FROM mess.VendorMaster v WHERE v.Id = VendorId AND v.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Vendor not found';
  ELSEIF Action = 'SAVE' AND (IFNULL(TRIM(BillNo), '') = '' OR IFNULL(JSON_LENGTH(ItemList), 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'Bill number and items are required';
  ELSEIF Action = 'SAVE' AND EXISTS (SELECT 1 FROM mess.PurchaseBill p WHERE p.VendorId = VendorId AND p.BillNo = BillNo) THEN
    SET Rcode = 0, Rmessage = 'Bill already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO mess.PurchaseBill (BranchId, VendorId, BillNo, BillImage, BillDate, TotalPaidAmount, PaidAmount, Balance, PaidMode, Remarks, CreatedBy, IpAddress)
    VALUES (BranchId, VendorId, BillNo, BillImage, BillDate, IFNULL(TotalPaidAmount, 0), IFNULL(PaidAmount, 0), IFNULL(Balance, 0), PaidMode, Remarks, CreatedBy, IpAddress);
    SET vBillId = LAST_INSERT_ID();
    INSERT INTO mess.PurchaseBillItem (BillId, CategoryId, ItemId, UnitId, PurchasePrice, Quantity, TotalAmount, Remarks)
    SELECT vBillId, t.CategoryId, t.ItemId, t.UnitId, IFNULL(t.PurchasePrice, 0), IFNULL(t.Quantity, 0), IFNULL(t.TotalAmount, 0), t.Remarks
      FROM JSON_TABLE(ItemList, '$[*]' COLUMNS (CategoryId INT PATH '$.CategoryId', ItemId INT PATH '$.ItemId', PurchasePrice DOUBLE PATH '$.PurchasePrice',
           Quantity DOUBLE PATH '$.Quantity', UnitId INT PATH '$.UnitId', TotalAmount DOUBLE PATH '$.TotalAmount', Remarks VARCHAR(500) PATH '$.Remarks')) t;
    SET Rcode = 1, Rmessage = 'Bill saved successfully';
  ELSEIF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT p.Id, p.VendorId, v.VendorName, p.BillNo, p.BillImage, DATE_FORMAT(p.BillDate, '%d-%m-%Y') AS BillDate, p.TotalPaidAmount,
         p.PaidAmount, p.Balance, p.PaidMode, p.Remarks
    FROM mess.PurchaseBill p LEFT JOIN mess.VendorMaster v ON v.Id = p.VendorId
   WHERE p.BranchId = BranchId AND (FromDate IS NULL OR p.BillDate >= FromDate) AND (ToDate IS NULL OR p.BillDate <= ToDate)
   ORDER BY p.BillDate, p.Id;
  SELECT p.Id, pi.ItemId, i.ItemName, IFNULL(pi.UnitId, 0) AS UnitId, u.UnitName, pi.PurchaseItemBillId, pi.PurchasePrice, pi.Quantity,
         pi.TotalAmount, pi.Remarks
    FROM mess.PurchaseBillItem pi
    JOIN mess.PurchaseBill p ON p.Id = pi.BillId
    LEFT JOIN mess.ItemMaster i ON i.ItemId = pi.ItemId
    LEFT JOIN mess.UnitMaster u ON u.UnitId = pi.UnitId
   WHERE p.BranchId = BranchId AND (FromDate IS NULL OR p.BillDate >= FromDate) AND (ToDate IS NULL OR p.BillDate <= ToDate)
   ORDER BY p.Id, pi.PurchaseItemBillId;
END //

-- The bill items of VendorId in BranchId dated FromDate..ToDate (all when no dates). Action: GET.
CREATE OR REPLACE PROCEDURE mess.GetItemPurchaseBillReportByVendor(
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN Action VARCHAR(50), IN BranchId INT, IN VendorId INT,
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = IF(Action = 'GET', 1, 0), Rmessage = IF(Action = 'GET', 'Success', 'Unknown action');
  SELECT p.Id, p.VendorId, v.VendorName, p.BillNo, p.BillImage, DATE_FORMAT(p.BillDate, '%d-%m-%Y') AS BillDate, pi.ItemId, i.ItemName,
         IFNULL(pi.UnitId, 0) AS UnitId, u.UnitName, pi.PurchaseItemBillId, pi.PurchasePrice, pi.Quantity, pi.TotalAmount
    FROM mess.PurchaseBill p
    JOIN mess.PurchaseBillItem pi ON pi.BillId = p.Id
    LEFT JOIN mess.VendorMaster v ON v.Id = p.VendorId
    LEFT JOIN mess.ItemMaster i ON i.ItemId = pi.ItemId
    LEFT JOIN mess.UnitMaster u ON u.UnitId = pi.UnitId
   WHERE Action = 'GET' AND p.BranchId = BranchId AND p.VendorId = VendorId
     AND (FromDate IS NULL OR p.BillDate >= FromDate) AND (ToDate IS NULL OR p.BillDate <= ToDate)
   ORDER BY p.BillDate, pi.PurchaseItemBillId;
END //

-- The purchases of the items of BranchId whose name contains ItemName, latest first. Action: GET.
CREATE OR REPLACE PROCEDURE mess.GetItemPrice(IN Action VARCHAR(50), IN ItemName VARCHAR(200), IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = IF(Action = 'GET', 1, 0), Rmessage = IF(Action = 'GET', 'Success', 'Unknown action');
  SELECT p.BranchId, pi.PurchaseItemBillId, pi.ItemId, i.ItemName, IFNULL(pi.UnitId, 0) AS UnitId, u.UnitName, pi.Quantity, p.VendorId,
         v.VendorName, pi.PurchasePrice, DATE_FORMAT(p.BillDate, '%d-%m-%Y') AS PurchaseDate
    FROM mess.PurchaseBillItem pi
    JOIN mess.PurchaseBill p ON p.Id = pi.BillId
    JOIN mess.ItemMaster i ON i.ItemId = pi.ItemId
    LEFT JOIN mess.UnitMaster u ON u.UnitId = pi.UnitId
    LEFT JOIN mess.VendorMaster v ON v.Id = p.VendorId
   WHERE Action = 'GET' AND p.BranchId = BranchId AND i.ItemName LIKE CONCAT('%', IFNULL(ItemName, ''), '%')
   ORDER BY p.BillDate DESC, pi.PurchaseItemBillId DESC;
END //

-- Store stock of the items of BranchId: StockIn = bought (bill items), StockOut = issued to the
-- kitchens (less what they returned). Action: GET and GETREPORT count the moves dated
-- FromDate..ToDate (GETREPORT only items that moved), GETBYCATEGORY the items of CategoryId,
-- GETBYLIST those of the categories in CategoryIdList ('1,2'), GETBYITEM item ItemId,
-- GETCURRENTSTOCK every item; those four over all dates.
CREATE OR REPLACE PROCEDURE mess.GetStoreData(
  IN Action VARCHAR(50), IN BranchId INT, IN CategoryId INT, IN CategoryIdList VARCHAR(1000), IN ItemId INT,
  IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('GET', 'GETREPORT', 'GETBYCATEGORY', 'GETBYLIST', 'GETBYITEM', 'GETCURRENTSTOCK') THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT * FROM (
    SELECT i.BranchId, b.BranchName, 0 AS MessId, '' AS MessName, i.CategoryId, c.CategoryName, i.ItemId, i.ItemName, i.MinValue,
           i.UnitId, u.UnitName,
           (SELECT IFNULL(SUM(pi.Quantity), 0) FROM mess.PurchaseBillItem pi JOIN mess.PurchaseBill p ON p.Id = pi.BillId
             WHERE pi.ItemId = i.ItemId AND (FromDate IS NULL OR p.BillDate >= FromDate) AND (ToDate IS NULL OR p.BillDate <= ToDate)) AS StockIn,
           (SELECT IFNULL(SUM(k.StockIn), 0) FROM mess.KitchenStock k
             WHERE k.ItemId = i.ItemId AND (FromDate IS NULL OR k.IssueDate >= FromDate) AND (ToDate IS NULL OR k.IssueDate <= ToDate)) AS StockOut,
           mess.StatusText(i.IsActive) AS IsActive,
           DATE_FORMAT(GREATEST(IFNULL((SELECT MAX(p.BillDate) FROM mess.PurchaseBillItem pi JOIN mess.PurchaseBill p ON p.Id = pi.BillId WHERE pi.ItemId = i.ItemId), '1900-01-01'),
                                IFNULL((SELECT MAX(k.IssueDate) FROM mess.KitchenStock k WHERE k.ItemId = i.ItemId), '1900-01-01')), '%d-%m-%Y') AS UpdateDate
      FROM mess.ItemMaster i
      LEFT JOIN mess.CategoryMaster c ON c.CategoryId = i.CategoryId
      LEFT JOIN mess.UnitMaster u ON u.UnitId = i.UnitId
      LEFT JOIN dbo.BranchMaster b ON b.BranchId = i.BranchId
     WHERE Rcode = 1 AND i.BranchId = BranchId
       AND (Action NOT IN ('GETBYCATEGORY', 'GETBYITEM') OR i.CategoryId = CategoryId)
       AND (Action <> 'GETBYITEM' OR i.ItemId = ItemId)
       AND (Action <> 'GETBYLIST' OR FIND_IN_SET(i.CategoryId, REPLACE(IFNULL(CategoryIdList, ''), ' ', '')) > 0)) s
   WHERE Action <> 'GETREPORT' OR s.StockIn <> 0 OR s.StockOut <> 0
   ORDER BY s.ItemId;
END //

-- Action: SAVE issues the items of List ([{BranchId, MessId, CategoryId, ItemId, UnitId, StockIn,
-- StockOut}]) from the store to the kitchen on OnDate (today when empty), CONSUME records what the
-- kitchen used (StockOut), RETURN gives StockIn back to the store. Rcode 0 for an empty list or
-- a quantity that is not above 0.
CREATE OR REPLACE PROCEDURE mess.AddKitchenStock(
  IN OnDate VARCHAR(30), IN List JSON, IN Action VARCHAR(50), IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action NOT IN ('SAVE', 'CONSUME', 'RETURN') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF IFNULL(JSON_LENGTH(List), 0) = 0 OR EXISTS (SELECT 1 FROM JSON_TABLE(List, '$[*]' COLUMNS (StockIn DOUBLE PATH '$.StockIn', StockOut DOUBLE PATH '$.StockOut')) t
           WHERE IF(Action = 'CONSUME', IFNULL(t.StockOut, 0), IFNULL(t.StockIn, 0)) <= 0) THEN
    SET Rcode = 0, Rmessage = 'Quantity is required';
  ELSE
    INSERT INTO mess.KitchenStock (BranchId, MessId, CategoryId, ItemId, UnitId, StockIn, StockOut, IssueDate, EntryType, CreatedBy, IpAddress)
    SELECT t.BranchId, t.MessId, t.CategoryId, t.ItemId, t.UnitId,
           CASE Action WHEN 'SAVE' THEN t.StockIn WHEN 'RETURN' THEN -t.StockIn ELSE 0 END,
           IF(Action = 'CONSUME', t.StockOut, 0), IFNULL(OnDate, CURDATE()), Action, CreatedBy, IpAddress
      FROM JSON_TABLE(List, '$[*]' COLUMNS (BranchId INT PATH '$.BranchId', MessId INT PATH '$.MessId', CategoryId INT PATH '$.CategoryId',
           ItemId INT PATH '$.ItemId', UnitId INT PATH '$.UnitId', StockIn DOUBLE PATH '$.StockIn', StockOut DOUBLE PATH '$.StockOut')) t;
    SET Rcode = 1, Rmessage = 'Kitchen stock saved successfully';
  END IF;
END //

-- Kitchen stock of MessId in BranchId. Action: GET lists the moves per day and item dated
-- FromDate..ToDate, GETREPORT totals them per item, GETITEMS gives each item's current stock
-- (all dates), only the categories of CategoryIdList ('1,2') when given.
CREATE OR REPLACE PROCEDURE mess.GetKitchenStock(
  IN BranchId INT, IN MessId INT, IN CategoryIdList VARCHAR(1000), IN Action VARCHAR(50), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action IN ('GET', 'GETREPORT', 'GETITEMS') THEN
    SET Rcode = 1, Rmessage = 'Success';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT k.BranchId, b.BranchName, k.MessId, m.MessName, IF(Action = 'GET', DATE_FORMAT(k.IssueDate, '%d-%m-%Y'), NULL) AS IssueDate,
         k.ItemId, i.ItemName, i.UnitId, u.UnitName, i.CategoryId, c.CategoryName, SUM(k.StockIn) AS StockIn, SUM(k.StockOut) AS StockOut
    FROM mess.KitchenStock k
    JOIN mess.ItemMaster i ON i.ItemId = k.ItemId
    LEFT JOIN mess.MessMaster m ON m.MessId = k.MessId
    LEFT JOIN mess.UnitMaster u ON u.UnitId = i.UnitId
    LEFT JOIN mess.CategoryMaster c ON c.CategoryId = i.CategoryId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = k.BranchId
   WHERE Rcode = 1 AND k.BranchId = BranchId AND k.MessId = MessId
     AND (Action = 'GETITEMS' OR ((FromDate IS NULL OR k.IssueDate >= FromDate) AND (ToDate IS NULL OR k.IssueDate <= ToDate)))
     AND (Action <> 'GETITEMS' OR IFNULL(CategoryIdList, '') = '' OR FIND_IN_SET(i.CategoryId, REPLACE(CategoryIdList, ' ', '')) > 0)
   GROUP BY k.BranchId, b.BranchName, k.MessId, m.MessName, IF(Action = 'GET', k.IssueDate, NULL), k.ItemId, i.ItemName, i.UnitId,
            u.UnitName, i.CategoryId, c.CategoryName
   ORDER BY IF(Action = 'GET', k.IssueDate, NULL), k.ItemId;
END //

-- Action: SAVE puts the students of ItemList ([{StudentId}]) of BranchId into MessId (a student
-- already in a mess is left out; Rcode 0 when none is added), CHANGESTATUS sets their IsActive in
-- MessId, DELETE takes them out of MessId.
CREATE OR REPLACE PROCEDURE mess.AssignMess(
  IN IsActive INT, IN ItemList JSON, IN Action VARCHAR(50), IN CreatedBy INT, IN BranchId INT, IN MessId INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action = 'SAVE' THEN
    INSERT INTO mess.StudentMess (BranchId, MessId, StudentId, IsActive, CreatedBy, IpAddress)
    SELECT BranchId, MessId, s.StudentMasterId, IFNULL(IsActive, 1), CreatedBy, IpAddress
      FROM JSON_TABLE(ItemList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) t
      JOIN dbo.StudentMaster s ON s.StudentMasterId = t.StudentId AND s.BranchId = BranchId
     WHERE NOT EXISTS (SELECT 1 FROM mess.StudentMess sm WHERE sm.StudentId = t.StudentId);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Students assigned to the mess', 'Students are already in a mess');
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.StudentMess sm JOIN JSON_TABLE(ItemList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) t ON t.StudentId = sm.StudentId
       SET sm.IsActive = IsActive WHERE sm.MessId = MessId;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action = 'DELETE' THEN
    DELETE sm FROM mess.StudentMess sm JOIN JSON_TABLE(ItemList, '$[*]' COLUMNS (StudentId INT PATH '$.StudentId')) t ON t.StudentId = sm.StudentId
     WHERE sm.MessId = MessId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Students removed from the mess', 'Students not found in the mess');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Action: GET lists the active students of MessId in BranchId, GETDEACTIVE the inactive ones.
CREATE OR REPLACE PROCEDURE mess.GetMessStudents(IN BranchId INT, IN MessId INT, IN Action VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = IF(Action IN ('GET', 'GETDEACTIVE'), 1, 0), Rmessage = IF(Action IN ('GET', 'GETDEACTIVE'), 'Success', 'Unknown action');
  SELECT sm.StudentMessId, sm.BranchId, b.BranchName, sm.StudentId, s.StudentName, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB,
         s.GenderId AS Gender, CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' ELSE '' END AS GenderName, sm.MessId, m.MessName,
         s.MobileNo1, s.FatherName, s.MotherName, s.ClassId AS CurrentClassId, c.ClassName AS ClassMasterName, s.SectionId, sec.SectionName,
         mess.StatusText(sm.IsActive) AS IsActive, DATE_FORMAT(sm.UploadDate, '%d-%m-%Y') AS UploadDate
    FROM mess.StudentMess sm
    JOIN dbo.StudentMaster s ON s.StudentMasterId = sm.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN mess.MessMaster m ON m.MessId = sm.MessId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = sm.BranchId
   WHERE Rcode = 1 AND sm.BranchId = BranchId AND sm.MessId = MessId AND sm.IsActive = IF(Action = 'GET', 1, 0)
   ORDER BY s.StudentName;
END //

-- Action: SAVE puts the staff of ItemList ([{StaffId}]) of BranchId into MessId (one already in a
-- mess is left out; Rcode 0 when none is added), CHANGESTATUS sets their IsActive in MessId,
-- DELETE takes them out of MessId.
CREATE OR REPLACE PROCEDURE mess.AssignMessToStaff(
  IN IsActive INT, IN ItemList JSON, IN Action VARCHAR(50), IN CreatedBy INT, IN BranchId INT, IN MessId INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action = 'SAVE' THEN
    INSERT INTO mess.StaffMess (BranchId, MessId, StaffId, IsActive, CreatedBy, IpAddress)
    SELECT BranchId, MessId, s.StaffMasterId, IFNULL(IsActive, 1), CreatedBy, IpAddress
      FROM JSON_TABLE(ItemList, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t
      JOIN dbo.StaffMaster s ON s.StaffMasterId = t.StaffId AND s.BranchId = BranchId
     WHERE NOT EXISTS (SELECT 1 FROM mess.StaffMess sm WHERE sm.StaffId = t.StaffId);
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Staff assigned to the mess', 'Staff are already in a mess');
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE mess.StaffMess sm JOIN JSON_TABLE(ItemList, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = sm.StaffId
       SET sm.IsActive = IsActive WHERE sm.MessId = MessId;
    SET Rcode = 1, Rmessage = 'Status changed successfully';
  ELSEIF Action = 'DELETE' THEN
    DELETE sm FROM mess.StaffMess sm JOIN JSON_TABLE(ItemList, '$[*]' COLUMNS (StaffId INT PATH '$.StaffId')) t ON t.StaffId = sm.StaffId
     WHERE sm.MessId = MessId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(ROW_COUNT() > 0, 'Staff removed from the mess', 'Staff not found in the mess');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Action: GET lists the active staff of MessId in BranchId, GETDEACTIVE the inactive ones.
CREATE OR REPLACE PROCEDURE mess.GetMessStaffs(IN BranchId INT, IN MessId INT, IN Action VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = IF(Action IN ('GET', 'GETDEACTIVE'), 1, 0), Rmessage = IF(Action IN ('GET', 'GETDEACTIVE'), 'Success', 'Unknown action');
  SELECT sm.StaffMessId, sm.BranchId, b.BranchName, sm.StaffId, s.StaffName, DATE_FORMAT(s.DOB, '%d-%m-%Y') AS DOB,
         IFNULL(s.GenderId, 0) AS Gender, CASE s.GenderId WHEN 1 THEN 'Male' WHEN 2 THEN 'Female' ELSE '' END AS GenderName, sm.MessId, m.MessName,
         s.MobileNo1, mess.StatusText(sm.IsActive) AS IsActive, DATE_FORMAT(sm.IssueDate, '%d-%m-%Y') AS IssueDate
    FROM mess.StaffMess sm
    JOIN dbo.StaffMaster s ON s.StaffMasterId = sm.StaffId
    LEFT JOIN mess.MessMaster m ON m.MessId = sm.MessId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = sm.BranchId
   WHERE Rcode = 1 AND sm.BranchId = BranchId AND sm.MessId = MessId AND sm.IsActive = IF(Action = 'GET', 1, 0)
   ORDER BY s.StaffName;
END //

-- Meals taken in MessId of BranchId dated FromDate..ToDate. Action: GET counts, for each active
-- student of the mess, the meals (TotalMeals) and days (TotalDays); GETBYSTUDENT lists StudentId's
-- meals (date and slot).
CREATE OR REPLACE PROCEDURE mess.GetStudentWiseAttendanceCount(
  IN Action VARCHAR(50), IN BranchId INT, IN MessId INT, IN StudentId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF Action = 'GET' THEN
    SET Rcode = 1, Rmessage = 'Success';
    SELECT s.StudentMasterId AS StudentId, s.StudentName, c.ClassName, sec.SectionName, COUNT(a.Id) AS TotalMeals,
           COUNT(DISTINCT a.AttendanceDate) AS TotalDays
      FROM mess.StudentMess sm
      JOIN dbo.StudentMaster s ON s.StudentMasterId = sm.StudentId
      LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
      LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
      LEFT JOIN mess.MessAttendance a ON a.UserType = 'Student' AND a.UserId = sm.StudentId AND a.MessId = sm.MessId
           AND a.AttendanceDate BETWEEN FromDate AND ToDate
     WHERE sm.BranchId = BranchId AND sm.MessId = MessId AND sm.IsActive = 1
     GROUP BY s.StudentMasterId, s.StudentName, c.ClassName, sec.SectionName
     ORDER BY s.StudentName;
  ELSEIF Action = 'GETBYSTUDENT' THEN
    SET Rcode = 1, Rmessage = 'Success';
    SELECT a.UserId AS StudentId, DATE_FORMAT(a.AttendanceDate, '%d-%m-%Y') AS AttendanceDate, sl.MessSlotName
      FROM mess.MessAttendance a LEFT JOIN mess.MessSlot sl ON sl.MessSlotId = a.MessSlotId
     WHERE a.BranchId = BranchId AND a.MessId = MessId AND a.UserType = 'Student' AND a.UserId = StudentId
       AND a.AttendanceDate BETWEEN FromDate AND ToDate
     ORDER BY a.AttendanceDate, a.MessSlotId;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
    SELECT NULL AS StudentId LIMIT 0;
  END IF;
END //

-- For each active slot of MessId in BranchId: today's student meals (Total) and staff meals
-- (PresentStaff), and the mess's active students (TotalStudent) and staff (TotalStaff).
CREATE OR REPLACE PROCEDURE mess.MessDashboardRecord(IN BranchId INT, IN MessId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  SELECT sl.BranchId, sl.MessId,
         (SELECT COUNT(*) FROM mess.MessAttendance a WHERE a.MessSlotId = sl.MessSlotId AND a.UserType = 'Student' AND a.AttendanceDate = CURDATE()) AS Total,
         (SELECT COUNT(*) FROM mess.MessAttendance a WHERE a.MessSlotId = sl.MessSlotId AND a.UserType = 'Staff' AND a.AttendanceDate = CURDATE()) AS PresentStaff,
         sl.MessSlotName,
         (SELECT COUNT(*) FROM mess.StudentMess sm WHERE sm.MessId = sl.MessId AND sm.IsActive = 1) AS TotalStudent,
         (SELECT COUNT(*) FROM mess.StaffMess sm WHERE sm.MessId = sl.MessId AND sm.IsActive = 1) AS TotalStaff
    FROM mess.MessSlot sl
   WHERE sl.BranchId = BranchId AND sl.MessId = MessId AND sl.IsActive = 1
   ORDER BY sl.MessSlotId;
END //

-- Diet cost of MessId in BranchId dated FromDate..ToDate. Action: GET. Table 0: each item the
-- kitchen consumed (StockOut), its average purchase price and Cost; Table 1: the meals of students
-- and staff, the active guests, the days and the cost a head (consumed cost / (meals + guests));
-- Table 2: each student and staff member who ate, meals (Slot) and Cost = meals x cost a head.
CREATE OR REPLACE PROCEDURE mess.GetDietCost(
  IN Action VARCHAR(50), IN BranchId INT, IN MessId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vCost, vHead DECIMAL(14,4) DEFAULT 0;
  DECLARE vStudent, vStaff, vGuest INT DEFAULT 0;
  SET Rcode = IF(Action = 'GET', 1, 0), Rmessage = IF(Action = 'GET', 'Success', 'Unknown action');
  CREATE OR REPLACE TEMPORARY TABLE mess.tmpConsume AS
    SELECT k.ItemId AS Id, i.ItemName, u.UnitName AS Unit, SUM(k.StockOut) AS StockOut,
           IFNULL((SELECT AVG(pi.PurchasePrice) FROM mess.PurchaseBillItem pi WHERE pi.ItemId = k.ItemId), 0) AS PurchasePrice
      FROM mess.KitchenStock k
      JOIN mess.ItemMaster i ON i.ItemId = k.ItemId
      LEFT JOIN mess.UnitMaster u ON u.UnitId = i.UnitId
     WHERE Action = 'GET' AND k.BranchId = BranchId AND k.MessId = MessId AND k.EntryType = 'CONSUME'
       AND k.IssueDate BETWEEN FromDate AND ToDate
     GROUP BY k.ItemId, i.ItemName, u.UnitName;
  SELECT IFNULL(SUM(t.StockOut * t.PurchasePrice), 0) INTO vCost FROM mess.tmpConsume t;
  SELECT IFNULL(SUM(a.UserType = 'Student'), 0), IFNULL(SUM(a.UserType = 'Staff'), 0) INTO vStudent, vStaff
    FROM mess.MessAttendance a
   WHERE Action = 'GET' AND a.BranchId = BranchId AND a.MessId = MessId AND a.AttendanceDate BETWEEN FromDate AND ToDate;
  SELECT COUNT(*) INTO vGuest FROM mess.GuestMaster g
   WHERE Action = 'GET' AND g.BranchId = BranchId AND g.MessId = MessId AND g.IsActive = 1
     AND IFNULL(g.FromDate, DATE(g.UploadDate)) BETWEEN FromDate AND ToDate;
  IF vStudent + vStaff + vGuest > 0 THEN
    SET vHead = vCost / (vStudent + vStaff + vGuest);
  END IF;
  SELECT t.Id, t.ItemName, t.Unit, t.StockOut, t.PurchasePrice, t.StockOut * t.PurchasePrice AS Cost FROM mess.tmpConsume t ORDER BY t.Id;
  SELECT vStudent AS Student, vStaff AS Staff, vGuest AS Guest, IFNULL(DATEDIFF(ToDate, FromDate) + 1, 0) AS TotalDays, ROUND(vHead, 2) AS Cost
    FROM DUAL WHERE Action = 'GET';
  SELECT a.UserType, a.UserId AS Id, IF(a.UserType = 'Student', s.StudentName, st.StaffName) AS UserName,
         IF(a.UserType = 'Student', s.FatherName, NULL) AS FatherName, COUNT(*) AS Slot, ROUND(COUNT(*) * vHead, 2) AS Cost
    FROM mess.MessAttendance a
    LEFT JOIN dbo.StudentMaster s ON a.UserType = 'Student' AND s.StudentMasterId = a.UserId
    LEFT JOIN dbo.StaffMaster st ON a.UserType = 'Staff' AND st.StaffMasterId = a.UserId
   WHERE Action = 'GET' AND a.BranchId = BranchId AND a.MessId = MessId AND a.AttendanceDate BETWEEN FromDate AND ToDate
   GROUP BY a.UserType, a.UserId, s.StudentName, st.StaffName, s.FatherName
   ORDER BY a.UserType DESC, UserName;
  DROP TEMPORARY TABLE mess.tmpConsume;
END //
DELIMITER ;
