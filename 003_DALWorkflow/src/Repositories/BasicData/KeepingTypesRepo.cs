/*
 * Gives keeping types, keyed by int, every operation of GenericRepository on the shared workflow
 * context and adds no others.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class KeepingTypesRepo : GenericRepository<KeepingType, int>, IkeepingTypesRepo
    {
        public KeepingTypesRepo(WorkflowContext context) : base(context)
        {
        }
    }
}
