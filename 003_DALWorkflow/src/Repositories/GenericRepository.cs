/*
 * Wraps the context's DbSet of T for lookup, listing, filtering and change tracking. Derived
 * repositories reuse the protected Context and DbSet, and Edit copies values onto an already
 * tracked row when one exists.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Data access for one entity over the context; changes are saved by the unit of work.
    /// </summary>
    public class GenericRepository<T, TId> : IGenericRepository<T, TId>, IGenericReadRepository<T> where T : class
    {
        protected readonly WorkflowContext Context;
        protected readonly DbSet<T> DbSet;

        public GenericRepository(WorkflowContext context)
        {
            Context = context;
            DbSet = context.Set<T>();
        }

        public T GetById(TId id) => DbSet.Find(id);

        /// <summary>
        /// The explicit int overload passes the id to Find unchanged, so it suits only entities
        /// whose key is an int.
        /// </summary>
        T IGenericReadRepository<T>.GetById(int id) => DbSet.Find(id);

        /// <summary>
        /// Loads the whole table into memory, whereas GetAllQueryable returns a query that filters
        /// in the database.
        /// </summary>
        public IEnumerable<T> GetAll() => DbSet.ToList();

        public IQueryable<T> GetAllQueryable() => DbSet;

        public IEnumerable<T> Find(Expression<Func<T, bool>> expression) => DbSet.Where(expression).ToList();

        public void Add(T entity) => DbSet.Add(entity);

        public void Edit(TId id, T entity)
        {
            var stored = DbSet.Find(id);
            // EF Core rejects attaching a second instance with the key of a tracked one, so values
            // are copied onto the tracked row instead. A missing row or the same instance is
            // simply marked Modified.
            if (stored == null || ReferenceEquals(stored, entity))
            {
                Context.Entry(entity).State = EntityState.Modified;
                return;
            }
            Context.Entry(stored).CurrentValues.SetValues(entity);
        }

        public void AddRange(IEnumerable<T> entities) => DbSet.AddRange(entities);

        public void Remove(T entity) => DbSet.Remove(entity);

        public void RemoveRange(IEnumerable<T> entities) => DbSet.RemoveRange(entities);

        public int GetMaxSerialNumber(Func<T, string> serialColumn)
        {
            // Loads every row and parses the column in memory, counting non-numeric or null values
            // as 0. For example, "7", "12" and "A3" give 12, and an empty table gives 0.
            return DbSet.AsEnumerable().Select(serialColumn)
                .Select(s => int.TryParse(s, out int n) ? n : 0)
                .DefaultIfEmpty(0).Max();
        }
    }
}
