namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface IPenaltyRequestSignaturesRepo
    {
    }
}
