/*
 * Reads workflow email notifications that are still pending, split by the level they are addressed
 * to, on top of the generic int-keyed repository.
 */
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{
    public class EmailNotificationRepo:GenericRepository<WfEmailNotification, int>,IEmailNotificationRepo
    {
        private readonly WorkflowContext _context;

        public EmailNotificationRepo(WorkflowContext context) : base(context)
        {
            _context = context;
        }

        #region methods

        /// <summary>
        /// Returns notifications still marked PendingForSent whose SendToLevel is 1; level 2 rows
        /// are read by GetUpLevelPendingList, and any other level is returned by neither.
        /// </summary>
        public List<WfEmailNotification> GetFirstLevelPendingList()
        {
            return _context.WfEmailNotifications.Where(p => p.PendingForSent && p.SendToLevel == 1).ToList();
        }

        public List<WfEmailNotification> GetUpLevelPendingList()
        {
            return _context.WfEmailNotifications.Where(p => p.PendingForSent && p.SendToLevel == 2).ToList();
        }

        #endregion

    }
}
