-- TUAM web reporting sample data. Loaded after schema.sql.

INSERT INTO CIMSConfigOptions (PropertyName, PropertyValue) VALUES
    ('AccountParameterSelectionLevel', '1'),
    ('ClientDropdownExactLen', 'N'),
    ('CustomReportGroupID', '2'),
    ('CustomSpreadsheetGroupID', '4'),
    ('EnableOpenInExcel', 'Y'),
    ('IntranetAutoLogin', 'N'),
    ('LastReportingDate', '2026-11-30'),
    ('LastSortedSequenceCharacter', '~'),
    ('LocationCustomReports', '~/reports/custom'),
    ('LocationSavedReports', '~/reports/saved'),
    ('LocationStandardReports', '~/reports'),
    ('SessionTimeoutMinutes', '20'),
    ('Use13Periods', 'N'),
    ('UseLDAPinWWR', 'N'),
    ('WebAccountCodeListNoName', 'N'),
    ('WebAllowPasswordChange', 'Y'),
    ('WebReportScriptTimeout', '600');

-- Monthly periods, 2023 to 2028; the fiscal year is the calendar year.
INSERT INTO CIMSCalendar (Year, Period, PeriodBeginDate, PeriodEndDate)
SELECT EXTRACT(YEAR FROM d)::int, EXTRACT(MONTH FROM d)::int, d::date, (d + interval '1 month' - interval '1 day')::date
FROM generate_series(date '2023-01-01', date '2028-12-01', interval '1 month') AS d;

-- Users: admin / admin123 and jsmith / jsmith123.
INSERT INTO CIMSUser (UserID, UserFullName, Password, AllowFinModeler) VALUES
    ('admin', 'Ann Admin', encode(sha256(convert_to('admin123', 'UTF8')), 'hex'), '9'),
    ('jsmith', 'John Smith', encode(sha256(convert_to('jsmith123', 'UTF8')), 'hex'), '0');

INSERT INTO CIMSUserGroup (GroupID, GroupDescription, AdminGroup, LastReportingDate) VALUES
    ('ADMIN', 'Administrators', 1, NULL),
    ('USERS', 'Finance users', 0, '2026-10-31');

INSERT INTO CIMSUserToUserGroup (UserID, GroupID) VALUES
    ('admin', 'ADMIN'),
    ('jsmith', 'USERS');

-- Account code structures: STANDARD = division (2) + department (3) + project (4); DIVISION = division + the rest.
INSERT INTO CIMSConfigAccountLevel (AccountStructureName, AccountLevel, StartPosition, AccountLength, AccountDescription) VALUES
    ('STANDARD', 1, 1, 2, 'Division'),
    ('STANDARD', 2, 3, 5, 'Department'),
    ('STANDARD', 3, 6, 9, 'Project'),
    ('DIVISION', 1, 1, 2, 'Division'),
    ('DIVISION', 2, 3, 9, 'Account');

INSERT INTO CIMSUserGroupAccountStructure (GroupID, AccountStructureName, GroupDefault) VALUES
    ('ADMIN', 'STANDARD', 1),
    ('ADMIN', 'DIVISION', 0),
    ('USERS', 'STANDARD', 1);

-- Clients of two divisions: 10 Finance and 20 Engineering.
INSERT INTO CIMSClient (AccountCode, AccountName) VALUES
    ('10', 'Finance'),
    ('10100', 'Accounting'),
    ('101000001', 'General Ledger'),
    ('101000002', 'Payroll'),
    ('10200', 'Treasury'),
    ('102000001', 'Cash Management'),
    ('20', 'Engineering'),
    ('20100', 'Development'),
    ('201000001', 'Web Portal'),
    ('201000002', 'Mobile App'),
    ('20200', 'Operations'),
    ('202000001', 'Data Center');

-- ADMIN sees all accounts, USERS only division 10.
INSERT INTO CIMSUserGroupAccount (GroupID, AccountCode) VALUES
    ('ADMIN', '10'),
    ('ADMIN', '20'),
    ('USERS', '10');

INSERT INTO CIMSRateGroup (RateGroupID, GroupTitle, GroupTitleLong) VALUES
    (1, 'CPU', 'CPU and memory'),
    (2, 'STORAGE', 'Disk and tape storage');

INSERT INTO CIMSRate (RateCode, RateTable, Description, RateValue, RateValue2, RateGroupID, DecimalPlacesFlag) VALUES
    ('CPUHRS', 'STANDARD', 'CPU hours', 0.50, NULL, 1, 2),
    ('MEMGBH', 'STANDARD', 'Memory GB hours', 0.02, NULL, 1, 2),
    ('CPUIO', 'STANDARD', 'I/O operations (per thousand)', 0.10, 'M', 1, 0),
    ('DISKGB', 'STANDARD', 'Disk GB days', 0.005, NULL, 2, 2),
    ('TAPEGB', 'STANDARD', 'Tape GB days', 0.001, NULL, 2, 2),
    ('DISKIO', 'STANDARD', 'Disk I/O requests (per thousand)', 0.03, 'M', 2, 0);

INSERT INTO CIMSIdent (IdentNumber, IdentName, IdentDescription) VALUES
    (1, 'SYSTEMID', 'System ID'),
    (2, 'USERID', 'User ID'),
    (3, 'JOBNAME', 'Job name'),
    (4, 'VOLSER', 'Volume serial'),
    (5, 'STORCLASS', 'Storage class');

INSERT INTO CIMSRateIdentifier (RateCode, IdentNumber) VALUES
    ('CPUHRS', 1), ('CPUHRS', 2), ('CPUHRS', 3),
    ('MEMGBH', 1), ('MEMGBH', 2),
    ('CPUIO', 1), ('CPUIO', 3),
    ('DISKGB', 1), ('DISKGB', 4), ('DISKGB', 5),
    ('TAPEGB', 4),
    ('DISKIO', 1), ('DISKIO', 4);

-- One load a month (January to November 2026) of each feed: odd ids VMWARE (CPU), even ids STORAGE.
INSERT INTO CIMSLoadTracking (LoadTrackingUID, SourceFeed, StartDate, EndDate, LoadDate, DetailRecords, SummaryRecords)
SELECT m * 2 - 2 + f.n, f.feed, make_date(2026, m, 1), (make_date(2026, m, 1) + interval '1 month' - interval '1 day')::date,
    make_date(2026, m, 1) + interval '1 month' + interval '2 hours', 1000 * m + f.n, 18
FROM generate_series(1, 11) AS m
CROSS JOIN (VALUES (1, 'VMWARE'), (2, 'STORAGE')) AS f (n, feed);

SELECT setval('cimsloadtracking_loadtrackinguid_seq', (SELECT MAX(LoadTrackingUID) FROM CIMSLoadTracking));

-- Summary: each project account and rate, each month of January to November 2026.
INSERT INTO CIMSSummary (AccountCode, AccountingStartDate, AccountingEndDate, StartDate, EndDate, RateTable, RateCode,
    ResourceUnits, MoneyValue, LoadTrackingUID)
SELECT a.code, c.PeriodBeginDate, c.PeriodEndDate, c.PeriodBeginDate, c.PeriodEndDate, r.RateTable, r.RateCode,
    a.units * r.RateGroupID * (10 + c.Period),
    ROUND(a.units * r.RateGroupID * (10 + c.Period) * r.RateValue / CASE WHEN r.RateValue2 = 'M' THEN 1000 ELSE 1 END, 2),
    c.Period * 2 - 2 + r.RateGroupID
FROM CIMSCalendar c
CROSS JOIN CIMSRate r
CROSS JOIN (VALUES ('101000001', 120), ('101000002', 80), ('102000001', 45),
    ('201000001', 300), ('201000002', 150), ('202000001', 500)) AS a (code, units)
WHERE c.Year = 2026 AND c.Period <= 11;

-- Report groups: roots 1 reports and 3 spreadsheets, each with a standard and a custom child group.
INSERT INTO CIMSReportGroup (ReportGroupID, ReportGroupName, ParentID, Sequence) VALUES
    (1, 'reports', 0, 1),
    (2, 'Custom reports', 1, 9),
    (3, 'spreadsheets', 0, 2),
    (4, 'Custom spreadsheets', 3, 9),
    (5, 'Invoices', 1, 1),
    (6, 'Spreadsheets', 3, 1);

SELECT setval('cimsreportgroup_reportgroupid_seq', (SELECT MAX(ReportGroupID) FROM CIMSReportGroup));

INSERT INTO CIMSUserGroupReportGroup (GroupID, ReportGroupID)
SELECT g.GroupID, rg.ReportGroupID FROM CIMSUserGroup g CROSS JOIN CIMSReportGroup rg;

INSERT INTO CIMSReport (ReportID, ReportName, ReportFile, ReportDescription, ReportTemplateFile, UserID) VALUES
    (1, 'Account Summary', 'R001.rdl', 'Resource units and cost by account', NULL, NULL),
    (2, 'Rate Spreadsheet', 'S001.rdl', 'Resource units by rate', NULL, NULL),
    (3, 'Unassigned Summary', 'R002.rdl', 'A report in no report group', NULL, NULL);

SELECT setval('cimsreport_reportid_seq', (SELECT MAX(ReportID) FROM CIMSReport));

INSERT INTO CIMSReportToReportGroup (ReportID, ReportGroupID, Sequence) VALUES
    (1, 5, 1),
    (2, 6, 1);

-- Parameter control reports (P01..P07, the controls of ~/parameters/): P03_Ident1 is the drill-through of
-- P02_RateCode (opened with RateCode and RateGroupNumber in the query string) and is in no report group.
INSERT INTO CIMSReport (ReportID, ReportName, ReportFile, ReportDescription, ReportTemplateFile, UserID) VALUES
    (101, 'Invoice by Account Level', 'P01_DateStart.rdl', 'Cost by account at an invoice level, over a date range and an account range', NULL, NULL),
    (102, 'Rate Code Usage', 'P02_RateCode.rdl', 'Usage of a rate code and of a rate group', NULL, NULL),
    (104, 'Yearly Cost', 'P04_year.rdl', 'Cost by period and by rate group of a year, and identifiers', NULL, NULL),
    (105, 'Period Cost', 'P05_YearPeriodStart.rdl', 'Cost of an accounting period, and the rates of a rate group', NULL, NULL),
    (106, 'Period Variance', 'P06_VarDateStart.rdl', 'Cost of a period against the previous period or last year, and usage of rate codes', NULL, NULL),
    (107, 'Usage Details', 'P07_TopN.rdl', 'Top charges, transactions, rates, invoices and loads', NULL, NULL);

SELECT setval('cimsreport_reportid_seq', (SELECT MAX(ReportID) FROM CIMSReport));

INSERT INTO CIMSReportToReportGroup (ReportID, ReportGroupID, Sequence) VALUES
    (101, 6, 11), (102, 6, 12), (104, 6, 14), (105, 6, 15), (106, 6, 16), (107, 6, 17);

INSERT INTO CIMSTransaction (TransactionUID, TransactionType, AccountCode, RateCode, TransactionDate, Amount) VALUES
    ('T0001', 'M', '101000001', 'CPUHRS', '2026-03-15', 25.00),
    ('T0002', 'R', '101000002', 'DISKGB', '2026-03-01', 10.00),
    ('T0003', 'R', '201000001', 'CPUHRS', '2026-04-01', 40.00),
    ('T0004', 'C', '201000002', 'MEMGBH', '2026-04-20', -15.00),
    ('T0005', 'M', '202000001', 'TAPEGB', '2026-05-10', 12.50),
    ('T0006', 'C', '102000001', 'DISKGB', '2026-05-31', -5.00);

INSERT INTO CIMSInvoice (InvoiceNumber, AccountCode, AccountingStartDate, AccountingEndDate) VALUES
    ('1001', '10', '2026-10-01', '2026-10-31'),
    ('1002', '20', '2026-10-01', '2026-10-31'),
    ('1003', '10100', '2026-11-01', '2026-11-30');
