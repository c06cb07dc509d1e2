/*
 * Implements the program title type repository contract for Academic_ProgramTitleType, keeping the
 * given WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicProgramTitleTypeRepo : IAcademicProgramTitleTypeRepo<Academic_ProgramTitleType>
    {
        private readonly WorkflowContext _context;

        public AcademicProgramTitleTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
