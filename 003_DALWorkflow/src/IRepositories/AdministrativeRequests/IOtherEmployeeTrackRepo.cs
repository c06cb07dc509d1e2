using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IOtherEmployeeTrackRepo<TWfOtherEmployeeTrack>
    {
        /// <summary>
        /// Whether the other employee has tracks of his own for the request type.
        /// </summary>
        bool IsHaveDifferentTrack(int otherCode, int requestTypeId);
        /// <summary>
        /// The track of the other employee's own tracks for the request type that is also a track
        /// of the employee; null when there is none.
        /// </summary>
        WfTrack GetTrack(int employeeId, int requestTypeId, int otherCode, bool isOverloadBudget);
        /// <summary>
        /// The first of the other employee's own tracks for the request type (with its track).
        /// </summary>
        WfOtherEmployeeTrack GetOtherEmpTrackFromDifferentTrack(int employeeId, int otherCode, int requestTypeId, bool isOverloadBudget);
    }
}
