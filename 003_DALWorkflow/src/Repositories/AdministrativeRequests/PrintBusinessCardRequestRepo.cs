/*
 * Keeps the WorkflowContext for the print-business-card request repository interface and adds no
 * members of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class PrintBusinessCardRequestRepo : IPrintBusinessCardRequestRepo
    {
        private readonly WorkflowContext _context;

        public PrintBusinessCardRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
