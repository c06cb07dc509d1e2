/*
 * Gives access to PenaltiesList entries by extending the shared IDomainRepository for that entity.
 * It adds a full list, lookup by a short key, an edit that takes a whole list, and a queryable
 * read. Instances are disposable.
 */
using DAL.Workflow.Entities.BasicData;
using System.Collections.Generic;
using DALTATO.ArchitectureBase.IRepositories;
using DAL.Workflow.Entities;
using DALTATO.ArchitectureBase.Entities;

namespace DAL.Workflow.IRepositories
{
    public interface IPenaltyTypeRepo : System.IDisposable
        , IDomainRepository<DAL.Workflow.Entities.BasicData.PenaltiesList>
    {
        List<PenaltiesList> GetAll();
        PenaltiesList GetById(short id);
        void Edit(List<PenaltiesList> PenaltiesListList);
        System.Linq.IQueryable<PenaltiesList> GetAllQueryable();
    }
}
