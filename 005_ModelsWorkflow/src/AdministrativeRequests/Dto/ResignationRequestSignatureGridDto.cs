/*
 * Holds one row of a resignation signature list: request and signature keys, the signer's approval
 * and comment, employee and dates, status names, main type, department approval, step, and the
 * three requirement flags.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    public class ResignationRequestSignatureGridDto
    {
        public int ResignationRequestCode { get; set; }
        public int ResignationRequestSignatureCode { get; set; }
        /// <summary>
        /// A byte here, while the overtime and change day off grids use an int for
        /// SignatureApprove.
        /// </summary>
        public byte SignatureApprove { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public DateTime ResignationDate { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// Nullable, unlike ResignationDate and CreationDate, so a row can have no posting date.
        /// </summary>
        public DateTime? PostingDate { get; set; }
        public string ResignationName { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string HRApprovalName { get; set; }
        public string SignatureComment { get; set; }
        public byte MainType { get; set; }
        public byte DepartmentApproval { get; set; }
        public string Comment { get; set; }
        public int StepNumber { get; set; }
        /// <summary>
        /// Plain bools default to false when unset.
        /// </summary>
        public bool VisaRequired { get; set; }
        public bool SalaryAdvanceRequired { get; set; }
        public bool AirTicketRequired { get; set; }
    }
}
