/*
 * Gives CategoryTask entities the shared generic repository operations keyed by int, adding no
 * members of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.General;

namespace DAL.Workflow.Repositories.General
{
	public class CategoryTaskRepo : GenericRepository<CategoryTask, int>, ICategoryTaskRepo
	{
		public CategoryTaskRepo(WorkflowContext context) : base(context)
		{
		}
	}
}
