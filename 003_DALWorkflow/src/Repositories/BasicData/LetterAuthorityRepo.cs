/*
 * Holds the shared workflow context for letter authorities and exposes no operations, so nothing
 * is read or written.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class LetterAuthorityRepo : ILetterAuthorityRepo
    {
        private readonly WorkflowContext _context;

        public LetterAuthorityRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
