namespace Models.Workflow
{
    public class ContractDto
    {
    }
}
