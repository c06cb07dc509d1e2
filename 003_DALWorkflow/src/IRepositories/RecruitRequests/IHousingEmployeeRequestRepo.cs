/*
 * Declares loading a housing employee request's master record by id and editing the entity.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface IHousingEmployeeRequestRepo
    {
        WfMasterRequest GetById(int id);
        void Edit(HousingEmployeeRequest entity);
    }
}
