// Stand-in for the maker's Firebase push message kinds (DALTATO.Firebase.Models, not served by any registry).
namespace DALTATO.Firebase.Models
{
    public enum NotificationType : byte
    {
        Message = 1
    }
}
