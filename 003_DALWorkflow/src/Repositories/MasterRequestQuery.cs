using System.Linq;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// The search filter shared by the master request repositories, newest first; unset fields
    /// filter nothing and the date bounds compare dates only.
    /// </summary>
    internal static class MasterRequestQuery
    {
        public static IQueryable<WfMasterRequest> Filter(IQueryable<WfMasterRequest> query, RequestSearchModel search)
        {
            return query
                .WhereIf(search.SrchRequestType.HasValue, m => m.RequestTypeCode == search.SrchRequestType)
                .WhereIf(search.SrchEmployeeCode.HasValue, m => m.EmployeeCode == search.SrchEmployeeCode)
                .WhereIf(search.SrchRequestStatus.HasValue, m => m.RequestStatusId == search.SrchRequestStatus)
                .WhereIf(search.SrchFromDate.HasValue, m => m.RequestDate >= search.SrchFromDate.Value.Date)
                .WhereIf(search.SrchToDate.HasValue, m => m.RequestDate < search.SrchToDate.Value.Date.AddDays(1))
                .OrderByDescending(m => m.MasterRequestCode);
        }
    }
}
