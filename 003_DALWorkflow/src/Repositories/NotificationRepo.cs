/*
 * Stages new notification rows on a WorkflowContext. Add and AddRange only mark rows as added, and
 * the rows reach the database when the context is saved, which nothing here does.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using System.Collections.Generic;

namespace DAL.Workflow.Repositories
{
    public class NotificationRepo : INotificationRepo
    {
        private WorkflowContext _context;

        public NotificationRepo(WorkflowContext context)
        {
            _context = context;
        }

        public void Add(Notification entity)
        {
            _context.Notifications.Add(entity);
        }

        public void AddRange(List<Notification> entities)
        {
            _context.Notifications.AddRange(entities);
        }

        /// <summary>
        /// Disposes the context and clears the field, so a second call returns at once; Add or
        /// AddRange after this throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
