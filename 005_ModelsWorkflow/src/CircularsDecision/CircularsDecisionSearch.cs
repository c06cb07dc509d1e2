namespace Models.CircularsDecision
{
    public class CircularsDecisionSearch
    {
    }
}
