using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories.General
{
    public interface IFingerPrintInOutProjectRepo
    {
        /// <summary>
        /// Records the check-in and returns its FingerAreaCheckPointLogCode; with
        /// userAttendanceByProject it is also logged in the project with its tasks and units.
        /// </summary>
        int AddFingerPrintInProject(int actionBy, FingerPrintInProjectModel model, bool userAttendanceByProject);
        /// <summary>
        /// Records the check-out and closes the project log of check-in model.LogInId with it.
        /// </summary>
        int SaveFingerPrintOutProject(int actionBy, FingerPrintOutProjectModel model);
    }
}
