-- Stand-in for the client registry database DALTATO.ERP_Client (another system's database, used
-- on the SQLite stand-in only): its plainest schema for the columns the code reads, and a seed of
-- one client with two branches. Each branch's databases are SQLite files named after them.
CREATE TABLE IF NOT EXISTS Clients (
    ClientCode INTEGER PRIMARY KEY,
    ClientName TEXT,
    NameAr TEXT
);
CREATE TABLE IF NOT EXISTS Branches (
    BranchId INTEGER PRIMARY KEY,
    ClientCode INTEGER NOT NULL,
    Name TEXT,
    NameAr TEXT,
    ServerName TEXT,
    DataBaseName TEXT,
    LogDatabaseName TEXT,
    PayrollServerName TEXT,
    PayrollDataBaseName TEXT,
    DCenterFolderName TEXT,
    IsVisible INTEGER NOT NULL DEFAULT 1,
    IsDefault INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS AppSettingsBranches (
    BranchId INTEGER NOT NULL,
    AppSettingId INTEGER NOT NULL,
    ValueSetting TEXT
);
INSERT OR IGNORE INTO Clients (ClientCode, ClientName, NameAr) VALUES (1, 'Demo Client', 'عميل تجريبي');
INSERT OR IGNORE INTO Branches (BranchId, ClientCode, Name, NameAr, ServerName, DataBaseName, LogDatabaseName, PayrollServerName, PayrollDataBaseName, DCenterFolderName, IsVisible, IsDefault)
VALUES (1, 1, 'Main Branch', 'الفرع الرئيسي', '127.0.0.1', 'Workflow_Branch1', 'WorkflowLog_Branch1', '127.0.0.1', 'Payroll_Branch1', 'Branch1', 1, 1),
       (2, 1, 'Second Branch', 'الفرع الثاني', '127.0.0.1', 'Workflow_Branch2', 'WorkflowLog_Branch2', '127.0.0.1', 'Payroll_Branch2', 'Branch2', 1, 0);
INSERT INTO AppSettingsBranches (BranchId, AppSettingId, ValueSetting)
SELECT 1, 3, 'SA' WHERE NOT EXISTS (SELECT 1 FROM AppSettingsBranches WHERE BranchId = 1 AND AppSettingId = 3);
INSERT INTO AppSettingsBranches (BranchId, AppSettingId, ValueSetting)
SELECT 2, 3, 'SA' WHERE NOT EXISTS (SELECT 1 FROM AppSettingsBranches WHERE BranchId = 2 AND AppSettingId = 3);
