/*
 * Lists casual request notification settings with explicit numbers, so reordering the members
 * never changes their values.
 */
namespace Models.Workflow
{
    public static class MobileNotificationEnum
    {
        public enum MobileNotificationSetting
        {
            CasualRequestSignatureApproved = 80,
            CasualRequestSignatureRefused = 81,
            CasualRequestSignatureSuggestion = 82,
            CasualRequestAfterTrack = 83,
            CasualRequestRefusedAfterTrack = 84
        }
    }
}
