/*
 * Gives fingerprint types, keyed by int, every operation of GenericRepository on the shared
 * workflow context and adds no others.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class FingerPrintTypeRepo : GenericRepository<FingerPrintType, int>, IFingerPrintTypeRepo
    {
        public FingerPrintTypeRepo(WorkflowContext context) : base(context)
        {
        }
    }
}
