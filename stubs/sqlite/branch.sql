-- Stand-in for the tables of a branch's workflow database that the code's SQL reads or writes and
-- the EF model does not map (used on the SQLite stand-in only): their plainest schema, the
-- columns the SQL names. The start-up migration runs it on each branch database after creating
-- the model's schema.
CREATE TABLE IF NOT EXISTS EmailNotificationLog (
    TransactionCode INTEGER,
    ToUsers TEXT,
    CCUsers TEXT,
    Status INTEGER,
    ErrorMessage TEXT,
    AppModuleCode INTEGER,
    RequestTypeId INTEGER,
    CreationDate TEXT,
    CreatedBy INTEGER
);
CREATE TABLE IF NOT EXISTS WhatsAppNotificationLog (
    TransactionCode INTEGER,
    Mobile TEXT,
    Status INTEGER,
    ResponseMessage TEXT,
    AppModuleCode INTEGER,
    RequestTypeId INTEGER,
    CreationDate TEXT,
    CreatedBy INTEGER
);
CREATE TABLE IF NOT EXISTS TimeCheckInOutPure (
    SerialAuto INTEGER PRIMARY KEY,
    EmployeeCode INTEGER,
    CheckTime TEXT,
    CheckType TEXT,
    ModifiedBy INTEGER,
    ModificationDate TEXT
);
CREATE TABLE IF NOT EXISTS TimeAttendance (
    EmployeeCode INTEGER,
    AttendanceDate TEXT,
    StartPeriod INTEGER,
    TimeIn TEXT,
    TimeOut TEXT,
    WorkMinutes REAL,
    OverMinutes REAL,
    ShiftType TEXT,
    IsDayOff INTEGER,
    IsHoliday INTEGER
);
CREATE TABLE IF NOT EXISTS Holidays (
    HolidayDate TEXT
);
CREATE TABLE IF NOT EXISTS TimeScheduleDaysOff (
    TimeScheduleCode INTEGER,
    DayOfWeek INTEGER
);
CREATE TABLE IF NOT EXISTS SalaryItems (
    SalaryItemCode INTEGER PRIMARY KEY,
    Name TEXT,
    Arabic_Name TEXT
);
CREATE TABLE IF NOT EXISTS EmployeeSalaryItems (
    EmployeeCode INTEGER,
    SalaryItemCode INTEGER,
    Value REAL
);
CREATE TABLE IF NOT EXISTS EmployeeAssignments (
    AssignmentCode INTEGER PRIMARY KEY,
    SectionCode TEXT
);
CREATE TABLE IF NOT EXISTS GeneralTypes (
    GeneralTypeCode INTEGER PRIMARY KEY,
    Name TEXT,
    Arabic_Name TEXT
);
CREATE TABLE IF NOT EXISTS FingerAreaCheckPointLogs (
    FingerAreaCheckPointLogCode INTEGER PRIMARY KEY,
    EmployeeCode INTEGER,
    FingerAreaCode INTEGER,
    CheckDateTime TEXT,
    Latitude REAL,
    Longitude REAL,
    CheckType INTEGER,
    DeviceId TEXT,
    AddBy INTEGER,
    CreatedBy INTEGER,
    CreationDate TEXT,
    ModifiedBy INTEGER,
    ModificationDate TEXT
);
CREATE TABLE IF NOT EXISTS FingerAreaLogs (
    FingerAreaLogId INTEGER PRIMARY KEY,
    LoginId INTEGER,
    LogoutId INTEGER,
    FingerAreaProjectsCode INTEGER,
    CostSplitHours REAL,
    ModifiedBy INTEGER
);
CREATE TABLE IF NOT EXISTS FingerAreaLogUnits (
    FingerAreaLogId INTEGER,
    FingerAreaUnitCode INTEGER
);
CREATE TABLE IF NOT EXISTS FingerAreaLogTasks (
    FingerAreaLogId INTEGER,
    PositionTasksCode INTEGER
);
CREATE TABLE IF NOT EXISTS FingerAreaMobileDevices (
    MobileDeviceCode INTEGER PRIMARY KEY,
    DeviceId TEXT,
    SecurityUserCode INTEGER,
    CreationDate TEXT
);
CREATE TABLE IF NOT EXISTS ConfigurationUpdates (
    ID INTEGER PRIMARY KEY,
    UpdateNumber INTEGER,
    UpdateDate TEXT
);
