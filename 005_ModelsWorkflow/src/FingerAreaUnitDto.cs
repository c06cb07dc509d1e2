namespace Models.Workflow
{
    public class FingerAreaUnitDto
    {
    }
}
