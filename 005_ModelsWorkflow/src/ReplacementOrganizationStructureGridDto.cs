namespace Models.Workflow
{
    public class ReplacementOrganizationStructureGridDto
    {
    }
}
