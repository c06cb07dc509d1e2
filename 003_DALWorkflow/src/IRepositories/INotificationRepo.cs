/*
 * Writes Notification entities, one at a time or as a list, through a disposable repository.
 */
using System.Collections.Generic;
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories
{
    public interface INotificationRepo : System.IDisposable
    {
        void Add(Notification entity);
        void AddRange(List<Notification> entities);
    }
}
