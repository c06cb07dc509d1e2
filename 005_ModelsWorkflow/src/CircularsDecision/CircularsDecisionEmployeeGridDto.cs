namespace Models.CircularsDecision
{
    public class CircularsDecisionEmployeeGridDto
    {
    }
}
