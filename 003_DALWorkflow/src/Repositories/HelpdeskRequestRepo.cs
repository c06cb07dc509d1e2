/*
 * Persists helpdesk requests and the state of their Azure DevOps work items. The
 * UpdateWorkItemData overloads write the link and status onto the tracked master request: one when
 * the item is opened, one when its status is read back. The other members follow the common master
 * request reads, with GetById loading the helpdesk detail tracked.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    public class HelpdeskRequestRepo : IHelpdeskRequestRepo
    {
        private readonly WorkflowContext _context;

        public HelpdeskRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Requests matching the search, newest first; the date bounds compare dates only.
        /// </summary>
        public IQueryable<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return MasterRequestQuery.Filter(_context.WfMasterRequests.AsNoTracking(), search);
        }

        public WfMasterRequest GetById(int id)
        {
            // Tracked with its helpdesk detail, so changes to the result are saved by the unit of
            // work.
            return _context.WfMasterRequests.Include(p => p.HelpdeskRequestNavigation).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        public void Edit(WfMasterRequest entity)
        {
            var stored = _context.WfMasterRequests.Find(entity.MasterRequestCode);
            // When another object with the same key is already tracked, its values are copied onto
            // that instance, because EF Core rejects tracking two. Otherwise the given object is
            // marked Modified.
            if (stored == null || ReferenceEquals(stored, entity))
            {
                _context.Entry(entity).State = EntityState.Modified;
                return;
            }
            _context.Entry(stored).CurrentValues.SetValues(entity);
        }

        /// <summary>
        /// Records the work item the request opened in Azure DevOps and its status.
        /// </summary>
        public void UpdateWorkItemData(int masterRequestCode, int workItemId, int helpdeskStatusCode, string azureDevOpsUrl)
        {
            // Find returns the tracked request or loads it, so these three assignments are saved
            // with the unit of work.
            var request = _context.WfMasterRequests.Find(masterRequestCode);
            request.WorkItemId = workItemId;
            request.HelpdeskStatusCode = helpdeskStatusCode;
            request.AzureDevOpsUrl = azureDevOpsUrl;
        }

        /// <summary>
        /// Records the status and customer comment read back from the work item, and when.
        /// </summary>
        public void UpdateWorkItemData(int masterRequestCode, int helpdeskStatusCode, string customerComment, DateTime syncedAt)
        {
            // Leaves WorkItemId and AzureDevOpsUrl as the other overload set them.
            var request = _context.WfMasterRequests.Find(masterRequestCode);
            request.HelpdeskStatusCode = helpdeskStatusCode;
            request.CustomerComment = customerComment;
            request.WorkItemSyncedAt = syncedAt;
        }

        public void Add(WfMasterRequest entity)
        {
            _context.WfMasterRequests.Add(entity);
        }

        public void Remove(WfMasterRequest entity)
        {
            // Signatures go into the same save as the request, queued ahead of it.
            var signatures = _context.WfMasterRequestsSignatures.Where(s => s.MasterRequestCode == entity.MasterRequestCode).ToList();
            _context.WfMasterRequestsSignatures.RemoveRange(signatures);
            _context.WfMasterRequests.Remove(entity);
        }

        /// <summary>
        /// The request with its signatures.
        /// </summary>
        public WfMasterRequest GetDetails(int id)
        {
            // No tracking, so the result is for reading only.
            return _context.WfMasterRequests.Include(p => p.WfMasterRequestsSignatures)
                .AsNoTracking().FirstOrDefault(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// The request alone, without its signatures.
        /// </summary>
        public WfMasterRequest GetWithOutSigById(int id)
        {
            // Cheaper than GetDetails when only the request row is needed.
            return _context.WfMasterRequests.AsNoTracking().FirstOrDefault(p => p.MasterRequestCode == id);
        }
    }
}
