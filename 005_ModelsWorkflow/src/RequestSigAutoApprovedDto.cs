/*
 * Defines two shapes for signature data. The first is a result row for requests approved at
 * signature, including paging totals and labels built from its own fields. The second holds the
 * criteria for an employee request search together with a paging request.
 */
using System;
using Models.Workflow.Resource;
using DALTATO.ExtensionMethods.Paging;

namespace Models.Workflow
{
    public class RequestSigAutoApprovedDto
    {
        /// <summary>
        /// RequestId is a double here. Other workflow types in this set store request ids as long.
        /// </summary>
        public double RequestId { get; set; }
        public DateTime CreationDate { get; set; }
        public int DepartmentApproval { get; set; }
        public int EmployeeCode { get; set; }
        public int RequestTypeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public string TypeName { get; set; }
        public string TypeNameAr { get; set; }
        public int UserId { get; set; }
        public DateTime SignatureDate { get; set; }
        public string EmployeeNameEn { get; set; }
        public string EmployeeNameAR { get; set; }
        public string RequestTypeNameEn { get; set; }
        public string RequestTypeNameAR { get; set; }
        public string SecurityUserNameEn { get; set; }
        public string SecurityUserNameAR { get; set; }
        /// <summary>
        /// These three fields carry paging data on every row, next to the data columns.
        /// </summary>
        public int RowNum { get; set; }
        public int TotalRecords { get; set; }
        public int TotalPages { get; set; }
        public int UserTotalCount { get; set; }

        /// <summary>
        /// Built from the current values each time it is read. For UserName "U1",
        /// SecurityUserNameEn "Admin" and UserTotalCount 5 it gives "U1 - Admin ( " +
        /// WorkflowCommonRes.Count + ": 5)". A null name shows as empty text.
        /// </summary>
        public string UserGroupEn => $"{UserName} - {SecurityUserNameEn}" + $" ( {WorkflowCommonRes.Count}: {UserTotalCount})";
        public string UserGroupAr => $"{UserName} - {SecurityUserNameAR}" + $" ( {WorkflowCommonRes.Count}: {UserTotalCount})";
        public string UserName { get; set; }
    }

    /// <summary>
    /// Every filter is nullable. PagingRequest is not initialised, so it stays null unless it is
    /// set.
    /// </summary>
    public sealed class EmpRequestSearch
    {
        public int? UserId { get; set; }
        public int? EmployeeCode { get; set; }
        public int? RequestTypeCode { get; set; }
        public int? IsActive { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public PagingRequest PagingRequest { get; set; }
    }
}
