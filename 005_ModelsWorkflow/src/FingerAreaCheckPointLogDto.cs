namespace Models.Workflow
{
    public class FingerAreaCheckPointLogDto
    {
    }
}
