// Stand-in for the maker's Firebase push message (DALTATO.Firebase.Models, not served by any registry).
using System.Collections.Generic;

namespace DALTATO.Firebase.Models
{
    public class FirebaseNotificationModel
    {
        public List<string> UserFcmTokenLst { get; set; }
        public byte Status { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string MoreDataJson { get; set; }
    }
}
