namespace Models.Workflow
{
    public class KeepingTypeListDto
    {
    }
}
