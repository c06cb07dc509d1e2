/*
 * Declares time sheet reads and a batch edit, plus an amount over several master requests for one
 * monthly effect type, which may be null.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ITimeSheetRequestDetailRepo
    {
        WfMasterRequest GetById(int id);
        decimal? GetAmountTimeSheetRequestInPerMonth(List<int> masterRequestCodes, int monthlyEffectTypeCode);
        void Edit(List<TimeSheetRequestDetail> entities);
    }
}
