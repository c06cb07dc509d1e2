/*
 * Read and write repository contract for a class type T keyed by TId. It covers lookup, queries,
 * expression filters, single and batch add and remove, and edit by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Workflow.IRepositories
{
    public interface IGenericRepository<T, TId> where T : class
    {
        T GetById(TId id);
        IEnumerable<T> GetAll();
        IQueryable<T> GetAllQueryable();
        IEnumerable<T> Find(Expression<Func<T, bool>> expression);
        void Add(T entity);
        void Edit(TId id, T entity);
        void AddRange(IEnumerable<T> entities);

        void Remove(T entity);
        void RemoveRange(IEnumerable<T> entities);
        /// <summary>
        /// Takes a delegate that reads the serial column from each entity as a string, and returns
        /// an int.
        /// </summary>
        int GetMaxSerialNumber(Func<T, string> serialColumn);
    }
}
