namespace Models.Workflow.InventoryRequests.Dto
{
    public class WfStoreTransactionRequestSaveDto
    {
    }
}
