using DAL.Workflow.Entities.General;
using System;
using System.Linq;

namespace DAL.Workflow.IRepositories.General
{
    public interface IVacationPlanRepo : IDisposable
    {
        void Edit(WfVacationPlan entity);
        /// <summary>
        /// The stored plans with their employees, untracked.
        /// </summary>
        IQueryable<WfVacationPlan> GetAll();
    }
}
