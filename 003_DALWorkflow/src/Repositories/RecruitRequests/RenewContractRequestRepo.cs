/*
 * Loads renew-contract requests through their master request and stages full edits of a
 * RenewContractRequest row; nothing here saves.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class RenewContractRequestRepo : IRenewContractRequestRepo
    {
        private readonly WorkflowContext _context;

        public RenewContractRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request with its RenewContractRequestNavigations; null when it does not exist.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            // The result is tracked, so changes to the loaded master or its details are picked up
            // by the context's next save.
            return _context.WfMasterRequests.Include(p => p.RenewContractRequestNavigations).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public void Edit(RenewContractRequest entity)
        {
            // Marks every property modified and attaches the entity if it is detached, so the save
            // writes all its columns.
            _context.Entry(entity).State = EntityState.Modified;
        }
    }
}
