/*
 * Repository for NewJobRequest detail rows, built on MasterRequestDetailRepo with the master
 * request's NewJobRequestNavigations collection as its selector, plus one single-column update.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class NewJobRequestRepo : MasterRequestDetailRepo<NewJobRequest>, INewJobRequestRepo
    {
        public NewJobRequestRepo(WorkflowContext context) : base(context, p => p.NewJobRequestNavigations)
        {
        }

        /// <summary>
        /// Stages only the job's section code as changed.
        /// </summary>
        public void UpdateRequestSectionCode(NewJobRequest entity)
        {
            // No other property is marked, so the update this stages writes SectionCode alone.
            _context.Entry(entity).Property(p => p.SectionCode).IsModified = true;
        }
    }
}
