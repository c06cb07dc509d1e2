using System;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;
using SharedKernel.Global.Entities;

namespace DAL.Workflow.Repositories.Academic
{
    /// <summary>
    /// Thesis types carry an Audit (Academic_ThesisTypeConfig requires its CreationDate), so Add
    /// stamps the creation date and Edit keeps the stored audit and stamps the modification date.
    /// </summary>
    public class AcademicThesisTypeRepo : GenericRepository<Academic_ThesisType, int>, IAcademicThesisTypeRepo<Academic_ThesisType>
    {
        public AcademicThesisTypeRepo(WorkflowContext context) : base(context)
        {
        }

        public new void Add(Academic_ThesisType entity)
        {
            entity.Audit ??= new CreateModify();
            if (entity.Audit.CreationDate == default)
            {
                entity.Audit.CreationDate = DateTime.Now;
            }
            base.Add(entity);
        }

        public void Edit(Academic_ThesisType entity)
        {
            var stored = DbSet.Find(entity.ThesisTypeCode);
            if (stored == null || ReferenceEquals(stored, entity))
            {
                Edit(entity.ThesisTypeCode, entity);
                return;
            }
            Context.Entry(stored).CurrentValues.SetValues(entity);
            stored.Audit ??= new CreateModify { CreationDate = DateTime.Now };
            stored.Audit.ModificationDate = DateTime.Now;
        }
    }
}
