/*
 * Repository for finger area units on the generic repository; its Edit passes the unit's own
 * FingerAreaUnitCode as the key to the base Edit overload.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories;

namespace DAL.Workflow.Repositories
{
    public class FingerAreaUnitRepo : GenericRepository<FingerAreaUnit, int>, IFingerAreaUnitRepo<FingerAreaUnit>
    {
        public FingerAreaUnitRepo(WorkflowContext context) : base(context)
        {
        }

        public void Edit(FingerAreaUnit entity)
        {
            Edit(entity.FingerAreaUnitCode, entity);
        }
    }
}
