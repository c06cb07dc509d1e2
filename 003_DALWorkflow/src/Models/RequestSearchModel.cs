using DALTATO.ExtensionMethods.Paging;
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// Filters and page of a request search.
    /// </summary>
    public class RequestSearchModel : PagingRequest
    {
        public int? SrchRequestType { get; set; }
        public int? SrchEmployeeCode { get; set; }
        public int? SrchRequestStatus { get; set; }
        public DateTime? SrchFromDate { get; set; }
        public DateTime? SrchToDate { get; set; }
        public int? UserId { get; set; }
        public int? SrchBranchId { get; set; }
        public int? SrchUserId { get; set; }
        public int? SrchEmployeeId { get; set; }
        public DateTime? FromRequestDate { get; set; }
        public DateTime? ToRequestDate { get; set; }
        /// <summary>
        /// Compared as text: "true" asks for the final approval status.
        /// </summary>
        public string IsFinal { get; set; }
        public int? SrchEmploymentStatus { get; set; }

        /// <summary>
        /// Sorts by the column, descending, when no sort was asked for.
        /// </summary>
        public void SetSortByCustomColumn(string columnName)
        {
            if (Sort == null || Sort.Length == 0)
            {
                Sort = new[] { new SortObject { ColumnName = columnName, SortDirection = SortDirection.Descending } };
            }
        }
    }
}
