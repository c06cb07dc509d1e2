/*
 * Holds the shared workflow context for letter types and exposes no operations, so it neither
 * reads nor writes data.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class LetterTypeRepo : ILetterTypeRepo
    {
        private readonly WorkflowContext _context;

        public LetterTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
