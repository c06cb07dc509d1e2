namespace Models.CircularsDecision
{
    public class GetCircularsDecisionEmployee
    {
    }
}
