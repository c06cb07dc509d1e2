using DAL.Workflow.Entities.AttendanceRequests;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IFingerPrintRequestRepo
    {
        /// <summary>
        /// The request with its signatures, track, tasks and units, or null.
        /// </summary>
        FingerPrintRequest GetById(long id);
    }
}
