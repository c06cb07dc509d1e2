using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface IManpowerBudgetRequestRepo
    {
        WfMasterRequest GetById(int id);
    }
}
