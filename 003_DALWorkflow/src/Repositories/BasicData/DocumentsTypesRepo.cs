/*
 * Gives document types, keyed by int, every operation of GenericRepository on the shared workflow
 * context and adds no others.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class DocumentsTypesRepo : GenericRepository<DocumentsType, int>, IDocumentsTypesRepo
    {
        public DocumentsTypesRepo(WorkflowContext context) : base(context)
        {
        }
    }
}
