/*
 * Declares social care request reads and edits, plus a cost total for one employee, care type and
 * year.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface ISocialCareRequestRepo
    {
        WfMasterRequest GetById(int id);
        void Edit(SocialCareRequest entity);
        double GetRequestSumCostForEmployee(int employeeCode, int masterRequestCode, int socialCareTypeCode, int year);
    }
}
