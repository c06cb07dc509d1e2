/*
 * Holds the grid columns for a helpdesk request: master request code, optional employee, request
 * and creation dates, approval and type bytes, notes, and optional work item and status codes.
 */
using System;

namespace Models.Workflow.Helpdesk
{
    /// <summary>
    /// One row of the helpdesk requests grid.
    /// </summary>
    public class HelpdeskRequestGridDto
    {
        public int MasterRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        /// <summary>
        /// Nullable, unlike CreationDate below, so a row can have no request date while always
        /// having a creation date.
        /// </summary>
        public DateTime? RequestDate { get; set; }
        public DateTime CreationDate { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte MainType { get; set; }
        public string Notes { get; set; }
        public int? WorkItemId { get; set; }
        public int? HelpdeskStatusCode { get; set; }
    }
}
