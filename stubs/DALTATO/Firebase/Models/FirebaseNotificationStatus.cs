// Stand-in for the maker's Firebase request status codes (DALTATO.Firebase.Models, not served by any registry).
namespace DALTATO.Firebase.Models
{
    public enum FirebaseNotificationStatus : byte
    {
        InWaiting = 1
    }
}
