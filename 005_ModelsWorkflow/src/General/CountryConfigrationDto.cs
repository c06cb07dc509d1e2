namespace Models.Workflow.General
{
    public class CountryConfigrationDto
    {
    }
}
