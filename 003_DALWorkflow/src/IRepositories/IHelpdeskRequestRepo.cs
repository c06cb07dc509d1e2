/*
 * Helpdesk request contract over workflow master requests, with search, fetch, add, edit and
 * remove. Two UpdateWorkItemData overloads store the linked Azure DevOps work item data and the
 * helpdesk status.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using System;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface IHelpdeskRequestRepo
    {
        IQueryable<WfMasterRequest> GetAll(RequestSearchModel search);
        WfMasterRequest GetById(int id);
        void Edit(WfMasterRequest entity);
        void UpdateWorkItemData(int masterRequestCode, int workItemId, int helpdeskStatusCode, string azureDevOpsUrl);
        /// <summary>
        /// This overload records status, customer comment and sync time without a work item id or
        /// URL.
        /// </summary>
        void UpdateWorkItemData(int masterRequestCode, int helpdeskStatusCode, string customerComment, DateTime syncedAt);
        void Add(WfMasterRequest entity);
        void Remove(WfMasterRequest entity);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetWithOutSigById(int id);
    }
}
