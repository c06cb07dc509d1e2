// Stand-in for the maker's Logging library (not served by any registry): one audited change of a
// row, as written to the log database.
using System;

namespace Logging
{
    public class AuditDataModel
    {
        public string TableName { get; set; }
        public string Action { get; set; }
        public string KeyValues { get; set; }
        public string OldValues { get; set; }
        public string NewValues { get; set; }
        public int ActionBy { get; set; }
        public DateTime ActionDate { get; set; }
        public int MenuCode { get; set; }
        public string IPAddress { get; set; }
        public string WinUserName { get; set; }
    }
}
