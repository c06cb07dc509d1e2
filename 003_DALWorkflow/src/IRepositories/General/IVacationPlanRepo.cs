using DAL.Workflow.Entities.General;
using System;

namespace DAL.Workflow.IRepositories.General
{
    public interface IVacationPlanRepo : IDisposable
    {
        void Edit(WfVacationPlan entity);
    }
}
