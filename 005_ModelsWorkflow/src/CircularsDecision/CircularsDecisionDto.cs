namespace Models.CircularsDecision
{
    public class CircularsDecisionDto
    {
    }
}
