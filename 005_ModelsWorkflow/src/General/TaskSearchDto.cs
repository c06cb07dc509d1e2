/*
 * Filters tasks by optional employee, category and date range, with paging settings held in the
 * shared PagingRequest type.
 */
using DALTATO.ExtensionMethods.Paging;
using System;

namespace Models.Workflow.General
{
    public class TaskSearchDto
    {
        public int? SrchEmployeeCode { get; set; }
        public int? SrchCategoryTaskCode { get; set; }
        public DateTime? SrchFromDate { get; set; }
        public DateTime? SrchToDate { get; set; }
        public PagingRequest PagingRequest { get; set; }
    }
}
