namespace Models.Workflow
{
    public class KeepingTypeDto
    {
    }
}
