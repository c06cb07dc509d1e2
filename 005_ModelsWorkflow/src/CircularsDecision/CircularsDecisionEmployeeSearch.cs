namespace Models.CircularsDecision
{
    public class CircularsDecisionEmployeeSearch
    {
    }
}
