using DAL.Workflow.Entities.RecruitRequests;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface INewHireRequestRepo
    {
        WF_NewHireRequest GetById(int id);
        bool CheckNewHireRequestHaveAnyApproval(int newHireRequestCode);
    }
}
