/*
 * Adds two pending-list reads, first-level and up-level, to the generic email notification
 * repository.
 */
using DAL.Workflow.Entities.General;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.General
{
    public interface IEmailNotificationRepo : IGenericRepository<WfEmailNotification, int>
    {
        List<WfEmailNotification> GetFirstLevelPendingList();
        List<WfEmailNotification> GetUpLevelPendingList();
    }
}
