/*
 * Repository for circulars decision types keyed by int, with all its behaviour inherited from the
 * generic repository over the workflow context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{
    public class CircularsDecisionTypeRepo : GenericRepository<CircularsDecisionType, int>, ICircularsDecisionTypeRepo
    {
        public CircularsDecisionTypeRepo(WorkflowContext context) : base(context)
        {
        }
    }
}
