/*
 * Holds the workflow context passed to it and has no data methods for residency fees.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class TypeResidencyFeeRepo : ITypeResidencyFeeRepo
    {
        private readonly WorkflowContext _context;

        public TypeResidencyFeeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
