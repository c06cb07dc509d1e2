/*
 * Repository for RehireEmployeeRequest detail rows; MasterRequestDetailRepo receives the context
 * and the WF_RehireEmployeeRequestNavigation selector and supplies all the behaviour.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class RehireEmployeeRequestRepo : MasterRequestDetailRepo<RehireEmployeeRequest>, IRehireEmployeeRequestRepo
    {
        public RehireEmployeeRequestRepo(WorkflowContext context) : base(context, p => p.WF_RehireEmployeeRequestNavigation)
        {
        }
    }
}
