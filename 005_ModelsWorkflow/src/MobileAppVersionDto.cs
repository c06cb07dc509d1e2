namespace Models.Workflow
{
    public class MobileAppVersionDto
    {
    }
}
