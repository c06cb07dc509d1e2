namespace Models.Workflow
{
    public class KeepingTypeOutDto
    {
    }
}
