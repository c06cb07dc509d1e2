using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class NewJobRequestRepo : INewJobRequestRepo
    {
        private readonly WorkflowContext _context;

        public NewJobRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request with its NewJobRequestNavigations; null when it does not exist.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            return _context.WfMasterRequests.Include(p => p.NewJobRequestNavigations).FirstOrDefault(p => p.MasterRequestCode == id);
        }

        /// <summary>
        /// Stages only the job's section code as changed.
        /// </summary>
        public void UpdateRequestSectionCode(NewJobRequest entity)
        {
            _context.Entry(entity).Property(p => p.SectionCode).IsModified = true;
        }
    }
}
