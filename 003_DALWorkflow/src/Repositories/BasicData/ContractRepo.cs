/*
 * Gives contracts, keyed by int, every operation of GenericRepository on the shared workflow
 * context and adds none of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class ContractRepo : GenericRepository<Contract, int>, IContractRepo
    {
        public ContractRepo(WorkflowContext context) : base(context)
        {
        }
    }
}
