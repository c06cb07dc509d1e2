namespace Models.Workflow
{
    public class FingerAreaCodeAndShortNameDto
    {
    }
}
