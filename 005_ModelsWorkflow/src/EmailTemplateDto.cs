namespace Models.Workflow
{
    public class EmailTemplateDto
    {
    }
}
