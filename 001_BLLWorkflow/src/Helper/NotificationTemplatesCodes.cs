/*
 * Integer template identifiers: the first six run consecutively from 101 to 106, while the two
 * after-track codes sit apart at 66 and 67.
 */
namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Mobile notification template codes of the overtime request signatures.
    /// </summary>
    public static class NotificationTemplatesCodes
    {
        public const int OverTimeApproved = 101;
        public const int OverTimeRefused = 102;
        public const int OverTimeInverse = 103;
        public const int OverTimeFinalApproved = 104;
        public const int OverTimeFinalRefused = 105;
        public const int OverTimeFinalInverse = 106;
        /// <summary>
        /// Being const, these values are compiled into calling code, so changing one means
        /// rebuilding its callers.
        /// </summary>
        public const int OverTimeAfterTrackApproved = 66;
        public const int OverTimeAfterTrackRefused = 67;
    }
}
