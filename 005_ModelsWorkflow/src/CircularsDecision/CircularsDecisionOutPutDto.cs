namespace Models.CircularsDecision
{
    public class CircularsDecisionOutPutDto
    {
    }
}
