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
        /// <summary>
        /// The check-in logInId with its project, tasks and units; null when it is not stored.
        /// </summary>
        FingerPrintInProjectModel GetFingerPrintInProject(int logInId);
        /// <summary>
        /// Deletes the check-in logInId with its project log, tasks, units and check-out; returns
        /// the number of rows deleted.
        /// </summary>
        int RemoveFingerPrintInProject(int logInId);
    }
}
