using DALTATO.ExtensionMethods.Paging;
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// Filters and page of a search of check-ins in finger areas.
    /// </summary>
    public class EmployeeFingerAreaPointSearch : PagingRequest
    {
        public int? EmployeeCode { get; set; }
        public int? FingerAreaCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
