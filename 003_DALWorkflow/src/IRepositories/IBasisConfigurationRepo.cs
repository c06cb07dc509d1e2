/*
 * Asynchronous repository contract for Basis entities: a queryable read, lookup by band code,
 * single and batch add and edit, and remove, with disposal included.
 */
using DAL.Workflow.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DAL.Workflow.IRepositories
{
    public interface IBasisConfigurationRepo : IDisposable
    {
        /// <summary>
        /// Returns an IQueryable rather than a Task, so nothing runs until the caller enumerates
        /// the query.
        /// </summary>
        IQueryable<Basis> GetAllAsync();
        Task<Basis> GetByIdAsync(int BandCode);
        Task AddAsync(Basis entity);
        Task AddListAsync(IEnumerable<Basis> entities);
        Task EditAsync(Basis entity);
        Task EditListAsync(IEnumerable<Basis>entities);
        Task RemoveAsync(Basis entity);
    }
}
