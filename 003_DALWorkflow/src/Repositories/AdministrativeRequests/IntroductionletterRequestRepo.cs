/*
 * Keeps the WorkflowContext for the introduction letter request repository interface and adds no
 * members of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class IntroductionletterRequestRepo : IIntroductionletterRequestRepo
    {
        private readonly WorkflowContext _context;

        public IntroductionletterRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
