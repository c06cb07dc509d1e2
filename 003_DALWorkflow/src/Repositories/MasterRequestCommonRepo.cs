/*
 * Serves request screens for any type: paged searches, loads by code, and removal of a request
 * together with its signatures. All changes are left for the unit of work to save.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    public class MasterRequestCommonRepo : IMasterRequestCommonRepo
    {
        private readonly WorkflowContext _context;

        public MasterRequestCommonRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Requests matching the search, newest first; the date bounds compare dates only.
        /// </summary>
        public PagingResult<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return MasterRequestQuery.Filter(_context.WfMasterRequests.AsNoTracking(), search).ToPagingResult(search);
        }

        public WfMasterRequest GetById(int id)
        {
            // Find returns the already tracked instance when there is one, otherwise it queries.
            // The result is tracked, or null when the code is absent.
            return _context.WfMasterRequests.Find(id);
        }



        public void Remove(WfMasterRequest entity)
        {
            // Signatures are queued for deletion alongside the request, and both are removed on
            // save.
            var signatures = _context.WfMasterRequestsSignatures.Where(s => s.MasterRequestCode == entity.MasterRequestCode).ToList();
            _context.WfMasterRequestsSignatures.RemoveRange(signatures);
            _context.WfMasterRequests.Remove(entity);
        }

        /// <summary>
        /// The request with its signatures.
        /// </summary>
        public WfMasterRequest GetDetails(int id)
        {
            // AsNoTracking means edits to this result are not saved.
            return _context.WfMasterRequests.Include(p => p.WfMasterRequestsSignatures)
                .AsNoTracking().FirstOrDefault(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// The request alone, without its signatures.
        /// </summary>
        public WfMasterRequest GetWithOutSigById(int id)
        {
            // Returns only the request row, which is lighter than GetDetails.
            return _context.WfMasterRequests.AsNoTracking().FirstOrDefault(p => p.MasterRequestCode == id);
        }
    }
}
