/*
 * Holds two counts, TotalCount and UnreadCount, with no logic that relates them.
 */
namespace Models.CircularsDecision
{
    public class CircularsDecisionNotificationDto
    {
        public int TotalCount { get; set; }
        public int UnreadCount { get; set; }
    }
}
