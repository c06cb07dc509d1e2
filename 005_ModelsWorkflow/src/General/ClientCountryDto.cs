namespace Models.Workflow.General
{
    public class ClientCountryDto
    {
    }
}
