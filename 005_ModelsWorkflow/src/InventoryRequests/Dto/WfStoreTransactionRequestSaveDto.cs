namespace Models.Workflow.InventoryRequests.Dto
{
    /// <summary>
    /// A store transaction request to add or edit: the master request with its store transaction
    /// (StoreTransactionRequestNavigations).
    /// </summary>
    public class WfStoreTransactionRequestSaveDto : WfMasterRequestDto
    {
    }
}
