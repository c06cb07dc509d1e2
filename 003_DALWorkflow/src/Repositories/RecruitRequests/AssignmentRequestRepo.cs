/*
 * Repository for assignment requests, built wholly on MasterRequestDetailRepo with
 * AssignmentRequestNavigations as the detail selector.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class AssignmentRequestRepo : MasterRequestDetailRepo<AssignmentRequest>, IAssignmentRequestRepo
    {
        public AssignmentRequestRepo(WorkflowContext context) : base(context, p => p.AssignmentRequestNavigations)
        {
        }
    }
}
