namespace Models.Workflow
{
    public class FingerAreaRegionDto
    {
    }
}
