/*
 * Implements the logistic repository contract for Academic_Logistic, holding the given
 * WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicLogisticRepo : IAcademicLogisticRepo<Academic_Logistic>
    {
        private readonly WorkflowContext _context;

        public AcademicLogisticRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
