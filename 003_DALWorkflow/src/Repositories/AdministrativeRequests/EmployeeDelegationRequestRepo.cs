/*
 * Loads master requests with their employee delegation detail and stages adds and removes of
 * delegation request rows. GetEmployeeDelegationRequest simply calls GetById.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class EmployeeDelegationRequestRepo : IEmployeeDelegationRequestRepo
    {
        private readonly WorkflowContext _context;

        public EmployeeDelegationRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public WfMasterRequest GetById(int id)
        {
            // Tracked and not filtered on the detail, so a master request without a delegation is
            // returned as well.
            return _context.Set<WfMasterRequest>()
                .Include(p => p.EmployeeDelegationRequestNavigations)
                .FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public WfMasterRequest GetEmployeeDelegationRequest(int masterRequestCode)
        {
            return GetById(masterRequestCode);
        }

        public void Add(EmployeeDelegationRequest entity)
        {
            _context.Set<EmployeeDelegationRequest>().Add(entity);
        }

        public void Remove(EmployeeDelegationRequest entity)
        {
            _context.Set<EmployeeDelegationRequest>().Remove(entity);
        }

        /// <summary>
        /// 0 when no delegation request holds the delegation.
        /// </summary>
        public int GetMasterRequestCodeByDelegationId(int delegationId)
        {
            // With no ordering, several rows on one delegation give whichever row the database
            // returns first.
            return _context.Set<EmployeeDelegationRequest>()
                .Where(p => p.DelegationId == delegationId)
                .Select(p => p.MasterRequestCode)
                .FirstOrDefault();
        }
    }
}
