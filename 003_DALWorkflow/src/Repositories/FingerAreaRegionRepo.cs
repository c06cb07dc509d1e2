/*
 * Repository for finger area regions built on the generic repository; it adds bulk add and removal
 * of region points through the inherited Context, and an Edit keyed by the region's own code.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories;
using System.Collections.Generic;

namespace DAL.Workflow.Repositories
{
    public class FingerAreaRegionRepo : GenericRepository<FingerAreaRegion, int>, IFingerAreaRegionRepo<FingerAreaRegion>
    {
        public FingerAreaRegionRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// These calls only mark the points as added or removed in the context; the rows are
        /// written when the caller saves.
        /// </summary>
        public void AddRange(ICollection<FingerAreaRegionPoint> entities)
        {
            Context.FingerAreaRegionPoints.AddRange(entities);
        }

        public void RemoveRange(ICollection<FingerAreaRegionPoint> entities)
        {
            Context.FingerAreaRegionPoints.RemoveRange(entities);
        }

        public void Edit(FingerAreaRegion entity)
        {
            Edit(entity.FingerAreaRegionCode, entity);
        }
    }
}
