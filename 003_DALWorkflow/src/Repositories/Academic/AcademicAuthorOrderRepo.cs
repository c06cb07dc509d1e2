/*
 * Repository for academic author orders on the generic int-keyed repository, adding an
 * entity-based Edit.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicAuthorOrderRepo : GenericRepository<Academic_AuthorOrder, int>, IAcademicAuthorOrderRepo<Academic_AuthorOrder>
    {
        public AcademicAuthorOrderRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// Uses AuthorOrderCode as the key and forwards it with the entity to the inherited keyed
        /// Edit overload.
        /// </summary>
        public void Edit(Academic_AuthorOrder entity)
        {
            Edit(entity.AuthorOrderCode, entity);
        }
    }
}
