namespace Models.Workflow.BasicData.Dto
{
    public class PositionDto
    {
    }
}
