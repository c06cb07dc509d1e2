namespace Models.Workflow.General
{
    public class CircularsDecisionTypeDto
    {
    }
}
