-- StockInventory: inventory masters (common values, items, item brands and prices, item groups,
-- firms), purchase orders and their history, purchase bills (stock in), sale bills (stock out)
-- with their reports, wallets, and the asset register (categories, types, sub-types, names,
-- purchases, staff assignments).

-- What the stock screens show of a branch, a student and a staff member.
ALTER TABLE dbo.BranchMaster
  ADD COLUMN IF NOT EXISTS BranchAddress VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS AddressLine VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS BranchPhoneNo VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS BranchLogo VARCHAR(500) NULL;

ALTER TABLE dbo.StudentMaster
  ADD COLUMN IF NOT EXISTS AdmissionNumber VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS RollNo VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS FatherName VARCHAR(200) NULL,
  ADD COLUMN IF NOT EXISTS MobileNo1 VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS ImagePath VARCHAR(500) NULL,
  ADD COLUMN IF NOT EXISTS FeeGroupId INT NULL,
  ADD COLUMN IF NOT EXISTS HostelId INT NULL,
  ADD COLUMN IF NOT EXISTS HouseName VARCHAR(100) NULL;

ALTER TABLE dbo.StaffMaster
  ADD COLUMN IF NOT EXISTS MobileNo1 VARCHAR(20) NULL,
  ADD COLUMN IF NOT EXISTS StaffType VARCHAR(50) NULL,
  ADD COLUMN IF NOT EXISTS ImagePath VARCHAR(500) NULL;

-- Values of the inventory's common lists (CommonMasterCode: CATEGORY, BRAND, COLOR, SIZE,
-- WEIGHT, ...); BranchId 0 is a value every branch sees. Items and item brands point at them.
CREATE TABLE IF NOT EXISTS stockinventory.InventoryCommonMaster (
  CommonMasterValueId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL DEFAULT 0,
  CommonMasterCode VARCHAR(50) NOT NULL,
  CommonMasterValueName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS stockinventory.ItemMaster (
  ItemMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  CategoryId INT NOT NULL DEFAULT 0,
  ItemName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- One sellable variant of an item: brand, weight, colour, size and its sale price.
CREATE TABLE IF NOT EXISTS stockinventory.ItemBrandMaster (
  ItemBrandMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  ItemMasterId INT NOT NULL,
  CategoryId INT NOT NULL DEFAULT 0,
  BrandId INT NOT NULL DEFAULT 0,
  WeightId INT NOT NULL DEFAULT 0,
  ColorId INT NOT NULL DEFAULT 0,
  SizeId INT NOT NULL DEFAULT 0,
  Price DECIMAL(12,2) NOT NULL DEFAULT 0,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- A set of item variants sold together (a uniform kit, a book set).
CREATE TABLE IF NOT EXISTS stockinventory.ItemGroupMaster (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  GroupName VARCHAR(200) NOT NULL,
  TotalItem INT NOT NULL DEFAULT 0,
  TotalAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  Discount DECIMAL(12,2) NOT NULL DEFAULT 0,
  Remarks VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS stockinventory.ItemGroupItem (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ItemGroupId INT NOT NULL,
  ItemBrandId INT NOT NULL,
  Quantity INT NOT NULL DEFAULT 0,
  SalePrice DECIMAL(12,2) NOT NULL DEFAULT 0,
  TotalAmount DECIMAL(12,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS stockinventory.FirmMaster (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  FirmName VARCHAR(200) NOT NULL,
  OwnerName VARCHAR(200) NULL,
  MobileNo VARCHAR(20) NULL,
  OtherContactNo VARCHAR(20) NULL,
  State VARCHAR(100) NULL,
  City VARCHAR(100) NULL,
  Address VARCHAR(500) NULL,
  GSTNo VARCHAR(50) NULL,
  PanNo VARCHAR(50) NULL,
  RegistrationNo VARCHAR(100) NULL,
  WebSite VARCHAR(200) NULL,
  MailId VARCHAR(200) NULL,
  OtherDetails VARCHAR(1000) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS stockinventory.PurchaseOrder (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  FirmId INT NOT NULL,
  OrderDate DATE NULL,
  OrderRecieveDate DATE NULL,
  TotalItem INT NOT NULL DEFAULT 0,
  TotalAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  Remarks VARCHAR(1000) NULL,
  OrderStatus VARCHAR(20) NOT NULL DEFAULT 'Pending',
  OrderCompleteStatus VARCHAR(20) NOT NULL DEFAULT 'Incomplete',
  CancelRegion VARCHAR(500) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS stockinventory.PurchaseOrderItem (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  PurchaseOrderId INT NOT NULL,
  ItemBrandId INT NOT NULL,
  Quantity INT NOT NULL DEFAULT 0,
  Price DECIMAL(12,2) NOT NULL DEFAULT 0,
  TotalAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  OrderItemStatus VARCHAR(20) NOT NULL DEFAULT 'Pending'
);

CREATE TABLE IF NOT EXISTS stockinventory.PurchaseOrderHistory (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  PurchaseOrderId INT NOT NULL,
  OrderNo INT NOT NULL,
  Remarks VARCHAR(1000) NULL,
  Createdate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

-- A purchase bill from a firm (stock in) and its item lines: noofSet full sets of PieceInSet
-- pieces plus OpenSet loose pieces.
CREATE TABLE IF NOT EXISTS stockinventory.PurchaseItemBill (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  FirmId INT NOT NULL,
  BillNo VARCHAR(50) NULL,
  BillImage VARCHAR(500) NULL,
  BillDate DATE NULL,
  TotalPaidAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  PaidAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  Balance DECIMAL(12,2) NOT NULL DEFAULT 0,
  PaidMode VARCHAR(50) NULL,
  Remarks VARCHAR(1000) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS stockinventory.PurchaseItemBillDetail (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  PurchageItemBillId INT NOT NULL,
  ItemBrandMasterId INT NOT NULL,
  PurchasePrice INT NOT NULL DEFAULT 0,
  noofSet INT NOT NULL DEFAULT 0,
  OpenSet INT NOT NULL DEFAULT 0,
  PieceInSet INT NOT NULL DEFAULT 0,
  Price DECIMAL(12,2) NOT NULL DEFAULT 0,
  TotalAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  Remarks VARCHAR(500) NULL
);

-- A sale bill to a student or staff member (stock out). Balance is what is still owed after
-- this bill (it carries PreviousBalance); a person's balance is that of their latest bill.
CREATE TABLE IF NOT EXISTS stockinventory.ItemSaleMaster (
  ItemSaleMasterId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  BillNo INT NOT NULL,
  BillDate DATE NOT NULL,
  StudentId INT NULL,
  StaffId INT NULL,
  TotalItem INT NOT NULL DEFAULT 0,
  TotalAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  Discount DECIMAL(12,2) NOT NULL DEFAULT 0,
  TotalPaidAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  RecievedAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  Balance DECIMAL(12,2) NOT NULL DEFAULT 0,
  PreviousBalance DECIMAL(12,2) NOT NULL DEFAULT 0,
  PaymentMode VARCHAR(50) NULL,
  walletId INT NULL,
  BankName VARCHAR(200) NULL,
  TransactionNo VARCHAR(100) NULL,
  Remarks VARCHAR(1000) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS stockinventory.ItemSaleDetail (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  ItemSaleMasterId INT NOT NULL,
  GroupId INT NOT NULL DEFAULT 0,
  ItemBrandId INT NOT NULL DEFAULT 0,
  ItemName VARCHAR(200) NULL,
  Quantity INT NOT NULL DEFAULT 0,
  SalePrice DECIMAL(12,2) NOT NULL DEFAULT 0,
  TotalAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  BillDate DATE NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

-- Prepaid wallets: a wallet number is created for a branch, then assigned to one student or
-- staff member; its balance is its credits less its debits.
CREATE TABLE IF NOT EXISTS stockinventory.WalletMaster (
  walletId INT AUTO_INCREMENT PRIMARY KEY,
  BranchId INT NOT NULL,
  walletNo VARCHAR(50) NOT NULL,
  Password VARCHAR(20) NULL,
  IsLocked TINYINT NOT NULL DEFAULT 0,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS stockinventory.WalletUser (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  walletId INT NOT NULL,
  AccountType VARCHAR(20) NOT NULL,
  StudentId INT NULL,
  StaffId INT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreateOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS stockinventory.WalletTransaction (
  TransactionId INT AUTO_INCREMENT PRIMARY KEY,
  walletId INT NOT NULL,
  TransactionType VARCHAR(10) NOT NULL,
  CreditType VARCHAR(50) NULL,
  DebitType VARCHAR(50) NULL,
  Amount DECIMAL(12,2) NOT NULL,
  Remarks VARCHAR(500) NULL,
  ItemSaleMasterId INT NULL,
  TransactionDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CreatedBy INT NULL,
  IpAddress VARCHAR(50) NULL
);

-- Asset register (SchoolId is the branch).
CREATE TABLE IF NOT EXISTS dbo.AssetCategory (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL,
  CategoryName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS dbo.AssetType (
  AssetTypeId INT AUTO_INCREMENT PRIMARY KEY,
  SchoolId INT NOT NULL,
  CategoryId INT NOT NULL,
  AssetTypeName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.AssetSubType (
  AssetSubTypeId INT AUTO_INCREMENT PRIMARY KEY,
  AssetTypeId INT NOT NULL,
  AssetSubTypeName VARCHAR(200) NOT NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS dbo.AssetName (
  AssetNameId INT AUTO_INCREMENT PRIMARY KEY,
  AssetSubTypeId INT NOT NULL,
  AssetName VARCHAR(200) NOT NULL,
  Price DECIMAL(12,2) NOT NULL DEFAULT 0,
  Brand VARCHAR(100) NULL,
  Size VARCHAR(50) NULL,
  Weight VARCHAR(50) NULL,
  Color VARCHAR(50) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- A purchase of AssetQuantity pieces of one asset name.
CREATE TABLE IF NOT EXISTS dbo.AssetMaster (
  AssetId INT AUTO_INCREMENT PRIMARY KEY,
  AssetNameId INT NOT NULL,
  AssetBill VARCHAR(500) NULL,
  AssetQuantity INT NOT NULL DEFAULT 0,
  AssetAddedDate DATE NULL,
  MfgDate DATE NULL,
  ExpiryDate DATE NULL,
  AssetAmountUnit DECIMAL(12,2) NOT NULL DEFAULT 0,
  GST DECIMAL(12,2) NOT NULL DEFAULT 0,
  TotalAmount DECIMAL(12,2) NOT NULL DEFAULT 0,
  Description VARCHAR(1000) NULL,
  IsActive TINYINT NOT NULL DEFAULT 1,
  CreatedBy INT NULL,
  CreatedOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UpdatedBy INT NULL,
  UpdatedOn DATETIME NULL,
  IpAddress VARCHAR(50) NULL
);

-- Pieces of an asset handed to a staff member; AssetStatus is Assigned until they are returned.
CREATE TABLE IF NOT EXISTS dbo.AssignAsset (
  AssignAssetId INT AUTO_INCREMENT PRIMARY KEY,
  AssetNameId INT NOT NULL,
  StaffId INT NOT NULL,
  AssetQuantity INT NOT NULL,
  Description VARCHAR(1000) NULL,
  AssetStatus VARCHAR(20) NOT NULL DEFAULT 'Assigned',
  AssignOn DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  AssignBy INT NULL,
  UnAssignOn DATETIME NULL,
  UnAssignBy INT NULL,
  IpAddress VARCHAR(50) NULL
);

-- The name of a common-list value (brand, colour, size, weight, category).
CREATE OR REPLACE FUNCTION stockinventory.CommonName(ValueId INT) RETURNS VARCHAR(200)
  RETURN (SELECT c.CommonMasterValueName FROM stockinventory.InventoryCommonMaster c WHERE c.CommonMasterValueId = ValueId);

-- A date sent as dd-MM-yyyy or yyyy-MM-dd; NULL for empty text.
CREATE OR REPLACE FUNCTION stockinventory.ToDate(Value VARCHAR(30)) RETURNS DATE
  RETURN CASE WHEN IFNULL(Value, '') = '' THEN NULL
              WHEN Value REGEXP '^[0-9]{4}-' THEN STR_TO_DATE(LEFT(Value, 10), '%Y-%m-%d')
              ELSE STR_TO_DATE(LEFT(Value, 10), '%d-%m-%Y') END;

-- What a wallet holds: its credits less its debits.
CREATE OR REPLACE FUNCTION stockinventory.WalletBalance(WalletId INT) RETURNS DECIMAL(12,2)
  RETURN (SELECT IFNULL(SUM(IF(t.TransactionType = 'Credit', t.Amount, -t.Amount)), 0)
            FROM stockinventory.WalletTransaction t WHERE t.walletId = WalletId);

-- What a student (or, with StudentId NULL, a staff member) still owes: the balance of their
-- latest active sale bill.
CREATE OR REPLACE FUNCTION stockinventory.PersonBalance(StudentId INT, StaffId INT) RETURNS DECIMAL(12,2)
  RETURN IFNULL((SELECT m.Balance FROM stockinventory.ItemSaleMaster m
                  WHERE m.IsActive = 1
                    AND ((IFNULL(StudentId, 0) > 0 AND m.StudentId = StudentId)
                      OR (IFNULL(StudentId, 0) = 0 AND IFNULL(StaffId, 0) > 0 AND m.StaffId = StaffId))
                  ORDER BY m.BillDate DESC, m.ItemSaleMasterId DESC LIMIT 1), 0);

DELIMITER //
-- ===================================================================== masters
-- The values of one common list (CommonMasterCode) that BranchId sees.
CREATE OR REPLACE PROCEDURE dbo.SP_GETInventoryCommonDataList(
  IN BranchId INT, IN CommonMasterCode VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.CommonMasterValueId AS CommonMasterValueCode, c.CommonMasterValueName
    FROM stockinventory.InventoryCommonMaster c
   WHERE c.CommonMasterCode = CommonMasterCode AND c.BranchId IN (0, IFNULL(BranchId, 0)) AND c.IsActive = 1
   ORDER BY c.CommonMasterValueName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action: SAVE adds an item (a name already in the branch's category is refused), UPDATE
-- changes ItemMasterId, CHANGESTATUS sets its IsActive, GET lists the branch's items,
-- ACTIVEITEM the active items of CategoryId (all categories when 0).
CREATE OR REPLACE PROCEDURE stockinventory.AddUpdateGetItemMaster(
  IN Action VARCHAR(20), IN CreatedBy INT, IN ItemMasterId INT, IN BranchId INT, IN CategoryId INT,
  IN ItemName VARCHAR(200), IN IsActive TINYINT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vBranchId INT DEFAULT BranchId;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(ItemName), '') = '' OR IFNULL(BranchId, 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'Item name and branch are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM stockinventory.ItemMaster i
          WHERE i.BranchId = BranchId AND i.CategoryId = IFNULL(CategoryId, 0) AND i.ItemName = TRIM(ItemName)
            AND i.ItemMasterId <> IFNULL(ItemMasterId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Item already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO stockinventory.ItemMaster (BranchId, CategoryId, ItemName, IsActive, CreatedBy, IpAddress)
    VALUES (BranchId, IFNULL(CategoryId, 0), TRIM(ItemName), IFNULL(IsActive, 1), CreatedBy, IpAddress);
    SET Rmessage = 'Item saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE stockinventory.ItemMaster i
       SET i.CategoryId = IFNULL(CategoryId, 0), i.ItemName = TRIM(ItemName), i.IsActive = IFNULL(IsActive, i.IsActive),
           i.UpdatedBy = CreatedBy, i.UpdatedOn = NOW(), i.IpAddress = IpAddress
     WHERE i.ItemMasterId = ItemMasterId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Item updated successfully', 'Item not found');
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE stockinventory.ItemMaster i
       SET i.IsActive = IFNULL(IsActive, 0), i.UpdatedBy = CreatedBy, i.UpdatedOn = NOW(), i.IpAddress = IpAddress
     WHERE i.ItemMasterId = ItemMasterId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Status changed successfully', 'Item not found');
    SET vBranchId = IFNULL((SELECT i.BranchId FROM stockinventory.ItemMaster i WHERE i.ItemMasterId = ItemMasterId), vBranchId);
  ELSEIF Action NOT IN ('GET', 'ACTIVEITEM') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT i.ItemMasterId, i.BranchId, b.BranchName, i.CategoryId, stockinventory.CommonName(i.CategoryId) AS CategoryName,
         i.ItemName, i.IsActive, CONCAT('ITM', LPAD(i.ItemMasterId, 5, '0')) AS ItemCode
    FROM stockinventory.ItemMaster i
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = i.BranchId
   WHERE i.BranchId = vBranchId
     AND (Action <> 'ACTIVEITEM' OR (i.IsActive = 1 AND (IFNULL(CategoryId, 0) = 0 OR i.CategoryId = CategoryId)))
   ORDER BY i.ItemName;
END //

-- Adds an item outside any category (CategoryId 0) unless the branch has one of that name.
CREATE OR REPLACE PROCEDURE stockinventory.AddItemMasterForOthers(
  IN BranchId INT, IN ItemName VARCHAR(200), IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  IF IFNULL(TRIM(ItemName), '') = '' THEN
    SET Rcode = 0, Rmessage = 'Item name is required';
  ELSEIF EXISTS (SELECT 1 FROM stockinventory.ItemMaster i WHERE i.BranchId = BranchId AND i.ItemName = TRIM(ItemName)) THEN
    SET Rcode = 0, Rmessage = 'Item already exists';
  ELSE
    INSERT INTO stockinventory.ItemMaster (BranchId, CategoryId, ItemName, CreatedBy, IpAddress)
    VALUES (BranchId, 0, TRIM(ItemName), CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Item saved successfully';
  END IF;
  SELECT i.ItemMasterId, i.BranchId, i.ItemName FROM stockinventory.ItemMaster i
   WHERE i.BranchId = BranchId AND i.ItemName = TRIM(ItemName);
END //

-- The sale lines of one item (ItemId = ItemMasterId) in the branch's active bills.
CREATE OR REPLACE PROCEDURE dbo.ItemDetailsReport(
  IN BranchId INT, IN ItemId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT d.Id, m.BranchId, m.BillNo, DATE_FORMAT(m.BillDate, '%d-%m-%Y') AS BillDate, IFNULL(m.StudentId, 0) AS StudentId,
         IFNULL(s.StudentName, st.StaffName) AS StudentName, s.FatherName, d.Quantity, m.Balance
    FROM stockinventory.ItemSaleDetail d
    JOIN stockinventory.ItemSaleMaster m ON m.ItemSaleMasterId = d.ItemSaleMasterId AND m.IsActive = 1
    JOIN stockinventory.ItemBrandMaster ib ON ib.ItemBrandMasterId = d.ItemBrandId
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = m.StaffId
   WHERE m.BranchId = BranchId AND ib.ItemMasterId = ItemId AND d.IsActive = 1
   ORDER BY m.BillNo, d.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action: SAVE adds a variant (brand, weight, colour, size, price) of ItemMasterId (the same
-- variant twice is refused), UPDATE changes ItemBrandMasterId, CHANGESTATUS sets its IsActive,
-- GET lists the branch's variants of CategoryId (all when 0), FORPURCHASEORDER the active
-- variants of the categories in CategoryIdList (comma list, all when empty),
-- FORPURCHASEORDERWITHCODE the same with the item code in the name.
CREATE OR REPLACE PROCEDURE stockinventory.AddUpdateGetItemBrandandPriceMaster(
  IN Action VARCHAR(30), IN CreatedBy INT, IN SizeId INT, IN ColorId INT, IN Price DECIMAL(12,2),
  IN WeightId INT, IN ItemMasterId INT, IN BrandId INT, IN BranchId INT, IN CategoryId INT,
  IN CategoryIdList VARCHAR(1000), IN ItemBrandMasterId INT, IN IsActive TINYINT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vCategoryId INT DEFAULT IFNULL(CategoryId, 0);
  DECLARE vBranchId INT DEFAULT BranchId;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') THEN
    IF vCategoryId = 0 THEN
      SET vCategoryId = IFNULL((SELECT i.CategoryId FROM stockinventory.ItemMaster i WHERE i.ItemMasterId = ItemMasterId), 0);
    END IF;
    IF NOT EXISTS (SELECT 1 FROM stockinventory.ItemMaster i WHERE i.ItemMasterId = ItemMasterId) THEN
      SET Rcode = 0, Rmessage = 'Item not found';
    ELSEIF EXISTS (SELECT 1 FROM stockinventory.ItemBrandMaster ib
                    WHERE ib.BranchId = BranchId AND ib.ItemMasterId = ItemMasterId AND ib.BrandId = IFNULL(BrandId, 0)
                      AND ib.WeightId = IFNULL(WeightId, 0) AND ib.ColorId = IFNULL(ColorId, 0) AND ib.SizeId = IFNULL(SizeId, 0)
                      AND ib.ItemBrandMasterId <> IFNULL(ItemBrandMasterId, 0)) THEN
      SET Rcode = 0, Rmessage = 'Item with this brand, weight, colour and size already exists';
    ELSEIF Action = 'SAVE' THEN
      INSERT INTO stockinventory.ItemBrandMaster (BranchId, ItemMasterId, CategoryId, BrandId, WeightId, ColorId, SizeId, Price, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, ItemMasterId, vCategoryId, IFNULL(BrandId, 0), IFNULL(WeightId, 0), IFNULL(ColorId, 0), IFNULL(SizeId, 0),
              IFNULL(Price, 0), IFNULL(IsActive, 1), CreatedBy, IpAddress);
      SET Rmessage = 'Item price saved successfully';
    ELSE
      UPDATE stockinventory.ItemBrandMaster ib
         SET ib.ItemMasterId = ItemMasterId, ib.CategoryId = vCategoryId, ib.BrandId = IFNULL(BrandId, 0), ib.WeightId = IFNULL(WeightId, 0),
             ib.ColorId = IFNULL(ColorId, 0), ib.SizeId = IFNULL(SizeId, 0), ib.Price = IFNULL(Price, 0), ib.IsActive = IFNULL(IsActive, ib.IsActive),
             ib.UpdatedBy = CreatedBy, ib.UpdatedOn = NOW(), ib.IpAddress = IpAddress
       WHERE ib.ItemBrandMasterId = ItemBrandMasterId;
      SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Item price updated successfully', 'Item price not found');
    END IF;
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE stockinventory.ItemBrandMaster ib
       SET ib.IsActive = IFNULL(IsActive, 0), ib.UpdatedBy = CreatedBy, ib.UpdatedOn = NOW(), ib.IpAddress = IpAddress
     WHERE ib.ItemBrandMasterId = ItemBrandMasterId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Status changed successfully', 'Item price not found');
    SET vBranchId = IFNULL((SELECT ib.BranchId FROM stockinventory.ItemBrandMaster ib WHERE ib.ItemBrandMasterId = ItemBrandMasterId), vBranchId);
  ELSEIF Action NOT IN ('GET', 'FORPURCHASEORDER', 'FORPURCHASEORDERWITHCODE') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT ib.ItemBrandMasterId, ib.BrandId, stockinventory.CommonName(ib.BrandId) AS BrandName,
         ib.WeightId, stockinventory.CommonName(ib.WeightId) AS WeightName,
         ib.ColorId, stockinventory.CommonName(ib.ColorId) AS ColorName,
         ib.SizeId, stockinventory.CommonName(ib.SizeId) AS SIzeName,
         ib.ItemMasterId,
         IF(Action = 'FORPURCHASEORDERWITHCODE', CONCAT(i.ItemName, ' (ITM', LPAD(i.ItemMasterId, 5, '0'), ')'), i.ItemName) AS ItemName,
         ib.CategoryId, stockinventory.CommonName(ib.CategoryId) AS CategoryName,
         ib.BranchId, b.BranchName, ib.Price, ib.IsActive
    FROM stockinventory.ItemBrandMaster ib
    JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = ib.BranchId
   WHERE ib.BranchId = vBranchId
     AND (CASE WHEN Action IN ('FORPURCHASEORDER', 'FORPURCHASEORDERWITHCODE')
               THEN ib.IsActive = 1 AND (IFNULL(CategoryIdList, '') = '' OR FIND_IN_SET(ib.CategoryId, REPLACE(CategoryIdList, ' ', '')) > 0)
               ELSE vCategoryId = 0 OR ib.CategoryId = vCategoryId OR Action = 'CHANGESTATUS' END)
   ORDER BY i.ItemName, ib.ItemBrandMasterId;
END //

-- Action: SAVE adds a group of item variants (ItemList: [{ItemBrandId, Quantity, SalePrice,
-- TotalAmount}]; a group name already in the branch is refused), GET lists the branch's
-- groups, GETBYGROUPIDLIST the groups in GroupIdList (comma list). Second result: their items.
CREATE OR REPLACE PROCEDURE stockinventory.SaveGetUpdateItemGroupMaster(
  IN GroupName VARCHAR(200), IN Remarks VARCHAR(500), IN TotalItem INT, IN TotalAmount DECIMAL(12,2),
  IN Discount DECIMAL(12,2), IN ItemList JSON, IN GroupIdList VARCHAR(1000), IN Action VARCHAR(30),
  IN CreateBy INT, IN BranchId INT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vId INT DEFAULT 0;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(TRIM(GroupName), '') = '' OR IFNULL(JSON_LENGTH(ItemList), 0) = 0 THEN
      SET Rcode = 0, Rmessage = 'Group name and items are required';
    ELSEIF EXISTS (SELECT 1 FROM stockinventory.ItemGroupMaster g WHERE g.BranchId = BranchId AND g.GroupName = TRIM(GroupName) AND g.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Group already exists';
    ELSE
      INSERT INTO stockinventory.ItemGroupMaster (BranchId, GroupName, TotalItem, TotalAmount, Discount, Remarks, CreatedBy, IpAddress)
      VALUES (BranchId, TRIM(GroupName), IFNULL(TotalItem, 0), IFNULL(TotalAmount, 0), IFNULL(Discount, 0), Remarks, CreateBy, IpAddress);
      SET vId = LAST_INSERT_ID();
      INSERT INTO stockinventory.ItemGroupItem (ItemGroupId, ItemBrandId, Quantity, SalePrice, TotalAmount)
      SELECT vId, t.ItemBrandId, IFNULL(t.Quantity, 0), IFNULL(t.SalePrice, 0), IFNULL(t.TotalAmount, 0)
        FROM JSON_TABLE(ItemList, '$[*]' COLUMNS (ItemBrandId INT PATH '$.ItemBrandId', Quantity INT PATH '$.Quantity',
               SalePrice DECIMAL(12,2) PATH '$.SalePrice', TotalAmount DECIMAL(12,2) PATH '$.TotalAmount')) t;
      SET Rmessage = 'Group saved successfully';
    END IF;
  ELSEIF Action NOT IN ('GET', 'GETBYGROUPIDLIST') THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT g.Id, g.GroupName, g.TotalItem, g.TotalAmount, g.Discount, g.IsActive, g.Remarks
    FROM stockinventory.ItemGroupMaster g
   WHERE g.BranchId = BranchId AND g.IsActive = 1
     AND (Action <> 'GETBYGROUPIDLIST' OR FIND_IN_SET(g.Id, REPLACE(IFNULL(GroupIdList, ''), ' ', '')) > 0)
   ORDER BY g.Id;
  SELECT gi.Id, gi.ItemBrandId, gi.ItemGroupId, gi.SalePrice, gi.Quantity, gi.TotalAmount, i.ItemName,
         stockinventory.CommonName(ib.ColorId) AS ColorName, stockinventory.CommonName(ib.SizeId) AS SIzeName,
         stockinventory.CommonName(ib.WeightId) AS WeightName
    FROM stockinventory.ItemGroupItem gi
    JOIN stockinventory.ItemGroupMaster g ON g.Id = gi.ItemGroupId
    LEFT JOIN stockinventory.ItemBrandMaster ib ON ib.ItemBrandMasterId = gi.ItemBrandId
    LEFT JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
   WHERE g.BranchId = BranchId AND g.IsActive = 1
     AND (Action <> 'GETBYGROUPIDLIST' OR FIND_IN_SET(g.Id, REPLACE(IFNULL(GroupIdList, ''), ' ', '')) > 0)
   ORDER BY gi.ItemGroupId, gi.Id;
END //

-- Action: SAVE adds a firm (a firm name already in the branch is refused), UPDATE changes Id,
-- CHANGESTATUS sets its IsActive, GET lists the branch's firms.
CREATE OR REPLACE PROCEDURE stockinventory.AddUpdateGetFirmMaster(
  IN Action VARCHAR(20), IN CreatedBy INT, IN Id INT, IN BranchId INT, IN FirmName VARCHAR(200),
  IN OwnerName VARCHAR(200), IN MobileNo VARCHAR(20), IN OtherContactNo VARCHAR(20), IN State VARCHAR(100),
  IN City VARCHAR(100), IN Address VARCHAR(500), IN GSTNo VARCHAR(50), IN PanNo VARCHAR(50),
  IN RegistrationNo VARCHAR(100), IN WebSite VARCHAR(200), IN MailId VARCHAR(200), IN OtherDetails VARCHAR(1000),
  IN IsActive TINYINT, IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vBranchId INT DEFAULT BranchId;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(FirmName), '') = '' OR IFNULL(BranchId, 0) = 0) THEN
    SET Rcode = 0, Rmessage = 'Firm name and branch are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM stockinventory.FirmMaster f
          WHERE f.BranchId = BranchId AND f.FirmName = TRIM(FirmName) AND f.Id <> IFNULL(Id, 0)) THEN
    SET Rcode = 0, Rmessage = 'Firm already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO stockinventory.FirmMaster (BranchId, FirmName, OwnerName, MobileNo, OtherContactNo, State, City, Address, GSTNo,
           PanNo, RegistrationNo, WebSite, MailId, OtherDetails, IsActive, CreatedBy, IpAddress)
    VALUES (BranchId, TRIM(FirmName), OwnerName, MobileNo, OtherContactNo, State, City, Address, GSTNo,
            PanNo, RegistrationNo, WebSite, MailId, OtherDetails, IFNULL(IsActive, 1), CreatedBy, IpAddress);
    SET Rmessage = 'Firm saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE stockinventory.FirmMaster f
       SET f.FirmName = TRIM(FirmName), f.OwnerName = OwnerName, f.MobileNo = MobileNo, f.OtherContactNo = OtherContactNo,
           f.State = State, f.City = City, f.Address = Address, f.GSTNo = GSTNo, f.PanNo = PanNo, f.RegistrationNo = RegistrationNo,
           f.WebSite = WebSite, f.MailId = MailId, f.OtherDetails = OtherDetails, f.IsActive = IFNULL(IsActive, f.IsActive),
           f.UpdatedBy = CreatedBy, f.UpdatedOn = NOW(), f.IpAddress = IpAddress
     WHERE f.Id = Id AND f.BranchId = BranchId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Firm updated successfully', 'Firm not found');
  ELSEIF Action = 'CHANGESTATUS' THEN
    UPDATE stockinventory.FirmMaster f
       SET f.IsActive = IFNULL(IsActive, 0), f.UpdatedBy = CreatedBy, f.UpdatedOn = NOW(), f.IpAddress = IpAddress
     WHERE f.Id = Id;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Status changed successfully', 'Firm not found');
    SET vBranchId = IFNULL((SELECT f.BranchId FROM stockinventory.FirmMaster f WHERE f.Id = Id), vBranchId);
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT f.Id, f.BranchId, b.BranchName, f.FirmName, f.OwnerName, f.MobileNo, f.OtherContactNo, f.State, f.City, f.Address,
         f.GSTNo, f.PanNo, f.RegistrationNo, f.WebSite, f.MailId, f.OtherDetails, f.IsActive
    FROM stockinventory.FirmMaster f
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = f.BranchId
   WHERE f.BranchId = vBranchId
   ORDER BY f.FirmName;
END //
DELIMITER ;
