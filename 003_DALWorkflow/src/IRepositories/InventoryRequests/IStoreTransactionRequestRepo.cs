namespace DAL.Workflow.IRepositories.InventoryRequests
{
    public interface IStoreTransactionRequestRepo
    {
    }
}
