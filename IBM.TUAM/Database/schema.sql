-- TUAM web reporting database (PostgreSQL). Loaded before data.sql.
-- Account codes sort byte-wise (COLLATE "C"), so that a code padded with LastSortedSequenceCharacter '~'
-- sorts after every code that it starts.

-- Configuration options: one row a property (see IBM.TUAM.Common.ConfigurationSettings).
CREATE TABLE CIMSConfigOptions (
    PropertyName varchar(64) PRIMARY KEY,
    PropertyValue varchar(255)
);

-- Accounting calendar: Year is the fiscal year, Period its period (1..12, or 13).
CREATE TABLE CIMSCalendar (
    Year int NOT NULL,
    Period int NOT NULL,
    PeriodBeginDate date NOT NULL,
    PeriodEndDate date NOT NULL,
    PRIMARY KEY (Year, Period)
);

-- Users; Password is the lower-case hex SHA-256 of the password.
CREATE TABLE CIMSUser (
    UserID varchar(32) PRIMARY KEY,
    UserFullName varchar(128),
    Password varchar(64),
    AllowFinModeler char(1)
);

-- User groups; AdminGroup 1: its users have the Admin role.
CREATE TABLE CIMSUserGroup (
    GroupID varchar(32) PRIMARY KEY,
    GroupDescription varchar(128),
    AdminGroup smallint NOT NULL DEFAULT 0,
    LastReportingDate date NULL
);

CREATE TABLE CIMSUserToUserGroup (
    UserID varchar(32) NOT NULL REFERENCES CIMSUser ON DELETE CASCADE,
    GroupID varchar(32) NOT NULL REFERENCES CIMSUserGroup ON DELETE CASCADE,
    PRIMARY KEY (UserID, GroupID)
);

-- The web user profile (remembered parameter values).
CREATE TABLE CIMSUserProfile (
    UserID varchar(32) NOT NULL,
    ItemName varchar(64) NOT NULL,
    ItemValue varchar(4000),
    PRIMARY KEY (UserID, ItemName)
);

-- Account code structures: the levels of each structure. AccountLength is the length of the account
-- code up to and including the level (SUBSTRING(AccountCode, 1, AccountLength)); StartPosition is
-- where the level's own part starts.
CREATE TABLE CIMSConfigAccountLevel (
    AccountStructureName varchar(32) NOT NULL,
    AccountLevel int NOT NULL,
    StartPosition int NOT NULL,
    AccountLength int NOT NULL,
    AccountDescription varchar(64),
    PRIMARY KEY (AccountStructureName, AccountLevel)
);

-- The account code structures a user group may use; GroupDefault 1 = the group's default structure.
CREATE TABLE CIMSUserGroupAccountStructure (
    GroupID varchar(32) NOT NULL REFERENCES CIMSUserGroup ON DELETE CASCADE,
    AccountStructureName varchar(32) NOT NULL,
    GroupDefault smallint NOT NULL DEFAULT 0,
    PRIMARY KEY (GroupID, AccountStructureName)
);

-- Clients (accounts): full account codes and the codes of their higher levels.
CREATE TABLE CIMSClient (
    AccountCode varchar(127) COLLATE "C" PRIMARY KEY,
    AccountName varchar(255)
);

-- The accounts a user group may see: every client whose code starts with AccountCode.
CREATE TABLE CIMSUserGroupAccount (
    GroupID varchar(32) NOT NULL REFERENCES CIMSUserGroup ON DELETE CASCADE,
    AccountCode varchar(127) COLLATE "C" NOT NULL,
    PRIMARY KEY (GroupID, AccountCode)
);

-- Rates.
CREATE TABLE CIMSRateGroup (
    RateGroupID int PRIMARY KEY,
    GroupTitle varchar(32) NOT NULL,
    GroupTitleLong varchar(128)
);

-- RateValue2 'M': RateValue is per thousand units.
CREATE TABLE CIMSRate (
    RateCode varchar(32) NOT NULL,
    RateTable varchar(32) NOT NULL,
    Description varchar(255),
    RateValue numeric(18, 8),
    RateValue2 char(1),
    RateGroupID int REFERENCES CIMSRateGroup,
    DecimalPlacesFlag int NOT NULL DEFAULT 2,
    PRIMARY KEY (RateCode, RateTable)
);

-- Identifiers (the fields of the usage records), and those that the records of each rate carry.
CREATE TABLE CIMSIdent (
    IdentNumber int PRIMARY KEY,
    IdentName varchar(64) NOT NULL,
    IdentDescription varchar(128)
);

CREATE TABLE CIMSRateIdentifier (
    RateCode varchar(32) NOT NULL,
    IdentNumber int NOT NULL REFERENCES CIMSIdent,
    PRIMARY KEY (RateCode, IdentNumber)
);

-- Data loads.
CREATE TABLE CIMSLoadTracking (
    LoadTrackingUID serial PRIMARY KEY,
    SourceFeed varchar(64) NOT NULL,
    StartDate date NOT NULL,
    EndDate date NOT NULL,
    LoadDate timestamp NOT NULL,
    DetailRecords int NOT NULL DEFAULT 0,
    SummaryRecords int NOT NULL DEFAULT 0
);

-- Summarized usage: units and cost of a rate for an account over a usage period (StartDate..EndDate)
-- within an accounting period (AccountingStartDate..AccountingEndDate).
CREATE TABLE CIMSSummary (
    SummaryID serial PRIMARY KEY,
    AccountCode varchar(127) COLLATE "C" NOT NULL,
    AccountingStartDate date NOT NULL,
    AccountingEndDate date NOT NULL,
    StartDate date NOT NULL,
    EndDate date NOT NULL,
    RateTable varchar(32) NOT NULL,
    RateCode varchar(32) NOT NULL,
    ResourceUnits numeric(18, 6) NOT NULL,
    MoneyValue numeric(18, 2) NOT NULL,
    LoadTrackingUID int REFERENCES CIMSLoadTracking
);

CREATE INDEX CIMSSummary_RateCode ON CIMSSummary (RateCode, RateTable, EndDate);

-- Reports. A report with a UserID is the custom report of that user; ReportTemplateFile names the
-- template that a custom report was made from.
CREATE TABLE CIMSReport (
    ReportID serial PRIMARY KEY,
    ReportName varchar(128) NOT NULL,
    ReportFile varchar(255) NOT NULL,
    ReportDescription varchar(255),
    ReportTemplateFile varchar(255),
    UserID varchar(32)
);

CREATE UNIQUE INDEX CIMSReport_ReportName ON CIMSReport (UPPER(ReportName));

-- Report groups, a tree: roots (ParentID 0) 1 'reports' and 3 'spreadsheets'.
CREATE TABLE CIMSReportGroup (
    ReportGroupID serial PRIMARY KEY,
    ReportGroupName varchar(64) NOT NULL,
    ParentID int NOT NULL DEFAULT 0,
    Sequence int NOT NULL DEFAULT 0
);

-- The reports of a report group, in Sequence order.
CREATE TABLE CIMSReportToReportGroup (
    ReportID int NOT NULL REFERENCES CIMSReport ON DELETE CASCADE,
    ReportGroupID int NOT NULL REFERENCES CIMSReportGroup ON DELETE CASCADE,
    Sequence int NOT NULL DEFAULT 0,
    PRIMARY KEY (ReportID, ReportGroupID)
);

-- The report groups a user group may see.
CREATE TABLE CIMSUserGroupReportGroup (
    GroupID varchar(32) NOT NULL REFERENCES CIMSUserGroup ON DELETE CASCADE,
    ReportGroupID int NOT NULL REFERENCES CIMSReportGroup ON DELETE CASCADE,
    PRIMARY KEY (GroupID, ReportGroupID)
);

-- A user's favourite reports; ReportTypeID is the root report group (1 reports, 3 spreadsheets).
CREATE TABLE CIMSReportFavorite (
    UserID varchar(32) NOT NULL REFERENCES CIMSUser ON DELETE CASCADE,
    ReportTypeID int NOT NULL REFERENCES CIMSReportGroup,
    ReportID int NOT NULL REFERENCES CIMSReport ON DELETE CASCADE,
    PRIMARY KEY (UserID, ReportTypeID, ReportID)
);

-- Transactions: miscellaneous (M), recurring (R) and credit (C) charges entered for an account, by TransactionUID.
CREATE TABLE CIMSTransaction (
    TransactionUID varchar(32) COLLATE "C" PRIMARY KEY,
    TransactionType char(1) NOT NULL,
    AccountCode varchar(127) COLLATE "C" NOT NULL,
    RateCode varchar(32) NOT NULL,
    TransactionDate date NOT NULL,
    Amount numeric(18, 2) NOT NULL
);

-- Invoices: the number given to the charges of an account (and the accounts under it) for an accounting period.
CREATE TABLE CIMSInvoice (
    InvoiceNumber varchar(32) PRIMARY KEY,
    AccountCode varchar(127) COLLATE "C" NOT NULL,
    AccountingStartDate date NOT NULL,
    AccountingEndDate date NOT NULL
);
