namespace Models.Workflow.ProcessDALTATO
{
    public class DALTATOServicesDto
    {
    }
}
