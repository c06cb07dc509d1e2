using System.Collections.Generic;
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IWfEmployeeTrackRepo<TWfEmployeeTrack>
    {
        /// <summary>
        /// The employee's own track for the request type (with its track); null when none.
        /// </summary>
        WfEmployeeTrack GetEmployeeTrack(int employeeId, int requestTypeId, bool isOverloadBudget);
        /// <summary>
        /// Active tracks of the request type for the level of the employee (otherCode when given),
        /// else those for his general type, else the default tracks of the request type.
        /// </summary>
        List<WfTrack> GetTrackByLevelsOrGeneralType(int employeeId, int requestTypeId, bool isOverloadBudget, int? otherCode);
        /// <summary>
        /// The track id of the employee's own active track for the request type; 0 when none.
        /// </summary>
        int GetEmployeeTrackCode(int employeeId, int requestTypeId);
        /// <summary>
        /// Whether the track is an active track of the request type that the employee may use: his
        /// own track, or one of the tracks for his level, general type or the defaults.
        /// </summary>
        bool CheckIsValidTrack(int employeeId, int requestTypeId, int trackCode);
    }
}
