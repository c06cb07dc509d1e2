namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface IJobOfferRequestRepo<TJobOfferRequest>
    {
    }
}
