namespace Models.Workflow.General
{
    public class CountryConfigrationCustomDto
    {
    }
}
