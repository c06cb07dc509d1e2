-- Stand-in for a branch's payroll database (another system's database, used on the SQLite
-- stand-in only): the plainest schema of the tables the payroll sync writes, which copies an
-- approved request's row of the branch database with all its columns. The start-up migration
-- creates it for each branch (Branches.PayrollDataBaseName).
CREATE TABLE IF NOT EXISTS WF_MasterRequests (
    MasterRequestCode INTEGER PRIMARY KEY,
    RequestTypeCode INTEGER,
    RequestStatusId INTEGER,
    EmployeeCode INTEGER,
    RequestDate TEXT,
    FollowStatusCode INTEGER,
    DepartmentApproval INTEGER,
    MainType INTEGER,
    Notes TEXT,
    CreatedBy INTEGER,
    CreationDate TEXT,
    ModifiedBy INTEGER,
    ModificationDate TEXT,
    ModificationDateHijri TEXT,
    TrackCode INTEGER,
    RequestDateHijri TEXT,
    CreationDateHijri TEXT,
    Canceled INTEGER,
    CancelRequestNumber INTEGER,
    IsFromMobile INTEGER,
    WorkItemId INTEGER,
    HelpdeskStatusCode INTEGER,
    AzureDevOpsUrl TEXT,
    CustomerComment TEXT,
    WorkItemSyncedAt TEXT,
    CostCenter TEXT,
    ForeignerUserCode INTEGER
);
