using DAL.Workflow.Entities.General;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IFingerAreaRegionRepo<TFingerAreaRegion> : IGenericRepository<FingerAreaRegion, int>
    {
        void AddRange(ICollection<FingerAreaRegionPoint> entities);
        void RemoveRange(ICollection<FingerAreaRegionPoint> entities);
        /// <summary>
        /// Adds an Edit that needs no id, beside the inherited Edit(id, entity).
        /// </summary>
        void Edit(FingerAreaRegion entity);
       
    }
}
