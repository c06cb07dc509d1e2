using DAL.Workflow.Entities.RecruitRequests;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface ICasualRequestRepo
    {
        WF_CasualRequest GetById(int id);
    }
}
