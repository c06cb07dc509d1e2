/*
 * Contract for rehire requests that takes all its operations from the generic master/detail
 * request repository.
 */
using DAL.Workflow.Entities.RecruitRequests;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface IRehireEmployeeRequestRepo : IMasterRequestDetailRepo<RehireEmployeeRequest>
    {
    }
}
