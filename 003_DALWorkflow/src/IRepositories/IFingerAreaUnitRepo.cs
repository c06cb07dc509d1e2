/*
 * Generic int-keyed repository for finger area units, plus an Edit overload that needs no separate
 * id.
 */
using DAL.Workflow.Entities.General;

namespace DAL.Workflow.IRepositories
{
    public interface IFingerAreaUnitRepo<TFingerAreaUnit> : IGenericRepository<FingerAreaUnit, int>
    {
        void Edit(FingerAreaUnit entity);
    }
}
