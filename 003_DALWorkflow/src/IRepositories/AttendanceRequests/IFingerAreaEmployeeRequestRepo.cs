/*
 * Declares reading a finger area employee request's master record by id and editing it.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IFingerAreaEmployeeRequestRepo
    {
        WfMasterRequest GetById(int id);
        void Edit(FingerAreaEmployeeRequest entity);
    }
}
