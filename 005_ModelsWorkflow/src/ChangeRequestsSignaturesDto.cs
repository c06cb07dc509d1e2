namespace Models.Workflow
{
    public class ChangeRequestsSignaturesDto
    {
    }
}
