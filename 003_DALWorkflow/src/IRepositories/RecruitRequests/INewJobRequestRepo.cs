using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface INewJobRequestRepo
    {
        WfMasterRequest GetById(int id);
        void UpdateRequestSectionCode(NewJobRequest entity);
    }
}
