namespace Models.CircularsDecision
{
    public class CircularsDecisionNotificationDto
    {
    }
}
