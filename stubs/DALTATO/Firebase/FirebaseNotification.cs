// Stand-in for the maker's Firebase push sender (DALTATO.Firebase, not served by any registry).
// Plain stand-in: no Firebase project or server key is configured here, so the messages are not pushed;
// each one is written to the trace output so a run can see what would have been sent.
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using DALTATO.Firebase.Models;

namespace DALTATO.Firebase
{
    public static class FirebaseNotification
    {
        public static Task SendNotification(List<FirebaseNotificationModel> messages)
        {
            if (messages != null)
            {
                foreach (var message in messages)
                {
                    Trace.WriteLine($"Firebase push not sent (no Firebase project here): {message.UserFcmTokenLst?.Count ?? 0} device(s), title '{message.Title}'.");
                }
            }
            return Task.CompletedTask;
        }
    }
}
