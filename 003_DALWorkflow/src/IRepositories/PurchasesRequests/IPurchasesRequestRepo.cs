namespace DAL.Workflow.IRepositories.PurchasesRequests
{
    public interface IPurchasesRequestRepo
    {
    }
}
