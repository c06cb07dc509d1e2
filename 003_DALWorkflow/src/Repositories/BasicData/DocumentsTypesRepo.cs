using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class DocumentsTypesRepo : IDocumentsTypesRepo
    {
        private readonly WorkflowContext _context;

        public DocumentsTypesRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
