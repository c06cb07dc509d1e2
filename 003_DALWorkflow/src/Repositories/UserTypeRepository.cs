/*
 * Stages user-type adds, edits and deletes in the shared context. Nothing is saved until the
 * caller commits.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using System;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    public class UserTypeRepository : IUserTypeRepository<UserType>
    {
        private WorkflowContext _context;

        public UserTypeRepository(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<UserType> GetAllQueryable()
        {
            return _context.UserTypes;
        }

        public UserType GetById(int id)
        {
            return _context.UserTypes.Find(id);
        }

        public void Add(UserType entity)
        {
            _context.UserTypes.Add(entity);
        }

        /// <summary>
        /// Copies the values onto the stored user type; an untracked entity is attached as
        /// modified when none is stored.
        /// </summary>
        public void Edit(int id, UserType entity)
        {
            // The stored row is found by id, not by the entity's own key. SetValues also copies
            // the entity's key, so the two must agree.
            var stored = _context.UserTypes.Find(id);
            if (stored == null || ReferenceEquals(stored, entity))
            {
                // With no stored row, or when the entity is the stored instance, every column of
                // the entity is written on save.
                _context.Entry(entity).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
                return;
            }
            _context.Entry(stored).CurrentValues.SetValues(entity);
        }

        public void Delete(UserType entity)
        {
            _context.UserTypes.Remove(entity);
        }

        public void Dispose()
        {
            // Disposes the context shared with the unit of work. Later calls return at once.
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;
        }
    }
}
