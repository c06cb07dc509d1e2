namespace Models.Workflow
{
    public class WfTrackDto
    {
    }
}
