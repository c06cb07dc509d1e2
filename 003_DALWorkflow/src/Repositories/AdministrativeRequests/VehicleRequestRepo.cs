/*
 * Reads a master workflow request with its vehicle-request rows and marks a vehicle request for
 * update through the shared WorkflowContext. The edit is only staged here and is written when the
 * caller saves the context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class VehicleRequestRepo : IVehicleRequestRepo
    {
        private readonly WorkflowContext _context;

        public VehicleRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request with its VehiclesRequestNavigations; null when it does not exist.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            return _context.WfMasterRequests.Include(p => p.VehiclesRequestNavigations).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public void Edit(VehiclesRequest entity)
        {
            // Marks every mapped column as changed, so a partly filled object would overwrite
            // stored values with its defaults on the next save.
            _context.Entry(entity).State = EntityState.Modified;
        }
    }
}
