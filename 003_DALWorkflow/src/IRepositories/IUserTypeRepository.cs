/*
 * Provides queryable listing, lookup by id, add, edit by id and delete for UserType records,
 * through a disposable repository.
 */
using DAL.Workflow.Entities;
using System;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface IUserTypeRepository<TUserType> : IDisposable
    {
        IQueryable<UserType> GetAllQueryable();
        UserType GetById(int id);
        void Add(UserType entity);
        void Edit(int id, UserType entity);
        void Delete(UserType entity);
    }

}
