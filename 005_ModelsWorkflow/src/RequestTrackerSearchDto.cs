/*
 * Extends the quick-search criteria with tracker filters and adds a helper that appends a sort
 * column to the inherited paging request.
 */
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Linq;

namespace Models.Workflow
{
    public class RequestTrackerSearchDto : QuickSearchDto
    {

        public int? SrchRequestType { get; set; }
        public int? SrchUserId { get; set; }
        public byte? SrchFollowStatus { get; set; }
        public bool DeptPending { get; set; }
        public bool DeptAccepted { get; set; }

        public bool DeptRefused { get; set; }

        /// <summary>
        /// Copies the current Sort array, or starts an empty list when Sort is null, and then
        /// appends one entry. With no arguments it adds CreationDate, descending. PagingRequest
        /// must already be set, because it is dereferenced with no null check. Calling the method
        /// twice adds the same column twice.
        /// </summary>
        public void SetSortByCustomColumn(string columnName = "CreationDate", SortDirection sortDirection = SortDirection.Descending)
        {
            var sortLst = PagingRequest.Sort?.ToList() ?? new List<SortObject>();
            sortLst.Add(new SortObject() {
                ColumnName = columnName,
                SortDirection = sortDirection,
            });
            PagingRequest.Sort = sortLst.ToArray();
        }
    }
}
