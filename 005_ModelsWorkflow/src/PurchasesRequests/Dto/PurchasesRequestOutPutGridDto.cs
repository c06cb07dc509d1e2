namespace Models.Workflow.PurchasesRequests.Dto
{
    public class PurchasesRequestOutPutGridDto
    {
    }
}
