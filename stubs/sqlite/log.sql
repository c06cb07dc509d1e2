-- Stand-in for a branch's log database of the maker's logging framework (used on the SQLite
-- stand-in only): the plainest schema of the audit rows the unit of work writes.
CREATE TABLE IF NOT EXISTS AuditData (
    AuditDataId INTEGER PRIMARY KEY AUTOINCREMENT,
    TableName TEXT,
    Action TEXT,
    KeyValues TEXT,
    OldValues TEXT,
    NewValues TEXT,
    ActionBy INTEGER,
    ActionDate TEXT,
    MenuCode INTEGER,
    IPAddress TEXT,
    WinUserName TEXT
);
