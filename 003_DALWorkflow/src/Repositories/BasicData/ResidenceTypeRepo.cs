/*
 * Stores the workflow context it receives and defines no residence type queries.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class ResidenceTypeRepo : IResidenceTypeRepo
    {
        private readonly WorkflowContext _context;

        public ResidenceTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
