using System.Linq;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface ICasualRequestRepo
    {
        WF_CasualRequest GetById(int id);
        WF_CasualRequest GetWithOutSigById(int id);
        /// <summary>
        /// The requests the user (SrchUserId) created, by event start date, newest first.
        /// </summary>
        IQueryable<WF_CasualRequest> GetAll(RequestSearchModel search);
        void Add(WF_CasualRequest entity);
        void Remove(WF_CasualRequest entity);
    }
}
