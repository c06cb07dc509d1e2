/*
 * Holds one row of a penalty signature list: the request and signature keys, employee, penalty
 * date and name, status text, the signer's step, approval and comment, position, and flags.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    public class PenaltyRequestSignatureGridDto
    {
        public int PenaltyRequestCode { get; set; }
        public int PenaltyRequestSignatureCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public DateTime PenaltyDate { get; set; }
        public string RequestStatusName { get; set; }
        public byte MainType { get; set; }
        public string PenaltyName { get; set; }
        public string SignatureComment { get; set; }
        public int StepNumber { get; set; }
        /// <summary>
        /// Byte here, while other signature grids store a similar value as an int named
        /// SignatureApprove.
        /// </summary>
        public byte Approved { get; set; }
        public string PositionCode { get; set; }
        public string PositionName { get; set; }
        public byte DepartmentApproval { get; set; }
        /// <summary>
        /// Defaults to false when the list builder leaves it unset.
        /// </summary>
        public bool IsInverse { get; set; }
    }
}
