using DALTATO.ExtensionMethods.Paging;
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// Filters and page of the payroll sync exception log.
    /// </summary>
    public class SyncLogExceptionSearchModel : PagingRequest
    {
        public int? SrchRequestTypeId { get; set; }
        public int? SrchEmployeeCode { get; set; }
        public DateTime? SrchFromDate { get; set; }
        public DateTime? SrchToDate { get; set; }
    }
}
