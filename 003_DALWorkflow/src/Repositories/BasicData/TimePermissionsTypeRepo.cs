/*
 * Extends GenericRepository for time permission types with one full listing sorted by code.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    public class TimePermissionsTypeRepo : GenericRepository<TimePermissionsType, int>, ITimePermissionsTypeRepo
    {
        public TimePermissionsTypeRepo(WorkflowContext context) : base(context)
        {
        }

        public List<TimePermissionsType> GetAllPermissionsTypes()
        {
            // DbSet comes from the base class. The whole table is loaded, ordered by
            // TimePermissionCode, without AsNoTracking.
            return DbSet.OrderBy(p => p.TimePermissionCode).ToList();
        }
    }
}
