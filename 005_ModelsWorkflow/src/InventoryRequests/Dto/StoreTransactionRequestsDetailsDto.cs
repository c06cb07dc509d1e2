namespace Models.Workflow.InventoryRequests.Dto
{
    public class StoreTransactionRequestsDetailsDto
    {
    }
}
