/*
 * Reads a master request with its housing details and marks a housing employee request for update
 * on a WorkflowContext.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class HousingEmployeeRequestRepo : IHousingEmployeeRequestRepo
    {
        private readonly WorkflowContext _context;

        public HousingEmployeeRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request with its HousingEmployeeRequestNavigations; null when it does not exist.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            return _context.WfMasterRequests.Include(p => p.HousingEmployeeRequestNavigations).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// Attaches the entity if needed and marks every property modified, so all columns are
        /// written on save. EF throws if another instance with the same key is already tracked, for
        /// example one loaded through GetById.
        /// </summary>
        public void Edit(HousingEmployeeRequest entity)
        {
            _context.Entry(entity).State = EntityState.Modified;
        }
    }
}
