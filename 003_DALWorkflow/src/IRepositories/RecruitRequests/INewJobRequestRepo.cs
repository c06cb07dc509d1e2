/*
 * Contract for NewJobRequest that adds updating the request's section code to the shared
 * master/detail request operations.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface INewJobRequestRepo : IMasterRequestDetailRepo<NewJobRequest>
    {
        void UpdateRequestSectionCode(NewJobRequest entity);
    }
}
