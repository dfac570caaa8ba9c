-- Document library schema for MariaDB: tables of the entities in DataAccess and their fixed rows.
CREATE TABLE IF NOT EXISTS LibFileStates (
  StateID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(255) NOT NULL,
  Published TINYINT(1) NOT NULL DEFAULT 0,
  AllowedOnCheckIn TINYINT(1) NOT NULL DEFAULT 1,
  DefaultOnCheckIn TINYINT(1) NOT NULL DEFAULT 0,
  AllowedPreviousStates VARCHAR(1024) NULL
);
CREATE TABLE IF NOT EXISTS LibActions (
  ActionID INT NOT NULL PRIMARY KEY,
  Name VARCHAR(64) NOT NULL
);
CREATE TABLE IF NOT EXISTS LibClients (
  ClientID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(255) NOT NULL
);
CREATE TABLE IF NOT EXISTS LibUsers (
  UserID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  DomainUserName VARCHAR(255) NULL,
  UserName VARCHAR(255) NULL,
  DisplayName VARCHAR(255) NULL,
  UserPrincipalName VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS LibFileNodes (
  NodeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ParentNodeID INT NULL,
  Name VARCHAR(255) NOT NULL,
  IsDirectory TINYINT(1) NOT NULL,
  CreatedDateTime BIGINT NOT NULL DEFAULT 0,
  INDEX (ParentNodeID)
);
CREATE TABLE IF NOT EXISTS LibItemBlobs (
  BlobID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Data LONGBLOB NULL
);
CREATE TABLE IF NOT EXISTS LibItemPreviews (
  PreviewID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Data LONGBLOB NULL
);
CREATE TABLE IF NOT EXISTS LibItems (
  ItemID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  NodeID INT NOT NULL,
  StateID INT NOT NULL,
  HeadRevisionID INT NULL,
  LastTransactionID INT NULL,
  LockUserID INT NULL,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  INDEX (NodeID)
);
CREATE TABLE IF NOT EXISTS LibItemRevisions (
  RevisionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Attributes INT NOT NULL DEFAULT 0,
  BlobID INT NOT NULL,
  ItemID INT NOT NULL,
  ParentRevisionID INT NULL,
  PreviewID INT NOT NULL,
  RevisionNumber INT NOT NULL,
  Size INT NOT NULL,
  StateID INT NOT NULL,
  TransactionID INT NULL,
  INDEX (ItemID), INDEX (ParentRevisionID)
);
CREATE TABLE IF NOT EXISTS LibItemTransactions (
  TransactionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ActionID INT NOT NULL,
  ClientID INT NOT NULL,
  Comment TEXT NULL,
  ItemID INT NOT NULL,
  NodeID INT NOT NULL,
  ParentTransactionID INT NULL,
  RevisionID INT NOT NULL,
  StateID INT NOT NULL,
  TransactionDateTime BIGINT NOT NULL,
  TransactionNumber INT NOT NULL,
  TransactionTimeLocal BIGINT NOT NULL,
  UserID INT NOT NULL,
  INDEX (ItemID), INDEX (ParentTransactionID)
);
INSERT IGNORE INTO LibActions (ActionID, Name) VALUES (1,'Add'),(2,'CheckIn'),(3,'CheckOut'),(4,'UndoCheckOut'),(5,'Delete'),(6,'Undelete'),(7,'Rename'),(8,'AddComment'),(9,'ChangeState'),(10,'Rollback');
INSERT IGNORE INTO LibFileStates (StateID, Name, Published, AllowedOnCheckIn, DefaultOnCheckIn, AllowedPreviousStates) VALUES (1,'In Progress',0,1,1,'2'),(2,'Released',1,1,0,'1');
INSERT IGNORE INTO LibFileNodes (NodeID, ParentNodeID, Name, IsDirectory) VALUES (1,NULL,'',1);
