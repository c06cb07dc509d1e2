/*
 * Gives project contracts the shared int-keyed behaviour of GenericRepository and adds nothing of
 * its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class ProjectContractRepo : GenericRepository<ProjectContract, int>, IProjectContractRepo
    {
        public ProjectContractRepo(WorkflowContext context) : base(context)
        {
        }
    }
}
