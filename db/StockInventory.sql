-- StockInventory: inventory masters (common values, items, item brands and prices, item groups,
-- firms), purchase orders and their history, purchase bills (stock in), sale bills (stock out)
-- with their reports, wallets, and the asset register (categories, types, sub-types, names,
-- purchases, staff assignments).

-- The hostel a student is in (the stock screens filter by it).
ALTER TABLE dbo.StudentMaster
  ADD COLUMN IF NOT EXISTS HostelId INT NULL;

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

DELIMITER //
-- ===================================================================== purchase
-- The orders in tmpOrder (Id) with their items: the result sets AddUpdateGetPurchaseOrder returns.
CREATE OR REPLACE PROCEDURE stockinventory.PurchaseOrderResult()
BEGIN
  SELECT o.Id, o.FirmId, f.FirmName, f.MobileNo, f.OtherContactNo, f.Address, f.MailId, f.OwnerName, f.RegistrationNo,
         f.State, f.City, DATE_FORMAT(o.OrderDate, '%d-%m-%Y') AS OrderDate, DATE_FORMAT(o.OrderRecieveDate, '%d-%m-%Y') AS OrderRecieveDate,
         o.TotalAmount, o.TotalItem, o.Remarks, b.BranchName, b.BranchLogo, b.AddressLine1 AS BranchAddress, b.AddressLine2 AS BranchAddress2,
         o.OrderStatus, o.OrderCompleteStatus, o.CancelRegion
    FROM stockinventory.PurchaseOrder o
    JOIN tmpOrder t ON t.Id = o.Id
    LEFT JOIN stockinventory.FirmMaster f ON f.Id = o.FirmId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = o.BranchId
   ORDER BY o.Id DESC;
  SELECT oi.Id, oi.PurchaseOrderId, oi.ItemBrandId, oi.Quantity, IFNULL(ib.Price, 0) AS SalePrice, oi.Price AS PurchasePrice,
         oi.TotalAmount, oi.OrderItemStatus, i.ItemName, stockinventory.CommonName(ib.ColorId) AS ColorName,
         stockinventory.CommonName(ib.SizeId) AS SIzeName, stockinventory.CommonName(ib.WeightId) AS WeightName
    FROM stockinventory.PurchaseOrderItem oi
    JOIN tmpOrder t ON t.Id = oi.PurchaseOrderId
    LEFT JOIN stockinventory.ItemBrandMaster ib ON ib.ItemBrandMasterId = oi.ItemBrandId
    LEFT JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
   ORDER BY oi.PurchaseOrderId DESC, oi.Id;
END //

-- Action: SAVE places an order with FirmId for the items in ItemList ([{ItemBrandId, Quantity,
-- Price, TotalAmount}]) and returns it; ORDERSTATUS marks OrderId received (IsActive 1) or
-- cancelled with the reason CancelRegion (IsActive 0), items alike; GET lists the branch's orders.
CREATE OR REPLACE PROCEDURE stockinventory.AddUpdateGetPurchaseOrder(
  IN OrderId INT, IN FirmId INT, IN OrderDate VARCHAR(30), IN OrderRecieveDate VARCHAR(30), IN TotalItem INT,
  IN TotalAmount DECIMAL(12,2), IN ItemList JSON, IN CancelRegion VARCHAR(500), IN IsActive TINYINT,
  IN Action VARCHAR(20), IN CreatedBy INT, IN BranchId INT, IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vId INT DEFAULT OrderId;
  CREATE OR REPLACE TEMPORARY TABLE tmpOrder (Id INT PRIMARY KEY);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM stockinventory.FirmMaster f WHERE f.Id = FirmId AND f.BranchId = BranchId AND f.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Firm not found';
    ELSEIF IFNULL(JSON_LENGTH(ItemList), 0) = 0 THEN
      SET Rcode = 0, Rmessage = 'Order has no items';
    ELSE
      INSERT INTO stockinventory.PurchaseOrder (BranchId, FirmId, OrderDate, OrderRecieveDate, TotalItem, TotalAmount, IsActive, CreatedBy, IpAddress)
      VALUES (BranchId, FirmId, OrderDate, OrderRecieveDate, IFNULL(TotalItem, 0), IFNULL(TotalAmount, 0), 1, CreatedBy, IpAddress);
      SET vId = LAST_INSERT_ID();
      INSERT INTO stockinventory.PurchaseOrderItem (PurchaseOrderId, ItemBrandId, Quantity, Price, TotalAmount)
      SELECT vId, t.ItemBrandId, IFNULL(t.Quantity, 0), IFNULL(t.Price, 0), IFNULL(t.TotalAmount, 0)
        FROM JSON_TABLE(ItemList, '$[*]' COLUMNS (ItemBrandId INT PATH '$.ItemBrandId', Quantity INT PATH '$.Quantity',
               Price DECIMAL(12,2) PATH '$.Price', TotalAmount DECIMAL(12,2) PATH '$.TotalAmount')) t;
      INSERT INTO tmpOrder VALUES (vId);
      SET Rmessage = 'Order saved successfully';
    END IF;
  ELSEIF Action = 'ORDERSTATUS' THEN
    UPDATE stockinventory.PurchaseOrder o
       SET o.OrderStatus = IF(IFNULL(IsActive, 0) = 1, 'Received', 'Cancelled'),
           o.OrderCompleteStatus = IF(IFNULL(IsActive, 0) = 1, 'Complete', 'Incomplete'),
           o.CancelRegion = IF(IFNULL(IsActive, 0) = 1, NULL, CancelRegion),
           o.UpdatedBy = CreatedBy, o.UpdatedOn = NOW(), o.IpAddress = IpAddress
     WHERE o.Id = OrderId AND o.BranchId = BranchId AND o.OrderStatus = 'Pending';
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Pending order not found';
    ELSE
      UPDATE stockinventory.PurchaseOrderItem oi SET oi.OrderItemStatus = IF(IFNULL(IsActive, 0) = 1, 'Received', 'Cancelled')
       WHERE oi.PurchaseOrderId = OrderId;
      SET Rmessage = IF(IFNULL(IsActive, 0) = 1, 'Order received', 'Order cancelled');
    END IF;
    INSERT INTO tmpOrder SELECT o.Id FROM stockinventory.PurchaseOrder o WHERE o.Id = OrderId AND o.BranchId = BranchId;
  ELSEIF Action = 'GET' THEN
    INSERT INTO tmpOrder SELECT o.Id FROM stockinventory.PurchaseOrder o WHERE o.BranchId = BranchId AND o.IsActive = 1;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL stockinventory.PurchaseOrderResult();
END //

-- Action: SAVE adds Remarks to the history of PurchaseOrderId (numbered in order, the latest
-- also stands as the order's remark), GET lists that history.
CREATE OR REPLACE PROCEDURE stockinventory.AddPurchageOrderHisory(
  IN Action VARCHAR(20), IN PurchaseOrderId INT, IN Remarks VARCHAR(1000), IN IpAddress VARCHAR(50),
  OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  SET Rcode = 1, Rmessage = 'Success';
  IF NOT EXISTS (SELECT 1 FROM stockinventory.PurchaseOrder o WHERE o.Id = PurchaseOrderId) THEN
    SET Rcode = 0, Rmessage = 'Order not found';
  ELSEIF Action = 'SAVE' THEN
    IF IFNULL(TRIM(Remarks), '') = '' THEN
      SET Rcode = 0, Rmessage = 'Remarks are required';
    ELSE
      INSERT INTO stockinventory.PurchaseOrderHistory (PurchaseOrderId, OrderNo, Remarks, IpAddress)
      SELECT PurchaseOrderId, COUNT(*) + 1, TRIM(Remarks), IpAddress
        FROM stockinventory.PurchaseOrderHistory h WHERE h.PurchaseOrderId = PurchaseOrderId;
      UPDATE stockinventory.PurchaseOrder o SET o.Remarks = TRIM(Remarks) WHERE o.Id = PurchaseOrderId;
      SET Rmessage = 'Remark saved successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  SELECT h.Id, h.PurchaseOrderId, h.OrderNo, DATE_FORMAT(h.Createdate, '%d-%m-%Y %H:%i') AS Createdate, h.Remarks
    FROM stockinventory.PurchaseOrderHistory h
   WHERE h.PurchaseOrderId = PurchaseOrderId
   ORDER BY h.OrderNo;
END //

-- Action: SAVE records a purchase bill from FirmId with its items (ItelList: [{ItemBrandMasterId,
-- PurchasePrice, noofSet, OpenSet, PieceInSet, price, TotalAmount, Remarks}]) and returns it;
-- GET lists the branch's bills. Second result: their items.
CREATE OR REPLACE PROCEDURE stockinventory.SaveGetItemPurchageBillDetails(
  IN FirmId INT, IN BillNo VARCHAR(50), IN BillImage VARCHAR(500), IN BillDate VARCHAR(30),
  IN TotalPaidAmount DECIMAL(12,2), IN Balance DECIMAL(12,2), IN PaidMode VARCHAR(50), IN Remarks VARCHAR(1000),
  IN PaidAmount DECIMAL(12,2), IN ItelList JSON, IN Action VARCHAR(20), IN CreatedBy INT, IN BranchId INT,
  IN IpAddress VARCHAR(50), OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vId INT DEFAULT 0;
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF NOT EXISTS (SELECT 1 FROM stockinventory.FirmMaster f WHERE f.Id = FirmId AND f.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Firm not found';
    ELSEIF IFNULL(JSON_LENGTH(ItelList), 0) = 0 THEN
      SET Rcode = 0, Rmessage = 'Bill has no items';
    ELSE
      INSERT INTO stockinventory.PurchaseItemBill (BranchId, FirmId, BillNo, BillImage, BillDate, TotalPaidAmount, PaidAmount, Balance,
             PaidMode, Remarks, CreatedBy, IpAddress)
      VALUES (BranchId, FirmId, BillNo, BillImage, stockinventory.ToDate(BillDate), IFNULL(TotalPaidAmount, 0), IFNULL(PaidAmount, 0),
              IFNULL(Balance, 0), PaidMode, Remarks, CreatedBy, IpAddress);
      SET vId = LAST_INSERT_ID();
      INSERT INTO stockinventory.PurchaseItemBillDetail (PurchageItemBillId, ItemBrandMasterId, PurchasePrice, noofSet, OpenSet, PieceInSet, Price, TotalAmount, Remarks)
      SELECT vId, t.ItemBrandMasterId, IFNULL(t.PurchasePrice, 0), IFNULL(t.noofSet, 0), IFNULL(t.OpenSet, 0), IFNULL(t.PieceInSet, 0),
             IFNULL(t.price, 0), IFNULL(t.TotalAmount, 0), t.Remarks
        FROM JSON_TABLE(ItelList, '$[*]' COLUMNS (ItemBrandMasterId INT PATH '$.ItemBrandMasterId', PurchasePrice INT PATH '$.PurchasePrice',
               noofSet INT PATH '$.noofSet', OpenSet INT PATH '$.OpenSet', PieceInSet INT PATH '$.PieceInSet',
               price DECIMAL(12,2) PATH '$.price', TotalAmount DECIMAL(12,2) PATH '$.TotalAmount', Remarks VARCHAR(500) PATH '$.Remarks')) t;
      SET Rmessage = 'Purchase bill saved successfully';
    END IF;
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  SELECT p.Id, p.FirmId, f.FirmName, p.BillNo, p.BillImage, DATE_FORMAT(p.BillDate, '%d-%m-%Y') AS BillDate, p.TotalPaidAmount,
         p.PaidAmount, p.Balance, p.PaidMode, p.Remarks
    FROM stockinventory.PurchaseItemBill p
    LEFT JOIN stockinventory.FirmMaster f ON f.Id = p.FirmId
   WHERE p.IsActive = 1 AND ((Action = 'SAVE' AND p.Id = vId) OR (Action <> 'SAVE' AND p.BranchId = BranchId))
   ORDER BY p.Id DESC;
  SELECT d.Id, d.ItemBrandMasterId, d.PurchageItemBillId, d.PurchasePrice, d.noofSet, d.TotalAmount, d.OpenSet, d.PieceInSet,
         d.Remarks, i.ItemName, stockinventory.CommonName(ib.ColorId) AS ColorName, stockinventory.CommonName(ib.SizeId) AS SIzeName,
         stockinventory.CommonName(ib.WeightId) AS WeightName, d.Price
    FROM stockinventory.PurchaseItemBillDetail d
    JOIN stockinventory.PurchaseItemBill p ON p.Id = d.PurchageItemBillId
    LEFT JOIN stockinventory.ItemBrandMaster ib ON ib.ItemBrandMasterId = d.ItemBrandMasterId
    LEFT JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
   WHERE p.IsActive = 1 AND ((Action = 'SAVE' AND p.Id = vId) OR (Action <> 'SAVE' AND p.BranchId = BranchId))
   ORDER BY d.PurchageItemBillId DESC, d.Id;
END //

-- Stock of each item variant of the branch: pieces bought on purchase bills (full sets times
-- pieces a set, plus loose pieces), pieces sold on active sale bills (directly or inside a
-- group), and what is left.
CREATE OR REPLACE PROCEDURE stockinventory.GetItemStockList(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT x.ItemBrandMasterId, x.ItemMasterId, x.ItemName, x.Brand, x.Size, x.Color, x.Weight,
         x.TotalItem, x.TotalSaleItem, x.TotalItem - x.TotalSaleItem AS CurrentStock
    FROM (SELECT ib.ItemBrandMasterId, ib.ItemMasterId, i.ItemName, stockinventory.CommonName(ib.BrandId) AS Brand,
                 stockinventory.CommonName(ib.SizeId) AS Size, stockinventory.CommonName(ib.ColorId) AS Color,
                 stockinventory.CommonName(ib.WeightId) AS Weight,
                 IFNULL((SELECT SUM(d.noofSet * d.PieceInSet + d.OpenSet) FROM stockinventory.PurchaseItemBillDetail d
                           JOIN stockinventory.PurchaseItemBill p ON p.Id = d.PurchageItemBillId AND p.IsActive = 1
                          WHERE d.ItemBrandMasterId = ib.ItemBrandMasterId), 0) AS TotalItem,
                 IFNULL((SELECT SUM(IF(sd.GroupId = 0, sd.Quantity, sd.Quantity * gi.Quantity))
                           FROM stockinventory.ItemSaleDetail sd
                           JOIN stockinventory.ItemSaleMaster sm ON sm.ItemSaleMasterId = sd.ItemSaleMasterId AND sm.IsActive = 1
                           LEFT JOIN stockinventory.ItemGroupItem gi ON gi.ItemGroupId = sd.GroupId AND sd.GroupId > 0
                          WHERE sd.IsActive = 1
                            AND ((sd.GroupId = 0 AND sd.ItemBrandId = ib.ItemBrandMasterId) OR gi.ItemBrandId = ib.ItemBrandMasterId)), 0) AS TotalSaleItem
            FROM stockinventory.ItemBrandMaster ib
            JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
           WHERE ib.BranchId = BranchId) x
   ORDER BY x.ItemName, x.ItemBrandMasterId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //
DELIMITER ;

DELIMITER //
-- ===================================================================== sales
-- The sale bills in tmpSaleBill (Id) and their lines: the two result sets the bill screens read.
CREATE OR REPLACE PROCEDURE stockinventory.SaleBillResult()
BEGIN
  SELECT m.ItemSaleMasterId, m.BillNo, DATE_FORMAT(m.BillDate, '%d-%m-%Y') AS BillDate, m.BranchId, b.BranchName,
         b.AddressLine1 AS Address, b.MobileNo1 AS Mobile, m.StudentId, s.StudentName, s.AdmissionNumber, s.FatherName,
         s.MobileNo1 AS StudentMobileNo, c.ClassName AS Class, sec.SectionName AS Section, s.RollNo,
         m.StaffId, st.StaffName, st.MobileNo1 AS StaffMobileNo, m.TotalItem, m.TotalAmount, m.Discount, m.TotalPaidAmount,
         m.RecievedAmount, m.Balance, m.PreviousBalance, m.PaymentMode, m.walletId, m.BankName, m.TransactionNo, m.Remarks
    FROM stockinventory.ItemSaleMaster m
    JOIN tmpSaleBill t ON t.Id = m.ItemSaleMasterId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = m.BranchId
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = m.StaffId
   ORDER BY m.BillNo;
  SELECT d.Id, d.ItemSaleMasterId, IFNULL(m.StudentId, 0) AS StudentId, d.GroupId, g.GroupName,
         COALESCE(i.ItemName, d.ItemName, g.GroupName) AS ItemName, stockinventory.CommonName(ib.BrandId) AS BrandName,
         stockinventory.CommonName(ib.ColorId) AS ColorName, stockinventory.CommonName(ib.SizeId) AS SIzeName,
         stockinventory.CommonName(ib.WeightId) AS WeightName, d.Quantity, d.SalePrice, d.TotalAmount,
         DATE_FORMAT(IFNULL(d.BillDate, m.BillDate), '%d-%m-%Y') AS BillDate
    FROM stockinventory.ItemSaleDetail d
    JOIN tmpSaleBill t ON t.Id = d.ItemSaleMasterId
    JOIN stockinventory.ItemSaleMaster m ON m.ItemSaleMasterId = d.ItemSaleMasterId
    LEFT JOIN stockinventory.ItemGroupMaster g ON g.Id = d.GroupId
    LEFT JOIN stockinventory.ItemBrandMaster ib ON ib.ItemBrandMasterId = d.ItemBrandId
    LEFT JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
   WHERE d.IsActive = 1
   ORDER BY d.ItemSaleMasterId, d.Id;
END //

-- Adds the head of a sale bill to StudentId (or StaffId) of BranchId with the next bill number
-- of the branch; a wallet payment is debited from walletId, which must be the buyer's, unlocked
-- and hold RecievedAmount. Rcode 0 (and Id 0) when the buyer or the wallet does not qualify.
CREATE OR REPLACE PROCEDURE stockinventory.AddSaleBill(
  IN BranchId INT, IN StudentId INT, IN StaffId INT, IN BillDate DATE, IN TotalItem INT, IN TotalAmount DECIMAL(12,2),
  IN Discount DECIMAL(12,2), IN TotalPaidAmount DECIMAL(12,2), IN RecievedAmount DECIMAL(12,2), IN Balance DECIMAL(12,2),
  IN PreviousBalance DECIMAL(12,2), IN PaymentMode VARCHAR(50), IN walletId INT, IN BankName VARCHAR(200),
  IN TransactionNo VARCHAR(100), IN Remarks VARCHAR(1000), IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Id INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vBillNo INT;
  SET Id = 0, Rcode = 1, Rmessage = 'Bill saved successfully';
  IF IFNULL(StudentId, 0) > 0 AND NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student not found';
  ELSEIF IFNULL(StudentId, 0) = 0 AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster st WHERE st.StaffMasterId = StaffId AND st.BranchId = BranchId) THEN
    SET Rcode = 0, Rmessage = 'Student or staff is required';
  ELSEIF PaymentMode = 'wallet' AND NOT EXISTS (SELECT 1 FROM stockinventory.WalletUser u
          WHERE u.walletId = walletId AND u.IsActive = 1
            AND ((IFNULL(StudentId, 0) > 0 AND u.StudentId = StudentId) OR (IFNULL(StudentId, 0) = 0 AND u.StaffId = StaffId))) THEN
    SET Rcode = 0, Rmessage = 'Wallet is not assigned to this buyer';
  ELSEIF PaymentMode = 'wallet' AND EXISTS (SELECT 1 FROM stockinventory.WalletMaster w WHERE w.walletId = walletId AND w.IsLocked = 1) THEN
    SET Rcode = 0, Rmessage = 'Wallet is locked';
  ELSEIF PaymentMode = 'wallet' AND stockinventory.WalletBalance(walletId) < IFNULL(RecievedAmount, 0) THEN
    SET Rcode = 0, Rmessage = 'Insufficient wallet balance';
  ELSE
    SELECT IFNULL(MAX(m.BillNo), 0) + 1 INTO vBillNo FROM stockinventory.ItemSaleMaster m WHERE m.BranchId = BranchId;
    INSERT INTO stockinventory.ItemSaleMaster (BranchId, BillNo, BillDate, StudentId, StaffId, TotalItem, TotalAmount, Discount,
           TotalPaidAmount, RecievedAmount, Balance, PreviousBalance, PaymentMode, walletId, BankName, TransactionNo, Remarks, CreatedBy, IpAddress)
    VALUES (BranchId, vBillNo, IFNULL(BillDate, CURDATE()), NULLIF(StudentId, 0), IF(IFNULL(StudentId, 0) > 0, NULL, StaffId),
            IFNULL(TotalItem, 0), IFNULL(TotalAmount, 0), IFNULL(Discount, 0), IFNULL(TotalPaidAmount, 0), IFNULL(RecievedAmount, 0),
            IFNULL(Balance, 0), IFNULL(PreviousBalance, 0), PaymentMode, IF(PaymentMode = 'wallet', walletId, NULL),
            BankName, TransactionNo, Remarks, CreatedBy, IpAddress);
    SET Id = LAST_INSERT_ID();
    IF PaymentMode = 'wallet' AND IFNULL(RecievedAmount, 0) > 0 THEN
      INSERT INTO stockinventory.WalletTransaction (walletId, TransactionType, DebitType, Amount, Remarks, ItemSaleMasterId, CreatedBy, IpAddress)
      VALUES (walletId, 'Debit', 'Sale', RecievedAmount, CONCAT('Bill No ', vBillNo), Id, CreatedBy, IpAddress);
    END IF;
  END IF;
END //

-- Action: SAVE bills StudentId (or StaffId) for the lines in ItemList ([{GroupId, ItemBrandId,
-- Quantity, SalePrice, TotalAmount}]) and returns the bill; BALANCE returns the buyer's latest
-- bill (its Balance is what they owe); GET the branch's bill BillNo, or its bills from FromDate
-- to ToDate (either open when NULL); PAGELOAD the branch's bills of today.
CREATE OR REPLACE PROCEDURE stockinventory.SaveGetSaleBillMaster(
  IN Action VARCHAR(20), IN BranchId INT, IN CreatedBy INT, IN IpAddress VARCHAR(50), IN ItemList JSON,
  IN StudentId INT, IN BankName VARCHAR(200), IN TransactionNo VARCHAR(100), IN Remarks VARCHAR(1000),
  IN PreviousBalance DECIMAL(12,2), IN StaffId INT, IN TotalItem INT, IN TotalAmount DECIMAL(12,2), IN Discount DECIMAL(12,2),
  IN TotalPaidAmount DECIMAL(12,2), IN RecievedAmount DECIMAL(12,2), IN Balance DECIMAL(12,2), IN walletId INT,
  IN PaymentMode VARCHAR(50), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN BillDate VARCHAR(30), IN BillNo INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT 0;
  CREATE OR REPLACE TEMPORARY TABLE tmpSaleBill (Id INT PRIMARY KEY);
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'SAVE' THEN
    IF IFNULL(JSON_LENGTH(ItemList), 0) = 0 THEN
      SET Rcode = 0, Rmessage = 'Bill has no items';
    ELSE
      CALL stockinventory.AddSaleBill(BranchId, StudentId, StaffId, stockinventory.ToDate(BillDate), TotalItem, TotalAmount, Discount,
           TotalPaidAmount, RecievedAmount, Balance, PreviousBalance, PaymentMode, walletId, BankName, TransactionNo, Remarks,
           CreatedBy, IpAddress, vId, Rcode, Rmessage);
      IF vId > 0 THEN
        INSERT INTO stockinventory.ItemSaleDetail (ItemSaleMasterId, GroupId, ItemBrandId, Quantity, SalePrice, TotalAmount)
        SELECT vId, IFNULL(t.GroupId, 0), IFNULL(t.ItemBrandId, 0), IFNULL(t.Quantity, 0), IFNULL(t.SalePrice, 0), IFNULL(t.TotalAmount, 0)
          FROM JSON_TABLE(ItemList, '$[*]' COLUMNS (GroupId INT PATH '$.GroupId', ItemBrandId INT PATH '$.ItemBrandId',
                 Quantity INT PATH '$.Quantity', SalePrice DECIMAL(12,2) PATH '$.SalePrice', TotalAmount DECIMAL(12,2) PATH '$.TotalAmount')) t;
        INSERT INTO tmpSaleBill VALUES (vId);
      END IF;
    END IF;
  ELSEIF Action = 'BALANCE' THEN
    INSERT INTO tmpSaleBill
    SELECT m.ItemSaleMasterId FROM stockinventory.ItemSaleMaster m
     WHERE m.BranchId = BranchId AND m.IsActive = 1
       AND ((IFNULL(StudentId, 0) > 0 AND m.StudentId = StudentId) OR (IFNULL(StudentId, 0) = 0 AND m.StaffId = StaffId))
     ORDER BY m.BillDate DESC, m.ItemSaleMasterId DESC LIMIT 1;
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'No previous bill'; END IF;
  ELSEIF Action IN ('GET', 'PAGELOAD') THEN
    INSERT INTO tmpSaleBill
    SELECT m.ItemSaleMasterId FROM stockinventory.ItemSaleMaster m
     WHERE m.BranchId = BranchId AND m.IsActive = 1
       AND (CASE WHEN Action = 'PAGELOAD' THEN m.BillDate = CURDATE()
                 WHEN IFNULL(BillNo, 0) > 0 THEN m.BillNo = BillNo
                 ELSE (FromDate IS NULL OR m.BillDate >= stockinventory.ToDate(FromDate))
                  AND (ToDate IS NULL OR m.BillDate <= stockinventory.ToDate(ToDate)) END);
    IF ROW_COUNT() = 0 THEN SET Rcode = 0, Rmessage = 'No record found'; END IF;
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
  CALL stockinventory.SaleBillResult();
END //

-- As SaveGetSaleBillMaster, for lines named by ItemName that each carry their own BillDate
-- (ItemList: [{Rowno, GroupId, ItemName, Quantity, BillDate, SalePrice, TotalAmount}]); a SAVE
-- without BillDate is dated by its latest line.
CREATE OR REPLACE PROCEDURE stockinventory.SaveGetSaleBillMasterMultiWithDate(
  IN Action VARCHAR(20), IN BranchId INT, IN CreatedBy INT, IN IpAddress VARCHAR(50), IN ItemList JSON,
  IN StudentId INT, IN BankName VARCHAR(200), IN TransactionNo VARCHAR(100), IN Remarks VARCHAR(1000),
  IN PreviousBalance DECIMAL(12,2), IN StaffId INT, IN TotalItem INT, IN TotalAmount DECIMAL(12,2), IN Discount DECIMAL(12,2),
  IN TotalPaidAmount DECIMAL(12,2), IN RecievedAmount DECIMAL(12,2), IN Balance DECIMAL(12,2), IN walletId INT,
  IN PaymentMode VARCHAR(50), IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN BillDate VARCHAR(30), IN BillNo INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vId INT DEFAULT 0;
  DECLARE vBillDate DATE DEFAULT stockinventory.ToDate(BillDate);
  IF Action = 'SAVE' THEN
    CREATE OR REPLACE TEMPORARY TABLE tmpSaleBill (Id INT PRIMARY KEY);
    SET Rcode = 1, Rmessage = 'Success';
    IF IFNULL(JSON_LENGTH(ItemList), 0) = 0 THEN
      SET Rcode = 0, Rmessage = 'Bill has no items';
    ELSE
      IF vBillDate IS NULL THEN
        SELECT MAX(stockinventory.ToDate(t.BillDate)) INTO vBillDate
          FROM JSON_TABLE(ItemList, '$[*]' COLUMNS (BillDate VARCHAR(30) PATH '$.BillDate')) t;
      END IF;
      CALL stockinventory.AddSaleBill(BranchId, StudentId, StaffId, vBillDate, TotalItem, TotalAmount, Discount,
           TotalPaidAmount, RecievedAmount, Balance, PreviousBalance, PaymentMode, walletId, BankName, TransactionNo, Remarks,
           CreatedBy, IpAddress, vId, Rcode, Rmessage);
      IF vId > 0 THEN
        INSERT INTO stockinventory.ItemSaleDetail (ItemSaleMasterId, GroupId, ItemName, Quantity, SalePrice, TotalAmount, BillDate)
        SELECT vId, IFNULL(t.GroupId, 0), t.ItemName, IFNULL(t.Quantity, 0), IFNULL(t.SalePrice, 0), IFNULL(t.TotalAmount, 0),
               IFNULL(stockinventory.ToDate(t.BillDate), vBillDate)
          FROM JSON_TABLE(ItemList, '$[*]' COLUMNS (Rowno INT PATH '$.Rowno', GroupId INT PATH '$.GroupId', ItemName VARCHAR(200) PATH '$.ItemName',
                 Quantity INT PATH '$.Quantity', BillDate VARCHAR(30) PATH '$.BillDate', SalePrice DECIMAL(12,2) PATH '$.SalePrice',
                 TotalAmount DECIMAL(12,2) PATH '$.TotalAmount')) t
         ORDER BY t.Rowno;
        INSERT INTO tmpSaleBill VALUES (vId);
      END IF;
    END IF;
    CALL stockinventory.SaleBillResult();
  ELSE
    CALL stockinventory.SaveGetSaleBillMaster(Action, BranchId, CreatedBy, IpAddress, ItemList, StudentId, BankName, TransactionNo,
         Remarks, PreviousBalance, StaffId, TotalItem, TotalAmount, Discount, TotalPaidAmount, RecievedAmount, Balance, walletId,
         PaymentMode, FromDate, ToDate, BillDate, BillNo, Rcode, Rmessage);
  END IF;
END //

-- Action: SAVE bills each active student of the classes in ClassSectionIds (comma list of
-- ClassId-SectionId, or of ClassIds) for Quantity of ItemName (or group GroupId) at SalePrice,
-- only those of FeeGroupId when it is given; a student already billed for that item on BillDate
-- is skipped. Each bill carries the student's own previous balance. Rcode 0 when nobody is billed.
CREATE OR REPLACE PROCEDURE stockinventory.SaveGetSaleBillMasterMultiClass(
  IN Action VARCHAR(20), IN TotalItem INT, IN PreviousBalance DECIMAL(12,2), IN TotalAmount DECIMAL(12,2),
  IN Discount DECIMAL(12,2), IN TotalPaidAmount DECIMAL(12,2), IN RecievedAmount DECIMAL(12,2), IN Balance DECIMAL(12,2),
  IN BillDate VARCHAR(30), IN CreatedBy INT, IN BranchId INT, IN ItemName VARCHAR(200), IN GroupId INT, IN SalePrice DECIMAL(12,2),
  IN ClassSectionIds VARCHAR(2000), IN IpAddress VARCHAR(50), IN FeeGroupId INT, IN Quantity INT, IN NCode INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDone INT DEFAULT 0;
  DECLARE vCount INT DEFAULT 0;
  DECLARE vStudentId INT;
  DECLARE vId INT;
  DECLARE vPrev DECIMAL(12,2);
  DECLARE vAmount DECIMAL(12,2) DEFAULT IFNULL(SalePrice, 0) * IFNULL(Quantity, 0);
  DECLARE vBillDate DATE DEFAULT IFNULL(stockinventory.ToDate(BillDate), CURDATE());
  DECLARE vName VARCHAR(200) DEFAULT COALESCE(NULLIF(TRIM(ItemName), ''),
          (SELECT g.GroupName FROM stockinventory.ItemGroupMaster g WHERE g.Id = GroupId));
  DECLARE cStudents CURSOR FOR
    SELECT s.StudentMasterId
      FROM dbo.StudentMaster s
      JOIN JSON_TABLE(CONCAT('["', REPLACE(REPLACE(IFNULL(ClassSectionIds, ''), ' ', ''), ',', '","'), '"]'), '$[*]'
             COLUMNS (Pair VARCHAR(50) PATH '$')) p
        ON p.Pair <> '' AND s.ClassId = CAST(SUBSTRING_INDEX(REPLACE(p.Pair, '_', '-'), '-', 1) AS UNSIGNED)
       AND (LOCATE('-', REPLACE(p.Pair, '_', '-')) = 0 OR s.SectionId = CAST(SUBSTRING_INDEX(REPLACE(p.Pair, '_', '-'), '-', -1) AS UNSIGNED))
     WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(FeeGroupId, 0) = 0 OR s.FeeGroupId = FeeGroupId)
       AND NOT EXISTS (SELECT 1 FROM stockinventory.ItemSaleDetail d
                         JOIN stockinventory.ItemSaleMaster m ON m.ItemSaleMasterId = d.ItemSaleMasterId AND m.IsActive = 1
                        WHERE m.StudentId = s.StudentMasterId AND m.BillDate = vBillDate AND d.IsActive = 1 AND d.ItemName = vName)
     ORDER BY s.StudentMasterId;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET vDone = 1;
  IF Action <> 'SAVE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSEIF vName IS NULL OR IFNULL(Quantity, 0) <= 0 THEN
    SET Rcode = 0, Rmessage = 'Item and quantity are required';
  ELSE
    OPEN cStudents;
    bill: LOOP
      FETCH cStudents INTO vStudentId;
      IF vDone = 1 THEN LEAVE bill; END IF;
      SET vPrev = stockinventory.PersonBalance(vStudentId, NULL);
      CALL stockinventory.AddSaleBill(BranchId, vStudentId, NULL, vBillDate, Quantity, vAmount, IFNULL(Discount, 0),
           vAmount - IFNULL(Discount, 0) + vPrev, IFNULL(RecievedAmount, 0), vAmount - IFNULL(Discount, 0) + vPrev - IFNULL(RecievedAmount, 0),
           vPrev, 'Cash', NULL, NULL, NULL, NULL, CreatedBy, IpAddress, vId, Rcode, Rmessage);
      INSERT INTO stockinventory.ItemSaleDetail (ItemSaleMasterId, GroupId, ItemName, Quantity, SalePrice, TotalAmount, BillDate)
      VALUES (vId, IFNULL(GroupId, 0), vName, Quantity, IFNULL(SalePrice, 0), vAmount, vBillDate);
      SET vCount = vCount + 1;
    END LOOP;
    CLOSE cStudents;
    SET Rcode = IF(vCount > 0, 1, 0),
        Rmessage = IF(vCount > 0, CONCAT(vCount, ' bill(s) saved successfully'), 'No student to bill');
  END IF;
END //

-- The branch's active bills from FromDate to ToDate, each with what was paid in cash and online
-- and the names of its items, then a total row (no bill id or number) summing them.
CREATE OR REPLACE PROCEDURE stockinventory.GetSaleBillMaster(
  IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tmpBillList AS
  SELECT m.ItemSaleMasterId, m.BillNo, DATE_FORMAT(m.BillDate, '%d-%m-%Y') AS BillDate, b.BranchName, b.AddressLine1 AS Address,
         b.MobileNo1 AS Mobile, m.StudentId, s.StudentName, s.FatherName, s.MobileNo1 AS StudentMobileNo, c.ClassName AS Class,
         sec.SectionName AS Section, s.RollNo, m.StaffId, st.StaffName, st.MobileNo1 AS StaffMobileNo, m.TotalItem, m.TotalAmount,
         m.Discount, m.TotalPaidAmount, m.RecievedAmount, m.Balance, IF(m.PaymentMode = 'Cash', m.RecievedAmount, 0) AS Cash,
         IF(IFNULL(m.PaymentMode, 'Cash') <> 'Cash', m.RecievedAmount, 0) AS Online, m.PaymentMode, m.BankName, m.TransactionNo,
         m.Remarks, m.PreviousBalance,
         (SELECT GROUP_CONCAT(COALESCE(i.ItemName, d.ItemName, g.GroupName) ORDER BY d.Id SEPARATOR ', ')
            FROM stockinventory.ItemSaleDetail d
            LEFT JOIN stockinventory.ItemGroupMaster g ON g.Id = d.GroupId
            LEFT JOIN stockinventory.ItemBrandMaster ib ON ib.ItemBrandMasterId = d.ItemBrandId
            LEFT JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
           WHERE d.ItemSaleMasterId = m.ItemSaleMasterId AND d.IsActive = 1) AS ItemName
    FROM stockinventory.ItemSaleMaster m
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = m.BranchId
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = m.StaffId
   WHERE m.BranchId = BranchId AND m.IsActive = 1 AND m.BillDate BETWEEN stockinventory.ToDate(FromDate) AND stockinventory.ToDate(ToDate);
  SET Rcode = IF((SELECT COUNT(*) FROM tmpBillList) > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Success', 'No record found');
  CREATE OR REPLACE TEMPORARY TABLE tmpBillTotal AS
  SELECT CAST(NULL AS SIGNED) AS ItemSaleMasterId, CAST(NULL AS SIGNED) AS BillNo, CAST(NULL AS CHAR) AS BillDate,
         CAST(NULL AS CHAR) AS BranchName, CAST(NULL AS CHAR) AS Address, CAST(NULL AS CHAR) AS Mobile, CAST(NULL AS SIGNED) AS StudentId,
         'Total' AS StudentName, CAST(NULL AS CHAR) AS FatherName, CAST(NULL AS CHAR) AS StudentMobileNo, CAST(NULL AS CHAR) AS Class,
         CAST(NULL AS CHAR) AS Section, CAST(NULL AS CHAR) AS RollNo, CAST(NULL AS SIGNED) AS StaffId, CAST(NULL AS CHAR) AS StaffName,
         CAST(NULL AS CHAR) AS StaffMobileNo, SUM(l.TotalItem) AS TotalItem,
         SUM(l.TotalAmount) AS TotalAmount, SUM(l.Discount) AS Discount, SUM(l.TotalPaidAmount) AS TotalPaidAmount,
         SUM(l.RecievedAmount) AS RecievedAmount, SUM(l.Balance) AS Balance, SUM(l.Cash) AS Cash, SUM(l.Online) AS Online,
         CAST(NULL AS CHAR) AS PaymentMode, CAST(NULL AS CHAR) AS BankName, CAST(NULL AS CHAR) AS TransactionNo, CAST(NULL AS CHAR) AS Remarks,
         CAST(NULL AS DECIMAL(12,2)) AS PreviousBalance, CAST(NULL AS CHAR) AS ItemName
    FROM tmpBillList l HAVING COUNT(*) > 0;
  SELECT x.* FROM (SELECT l.*, 0 AS IsTotal FROM tmpBillList l UNION ALL SELECT t.*, 1 FROM tmpBillTotal t) x
   ORDER BY x.IsTotal, x.BillNo;
END //
DELIMITER ;

DELIMITER //
-- Sets a bill's totals from its active lines after some were removed; a bill left without
-- lines is deleted, and what its wallet paid is given back.
CREATE OR REPLACE PROCEDURE stockinventory.RecalcSaleBill(IN Id INT)
BEGIN
  UPDATE stockinventory.ItemSaleMaster m
    JOIN (SELECT COUNT(d.Id) AS LineCount, IFNULL(SUM(d.Quantity), 0) AS Qty, IFNULL(SUM(d.TotalAmount), 0) AS Amount
            FROM stockinventory.ItemSaleDetail d WHERE d.ItemSaleMasterId = Id AND d.IsActive = 1) x
     SET m.TotalItem = x.Qty, m.TotalAmount = x.Amount,
         m.TotalPaidAmount = x.Amount - m.Discount + m.PreviousBalance,
         m.Balance = x.Amount - m.Discount + m.PreviousBalance - m.RecievedAmount,
         m.IsActive = IF(x.LineCount = 0, 0, m.IsActive)
   WHERE m.ItemSaleMasterId = Id;
  DELETE t FROM stockinventory.WalletTransaction t
    JOIN stockinventory.ItemSaleMaster m ON m.ItemSaleMasterId = t.ItemSaleMasterId AND m.IsActive = 0
   WHERE t.ItemSaleMasterId = Id;
END //

-- Deletes bill SaleId of BranchId (and gives back what a wallet paid for it).
CREATE OR REPLACE PROCEDURE stockinventory.DeleteSaleBillMaster(
  IN SaleId INT, IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE stockinventory.ItemSaleMaster m SET m.IsActive = 0
   WHERE m.ItemSaleMasterId = SaleId AND m.BranchId = BranchId AND m.IsActive = 1;
  IF ROW_COUNT() = 0 THEN
    SET Rcode = 0, Rmessage = 'Bill not found';
  ELSE
    DELETE t FROM stockinventory.WalletTransaction t WHERE t.ItemSaleMasterId = SaleId;
    SET Rcode = 1, Rmessage = 'Bill deleted successfully';
  END IF;
END //

-- Action: DELETE removes from bill Id of BranchId its lines named ItemName (all lines when
-- ItemName is empty) and sets the bill's totals from the rest; UPDATE sets the bill's TotalItem,
-- TotalAmount (TotalAmt) and BillDate (kept when NULL), and its balance with them.
CREATE OR REPLACE PROCEDURE examptc.DeleteSaleBillMasterStudentwise(
  IN Id INT, IN BranchId INT, IN Action VARCHAR(20), IN ItemName VARCHAR(200), IN TotalItem INT, IN TotalAmt DECIMAL(12,2),
  IN BillDate VARCHAR(30), IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM stockinventory.ItemSaleMaster m WHERE m.ItemSaleMasterId = Id AND m.BranchId = BranchId AND m.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Bill not found';
  ELSEIF Action = 'DELETE' THEN
    UPDATE stockinventory.ItemSaleDetail d
      LEFT JOIN stockinventory.ItemGroupMaster g ON g.Id = d.GroupId
      LEFT JOIN stockinventory.ItemBrandMaster ib ON ib.ItemBrandMasterId = d.ItemBrandId
      LEFT JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
       SET d.IsActive = 0
     WHERE d.ItemSaleMasterId = Id AND d.IsActive = 1
       AND (IFNULL(ItemName, '') = '' OR COALESCE(i.ItemName, d.ItemName, g.GroupName) = ItemName);
    IF ROW_COUNT() = 0 THEN
      SET Rcode = 0, Rmessage = 'Item not found in this bill';
    ELSE
      CALL stockinventory.RecalcSaleBill(Id);
      SET Rcode = 1, Rmessage = 'Deleted successfully';
    END IF;
  ELSEIF Action = 'UPDATE' THEN
    UPDATE stockinventory.ItemSaleMaster m
       SET m.TotalItem = IFNULL(TotalItem, m.TotalItem), m.TotalAmount = IFNULL(TotalAmt, m.TotalAmount),
           m.BillDate = IFNULL(stockinventory.ToDate(BillDate), m.BillDate),
           m.TotalPaidAmount = IFNULL(TotalAmt, m.TotalAmount) - m.Discount + m.PreviousBalance,
           m.Balance = IFNULL(TotalAmt, m.TotalAmount) - m.Discount + m.PreviousBalance - m.RecievedAmount,
           m.IpAddress = IpAddress
     WHERE m.ItemSaleMasterId = Id;
    SET Rcode = 1, Rmessage = 'Updated successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- The lines of StudentId's active bills from FromDate to ToDate (either open when NULL).
CREATE OR REPLACE PROCEDURE stockinventory.GetStudentWiseSaleList(
  IN BranchId INT, IN StudentId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT m.ItemSaleMasterId, m.BillNo, DATE_FORMAT(m.BillDate, '%d-%m-%Y') AS BillDate, m.StudentId, s.StudentName, s.AdmissionNumber,
         d.Id, COALESCE(i.ItemName, d.ItemName, g.GroupName) AS ItemName, d.Quantity, d.SalePrice, d.TotalAmount,
         m.TotalAmount AS BillAmount, m.RecievedAmount, m.Balance, m.PaymentMode
    FROM stockinventory.ItemSaleMaster m
    JOIN stockinventory.ItemSaleDetail d ON d.ItemSaleMasterId = m.ItemSaleMasterId AND d.IsActive = 1
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
    LEFT JOIN stockinventory.ItemGroupMaster g ON g.Id = d.GroupId
    LEFT JOIN stockinventory.ItemBrandMaster ib ON ib.ItemBrandMasterId = d.ItemBrandId
    LEFT JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
   WHERE m.BranchId = BranchId AND m.StudentId = StudentId AND m.IsActive = 1
     AND (FromDate IS NULL OR m.BillDate >= stockinventory.ToDate(FromDate))
     AND (ToDate IS NULL OR m.BillDate <= stockinventory.ToDate(ToDate))
   ORDER BY m.BillDate, m.BillNo, d.Id;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Sale lines of the branch's active student bills, dates sent as MM-dd-yyyy (open when NULL),
-- narrowed to admission numbers FromAdm..ToAdm, fee group, hostel and house when given; then
-- the item-wise totals of those lines.
CREATE OR REPLACE PROCEDURE stockinventory.GetStudentSaleListReport(
  IN BranchId INT, IN FromDate VARCHAR(30), IN ToDate VARCHAR(30), IN FromAdm VARCHAR(50), IN ToAdm VARCHAR(50),
  IN FeeGroupId INT, IN HostelId INT, IN HouseName VARCHAR(100), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tmpSaleReport AS
  SELECT ROW_NUMBER() OVER (ORDER BY m.BillDate, m.BillNo, d.Id) AS RowNo,
         COALESCE(i.ItemName, d.ItemName, g.GroupName) AS ItemName, m.StudentId, s.AdmissionNumber, b.BranchName AS DisplayBranchName,
         m.BranchId, m.BillNo, s.StudentName, s.FatherName, s.MobileNo1 AS StudentMobileNo, c.ClassName AS Class, sec.SectionName AS Section,
         s.RollNo, m.TotalItem AS RollNoTotalItem, d.TotalAmount, m.PaymentMode, DATE_FORMAT(m.BillDate, '%d-%m-%Y') AS BillDate,
         d.Quantity, d.SalePrice
    FROM stockinventory.ItemSaleMaster m
    JOIN stockinventory.ItemSaleDetail d ON d.ItemSaleMasterId = m.ItemSaleMasterId AND d.IsActive = 1
    JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
    LEFT JOIN dbo.BranchMaster b ON b.BranchId = m.BranchId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN stockinventory.ItemGroupMaster g ON g.Id = d.GroupId
    LEFT JOIN stockinventory.ItemBrandMaster ib ON ib.ItemBrandMasterId = d.ItemBrandId
    LEFT JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
   WHERE m.BranchId = BranchId AND m.IsActive = 1
     AND (IFNULL(FromDate, '') = '' OR m.BillDate >= STR_TO_DATE(FromDate, '%m-%d-%Y'))
     AND (IFNULL(ToDate, '') = '' OR m.BillDate <= STR_TO_DATE(ToDate, '%m-%d-%Y'))
     AND (IFNULL(FromAdm, '') = '' OR CAST(s.AdmissionNumber AS UNSIGNED) >= CAST(FromAdm AS UNSIGNED))
     AND (IFNULL(ToAdm, '') = '' OR CAST(s.AdmissionNumber AS UNSIGNED) <= CAST(ToAdm AS UNSIGNED))
     AND (IFNULL(FeeGroupId, 0) = 0 OR s.FeeGroupId = FeeGroupId)
     AND (IFNULL(HostelId, 0) = 0 OR s.HostelId = HostelId)
     AND (IFNULL(HouseName, '') = '' OR s.HouseName = HouseName);
  SET Rcode = IF((SELECT COUNT(*) FROM tmpSaleReport) > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Success', 'No record found');
  SELECT r.* FROM tmpSaleReport r ORDER BY r.RowNo;
  SELECT r.ItemName, SUM(r.Quantity) AS Quantity, SUM(r.TotalAmount) AS TotalAmount, COUNT(DISTINCT r.StudentId) AS Students
    FROM tmpSaleReport r GROUP BY r.ItemName ORDER BY r.ItemName;
END //

-- Item-wise totals of the branch's active bills, then the lines they sum.
CREATE OR REPLACE PROCEDURE stockinventory.GetMultiItemTransReport(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tmpItemTrans AS
  SELECT m.BillNo, DATE_FORMAT(m.BillDate, '%d-%m-%Y') AS BillDate, m.StudentId, m.StaffId,
         IFNULL(s.StudentName, st.StaffName) AS Name, s.AdmissionNumber,
         COALESCE(i.ItemName, d.ItemName, g.GroupName) AS ItemName, d.Quantity, d.SalePrice, d.TotalAmount
    FROM stockinventory.ItemSaleMaster m
    JOIN stockinventory.ItemSaleDetail d ON d.ItemSaleMasterId = m.ItemSaleMasterId AND d.IsActive = 1
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = m.StudentId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = m.StaffId
    LEFT JOIN stockinventory.ItemGroupMaster g ON g.Id = d.GroupId
    LEFT JOIN stockinventory.ItemBrandMaster ib ON ib.ItemBrandMasterId = d.ItemBrandId
    LEFT JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
   WHERE m.BranchId = BranchId AND m.IsActive = 1;
  SET Rcode = IF((SELECT COUNT(*) FROM tmpItemTrans) > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Success', 'No record found');
  SELECT t.ItemName, SUM(t.Quantity) AS Quantity, SUM(t.TotalAmount) AS TotalAmount, COUNT(*) AS Transactions
    FROM tmpItemTrans t GROUP BY t.ItemName ORDER BY t.ItemName;
  SELECT t.* FROM tmpItemTrans t ORDER BY t.BillNo, t.ItemName;
END //

-- Item-wise totals of what StudentId bought on the branch's active bills.
CREATE OR REPLACE PROCEDURE stockinventory.GetParticularStudentItemsDetails(
  IN BranchId INT, IN StudentId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT m.StudentId, COALESCE(i.ItemName, d.ItemName, g.GroupName) AS ItemName, SUM(d.Quantity) AS Quantity,
         SUM(d.TotalAmount) AS TotalAmount, DATE_FORMAT(MAX(m.BillDate), '%d-%m-%Y') AS LastBillDate
    FROM stockinventory.ItemSaleMaster m
    JOIN stockinventory.ItemSaleDetail d ON d.ItemSaleMasterId = m.ItemSaleMasterId AND d.IsActive = 1
    LEFT JOIN stockinventory.ItemGroupMaster g ON g.Id = d.GroupId
    LEFT JOIN stockinventory.ItemBrandMaster ib ON ib.ItemBrandMasterId = d.ItemBrandId
    LEFT JOIN stockinventory.ItemMaster i ON i.ItemMasterId = ib.ItemMasterId
   WHERE m.BranchId = BranchId AND m.StudentId = StudentId AND m.IsActive = 1
   GROUP BY m.StudentId, COALESCE(i.ItemName, d.ItemName, g.GroupName)
   ORDER BY ItemName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Bills the rows of an uploaded sheet (UploadExcelEntry: [{AdmNo, ItemName, rownum, unitprice,
-- Qty, TotalAmount, BillDate}]): one bill per student and date, carrying the student's previous
-- balance, nothing paid. Nothing is saved when a row's admission number is not a student of
-- the branch (Rmessage names the row).
CREATE OR REPLACE PROCEDURE stockinventory.SaveUploadExcelEntry(
  IN UploadExcelEntry JSON, IN BranchId INT, IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDone INT DEFAULT 0;
  DECLARE vBad INT;
  DECLARE vCount INT DEFAULT 0;
  DECLARE vStudentId INT;
  DECLARE vDate DATE;
  DECLARE vQty INT;
  DECLARE vAmount DECIMAL(12,2);
  DECLARE vPrev DECIMAL(12,2);
  DECLARE vId INT;
  DECLARE cBills CURSOR FOR
    SELECT x.StudentId, x.BillDate, SUM(x.Qty), SUM(x.TotalAmount) FROM tmpUpload x GROUP BY x.StudentId, x.BillDate ORDER BY x.BillDate, x.StudentId;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET vDone = 1;
  CREATE OR REPLACE TEMPORARY TABLE tmpUpload AS
  SELECT t.rownum, t.AdmNo, t.ItemName, IFNULL(t.unitprice, 0) AS unitprice, IFNULL(t.Qty, 0) AS Qty, IFNULL(t.TotalAmount, 0) AS TotalAmount,
         stockinventory.ToDate(t.BillDate) AS BillDate,
         (SELECT s.StudentMasterId FROM dbo.StudentMaster s WHERE s.BranchId = BranchId AND s.AdmissionNumber = t.AdmNo LIMIT 1) AS StudentId
    FROM JSON_TABLE(UploadExcelEntry, '$[*]' COLUMNS (AdmNo VARCHAR(50) PATH '$.AdmNo', ItemName VARCHAR(200) PATH '$.ItemName',
           rownum INT PATH '$.rownum', unitprice DECIMAL(12,2) PATH '$.unitprice', Qty INT PATH '$.Qty',
           TotalAmount DECIMAL(12,2) PATH '$.TotalAmount', BillDate VARCHAR(30) PATH '$.BillDate')) t;
  SELECT MIN(x.rownum) INTO vBad FROM tmpUpload x WHERE x.StudentId IS NULL OR IFNULL(x.ItemName, '') = '';
  IF (SELECT COUNT(*) FROM tmpUpload) = 0 THEN
    SET Rcode = 0, Rmessage = 'No rows to upload';
  ELSEIF vBad IS NOT NULL THEN
    SET Rcode = 0, Rmessage = CONCAT('Row ', vBad, ': admission number or item not found');
  ELSE
    OPEN cBills;
    bill: LOOP
      FETCH cBills INTO vStudentId, vDate, vQty, vAmount;
      IF vDone = 1 THEN LEAVE bill; END IF;
      SET vPrev = stockinventory.PersonBalance(vStudentId, NULL);
      CALL stockinventory.AddSaleBill(BranchId, vStudentId, NULL, vDate, vQty, vAmount, 0, vAmount + vPrev, 0, vAmount + vPrev, vPrev,
           'Cash', NULL, NULL, NULL, 'Uploaded', CreatedBy, IpAddress, vId, Rcode, Rmessage);
      INSERT INTO stockinventory.ItemSaleDetail (ItemSaleMasterId, ItemName, Quantity, SalePrice, TotalAmount, BillDate)
      SELECT vId, x.ItemName, x.Qty, x.unitprice, x.TotalAmount, x.BillDate FROM tmpUpload x
       WHERE x.StudentId = vStudentId AND x.BillDate <=> vDate ORDER BY x.rownum;
      SET vCount = vCount + 1;
    END LOOP;
    CLOSE cBills;
    SET Rcode = 1, Rmessage = CONCAT(vCount, ' bill(s) saved successfully');
  END IF;
END //

-- Action: DELETE removes the lines of item variant ItemBrandId from every active bill and sets
-- those bills' totals from what is left. Rcode 0 when no bill has it.
CREATE OR REPLACE PROCEDURE stockinventory.deleteMultipleItems(
  IN ItemBrandId INT, IN Action VARCHAR(20), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vDone INT DEFAULT 0;
  DECLARE vId INT;
  DECLARE cBills CURSOR FOR SELECT DISTINCT d.ItemSaleMasterId FROM stockinventory.ItemSaleDetail d
    JOIN stockinventory.ItemSaleMaster m ON m.ItemSaleMasterId = d.ItemSaleMasterId AND m.IsActive = 1
   WHERE d.ItemBrandId = ItemBrandId AND d.GroupId = 0 AND d.IsActive = 1;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET vDone = 1;
  IF Action <> 'DELETE' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  ELSE
    CREATE OR REPLACE TEMPORARY TABLE tmpBills (Id INT PRIMARY KEY);
    OPEN cBills;
    bill: LOOP
      FETCH cBills INTO vId;
      IF vDone = 1 THEN LEAVE bill; END IF;
      INSERT INTO tmpBills VALUES (vId);
    END LOOP;
    CLOSE cBills;
    IF (SELECT COUNT(*) FROM tmpBills) = 0 THEN
      SET Rcode = 0, Rmessage = 'Item not found in any bill';
    ELSE
      UPDATE stockinventory.ItemSaleDetail d SET d.IsActive = 0
       WHERE d.ItemBrandId = ItemBrandId AND d.GroupId = 0 AND d.ItemSaleMasterId IN (SELECT b.Id FROM tmpBills b);
      SET vDone = 0;
      BEGIN
        DECLARE cRecalc CURSOR FOR SELECT b.Id FROM tmpBills b;
        OPEN cRecalc;
        recalc: LOOP
          FETCH cRecalc INTO vId;
          IF vDone = 1 THEN LEAVE recalc; END IF;
          CALL stockinventory.RecalcSaleBill(vId);
        END LOOP;
        CLOSE cRecalc;
      END;
      SET Rcode = 1, Rmessage = CONCAT('Item deleted from ', (SELECT COUNT(*) FROM tmpBills), ' bill(s)');
    END IF;
  END IF;
END //

-- Each active student of ClassId and SectionId (SecId, from the other caller; all when 0) with
-- what they owe on their sale bills.
CREATE OR REPLACE PROCEDURE dbo.InventoryStudentBalance(
  IN BranchId INT, IN ClassId INT, IN SecId INT, IN SectionId INT, OUT Rmessage VARCHAR(500), OUT Rcode INT)
BEGIN
  DECLARE vSectionId INT DEFAULT IFNULL(NULLIF(SecId, 0), IFNULL(SectionId, 0));
  SELECT s.StudentMasterId AS StudentId, s.StudentName, s.AdmissionNumber, s.FatherName, s.MobileNo1 AS StudentMobileNo,
         c.ClassName AS Class, sec.SectionName AS Section, NULL AS StaffName, NULL AS StaffMobileNo, NULL AS StaffId,
         stockinventory.PersonBalance(s.StudentMasterId, NULL) AS Balance
    FROM dbo.StudentMaster s
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
   WHERE s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
     AND (vSectionId = 0 OR s.SectionId = vSectionId)
   ORDER BY c.ClassName, sec.SectionName, s.StudentName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //
DELIMITER ;

DELIMITER //
-- ===================================================================== wallets
-- Creates the wallet numbers in WalletNoList ([{IndexNo, walletNo}]) for BranchId, each with a
-- four-digit password; nothing is created when one of them is already there.
CREATE OR REPLACE PROCEDURE stockinventory.CreateNewwallet(
  IN WalletNoList JSON, IN BranchId INT, IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vTaken VARCHAR(50);
  SELECT t.walletNo INTO vTaken
    FROM JSON_TABLE(WalletNoList, '$[*]' COLUMNS (walletNo VARCHAR(50) PATH '$.walletNo')) t
    JOIN stockinventory.WalletMaster w ON w.walletNo = TRIM(t.walletNo)
   LIMIT 1;
  IF IFNULL(JSON_LENGTH(WalletNoList), 0) = 0 THEN
    SET Rcode = 0, Rmessage = 'No wallet number given';
  ELSEIF vTaken IS NOT NULL THEN
    SET Rcode = 0, Rmessage = CONCAT('Wallet no ', vTaken, ' already exists');
  ELSE
    INSERT INTO stockinventory.WalletMaster (BranchId, walletNo, Password, CreatedBy, IpAddress)
    SELECT BranchId, TRIM(t.walletNo), LPAD(FLOOR(RAND() * 10000), 4, '0'), CreatedBy, IpAddress
      FROM JSON_TABLE(WalletNoList, '$[*]' COLUMNS (IndexNo INT PATH '$.IndexNo', walletNo VARCHAR(50) PATH '$.walletNo')) t
     WHERE IFNULL(TRIM(t.walletNo), '') <> ''
     ORDER BY t.IndexNo;
    SET Rcode = 1, Rmessage = CONCAT(ROW_COUNT(), ' wallet(s) created successfully');
  END IF;
END //

-- The branch's wallets not assigned to anyone, then those that are.
CREATE OR REPLACE PROCEDURE stockinventory.GetwalletList(IN BranchId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT w.walletId, w.walletNo, w.Password, w.IsLocked FROM stockinventory.WalletMaster w
   WHERE w.BranchId = BranchId AND NOT EXISTS (SELECT 1 FROM stockinventory.WalletUser u WHERE u.walletId = w.walletId AND u.IsActive = 1)
   ORDER BY w.walletNo;
  SELECT w.walletId, w.walletNo, w.Password, w.IsLocked FROM stockinventory.WalletMaster w
   WHERE w.BranchId = BranchId AND EXISTS (SELECT 1 FROM stockinventory.WalletUser u WHERE u.walletId = w.walletId AND u.IsActive = 1)
   ORDER BY w.walletNo;
  SET Rcode = 1, Rmessage = 'Success';
END //

-- The holders of the wallets in tmpWallet (walletId) with what each wallet holds.
CREATE OR REPLACE PROCEDURE stockinventory.WalletUserResult()
BEGIN
  SELECT u.Id, u.walletId, w.walletNo, IFNULL(s.StudentName, st.StaffName) AS Name, IFNULL(s.ImagePath, st.ImagePath) AS ImagePath,
         u.StudentId, u.StaffId, c.ClassName, sec.SectionName, stockinventory.WalletBalance(u.walletId) AS Amount,
         DATE_FORMAT(u.CreateOn, '%d-%m-%Y') AS CreateOn, u.AccountType, IFNULL(s.MobileNo1, st.MobileNo1) AS MobileNo, s.FatherName
    FROM stockinventory.WalletUser u
    JOIN tmpWallet t ON t.walletId = u.walletId
    JOIN stockinventory.WalletMaster w ON w.walletId = u.walletId
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = u.StudentId
    LEFT JOIN dbo.ClassMaster c ON c.ClassId = s.ClassId
    LEFT JOIN dbo.SectionMaster sec ON sec.SectionId = s.SectionId
    LEFT JOIN dbo.StaffMaster st ON st.StaffMasterId = u.StaffId
   WHERE u.IsActive = 1
   ORDER BY w.walletNo;
END //

-- Who holds WalletId and what it holds.
CREATE OR REPLACE PROCEDURE stockinventory.GetWalletUserDetails(IN WalletId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tmpWallet (walletId INT PRIMARY KEY);
  INSERT INTO tmpWallet VALUES (WalletId);
  SET Rcode = IF(EXISTS (SELECT 1 FROM stockinventory.WalletUser u WHERE u.walletId = WalletId AND u.IsActive = 1), 1, 0),
      Rmessage = IF(Rcode = 1, 'Success', 'Wallet is not assigned');
  CALL stockinventory.WalletUserResult();
END //

-- Action: GET lists the wallet holders of AccountType (student and studentassign: students of
-- ClassId/SectionId, all classes when 0; staffassign and staff: staff) and then those of them
-- without a wallet; ASSIGN gives WalletId to StudentId (AccountType student) or StaffId, with
-- Amount as its opening credit (a wallet already held, or a holder that has one, is refused);
-- UNASSIGN takes WalletId back. Both then list as GET does.
CREATE OR REPLACE PROCEDURE stockinventory.AssignWallettoUser(
  IN Action VARCHAR(20), IN AccountType VARCHAR(20), IN BranchId INT, IN CreatedBy INT, IN IpAddress VARCHAR(50),
  IN WalletId INT, IN Amount DECIMAL(12,2), IN StudentId INT, IN StaffId INT, IN ClassId INT, IN SectionId INT,
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vStudent INT DEFAULT AccountType IN ('student', 'studentassign');
  SET Rcode = 1, Rmessage = 'Success';
  IF Action = 'ASSIGN' THEN
    IF NOT EXISTS (SELECT 1 FROM stockinventory.WalletMaster w WHERE w.walletId = WalletId AND w.BranchId = BranchId) THEN
      SET Rcode = 0, Rmessage = 'Wallet not found';
    ELSEIF EXISTS (SELECT 1 FROM stockinventory.WalletUser u WHERE u.walletId = WalletId AND u.IsActive = 1) THEN
      SET Rcode = 0, Rmessage = 'Wallet is already assigned';
    ELSEIF (vStudent AND NOT EXISTS (SELECT 1 FROM dbo.StudentMaster s WHERE s.StudentMasterId = StudentId AND s.BranchId = BranchId))
        OR (NOT vStudent AND NOT EXISTS (SELECT 1 FROM dbo.StaffMaster st WHERE st.StaffMasterId = StaffId AND st.BranchId = BranchId)) THEN
      SET Rcode = 0, Rmessage = IF(vStudent, 'Student not found', 'Staff not found');
    ELSEIF EXISTS (SELECT 1 FROM stockinventory.WalletUser u WHERE u.IsActive = 1
                    AND ((vStudent AND u.StudentId = StudentId) OR (NOT vStudent AND u.StaffId = StaffId))) THEN
      SET Rcode = 0, Rmessage = 'A wallet is already assigned to this user';
    ELSE
      INSERT INTO stockinventory.WalletUser (walletId, AccountType, StudentId, StaffId, CreatedBy, IpAddress)
      VALUES (WalletId, IF(vStudent, 'Student', 'Staff'), IF(vStudent, StudentId, NULL), IF(vStudent, NULL, StaffId), CreatedBy, IpAddress);
      IF IFNULL(Amount, 0) > 0 THEN
        INSERT INTO stockinventory.WalletTransaction (walletId, TransactionType, CreditType, Amount, Remarks, CreatedBy, IpAddress)
        VALUES (WalletId, 'Credit', 'Opening', Amount, 'Opening amount', CreatedBy, IpAddress);
      END IF;
      SET Rmessage = 'Wallet assigned successfully';
    END IF;
  ELSEIF Action = 'UNASSIGN' THEN
    UPDATE stockinventory.WalletUser u SET u.IsActive = 0 WHERE u.walletId = WalletId AND u.IsActive = 1;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Wallet unassigned successfully', 'Wallet is not assigned');
  ELSEIF Action <> 'GET' THEN
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;

  CREATE OR REPLACE TEMPORARY TABLE tmpWallet (walletId INT PRIMARY KEY);
  INSERT INTO tmpWallet
  SELECT u.walletId FROM stockinventory.WalletUser u
    JOIN stockinventory.WalletMaster w ON w.walletId = u.walletId AND w.BranchId = BranchId
    LEFT JOIN dbo.StudentMaster s ON s.StudentMasterId = u.StudentId
   WHERE u.IsActive = 1
     AND IF(vStudent, u.StudentId IS NOT NULL AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId) AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId),
            u.StaffId IS NOT NULL);
  CALL stockinventory.WalletUserResult();
  SELECT s.StudentMasterId AS StudentId, NULL AS StaffId, s.StudentName AS Name, s.FatherName, s.ImagePath, s.RollNo, s.AdmissionNumber,
         s.MobileNo1 AS MobileNo
    FROM dbo.StudentMaster s
   WHERE vStudent AND s.BranchId = BranchId AND s.IsActive = 1 AND (IFNULL(ClassId, 0) = 0 OR s.ClassId = ClassId)
     AND (IFNULL(SectionId, 0) = 0 OR s.SectionId = SectionId)
     AND NOT EXISTS (SELECT 1 FROM stockinventory.WalletUser u WHERE u.StudentId = s.StudentMasterId AND u.IsActive = 1)
  UNION ALL
  SELECT NULL, st.StaffMasterId, st.StaffName, NULL, st.ImagePath, NULL, NULL, st.MobileNo1
    FROM dbo.StaffMaster st
   WHERE NOT vStudent AND st.BranchId = BranchId AND st.IsActive = 1
     AND NOT EXISTS (SELECT 1 FROM stockinventory.WalletUser u WHERE u.StaffId = st.StaffMasterId AND u.IsActive = 1);
END //

-- Locks (IsLocked 1) or unlocks WalletId.
CREATE OR REPLACE PROCEDURE stockinventory.LockUnlockWallet(
  IN WalletId INT, IN IsLocked INT, IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  UPDATE stockinventory.WalletMaster w
     SET w.IsLocked = IF(IFNULL(IsLocked, 0) = 1, 1, 0), w.UpdatedBy = CreatedBy, w.UpdatedOn = NOW(), w.IpAddress = IpAddress
   WHERE w.walletId = WalletId;
  IF NOT EXISTS (SELECT 1 FROM stockinventory.WalletMaster w WHERE w.walletId = WalletId) THEN
    SET Rcode = 0, Rmessage = 'Wallet not found';
  ELSE
    SET Rcode = 1, Rmessage = IF(IFNULL(IsLocked, 0) = 1, 'Wallet locked successfully', 'Wallet unlocked successfully');
  END IF;
END //

-- Credits Amount to WalletId, which must be assigned and unlocked.
CREATE OR REPLACE PROCEDURE stockinventory.CreditWallet(
  IN Remarks VARCHAR(500), IN WalletId INT, IN Amount DECIMAL(12,2), IN CreatedBy INT, IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF IFNULL(Amount, 0) <= 0 THEN
    SET Rcode = 0, Rmessage = 'Amount must be more than zero';
  ELSEIF NOT EXISTS (SELECT 1 FROM stockinventory.WalletUser u WHERE u.walletId = WalletId AND u.IsActive = 1) THEN
    SET Rcode = 0, Rmessage = 'Wallet is not assigned';
  ELSEIF EXISTS (SELECT 1 FROM stockinventory.WalletMaster w WHERE w.walletId = WalletId AND w.IsLocked = 1) THEN
    SET Rcode = 0, Rmessage = 'Wallet is locked';
  ELSE
    INSERT INTO stockinventory.WalletTransaction (walletId, TransactionType, CreditType, Amount, Remarks, CreatedBy, IpAddress)
    VALUES (WalletId, 'Credit', 'Recharge', Amount, Remarks, CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Wallet credited successfully';
  END IF;
END //

-- Action: BYWALLETID, BYSTUDENTID, BYSTAFFID pick the wallet (a person's current one); its
-- transactions, then its credit and debit totals and balance.
CREATE OR REPLACE PROCEDURE stockinventory.GetWalletTransaction(
  IN Action VARCHAR(20), IN WalletId INT, IN StudentId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vWalletId INT DEFAULT CASE
    WHEN Action = 'BYWALLETID' THEN WalletId
    WHEN Action = 'BYSTUDENTID' THEN (SELECT u.walletId FROM stockinventory.WalletUser u WHERE u.StudentId = StudentId AND u.IsActive = 1 LIMIT 1)
    WHEN Action = 'BYSTAFFID' THEN (SELECT u.walletId FROM stockinventory.WalletUser u WHERE u.StaffId = StaffId AND u.IsActive = 1 LIMIT 1) END;
  SELECT t.TransactionId, t.walletId, t.TransactionType, t.CreditType, t.DebitType, t.Amount, t.Remarks,
         DATE_FORMAT(t.TransactionDate, '%d-%m-%Y %H:%i') AS TransactionDate
    FROM stockinventory.WalletTransaction t WHERE t.walletId = vWalletId ORDER BY t.TransactionId;
  SELECT w.walletId, IFNULL(SUM(IF(t.TransactionType = 'Credit', t.Amount, 0)), 0) AS TotalCreditAmount,
         IFNULL(SUM(IF(t.TransactionType = 'Debit', t.Amount, 0)), 0) AS TotalDebitAmount,
         IFNULL(SUM(IF(t.TransactionType = 'Credit', t.Amount, -t.Amount)), 0) AS WalletBalance
    FROM stockinventory.WalletMaster w
    LEFT JOIN stockinventory.WalletTransaction t ON t.walletId = w.walletId
   WHERE w.walletId = vWalletId
   GROUP BY w.walletId;
  SET Rcode = IF(vWalletId IS NULL, 0, 1), Rmessage = IF(vWalletId IS NULL, 'Wallet not found', 'Success');
END //

-- Action: STUDENT (StudentId) or STAFF (StaffId): the person's current wallet and its balance.
CREATE OR REPLACE PROCEDURE dbo.GetWalletIdByStaffIdStudentId(
  IN Action VARCHAR(20), IN StudentId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT w.walletId AS walletid, w.walletNo AS walletno, stockinventory.WalletBalance(w.walletId) AS WalletBalance, w.IsLocked
    FROM stockinventory.WalletUser u
    JOIN stockinventory.WalletMaster w ON w.walletId = u.walletId
   WHERE u.IsActive = 1
     AND ((Action = 'STUDENT' AND u.StudentId = StudentId) OR (Action = 'STAFF' AND u.StaffId = StaffId));
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No wallet found');
END //
DELIMITER ;

DELIMITER //
-- ===================================================================== assets
-- Pieces of AssetNameId in store: bought on active purchases less those handed to staff.
CREATE OR REPLACE FUNCTION dbo.AssetStock(AssetNameId INT) RETURNS INT
  RETURN IFNULL((SELECT SUM(a.AssetQuantity) FROM dbo.AssetMaster a WHERE a.AssetNameId = AssetNameId AND a.IsActive = 1), 0)
       - IFNULL((SELECT SUM(x.AssetQuantity) FROM dbo.AssignAsset x WHERE x.AssetNameId = AssetNameId AND x.AssetStatus = 'Assigned'), 0);

CREATE OR REPLACE PROCEDURE dbo.GetAssetCategory(IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT c.CategoryId, c.CategoryName FROM dbo.AssetCategory c
   WHERE c.SchoolId = SchoolId AND c.IsActive = 1 ORDER BY c.CategoryName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action: SAVE adds an asset type to CategoryId (a name already there is refused), UPDATE
-- changes AssetTypeId, DELETE makes it inactive.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateAssetType(
  IN Action VARCHAR(20), IN AssetTypeId INT, IN SchoolId INT, IN CategoryId INT, IN AssetTypeName VARCHAR(200),
  IN CreatedBy INT, IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(AssetTypeName), '') = ''
      OR NOT EXISTS (SELECT 1 FROM dbo.AssetCategory c WHERE c.CategoryId = CategoryId AND c.SchoolId = SchoolId)) THEN
    SET Rcode = 0, Rmessage = 'Asset type name and a category of the school are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM dbo.AssetType t WHERE t.CategoryId = CategoryId
          AND t.AssetTypeName = TRIM(AssetTypeName) AND t.AssetTypeId <> IFNULL(AssetTypeId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Asset type already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.AssetType (SchoolId, CategoryId, AssetTypeName, CreatedBy, IpAddress)
    VALUES (SchoolId, CategoryId, TRIM(AssetTypeName), CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Asset type saved successfully';
  ELSEIF Action IN ('UPDATE', 'DELETE') THEN
    UPDATE dbo.AssetType t
       SET t.CategoryId = IF(Action = 'UPDATE', CategoryId, t.CategoryId),
           t.AssetTypeName = IF(Action = 'UPDATE', TRIM(AssetTypeName), t.AssetTypeName),
           t.IsActive = IF(Action = 'DELETE', 0, t.IsActive), t.UpdatedBy = CreatedBy, t.UpdatedOn = NOW(), t.IpAddress = IpAddress
     WHERE t.AssetTypeId = AssetTypeId AND t.SchoolId = SchoolId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0),
        Rmessage = IF(Rcode = 0, 'Asset type not found', IF(Action = 'DELETE', 'Asset type deleted successfully', 'Asset type updated successfully'));
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- The school's asset types of CategoryId (all categories when 0), active or not.
CREATE OR REPLACE PROCEDURE dbo.GetAssetTypeDetail(IN SchoolId INT, IN CategoryId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.AssetTypeId, t.AssetTypeName, t.CategoryId, c.CategoryName, t.IsActive,
         DATE_FORMAT(IFNULL(t.UpdatedOn, t.CreatedOn), '%d-%m-%Y') AS UploadDate,
         COALESCE(u.UserName, CAST(IFNULL(t.UpdatedBy, t.CreatedBy) AS CHAR)) AS ModifiedBy
    FROM dbo.AssetType t
    JOIN dbo.AssetCategory c ON c.CategoryId = t.CategoryId
    LEFT JOIN dbo.UserMaster u ON u.UserId = IFNULL(t.UpdatedBy, t.CreatedBy)
   WHERE t.SchoolId = SchoolId AND (IFNULL(CategoryId, 0) = 0 OR t.CategoryId = CategoryId)
   ORDER BY c.CategoryName, t.AssetTypeName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The active asset types of CategoryId.
CREATE OR REPLACE PROCEDURE dbo.GetAssetType(IN CategoryId INT, IN SchoolId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.AssetTypeId, t.AssetTypeName FROM dbo.AssetType t
   WHERE t.CategoryId = CategoryId AND t.SchoolId = SchoolId AND t.IsActive = 1 ORDER BY t.AssetTypeName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action: SAVE adds a sub-type to AssetTypeId (a name already there is refused), UPDATE
-- changes AssetSubTypeId, DELETE makes it inactive.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateAssetSubType(
  IN Action VARCHAR(20), IN AssetSubTypeId INT, IN AssetTypeId INT, IN AssetSubTypeName VARCHAR(200), IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(AssetSubTypeName), '') = ''
      OR NOT EXISTS (SELECT 1 FROM dbo.AssetType t WHERE t.AssetTypeId = AssetTypeId)) THEN
    SET Rcode = 0, Rmessage = 'Sub-type name and an asset type are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM dbo.AssetSubType s WHERE s.AssetTypeId = AssetTypeId
          AND s.AssetSubTypeName = TRIM(AssetSubTypeName) AND s.AssetSubTypeId <> IFNULL(AssetSubTypeId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Asset sub-type already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.AssetSubType (AssetTypeId, AssetSubTypeName, CreatedBy, IpAddress)
    VALUES (AssetTypeId, TRIM(AssetSubTypeName), CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Asset sub-type saved successfully';
  ELSEIF Action IN ('UPDATE', 'DELETE') THEN
    UPDATE dbo.AssetSubType s
       SET s.AssetTypeId = IF(Action = 'UPDATE', AssetTypeId, s.AssetTypeId),
           s.AssetSubTypeName = IF(Action = 'UPDATE', TRIM(AssetSubTypeName), s.AssetSubTypeName),
           s.IsActive = IF(Action = 'DELETE', 0, s.IsActive), s.UpdatedBy = CreatedBy, s.UpdatedOn = NOW(), s.IpAddress = IpAddress
     WHERE s.AssetSubTypeId = AssetSubTypeId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0),
        Rmessage = IF(Rcode = 0, 'Asset sub-type not found', IF(Action = 'DELETE', 'Asset sub-type deleted successfully', 'Asset sub-type updated successfully'));
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- The sub-types of AssetTypeId, active or not.
CREATE OR REPLACE PROCEDURE dbo.GetAssetSubTypeDetail(IN AssetTypeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.AssetTypeId, t.AssetTypeName, t.CategoryId, c.CategoryName, s.AssetSubTypeId, s.AssetSubTypeName, s.IsActive,
         DATE_FORMAT(IFNULL(s.UpdatedOn, s.CreatedOn), '%d-%m-%Y') AS UploadDate,
         COALESCE(u.UserName, CAST(IFNULL(s.UpdatedBy, s.CreatedBy) AS CHAR)) AS ModifiedBy
    FROM dbo.AssetSubType s
    JOIN dbo.AssetType t ON t.AssetTypeId = s.AssetTypeId
    JOIN dbo.AssetCategory c ON c.CategoryId = t.CategoryId
    LEFT JOIN dbo.UserMaster u ON u.UserId = IFNULL(s.UpdatedBy, s.CreatedBy)
   WHERE s.AssetTypeId = AssetTypeId
   ORDER BY s.AssetSubTypeName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The active sub-types of AssetTypeId.
CREATE OR REPLACE PROCEDURE dbo.GetAssetSubType(IN AssetTypeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT s.AssetSubTypeId, s.AssetSubTypeName FROM dbo.AssetSubType s
   WHERE s.AssetTypeId = AssetTypeId AND s.IsActive = 1 ORDER BY s.AssetSubTypeName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action: SAVE adds an asset name (price, brand, size, weight, colour) to AssetSubTypeId (a name
-- already there is refused), UPDATE changes AssetNameId, DELETE makes it inactive.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateAssetName(
  IN Action VARCHAR(20), IN AssetNameId INT, IN AssetSubTypeId INT, IN AssetName VARCHAR(200), IN Price DECIMAL(12,2),
  IN Brand VARCHAR(100), IN Size VARCHAR(50), IN Weight VARCHAR(50), IN Color VARCHAR(50), IN CreatedBy INT,
  IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(TRIM(AssetName), '') = ''
      OR NOT EXISTS (SELECT 1 FROM dbo.AssetSubType s WHERE s.AssetSubTypeId = AssetSubTypeId)) THEN
    SET Rcode = 0, Rmessage = 'Asset name and a sub-type are required';
  ELSEIF Action IN ('SAVE', 'UPDATE') AND EXISTS (SELECT 1 FROM dbo.AssetName n WHERE n.AssetSubTypeId = AssetSubTypeId
          AND n.AssetName = TRIM(AssetName) AND n.AssetNameId <> IFNULL(AssetNameId, 0)) THEN
    SET Rcode = 0, Rmessage = 'Asset name already exists';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.AssetName (AssetSubTypeId, AssetName, Price, Brand, Size, Weight, Color, CreatedBy, IpAddress)
    VALUES (AssetSubTypeId, TRIM(AssetName), IFNULL(Price, 0), Brand, Size, Weight, Color, CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Asset name saved successfully';
  ELSEIF Action IN ('UPDATE', 'DELETE') THEN
    UPDATE dbo.AssetName n
       SET n.AssetSubTypeId = IF(Action = 'UPDATE', AssetSubTypeId, n.AssetSubTypeId),
           n.AssetName = IF(Action = 'UPDATE', TRIM(AssetName), n.AssetName), n.Price = IF(Action = 'UPDATE', IFNULL(Price, 0), n.Price),
           n.Brand = IF(Action = 'UPDATE', Brand, n.Brand), n.Size = IF(Action = 'UPDATE', Size, n.Size),
           n.Weight = IF(Action = 'UPDATE', Weight, n.Weight), n.Color = IF(Action = 'UPDATE', Color, n.Color),
           n.IsActive = IF(Action = 'DELETE', 0, n.IsActive), n.UpdatedBy = CreatedBy, n.UpdatedOn = NOW(), n.IpAddress = IpAddress
     WHERE n.AssetNameId = AssetNameId;
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0),
        Rmessage = IF(Rcode = 0, 'Asset name not found', IF(Action = 'DELETE', 'Asset name deleted successfully', 'Asset name updated successfully'));
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- The school's asset names narrowed by category, type and sub-type (each any when 0).
CREATE OR REPLACE PROCEDURE dbo.GetAssetNameDetail(
  IN SchoolId INT, IN CategoryId INT, IN AssetTypeId INT, IN AssetSubTypeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT t.AssetTypeId, t.AssetTypeName, t.CategoryId, c.CategoryName, s.AssetSubTypeId, s.AssetSubTypeName, n.AssetNameId,
         n.AssetName, n.Price, n.Brand, n.Size, n.Color, n.Weight, n.IsActive
    FROM dbo.AssetName n
    JOIN dbo.AssetSubType s ON s.AssetSubTypeId = n.AssetSubTypeId
    JOIN dbo.AssetType t ON t.AssetTypeId = s.AssetTypeId
    JOIN dbo.AssetCategory c ON c.CategoryId = t.CategoryId
   WHERE t.SchoolId = SchoolId AND (IFNULL(CategoryId, 0) = 0 OR t.CategoryId = CategoryId)
     AND (IFNULL(AssetTypeId, 0) = 0 OR t.AssetTypeId = AssetTypeId) AND (IFNULL(AssetSubTypeId, 0) = 0 OR s.AssetSubTypeId = AssetSubTypeId)
   ORDER BY n.AssetName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- The active asset names of AssetSubTypeId.
CREATE OR REPLACE PROCEDURE dbo.GetAssetName(IN AssetSubTypeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT n.AssetNameId, n.AssetName FROM dbo.AssetName n
   WHERE n.AssetSubTypeId = AssetSubTypeId AND n.IsActive = 1 ORDER BY n.AssetName;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //

-- Action: SAVE records a purchase of AssetQuantity pieces of AssetNameId, UPDATE changes
-- purchase AssetId, DELETE makes it inactive (refused when its pieces are out with staff).
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateAssetWithExpiry(
  IN Action VARCHAR(20), IN CreatedBy INT, IN AssetId INT, IN AssetBill VARCHAR(500), IN AssetNameId INT, IN AssetQuantity INT,
  IN AssetAddedDate VARCHAR(30), IN MfgDate VARCHAR(30), IN ExpiryDate VARCHAR(30), IN AssetAmountUnit DECIMAL(12,2),
  IN GST DECIMAL(12,2), IN TotalAmount DECIMAL(12,2), IN Description VARCHAR(1000), IN IpAddress VARCHAR(50),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  DECLARE vOldQty INT DEFAULT IFNULL((SELECT a.AssetQuantity FROM dbo.AssetMaster a WHERE a.AssetId = AssetId AND a.IsActive = 1), 0);
  DECLARE vOldNameId INT DEFAULT (SELECT a.AssetNameId FROM dbo.AssetMaster a WHERE a.AssetId = AssetId);
  IF Action IN ('SAVE', 'UPDATE') AND (IFNULL(AssetQuantity, 0) <= 0
      OR NOT EXISTS (SELECT 1 FROM dbo.AssetName n WHERE n.AssetNameId = AssetNameId)) THEN
    SET Rcode = 0, Rmessage = 'Asset name and a quantity are required';
  ELSEIF Action IN ('UPDATE', 'DELETE') AND vOldNameId IS NULL THEN
    SET Rcode = 0, Rmessage = 'Asset not found';
  ELSEIF Action IN ('UPDATE', 'DELETE')
     AND dbo.AssetStock(vOldNameId) - vOldQty + IF(Action = 'UPDATE' AND AssetNameId = vOldNameId, AssetQuantity, 0) < 0 THEN
    SET Rcode = 0, Rmessage = 'Pieces of this purchase are assigned to staff';
  ELSEIF Action = 'SAVE' THEN
    INSERT INTO dbo.AssetMaster (AssetNameId, AssetBill, AssetQuantity, AssetAddedDate, MfgDate, ExpiryDate, AssetAmountUnit, GST,
           TotalAmount, Description, CreatedBy, IpAddress)
    VALUES (AssetNameId, AssetBill, AssetQuantity, IFNULL(stockinventory.ToDate(AssetAddedDate), CURDATE()), stockinventory.ToDate(MfgDate),
            stockinventory.ToDate(ExpiryDate), IFNULL(AssetAmountUnit, 0), IFNULL(GST, 0), IFNULL(TotalAmount, 0), Description, CreatedBy, IpAddress);
    SET Rcode = 1, Rmessage = 'Asset saved successfully';
  ELSEIF Action = 'UPDATE' THEN
    UPDATE dbo.AssetMaster a
       SET a.AssetNameId = AssetNameId, a.AssetBill = IFNULL(AssetBill, a.AssetBill), a.AssetQuantity = AssetQuantity,
           a.AssetAddedDate = IFNULL(stockinventory.ToDate(AssetAddedDate), a.AssetAddedDate), a.MfgDate = stockinventory.ToDate(MfgDate),
           a.ExpiryDate = stockinventory.ToDate(ExpiryDate), a.AssetAmountUnit = IFNULL(AssetAmountUnit, 0), a.GST = IFNULL(GST, 0),
           a.TotalAmount = IFNULL(TotalAmount, 0), a.Description = Description, a.UpdatedBy = CreatedBy, a.UpdatedOn = NOW(), a.IpAddress = IpAddress
     WHERE a.AssetId = AssetId;
    SET Rcode = 1, Rmessage = 'Asset updated successfully';
  ELSEIF Action = 'DELETE' THEN
    UPDATE dbo.AssetMaster a SET a.IsActive = 0, a.UpdatedBy = CreatedBy, a.UpdatedOn = NOW(), a.IpAddress = IpAddress WHERE a.AssetId = AssetId;
    SET Rcode = 1, Rmessage = 'Asset deleted successfully';
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- As SaveUpdateAssetWithExpiry, without manufacturing and expiry dates.
CREATE OR REPLACE PROCEDURE dbo.SaveUpdateAsset(
  IN Action VARCHAR(20), IN CreatedBy INT, IN AssetId INT, IN AssetBill VARCHAR(500), IN AssetNameId INT, IN AssetQuantity INT,
  IN AssetAddedDate VARCHAR(30), IN AssetAmountUnit DECIMAL(12,2), IN GST DECIMAL(12,2), IN TotalAmount DECIMAL(12,2),
  IN Description VARCHAR(1000), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.SaveUpdateAssetWithExpiry(Action, CreatedBy, AssetId, AssetBill, AssetNameId, AssetQuantity, AssetAddedDate, NULL, NULL,
       AssetAmountUnit, GST, TotalAmount, Description, IpAddress, Rcode, Rmessage);
END //

-- The school's asset purchases narrowed by category, type and sub-type (each any when 0), in
-- tmpAsset; Action GET keeps the active ones, ALL all of them.
CREATE OR REPLACE PROCEDURE dbo.AssetDetailRows(
  IN SchoolId INT, IN CategoryId INT, IN AssetTypeId INT, IN AssetSubTypeId INT, IN Action VARCHAR(20))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE tmpAsset AS
  SELECT a.AssetId, t.AssetTypeId, t.AssetTypeName, t.CategoryId, c.CategoryName, s.AssetSubTypeId, s.AssetSubTypeName, n.AssetNameId,
         n.AssetName, a.AssetQuantity, a.AssetAmountUnit, a.GST, a.TotalAmount, a.Description, a.AssetBill, a.IsActive,
         DATE_FORMAT(a.AssetAddedDate, '%Y-%m-%d') AS Edit_AssetAddedDate, DATE_FORMAT(a.AssetAddedDate, '%d-%m-%Y') AS View_AssetAddedDate,
         COALESCE(cu.UserName, CAST(a.CreatedBy AS CHAR)) AS CreatedBy, COALESCE(uu.UserName, CAST(a.UpdatedBy AS CHAR)) AS UpDatedBy,
         DATE_FORMAT(a.CreatedOn, '%d-%m-%Y %H:%i') AS CreatedOn, DATE_FORMAT(a.UpdatedOn, '%d-%m-%Y %H:%i') AS LastUpdatedOn,
         DATE_FORMAT(a.MfgDate, '%d-%m-%Y') AS MfgDate, DATE_FORMAT(a.ExpiryDate, '%d-%m-%Y') AS ExpiryDate
    FROM dbo.AssetMaster a
    JOIN dbo.AssetName n ON n.AssetNameId = a.AssetNameId
    JOIN dbo.AssetSubType s ON s.AssetSubTypeId = n.AssetSubTypeId
    JOIN dbo.AssetType t ON t.AssetTypeId = s.AssetTypeId
    JOIN dbo.AssetCategory c ON c.CategoryId = t.CategoryId
    LEFT JOIN dbo.UserMaster cu ON cu.UserId = a.CreatedBy
    LEFT JOIN dbo.UserMaster uu ON uu.UserId = a.UpdatedBy
   WHERE t.SchoolId = SchoolId AND (IFNULL(CategoryId, 0) = 0 OR t.CategoryId = CategoryId)
     AND (IFNULL(AssetTypeId, 0) = 0 OR t.AssetTypeId = AssetTypeId) AND (IFNULL(AssetSubTypeId, 0) = 0 OR s.AssetSubTypeId = AssetSubTypeId)
     AND (Action = 'ALL' OR a.IsActive = 1);
END //

-- Action: GET lists the active purchases, ALL every purchase (see AssetDetailRows).
CREATE OR REPLACE PROCEDURE dbo.GetAssetDetail(
  IN SchoolId INT, IN CategoryId INT, IN AssetTypeId INT, IN AssetSubTypeId INT, IN Action VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.AssetDetailRows(SchoolId, CategoryId, AssetTypeId, AssetSubTypeId, IF(Action IN ('GET', 'ALL'), Action, 'NONE'));
  SELECT x.* FROM tmpAsset x WHERE Action IN ('GET', 'ALL') ORDER BY x.AssetId DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0),
      Rmessage = IF(Action NOT IN ('GET', 'ALL'), 'Unknown action', IF(FOUND_ROWS() > 0, 'Success', 'No record found'));
END //

-- As GetAssetDetail, with manufacturing and expiry dates.
CREATE OR REPLACE PROCEDURE dbo.GetAssetDetailNew(
  IN SchoolId INT, IN CategoryId INT, IN AssetTypeId INT, IN AssetSubTypeId INT, IN Action VARCHAR(20),
  OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.GetAssetDetail(SchoolId, CategoryId, AssetTypeId, AssetSubTypeId, Action, Rcode, Rmessage);
END //

-- Every purchase of the school, active or not (see AssetDetailRows).
CREATE OR REPLACE PROCEDURE dbo.GetAllAssetDetail(
  IN SchoolId INT, IN CategoryId INT, IN AssetTypeId INT, IN AssetSubTypeId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  CALL dbo.GetAssetDetail(SchoolId, CategoryId, AssetTypeId, AssetSubTypeId, 'ALL', Rcode, Rmessage);
END //

-- Action: ASSIGN hands AssetQuantity pieces of AssetNameId to StaffId (no more than are in
-- store), UNASSIGN takes assignment AssignAssetId back.
CREATE OR REPLACE PROCEDURE dbo.AssignUnAssignAssetToStaff(
  IN AssignAssetId INT, IN Action VARCHAR(20), IN CreatedBy INT, IN StaffId INT, IN AssetNameId INT, IN AssetQuantity INT,
  IN Description VARCHAR(1000), IN IpAddress VARCHAR(50), OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  IF Action = 'ASSIGN' THEN
    IF NOT EXISTS (SELECT 1 FROM dbo.StaffMaster st WHERE st.StaffMasterId = StaffId) THEN
      SET Rcode = 0, Rmessage = 'Staff not found';
    ELSEIF IFNULL(AssetQuantity, 0) <= 0 OR AssetQuantity > dbo.AssetStock(AssetNameId) THEN
      SET Rcode = 0, Rmessage = CONCAT('Only ', dbo.AssetStock(AssetNameId), ' piece(s) in stock');
    ELSE
      INSERT INTO dbo.AssignAsset (AssetNameId, StaffId, AssetQuantity, Description, AssignBy, IpAddress)
      VALUES (AssetNameId, StaffId, AssetQuantity, Description, CreatedBy, IpAddress);
      SET Rcode = 1, Rmessage = 'Asset assigned successfully';
    END IF;
  ELSEIF Action = 'UNASSIGN' THEN
    UPDATE dbo.AssignAsset x SET x.AssetStatus = 'Returned', x.UnAssignOn = NOW(), x.UnAssignBy = CreatedBy, x.IpAddress = IpAddress
     WHERE x.AssignAssetId = AssignAssetId AND x.AssetStatus = 'Assigned';
    SET Rcode = IF(ROW_COUNT() > 0, 1, 0), Rmessage = IF(Rcode = 1, 'Asset returned successfully', 'Assignment not found');
  ELSE
    SET Rcode = 0, Rmessage = 'Unknown action';
  END IF;
END //

-- Pieces of AssetNameId in store.
CREATE OR REPLACE PROCEDURE dbo.AssetCurrentStock(IN AssetNameId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT n.AssetNameId, dbo.AssetStock(n.AssetNameId) AS CurrentAssetStock FROM dbo.AssetName n WHERE n.AssetNameId = AssetNameId;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'Asset name not found');
END //

-- Assignments of the school's assets narrowed by category, type, sub-type and staff (each any
-- when 0), with who assigned and took them back.
CREATE OR REPLACE PROCEDURE dbo.GetAssignAssetDetail(
  IN SchoolId INT, IN CategoryId INT, IN AssetTypeId INT, IN AssetSubTypeId INT, IN StaffId INT, OUT Rcode INT, OUT Rmessage VARCHAR(500))
BEGIN
  SELECT x.AssignAssetId, t.AssetTypeId, t.AssetTypeName, t.CategoryId, c.CategoryName, s.AssetSubTypeId, s.AssetSubTypeName,
         n.AssetNameId, n.AssetName, st.StaffName, st.StaffType, st.MobileNo1, x.AssetQuantity, x.Description, x.AssetStatus,
         DATE_FORMAT(x.AssignOn, '%d-%m-%Y') AS AssignOn, COALESCE(au.UserName, CAST(x.AssignBy AS CHAR)) AS AssignBy,
         DATE_FORMAT(x.UnAssignOn, '%d-%m-%Y') AS UnAssignOn, COALESCE(uu.UserName, CAST(x.UnAssignBy AS CHAR)) AS UnAssignBy
    FROM dbo.AssignAsset x
    JOIN dbo.StaffMaster st ON st.StaffMasterId = x.StaffId
    JOIN dbo.AssetName n ON n.AssetNameId = x.AssetNameId
    JOIN dbo.AssetSubType s ON s.AssetSubTypeId = n.AssetSubTypeId
    JOIN dbo.AssetType t ON t.AssetTypeId = s.AssetTypeId
    JOIN dbo.AssetCategory c ON c.CategoryId = t.CategoryId
    LEFT JOIN dbo.UserMaster au ON au.UserId = x.AssignBy
    LEFT JOIN dbo.UserMaster uu ON uu.UserId = x.UnAssignBy
   WHERE t.SchoolId = SchoolId AND (IFNULL(CategoryId, 0) = 0 OR t.CategoryId = CategoryId)
     AND (IFNULL(AssetTypeId, 0) = 0 OR t.AssetTypeId = AssetTypeId) AND (IFNULL(AssetSubTypeId, 0) = 0 OR s.AssetSubTypeId = AssetSubTypeId)
     AND (IFNULL(StaffId, 0) = 0 OR x.StaffId = StaffId)
   ORDER BY x.AssignAssetId DESC;
  SET Rcode = IF(FOUND_ROWS() > 0, 1, 0), Rmessage = IF(FOUND_ROWS() > 0, 'Success', 'No record found');
END //
DELIMITER ;
