/*
 * Read-only repository contract for a class type T: fetch by int id, list all, build a deferred
 * query, or filter with an expression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Workflow.IRepositories
{
    public interface IGenericReadRepository<T> where T : class
    {
        T GetById(int id);
        IEnumerable<T> GetAll();
        IQueryable<T> GetAllQueryable();
        IEnumerable<T> Find(Expression<Func<T, bool>> expression);
    }
}
