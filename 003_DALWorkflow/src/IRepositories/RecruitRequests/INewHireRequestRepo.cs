/*
 * Contract for new-hire requests (WF_NewHireRequest): loading one by id with or without
 * signatures, checking by request code whether any approval exists, listing a user's requests as a
 * query, and adding or removing them.
 */
using System.Linq;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface INewHireRequestRepo
    {
        WF_NewHireRequest GetById(int id);
        bool CheckNewHireRequestHaveAnyApproval(int newHireRequestCode);
        WF_NewHireRequest GetWithOutSigById(int id);
        /// <summary>
        /// The requests the user (SrchUserId) created, newest first.
        /// </summary>
        IQueryable<WF_NewHireRequest> GetAll(RequestSearchModel search);
        void Add(WF_NewHireRequest entity);
        void Remove(WF_NewHireRequest entity);
    }
}
